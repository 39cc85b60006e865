/*
 * Base class for IPC event callbacks that holds a delegate ID, a one-shot flag and a listener ID;
 * subclasses override OnReceivedEvent to handle incoming bundles.
 */
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC
{
    public abstract class CallbackBase
    {
        internal int delegateId;

        internal bool once;

        public string ListenerId { get; set; }

        internal CallbackBase(int delegateId, bool once)
        {
            this.delegateId = delegateId;
            this.once = once;
        }

        internal virtual void OnReceivedEvent(Bundle bundle)
        {
        }
    }
}
