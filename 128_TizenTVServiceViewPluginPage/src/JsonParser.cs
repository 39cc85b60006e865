/*
 * Turns an element's UI JSON into the display properties of a tile. The text is deserialized into
 * a private data class and its fields are copied onto the tile. Missing text fields become empty
 * strings. The tile is flagged playable if the JSON says so or its type is on a fixed list. Each
 * image reference is resolved to an existing local file through a path handler stored in static
 * fields, and the raw reference is recorded on the tile when it can't be resolved. A handler must
 * be registered before Parse runs, or every http/https image comes back empty and is listed as
 * unloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal static class JsonParser
    {
        // Represents the Json structure to be deserialized
        private class UIData
        {
            /// <summary>
            /// Keys are matched to these property names case-sensitively by default, so the JSON
            /// must use exactly these spellings, such as title_icon.
            /// </summary>
            public string title { get; set; }
            public string subtitle { get; set; }
            public string subtitle2 { get; set; }
            public string description { get; set; }
            public string title_icon { get; set; }
            public string focused_icon { get; set; }
            public string unfocused_icon { get; set; }
            public string focused_bg_icon { get; set; }
            public string unfocused_bg_icon { get; set; }
            public string type { get; set; }
            public bool item_separator { get; set; }
            public string select_loading_mode { get; set; }
            public string expire_time { get; set; }
            public bool fixed_position { get; set; }
            public bool default_focus { get; set; }
            public string bg_color { get; set; }
            /// <summary>
            /// Declared as object, so the serializer keeps the raw JSON element here. Parse later
            /// turns it into text with ToString, which gives the raw JSON text for an object or
            /// array.
            /// </summary>
            public object extension { get; set; }
            public object content_detail { get; set; }

            // defaults
            public bool keep_view { get; set; } = false;
            /// <summary>
            /// These initializers only take effect when the key is absent, because the serializer
            /// sets just the properties it finds. For example, focusable stays true and group_gap
            /// stays -1 unless the JSON supplies them.
            /// </summary>
            public int group_gap { get; set; } = -1;
            public int priority { get; set; } = 0;
            public int select_loading_time { get; set; } = 0;
            public bool hides_expired_item { get; set; } = false;
            public bool focusable { get; set; } = true;
            //Whether to support the gesture-based player transition for the viewplugin
            public bool playable { get; set; } = false;
        }

        /// <summary>
        /// Resolves a remote URL to a local file path. isLarge is only ever true for the focused
        /// background of a "Layer" tile type.
        /// </summary>
        internal delegate string PathHandler(string url, bool requestNotify, bool isLarge);
        /// <summary>
        /// If both handlers are set, this one takes precedence over bpiPathHandler in
        /// InvokePathHandler.
        /// </summary>
        private static PathHandler pathHandler = null;
        private static GetPathHandler bpiPathHandler = null;

        //This is for TizenRT support as it do not support Dynamic DLL Load like LSI
        internal static void SetPathHandler(PathHandler handler)
        {
            pathHandler = handler;
        }

        internal static void SetPathHandler(GetPathHandler handler)
        {
            bpiPathHandler = handler;
        }

        /// <summary>
        /// The GetPathHandler form takes no isLarge, so that flag is dropped on that route. With no
        /// handler registered it returns an empty string, which GetFullLocalPath treats as an image
        /// that is not loaded yet.
        /// </summary>
        private static string InvokePathHandler(string url, bool requestNotify, bool isLarge = false)
        {
            if (pathHandler != null)
                return pathHandler(url, requestNotify, isLarge);
            else if (bpiPathHandler != null)
                return bpiPathHandler(url, requestNotify);
            return "";
        }

        /// <summary>
        /// Returns false and leaves the tile unchanged when the element is null, the JSON is blank,
        /// deserialization throws, or the JSON is the literal null. On success it fills the tile
        /// and returns true, even if some images failed to resolve.
        /// </summary>
        public static bool Parse(Element element, TileElement tile)
        {
            using (CheckTime timeCheck = new CheckTime("JsonParser.Parse"))
            {
                //Add null check for the response_json, as it is coming up with null sometimes
                //and up these places in the callstack we are not ready to handle that, instead
                //of crashing we would just return
                if (element == null || string.IsNullOrWhiteSpace(element?.UIJson))
                {
                    FSLogger.ErrorC("Null uijson for %s1", element?.ElementID);
                    return false;
                }

                FSLogger.DebugC("element.ID = %s1", element.ElementID);

                UIData jdata = null;
                object uiExtensionObj = null;
                object contentDetailObj = null;
                try
                {
                    jdata = JsonSerializer.Deserialize<UIData>(element.UIJson);
                    uiExtensionObj = jdata?.extension;
                    contentDetailObj = jdata?.content_detail;
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("[%s1] Deserialize is Fail. %s2", element?.ElementID, e?.Message);
                    return false;
                }

                // A JSON text of just null deserializes to null without throwing, so it needs this
                // separate check.
                if (jdata == null)
                {
                    FSLogger.ErrorC("[%s1] NULL Json Object", element?.ElementID);
                    return false;
                }
                tile.Title = jdata.title ?? string.Empty;
                tile.Subtitle = jdata.subtitle ?? string.Empty;
                tile.Subtitle2 = jdata.subtitle2 ?? string.Empty;
                tile.Description = jdata.description ?? string.Empty;
                tile.Type = jdata.type;
                // Depends on Type already being set on the line above.
                tile.SupportVP = Singleton<ViewPluginManager>.GetInstance().Verification(tile.Type);
                tile.ItemSeparator = jdata.item_separator;
                tile.GroupGap = jdata.group_gap;
                tile.KeepView = jdata.keep_view;
                tile.FixedPosition = jdata.fixed_position;
                tile.TileFocusable = jdata.focusable;
                tile.DefaultFocus = jdata.default_focus;
                tile.BgColor = jdata.bg_color;
                tile.ExpireTime = jdata.expire_time;
                tile.HidesExpiredItem = jdata.hides_expired_item;
                // The JSON flag can only add playability. If the type is on the list in
                // GetPlayable, playable:false in the JSON is overridden.
                tile.Playable = jdata.playable || GetPlayable(tile.Type);

                FSLogger.DebugC("UIJson type for %s1: %s2", tile.Title, tile.Type);
                timeCheck.Check();

                //Populate the local paths for images
                List<string> unloadedUrls = new List<string>();
                // Each failed image adds its raw URL or path to unloadedUrls, in this order:
                // unfocused, focused, unfocused background, focused background, title icon.
                string unfocusedIcon = GetFullLocalPath(jdata.unfocused_icon, unloadedUrls.Add);
                string focusedIcon = GetFullLocalPath(jdata.focused_icon, unloadedUrls.Add);
                string unfocusedBackground = GetFullLocalPath(jdata.unfocused_bg_icon, unloadedUrls.Add);
                // This is a case-sensitive substring test, so "BannerLayerView" counts as large
                // and "bannerlayer" does not. A null type gives false.
                bool isLarge = tile.Type?.Contains("Layer") == true;
                string focusedBackground = GetFullLocalPath(jdata.focused_bg_icon, unloadedUrls.Add, isLarge);
                timeCheck.Check();

                tile.TitleIcon = GetFullLocalPath(jdata.title_icon, unloadedUrls.Add);
                tile.UnfocusedIcon = unfocusedIcon;
                tile.FocusedIcon = focusedIcon;
                tile.UnfocusedBackground = unfocusedBackground;
                tile.FocusedBackground = focusedBackground;
                tile.UnloadedUrls = unloadedUrls;

                tile.uiExtensionString = uiExtensionObj?.ToString();
                tile.contentDetailString = contentDetailObj?.ToString();

                tile.Priority = jdata.priority;
                tile.OnSelectLoadingTime = jdata.select_loading_time;
                // Anything other than exactly "invisible", including a missing key, keeps the
                // select-loading indicator visible.
                tile.OnSelectLoadingVisible = jdata.select_loading_mode != "invisible";

                // make senseless
                jdata = null;
                uiExtensionObj = null;
                contentDetailObj = null;
                return true;
            }
        }
        /// <summary>
        /// Matches the type exactly and case-sensitively. A null or unlisted type falls through to
        /// false.
        /// </summary>
        private static bool GetPlayable(string type)
        {
            switch (type)
            {
                case "AdsLauncher":
                case "HomeVideoPreview":
                case "VirtualScreenView":
                case "AdGameHomePreview":
                case "AdTopBannerView":
                case "VPContentVideoView":
                case "VPLifestyleFrameDynamicTumbsCommonCard":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// An empty input returns empty without calling pathErrorHandler, so absent images are not
        /// counted as unloaded. Http/https URLs are resolved through the handler with requestNotify
        /// set to true, and every result must name an existing file. On any failure the original
        /// rawPath, not the resolved path, goes to pathErrorHandler, and an empty string is
        /// returned.
        /// </summary>
        private static string GetFullLocalPath(string rawPath, Action<string> pathErrorHandler, bool isLarge = false)
        {
            if (string.IsNullOrEmpty(rawPath))
            {
                FSLogger.DebugC("Path is empty");
                return string.Empty;
            }

            string fullPath = rawPath;
            // RemoteURL --> LocalPath
            if (rawPath.StartsWith("http:", StringComparison.InvariantCulture) ||
                rawPath.StartsWith("https:", StringComparison.InvariantCulture))
            {
                FSLogger.DebugC("Resolve Remote URL to Local Path");
                string localPath = InvokePathHandler(rawPath, true, isLarge);
                // The handler can return an empty string or whitespace when the image isn't cached
                // yet, and that is reported as unloaded.
                if (string.IsNullOrWhiteSpace(localPath))
                {
                    pathErrorHandler?.Invoke(rawPath);
                    FSLogger.DebugC("Image from %s1 not yet loaded", rawPath);
                    fullPath = string.Empty;
                    return fullPath;
                }
                fullPath = localPath;
                // A non-empty result from the handler is still checked on disk, because a path it
                // returns may not exist yet.
                if (!File.Exists(fullPath))
                {
                    pathErrorHandler?.Invoke(rawPath);
                    FSLogger.ErrorC("Path %s1 does not exist (originally provided %s2)", fullPath, rawPath);
                    fullPath = string.Empty;
                    return fullPath;
                }
            }
            else
            {
                // Anything that is not http/https is treated as a local file path and checked as
                // given.
                if (!File.Exists(fullPath))
                {
                    pathErrorHandler?.Invoke(rawPath);
                    FSLogger.ErrorC("Path %s1 does not exist.", fullPath);
                    fullPath = string.Empty;
                    return fullPath;
                }
            }

            return fullPath;
        }
    }
}
