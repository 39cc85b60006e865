/*
 * Static slots that hold references to background threads so other code can reach them by name.
 * Nothing here starts, joins or checks them.
 */
using System.Threading;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class WorkThread
    {
        public static Thread valsalinCheckThread { get; set; }
        public static Thread ApisPreloadingThread { get; set; }
        public static Thread cecCheckThread { get; set; }
        public static Thread checkOtherParaThread { get; set; }
        public static Thread avoCheckThread { get; set; }
        public static Thread checkTypeThread { get; set; }
        public static Thread xmlParseThread { get; set; }
    }
}
