/*
 * Maps channel names to connections for one connection type. Subclasses define how handlers are
 * registered and unregistered, while Send routes data to the connection stored for the channel.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common {
    internal abstract class MobileConnectionControlBase {
        protected Dictionary<string, MobileConnectionBase> dicConnectionList = new Dictionary<string, MobileConnectionBase>();

        public abstract bool RegisterConnectionHandler(IMobileConnectionListner handler, string channelName, string eventName = null);

        public abstract bool UnregisterConnectionHandler(IMobileConnectionListner handler, string channelName, string eventName = null);

        public virtual bool Send(string sendData, string channelName, string eventName = null) {
            MobileConnectionBase item = null;

            lock (dicConnectionList) {
                if (!dicConnectionList.ContainsKey(channelName)) {
                    FSLogger.Error("Don't have [{0}] connection", channelName);
                    return false;
                }
                item = dicConnectionList[channelName];
            }

            // The lookup runs under the dictionary lock, but the send runs after the lock is
            // released, so a send does not hold up other lookups.
            return item.Send(sendData, eventName);
        }
    }
}
