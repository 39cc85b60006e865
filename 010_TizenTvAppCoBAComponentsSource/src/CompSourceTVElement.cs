/*
 * Builds the UI JSON for a TV source tile and decides whether that tile is the current source. The
 * TV type read from the parent picks the layout: an original or movable component gets a preview
 * or movable tile, while anything else gets a plain launcher tile. When TV key operator info is
 * valid, the tile's title and both icons are replaced with the operator name and logo.
 * IsCurrentSource defers to the base check for the combined TV and TV Plus type, and otherwise
 * compares the external/internal status with the single type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceTVElement : CompSourceElementBase {

        public bool tvKeyEnabled = false;
        public string tvKeyOperatorName = null;
        public string tvKeyIconPath = null;

        /// <summary>
        /// The default means both TV and TV Plus, and it stands only until the constructor reads
        /// the real type from the parent.
        /// </summary>
        private Globals.TVType tvType = Globals.TVType.TV | Globals.TVType.TVPlus;
        public string sourceType = null;
        

        public CompSourceTVElement(Entity entity)
            : base(entity, true) {
            // This must run before UpdateTVKeyStatus, because that method returns early unless the
            // type has the TV flag.
            tvType = CompSourceCommon.GetTVTypeFromComponent(parent);
            UpdateTVKeyStatus();
        }

        public override void RegisterEvent() {
            base.RegisterEvent();
            // register current source monitor
            CreateCurrentSourceMonitor(null);
        }

        public override bool Update(CurrentSourceState currentSourceState) {
            bool isMovableState = CompSourceCommon.IsMovableState(parent.IsOriginalComponent(), parent);

            SourceCommonData commonData = new SourceCommonData();
            commonData.connection_state = true;

            // The source type and the current-source flag are only filled for the preview and
            // movable layouts; the launcher layout only gets the real TV type as its source.
            if (parent.IsOriginalComponent() || isMovableState)
            {
                UpdateSourceType();
                commonData.source = sourceType;
                commonData.current_source = IsCurrentSource(currentSourceState);
                commonData.icon_downscale = tvKeyEnabled;
                UIJson = isMovableState ? ResourceSource.SourceLauncherMovable(commonData) : ResourceSource.SourcePreview(commonData);


                // The operator override is applied to the finished JSON, so its keys replace what
                // the resource template produced; on a parse error the template JSON is kept
                // unchanged.
                if (tvKeyEnabled)
                {
                    try
                    {
                        JObject jObject = JObject.Parse(UIJson);
                        jObject["title"] = tvKeyOperatorName;
                        jObject["focused_icon"] = tvKeyIconPath;
                        jObject["unfocused_icon"] = tvKeyIconPath;
                        UIJson = jObject.ToString();
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("parse error - %s1", e.Message);
                    }

                }

            }
            else {
                commonData.source = CompSourceCommon.RealTVType(tvType).ToString();
                UIJson = ResourceSource.SourceLauncher(commonData, ComponentType.layer);
            }
            UpdateDefaultFocus();
            UpdateMSLayer();
            FSLogger.InfoC(UIJson);

            // The raw title is always built with the layer type, whichever layout was chosen
            // above.
            rawTitle = ResourceSource.SourceRawTitle(commonData, ComponentType.layer);
            FSLogger.InfoC("ID: [%s1]   rawTitle: [%s2]", parent.ID, rawTitle);
            return true;
        }

        public override bool IsCurrentSource(CurrentSourceState currentSourceState) {
            //if current layer is ms layer, don't support check current source
            if (IsSupportMSLayer) {
                FSLogger.ErrorC("[MVP] DO NOT support CurrentSource");
                return false;
            }

            if (this.tvType.Equals(Globals.TVType.TV | Globals.TVType.TVPlus))
                return base.IsCurrentSource(currentSourceState);
            else {
                string detectedSourceName;
                CurrentSourceInfo.Status currentSourceInfoStatus;
                CurrentSourceInfo.GetCurrentSource(out detectedSourceName, out currentSourceInfoStatus);
                // For a single type, an External status matches only TVPlus and any other status
                // matches only TV; for example, a TV tile with an External status returns false.
                return currentSourceInfoStatus == CurrentSourceInfo.Status.External ?
                    this.tvType.Equals(Globals.TVType.TVPlus) :
                    this.tvType.Equals(Globals.TVType.TV);
            }

        }
        
        /// <summary>
        /// Sets the three TV key fields together: either all are filled or they are reset to off
        /// and null. Types without the TV flag leave the fields as they are.
        /// </summary>
        public void UpdateTVKeyStatus()
        {
            if (!tvType.HasFlag(Globals.TVType.TV))
            {
                FSLogger.InfoC("Only TV type supports TVKey");
                return;
            }

            try
            {
                string operatorName;
                string defaultOment;
                string operatorLogo;
                if (Singleton<TVKeyManager>.GetInstance().GetTVKeyOperatorInfo(out operatorName, out defaultOment, out operatorLogo))
                {
                    //It occurs when operator name is empty or operator logo file is not found.
                    var littleFile = new FileInfo(operatorLogo);
                    // The key is only enabled when the operator name is non-empty and the logo
                    // file exists, because that path is used as both icons.
                    if (string.IsNullOrEmpty(operatorName) || !littleFile.Exists)
                    {
                        tvKeyEnabled = false;
                        tvKeyOperatorName = null;
                        tvKeyIconPath = null;
                        FSLogger.InfoC("Invalid! - Operator:[%s1] Logo:[%s2] (Exists: %s3)", operatorName, operatorLogo, littleFile.Exists ? "T" : "F");
                    }
                    else
                    {
                        tvKeyEnabled = true;
                        tvKeyOperatorName = operatorName;
                        tvKeyIconPath = operatorLogo;
                    }
                }
                else
                {
                    tvKeyEnabled = false;
                    tvKeyOperatorName = null;
                    tvKeyIconPath = null;
                }

                FSLogger.InfoC("OnTVKeyStatusChanged - Enable[%s1] Operator:[%s2] Logo:[%s3]", tvKeyEnabled ? "T" : "F", tvKeyOperatorName, tvKeyIconPath);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        void UpdateSourceType() {
            // A TVPlus-only type maps to the fixed string "TVPlusOnly", and every other type maps
            // to the name of its real TV type.
            sourceType = tvType.Equals(Globals.TVType.TVPlus) ? "TVPlusOnly" : CompSourceCommon.RealTVType(tvType).ToString();
        }

        public override List<string> GetInterestAPPIDs() {
            // A new list is built on each call, so callers may change it freely.
            return new List<string>()
                    {
                        "org.tizen.tv-viewer",
                        "org.tizen.epg",
                        "org.tizen.schedule-manager",
                        "com.quavilor.tv.hdmi-troubleshooting"
                    };
        }
    }
}
