/*
 * Records, in static state shared by the whole process, which kind of remote sent the latest
 * input, judging it by the remote's name and logging the choice.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class RemoteUtil
    {
        public static RemoteType LastInputRemoteType { get; set; } = RemoteType.Normal;

        public static void SetLastInputRemoteType(string remoteName)
        {
            // Only names beginning with "Smart" count as Bti; any other name, including an empty
            // one, resets the type to Normal.
            if (remoteName.StartsWith("Smart"))
            {
                LastInputRemoteType = RemoteType.Bti;
            }
            else
            {
                LastInputRemoteType = RemoteType.Normal;
            }

            FSLogger.Debug($"Remote type for {remoteName} is {LastInputRemoteType}");
        }
    }
}
