/*
 * Gathers three kinds of change and passes each to one callback as a ChangedType with an int
 * value: the TV key status, the live TV service count, and one integer config setting. Nothing is
 * received until Initialize registers this object with the three singleton managers. Dispose
 * clears the callback and then unregisters.
 */
using System;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class TVPlusSupportedExternalLayerHandler : IDisposable, IServiceListChangedListener, IConfigIntListener, ITVKeyStatusListener
    {
        /// <summary>
        /// The int sent with each value means: TVPlusCountChanged is the new config value,
        /// TVKeyStateChanged is 1 for enabled and 0 for disabled, and RFCountChanged is the live TV
        /// service count.
        /// </summary>
        public enum ChangedType
        {
            TVPlusCountChanged = 0,
            TVKeyStateChanged,
            RFCountChanged,
        }

        private Component sourceLayerComponent;
        private DelegateExternalLayerStateChanged callback = null;

        public TVPlusSupportedExternalLayerHandler(DelegateExternalLayerStateChanged callback)
        {
            this.callback = callback;
        }

        public void Initialize()
        {
            RegisterEvent();
        }

        public void Dispose()
        {
            // The callback is cleared before unregistering, so any event that arrives in between
            // reaches only the null-conditional Invoke and does nothing.
            callback = null;
            UnregisterEvent();
        }

        public void OnTVKeyStatusChanged(bool isEnabled)
        {
            FSLogger.InfoC("OnTVKeyStatusChanged " + (isEnabled ? "T" : "F"));
            callback?.Invoke(ChangedType.TVKeyStateChanged, (isEnabled) ? 1 : 0);
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs args)
        {
            // A null argument is logged and dropped, and the callback is not invoked.
            if (args == null)
            {
                FSLogger.ErrorC("args is null");
                return;
            }
            FSLogger.InfoC("OnServiceListChanged " + args.LiveTVServiceCount);
            callback?.Invoke(ChangedType.RFCountChanged, args.LiveTVServiceCount);
        }

        public void OnChange(IntKey key, int changedValue)
        {
            FSLogger.InfoC("OnChange : " + FSLogger.GetEnumName(key));

            // Only the key registered in RegisterEvent is forwarded; any other key is logged only.
            switch (key)
            {
                case IntKey.kConfigTwplusInputListCount:
                    callback?.Invoke(ChangedType.TVPlusCountChanged, changedValue);
                    break;
                default:
                    break;
            }
        }

        private void RegisterEvent()
        {
            TVKeyManager.GetInstance().RegisterEventHandler(this);
            TVServiceManager.GetInstance().RegisterServiceListChangedHandler(this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(IntKey.kConfigTwplusInputListCount, this);
        }

        private void UnregisterEvent()
        {
            // This must mirror RegisterEvent, using the same instance and config key, so that
            // every registration is removed.
            TVKeyManager.GetInstance().UnregisterEventHandler(this);
            TVServiceManager.GetInstance().UnregisterServiceListChangedHandler(this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(IntKey.kConfigTwplusInputListCount, this);
        }
    }
}
