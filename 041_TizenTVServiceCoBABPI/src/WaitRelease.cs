/*
 * Handle returned by the delayed show and hide hooks. The receiver sets a listener on it, and
 * Release later tells that listener, with the stored userdata, through the event queue.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.BPI
{
    public class WaitRelease
    {
        private ReleaseListener listener = null;
        private object userdata = null;

        public void SetListener(ReleaseListener listener, object userdata)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            this.listener = listener;
            this.userdata = userdata;
        }

        public void Release()
        {
            // Posted to the event queue at Mid priority rather than called directly. If no
            // listener is set, the callback does nothing.
            FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(o =>
            {
                FSPrivilegeUtil.PrivilegeChecker();
                listener?.OnRelease(userdata);
            }), null, FSEventManager.Priority.Mid);
        }
    }

}
