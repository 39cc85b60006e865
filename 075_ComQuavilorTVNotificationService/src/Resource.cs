using Tizen.Applications;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    internal static class Resource
    {
        public static class Path
        {
            private static string NotiResPath = null;            
            public static string IoTWhiteList => NotiResPath + WhiteList;

            private static readonly string WhiteList = "/data/whitelist";
            public static string DefaultWhiteList => Application.Current.DirectoryInfo.Resource + WhiteList;


            public static readonly string PACKAGE_ID = "com.quavilor.tv.notification-serviceapp";
            public static string SharedRes { 
                get {
                    return NotiResPath;
                }
                set {
                    NotiResPath = value + "/.notification";
                }
            }
        }
    }
}
