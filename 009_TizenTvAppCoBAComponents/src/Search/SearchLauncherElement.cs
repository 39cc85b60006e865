/*
 * Builds the launcher tile's UI JSON from ResourceSearch using the configured search image id. It
 * then parses that JSON, adds a bg_colorchip entry to its extension object, and stores the
 * re-serialized text.
 */
using Newtonsoft.Json.Linq;
using ResourceSearch;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    internal sealed class SearchLauncherElement : Element
    {
        public SearchLauncherElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SEARCH_IMAGE_ID, out int searchImageId);
            this.UIJson = ResourceSearch.ResourceSearch.Data(UIType.UISearchLauncher, searchImageId);

            JObject uiJsonObject = JObject.Parse(this.UIJson);
            JObject ui_extension = uiJsonObject["extension"] as JObject;
            // A missing extension is reported through FSLogger.Exception rather than thrown, and
            // the JSON is still stored without the added entry.
            if (ui_extension == null)
            {
                FSLogger.Exception(new Exception("extension should not be null"));
            }
            else
            {
                // JObject.Add throws if bg_colorchip already exists, so the generated template
                // must not already contain that key.
                ui_extension.Add("bg_colorchip", "CC_Point440");
            }

            this.UIJson = uiJsonObject.ToString();
        }
    };
}
