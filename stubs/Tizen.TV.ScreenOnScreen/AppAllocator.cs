// Stand-in for the multi-view library's app allocator (Tizen.TV.ScreenOnScreen.AppAllocator): the
// focused screen slot (the full screen: this TV shows one view) and the app last requested for each slot.
using System.Collections.Generic;
using Tizen.TV.ScreenOnScreen.Common.MVInfo;

namespace Tizen.TV.ScreenOnScreen
{
    public class AppAllocator
    {
        private readonly Dictionary<MVInfo.MVScreenPosition, string> requests = new Dictionary<MVInfo.MVScreenPosition, string>();

        private AppAllocator()
        {
        }

        public MVInfo.MVScreenPosition GetFocusedScreenPosition() => MVInfo.MVScreenPosition.Full;

        public void AllocRequest(MVInfo.MVScreenPosition position, string appId)
        {
            lock (requests)
            {
                requests[position] = appId;
            }
        }
    }
}
