/*
 * Builds the list of child tile IDs for a preview channel layer from the preview database section
 * named in the owning component's parameters. GetItems reads the section's child IDs and parses
 * each child's JSON. It keeps only children whose action_play_url is found by CheckChannelIsExist,
 * and stops once Param.Num children are collected. CheckChannelIsExist looks in the current TV
 * mode's service data, then in the full scanned service list, and counts every channel as present
 * while the /run/tvs_ready file is absent.
 */
using System.IO;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Broadcast.TVService.Types;


namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CacheChLayerPDBTVPlus : ComponentCache
    {
        public CacheChLayerPDBTVPlus(CompChLayerPDBTVPlus component) : base(component)
        {
        }

        /// <summary>
        /// Returns false with items left null only when the section ID is null or empty. Otherwise
        /// it returns true, with an empty array when the section has no children or none of them
        /// qualify.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            CompChLayerPDBTVPlus childComp = this.m_component as CompChLayerPDBTVPlus;
            string sectionId = childComp?.Param.SectionID;

            items = null;

            if(sectionId == null || sectionId.Length == 0)
            {
                FSLogger.Error("Section is null");
                return false;
            }

            // Get Preview DB childs count
            PreviewManager preview = new PreviewManager();
            string[] childIDs = preview.Childs(sectionId);
            FSLogger.Info(string.Format("# of children on {0}: {1}", sectionId, childIDs?.Length));

            List<string> childs = new List<string>();

            if(childIDs != null)
            {
                // The cookie is built once from the layer's parameters and appended to every child
                // ID, so each tile ID carries the same extra data.
                string cookie = LiveTVParameter.MakeExtraDataString(childComp.Param);

                foreach (string childId in childIDs)
                {
                    // A Num of -1 means no limit. With Num 3, the first three accepted children
                    // are kept and the loop stops at the fourth; skipped children do not count
                    // toward the limit.
                    if(childComp.Param.Num != -1 && childs.Count >= childComp.Param.Num)
                    {
                        FSLogger.Debug("Don't add more child");
                        break;
                    }

                    string strChild = preview.Data(childId);
                    if (strChild == null)
                    {
                        FSLogger.Error("pm.Data is null " + childId);
                        continue;
                    }

                    FSLogger.Debug(strChild);
                    UIDataPreviewCh chData = LiveTVUtil.DeserializeJson<UIDataPreviewCh>(strChild);
                    if(chData == null || string.IsNullOrEmpty(chData.action_play_url))
                    {
                        FSLogger.Error("Invalid service ID");
                        continue;
                    }

                    if(CheckChannelIsExist(chData.action_play_url) == true)
                    {
                        // The tile ID joins the fixed class "s/livetv.preview_ch.tvplus" with
                        // "TVPlus." + childId + cookie.
                        childs.Add(
                            Component.ComponentID("s/livetv.preview_ch.tvplus",
                                        "TVPlus." + childId + cookie));
                        FSLogger.Info("Add Child: " + childId);
                    }
                    else
                    {
                        FSLogger.Info("Skip Child: " + childId + " because of service data (" + chData.action_play_url + ") isn't found.");
                    }
                }
            }

            FSLogger.Info("Total Children : " + childs.Count);

            // Out parameter
            items = childs.ToArray();
            return true;
        }

        /// <summary>
        /// The play URL is used here as the service ID. Returning true while the ready file is
        /// missing means no child is filtered out before the TV service is ready.
        /// </summary>
        private bool CheckChannelIsExist(string serviceID)
        {
            if(File.Exists("/run/tvs_ready") == false)
            {
                FSLogger.Debug("tv-service not ready");
                return true;
            }

            TVServiceManager tvService = Singleton<TVServiceManager>.GetInstance();
            if (tvService.GetServiceData(serviceID) != null)
            {
                FSLogger.Debug("[" + serviceID + "] is exist in current tvmode");
                return true;
            }

            // The using block disposes the ServiceData returned by FindService on both return
            // paths.
            using (ServiceData serviceInfo = tvService.FindService(serviceID, false))
            {
                if(serviceInfo != null)
                {
                    FSLogger.Debug("[" + serviceID + "] is exist in full scanned service list");
                    return true;
                }

                FSLogger.Debug("[" + serviceID + "] is not exist");
                return false;
            }
        }
    }
}
