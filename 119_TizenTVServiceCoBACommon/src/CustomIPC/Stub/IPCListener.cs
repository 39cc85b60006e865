/*
 * Service-side handle for a client's listener, used to push bundles back over that client's
 * callback port. ParseParcel fills its delegate ID, once flag and listener ID from the
 * registration parcel.
 */
using System;
using Tizen.Applications.RPCPort;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Stub
{
    public sealed class IPCListener : CallbackBase
    {
        private Port port;
        private WeakReference service;
        /// <summary>
        /// Cleared after every send but only consulted when once is set, so a one-shot listener can
        /// be invoked a single time.
        /// </summary>
        private bool valid = true;

        internal IPCListener(Port port, WeakReference service) : base(1, false)
        {
            this.port = port;
            this.service = service;
        }

        public void Invoke(Bundle e)
        {
            if (port == null)
            {
                throw new NotConnectedSocketException();
            }

            if (service.IsAlive == false)
            {
                throw new InvalidProtocolException();
            }

            if (once)
            {
                if (valid == false)
                {
                    throw new InvalidCallbackException();
                }
            }

            using (Parcel p = new Parcel())
            {
                ParcelUtil.MakeParcel(1, p, this);
                p.WriteBundle(e);
                p.Send(port);
                valid = false;
            }
        }
    }
}
