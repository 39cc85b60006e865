using System.Globalization;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    /// The home package's texts (045's table, in the menu language) and images (png files in its res folder).
    /// </summary>
    public static class ResourceHelper
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.newhome";

        public static string Text(string key)
        {
            CultureInfo culture = LanguageUtil.ConvertTizenLocaleToCultureInfo(Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage());
            return Tizen.Tv.App.CoBA.Text.Home.Resources.ResourceManager.GetString(key, culture);
        }

        public static string Image(string name)
        {
            return ResourceUtility.GetResourcePath(PACKAGE_ID, "images/" + name + ".png");
        }

        public static void Prepare()
        {
            FSLogger.DebugC("ResourceHome path : %s1", s1: ResourceUtility.GetResourcePath(PACKAGE_ID, ""));
        }
    }
}
