/*
 * Builds and runs a single on-screen number keypad on top of KeyPadBase, reached through the
 * lazily created Instance property. OnStart subscribes handlers to EventMgr events, sets the
 * direction to Bottom and calls OnCreate. OnCreate lays out every view through CreateLayouts. It
 * then creates the buttons, either after a one-shot timer in the NORMAL app state or at once on
 * FIRST_LAUNCH. Later events rebuild the layouts (direction flip, rotation, toggle), slide the
 * sub-number layout, fade the main layout out on exit, or update the MBR input box.
 * OnRemoveKeyPad, OnDestory and OnEnd detach the handlers and tear the views down.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using System.Collections.Generic;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// Number keypad view; every layout it builds hangs off BaseLayout from KeyPadBase, and
    /// CurDirection decides which layout branch is used.
    /// </summary>
    class KeyPadSimple : KeyPadBase
    {
        /// <summary>
        /// Shared instance, created on first read of Instance and dropped by assigning null.
        /// </summary>
        private static KeyPadSimple instance = null;
        /// <summary>
        /// Stays true until the first focus event arrives, so that first focus plays no sound or
        /// voice guide.
        /// </summary>
        private bool firstCreated = true;
        /// <summary>
        /// The getter creates the keypad on first access. Assigning null drops the shared reference
        /// and forces a garbage collection, so the next read builds a fresh keypad.
        /// </summary>
        public static KeyPadSimple Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadSimple();
                }
                return instance;
            }
            set
            {
                instance = value;
                if (instance == null)
                {
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// One-shot timer that delays button creation in the NORMAL state. At most one exists,
        /// because OnStartTimer ends any running one first.
        /// </summary>
        private Timer NumberPadTimer = null;
        /// <summary>
        /// Guide text boxes live inside guideLayout and are replaced through RmvGuideText, which
        /// also nulls these fields.
        /// </summary>
        private TextBox guideText = null;
        private TextBox guideText1 = null;
        private Layout topLayout = null;
        private Layout bottomLayout = null;
        private Layout guideLayout = null;
        /// <summary>
        /// Created by OnCreateFakeView on BaseLayout in each CreateLayouts call. The toggle layout
        /// is built inside it, and OnToggleUpdate refreshes it there.
        /// </summary>
        private Layout fakeview = null;
        /// <summary>
        /// Last text shown in the MBR input box. Null, "" or " " means the box is hidden after a
        /// rebuild.
        /// </summary>
        private string mbrInputText = null;
        /// <summary>
        /// Main keypad layout: faded in at the end of CreateLayouts, faded out in OnPlayExit, and
        /// parent of the arrow layouts.
        /// </summary>
        private Layout mvAniLayout = null;
        /// <summary>
        /// Sub-number layout that MovePad slides up or down.
        /// </summary>
        private Layout padMvAni = null;
        private Layout subDoneLayout = null;

        /// <summary>
        /// Private, so instances come only from the Instance getter.
        /// </summary>
        private KeyPadSimple()
        {
            CommLogger.Error("<< KeyPadSimple >>");
        }

        /// <summary>
        /// Only logs. OnDestory and OnEnd call GC.SuppressFinalize, so it does not run after either
        /// of them.
        /// </summary>
        ~KeyPadSimple()
        {
            CommLogger.Error("<< ~KeyPadSimple >>");
        }

        /// <summary>
        /// Blur is turned off while the app is paused and turned back on in OnAppResume.
        /// </summary>
        private void OnAppPause()
        {
            DeActiveBlurView();
        }

        private void OnAppResume()
        {
            ActiveBlurView();
        }

        private void OnAppTerminate()
        {
            DeActiveBlurView();
        }

        /// <summary>
        /// Only the option view reacts to rotation. Calling base.OnRemoveKeyPad skips this class's
        /// override, so the EventMgr subscriptions survive the rebuild. The buttons and layout are
        /// then recreated for the current keypad name and direction.
        /// </summary>
        private void OnRotationEvent(bool isLandscape)
        {
            if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                CommLogger.Error($"{KeyPadCheck.viewType} rotation state {isLandscape}, Recreate keypad!!");
                base.OnRemoveKeyPad();
                OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection, CreateBtnMethod.ALL, BtnFocMgr.UPKeySwitchMode.Default);
                OnUpdateLayout();                   
            }
        }

        /// <summary>
        /// Rebuilds all keypad layouts from scratch. Running animations and old layouts are removed
        /// first, so repeated calls do not stack views. In Bottom direction the main layout is
        /// bottom-aligned and holds the optional toggle and arrows. In Top direction it is placed
        /// at MainTopPosY and may hold the MBR input box.
        /// </summary>
        private void CreateLayouts(bool flagUpdate = false)
        {
            CommLogger.Error($"CreateLayouts {flagUpdate}");
            OnRemoveAnis();

            (BaseLayout as View).BackgroundColor = Tizen.NUI.Color.Transparent;

            BaseLayout.LayoutParam.Align = Aligns.Middle;

            bool dirty = false, tmp = false;
            // Old layouts must go before the new fake view is created on BaseLayout, or both sets
            // would stay attached.
            OnRemoveLayouts();
            fakeview = OnCreateFakeView(BaseLayout);

            OnUpdateAlign(BaseLayout);
            int left = 0;
            if(CurDirection == BtnFocMgr.Direction.Bottom)
            {
                int top = XmlParse.Instance.BG.MainBottomPosY;
                bool abc = false;

                if (!flagUpdate)
                {
                    top = XmlParse.Instance.BG.MainBottomPosY;
                }

                left = 0;
                int  mainHight = XmlParse.Instance.BG.MainHeight;
                // The option view shrinks the main area by the done row, then adds 5 back.
                // Example: MainHeight 400 and SubDoneHeight 60 give 345.
                if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
                {
                    mainHight -= XmlParse.Instance.BG.SubDoneHeight;               
                    mainHight += 5;  // Adjust the number board's height
                }               

                // A toggle is created only when default color mode is supported and the app is
                // past INIT, and only for pad types other than PIN, SPIN, ZIP and IP.
                if (CheckApi.isSupportDefaultColorMode && !(AppEntry.AppState == AppEntry.APPSTATE.INIT))
                {
                    CommLogger.Error($"Support Default Color!!, {KeyPadCheck.realPadType}");

                      {
                          if (KeyPadCheck.realPadType != ResourceDef.LayoutNumPin
                              && KeyPadCheck.realPadType != ResourceDef.LayoutNumSpin
                              && KeyPadCheck.realPadType != ResourceDef.LayoutNumZip
                              && KeyPadCheck.realPadType != ResourceDef.LayoutNumIp)
                          {
                              Layout tmpLayout = null;
                              int launchCount = LaunchCountMemory.ReadCurrentCount();
                              int isSwitchToggle = LaunchCountMemory.IsSwitch();
                              CommLogger.Error($"launch count: {launchCount}, isswitch: {isSwitchToggle}");
                              // Passes true while the stored launch count is below MaxLaunchNum
                              // and the switch flag is 0, writing back count + 1 each time.
                              // Example: with MaxLaunchNum 3, counts 0, 1 and 2 pass true and
                              // store 1, 2 and 3; from count 3 on, false is passed.
                              if (launchCount < ResourceDef.MaxLaunchNum && isSwitchToggle == 0)
                              {
                                tmpLayout = CreateToggleLayout(fakeview, 42, true);                  
                                LaunchCountMemory.WriteCurrentCountToFile(launchCount + 1);
                              }
                              else
                              {
                                tmpLayout = CreateToggleLayout(fakeview, 42, false);                                
                              }
                              // On Tizen Lite the toggle is still built but hidden.
                              if(CheckApi.IsTizenLite())
                              {
                                  tmpLayout.Hide();
                              }                          
                          }
                      }
                
                }
                CommLogger.Error($"Main Height: {mainHight}");

                // Number views of PIN, SPIN, ZIP and IP type use the bare main height. Every other
                // combination adds toggle_height. Example: mainHight 345 with toggle_height 42
                // gives 387.
                if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
                {
                    if (KeyPadCheck.realPadType != ResourceDef.LayoutNumPin
                        && KeyPadCheck.realPadType != ResourceDef.LayoutNumSpin
                        && KeyPadCheck.realPadType != ResourceDef.LayoutNumZip
                        && KeyPadCheck.realPadType != ResourceDef.LayoutNumIp)
                    {
                        OnCreateViewLayout(mainHight + XmlParse.Instance.BG.toggle_height, fakeview);                        
                        
                        mvAniLayout = OnCreateMainLayout(left, mainHight + XmlParse.Instance.BG.toggle_height, 0, Aligns.Bottom);
                    }
                    else
                    {
                        OnCreateViewLayout(mainHight, fakeview);    
                        mvAniLayout = OnCreateMainLayout(left, mainHight, 0, Aligns.Bottom);
                    }
                }
                else
                {
                    OnCreateViewLayout(mainHight + XmlParse.Instance.BG.toggle_height, fakeview);                    
                    mvAniLayout = OnCreateMainLayout(left, mainHight + XmlParse.Instance.BG.toggle_height, 0, Aligns.Bottom);
                }
                mvAniLayout.ThemeBackgroundColorChip = ResourceDef.NUM_BG_THEM_VAL;
                // The up arrow is drawn only for the option view, inside the main layout.
                if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
                {
                    Layout UpArrowLayout = OnCreateUpArrowLayout(mvAniLayout, ResourceDef.NUMBER_INDICATOR_IMG, XmlParse.Instance.BG.toggle_height);
                    UpArrowLayout.ThemeBackgroundColorChip = ResourceDef.ARROW_BG_THEME_VAL;
                }

                subDoneLayout = OnCreateSubDoneLayout(0, XmlParse.Instance.BG.SubDoneHeight);    
                               
                padMvAni = OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight);                           

                CommLogger.Error($"View: {KeyPadCheck.viewType} - {KeyPadCheck.realPadType}");

                // Option view pads get a one-unit gap between items; all others get none.
                if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
                {
                    padMvAni.LayoutParam.ItemGap = 1;
                }
                else
                {
                    padMvAni.LayoutParam.ItemGap = 0;
                }

                // The down arrow appears only for non-option views whose pad type is not PIN,
                // SPIN, ZIP or IP. These are the same pad types that get the toggle height in the
                // number view.
                if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_OPTION
                    && KeyPadCheck.realPadType != ResourceDef.LayoutNumPin
                    && KeyPadCheck.realPadType != ResourceDef.LayoutNumSpin
                    && KeyPadCheck.realPadType != ResourceDef.LayoutNumZip
                    && KeyPadCheck.realPadType != ResourceDef.LayoutNumIp)
                {
                    var dnLayout = OnCreateDownArrowLayout(mvAniLayout, XmlParse.Instance.BG.toggle_height);
                    dnLayout.ThemeBackgroundColorChip = ResourceDef.ARROW_BG_THEME_VAL;
                }
            }
            else
            {
                // Top direction: the main layout is middle-aligned at MainTopPosY with the full
                // MainHeight, and no toggle or arrows are added.
                left = 0;

                mvAniLayout = OnCreateMainLayout(left, XmlParse.Instance.BG.MainHeight, XmlParse.Instance.BG.MainTopPosY, Aligns.Middle);
                mvAniLayout.ThemeBackgroundColorChip = ResourceDef.NUM_BG_THEM_VAL;
                                   
                padMvAni = OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight);
                          
                subDoneLayout = OnCreateSubDoneLayout(0, XmlParse.Instance.BG.SubDoneHeight);
                
                // The MBR input box is built when TestMbr is set, or in MBR mode with one of the
                // three listed keypad names. It is refilled with the last saved mbrInputText so a
                // rebuild keeps the typed value.
                if (ResourceDef.TestMbr || (CheckApi.IsMbrMode() && (KeyPadMgr.Instance.CurKeyPadName == "NUM_DEFAULT"
                                                                      || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_DEFAULT"
                                                                      || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_SECRET")))
                {
                    OnCreateInputLayout(XmlParse.Instance.BG.InputWidth, XmlParse.Instance.BG.InputHeight, CurDirection);
                    OnCreateInputBox();
                    OnSetInputboxText(mbrInputText);
                      
                }
            }

            // Fades the freshly built main layout in to full opacity.
            OnShowOpcAnimation(mvAniLayout, 1.0f);

            // Hides the input box when mbrInputText is null, "" or " ". For example, "" makes the
            // left test false and the right test true, so the box is hidden, while "12" leaves it
            // visible.
            if (!(mbrInputText != null && mbrInputText != " ") || mbrInputText == "")
            {
                OnHideInputbox();
            }
        }

        /// <summary>
        /// Builds a centered single-line text box that fills its parent, with markup enabled, and
        /// adds it to parent before returning it. Callers must remove it from that same parent when
        /// replacing it.
        /// </summary>
        private TextBox CreateTextBox(Layout parent, int size, Tizen.NUI.Color textColor, string text)
        {
            TextBox tempTextBox = new TextBox("C_TextBoxSingleLine_01");
            tempTextBox.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
            tempTextBox.VerticalAlign = Tizen.NUI.VerticalAlignment.Center;

            tempTextBox.PointSize = size;

            tempTextBox.TextColor = textColor;

            tempTextBox.Text = text;

            tempTextBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            tempTextBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            tempTextBox.EnableMarkup = true;
            parent.Add(tempTextBox);

            return tempTextBox;
        }

        /// <summary>
        /// Appends to strOut the text before the first "{", then strWordA if the braces hold
        /// exactly "0", then everything after the first "}". Example: "Press {0} now" with word X
        /// gives leftPos 6 and rightPos 8, so the result is "Press X now". A null strOut
        /// concatenates as empty. A string with no braces gives totalLen 0 and is appended whole.
        /// </summary>
        private bool CombinateStrings(ref string strOut, string strOriginal, string strWordA)
        {
            CommLogger.Error($"Enter[{strOut}],[{strOriginal}],[{strWordA}]");
            int totalLen = 0;
            string leftStr = "{";
            string rightStr = "}";

            int leftStrLenth = leftStr.Length;
            string tempOri = strOriginal;

            int leftPos = tempOri.IndexOf(leftStr);
            int rightPos = tempOri.IndexOf(rightStr);
            if (rightPos == leftPos + leftStrLenth + 1) //The middle has and only has one char
            {
                strOut = strOut + tempOri.Substring(0, leftPos);
                // Any other single character inside the braces returns false, with strOut already
                // holding the prefix.
                if (tempOri[leftPos + leftStrLenth] == '0')
                {
                    strOut = strOut + strWordA;
                }
                else
                {
                    CommLogger.Error("invalid Word !!");
                    return false;
                }
            }
            else
            {
                //Not expected
            }
            // totalLen becomes the index just past "}", or 0 when no "}" exists, since rightPos is
            // then -1.
            totalLen += rightPos + leftStrLenth;

            tempOri = tempOri.Substring(rightPos + leftStrLenth);

            if (totalLen < strOriginal.Length)
            {
                strOut = strOut + strOriginal.Substring(totalLen);
            }

            CommLogger.Error($"Exit[{strOut}],[{strOriginal}],[{strWordA}]");
            return true;
        }


        /// <summary>
        /// Picks a guide sentence from view type and support flags, puts the microphone symbol into
        /// its {0} placeholder through CombinateStrings, and shows the result as a single guide
        /// text. locStr slots 0 to 2 hold the built strings.
        /// </summary>
        private void LoadVoiceGuide()
        {
            CommLogger.Error("LoadVoiceGuide");

            string[] locStr = new string[3];

            {
                // Symbol substituted for the {0} placeholder in each hint.
                string locKey = "🎤";
                string strHintNum = VirtualRemoteTextResources.Resources.TV_SID_ONSCREEN_CHANGE_CHANNEL_ENTER_OR_SAY_BUTTON;
                string[] strVoice = { VirtualRemoteTextResources.Resources.TV_SID_MIX_CHANGE_CHANNEL_TO,
                VirtualRemoteTextResources.Resources.TV_SID_RECOGNITION_42668_3,
                VirtualRemoteTextResources.Resources.TV_SID_RECOGNITION_42668_12};
                string strHintSlect = VirtualRemoteTextResources.Resources.TV_SID_ONSCREEN_REMOTE_MIX_SELELCT_BUTTON_PRESS_HOLD;

                // Number view: wall products and toggle-123 keypads share one channel hint. All
                // others use strHintNum plus a randomly picked voice example.
                if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
                {
                    if (KeyPadCheck.IsSupportWallProduct)
                    {
                        string strHintNum2 = VirtualRemoteTextResources.Resources.TV_SID_VIRTUALKEY_MIX_CH_NUMBER_WATING_LIVETV;
                        CombinateStrings(ref locStr[0], strHintNum2, locKey);
                        CreateGuideText(KeyPadMgr.GuideType.SINGLE, locStr[0]);
                    }
                    else if (KeyPadCheck.isSupportTogle123Key)
                    {
                        string strHintNum2 = VirtualRemoteTextResources.Resources.TV_SID_VIRTUALKEY_MIX_CH_NUMBER_WATING_LIVETV;
                        CombinateStrings(ref locStr[0], strHintNum2, locKey);
                        CreateGuideText(KeyPadMgr.GuideType.SINGLE, locStr[0]);
                    }
                    else
                    {
                        if (strHintNum != null)
                        {
                            CombinateStrings(ref locStr[0], strHintNum, locKey);
                            System.Random rd = new Random();
                            // Random.Next(0, 3) yields 0, 1 or 2. Index 0 fills the first voice
                            // string's placeholder with "10". Indexes 1 and 2 use their string
                            // as-is, since appending to a null string gives that string.
                            int index = rd.Next(0, 3);
                            string strTemp = null;
                            if (index == 0)
                            {
                                CombinateStrings(ref locStr[1], strVoice[index], "10");
                                strTemp = locStr[1];
                            }
                            else
                            {
                                strTemp += strVoice[index];
                            }

                            CreateGuideText(KeyPadMgr.GuideType.SINGLE, locStr[0], strTemp);
                        }
                    }
                }
                else
                {
                    CommLogger.Debug($"m_bSupportToggleKey: {KeyPadCheck.isSupportTogle123Key}");
                    // Other views: toggle-123 or wall products show the hold-button hint;
                    // otherwise the select-button hint is built into slot 2.
                    if (KeyPadCheck.isSupportTogle123Key || KeyPadCheck.IsSupportWallProduct)
                    {
                        CommLogger.Debug("Disused key ");
                        string strHintNum2 = VirtualRemoteTextResources.Resources.TV_SID_VIRTUALKEY_MIX_SAY_BUTTON_NAME_HOLDING_DOWN;
                        if (strHintNum2 != null)
                        {
                            CombinateStrings(ref locStr[0], strHintNum2, locKey);
                            CreateGuideText(KeyPadMgr.GuideType.SINGLE, locStr[0]);
                        }
                    }
                    else
                    {
                        if (strHintSlect != null)
                        {
                            CombinateStrings(ref locStr[2], strHintSlect, locKey);
                            CreateGuideText(KeyPadMgr.GuideType.SINGLE, locStr[2]);
                        }
                    }
                }
            }
        }         

        /// <summary>
        /// Takes the field by ref so the caller's reference is nulled after disposal. Nothing
        /// happens if either the text or guideLayout is null.
        /// </summary>
        private void RmvGuideText(Layout parent, ref TextBox text)
        {
             if (text != null && guideLayout != null)
             {
                 CommLogger.Trace("Remove guide text");
                 parent.Remove(text);
                 text.Dispose();
                 text = null;
             }
        }

        /// <summary>
        /// Font size comes from VoiceGuide.size in landscape and size1 otherwise. SINGLE replaces
        /// only guideText with the single-guide color. Any other type replaces both boxes using the
        /// multi-guide colors.
        /// </summary>
        private void CreateGuideText(KeyPadMgr.GuideType type, string text, string text1 = null)
        {
            int guideTextSize = XmlParse.Instance.VoiceGuide.size;
            if(!IsLandScapeMode)
            {
                guideTextSize = XmlParse.Instance.VoiceGuide.size1;
            }

            if (type == KeyPadMgr.GuideType.SINGLE)
            {
                CommLogger.Error(text ?? "");
                RmvGuideText(guideLayout, ref guideText);
                guideText = CreateTextBox(guideLayout, guideTextSize, XmlParse.Instance.VoiceGuide.color, text);                
            }
            else
            {
                CommLogger.Error($"{text} {text1}");
                RmvGuideText(guideLayout, ref guideText);
                guideText = CreateTextBox(guideLayout, guideTextSize, XmlParse.Instance.VoiceMutiGuide.color,
                    text);
                
                RmvGuideText(guideLayout, ref guideText1);
                guideText1 = CreateTextBox(guideLayout, guideTextSize, XmlParse.Instance.VoiceMutiGuide.color1,
                    text1);
            }
        }

        /// <summary>
        /// Takes pending MBR text from AppEntry and keeps it for the input box. Each queued input
        /// is replayed in list order as a key press. The queue and the pending text are then
        /// cleared, so they are consumed only once.
        /// </summary>
        private void DealMbrInput()
        {
             if (AppEntry.Instance.MbrInputText != null)
             {
                 mbrInputText = AppEntry.Instance.MbrInputText;

                 if (AppEntry.Instance.InputList != null)
                 {
                     {
                         foreach (string item in AppEntry.Instance.InputList)
                         {
                             EventMgr.Instance.OnKeyPressedEvent(item);
                         }
 
                          AppEntry.Instance.InputList.Clear();
                          AppEntry.Instance.InputList = null;
                         GC.Collect();
                     }
                 }
 
                 AppEntry.Instance.MbrInputText = null;
                 GC.Collect();
             }
        }
       
        /// <summary>
        /// Saves the current position, then builds layouts. In NORMAL state, button creation is
        /// deferred by DisplayTimer milliseconds. On FIRST_LAUNCH the buttons are created
        /// immediately. Any other state gets only the layouts.
        /// </summary>
        protected override void OnCreate()
        {
            CommLogger.Error($"--------- OnCreate : {KeyPadCheck.viewType} ----------");
            CheckApi.SetPostionVconf(CurDirection);
            CreateLayouts(false);           
            if (AppEntry.APPSTATE.NORMAL == AppEntry.AppState)
            {
                OnUpdateLayout();
                OnStartTimer(ResourceDef.DisplayTimer);
            }
            else if (AppEntry.APPSTATE.FIRST_LAUNCH == AppEntry.AppState)
            {
                OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection, CreateBtnMethod.ALL, BtnFocMgr.UPKeySwitchMode.Default);
                OnUpdateLayout();
            }
        }

        private void OnLayoutRotateEvent(bool isLandScape)
        {
            CommLogger.Error("OnLayoutRotateEvent");
        }

        private void OnAppIdelEvent()
        {
            CommLogger.Error("<< OnAppIdelEvent >>");
        }

        /// <summary>
        /// Toggles CurDirection between Bottom and Top; any value other than Bottom becomes Bottom.
        /// </summary>
        private void UpdateDirection()
        {
            if (CurDirection == BtnFocMgr.Direction.Bottom)
            {
                CurDirection = BtnFocMgr.Direction.Top;
            }
            else
            {
                CurDirection = BtnFocMgr.Direction.Bottom;
            }
        }

        /// <summary>
        /// The direction must flip before CreateLayouts, because its branches read CurDirection.
        /// The keypad is then updated for the new side and the position stored last.
        /// </summary>
        protected override void OnUpdate()
        {
            CommLogger.Error("---------<< OnUpdate >>------------");
            UpdateDirection();
            CreateLayouts(true);
            OnUpdateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection);
            CheckApi.SetPostionVconf(CurDirection);
        }

        /// <summary>
        /// Detaches this keypad's EventMgr handlers before the base class removes the views, so
        /// events arriving afterwards do not reach removed layouts.
        /// </summary>
        protected override void OnRemoveKeyPad()
        {
            CommLogger.Error("---------<< OnRemoveKeyPad >>------------");
            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            EventMgr.Instance.NumLayoutUpdateEvent -= OnNumLayoutUpdateEvent;
            EventMgr.Instance.LayoutMoveEvent -= OnLayoutMove;
            EventMgr.Instance.AppPauseHandlerEvent -= OnAppPause;
            EventMgr.Instance.AppResumeHandlerEvent -= OnAppResume;
            EventMgr.Instance.AppTerminateHandlerEvent -= OnAppTerminate;
            EventMgr.Instance.LayoutRotateHandlerEvent -= OnLayoutRotateEvent;
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= OnSetMbrInputBoxEvent;
            EventMgr.Instance.ToggleUpdateEvent -= OnToggleUpdate;
            EventMgr.Instance.FocusEvent -= OnFocusEvent;
            base.OnRemoveKeyPad();
    
            GC.Collect();
        }

        /// <summary>
        /// " " acts as a clear signal: it is still passed to the box first, then mbrInputText is
        /// nulled and the box hidden.
        /// </summary>
        private void OnSetMbrInputBoxEvent(string num)
        {
            OnSetInputboxText(num);
            mbrInputText = num;

            if (num == " ")
            {
                mbrInputText = null;
                OnHideInputbox();
            }
        }

        /// <summary>
        /// Rebuilds the toggle inside the current fake view and refreshes the layout.
        /// </summary>
        private void OnToggleUpdate()
        {
            UpdateToggleLayout(fakeview);
            OnUpdateLayout();
        }

        /// <summary>
        /// Both branches call OnUpdate, so each event flips the keypad between Bottom and Top and
        /// rebuilds it.
        /// </summary>
        private void OnNumLayoutUpdateEvent()
        {
            if (CurDirection == BtnFocMgr.Direction.Bottom)
            {
                OnUpdate();
            }
            else
            {
                OnUpdate();
            }
        }

        /// <summary>
        /// Mapping is inverted: an Up move slides the pad Down, and every other move slides it Up.
        /// </summary>
        private void OnLayoutMove(BtnFocMgr.Move mv)
        {
            if (mv == BtnFocMgr.Move.Up)
            {
                MovePad(BtnFocMgr.Move.Down);
            }
            else
            {
                MovePad(BtnFocMgr.Move.Up);
            }
        }

        /// <summary>
        /// Animates only in Bottom direction; Top does nothing. Down moves by SubDoneHeight in
        /// pixels plus mvAniStep, Up by SubDoneHeight alone. Example: 60 px with a step of 20 gives
        /// 80 for Down and 60 for Up.
        /// </summary>
        protected void MovePad(BtnFocMgr.Move mv)
        {
            if (mv == BtnFocMgr.Move.Down)
            {
                if (CurDirection == BtnFocMgr.Direction.Bottom)
                {
                    OnShowMvAnimation(padMvAni, (DisplayMetrics.Instance.UnitToPixel(XmlParse.Instance.BG.SubDoneHeight) + XmlParse.Instance.BG.mvAniStep));
                }
            }
            else
            {
                if (CurDirection == BtnFocMgr.Direction.Bottom)
                {
                    OnShowMvAnimation(padMvAni, DisplayMetrics.Instance.UnitToPixel(XmlParse.Instance.BG.SubDoneHeight));
                }
            }
        }  

        /// <summary>
        /// Stops the creation timer and removes both guide texts before the base destroys the
        /// views. It then detaches every handler, including RotationEvent, and suppresses the
        /// finalizer.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Trace("---------<< OnDestory >>------------");
            OnEndTimer();
            RmvGuideText(guideLayout, ref guideText);
            RmvGuideText(guideLayout, ref guideText1);
            base.OnDestory();


            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            EventMgr.Instance.NumLayoutUpdateEvent -= OnNumLayoutUpdateEvent;
            EventMgr.Instance.LayoutMoveEvent -= OnLayoutMove;
            EventMgr.Instance.AppPauseHandlerEvent -= OnAppPause;
            EventMgr.Instance.AppResumeHandlerEvent -= OnAppResume;
            EventMgr.Instance.AppTerminateHandlerEvent -= OnAppTerminate;
            EventMgr.Instance.LayoutRotateHandlerEvent -= OnLayoutRotateEvent;
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= OnSetMbrInputBoxEvent;
            EventMgr.Instance.ToggleUpdateEvent -= OnToggleUpdate;
            EventMgr.Instance.FocusEvent -= OnFocusEvent;    
            EventMgr.Instance.RotationEvent -= OnRotationEvent;        
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destroys the keypad first, then removes the root base it was attached to.
        /// </summary>
        public override void OnEnd()
        {
            CommLogger.Trace("---------<< OnEnd >>------------");
            OnDestory();
            OnRemoveRootBase();
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Fades the main layout to zero opacity. ProgressFinished is passed as the completion
        /// callback.
        /// </summary>
        private void OnPlayExit()
        {
            CommLogger.Error("OnPlayExit");
            if (CurDirection == BtnFocMgr.Direction.Bottom)
            {
                int botY = XmlParse.Instance.BG.MainBottomPosY;
                if (ResourceDef.TestMbr || (CheckApi.IsMbrMode() && (KeyPadMgr.Instance.CurKeyPadName == "NUM_DEFAULT"
                            || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_DEFAULT"
                            || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_SECRET")))
                {
                    botY = botY + XmlParse.Instance.BG.InputHeight;
                }
            }

            CommLogger.Error($"++ +++++{XmlParse.Instance.BG.AniDur} {mvAniLayout}++++++ ++");
            OnShowOpcAnimation(mvAniLayout, 0.0f, ProgressFinished);
        }

        /// <summary>
        /// Plays the focus sound and voice guide only for focus-on events after the first one.
        /// firstCreated is cleared on any focus event, whatever its state.
        /// </summary>
        private void OnFocusEvent(string name, EventMgr.FocusState state)
        {
            if (state == EventMgr.FocusState.On && !firstCreated)
            {
                FeedBack.PlayFocusSound();
                TTSHelper.Instance.PlayFocusVoiceGuide(name);
            }
            firstCreated = false;
        }

        /// <summary>
        /// Stops the window from taking focus, subscribes all handlers and sets Bottom before
        /// OnCreate, since CreateLayouts branches on CurDirection.
        /// </summary>
        public override void OnStart()
        {
            CommLogger.Error("---------<< OnStart >>------------");
            Tizen.NUI.Window.Instance.SetAcceptFocus(false);
            EventMgr.Instance.PlayExitEvent += OnPlayExit;
            EventMgr.Instance.NumLayoutUpdateEvent += OnNumLayoutUpdateEvent;
            EventMgr.Instance.LayoutMoveEvent += OnLayoutMove;
            EventMgr.Instance.AppPauseHandlerEvent += OnAppPause;
            EventMgr.Instance.AppResumeHandlerEvent += OnAppResume;
            EventMgr.Instance.AppTerminateHandlerEvent += OnAppTerminate;
            EventMgr.Instance.LayoutRotateHandlerEvent += OnLayoutRotateEvent;

            EventMgr.Instance.SetMbrInputBoxHandlerEvent += OnSetMbrInputBoxEvent;
            EventMgr.Instance.ToggleUpdateEvent += OnToggleUpdate;
            EventMgr.Instance.FocusEvent += OnFocusEvent;
            EventMgr.Instance.RotationEvent += OnRotationEvent;

            CurDirection = BtnFocMgr.Direction.Bottom;
            BaseLayout.LayoutParam.Align = Aligns.Middle;         

            OnCreate();
        }

        /// <summary>
        /// Detaches the tick handler, stops and disposes the timer, and nulls the field. A repeat
        /// call finds null and does nothing.
        /// </summary>
        public void OnEndTimer()
        {
            if (NumberPadTimer != null)
            {
                CommLogger.Error("NumberPadTimer End!!");
                NumberPadTimer.Tick -= OnNumberPadTimedEvent;
                NumberPadTimer.Stop();
                NumberPadTimer.Dispose();
                NumberPadTimer = null;
            }
        }

        /// <summary>
        /// Creates the buttons and refreshes the layout once. Returning false tells the NUI timer
        /// not to fire again, and OnEndTimer disposes it.
        /// </summary>
        bool OnNumberPadTimedEvent(object sender, Timer.TickEventArgs e)
        {
            CommLogger.Error("SettingList Timer Come In !!");
            OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection, CreateBtnMethod.ALL, BtnFocMgr.UPKeySwitchMode.Default);
            OnUpdateLayout();
            OnEndTimer();

            return false;
        }

        /// <summary>
        /// Any running timer is ended first, so only one pending creation exists. The delay is the
        /// ms argument.
        /// </summary>
        public void OnStartTimer(uint ms)
        {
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
