using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common {
    /// <summary>
    /// Mobile connections over OCF: one connection per channel name, made on the first
    /// registration, holding that channel's listeners. This TV has no OCF transport, so a send
    /// finds no peer and fails.
    /// </summary>
    internal class OCFConnectionControl : MobileConnectionControlBase {
        public override bool RegisterConnectionHandler(IMobileConnectionListner handler, string channelName, string eventName = null) {
            lock (dicConnectionList) {
                if (!dicConnectionList.ContainsKey(channelName)) {
                    dicConnectionList.Add(channelName, new OCFConnection(channelName));
                }
                return dicConnectionList[channelName].AddListener(handler);
            }
        }

        public override bool UnregisterConnectionHandler(IMobileConnectionListner handler, string channelName, string eventName = null) {
            lock (dicConnectionList) {
                if (!dicConnectionList.ContainsKey(channelName)) {
                    FSLogger.ErrorC($"OCFConnectionControl don't have {channelName} connection");
                    return false;
                }
                return dicConnectionList[channelName].RemoveListener(handler);
            }
        }

        internal class OCFConnection : MobileConnectionBase {
            public string ChannelName { get; private set; }

            public OCFConnection(string channelName) {
                ChannelName = channelName;
            }

            public override bool Send(string sendData, string eventName = null) {
                FSLogger.ErrorC("No OCF peer on channel %s1", s1: ChannelName);
                return false;
            }
        }
    }
}
