/*
 * Provides a LiveTV setup-preview tile that is visible only when SourceManager reports MBR support
 * and a provider setting, the service provider item is enabled, and the provider setup status
 * allows it. At construction the component reads two string config values, subscribes to their
 * changes and reduces each to a boolean flag. When either flag flips, it recomputes Visible and
 * refreshes its elements and item. Selecting the tile launches the setup wizard app. A cache class
 * lists the tile's class id, and two small elements supply UI JSON.
 */
using System;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Layer element whose UI JSON is a JSON object holding only a title key and nothing else.
    /// </summary>
    public class CompOnNowSetupLayerElement : Element
    {
        public CompOnNowSetupLayerElement(Entity parent) : base(parent, null)
        {
        }
        public override void Update()
        {
            JObject jsonContent = new JObject
            {
                { "title", "" }
            };

            UIJson = jsonContent.ToString();
        }
    }
    /// <summary>
    /// Lists exactly one item, the same id as CompOnNowSetupPreview.CLASS_ID, and always reports
    /// success.
    /// </summary>
    public class CompCacheOnNowSetupLayer : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[]
            {
                "s/livetv.setup_layer.preview"
            };
            return true;
        }
    }
    public class CompOnNowSetupPreview : Tizen.TV.Service.CoBA.Core.Component, IConfigStrListener
    {
        public const string CLASS_ID = "s/livetv.setup_layer.preview";

        /// <summary>
        /// Both flags start true, so a flag hides the tile only once a config value clears it; the
        /// constructor's reads then set the real values.
        /// </summary>
        private bool isServiceProviderOn { get; set; } = true;
        private bool isValidProviderSetupStatus { get; set; } = true;

        public CompOnNowSetupPreview(Tizen.TV.Service.CoBA.Core.Component parent, string instanceID) : base(parent, CLASS_ID, instanceID)
        {
            // The component has a single element, and CurrentElement points at it.
            this.Elements = new Tizen.TV.Service.CoBA.BPI.Element[] {
                new OnNowSetupPreviewElement(this)
            };

            this.CurrentElement = this.Elements[0];

            // Both keys are routed to the same OnChange, and both registrations are removed again
            // in OnExit.
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_SERVICE_PROVIDER_INFO, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_PROVIDER_SETUP_STATUS, this);

            string value;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_SERVICE_PROVIDER_INFO, out value);
            // The change result of the Update methods is ignored here; UpdateSetUpVisible at the
            // end computes Visible once from both flags.
            this.UpdateServiceProvider(value);

            string value2;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_PROVIDER_SETUP_STATUS, out value2);
            this.UpdateProviderSetupStatus(value2);

            this.UpdateSetUpVisible();
        }

        public override void OnExit()
        {
            base.OnExit();
            FSLogger.DebugC(ID);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_SERVICE_PROVIDER_INFO, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_PROVIDER_SETUP_STATUS, this);
        }

        public static Tizen.TV.Service.CoBA.Core.Component Alloc(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
        {
            return new CompOnNowSetupPreview(parent, instanceId);
        }

        /// <summary>
        /// After the base handling, the wizard app is launched with a single parameter, type
        /// PROVIDER_RECOMMEND_SETUP.
        /// </summary>
        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "type", "PROVIDER_RECOMMEND_SETUP" }
            };

            AppLauncher.LaunchApp("org.tizen.wizard", parameters);
        }

        /// <summary>
        /// Refreshes only when the flag derived from the new value actually flips; e.g. provider
        /// info going from {"int_item_enable":1} to {"int_item_enable":2} keeps the flag true, so
        /// only a log line results. Keys other than the two handled ones fall through the switch
        /// with no effect.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("%s1: %s2", FSLogger.GetEnumName(key), changedValue);
            switch (key)
            {
                case FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_SERVICE_PROVIDER_INFO:
                    if (this.UpdateServiceProvider(changedValue))
                    {
                        this.UpdateSetUpVisible();
                        this.UpdateElements();
                        this.UpdateItem();
                    }
                    else
                    {
                        FSLogger.DebugC("isServiceProviderOn is not changed. isServiceProviderOn: %s1", isServiceProviderOn ? "T" : "F");
                    }
                    break;
                case FSConfigAdapter.StrKey.START_STR_FOR_LIVETV_PROVIDER_SETUP_STATUS:
                    if (this.UpdateProviderSetupStatus(changedValue))
                    {
                        this.UpdateSetUpVisible();
                        this.UpdateElements();
                        this.UpdateItem();
                    }
                    else
                    {
                        FSLogger.DebugC("isValidProviderSetupStatus is not changed. isValidProviderSetupStatus: %s1", isValidProviderSetupStatus ? "T" : "F");
                    }
                    break;
            }
        }

        /// <summary>
        /// All four conditions must hold for Visible to be true; the two SourceManager checks are
        /// queried only here, i.e. at construction and after a flag flip.
        /// </summary>
        private void UpdateSetUpVisible()
        {
            if(SourceManager.GetInstance().IsMbrSupported() && SourceManager.GetInstance().HasProviderSetting() && isServiceProviderOn && isValidProviderSetupStatus)
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// Resets the flag to true and clears it only when the parsed JSON has int_item_enable
        /// equal to 0. Null or empty input, invalid JSON, a non-object root, or a missing or
        /// non-integer key all leave it true, with any exception caught and logged. Returns whether
        /// the flag differs from before; e.g. prev true with {"int_item_enable":0} sets false and
        /// returns true.
        /// </summary>
        private bool UpdateServiceProvider(string serviceProviderInfo)
        {
            var prevValid = isServiceProviderOn;
            isServiceProviderOn = true;

            if (!string.IsNullOrEmpty(serviceProviderInfo))
            {
                try
                {
                    JObject reqJson = JObject.Parse(serviceProviderInfo);
                    int item_enable = (int)reqJson.GetValue("int_item_enable");
                    if (item_enable == 0)
                    {
                        isServiceProviderOn = false;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("parse error - %s1", e.Message);
                }
            }

            return prevValid != isServiceProviderOn;
        }

        /// <summary>
        /// Only the exact string "only_support_zipcode" clears the flag; any other value, including
        /// null, sets it true. Returns true only when the flag changed.
        /// </summary>
        private bool UpdateProviderSetupStatus(string setupStatus)
        {
            var prevValid = isValidProviderSetupStatus;

            FSLogger.InfoC("setupStatus: %s1", setupStatus);
            switch (setupStatus)
            {
                case "only_support_zipcode":
                    isValidProviderSetupStatus = false;
                    break;

                default:
                    isValidProviderSetupStatus = true;
                    break;
            }

            return prevValid != isValidProviderSetupStatus;
        }
    };

    /// <summary>
    /// Element whose UI JSON is regenerated by ResourceSetupPreview.GenerateSetupPreview on every
    /// Update.
    /// </summary>
    public class OnNowSetupPreviewElement : Element
    {
        public OnNowSetupPreviewElement(Entity entity) : base(entity, null)
        {
        }

        public override void Update()
        {
            UIJson = ResourceSetupPreview.GenerateSetupPreview();
        }
    }
}
