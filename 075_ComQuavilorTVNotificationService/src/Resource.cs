/*
 * Builds the file paths the service uses. Assigning a shared resource root stores it with a hidden
 * "/.notification" folder appended, and the IoT whitelist path is built from that stored root. The
 * default whitelist comes from the application's own resource directory instead.
 */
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
            /// <summary>
            /// The service database's file name (kept hidden under SharedRes as "." + DBName).
            /// </summary>
            public static readonly string DBName = "notification-serviceapp.db";
            /// <summary>
            /// The getter returns the stored path with the suffix, not the assigned value. For
            /// example, setting "/a" makes it return "/a/.notification" and makes IoTWhiteList
            /// "/a/.notification/data/whitelist".
            /// </summary>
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
