/*
 * Keeps an in-memory copy of the disclaimer-agreement JSON stored under a config string key, tells
 * registered listeners when that stored value really changes, and launches setup apps or popups
 * based on it. The constructor loads the cache and subscribes to config changes. A string change
 * is parsed and compared field by field with the cache, and only a real difference replaces the
 * cache and fans out to live, weakly held listeners. The agreement checks read only the cache,
 * while Launch routes each LaunchType to a wizard or a caller-given app, checking for the region
 * block toast first on the network and smart hub setups. CheckDisclaimerRevised is separate: it
 * reads a revision flag, shows an OK message box whose button opens the home setting app, and then
 * clears the flag.
 */
namespace Tizen.TV.Service.CoBA.Core.Util
{
    using global::System;
    using global::System.Collections.Generic;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.System.Config;
using Newtonsoft.Json;

    /// <summary>
    /// Disclaimer handle class.
    /// </summary>
    public sealed partial class Disclaimer : Singleton<Disclaimer>, IConfigIntListener, IConfigStrListener
    {
        /// <summary>
        /// Launch type of service
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720: Rename parameter", Justification = "Need")]
        public enum LaunchType
        {
            /// <summary>
            /// Launch the smarthub setup.
            /// </summary>
            SmartHubSetup = 0,
            /// <summary>
            /// Launch the tv setup.
            /// </summary>
            TvSetup = 1, 
            /// <summary>
            /// Launch the network setup.
            /// </summary>
            NetworkSetup = 2,            
            /// <summary>
            /// for other application.
            /// </summary>
            OtherSetup = 3
        }

        /// <summary>
        /// Disclaimer-agree data cache.
        /// </summary>
        private DisclaimerAgreeData DisclaimerDataCache = null;
        /// <summary>
        /// Listeners are held through weak references, so registering does not keep a listener
        /// alive. The list is also the lock object for every access to it.
        /// </summary>
        private List<WeakReference<IDisclaimerChangedListener>> listDisclaimerChangedNotify = new List<WeakReference<IDisclaimerChangedListener>>();

        /// <summary>
        /// The cache is filled before the change listeners are registered, so the first change
        /// event is compared against the value current at construction. If reading or parsing
        /// fails, GetDisclaimerAgree yields null and the cache starts empty.
        /// </summary>
        private Disclaimer()
        {
            this.DisclaimerDataCache = this.GetDisclaimerAgree();
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.DISCLAIMER_AGREE, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.DISCLAIMER_UPDATED_SYNCPLUS, this);
        }

        /// <summary>
        /// Drops both config subscriptions that the constructor made, when the instance is
        /// finalized.
        /// </summary>
        ~Disclaimer()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.DISCLAIMER_AGREE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.DISCLAIMER_UPDATED_SYNCPLUS, this);
        }

        /// <summary>
        /// Register disclaimer changed event handler
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void RegisterEventHandler(IDisclaimerChangedListener handler)
        {
            lock (this.listDisclaimerChangedNotify)
            {
                // Duplicates are not checked, so registering the same handler twice adds two
                // entries and it is notified twice per change.
                this.listDisclaimerChangedNotify.Add(new WeakReference<IDisclaimerChangedListener>(handler));
                FSLogger.DebugC("RegisterEventHandler {0} Total : {1}", handler.ToString(), this.listDisclaimerChangedNotify.Count);
            }
        }

        /// <summary>
        /// Unregister disclaimer changed event handler
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void UnregisterEventHandler(IDisclaimerChangedListener handler)
        {
            lock (this.listDisclaimerChangedNotify)
            {
                // Removes every entry pointing at this handler, then also drops entries whose
                // Get() returns null, so dead references do not pile up in the list.
                this.listDisclaimerChangedNotify.RemoveAll(item => item.Get() == handler);
                this.listDisclaimerChangedNotify.RemoveAll(item => item.Get() == null);
                FSLogger.DebugC("UnregisterEventHandler {0} Total : {1}", handler.ToString(), this.listDisclaimerChangedNotify.Count);
            }
        }

        /// <summary>
        /// Notify Disclaimer Agree Changed
        /// </summary>
        private void NotifyDisclaimerAgreeChanged()
        {
            // Live targets are copied out under the lock and dispatched after it is released, so a
            // listener that registers or unregisters during its callback does not modify the list
            // being iterated.
            List<IDisclaimerChangedListener> listListener = new List<IDisclaimerChangedListener>();

            lock (this.listDisclaimerChangedNotify)
            {
                foreach (WeakReference<IDisclaimerChangedListener> item in this.listDisclaimerChangedNotify)
                {
                    IDisclaimerChangedListener listener;

                    // Entries whose listener has been collected are skipped here but stay in the
                    // list until the next UnregisterEventHandler call.
                    item.TryGetTarget(out listener);
                    if (listener != null)
                    {
                        listListener.Add(listener);
                    }
                }
            }

            using (new CheckTime("Notifying DisclaimerAgree Changed Event"))
            {
                foreach (IDisclaimerChangedListener listener in listListener)
                {
                    // Each listener gets its own Send call with a fresh event object, and that
                    // object is passed to OnDisclaimerChanged.
                    FSEventManager.Send<FSEventManager.Object>(o =>
                    {
                        listener.OnDisclaimerChanged(o);
                    }, new FSEventManager.Object());
                }
            }
        }

        /// <summary>
        /// On changed event.
        /// </summary>
        /// <param name="key">key whose value is changed</param>
        /// <param name="changedValue">changed value.</param>
        void IConfigStrListener.OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("VConf Changed: [{0}] => [{1}]", key.GetEnumName(), changedValue);

            // Only the agreement key triggers a cache update, and notification happens only when
            // UpdateDisclaimerDataCache reports an actual change, so rewriting identical JSON
            // notifies no one.
            if (FSConfigAdapter.StrKey.DISCLAIMER_AGREE == key)
            {
                if (this.UpdateDisclaimerDataCache(changedValue))
                {
                    this.NotifyDisclaimerAgreeChanged();
                }
            }
        }

        /// <summary>
        /// Update diclaimer-agree data cache.
        /// Depending on the result, it is notified to the event handler.
        /// </summary>
        /// <param name="changedValue">changed diclaimer-agree data.</param>
        /// <returns> updated or not.</returns>
        private bool UpdateDisclaimerDataCache(string changedValue)
        {
            bool result = false;

            // A null value from the change event is replaced by reading the key back from the
            // config store.
            if (changedValue == null)
            {
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.DISCLAIMER_AGREE, out changedValue);
            }

            using (new CheckTime("Compare disclaimer data is updated"))
            {
                DisclaimerAgreeData cur = JsonConvert.DeserializeObject<DisclaimerAgreeData>(changedValue);

                // True when exactly one side is null, or when both exist and some field differs;
                // both non-null and equal gives false. Example: the cache has tnc "true" and the
                // new JSON has tnc "false", so Equals is false, result is true, and the cache is
                // replaced.
                result = !(this.DisclaimerDataCache != null && cur != null) || !this.DisclaimerDataCache.Equals(cur);

                // When both are null, the expression above gives true; this resets it so that a
                // value that stays absent is not reported as a change.
                if (this.DisclaimerDataCache == null && cur == null)
                {
                    result = false;
                }

                FSLogger.DebugC("updated:{0}", result ? "T" : "F");

                if (result)
                {
                    // The new parse result, which may be null, replaces the cache; when it is
                    // null, both agreement checks return false (except on the emulator).
                    this.DisclaimerDataCache = cur;
                }
            }

            return result;
        }

        /// <summary>
        /// On changed event on int value which has been registered.
        /// </summary>
        /// <param name="key"> key whose value is changed</param>
        /// <param name="changedValue"> changed value.</param>
        void IConfigIntListener.OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("VConf Changed: [{0}] => [{1}]", key.GetEnumName(), changedValue);
        }

        /// <summary>
        /// Function to show MessageBox of 'disclaimer confirmation'.
        /// </summary>
        public void CheckDisclaimerRevised()
        {
            int iDisclaimerUpdatedSyncPlus;    // disclaimed changed, show Home Setting MessageBox.
            // A nonzero value means revised terms that have not yet been shown; zero skips
            // everything below.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DISCLAIMER_UPDATED_SYNCPLUS, out iDisclaimerUpdatedSyncPlus);
            if (iDisclaimerUpdatedSyncPlus != 0)
            {
                int iCount;
                // Number of updated agreements, which picks the singular or the counted message
                // line.
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.ON_TV_COUNT_DIS_AGREEMENT_UP, out iCount);
                string changedTermKr;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CHANGED_TERM_CONTENT_KR, out changedTermKr);

                // Show MessageBox
                string title = ResourceCommon.Text(ResourceCommon.TextType.TermAndPolish);
                string text = ResourceCommon.Text(ResourceCommon.TextType.COM_SID_TERMS_AND_CONDITIONS_UPDATED_OK_FESURES_SERVICE);
                // Example: a count of 3 replaces the {0} placeholder with "3", while a count of 1
                // uses the single-term text with no number. If the counted resource is null, ?.
                // yields null and only the two line breaks are appended.
                if (iCount == 1)
                {
                    text += "\n\n" + ResourceCommon.Text(ResourceCommon.TextType.TV_SID_EDEN_1_TERM_BEEN_UPDATED);
                }
                else
                {
                    text += "\n\n" + ResourceCommon.Text(ResourceCommon.TextType.TV_SID_EDEN_MIX_TERMS_UPDATED)?.Replace("{0}", iCount.ToString());
                }

                // The changed term content read above is appended on its own line after the count
                // message.
                text += "\n" + changedTermKr;
                FSLogger.DebugC("Show DisclaimerRevised MessageBox.");
                FSLogger.DebugC("[Title] {0}", title);
                FSLogger.DebugC("[Text] {0}", text);
                // The OK button calls OnRevisedBtnOk, which opens the home setting app on its
                // revised task.
                new MessageBox(title, text,
                        new List<MessageBox.Button> { new MessageBox.Button(ResourceCommon.Text(ResourceCommon.TextType.Ok), this.OnRevisedBtnOk) }).Show();

                // Clearing the flag right after showing the box makes later calls do nothing until
                // the flag is set to nonzero again.
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.DISCLAIMER_UPDATED_SYNCPLUS, 0);
            }
        }

        /// <summary>
        /// Check TnC, PP Changed
        /// </summary>
        /// <returns>whether value is true</returns>
        public bool IsDisclaimerAgreeViewing()
        {
            // A missing cache or a missing viewing field counts as not agreed.
            if (this.DisclaimerDataCache == null
                || this.DisclaimerDataCache.viewing == null)
            {
                return false;
            }

            FSLogger.DebugC("DisclaimerAgree.viewing: {0}", this.DisclaimerDataCache.viewing);
            // Compared case-insensitively, so "true" or "True" pass, while any other text such as
            // "1" gives false.
            return this.DisclaimerDataCache.viewing.ToUpperInvariant().Equals("TRUE");
        }

        /// <summary>
        /// Check Tnc, PP Default
        /// </summary>
        /// <returns>whether value is true</returns>
        public bool IsDisclaimerAgreeDefault()
        {
            // On the SDK emulator the agreement always counts as given, so LaunchSmartHubSetup
            // returns false there unless the block toast is shown.
            if (FSSystemProperty.IsSdkEmulator)
            {
                FSLogger.DebugC("IsSdkEmulator, IsDisclaimerAgreeDefault return true");
                return true;
            }

            if (this.DisclaimerDataCache == null
                || this.DisclaimerDataCache.tnc == null
                || this.DisclaimerDataCache.pp == null)
            {
                return false;
            }

            FSLogger.DebugC("DisclaimerAgree.tnc: {0}, pp: {1}", this.DisclaimerDataCache.tnc, this.DisclaimerDataCache.pp);
            // Both tnc and pp must read TRUE in any letter case; if either is missing or holds
            // other text, the result is false.
            return this.DisclaimerDataCache.tnc.ToUpperInvariant().Equals("TRUE")
                && this.DisclaimerDataCache.pp.ToUpperInvariant().Equals("TRUE");
        }

        /// <summary>
        /// Called when "disclaimer-changed" MessageBox is closed.
        /// </summary>
        private void OnRevisedBtnOk()
        {
            FSLogger.InfoC("Launching Home Setting MessageBox.");

            // This bundle entry tells the launched app which task to open.
            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("task", "revised");
            AppLauncher.LaunchApp("org.tizen.homesetting", bundle);
        }

        /// <summary>
        /// Get Diclaimer data
        /// </summary>
        /// <param name="data">diclaimer</param>
        /// <returns>Disclaimer data</returns>
        private DisclaimerAgreeData GetDisclaimerAgree(string data = null)
        {

            try
            {
                // With no argument, the JSON is read from the config key; any read or parse
                // exception is logged and turned into a null result, and JSON "null" also yields
                // null.
                if (data == null)
                {
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.DISCLAIMER_AGREE, out data);
                }

                DisclaimerAgreeData disclaimerAgree = JsonConvert.DeserializeObject<DisclaimerAgreeData>(data);

                return disclaimerAgree;
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }

            return null;
        }

        /// <summary>
        /// Launch disclaimer functions
        /// </summary>
        /// <param name="type">Type of the lauch to identify what need to launch</param>
        /// <param name="actionType">The data to pass to the callee.</param>
        /// <param name="application">Destination app id to call</param>
        /// <param name="payload">Platform extension property of app control for appId is org.tizen.setting.ui.browser</param>
        /// <returns>Whether the SetBPI was launched or not.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not yet")]
        public bool Launch(LaunchType type, string actionType = null, string application = null, Dictionary<string, string> payload = null)
        {
            FSLogger.DebugC("type: {0}", type.GetEnumName());

            // Only OtherSetup uses actionType, application and payload; the other cases ignore
            // them.
            switch (type)
            {
                case LaunchType.SmartHubSetup:
                    return this.LaunchSmartHubSetup();

                case LaunchType.TvSetup:
                    return this.LaunchTvSetup();

                case LaunchType.NetworkSetup:
                    return this.LauncherNetworkSetup();
                case LaunchType.OtherSetup:
                    // Without a payload nothing is launched and false is returned, as it is for
                    // values outside the enum.
                    if (payload != null)
                    {
                        return this.LaunchOtherSetup(actionType, application, payload);
                    }

                    break;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Launch network setup
        /// </summary>
        /// <returns>whether network setup or cis block is shown</returns>
        private bool LauncherNetworkSetup()
        {
            // When the region block toast is shown, that counts as handled and true is returned
            // without launching the wizard.
            if (this.ShowCISBlock())
            {
                return true;
            }

            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("type", "SMARTHUB_SETUP");
            // The start page entry is what sets this bundle apart from the smart hub one.
            bundle.Add("start_page", "SystemSetupNetworkUG-efl");
            bundle.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            AppLauncher.LaunchApp("org.tizen.wizard", bundle);
            return true;
        }

        /// <summary>
        /// Launch smarthub setup
        /// </summary>
        /// <returns>whether smarthub setup is launched</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming : This method launch", "CA1720:RenameParameter", Justification = "SmartHub")]
        private bool LaunchSmartHubSetup()
        {
            if (this.ShowCISBlock())
            {
                return true;
            }

            // When tnc and pp are already agreed, false is returned and the wizard is not
            // launched.
            if (this.IsDisclaimerAgreeDefault())
            {
                return false;
            }

            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("type", "SMARTHUB_SETUP");
            bundle.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            AppLauncher.LaunchApp("org.tizen.wizard", bundle);
            return true;
        }

        /// <summary>
        /// Launch TV Setup
        /// </summary>
        /// <returns>whether tv setup is launched</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming : This method launch", "CA1720:IdentifiersShouldNotMatchKeywords", MessageId = "ale", Justification = "Not yet")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming : This method launch", "CA1720:RenameParameter", Justification = "Not yet")]
        private bool LaunchTvSetup()
        {
            // Unlike the other two wizard launches, no region block check runs here, and true is
            // returned unconditionally.
            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("type", "TV_SETUP");
            bundle.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            AppLauncher.LaunchApp("org.tizen.wizard", bundle);
            return true;
        }

        /// <summary>
        /// Launch other setup
        /// </summary>
        /// <param name="actionType">Action type of app control which is one of the predifined appcontrol operation to define the launching behavior</param>
        /// <param name="application">The application ID</param>
        /// <param name="payload">Add as many as data required for each app.</param>
        /// <returns>whether other setup is launched</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming : This method launch", "CA1720:RenameParameter", Justification = "Not yet")]
        private bool LaunchOtherSetup(string actionType = null, string application = null, Dictionary<string, string> payload = null)
        {
            FSLogger.DebugC("actionType:{0} / application:{1}", actionType, application);
            // The caller's payload is passed as the launch bundle; actionType is only logged, not
            // forwarded.
            AppLauncher.LaunchApp(application, payload);
            return true;
        }

        /// <summary>
        /// Shows the toast and returns true only when the config integer equals 2; any other value
        /// returns false with no UI.
        /// </summary>
        public bool ShowCISBlock()
        {
            int iCisBlock;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CIS_BLOCK_EITHER_AGREE, out iCisBlock);
            FSLogger.DebugC("cisBlock: {0:d}", iCisBlock);

            // CIS Blocking Popup
            if (iCisBlock == 2)
            {
                // Default device name, kept when the system info lookup below throws.
                string sDeviceSid = ResourceHelper.Text("REP.DEVICE.TV");
                try
                {
                    string propResName = system_info.GetCustomString("com.quavilor/featureconf/product.device_sid");
                    sDeviceSid = ResourceHelper.Text(propResName);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }

                // The device name fills the {0} placeholder of the message resource.
                string message = string.Format(ResourceHelper.Text("PJT_SID_TV_NOT_FULLY_FUNCTION_REGION"), sDeviceSid);
                ToastPopup pop = new ToastPopup(message);
                pop.Show();
                return true;
            }

            return false;
        }
    }
}
