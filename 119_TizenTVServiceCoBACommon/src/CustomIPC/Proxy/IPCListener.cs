/*
 * Client-side listener whose OnReceivedEvent raises each delivered bundle through the Received
 * event; the constructor runs the privilege check first.
 */
using System;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy
{
    public sealed class IPCListener : CallbackBase
    {
        public delegate void Callback(Bundle e);

        public event Callback Received;

        public IPCListener(bool once = false) : base(1, once)
        {
            FSPrivilegeUtil.PrivilegeChecker();
        }

        internal override void OnReceivedEvent(Bundle bundle)
        {
            // An exception thrown by a handler is logged and goes no further than this method.
            try
            {
                if (Received != null)
                {
                    Received(bundle);
                }
            }
            catch (Exception E)
            {
                FSLogger.Error(E);
            }

            return;
        }
    }
}
