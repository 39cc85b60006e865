/*
 * Folder prefixes that GetResourcePath joins straight onto file names, so each folder value ends
 * in "/". PRINCIPLE_PATH is only compared as a marker. TVPLUS_4K_PATH is LIVE_TV/TVplus/4k/.
 */
using System.Resources;
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class ResourcePath
    {
        public const string PRINCIPLE_PATH = "PRINCIPLE";
        public const string TVPLUS_PATH = "LIVE_TV" + "/" + "TVplus" + "/";
        public const string TVPLUS_4K_PATH = "LIVE_TV" + "/" + "TVplus" + "/" + "4k" + "/";
        public const string SOURCE_PATH = "SOURCE/";
        public const string HOME_PATH = "HOME/";
    } //class ResourcePath
} //namespace Tizen.Tv.App.CoBA.Components.LiveTV
