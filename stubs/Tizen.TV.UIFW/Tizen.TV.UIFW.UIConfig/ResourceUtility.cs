// Stand-in for the TV UI config library's resource paths (Tizen.TV.UIFW.UIConfig.ResourceUtility):
// the common UI resources (under TV_UI_RESOURCE, else "res/uifw" beside the program) and an app's
// own resources (its "res" folder in the application registry).
using System;
using System.IO;
using Tizen.Applications;

namespace Tizen.TV.UIFW.UIConfig
{
    public static class ResourceUtility
    {
        internal static string CommonRoot => Environment.GetEnvironmentVariable("TV_UI_RESOURCE") ?? Path.Combine(AppContext.BaseDirectory, "res", "uifw");

        public static string GetCommonResourcePath(string path) => Path.Combine(CommonRoot, path ?? "");

        public static string GetResourcePath(string appId, string path) => ApplicationRegistry.AppRoot(appId) + "res/" + (path ?? "");
    }
}
