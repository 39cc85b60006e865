/*
 * Single entry point that routes listener registration, removal and sends to one control object
 * per connection type, OCF or MSF. The controls live in a static dictionary built once when the
 * class is initialized, so every caller shares the same control instances. Each public method
 * resolves the control through GetConnectionControl and returns false when the type has none.
 * Otherwise it returns whatever the control returns.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common {
    public class MobileConnectionManager : Singleton<MobileConnectionManager> {
        /// <summary>
        /// Only these two types have controls; any other MobileConnectionType value makes every
        /// public method return false.
        /// </summary>
        private static readonly Dictionary<MobileConnectionType, MobileConnectionControlBase>
        dicConnectionControl = new Dictionary<MobileConnectionType, MobileConnectionControlBase>()
        {
            { MobileConnectionType.OCF, new OCFConnectionControl() },
            { MobileConnectionType.MSF, new MSFConnectionControl() },
        };

        private MobileConnectionManager() { }

        ~MobileConnectionManager() {
        }

        public bool RegisterMobileConnectionHandler(IMobileConnectionListner handler, MobileConnectionType type, string channelName, string eventName = null) {
            FSLogger.Debug("RegisterMobileConnectionHandler");
            if (GetConnectionControl(type, out MobileConnectionControlBase control)) {
                return control.RegisterConnectionHandler(handler, channelName, eventName);
            }
            return false;
        }

        public bool UnregisterMobileConnectionHandler(IMobileConnectionListner handler, MobileConnectionType type, string channelName, string eventName = null) {
            FSLogger.Debug("UnregisterMobileConnectionHandler");
            if (GetConnectionControl(type, out MobileConnectionControlBase control)) {
                return control.UnregisterConnectionHandler(handler, channelName, eventName);
            }
            return false;
        }

        public bool Send(MobileConnectionType connectionType, string sendData, string channelName, string eventName = null) {
            FSLogger.Info("connectionType[{0}], channelName[{1}]", FSLogger.GetEnumName(connectionType), channelName);
            // The channel lookup happens inside the control's Send, which also returns false for a
            // channel with no connection.
            if (GetConnectionControl(connectionType, out MobileConnectionControlBase control)) {
                return control.Send(sendData, channelName, eventName);
            } else {
                FSLogger.Error("Failed to get control. {0}. Can't send data", FSLogger.GetEnumName(connectionType));
                return false;
            }
        }

        /// <summary>
        /// Returns false for an unknown type or an exception, leaving control null; true means
        /// control holds the stored instance.
        /// </summary>
        private bool GetConnectionControl(MobileConnectionType type, out MobileConnectionControlBase control) {
            control = null;
            try {
                if (!dicConnectionControl.ContainsKey(type)) {
                    FSLogger.Error("Invalid MobileConnectionType [{0}]", FSLogger.GetEnumName(type));
                    return false;
                }
                if (!dicConnectionControl.TryGetValue(type, out MobileConnectionControlBase ret)) {
                    FSLogger.Error("Failed to TryGetValue");
                    return false;
                }
                control = ret;
                return true;
            } catch (Exception ex) {
                FSLogger.Exception(ex);
            }
            return false;
        }
    }
}
