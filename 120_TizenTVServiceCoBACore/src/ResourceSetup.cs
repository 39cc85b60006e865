/*
 * Builds JSON strings that describe UI items by serializing simple classes with public fields
 * through Newtonsoft.Json. UIJson<T> holds the shared title, icon and type fields plus a typed
 * extension object created at construction. UIJsonNoExtension clears the extension, and
 * GenerateUIJsonLayer uses it for a bare "Layer" item. GenerateUIJsonPreview fills a
 * "SetupPreview" item with a default background image and texts chosen by SetupType, taken from
 * localized keys or from a caller-supplied dictionary.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ResourceSetup
    {
        /// <summary>
        /// When serialized, these fields become the nested "extension" object of a setup preview.
        /// </summary>
        public class ExtSetupTV
        {
            public string btn_text = null;
            public string btn_unfocused_icon = null;
            public string btn_focused_icon = null;
        }

        /// <summary>
        /// Public field names become the JSON keys as written, so renaming a field changes the
        /// output format.
        /// </summary>
        public class UIJson<ExtensionType> where ExtensionType : new()
        {
            public string title = null;
            public string subtitle = null;
            public string focused_icon = null;
            public string unfocused_icon = null;
            public string focused_bg_icon = null;
            public string unfocused_bg_icon = null;
            public string type = null;
            public ExtensionType extension;

            public UIJson(string uiJsonType = null)
            {
                this.type = uiJsonType;
                this.extension = new ExtensionType();
            }

            public string ToJson()
            {
                return JsonConvert.SerializeObject(this);
            }
        }

        public class UIJsonNoExtension : UIJson<object>
        {
            /// <summary>
            /// base() runs the UIJson&lt;object&gt; constructor with a null type and a new object
            /// extension. This constructor then sets the type and nulls the extension, so the JSON
            /// contains "extension":null under default null handling.
            /// </summary>
            public UIJsonNoExtension(string uiJsonType = null) : base()
            {
                this.type = uiJsonType;
                this.extension = null;
            }
        }

        public enum SetupType
        {
            SetupTV,
            TnCAgree,
            OtherSetup
        }

        public static string GenerateUIJsonLayer()
        {
            UIJsonNoExtension uiJsonLayer = new UIJsonNoExtension("Layer");

            return uiJsonLayer.ToJson();
        }

        public static string GenerateUIJsonPreview(SetupType type, Dictionary<string, string> uiData = null)
        {
            var uiJsonPreview = new UIJson<ExtSetupTV>("SetupPreview");

            // Both background icons start as the same package image; only OtherSetup can replace
            // them, through "bg_icon".
            uiJsonPreview.focused_bg_icon = uiJsonPreview.unfocused_bg_icon =
                ResourceUtility.GetResourcePath("com.quavilor.tv.coba.edenview", "eden_i_img_tc.png");

            switch (type)
            {
                // SetupTV and TnCAgree share the same button text key and differ only in title and
                // subtitle.
                case SetupType.SetupTV:
                    uiJsonPreview.title = ResourceHelper.Text("TV_SID_SET_UP_TV");
                    uiJsonPreview.subtitle = ResourceHelper.Text("TV_SID_EDEN_HOME_SETUP_TV_ENJOY_BETTER_VIEWING_EX");
                    uiJsonPreview.extension.btn_text = ResourceHelper.Text("COM_STR_SETUP");
                    break;

                case SetupType.TnCAgree:
                    uiJsonPreview.title = ResourceHelper.Text("TV_SID_EDEN_TERMS_AND_POLISH_SETUP");
                    uiJsonPreview.subtitle = ResourceHelper.Text("TV_SID_EDEN_RANGE_SMART_SERVICE_TERMS_AND_CONDITIONS");
                    uiJsonPreview.extension.btn_text = ResourceHelper.Text("COM_STR_SETUP");
                    break;

                case SetupType.OtherSetup:
                    if (uiData != null)
                    {
                        // "title" and "subtitle" must be present because the indexer throws
                        // KeyNotFoundException for a missing key, while "btn_text" and "bg_icon"
                        // are checked first and skipped when absent.
                        uiJsonPreview.title = uiData["title"]?.ToString();
                        uiJsonPreview.subtitle = uiData["subtitle"]?.ToString();

                        if (uiData.ContainsKey("btn_text") == true)
                        {
                            uiJsonPreview.extension.btn_text = uiData["btn_text"]?.ToString();
                        }

                        if (uiData.ContainsKey("bg_icon") == true)
                        {
                            uiJsonPreview.focused_bg_icon = uiData["bg_icon"]?.ToString();
                            uiJsonPreview.unfocused_bg_icon = uiData["bg_icon"]?.ToString();
                        }
                    }
                    else
                    {
                        // The JSON is still returned, with null title, subtitle and button text
                        // but the default background.
                        FSLogger.ErrorC("uiData should not be null");
                    }
                    break;
            }

            return uiJsonPreview.ToJson();
        }
    }
}
