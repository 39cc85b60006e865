/*
 * Holds a single settable integer, LaunchTVViewerExitCase, with no logic attached.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.App.Hotplug.Util
{
    internal class MBROtherAppControlUtil
    {
        public int LaunchTVViewerExitCase
        {
            get; set;
        }
    };
}
