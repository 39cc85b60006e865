// Stand-in for the TV UI config library's resource paths (Tizen.TV.UIFW.UIConfig.ResourceUtility):
// the common UI resources (under TV_UI_RESOURCE, else "res/uifw" beside the program), the sized
// common icons ("icons/<size>/<name>.png" there), a shared service's icons ("service/<tag>/...") and an app's own resources (its "res" folder in
// the application registry). The display flags (high dimension, high contrast, FLUX) are kept and
// read back.
using System;
using System.IO;
using Tizen.Applications;

namespace Tizen.TV.UIFW.UIConfig
{
    public static class ResourceUtility
    {
        /// <summary>
        /// The sizes the common icons come in.
        /// </summary>
        public enum ResourceSizes
        {
            Normal,
            Sx,
            B,
            Size_150,
            size168x168,
        }

        public static bool IsHighDimension { get; set; }

        public static bool IsHighContrast { get; set; }

        public static bool IsFlux { get; set; }

        internal static string CommonRoot => Environment.GetEnvironmentVariable("TV_UI_RESOURCE") ?? Path.Combine(AppContext.BaseDirectory, "res", "uifw");

        public static string GetCommonResourcePath(string path) => Path.Combine(CommonRoot, path ?? "");

        public static string GetCommonResourcePath(string name, ResourceSizes size) => Path.Combine(CommonRoot, "icons", size.ToString(), (name ?? "") + ".png");

        public static string GetCommonServiceResourcePath(string serviceTag, string path) => Path.Combine(CommonRoot, "service", serviceTag ?? "", (path ?? "").TrimStart('/'));

        public static string GetResourcePath(string appId, string path) => ApplicationRegistry.AppRoot(appId) + "res/" + (path ?? "");
    }
}
