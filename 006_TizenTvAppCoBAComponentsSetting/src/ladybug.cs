/*
 * Quick-setting tiles for the Bluetooth device list and for caption on/off, plus helpers that
 * check whether the caption or color-space menu is enabled and show a disabled message when it is
 * not. Both tiles use the base class cache flag: when useCache is false the constructor builds the
 * elements at once; otherwise the first UpdateByOnShow builds them and then clears useCache.
 * Listeners are attached in Run or on first show and detached in OnExit. The caption tile mirrors
 * the integer config key HIER_HEARING_IMPAIRED_CAPTION_ON_OFF, and its enum value serves both as
 * that stored integer and as the index into Elements.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    #region using definitions and aliases

    using System;
    using System.Collections.Generic;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Core;
    using Manager = Tizen.TV.Service.CoBA.Core.Manager;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.Network.Bluetooth;
    #endregion

    /// <summary>
    /// component for Bluetooth Device List
    /// </summary>
    public sealed class CompSettingBTDeviceList : CompSettingAcceleratorBase
    {
        /// <summary>
        /// Builds the single device-list element only when useCache is false; with a cache the
        /// element is created later in UpdateByOnShow, so Elements and CurrentElement must not be
        /// assumed set right after construction.
        /// </summary>
        public CompSettingBTDeviceList(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingBTDeviceList");

            if(false == useCache)
            {
                Elements = new Element[] { new BTDeviceListElement (this) };
                CurrentElement = Elements[0];
            }
        }
        ~CompSettingBTDeviceList()
        {

        }

        /// <summary>
        /// Subscribes to Bluetooth adapter state only after the base Run has completed; OnExit
        /// removes the same handler, so Run and OnExit must stay paired.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            RegisterUpdateHandler();
        }

        public override void OnExit()
        {
            base.OnExit();

            UnregisterUpdateHandler();
        }

        /// <summary>
        /// The adapter's StateChanged event keeps a reference to this component until
        /// UnregisterUpdateHandler removes the handler.
        /// </summary>
        private void RegisterUpdateHandler()
        {
             BluetoothAdapter.StateChanged += OnBluetoothStateChanged;
        }

        /// <summary>
        /// A null argument counts as Bluetooth off. A refresh happens only when the value of
        /// FlagSupportBt(false) disagrees with the reported state. For example, a flag of false
        /// with BTState On leads to a FlagSupportBt(true) call and then UpdateByOnShow, which
        /// recomputes visibility. Matching values leave the tile untouched.
        /// </summary>
        private void OnBluetoothStateChanged(object sender, StateChangedEventArgs e)
        {
            bool isStatusOn = ( e != null && e.BTState == BluetoothState.On );

            FSLogger.InfoC("FlagSupportBt() : %s1, btEnable: %s2", SoundOutputCommon.FlagSupportBt(false) ? "T" : "F", isStatusOn ? "T" : "F");

            if(SoundOutputCommon.FlagSupportBt(false) != isStatusOn)
            {
                SoundOutputCommon.FlagSupportBt(true);
                UpdateByOnShow();
            }
        }

        private void UnregisterUpdateHandler()
        {
             BluetoothAdapter.StateChanged -= OnBluetoothStateChanged;
        }

        /// <summary>
        /// Factory used to create the tile from a parent and instance id; it only forwards to the
        /// constructor.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingBTDeviceList Alloc");
            return new CompSettingBTDeviceList(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_SPEAKER_LIST";
        }

        /// <summary>
        /// After the base handling and the selection report, opens the settings app at the
        /// "add-bluetooth-keyboard" page, placed below the current view.
        /// </summary>
        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingBTDeviceList OnSelected");
            base.OnSelected(element);
            KPIManager.SendSelect(this);

            CompSettingCommon.LaunchSettingApp("add-bluetooth-keyboard", CompSettingCommon.RelocateType.Below);
        }

        public override string AcceleratorInfo()
        {
            // Bluetooth Device
            return "BD";
        }

        /// <summary>
        /// Keeps the last focus only when the caller app id is exactly "org.tizen.menu". Any other
        /// id, including null or empty, returns false.
        /// </summary>
        public override bool WantToMaintainLastFocus()
        {
            string callerApp = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            FSLogger.DebugC("CallerAppId: %s1", callerApp);

            if (callerApp == "org.tizen.menu")
                return true;

            return false;
        }

        /// <summary>
        /// Initial visibility depends only on the Bluetooth flag. CheckVisible also requires the
        /// quick-setting context, so the first UpdateByOnShow can hide a tile that started out
        /// visible.
        /// </summary>
        public override bool DefaultVisible()
        {
            return SoundOutputCommon.FlagSupportBt(false);
        }

        private bool CheckVisible()
        {
            return SoundOutputCommon.FlagSupportBt(false) && CompSettingCommon.IsQuickSetting();
        }

        public static readonly string CLASS_ID = "s/setting.layer.bt_devices";

        /// <summary>
        /// Redraws only when something changed. For example, if Visible is true and CheckVisible
        /// returns false, Visible becomes false and UpdateElements and UpdateItem run. On a cached
        /// first show the element is rebuilt and a redraw is forced. useCache is cleared before the
        /// base call, so later shows skip the rebuild.
        /// </summary>
        public override void UpdateByOnShow()
        {
            bool bNeedUpdateItem = false;

            bool fVisibleNow = CheckVisible();
            if (Visible != fVisibleNow)
            {
                bNeedUpdateItem = true;
                Visible = fVisibleNow;
            }

            if (useCache == true)
            {
                Elements = new Element[] { new BTDeviceListElement(this) };
                CurrentElement = Elements[0];

                bNeedUpdateItem = true;
            }

            if (bNeedUpdateItem)
            {
                UpdateElements();
                UpdateItem();
            }

            useCache = false;
            base.UpdateByOnShow();
        }
    }

    internal sealed class BTDeviceListElement : SettingAcceleratorElementBase
    {

        public BTDeviceListElement(Entity parent) : base(parent)
        {
        }

        /// <summary>
        /// Reloads the UI JSON from the resource on every Update, before the base update applies
        /// it.
        /// </summary>
        public override void Update()
        {
            UIJson = ResourceBTDeviceList.Data();
            base.Update();
        }
    }

    public sealed class CaptionCommon
    {
        /// <summary>
        /// Returns true only when the enable checker answers and reports the caption menu disabled,
        /// after the disabled message has been shown. If the lookup itself fails, it returns false,
        /// so callers go ahead as if the menu were enabled.
        /// </summary>
        public static bool ShowDisableInfomation()
        {
            bool enabled;
            if (false == Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.CAPTION_MENU_ID, out enabled))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }
            else if (enabled)
            {
                return false;
            }
            else
            {
                CompSettingCommon.ShowDisableMessage();
                return true;
            }
        }
    }

    /// <summary>
    /// component for Caption Setting
    /// </summary>
    public sealed class CompSettingCaption : CompSettingAcceleratorBase, IConfigIntListener, IEnableListener, OnBPIListener, Manager.ITvsSignalListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.caption";
        /// <summary>
        /// Limits visibility recalculation to one pass per show: UpdateVisbie sets it, and the
        /// EFEntityHide event clears it.
        /// </summary>
        private bool updateVisibleByShowDone = false;

        /// <summary>
        /// enum type for caption on or off
        /// </summary>
        private enum CaptionOnOff
        {
            /// <summary>
            /// Off = 0 and On = 1 are both the stored config values and the indices of the Off and
            /// On elements built in the constructor and in UpdateByOnShow; reordering either breaks
            /// CurrentElement selection.
            /// </summary>
            Off = 0,
            On = 1,
        };

        public CompSettingCaption(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            if(false == useCache)
            {
                Elements = new Element[] { new CaptionElement(this, ResourceCaption.UIType.Off, settingEnable),
                                           new CaptionElement(this, ResourceCaption.UIType.On, settingEnable) };
                // The config value picks the initial element, for example stored 0 → Off →
                // Elements[0].
                CaptionOnOff onOff = CurrentCaptionStatus();
                CurrentElement = Elements[Convert.ToInt32(onOff)];
            }
        }
        ~CompSettingCaption()
        {

        }

        /// <summary>
        /// The BPI event is registered on every Run. The config, signal and enable listeners are
        /// registered here only without a cache, with force true so the enable state is pulled at
        /// once; with a cache, UpdateByOnShow registers them instead.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            BPIFactory.GetInstance().RegisterEvent(this);
            if (false == useCache)
                RegisterUpdateHandler(true);
       }

        public override void OnExit()
        {
            base.OnExit();
            BPIFactory.GetInstance().UnregisterEvent(this);
            if (false == useCache)
                UnregisterUpdateHandler();
        }

        /// <summary>
        /// Hide resets the once-per-show guard, so the next Done event, or the next focus,
        /// recomputes visibility.
        /// </summary>
        public void OnBPIEvent(BPIEvent e)
        {
            FSLogger.DebugC("CompSettingCaption Event: %s1", FSLogger.GetEnumName(e));
            if(e == BPIEvent.EFEntityHide)
            {
                updateVisibleByShowDone = false;
            }
            else if(e == BPIEvent.EFEntityDone)
            {
                UpdateVisbie();
            }
        }

        /// <summary>
        /// Visibility is recomputed at most once until the next hide. If the tile is visible
        /// afterwards, the element and enable state are refreshed. If it has just turned hidden,
        /// only UpdateItem runs to redraw it. If it stays hidden, nothing else happens.
        /// </summary>
        private void UpdateVisbie()
        {
            FSLogger.DebugC("CompSettingCaption updateVisibleByShowDone: %s1", updateVisibleByShowDone ? "T" : "F");
            if(true == updateVisibleByShowDone)
            {
                return;
            }
            updateVisibleByShowDone = true;
            bool previousVisible = Visible;
            SetVisible();
            FSLogger.DebugC("CompSettingCaption previousVisible: %s1, Visible: %s2", previousVisible ? "T" : "F", Visible ? "T" : "F");
            if(true == Visible)
            {
                UpdateCurrentElement();
            }
            else if(previousVisible != Visible)
            {
                UpdateItem();
            }
        }

        /// <summary>
        /// While the tile has focus it does not receive caption config changes; OnUnfocused
        /// registers for them again. The caption key is not part of RegisterUpdateHandler, so this
        /// listener only starts after the first unfocus.
        /// </summary>
        public override void OnFocused(Element element)
        {
            base.OnFocused(element);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.HIER_HEARING_IMPAIRED_CAPTION_ON_OFF, this);
            UpdateVisbie();
        }

        public override void OnUnfocused(Element element)
        {
            base.OnUnfocused(element);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.HIER_HEARING_IMPAIRED_CAPTION_ON_OFF, this);
        }

        public override bool WantToMaintainLastFocus()
        {
            return CheckMenuReturnType("accessibility-shortcuts");
        }

        /// <summary>
        /// A disabled menu shows its message and stops here. With useCache still set, nothing is
        /// toggled. Otherwise the stored value is flipped, CurrentElement follows the new state,
        /// and the tile is redrawn and reported.
        /// </summary>
        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            if (CaptionCommon.ShowDisableInfomation())
            {
                return;
            }
            if (useCache == true)
                return;

            CaptionOnOff onOff = ToggleCaptionOnOff();
            CurrentElement = Elements[Convert.ToInt32(onOff)];
            UpdateItem();
            KPIManager.SendSelect(this);
        }

        /// <summary>
        /// Concatenating the enum gives its name, so the result is "CC_Off" or "CC_On".
        /// </summary>
        public override string AcceleratorInfo()
        {
            return "CC_" + CurrentCaptionStatus();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingCaption(parent, instanceId);
        }

        /// <summary>
        /// Visible is updated as a side effect before the result is returned.
        /// </summary>
        public override bool DefaultVisible()
        {
            SetVisible();

            return Visible;
        }

        /// <summary>
        /// set components' visibility
        /// </summary>
        public override void SetVisible()
        {
            // Always hidden outside quick setting. Inside it, the tile is visible only when the
            // checker reports Caption or All.
            if (!CompSettingCommon.IsQuickSetting())
            {
                Visible = false;
                FSLogger.DebugC("Caption Visible false because of IsQuickSetting is false");
                return;
            }

            CompSettingVisibleChecker.SubtitleCaption caption = CompSettingVisibleChecker.GetInstance().VisibilitySubtitleCaption();
            FSLogger.DebugC("ESubtitleCaption: %s1", FSLogger.GetEnumName(caption));
            if (caption == CompSettingVisibleChecker.SubtitleCaption.Caption
                || caption == CompSettingVisibleChecker.SubtitleCaption.All)
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// Listens to FOCUS_MODE config changes, the 4K standby power signal and caption enable
        /// changes. With force set, the enable state is also refreshed right away.
        /// </summary>
        private void RegisterUpdateHandler(bool force)
        {
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.FOCUS_MODE, this);
            Singleton<Manager.TVSSignalSubscriber>.GetInstance().Subscribe( Tizen.TV.Broadcast.TVService.Types.SignalType.RequestChangePfmWhenStandbyOutFor4K, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.CAPTION_MENU_ID, this);

            if(force)
                UpdateEnable();
        }

        /// <summary>
        /// Removes exactly the three subscriptions made in RegisterUpdateHandler; the caption
        /// config listener from OnUnfocused is not touched here.
        /// </summary>
        private void UnregisterUpdateHandler()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.FOCUS_MODE, this);
            Singleton<Manager.TVSSignalSubscriber>.GetInstance().Unsubscribe( Tizen.TV.Broadcast.TVService.Types.SignalType.RequestChangePfmWhenStandbyOutFor4K, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.CAPTION_MENU_ID, this);
        }

        /// <summary>
        /// listener for config changes, updates the current element
        /// </summary>
        /// <param name="key"></param>
        /// <param name="changedValue"></param>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("OnCommonConfigChanged key : %s1 /changedValue: %d1",FSLogger.GetEnumName(key) ,changedValue);
            UpdateCurrentElement();
        }

        /// <summary>
        /// Other signal types are ignored; only the subscribed 4K standby signal refreshes the
        /// tile.
        /// </summary>
        public void OnTvsSignalReceived(Tizen.TV.Broadcast.TVService.Types.SignalType signal)
        {
            FSLogger.DebugC("OnTvsSignalReceived signal: %s1", FSLogger.GetEnumName(signal));
            if(signal == Tizen.TV.Broadcast.TVService.Types.SignalType.RequestChangePfmWhenStandbyOutFor4K)
            {
                UpdateCurrentElement();
            }

        }

        /// <summary>
        /// Does nothing in standby or while quick setting is not shown. Otherwise it reselects the
        /// element from config and refreshes the enable state.
        /// </summary>
        private void UpdateCurrentElement()
        {
            if(IsStandByMode())
            {
                FSLogger.DebugC("Skip update stand by powerstate");
                return;
            }

            if(!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }

            CaptionOnOff onOff = CurrentCaptionStatus();
            CurrentElement = Elements[Convert.ToInt32(onOff)];
            UpdateEnable();
        }

        /// <summary>
        /// Any stored value other than 0 counts as On. For example, 2 maps to On and selects
        /// Elements[1]. The success result of GetConfigInt is not checked.
        /// </summary>
        private CaptionOnOff CurrentCaptionStatus()
        {
            int captionOnOff;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.HIER_HEARING_IMPAIRED_CAPTION_ON_OFF, out captionOnOff);
            FSLogger.DebugC("captionOnOff: %d1", captionOnOff);
            if (captionOnOff == (int)CaptionOnOff.Off)
            {
                return CaptionOnOff.Off;
            }
            return CaptionOnOff.On;
        }

        public override string VoiceSelectCommandSid()
        {
            return "SID_CAPTION";
        }

        /// <summary>
        /// Reads the current state, flips it and writes 0 or 1 back to config, then returns the new
        /// state so the caller can pick the matching element.
        /// </summary>
        private CaptionOnOff ToggleCaptionOnOff()
        {
            CaptionOnOff onOff = CurrentCaptionStatus();

            if (onOff == CaptionOnOff.Off)
            {
                onOff = CaptionOnOff.On;
            }
            else
            {
                onOff = CaptionOnOff.Off;
            }

            FSLogger.DebugC("Set captionOnOff: %s1", FSLogger.GetEnumName(onOff));
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.HIER_HEARING_IMPAIRED_CAPTION_ON_OFF, Convert.ToInt32(onOff));

            return onOff;
        }

        /// <summary>
        /// Asks the checker to recompute caption enablement first and only then reads the cached
        /// flag, so the cache is never read stale here.
        /// </summary>
        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.CAPTION_MENU_ID);

            bool enable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.CAPTION_MENU_ID, out enable);
            SetEnableStatus(enable);
        }

        // Enable / disable reciever
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", key, changedValue ? "T" : "F");
            SetEnableStatus(changedValue);
        }

        /// <summary>
        /// On a cached first show, both elements are built and listeners registered without force.
        /// The enable state still comes from UpdateCurrentElement unless it bails out in standby or
        /// while quick setting is hidden.
        /// </summary>
        public override void UpdateByOnShow()
        {
            if (useCache == true)
            {
                Elements = new Element[] { new CaptionElement(this, ResourceCaption.UIType.Off, settingEnable),
                                           new CaptionElement(this, ResourceCaption.UIType.On, settingEnable) };
                RegisterUpdateHandler(false);
            }

            UpdateCurrentElement();

            useCache = false;
            base.UpdateByOnShow();
        }
    }

    /// <summary>
    /// Caption menu item for settings menu
    /// </summary>
    public sealed class CaptionMenuItem : CompSettingMenuBase
    {
        /// <summary>
        /// Parent element passed along with the menu-selection report in OnSelected.
        /// </summary>
        private Element parent = null;
        /// <summary>
        /// Fixes the menu id and marks the item enabled regardless of the enable argument.
        /// </summary>
        public CaptionMenuItem(Element parent, bool enable)
        {
            this.parent = parent;
            ID = "CaptionSetting";
            Enable = true;
            SelectLoadingTime = 20;
        }

        /// <summary>
        /// update ui string of menu item
        /// </summary>
        public override void Update()
        {
            // The title is looked up again on each Update rather than stored once.
            Title = ResourceCaption.Text(ResourceCaption.TextType.TITLE_CAPTION);
        }

        public override string VoiceMenuCommandSid()
        {
            return "UID_ACCESSIBILITY_SHORTCUTS";
        }

        /// <summary>
        /// this function will exec accessibility settings application
        /// </summary>
        public override void OnSelected()
        {
            // After the base handling and the report, opens the settings app at the
            // "accessibility-shortcuts" page, placed below.
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);
            CompSettingCommon.LaunchSettingApp("accessibility-shortcuts", CompSettingCommon.RelocateType.Below);
        }
    }

    public sealed class ColorSpaceCommon
    {
        /// <summary>
        /// Same rule as the caption check, keyed by COLOR_SPACE: true only after a disabled message
        /// has been shown, and false when the lookup fails or the menu is enabled.
        /// </summary>
        public static bool ShowDisableInfomation()
        {
            bool enabled;
            if (false == Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.COLOR_SPACE, out enabled))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }
            else if (enabled)
            {
                return false;
            }
            else
            {
                CompSettingCommon.ShowDisableMessage();
                return true;
            }
        }
    }
}
