/*
 * Drives a single reused keypad built on KeyPadBase. It lays out the background, arrow, done and
 * toggle layouts for number and option views, plays entry and switch animations, and reacts to
 * app, rotation, focus, tap and switch events from EventMgr. OnStart subscribes the handlers and
 * calls OnCreate, which calls CreateLayouts unless OnPreStart already did. Every CreateLayouts
 * path either starts NumberPadTimer or queues NumberKeyPadShow or OptionKeyPadShow, which start
 * it. When the timer fires, OnNumberPadTimedEvent creates the buttons; OnRemoveKeyPad, OnDestory
 * and OnEnd undo the subscriptions and tear down.
 */
using System;
using System.Collections.Generic;

#region using for TV FLUX
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
#endregion using for TV FLUX

#region using namespace for NUI
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

#endregion using namespace for NUI

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// BaseLayout, CurDirection, InputBoxLayout and the animation helpers used below are not
    /// declared here, so they are members inherited from KeyPadBase.
    /// </summary>
    internal class KeyPadSimple : KeyPadBase
    {
        #region Singleton
        /// <summary>
        /// Backing field for Instance. It stays null until the first get, and assigning null
        /// through the setter makes the next get build a new keypad.
        /// </summary>
        private static KeyPadSimple instance = null;
        /// <summary>
        /// Blur view fetched from VrBlurView only on the intro-animation paths. NumberKeyPadShow
        /// and OptionKeyPadShow fade it back to full opacity when it is non-null.
        /// </summary>
        private static Tizen.TV.FLUX.BlurView BlurView;

        // we create only one instance for the app lifecycle
        public static KeyPadSimple Instance
        {
            // Lazy creation: the first read constructs the keypad through the private constructor,
            // and later reads return that same object.
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadSimple();
                }
                return instance;
            }
            // Lets callers replace or clear the shared instance, for example with null so the next
            // get starts fresh.
            set
            {
                instance = value;
            }
        }
        #endregion Singleton

        #region fields
        /// <summary>
        /// Tap helper that routes gestures to OnDetected. OnPreStart and OnStart each assign a new
        /// one, CreateLayouts attaches it to layouts, and OnDestory disposes it. The tap?. calls
        /// tolerate a null tap.
        /// </summary>
        private Tap tap = null;
        /// <summary>
        /// Last accepted switch type and key name, written by OnSwitchEvent.
        /// </summary>
        private EventMgr.ViewChangeType ChangeType = EventMgr.ViewChangeType.Number2Option;
        private string SwitchKeyName = "";
        /// <summary>
        /// Guards OnSwitchEvent. It becomes true when a switch animation starts and only OnStart in
        /// this class resets it, so further switch events are ignored until the next start.
        /// </summary>
        private bool IsSwitching = false;
        /// <summary>
        /// True once OnNumberPadTimedEvent has built the keypad. OnRotationEvent rebuilds at once
        /// only when it is set, and OnDestory clears it.
        /// </summary>
        private bool IsNumberPadParentCreate = false;
        /// <summary>
        /// Remembers a rotation that arrived before the keypad existed, so OnNumberPadTimedEvent
        /// forwards it instead of creating the buttons itself.
        /// </summary>
        private bool IsRotationEventCome = false;
        /// <summary>
        /// Set by OnPreStart after it has built the layouts, so OnCreate does not run CreateLayouts
        /// a second time.
        /// </summary>
        private bool IsPreStart = false;
        private Tizen.TV.FLUX.Component.Layout blurParent = null;
        /// <summary>
        /// True until the first character reaches OnSetMbrInputBoxEvent. A single-space input sets
        /// it back to true.
        /// </summary>
        private bool first_input = true;
        /// <summary>
        /// Mutes only the first focus event this instance receives, because nothing here sets it
        /// back to true.
        /// </summary>
        private bool firstCreated = true;
        /// <summary>
        /// One-shot timer that delays button creation. It is owned by OnStartTimer and OnEndTimer
        /// and is null whenever no timer is pending.
        /// </summary>
        private Tizen.NUI.Timer NumberPadTimer = null;
        private readonly Tizen.TV.FLUX.Component.TextBox guideText = null;
        private readonly Tizen.TV.FLUX.Component.TextBox guideText1 = null;
        private readonly Tizen.TV.FLUX.Component.Layout topLayout = null;
        private readonly Tizen.TV.FLUX.Component.Layout bottomLayout = null;
        private readonly Tizen.TV.FLUX.Component.Layout guideLayout = null;
        private Tizen.TV.FLUX.Component.Layout fakeview = null;
        private Tizen.TV.FLUX.Component.Layout entryBg = null;
        private readonly Tizen.TV.FLUX.Component.Layout entryButton = null;
        private Tizen.TV.FLUX.Component.Layout toggleLayout = null;
        /// <summary>
        /// Text in the input box. DealMbrInput seeds it from ChannelInput and OnSetMbrInputBoxEvent
        /// updates it. When it is null, empty or a single space, the box is hidden at the end of
        /// CreateLayouts.
        /// </summary>
        private string mbrInputText = null;
        /// <summary>
        /// These layout references are reassigned on every CreateLayouts or show-handler run. Which
        /// of them are non-null depends on the view type and the switch flag of the branch that
        /// ran.
        /// </summary>
        private Tizen.TV.FLUX.Component.Layout mvAniLayout = null;
        private Tizen.TV.FLUX.Component.Layout subNumberLayoutParent = null;
        private Tizen.TV.FLUX.Component.Layout doneUpLayout = null;
        private Tizen.TV.FLUX.Component.Layout mainUpLayout = null;
        private Tizen.TV.FLUX.Component.Layout padMvAni = null;
        private Tizen.TV.FLUX.Component.Layout subDoneLayout = null;
        private Tizen.TV.FLUX.Component.Layout upLayout = null;
        private Tizen.TV.FLUX.Component.Layout downLayout = null;
        private Tizen.TV.FLUX.Component.Layout spaceNumberLayout = null;
        private Tizen.TV.FLUX.Component.ImageBox settingIcon = null;
        private Tizen.TV.FLUX.Component.ImageBox numberIcon = null;
        private Tizen.TV.FLUX.Component.ImageBox optionIcon = null;
        #endregion fields

        #region ctor
        /// <summary>
        /// Private, so the keypad can only be obtained through Instance. This body only logs; all
        /// UI work waits for OnPreStart or OnStart.
        /// </summary>
        private KeyPadSimple() : base()
        {
            CommLogger.Error("<< KeyPadSimple >>");
        }
        #endregion

        #region dtor
        /// <summary>
        /// The finalizer only logs and releases nothing.
        /// </summary>
        ~KeyPadSimple()
        {
            CommLogger.Error("<< ~KeyPadSimple >>");
        }
        #endregion

        #region event handler

        /// <summary>
        /// Tap Callback Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Detected Event Arguments</param>
        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Error("OnDetected");

            // Only FLUX Layout views are handled. Any other view type, or no view, yields null and
            // the tap is dropped.
            Tizen.TV.FLUX.Component.Layout layout = e.View as Tizen.TV.FLUX.Component.Layout;
            if (null == layout)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }
            CommLogger.Error(layout.Name + " click");
            // The upIcon and downIcon layouts forward fixed key codes through KeyMap, as if that
            // key had been pressed.
            if (layout.Name == "upIcon")
            {
                KeyMap.Instance.SendKey(111);
            }
            else if (layout.Name == "downIcon")
            {
                KeyMap.Instance.SendKey(116);
            }
            else
            {
                // Taps on these two named layouts return early, so they never reach the exit
                // branch below.
                if (layout.Name == "blurViewParent" || layout.Name == "inputBoxBGLayout")
                    return;

                // Any other tapped layout, such as BaseLayout, which CreateLayouts attaches when a
                // mouse is supported, ends the keypad with the generic exit reason and writes 0 to
                // the pad-show vconf.
                if (EnviromentCheck.IsSupportMouse())
                {
                    EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                    CheckApi.SetPadShowVconf(0);
                }
            }
        }

        private void OnAppPause()
        {
            CommLogger.Error("OnAppPause");
            // Blur is switched off on every pause, whatever ExitByKeys holds; OnAppResume switches
            // it back on.
            VrBlurView.DeActive();

            // ExitByKeys is read once per pause and cleared afterwards, so a later pause with no
            // key-driven exit cannot reuse a stale value.
            if (CheckApi.ExitByKeys != null)
            {
                // The vconf is written only for that app id with the Pin number layout: 0 when the
                // exit came from the done button, 2 for any listed hardware key name. Any other
                // key writes nothing.
                if (CheckApi.CurrentFullAppId == "org.tizen.browser" && ViewTypes.realPadType == ResourceDef.LayoutNumPin)
                {
                    if (CheckApi.ExitByKeys == ResourceDef.BtnDone)
                    {
                        CheckApi.SetPadShowVconf(0);
                    }
                    else if (CheckApi.ExitByKeys == "XF86Exit" || CheckApi.ExitByKeys == "XF86Back" || CheckApi.ExitByKeys == "XF86Netflix" ||
                             CheckApi.ExitByKeys == "XF86Amazon" || CheckApi.ExitByKeys == "XF86WWW" || CheckApi.ExitByKeys == "XF86Home" ||
                             CheckApi.ExitByKeys == "XF86ChannelGuide" || CheckApi.ExitByKeys == "XF86RaiseChannel" ||
                             CheckApi.ExitByKeys == "XF86LowerChannel" || CheckApi.ExitByKeys == "XF86KeyTVPlus" || CheckApi.ExitByKeys == "XF86AndroidMenu"
                    || CheckApi.ExitByKeys == "XF86BTVoice")
                    {
                        CheckApi.SetPadShowVconf(2);
                    }
                }

                CheckApi.ExitByKeys = null;
            }
        }


        private void OnAppResume()
        {
            // The input region is reapplied before blur is reactivated, then the exit timer
            // restarts for ResourceDef.ExitSeconds with NORMAL_EXIT.
            SetInputRegion();
            VrBlurView.Active();
            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
        }

        /// <summary>
        /// Subscribed in OnStart and removed in OnRemoveKeyPad and OnDestory; it takes no action.
        /// </summary>
        private void OnAppTerminate()
        {
        }

        private void OnRotationEvent(bool isLandscape)
        {
            CommLogger.Error(string.Format("{0}", IsNumberPadParentCreate));
            // The input region is refreshed on every rotation, even when the rebuild itself is
            // deferred.
            SetInputRegion();
            if (IsNumberPadParentCreate)
            {
                CommLogger.Error(string.Format("{0} rotation state {1}, Recreate keypad!!", ViewTypes.viewType, isLandscape));
                // Order of the rebuild: clear cached buttons, call base.OnRemoveKeyPad (not this
                // class's override, so the event subscriptions stay), recreate every button for
                // the current direction with a zero delay argument, then update the layout.
                CacheButtons.Instance.Clear();

                base.OnRemoveKeyPad();
                OnCreateKeyPad(ViewTypes.KeyPadName, CurDirection, CreateBtnMethod.ALL, 0, TypeDef.UPKeySwitchMode.Default);

                OnUpdateLayout();

                // A full number pad keeps its done button hidden after rebuilding, as
                // OnNumberPadTimedEvent does after the first build.
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    if (!CheckApi.IsNumberOnlyPad())
                    {
                        BtnFocMgr.Instance.IsDoneHide = true;
                    }
                }

                // The rotation has been handled directly, so no deferred rotation remains.
                IsRotationEventCome = false;
            }
            else
            {
                // Before the timer has built the keypad, the rotation is only recorded;
                // OnNumberPadTimedEvent forwards it once the keypad is built.
                IsRotationEventCome = true;
            }
        }

        public void OnPreStart()
        {
            // In init launch mode nothing is prepared. OnCreate applies the same check, so no
            // layouts are built in that mode.
            if (EntryParameters.launch_mode == "init")
            {
                CommLogger.Error("Current State is: init, Do nothing!!");
                return;
            }
            // Set before building so the later OnStart to OnCreate path skips CreateLayouts. The
            // tap is created first because CreateLayouts attaches it.
            IsPreStart = true;
            tap = new Tap(OnDetected);

            CreateLayouts(false);
            OnUpdateLayout();
        }

        /// <summary>
        /// Create Keypad
        /// </summary>
        /// <param name="flagUpdate">update</param>
        private void CreateLayouts(bool flagUpdate = false)
        {
            // Running animations and the previous layout tree are removed first, so a repeat call
            // from OnUpdate starts from an empty tree instead of stacking layouts.
            OnRemoveAnis();
            OnRemoveLayouts();

            CommLogger.Error(string.Format("CreateLayouts {0}", flagUpdate));

            BaseLayout.BackgroundColor = Tizen.NUI.Color.Transparent;
            BaseLayout.LayoutParam.Align = Aligns.Center;
            // With a mouse, taps on the base layout outside the pad reach OnDetected's exit
            // branch.
            if (EnviromentCheck.IsSupportMouse())
            {
                tap?.Attach(BaseLayout);
            }

            // blur_height + 12 = 48 is the blur-parent and main-layout height on most paths, and
            // the fake view height is 53 + 36 + 12 = 101.
            int blur_height = 36;

            // Read once per build. 0 selects the icon intro; 1 and 3 (number view) and 2 (option
            // view) select arrow fade-ins that depend on the stored switch key.
            int switch_flag = LaunchCountMemory.IsSwitch();

            ClearAni();
            // Create Padview
            bool isUseFakeView = true;
            // Only the option view builds its fake view with the content flag off; number and all
            // other views pass true.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                isUseFakeView = false;
            }
            fakeview = OnCreateFakeView(BaseLayout, 53 + blur_height + 12, isUseFakeView);

            OnUpdateAlign(BaseLayout);  //update-align

            // Must run before OnSetInputboxText below, because it fills mbrInputText from
            // ChannelInput and replays the saved keys.
            DealMbrInput(); //deal after launch_count

            CommLogger.Error(string.Format("isswitch: {0}", switch_flag));
            // Cleared so the later null checks only see a toggle created on this run.
            toggleLayout = null;

            // The toggle is built only in default color mode outside INIT. Early launches are
            // counted: with count 2, switch flag 0 and a higher MaxLaunchNum, the toggle gets the
            // extra true argument and 3 is written back. Otherwise the plain toggle is built and
            // the count is left unchanged.
            if (CheckApi.isSupportDefaultColorMode && !(AppStates.AppState == AppStates.APPSTATE.INIT))
            {
                CommLogger.Error("Support Default Color!!, " + ViewTypes.realPadType);
                int cnt = LaunchCountMemory.ReadCurrentCount();
                CommLogger.Error(string.Format("launch count: {0}", cnt));
                if ((cnt < ResourceDef.MaxLaunchNum) && switch_flag == 0)
                {
                    CommLogger.Error("[TOGGLELAYOUT]: Create Toggle");
                    toggleLayout = CreateToggleLayout(fakeview, 52, true);
                    LaunchCountMemory.WriteCurrentCountToFile(cnt + 1);
                }
                else
                {
                    CommLogger.Error("[TOGGLELAYOUT]: Create Toggle");
                    toggleLayout = CreateToggleLayout(fakeview, 52);
                }
            }

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                // Number-only pads use a 31-unit blur parent, a done column and a compact sub
                // layout with no arrows or intro. They hide the toggle, fade the main layout in
                // and start the display timer.
                if (CheckApi.IsNumberOnlyPad())  //Pin number,ZIP,IP Addr
                {
                    blurParent = OnCreateViewLayout(31, fakeview);
                    mvAniLayout = OnCreateMainLayout(0, 31, 0, Aligns.BottomEnd);
                    subDoneLayout = OnCreateSubDoneLayout(26, 11, mvAniLayout);
                    padMvAni = OnCreateSubNumLayout(0, 20, null, null);
                    padMvAni.LayoutParam.ItemGap = 0;

                    // The theme chip follows the high-contrast setting; the same choice appears
                    // wherever a number background is themed below.
                    if (!EnviromentCheck.IsHighContrastMode())
                    {
                        mvAniLayout.ThemeBackgroundColorChip = ResourceDef.NUM_BG_THEM_VAL;
                    }
                    else
                    {
                        mvAniLayout.ThemeBackgroundColorChip = ResourceDef.NUM_BG_HIGHCONTRAST_THEM_VAL;
                    }

                    if (toggleLayout != null)
                    {
                        toggleLayout.Hide();
                    }

                    AddOpacityAni(mvAniLayout, 1.0f, 0, 500);
                    OnStartTimer(ResourceDef.DisplayTimer);
                }
                else
                {
                    CommLogger.Error(string.Format("First time Create: {0}", IsPreStart));
                    // The input box is built, filled and made tappable only when the source check
                    // returns false.
                    if (!SourceCheck.CheckMhegOrHbbtv())
                    {
                        OnCreateInputLayout(56, 11, CurDirection, null);
                        OnCreateInputBox();
                        OnSetInputboxText(mbrInputText);

                        if (EnviromentCheck.IsSupportMouse())
                        {
                            tap?.Attach(InputBoxLayout);
                        }
                    }

                    blurParent = OnCreateViewLayout(blur_height + 12, fakeview);
                    subNumberLayoutParent = OnCreateSubNumLayoutParent(48, blurParent, null);
                    if (!EnviromentCheck.IsHighContrastMode())
                    {
                        spaceNumberLayout = OnCreateSpaceNumberLayout(26, 36, subNumberLayoutParent, ResourceDef.NUM_BG_THEM_VAL);
                    }
                    else
                    {
                        spaceNumberLayout = OnCreateSpaceNumberLayout(26, 36, subNumberLayoutParent, ResourceDef.NUM_BG_HIGHCONTRAST_THEM_VAL);
                    }
                    mvAniLayout = OnCreateMainLayout(0, blur_height + 12, 0, Aligns.BottomEnd);

                    // The icon intro runs only on non-lite products outside INIT. Lite products or
                    // INIT go straight to the arrow layouts in the outer else branch.
                    if (!TVProductCheck.IsLite() && !(AppStates.AppState == AppStates.APPSTATE.INIT))
                    {
                        // Flag 0: the toggle and blur are hidden, and the entry background and
                        // three icons start at zero scale or opacity and animate in.
                        // NumberKeyPadShow is queued to build the real layouts once these
                        // animations finish.
                        if (switch_flag == 0)
                        {
                            CommLogger.Info(string.Format("toggleLayout: {0}", toggleLayout));

                            if (toggleLayout != null)
                            {
                                toggleLayout.Hide();
                            }

                            // Stored in the static field so NumberKeyPadShow can fade it back in.
                            BlurView = VrBlurView.GetBlurView();
                            if (BlurView != null)
                            {
                                BlurView.Opacity = 0.0f;
                            }

                            entryBg = CreateEntryBg(blurParent, (blur_height + 12));
                            settingIcon = CreateSettingButton(blurParent);
                            numberIcon = CreateNumberButton(blurParent);
                            optionIcon = CreateOptionButton(blurParent);

                            settingIcon.Opacity = 0.0f;
                            numberIcon.Opacity = 0.0f;
                            optionIcon.Opacity = 0.0f;
                            entryBg.Scale = new Vector3(0.0f, 0.0f, 1.0f);

                            AddOpacityAni(settingIcon, 1.0f, 134, 500);
                            AddOpacityAni(numberIcon, 1.0f, 134, 500);
                            AddOpacityAni(optionIcon, 1.0f, 134, 500);
                            // The entry background grows from zero scale on the same ease curve,
                            // control points (0.3, 0) and (0.15, 1), used for the other motions in
                            // this class.
                            AddScaleAni(entryBg, true, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                            AddAniFinishFunction(NumberKeyPadShow);
                        }
                        else
                        {
                            // Any non-zero flag builds the arrows, done and sub layouts directly.
                            // The done layout stays hidden until the first input shows it in
                            // OnSetMbrInputBoxEvent.
                            doneUpLayout = OnCreateDoneUpLayout(26, 12, mvAniLayout);
                            mainUpLayout = OnCreateUpLayout(26, 12, doneUpLayout);
                            upLayout = OnCreateUpArrowLayout(mainUpLayout, ResourceDef.SWITCH_BUTTON_SETTING, 6);
                            subDoneLayout = OnCreateSubDoneLayout(26, 12, doneUpLayout);
                            padMvAni = OnCreateSubNumLayout(0, 30, null, null);
                            padMvAni.LayoutParam.ItemGap = 0;
                            downLayout = OnCreateDownArrowLayout(mvAniLayout, 6, false);
                            OnHideSubDoneLayout();

                            // Arrows always get the tap, mouse or not, so clicks on them reach
                            // OnDetected.
                            tap?.Attach(upLayout);
                            tap?.Attach(downLayout);

                            // Flag 1 with DownKey stored, or flag 3, shows the main and space
                            // layouts at once and fades only the arrows in over 333. Lite products
                            // skip that and leave the layouts as they are. Any other flag fades
                            // the main and space layouts in over 500.
                            if ((switch_flag == 1) && PreferenceLoc.Contains("switchkey.name") && (PreferenceLoc.GetString("switchkey.name") == ResourceDef.DownKey))
                            {
                                if (!TVProductCheck.IsLite())
                                {
                                    upLayout.Opacity = 0.0f;
                                    downLayout.Opacity = 0.0f;
                                    AddOpacityAni(upLayout, 1.0f, 0, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                    AddOpacityAni(downLayout, 1.0f, 0, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                    mvAniLayout.Opacity = 1.0f;
                                    spaceNumberLayout.Opacity = 1.0f;
                                }
                            }
                            else if (switch_flag == 3)
                            {
                                if (!TVProductCheck.IsLite())
                                {
                                    upLayout.Opacity = 0.0f;
                                    downLayout.Opacity = 0.0f;
                                    AddOpacityAni(upLayout, 1.0f, 0, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                    AddOpacityAni(downLayout, 1.0f, 0, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                    mvAniLayout.Opacity = 1.0f;
                                    spaceNumberLayout.Opacity = 1.0f;
                                }
                            }
                            else
                            {
                                AddOpacityAni(mvAniLayout, 1.0f, 0, 500);
                                AddOpacityAni(spaceNumberLayout, 1.0f, 0, 500);
                            }
                            OnStartTimer(ResourceDef.DisplayTimer);
                        }
                    }
                    else
                    {
                        // The lite or INIT path builds the same arrow layouts with no intro, fades
                        // the main and space layouts in, then starts the timer.
                        doneUpLayout = OnCreateDoneUpLayout(26, 12, mvAniLayout);
                        mainUpLayout = OnCreateUpLayout(26, 12, doneUpLayout);
                        upLayout = OnCreateUpArrowLayout(mainUpLayout, ResourceDef.SWITCH_BUTTON_SETTING, 6);
                        subDoneLayout = OnCreateSubDoneLayout(26, 12, doneUpLayout);
                        padMvAni = OnCreateSubNumLayout(0, 30, null, null);
                        padMvAni.LayoutParam.ItemGap = 0;
                        downLayout = OnCreateDownArrowLayout(mvAniLayout, 6, false);
                        OnHideSubDoneLayout();

                        tap?.Attach(upLayout);
                        tap?.Attach(downLayout);

                        AddOpacityAni(mvAniLayout, 1.0f, 0, 500);
                        AddOpacityAni(spaceNumberLayout, 1.0f, 0, 500);

                        OnStartTimer(ResourceDef.DisplayTimer);
                    }
                }
            }
            else
            {
                // Views other than number share one branch: a 48-unit blur parent and main layout,
                // with an up arrow but no down arrow or done layout.
                blurParent = OnCreateViewLayout(blur_height + 12, fakeview);
                mvAniLayout = OnCreateMainLayout(0, blur_height + 12, 0, Aligns.BottomEnd);

                if (!TVProductCheck.IsLite() && !(AppStates.AppState == AppStates.APPSTATE.INIT))
                {
                    // The option intro mirrors the number intro, but queues OptionKeyPadShow when
                    // it finishes.
                    if (switch_flag == 0)
                    {
                        if (toggleLayout != null)
                        {
                            toggleLayout.Hide();
                        }

                        BlurView = VrBlurView.GetBlurView();
                        if (BlurView != null)
                        {
                            BlurView.Opacity = 0.0f;
                        }
                        entryBg = CreateEntryBg(blurParent, (blur_height + 12));
                        settingIcon = CreateSettingButton(blurParent);
                        numberIcon = CreateNumberButton(blurParent);
                        optionIcon = CreateOptionButton(blurParent);

                        entryBg.Scale = new Vector3(0.0f, 0.0f, 1.0f);

                        settingIcon.Opacity = 0.0f;
                        numberIcon.Opacity = 0.0f;
                        optionIcon.Opacity = 0.0f;

                        AddOpacityAni(settingIcon, 1.0f, 134, 500);
                        AddOpacityAni(numberIcon, 1.0f, 134, 500);
                        AddOpacityAni(optionIcon, 1.0f, 134, 500);
                        AddScaleAni(entryBg, true, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                        AddAniFinishFunction(OptionKeyPadShow);
                    }
                    else
                    {
                        // Flag non-zero: a single up arrow with the number indicator image over a
                        // 42-unit sub layout themed by contrast mode.
                        upLayout = OnCreateUpArrowLayout(mvAniLayout, ResourceDef.NUMBER_INDICATOR_IMG, 6);
                        if (!EnviromentCheck.IsHighContrastMode())
                        {
                            padMvAni = OnCreateSubNumLayout(0, 42, ResourceDef.NUM_BG_THEM_VAL, null);
                        }
                        else
                        {
                            padMvAni = OnCreateSubNumLayout(0, 42, ResourceDef.NUM_BG_HIGHCONTRAST_THEM_VAL, null);
                        }
                        padMvAni.LayoutParam.ItemGap = 0;
                        tap?.Attach(upLayout);

                        // Flag 2 with DownKey stored: only the up arrow fades in and the main
                        // layout shows at full opacity. Other values fade the whole main layout.
                        if (switch_flag == 2 && PreferenceLoc.Contains("switchkey.name") && PreferenceLoc.GetString("switchkey.name") == ResourceDef.DownKey)
                        {
                            if (!TVProductCheck.IsLite())
                            {
                                upLayout.Opacity = 0.0f;
                                AddOpacityAni(upLayout, 1.0f, 0, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                mvAniLayout.Opacity = 1.0f;
                            }
                        }
                        else
                        {
                            AddOpacityAni(mvAniLayout, 1.0f, 0, 500);
                        }
                        OnStartTimer(ResourceDef.DisplayTimer);
                    }
                }
                else
                {
                    // The lite or INIT path skips the intro and the switch check.
                    upLayout = OnCreateUpArrowLayout(mvAniLayout, ResourceDef.NUMBER_INDICATOR_IMG, 6);
                    if (!EnviromentCheck.IsHighContrastMode())
                    {
                        padMvAni = OnCreateSubNumLayout(0, 42, ResourceDef.NUM_BG_THEM_VAL, null);
                    }
                    else
                    {
                        padMvAni = OnCreateSubNumLayout(0, 42, ResourceDef.NUM_BG_HIGHCONTRAST_THEM_VAL, null);
                    }
                    padMvAni.LayoutParam.ItemGap = 0;
                    tap?.Attach(upLayout);

                    AddOpacityAni(mvAniLayout, 1.0f, 0, 500);

                    OnStartTimer(ResourceDef.DisplayTimer);
                }
            }
            // With a mouse, blurParent is attached on every branch.
            if (EnviromentCheck.IsSupportMouse())
            {
                tap?.Attach(blurParent);
            }

            // The middle test is true only for a single space, so the box is hidden for null,
            // empty or " " text. Text such as "5" keeps it visible. Smart monitors also detach the
            // input box tap.
            if (mbrInputText == null || !(mbrInputText != " ") || mbrInputText == "")
            {
                OnHideInputbox();
                if (TVProductCheck.IsSmartMonitor())
                {
                    tap?.Detach(InputBoxLayout);
                }
            }
            // Starts everything queued on this run. The intro branches play their second stage
            // from NumberKeyPadShow or OptionKeyPadShow.
            PlayAni();
        }

        private void NumberKeyPadShow(object sender, System.EventArgs e)
        {
            // Unregistered first so that animations finishing later do not run this handler again.
            RemoveAniFinishFunction(NumberKeyPadShow);

            // Stage-one animations are cleared before the second stage is queued, and the toggle
            // hidden during the intro is shown.
            ClearAni();
            if (toggleLayout != null)
            {
                toggleLayout.Show();
            }

            // The entry background shrinks and fades over 133 while the arrow, done and sub
            // layouts are created. The done layout is hidden until input arrives.
            AddScaleAni(entryBg, false, 0, 133, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddOpacityAni(entryBg, 0f, 0, 133, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            doneUpLayout = OnCreateDoneUpLayout(26, 12, mvAniLayout);
            mainUpLayout = OnCreateUpLayout(26, 12, doneUpLayout);
            upLayout = OnCreateUpArrowLayout(mainUpLayout, ResourceDef.SWITCH_BUTTON_SETTING, 6);
            subDoneLayout = OnCreateSubDoneLayout(26, 12, doneUpLayout);
            padMvAni = OnCreateSubNumLayout(0, 30, null, null);
            padMvAni.LayoutParam.ItemGap = 0;
            downLayout = OnCreateDownArrowLayout(mvAniLayout, 6, false);
            OnHideSubDoneLayout();

            tap?.Attach(upLayout);
            tap?.Attach(downLayout);

            // The arrows start invisible and fade in with a 383 offset, after the icon motions
            // below have begun.
            upLayout.Opacity = 0.0f;
            downLayout.Opacity = 0.0f;
            AddOpacityAni(upLayout, 1.0f, 383, 500);
            AddOpacityAni(downLayout, 1.0f, 383, 500);
            AddOpacityAni(numberIcon, 0.0f, 0, 166);

            // The setting icon moves to Y 0 and the option icon to UnitToPixel(42), both fading
            // out with a 366 offset. The number icon fades over 166.
            AddMoveAni(settingIcon, 0, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddOpacityAni(settingIcon, 0.0f, 366, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddMoveAni(optionIcon, DisplayMetrics.Instance.UnitToPixel(42), 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddOpacityAni(optionIcon, 0.0f, 366, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

            spaceNumberLayout.Opacity = 0.0f;
            mvAniLayout.Opacity = 0.0f;
            AddOpacityAni(mvAniLayout, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

            // padMvAni starts at 90% scale and AddScaleAni grows it while the main and space
            // layouts and the stored blur view fade in.
            padMvAni.Scale = new Vector3(0.9f, 0.9f, 1.0f);
            AddOpacityAni(spaceNumberLayout, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            if (BlurView != null)
            {
                AddOpacityAni(BlurView, 1f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            }
            AddScaleAni(padMvAni, true, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            // The layout is updated before play, and the display timer starts here, so buttons are
            // created only after this stage.
            OnUpdateLayout();
            PlayAni();
            OnStartTimer(ResourceDef.DisplayTimer);
        }

        private void OptionKeyPadShow(object sender, System.EventArgs e)
        {
            // Unregistered first so later animation completions do not run this handler again.
            RemoveAniFinishFunction(OptionKeyPadShow);

            ClearAni();
            if (toggleLayout != null)
            {
                toggleLayout.Show();
            }

            // The option second stage builds the up arrow and the themed 42-unit sub layout, then
            // shrinks and fades the entry background over 133.
            upLayout = OnCreateUpArrowLayout(mvAniLayout, ResourceDef.NUMBER_INDICATOR_IMG, 6);
            if (!EnviromentCheck.IsHighContrastMode())
            {
                padMvAni = OnCreateSubNumLayout(0, 42, ResourceDef.NUM_BG_THEM_VAL, null);
            }
            else
            {
                padMvAni = OnCreateSubNumLayout(0, 42, ResourceDef.NUM_BG_HIGHCONTRAST_THEM_VAL, null);
            }
            padMvAni.LayoutParam.ItemGap = 0;
            AddScaleAni(entryBg, false, 0, 133, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddOpacityAni(entryBg, 0f, 0, 133, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            tap?.Attach(upLayout);

            upLayout.Opacity = 0.0f;
            AddOpacityAni(upLayout, 1.0f, 383, 500);

            // The setting and option icons fade quickly. The setting icon also moves up 33 units
            // from its current Y, and the number icon moves to Y 0 and fades with a 366 offset.
            AddOpacityAni(settingIcon, 0.0f, 0, 166);
            AddOpacityAni(optionIcon, 0.0f, 0, 166);

            AddMoveAni(settingIcon, settingIcon.PositionY - DisplayMetrics.Instance.UnitToPixel(33), 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddMoveAni(numberIcon, 0, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddOpacityAni(numberIcon, 0.0f, 366, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

            // padMvAni and the main layout start transparent, with the pad at 90% scale, then fade
            // and grow together with the blur view.
            padMvAni.Opacity = 0.0f;
            mvAniLayout.Opacity = 0.0f;

            padMvAni.Scale = new Vector3(0.9f, 0.9f, 1.0f);
            AddOpacityAni(padMvAni, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            AddOpacityAni(mvAniLayout, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            if (BlurView != null)
            {
                AddOpacityAni(BlurView, 1f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            }
            AddScaleAni(padMvAni, true, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
            // The display timer starts after play, so OnNumberPadTimedEvent builds the option
            // buttons once this stage is under way.
            OnUpdateLayout();
            PlayAni();
            OnStartTimer(ResourceDef.DisplayTimer);
        }

        private void DealMbrInput()
        {
            //deal with historic Inputs
            if (ChannelInput.Instance.MbrInputText != null)
            {
                // Saved text is copied, and each queued key name is replayed through
                // EventMgr.OnKeyPressedEvent in list order. The list is then cleared and dropped
                // so the replay cannot repeat.
                mbrInputText = ChannelInput.Instance.MbrInputText;
                if (ChannelInput.Instance.InputList != null)
                {
                    foreach (string keyname in ChannelInput.Instance.InputList)
                    {
                        EventMgr.Instance.OnKeyPressedEvent(keyname);
                    }
                    ChannelInput.Instance.InputList.Clear();
                    ChannelInput.Instance.InputList = null;
                }
                ChannelInput.Instance.MbrInputText = null; //can only use once
            }
        }

        protected override void OnCreate()
        {
            CommLogger.Error(string.Format("OnCreate : {0} , {1}", ViewTypes.viewType, AppStates.AppState));

            // Init launch mode, and any state other than NORMAL or FIRST_LAUNCH, only log.
            if (EntryParameters.launch_mode == "init")
            {
                CommLogger.Error("Current State is: init, Do nothing!!");
            }
            else if (AppStates.AppState == AppStates.APPSTATE.NORMAL)
            {
                // The position vconf records the current direction, which OnStart set to Bottom,
                // before any layouts are built.
                CheckApi.SetPositionVconf(CurDirection);

                // IsPreStart true means OnPreStart has already built and updated the layouts.
                if (!IsPreStart)
                {
                    CreateLayouts(false);
                    OnUpdateLayout();
                }
            }
            else if (AppStates.AppState == AppStates.APPSTATE.FIRST_LAUNCH)
            {
                CheckApi.SetPositionVconf(CurDirection);
                if (!IsPreStart)
                {
                    CreateLayouts(false);
                    OnUpdateLayout();
                }

                // First launch also reports the SHOW KPI event at this point.
                EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.SHOW, "", null);
            }
            else
            {
                CommLogger.Error(string.Format("Current State is: {0}, Do nothing!!", AppStates.AppState));
            }
        }

        /// <summary>
        /// Subscribed by OnStart but only logs; rotation rebuilds go through OnRotationEvent.
        /// </summary>
        private void OnLayoutRotateEvent(bool isLandScape)
        {
            CommLogger.Error("OnLayoutRotateEvent");
        }


        private void OnAppIdelEvent()
        {
            CommLogger.Error("<< OnAppIdelEvent >>");
        }

        private void UpdateDirection()
        {
            // Flips the direction: Bottom becomes Top, and any other value becomes Bottom.
            if (CurDirection == TypeDef.Direction.Bottom)
            {
                CurDirection = TypeDef.Direction.Top;
            }
            else
            {
                CurDirection = TypeDef.Direction.Bottom;
            }
        }

        /// <summary>
        /// Update the keypad
        /// </summary>
        protected override void OnUpdate()
        {
            CommLogger.Error("---------<< OnUpdate >>------------");

            // Each call moves the pad to the other edge, Bottom to Top or Top to Bottom. The frame
            // is rebuilt, then OnUpdateKeyPad refreshes the buttons for the new direction, and the
            // vconf is written last.
            UpdateDirection();

            CreateLayouts(true);

            OnUpdateKeyPad(ViewTypes.KeyPadName, CurDirection);
            CheckApi.SetPositionVconf(CurDirection);
        }

        /// <summary>
        /// Remove the keypad
        /// </summary>
        protected override void OnRemoveKeyPad()
        {
            CommLogger.Error("---------<< OnRemoveKeyPad >>------------");

            // Removes ten handlers; RotationEvent and SwitchEvent stay subscribed until OnDestory.
            // Removing a freshly built delegate works because C# delegate equality compares target
            // and method.
            EventMgr.Instance.PlayExitEvent -= new EventMgr.PlayExitEventHandler(OnPlayExit);
            EventMgr.Instance.NumLayoutUpdateEvent -= new EventMgr.NumLayoutUpdateHandler(OnNumLayoutUpdateEvent);
            EventMgr.Instance.LayoutMoveEvent -= new EventMgr.LayoutMoveEventHandler(OnLayoutMove);
            EventMgr.Instance.AppPauseHandlerEvent -= new EventMgr.AppPauseHandler(OnAppPause);
            EventMgr.Instance.AppResumeHandlerEvent -= new EventMgr.AppResumeHandler(OnAppResume);
            EventMgr.Instance.AppTerminateHandlerEvent -= new EventMgr.AppTerminateHandler(OnAppTerminate);
            EventMgr.Instance.LayoutRotateHandlerEvent -= new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= new EventMgr.SetMbrInputBoxHandler(OnSetMbrInputBoxEvent);
            EventMgr.Instance.ToggleUpdateEvent -= new EventMgr.ToggleUpdateEventHandler(OnToggleUpdate);
            EventMgr.Instance.FocusEvent -= new EventMgr.FocusEventHandler(OnFocusEvent);

            base.OnRemoveKeyPad();
        }

        private void OnSetMbrInputBoxEvent(string num)
        {
            // The text is shown and PreviousInputKey cleared first, so each call leaves it null
            // unless a branch below sets it.
            OnSetInputboxText(num);

            mbrInputText = num;
            CheckApi.PreviousInputKey = null;

            // Under the source check only the text and mbrInputText change; nothing below runs.
            if (!SourceCheck.CheckMhegOrHbbtv())
            {
                // First character after an empty box: the button name is recorded ("7" gives
                // "NUM7_BTN", "-" gives "MINUS_BTN") and channel input is marked. The arrows are
                // swapped for the done layout and first_input is cleared so later digits skip this
                // block.
                if (first_input)
                {
                    if (num == "-")
                    {
                        CheckApi.PreviousInputKey = "MINUS_BTN";
                    }
                    else
                    {
                        CheckApi.PreviousInputKey = "NUM" + num + "_BTN";
                    }
                    CheckApi.IsChannelInput = true;
                    CommLogger.Info("Input " + CheckApi.PreviousInputKey);

                    if (upLayout != null)
                        upLayout.Hide();
                    if (downLayout != null)
                        downLayout.Hide();
                    OnShowSubDoneLayout();
                    if (EnviromentCheck.IsSupportMouse())
                    {
                        tap?.Attach(InputBoxLayout);
                    }
                    OnUpdateLayout();
                    first_input = false;
                    CheckApi.IsInputNumbers = true;
                }

                // A single space resets the entry: PreviousInputKey becomes BACKSPACE_BTN, the
                // text is dropped, the box is hidden, and the arrows and first_input are restored.
                // If the space is the first input, the block above runs first and this block then
                // undoes it.
                if (num == " ")
                {
                    CheckApi.IsChannelInput = false;
                    CheckApi.PreviousInputKey = "BACKSPACE_BTN";
                    mbrInputText = null;
                    OnHideInputbox();
                    first_input = true;

                    if (upLayout != null)
                        upLayout.Show();
                    if (downLayout != null)
                        downLayout.Show();
                    OnHideSubDoneLayout();
                    if (TVProductCheck.IsSmartMonitor())
                    {
                        tap?.Detach(InputBoxLayout);
                    }
                    OnUpdateLayout();
                    CheckApi.IsInputNumbers = false;
                }
            }
        }

        private void OnSwitchEvent(EventMgr.ViewChangeType changetype, string keyname)
        {
            CommLogger.Info(string.Format("IsSwitching: {0}", IsSwitching));
            // Ignored in INIT or while a previous switch animation holds IsSwitching.
            if (AppStates.AppState != AppStates.APPSTATE.INIT
                && !IsSwitching)
            {
                ChangeType = changetype;
                SwitchKeyName = keyname;
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    //just support numberic number pad
                    if (ViewTypes.realPadType != ResourceDef.LayoutNumPin
                        && ViewTypes.realPadType != ResourceDef.LayoutNumSpin
                        && ViewTypes.realPadType != ResourceDef.LayoutNumZip
                        && ViewTypes.realPadType != ResourceDef.LayoutNumIp)
                    {
                        // Pin, spin, zip and IP layouts never switch. Other number pads also need
                        // the switchkey.name preference to exist, whatever its value.
                        if (PreferenceLoc.Contains("switchkey.name"))
                        {
                            // Down key: the pad and both arrows fade to 0 with timing 167/333.
                            // Meanwhile downLayout moves one unit down (timing 0/166) and back to
                            // its Y (167/333), then SwitchPad is queued.
                            if (keyname == ResourceDef.DownKey)
                            {
                                ClearAni();
                                IsSwitching = true;
                                AddOpacityAni(padMvAni, 0.0f, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                AddOpacityAni(downLayout, 0.0f, 167, 333);
                                AddOpacityAni(upLayout, 0.0f, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                                AddMoveAni(downLayout, downLayout.PositionY + DisplayMetrics.Instance.UnitToPixel(1), 0, 166, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                AddMoveAni(downLayout, downLayout.PositionY, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                                AddAniFinishFunction(SwitchPad);
                                PlayAni();
                            }
                            else if (keyname == ResourceDef.UpKey)
                            {
                                // Up key mirrors the down case, with upLayout moving one unit up
                                // and back.
                                ClearAni();
                                IsSwitching = true;
                                AddOpacityAni(padMvAni, 0.0f, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                AddOpacityAni(downLayout, 0.0f, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                AddOpacityAni(upLayout, 0.0f, 167, 333);

                                AddMoveAni(upLayout, upLayout.PositionY - DisplayMetrics.Instance.UnitToPixel(1), 0, 166, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                                AddMoveAni(upLayout, upLayout.PositionY, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                                AddAniFinishFunction(SwitchPad);
                                PlayAni();
                            }
                        }
                    }
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    // The option view only reacts to the up key and only animates its single
                    // arrow.
                    if (keyname == ResourceDef.UpKey)
                    {
                        ClearAni();
                        IsSwitching = true;
                        AddOpacityAni(padMvAni, 0.0f, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                        AddOpacityAni(upLayout, 0.0f, 167, 333);
                        AddMoveAni(upLayout, upLayout.PositionY - DisplayMetrics.Instance.UnitToPixel(1), 0, 166, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                        AddMoveAni(upLayout, upLayout.PositionY, 167, 333, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                        AddAniFinishFunction(SwitchPad);
                        PlayAni();
                    }
                }
            }
        }

        private void SwitchPad(object sender, System.EventArgs e)
        {
            // Only unregisters itself; IsSwitching stays true.
            RemoveAniFinishFunction(SwitchPad);
        }

        private void OnToggleUpdate()
        {
            // Same gate as toggle creation in CreateLayouts, plus the numeric-layout exclusion
            // used by OnSwitchEvent.
            if (CheckApi.isSupportDefaultColorMode && !(AppStates.AppState == AppStates.APPSTATE.INIT))
            {
                if (ViewTypes.realPadType != ResourceDef.LayoutNumPin
                    && ViewTypes.realPadType != ResourceDef.LayoutNumSpin
                    && ViewTypes.realPadType != ResourceDef.LayoutNumZip
                    && ViewTypes.realPadType != ResourceDef.LayoutNumIp)
                {
                    UpdateToggleLayout(fakeview);
                    OnUpdateLayout();
                }
            }
        }

        private void OnNumLayoutUpdateEvent()
        {
            // Both directions call OnUpdate, which flips the direction and rebuilds.
            if (CurDirection == TypeDef.Direction.Bottom)
            {
                OnUpdate();
            }
            else
            {
                OnUpdate();
            }
        }

        private void OnLayoutMove(TypeDef.Move mv)
        {
            // The requested move is inverted: Up calls MovePad(Down) and anything else calls
            // MovePad(Up).
            if (mv == TypeDef.Move.Up)
            {
                MovePad(TypeDef.Move.Down);
            }
            else
            {
                MovePad(TypeDef.Move.Up);
            }
        }

        /// <summary>
        /// move keypad,up/down
        /// </summary>
        /// <param name="mv">up/down</param>
        protected void MovePad(TypeDef.Move mv)
        {
            int moveSpace;
            // Offset of 2 units. At Bottom, Down animates by +UnitToPixel(2) and Up by its
            // negative; at Top nothing moves.
            moveSpace = 2;
            if (mv == TypeDef.Move.Down)
            {
                if (CurDirection == TypeDef.Direction.Bottom)
                {
                    OnShowMvAnimation(null, DisplayMetrics.Instance.UnitToPixel(moveSpace));
                }
            }
            else
            {
                if (CurDirection == TypeDef.Direction.Bottom)
                {
                    OnShowMvAnimation(null, -DisplayMetrics.Instance.UnitToPixel(moveSpace));
                }
            }
        }

        /// <summary>
        /// destroy Keypad
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error("---------<< OnDestory >>------------");

            // Shared CheckApi input flags and the rotation flags are reset so the next start
            // begins from empty input.
            CheckApi.IsChannelInput = false;
            CheckApi.IsInputNumbers = false;
            CheckApi.PreviousInputKey = null;
            IsNumberPadParentCreate = false;
            IsRotationEventCome = false;

            // The tap is disposed and the timer stopped before base teardown, so neither callback
            // is left pending when the base destroys the tree.
            tap?.Dispose();
            OnEndTimer();
            base.OnDestory();

            // Removes all twelve handlers OnStart adds, including the two that OnRemoveKeyPad
            // leaves.
            EventMgr.Instance.PlayExitEvent -= new EventMgr.PlayExitEventHandler(OnPlayExit);
            EventMgr.Instance.NumLayoutUpdateEvent -= new EventMgr.NumLayoutUpdateHandler(OnNumLayoutUpdateEvent);
            EventMgr.Instance.LayoutMoveEvent -= new EventMgr.LayoutMoveEventHandler(OnLayoutMove);
            EventMgr.Instance.AppPauseHandlerEvent -= new EventMgr.AppPauseHandler(OnAppPause);
            EventMgr.Instance.AppResumeHandlerEvent -= new EventMgr.AppResumeHandler(OnAppResume);
            EventMgr.Instance.AppTerminateHandlerEvent -= new EventMgr.AppTerminateHandler(OnAppTerminate);
            EventMgr.Instance.LayoutRotateHandlerEvent -= new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= new EventMgr.SetMbrInputBoxHandler(OnSetMbrInputBoxEvent);
            EventMgr.Instance.ToggleUpdateEvent -= new EventMgr.ToggleUpdateEventHandler(OnToggleUpdate);
            EventMgr.Instance.FocusEvent -= new EventMgr.FocusEventHandler(OnFocusEvent);
            EventMgr.Instance.RotationEvent -= new EventMgr.RotationEventHandler(OnRotationEvent);
            EventMgr.Instance.SwitchEvent -= new EventMgr.SwitchEventHandler(OnSwitchEvent);
        }

        /// <summary>
        /// End, destroy Keypad
        /// </summary>
        public override void OnEnd()
        {
            CommLogger.Error("---------<< OnEnd >>------------");

            // Full teardown first, then the root is removed from the window.
            OnDestory();

            OnRemoveRootBase();
        }

        /// <summary>
        /// Play Exit
        /// </summary>
        /// <param name="reason">Exit Reason</param>
        private void OnPlayExit(string reason)
        {
            CommLogger.Error("OnPlayExit");

            // Focus is dropped before the exit animation starts.
            BtnFocMgr.Instance.killFocus(true);

            if (CurDirection == TypeDef.Direction.Bottom)
            {
                int moveSpace = 0;
                if (ResourceDef.TestMbr || (MbrCheck.IsMbrMode() &&
                                            (ViewTypes.KeyPadName == "NUM_DEFAULT" || ViewTypes.KeyPadName == "MBR_NUM_DEFAULT"
                                             || ViewTypes.KeyPadName == "MBR_NUM_SECRET")))
                {
                    moveSpace += 15;
                }
            }

            // The fake view is destroyed and mvAniLayout fades to 0 with ProgressFinished as the
            // completion callback. The saved key memory for the number, option and setting views
            // is then removed.
            OnDestoryFakeView();
            OnShowOpcAnimation(mvAniLayout, 0f, ProgressFinished);
            KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_NUMBER), true);
            KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_OPTION), true);
            KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_SETTING), true);
        }

        private void OnFocusEvent(string name, EventMgr.FocusState state)
        {
            // Sound and voice guide play for focus-on events only after the first event this
            // instance has seen.
            if (state == EventMgr.FocusState.On && !firstCreated)
            {
                FeedBack.PlayFocusSound();
                TTSHelper.Instance.PlayFocusVoiceGuide(name);
            }
            firstCreated = false;
        }
        #endregion

        #region overrided functions
        public override void OnStart()
        {
            CommLogger.Error("---------<< OnStart >>------------");
            // The only reset of IsSwitching in this class.
            IsSwitching = false;

            // Each OnStart adds one delegate per event and OnDestory removes one of each, so
            // starts and destroys pair up.
            EventMgr.Instance.PlayExitEvent += new EventMgr.PlayExitEventHandler(OnPlayExit);
            EventMgr.Instance.NumLayoutUpdateEvent += new EventMgr.NumLayoutUpdateHandler(OnNumLayoutUpdateEvent);
            EventMgr.Instance.LayoutMoveEvent += new EventMgr.LayoutMoveEventHandler(OnLayoutMove);
            EventMgr.Instance.AppPauseHandlerEvent += new EventMgr.AppPauseHandler(OnAppPause);
            EventMgr.Instance.AppResumeHandlerEvent += new EventMgr.AppResumeHandler(OnAppResume);
            EventMgr.Instance.AppTerminateHandlerEvent += new EventMgr.AppTerminateHandler(OnAppTerminate);
            EventMgr.Instance.LayoutRotateHandlerEvent += new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            EventMgr.Instance.SetMbrInputBoxHandlerEvent += new EventMgr.SetMbrInputBoxHandler(OnSetMbrInputBoxEvent);
            EventMgr.Instance.ToggleUpdateEvent += new EventMgr.ToggleUpdateEventHandler(OnToggleUpdate);
            EventMgr.Instance.FocusEvent += new EventMgr.FocusEventHandler(OnFocusEvent);
            EventMgr.Instance.RotationEvent += new EventMgr.RotationEventHandler(OnRotationEvent);
            EventMgr.Instance.SwitchEvent += new EventMgr.SwitchEventHandler(OnSwitchEvent);

            // The direction starts at Bottom on every start, so OnUpdate always flips from a known
            // edge.
            CurDirection = TypeDef.Direction.Bottom;
            BaseLayout.LayoutParam.Align = Aligns.Center;
            // Created before OnCreate so CreateLayouts has a tap to attach.
            tap = new Tap(OnDetected);

            // Direction keys are grabbed before any layouts exist.
            KeyMap.Instance.GrabDirectionKey();

            OnCreate();
        }
        #endregion

        /// <summary>
        /// Stop and release the number pad timer
        /// </summary>
        public void OnEndTimer()
        {
            // The Tick handler is removed before Stop and Dispose, and the field is nulled, so a
            // second call does nothing and OnStartTimer sees no timer.
            if (NumberPadTimer != null)
            {
                CommLogger.Error("NumberPadTimer End!!");
                NumberPadTimer.Tick -= OnNumberPadTimedEvent;
                NumberPadTimer.Stop();
                ((BaseHandle)NumberPadTimer).Dispose();
                NumberPadTimer = null;
            }
        }

        private void NumberPadSwitchAnimation(int isswitch)
        {
            // Does nothing on lite products. Flag 1 with DownKey stored offsets padMvAni by +2
            // units, makes it transparent, then fades it in while moving it by -UnitToPixel(2)
            // from the new Y. The arrows snap to full opacity.
            if (!TVProductCheck.IsLite())
            {
                if (isswitch == 1 && PreferenceLoc.Contains("switchkey.name") && PreferenceLoc.GetString("switchkey.name") == ResourceDef.DownKey)
                {
                    ClearAni();
                    padMvAni.UnitPositionY = padMvAni.UnitPositionY + 2;
                    padMvAni.Opacity = 0.0f;
                    AddOpacityAni(padMvAni, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                    AddMoveAni(padMvAni, padMvAni.PositionY - DisplayMetrics.Instance.UnitToPixel(2), 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                    AddOpacityAni(padMvAni, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                    upLayout.Opacity = 1.0f;
                    downLayout.Opacity = 1.0f;
                    PlayAni();
                }
                else if (isswitch == 3)
                {
                    // Flag 3 mirrors flag 1 with opposite signs and no preference check.
                    ClearAni();
                    padMvAni.UnitPositionY = padMvAni.UnitPositionY - 2;
                    padMvAni.Opacity = 0.0f;
                    AddOpacityAni(padMvAni, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                    AddMoveAni(padMvAni, padMvAni.PositionY + DisplayMetrics.Instance.UnitToPixel(2), 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                    AddOpacityAni(padMvAni, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                    upLayout.Opacity = 1.0f;
                    downLayout.Opacity = 1.0f;
                    PlayAni();
                }
            }
        }

        private void OptionSwitchAnimation(int isswitch)
        {
            if (!TVProductCheck.IsLite())
            {
                // Option counterpart of the flag-1 case, keyed on flag 2; only the up arrow exists
                // here.
                if (isswitch == 2 && PreferenceLoc.Contains("switchkey.name") && PreferenceLoc.GetString("switchkey.name") == ResourceDef.DownKey)
                {
                    ClearAni();
                    padMvAni.Opacity = 0.0f;
                    padMvAni.UnitPositionY = padMvAni.UnitPositionY + 2;
                    AddMoveAni(padMvAni, padMvAni.PositionY - DisplayMetrics.Instance.UnitToPixel(2), 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));
                    AddOpacityAni(padMvAni, 1.0f, 0, 500, new Tizen.NUI.AlphaFunction(new Vector2(0.3f, 0), new Vector2(0.15f, 1f)));

                    upLayout.Opacity = 1.0f;
                    PlayAni();
                }
            }
        }

        /// <summary>
        /// Timer Callback Function
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Timer Event Arguments</param>
        /// <returns></returns>
        private bool OnNumberPadTimedEvent(object sender, Timer.TickEventArgs e)       //to Create keypad
        {
            CommLogger.Error(string.Format("{0}", IsRotationEventCome));
            // Earlier buttons are removed first, and IsNumberPadParentCreate is set at once so a
            // later rotation rebuilds directly in OnRotationEvent.
            base.OnRemoveKeyPad();
            IsNumberPadParentCreate = true;
            // Full number and option pads start with the done button hidden; it appears on the
            // first input.
            if (!CheckApi.IsNumberOnlyPad())
            {
                BtnFocMgr.Instance.IsDoneHide = true;
            }

            // A rotation deferred before this tick is handed to EventMgr.OnRotationEventHandler
            // with the current landscape flag instead of creating the buttons here.
            if (IsRotationEventCome)
            {
                EventMgr.Instance.OnRotationEventHandler(KeyPadCheck.IsLandScapeMode);
            }
            else
            {
                // Waits for WorkThread.xmlParseThread, if one exists, before creating the buttons.
                // The delay argument is 450 for flag 0 and 334 for other flags on non-lite,
                // non-INIT, non-number-only pads, and 0 otherwise.
                if (!TVProductCheck.IsLite() && AppStates.AppState != AppStates.APPSTATE.INIT && !CheckApi.IsNumberOnlyPad())
                {
                    if (LaunchCountMemory.IsSwitch() == 0)
                    {
                        WorkThread.xmlParseThread?.Join();
                        OnCreateKeyPad(ViewTypes.KeyPadName, CurDirection, CreateBtnMethod.ALL, 450, TypeDef.UPKeySwitchMode.Default);
                    }
                    else
                    {
                        WorkThread.xmlParseThread?.Join();
                        OnCreateKeyPad(ViewTypes.KeyPadName, CurDirection, CreateBtnMethod.ALL, 334, TypeDef.UPKeySwitchMode.Default);
                    }
                }
                else
                {
                    WorkThread.xmlParseThread?.Join();
                    OnCreateKeyPad(ViewTypes.KeyPadName, CurDirection, CreateBtnMethod.ALL, 0, TypeDef.UPKeySwitchMode.Default);
                }
            }
            OnUpdateLayout();

            // The switch flag is read again after creation. The number view uses
            // NumberPadSwitchAnimation and every other view uses OptionSwitchAnimation.
            int isswitch = LaunchCountMemory.IsSwitch();
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                NumberPadSwitchAnimation(isswitch);
            }
            else
            {
                OptionSwitchAnimation(isswitch);
            }
            // The timer releases itself inside its own tick, and returning false also stops it, so
            // this callback runs once per OnStartTimer.
            OnEndTimer();
            EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.SHOW, "", null);

            return false;   // false: one shot; true: continuous
        }

        public void OnStartTimer(uint ms)
        {
            // Any pending timer is ended first so only one NumberPadTimer exists. Callers in this
            // class always pass ResourceDef.DisplayTimer.
            if (NumberPadTimer != null)
            {
                OnEndTimer();
            }
            CommLogger.Error("Start Timer 50 ms!");
            NumberPadTimer = new Timer(ms);
            NumberPadTimer.Tick += OnNumberPadTimedEvent;
            NumberPadTimer.Start();
        }
    }
}
