/*
 * Builds and drives an on-screen number keypad with a voice guide line, placed at the top or
 * bottom of the window. OnStart subscribes seven EventMgr handlers, reads the saved side from
 * CheckApi and calls OnCreate, which builds the layouts for that side and then the keypad buttons.
 * OnRemoveKeyPad and OnDestory detach the same seven handlers. The side is held in CurDirection
 * and written back through CheckApi.SetPostionVconf whenever the pad is built or flipped. The MBR
 * input text lives in mbrInputText, is handed to AppEntry across a rotation restart, and is read
 * back by DealMbrInput before each input box is created.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Uix.Tts;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class KeyPadGuide : KeyPadBase
    {
        /// <summary>
        /// The first read creates a KeyPadGuide and later reads return that same object. Assigning
        /// replaces it, and assigning null makes the next read create a fresh one.
        /// </summary>
        public static KeyPadGuide Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadGuide();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        private static KeyPadGuide instance = null;

        /// <summary>
        /// Text shown in the MBR input box. When it is null, a single space or an empty string,
        /// CreateLayouts and CreateFromTopLayouts hide the box. OnSetMbrInputBoxEvent sets it to
        /// null when it receives a single space.
        /// </summary>
        private string mbrInputText = null;

        private Layout fakeview = null;

        /// <summary>
        /// Voice guide text boxes inside guideLayout. Each one is removed and disposed through
        /// RmvGuideText before it is replaced, and OnDestory releases both. Only the non-SINGLE
        /// path of CreateGuideText fills guideText1.
        /// </summary>
        private TextBox guideText = null;
        private TextBox guideText1 = null;
        private Layout mainLayout = null;
        private Layout guideLayout = null;
        /// <summary>
        /// The sub-number layout returned by OnCreateSubNumLayout. It is replaced on every rebuild,
        /// and MovePad animates whichever layout it currently holds.
        /// </summary>
        private Layout padMvAni = null;

        private Layout topLayout = null;
        private Layout bottomLayout = null;

        /// <summary>
        /// For the bottom side this places BaseLayout at MainBottomPosY. For any other side it puts
        /// BaseLayout at 0 and mainLayout at MainTopPosY, so mainLayout must already exist in that
        /// case.
        /// </summary>
        private void UpdateMvAniPos()
        {
            if (CurDirection == BtnFocMgr.Direction.Bottom)
            {
                (BaseLayout as FluxView).UnitPositionY = XmlParse.Instance.BG.MainBottomPosY;
            }
            else
            {
                (BaseLayout as FluxView).UnitPositionY = 0;
                (mainLayout as FluxView).UnitPositionY = XmlParse.Instance.BG.MainTopPosY;
            }
        }

        /// <summary>
        /// Restores the state that OnLayoutRotateEvent parks in AppEntry before a restart. It
        /// copies MbrInputText into mbrInputText and replays each queued key in InputList, in
        /// order, through OnKeyPressedEvent. It then empties and drops the list and clears
        /// AppEntry.MbrInputText, so the text and keys are consumed once. While MbrInputText is
        /// null nothing happens, even if InputList holds keys. It must run before the input box is
        /// created, because that box is filled from mbrInputText.
        /// </summary>
        private void DealMbrInput()
        {
            if (AppEntry.Instance.MbrInputText != null)
            {
                mbrInputText = AppEntry.Instance.MbrInputText;
                if (AppEntry.Instance.InputList != null)
                {
                    foreach (string key in AppEntry.Instance.InputList)
                    {
                        EventMgr.Instance.OnKeyPressedEvent(key);
                    }
                    AppEntry.Instance.InputList.Clear();
                    AppEntry.Instance.InputList = null;
                }
                AppEntry.Instance.MbrInputText = null;
            }
        }

        /// <summary>
        /// Creates the MBR input box and sets its text for the two top-side builds (the top
        /// branch of CreateLayouts and CreateFromTopLayouts). The same condition is used in the
        /// bottom branch of CreateLayouts and in OnPlayExit.
        /// </summary>
        private void CreateMbrInputBox()
        {
            if (ResourceDef.TestMbr || (CheckApi.IsMbrMode() && (KeyPadMgr.Instance.CurKeyPadName == "NUM_DEFAULT" || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_DEFAULT" || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_SECRET")))
            {
                base.OnCreateInputLayout(XmlParse.Instance.BG.InputWidth, XmlParse.Instance.BG.InputHeight, CurDirection);
                base.OnCreateInputBox();
                base.OnSetInputboxText(mbrInputText);
            }
        }

        /// <summary>
        /// Builds the full layout tree for the current side from scratch. Old animations and
        /// layouts are dropped first, and the window height is split into a top area and a guide
        /// area of guideHeight. The guide, main, sub-done and sub-number layouts are then created
        /// and shown. falgAni chooses between an animated entrance and an immediate placement with
        /// Animation.NONE; OnCreate uses the default true. Only the bottom branch loads voice guide
        /// text.
        /// </summary>
        private void CreateLayouts(bool falgAni = true)
        {
            CommLogger.Error("CreateLayouts");
            OnRemoveAnis();
            OnRemoveLayouts();
            
            int guideHeight = base.OnSetGuideHeight();
            // The top area takes whatever window height is left after the guide area. For example,
            // a window 1080 units high with guideHeight 200 gives a top layout of 880.
            topLayout = base.OnCreateTop(TVWindow.GetWindowUnitSize(Window.Instance).Height - guideHeight, CurDirection);

            bottomLayout = base.OnCreateBottom(guideHeight);

            BaseLayout.BackgroundColor = Color.Transparent;

            fakeview = base.OnCreateFakeView(topLayout);

            base.OnUpdateAlign(topLayout);
            
            base.OnCreateFakeBottomView(guideHeight);


            DealMbrInput();

            int inputheight = 0;
            // position is where the main layout is placed: MainBottomPosY, pushed down by
            // InputHeight when the input box is shown. inputheight is the start offset for the
            // move animation, InputHeight times 8. When isLandScapeMode is false, InputHeight is
            // first scaled by RotScale; for example, InputHeight 40 and RotScale 1.5 give (int)60
            // * 8 = 480.
            if (CurDirection == BtnFocMgr.Direction.Bottom)
            {
                int position = XmlParse.Instance.BG.MainBottomPosY;
                
                // The same input-box condition appears in CreateMbrInputBox, which the top branch
                // and CreateFromTopLayouts use, and in OnPlayExit. Keep all three in sync.
                if (ResourceDef.TestMbr || (CheckApi.IsMbrMode() && (KeyPadMgr.Instance.CurKeyPadName == "NUM_DEFAULT" || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_DEFAULT" || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_SECRET")))
                {
                    base.OnCreateInputLayout(XmlParse.Instance.BG.InputWidth, XmlParse.Instance.BG.InputHeight, CurDirection);
                    base.OnCreateInputBox();
                    base.OnSetInputboxText(mbrInputText);
                    position += XmlParse.Instance.BG.InputHeight;
                    inputheight = XmlParse.Instance.BG.InputHeight * 8;
                    if (!KeyPadBase.isLandScapeMode)
                    {
                        inputheight = (int)(XmlParse.Instance.BG.InputHeight * XmlParse.Instance.BG.RotScale);
                        inputheight *= 8;
                    }
                }
                else
                {
                    position = XmlParse.Instance.BG.MainBottomPosY;
                    inputheight = 0;
                }
                // With animation, the guide layout starts at MainBottomPosY and the main layout at
                // position, and both are moved in below. Without animation, both are created at 0
                // with no guide animation, so the input-box offset is not applied to the main
                // layout.
                if (falgAni)
                {
                    guideLayout = base.OnCreateGuideLayout(XmlParse.Instance.BG.MainBottomPosY, KeyPadMgr.Instance.VoiceGuideType);
                    mainLayout = base.OnCreateMainLayout(0, XmlParse.Instance.BG.MainHeight, position, Aligns.BOTTOM);
                }
                else
                {
                    guideLayout = base.OnCreateGuideLayout(0, KeyPadMgr.Instance.VoiceGuideType, KeyPadBase.Animation.NONE);
                    mainLayout = base.OnCreateMainLayout(0, XmlParse.Instance.BG.MainHeight, 0, Aligns.BOTTOM);
                }
                base.OnCreateSubDoneLayout(0, XmlParse.Instance.BG.SubDoneHeight);
                padMvAni = base.OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight);

                // The guide text is loaded only after guideLayout exists, because CreateGuideText
                // adds its boxes to guideLayout.
                LoadVoiceGuide();
                if (falgAni)
                {
                    base.OnShowMvAnimation(mainLayout, inputheight);
                    base.OnShowGuideAnimation(0, 1.0f);
                }
                // The opacity fade-in runs whether or not falgAni is set.
                base.OnShowOpcAnimation(mainLayout, 1.0f);
            }
            else
            {
                // On the top side the input box, if any, is created first. The guide layout gets
                // GuideType.NONE and no voice guide text is loaded. The main layout is top-aligned
                // at MainTopPosY and moves in from offset 0.
                CreateMbrInputBox();

                CommLogger.Error($"+++++{CurDirection}+++++");

                guideLayout = base.OnCreateGuideLayout(guideHeight, KeyPadMgr.GuideType.NONE, KeyPadBase.Animation.NONE);
                mainLayout = base.OnCreateMainLayout(0, XmlParse.Instance.BG.MainHeight, XmlParse.Instance.BG.MainTopPosY, Aligns.TOP);

                padMvAni = base.OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight);
                base.OnCreateSubDoneLayout(0, XmlParse.Instance.BG.SubDoneHeight);

                base.OnShowMvAnimation(mainLayout, 0);
                base.OnShowOpcAnimation(mainLayout, 1.0f);
            }

            // Hides the box when mbrInputText is null, a single space or empty. For example, after
            // OnSetMbrInputBoxEvent(" ") the stored text is null, so a rebuild keeps the box
            // hidden.
            if (!(mbrInputText != null && mbrInputText != " ") || mbrInputText == "")
            {
                base.OnHideInputbox();
            }
        }

        /// <summary>
        /// Rebuilds only the main, sub-done and sub-number layouts, for the side already chosen by
        /// UpdateDirection. The top, bottom and guide layouts and the guide text are kept from the
        /// last full build. The bottom side gets only the opacity fade-in; the top side also moves
        /// in from offset 0. The side is saved at the end.
        /// </summary>
        private void UpdateTopLayout()
        {
            OnRemoveMainLayout();
            base.OnUpdateAlign(topLayout);
            if (CurDirection == BtnFocMgr.Direction.Bottom)
            {
                mainLayout = base.OnCreateMainLayout(0, XmlParse.Instance.BG.MainHeight, 0, Aligns.BOTTOM);

                base.OnCreateSubDoneLayout(0, XmlParse.Instance.BG.SubDoneHeight);
                padMvAni = base.OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight);
            }
            else
            {
                mainLayout = base.OnCreateMainLayout(0, XmlParse.Instance.BG.MainHeight, XmlParse.Instance.BG.MainTopPosY, Aligns.TOP);

                padMvAni  = base.OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight);

                base.OnCreateSubDoneLayout(0, XmlParse.Instance.BG.SubDoneHeight);
                base.OnShowMvAnimation(mainLayout, 0);
            }
            base.OnShowOpcAnimation(mainLayout, 1.0f);
            CheckApi.SetPostionVconf(CurDirection);
        }

        /// <summary>
        /// The full build OnCreate uses when the saved side is Top. It always passes
        /// Direction.Bottom to OnCreateTop and places the guide layout at MainBottomPosY with the
        /// current VoiceGuideType. It loads the voice guide text and runs the move, guide and
        /// opacity animations. The main layout is top-aligned at MainTopPosY.
        /// </summary>
        private void CreateFromTopLayouts()
        {
            OnRemoveAnis();
            OnRemoveLayouts();

            int guideHeight = base.OnSetGuideHeight();
            topLayout = base.OnCreateTop(TVWindow.GetWindowUnitSize(Window.Instance).Height - guideHeight,BtnFocMgr.Direction.Bottom);

            bottomLayout = base.OnCreateBottom(guideHeight);

            base.OnUpdateAlign(topLayout);

            base.OnCreateFakeView(topLayout);
            base.OnCreateFakeBottomView(guideHeight);

            // DealMbrInput must come before CreateMbrInputBox so that the box shows the restored
            // text.
            DealMbrInput();
            CreateMbrInputBox();

            guideLayout = base.OnCreateGuideLayout(XmlParse.Instance.BG.MainBottomPosY, KeyPadMgr.Instance.VoiceGuideType);
            mainLayout = base.OnCreateMainLayout(0, XmlParse.Instance.BG.MainHeight, XmlParse.Instance.BG.MainTopPosY, Aligns.TOP);

            padMvAni = base.OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight);
            base.OnCreateSubDoneLayout(0, XmlParse.Instance.BG.SubDoneHeight);

            LoadVoiceGuide();
            base.OnShowMvAnimation(mainLayout, 0);
            base.OnShowGuideAnimation(0, 1.0f);
            base.OnShowOpcAnimation(mainLayout, 1.0f);

            if (!(mbrInputText != null && mbrInputText != " ") || mbrInputText == "")
            {
                base.OnHideInputbox();
            }
        }

        /// <summary>
        /// Saves the side first, then picks the builder: Top goes to CreateFromTopLayouts and any
        /// other side to CreateLayouts. While CheckApi reports idle, only the TOGGLE buttons are
        /// created, and OnAppIdelEvent or OnAppResumeEvent adds the OTHERS set later. Otherwise ALL
        /// buttons are created and the layout is updated at once.
        /// </summary>
        protected override void OnCreate()
        {
            CheckApi.SetPostionVconf(CurDirection);

            CommLogger.Error(String.Format("OnCreate {0}", CurDirection));

            if (CurDirection == BtnFocMgr.Direction.Top)
            {
                CreateFromTopLayouts();
            }
            else
            {
                CreateLayouts();
            }

            if (CheckApi.IsGetIdle())
            {
                base.OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName,CurDirection, KeyPadBase.CreateBtnMethod.TOGGLE,false);
            }
            else
            {
                base.OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection, KeyPadBase.CreateBtnMethod.ALL,false);
                base.OnUpdateLayout();
            }
        }

        /// <summary>
        /// Flips the side: Bottom becomes Top, and any other value becomes Bottom.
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
            CommLogger.Error($"{CurDirection}");
        }

        /// <summary>
        /// Moves the pad to the other side without a full rebuild. The direction is flipped,
        /// UpdateTopLayout recreates the main layouts, the keypad buttons are refreshed for the new
        /// side, and the top layout is laid out again. The flip must come first, because
        /// UpdateTopLayout and OnUpdateKeyPad both read CurDirection.
        /// </summary>
        protected override void OnUpdate()
        {
            CommLogger.Error("OnUpdate");
            UpdateDirection();
            UpdateTopLayout();
            base.OnUpdateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection);
            topLayout.UpdateLayout();
            CheckApi.SetPostionVconf(CurDirection);
        }

        /// <summary>
        /// Detaches the seven handlers that OnStart attaches, then lets the base remove the pad.
        /// Removing a newly built delegate works because delegates to the same method on the same
        /// object compare equal.
        /// </summary>
        protected override void OnRemoveKeyPad()
        {
            EventMgr.Instance.NumLayoutUpdateEvent -= new EventMgr.NumLayoutUpdateHandler(OnNumLayoutUpdateEvent);
            EventMgr.Instance.LayoutMoveEvent -= new EventMgr.LayoutMoveEventHandler(OnLayoutMove);
            EventMgr.Instance.PlayExitEvent -= new EventMgr.PlayExitEventHandler(OnPlayExit);
            EventMgr.Instance.AppIdelHandlerEvent -= new EventMgr.AppIdelHandler(OnAppIdelEvent);
            EventMgr.Instance.AppResumeHandlerEvent -= new EventMgr.AppResumeHandler(OnAppResumeEvent);
            EventMgr.Instance.LayoutRotateHandlerEvent -= new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= new EventMgr.SetMbrInputBoxHandler(OnSetMbrInputBoxEvent);
            base.OnRemoveKeyPad();
        }

        /// <summary>
        /// Both branches call OnUpdate, so every NumLayoutUpdateEvent moves the pad to the opposite
        /// side.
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
        /// Takes the box out of guideLayout, disposes it and nulls the caller's field through ref,
        /// so a later call on the same field does nothing. When guideLayout is null, the box and
        /// the field are left as they are.
        /// </summary>
        private void RmvGuideText(Layout parent, ref TextBox text)
        {
            if (text != null && guideLayout != null)
            {
                guideLayout.Remove(text);
                text.Dispose();
                text = null;
            }

        }

        /// <summary>
        /// Creates a single-line TextBox in the C_TextBoxSingleLine_01 style, sized in units,
        /// centered both ways and with markup enabled, and adds it to parent. The caller keeps the
        /// reference and releases it through RmvGuideText.
        /// </summary>
        private TextBox CreateTextBox(Layout parent, int width, int height, int size, Color textColor, string text)
        {
            TextBox guideText = new TextBox("C_TextBoxSingleLine_01");
            guideText.UnitSize = new UnitSize(width, height);
            guideText.HorizontalAlign = HorizontalAlignment.Center;
            guideText.VerticalAlign = VerticalAlignment.Center;
            guideText.PointSize = size;
            guideText.TextColor = textColor;
            guideText.Text = text;
            guideText.EnableMarkup = true;
            parent.Add(guideText);
            return guideText;
        }

        /// <summary>
        /// Appends to strOut the template strOriginal with its first {0} replaced by strWordA. The
        /// placeholder counts only when the first } is exactly two characters after the first {. If
        /// the character between them is not '0', it logs and returns false with the prefix already
        /// appended. For example, "Say {0} now" gives start 4, end 6, prefix "Say ", the word, then
        /// byGoneIndex 7 and the rest " now". Without braces both indexes are -1, so the whole
        /// template is appended. strOut may start null; concatenation treats it as empty.
        /// </summary>
        private bool CombinateStrings(ref string strOut, string strOriginal, string strWordA)
        {
            CommLogger.Error("Enter[" + strOut + "],[" + strOriginal + "],[" + strWordA + "]");

            int byGoneIndex = 0;
            string strStartRedWord = @"{";
            string strEndRedWord = @"}";
            int nLen = strStartRedWord.Length;
            string strLeftWordRed = strOriginal;

            int nStartIndex = strLeftWordRed.IndexOf(strStartRedWord);
            int nEndIndex = strLeftWordRed.IndexOf(strEndRedWord);

            if (nEndIndex == nStartIndex + nLen + 1)
            {
                strOut += strLeftWordRed.Substring(0, nStartIndex);

                if (strLeftWordRed[nStartIndex + nLen] == '0')
                {
                    strOut += strWordA;
                }
                else
                {
                    CommLogger.Error("invalid Word !!");
                    return false;
                }
            }

            byGoneIndex += nEndIndex + nLen;
            strLeftWordRed = strLeftWordRed.Substring(nEndIndex + nLen);

            // add left words
            if (byGoneIndex < strOriginal.Length)
            {
                strOut += strOriginal.Substring(byGoneIndex);
            }
            CommLogger.Error("Exit[" + strOut + "],[" + strOriginal + "],[" + strWordA + "]");
            return true;
        }

        /// <summary>
        /// Picks the guide template from the view type and the wall and toggle-key flags, fills its
        /// {0} with the microphone symbol, and shows it through CreateGuideText with
        /// GuideType.SINGLE. That call replaces any earlier guide box.
        /// </summary>
        private void LoadVoiceGuide()
        {
            CommLogger.Error("LoadVoiceGuide");

            string[] strGuideText = new string[3];
            string strMicIcon = "🎤";
            string tmpStrLiveTVENG = VirtualRemoteTextResources.Resources.TV_SID_ONSCREEN_CHANGE_CHANNEL_ENTER_OR_SAY_BUTTON;
            string[] strTemps = new string[3] { VirtualRemoteTextResources.Resources.TV_SID_MIX_CHANGE_CHANNEL_TO
                , VirtualRemoteTextResources.Resources.TV_SID_RECOGNITION_42668_3
                , VirtualRemoteTextResources.Resources.TV_SID_RECOGNITION_42668_12 };
            string tmpStrHomeENG = VirtualRemoteTextResources.Resources.TV_SID_ONSCREEN_REMOTE_MIX_SELELCT_BUTTON_PRESS_HOLD;
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
            {
                if (KeyPadCheck.IsSupportWallProduct == true)
                {
                    string strTmp = VirtualRemoteTextResources.Resources.TV_SID_VIRTUALKEY_MIX_CH_NUMBER_WATING_LIVETV;
                    CombinateStrings(ref strGuideText[0], strTmp, strMicIcon);
                    CreateGuideText(KeyPadMgr.GuideType.SINGLE,strGuideText[0]);
                }// 这些机型numkeypad也带有togle按钮,voice描述同wall机型类似
                else if(KeyPadCheck.isSupportTogle123Key == true)
                {
                    string strTmp = VirtualRemoteTextResources.Resources.TV_SID_VIRTUALKEY_MIX_CH_NUMBER_WATING_LIVETV;
                    CombinateStrings(ref strGuideText[0], strTmp, strMicIcon);
                    CreateGuideText(KeyPadMgr.GuideType.SINGLE, strGuideText[0]);
                }
                else
                {
                    CombinateStrings(ref strGuideText[0], tmpStrLiveTVENG, strMicIcon);
                    // Random.Next(0, 3) yields 0, 1 or 2 and picks one entry of strTemps. Only
                    // index 0 has its placeholder filled, with "10"; the other two are used as
                    // they are. The chosen line is passed as text1.
                    Random ran = new Random();
                    int RandKey = ran.Next(0, 3);
                    string standardText = null;
                    if (RandKey == 0)
                    {

                        CombinateStrings(ref strGuideText[1], strTemps[RandKey], "10");
                        standardText = strGuideText[1];
                    }
                    else
                    {
                        standardText += strTemps[RandKey];
                    }
                    CreateGuideText(KeyPadMgr.GuideType.SINGLE, strGuideText[0], standardText);
                }
            }
            else
            {
                // 这些机型numkeypad也带有togle按钮,voice描述同wall机型类似
                CommLogger.Debug($"m_bSupportToggleKey: {KeyPadCheck.isSupportTogle123Key}");
                if (KeyPadCheck.isSupportTogle123Key || KeyPadCheck.IsSupportWallProduct)
                {
                    CommLogger.Debug("Disused key ");
                    string tmpHomeENG = VirtualRemoteTextResources.Resources.TV_SID_VIRTUALKEY_MIX_SAY_BUTTON_NAME_HOLDING_DOWN;
                    CombinateStrings(ref strGuideText[0], tmpHomeENG, strMicIcon);
                    CreateGuideText(KeyPadMgr.GuideType.SINGLE, strGuideText[0]);
                }
                else
                {
                    CombinateStrings(ref strGuideText[2], tmpStrHomeENG, strMicIcon);
                    CreateGuideText(KeyPadMgr.GuideType.SINGLE, strGuideText[2]);
                }
            }
        }

        /// <summary>
        /// SINGLE builds only guideText from text, colored with VoiceGuide.color. Any other type
        /// builds both boxes: text in VoiceMutiGuide.color, and text1 in color1 at text1Height.
        /// Each box is removed before it is replaced, so repeated loads do not stack boxes.
        /// </summary>
        private void CreateGuideText(KeyPadMgr.GuideType type,string text,string text1 = null)
        {
            if (type == KeyPadMgr.GuideType.SINGLE)
            {
                CommLogger.Error(text ?? "");
                RmvGuideText(guideLayout, ref guideText);

                guideText = CreateTextBox(guideLayout,
                   XmlParse.Instance.VoiceMutiGuide.textWidth, XmlParse.Instance.VoiceMutiGuide.textHeight, Constant.T32,
                   XmlParse.Instance.VoiceGuide.color, text);
            }
            else
            {
                CommLogger.Error(text+" "+text1);
                RmvGuideText(guideLayout, ref guideText);
                guideText = CreateTextBox(guideLayout,
                   XmlParse.Instance.VoiceMutiGuide.textWidth, XmlParse.Instance.VoiceMutiGuide.textHeight, Constant.T32,
                   XmlParse.Instance.VoiceMutiGuide.color, text);
                RmvGuideText(guideLayout, ref guideText1);
                guideText1 = CreateTextBox(guideLayout,
                   XmlParse.Instance.VoiceMutiGuide.textWidth, XmlParse.Instance.VoiceMutiGuide.text1Height, Constant.T32,
                   XmlParse.Instance.VoiceMutiGuide.color1, text1);
            }
        }

        /// <summary>
        /// Inverts the move it receives: Up from the event moves the pad Down, and anything else
        /// moves it Up.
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
        /// Animates padMvAni to an offset chosen by the move, the side and the orientation. When
        /// IsLandScapeMode is false the land-prefixed values are used; otherwise mvAniPix and
        /// mvAniPix1 are used. On the bottom side, Down uses the base value and Up subtracts
        /// mvAniStep; on the top side it is the reverse. For example, in landscape on the bottom
        /// side with mvAniPix 100 and mvAniStep 20, Down goes to 100 and Up to 80.
        /// </summary>
        protected void MovePad(BtnFocMgr.Move mv)
        {
            if (mv == BtnFocMgr.Move.Down)
            {
                if (CurDirection == BtnFocMgr.Direction.Bottom)
                {
                    if (!IsLandScapeMode)
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.landMvAniPix); //参数2： 控制上下位移
                    else
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.mvAniPix);
                }
                else
                {
                    if (!IsLandScapeMode)
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.landMvAniPix1- XmlParse.Instance.BG.mvAniStep);
                    else
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.mvAniPix1 - XmlParse.Instance.BG.mvAniStep); //下移mvAniStep
                }
            }
            else
            {
                if (CurDirection == BtnFocMgr.Direction.Bottom)
                {
                    if (!IsLandScapeMode)
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.landMvAniPix - XmlParse.Instance.BG.mvAniStep);
                    else
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.mvAniPix - XmlParse.Instance.BG.mvAniStep);
                }
                else
                {
                    if (!IsLandScapeMode)
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.landMvAniPix1);
                    else
                        OnShowMvAnimation(padMvAni, XmlParse.Instance.BG.mvAniPix1);
                }
            }
        }


        /// <summary>
        /// Runs the exit animation. The main layout moves to its rest position times 8, and the
        /// guide layout moves to MainBottomPosY times 8 while fading to 0. The main layout fades to
        /// 0, with ProgressFinished called when that fade ends. On the bottom side the rest
        /// position includes InputHeight under the input-box condition; for example, MainBottomPosY
        /// 50 and InputHeight 10 give 60 * 8 = 480. On the top side it is MainTopPosY.
        /// </summary>
        private void OnPlayExit()
        {
            CommLogger.Error("OnPlayExit");
            if (CurDirection == BtnFocMgr.Direction.Bottom)
            {
                int position = XmlParse.Instance.BG.MainBottomPosY;
                if (ResourceDef.TestMbr || (CheckApi.IsMbrMode() && (KeyPadMgr.Instance.CurKeyPadName == "NUM_DEFAULT" || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_DEFAULT" || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_SECRET")))
                {
                    position += XmlParse.Instance.BG.InputHeight;
                }
                OnShowMvAnimation(mainLayout, position * 8);
                OnShowGuideAnimation(XmlParse.Instance.BG.MainBottomPosY * 8, 0.0f);
                OnShowOpcAnimation(mainLayout, 0.0f, new EventHandler(ProgressFinished));
            }
            else
            {
                OnShowMvAnimation(mainLayout, XmlParse.Instance.BG.MainTopPosY * 8);
                OnShowGuideAnimation(XmlParse.Instance.BG.MainBottomPosY * 8, 0.0f);
                OnShowOpcAnimation(mainLayout, 0.0f, new EventHandler(ProgressFinished));
            }
        }

        /// <summary>
        /// Releases both guide text boxes while guideLayout is still set and detaches the seven
        /// handlers, all before the base teardown runs.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error("OnDestory");

            RmvGuideText(guideLayout, ref guideText);
            RmvGuideText(guideLayout, ref guideText1);


            EventMgr.Instance.NumLayoutUpdateEvent -= new EventMgr.NumLayoutUpdateHandler(OnNumLayoutUpdateEvent);
            EventMgr.Instance.LayoutMoveEvent -= new EventMgr.LayoutMoveEventHandler(OnLayoutMove);
            EventMgr.Instance.PlayExitEvent -= new EventMgr.PlayExitEventHandler(OnPlayExit);
            EventMgr.Instance.AppIdelHandlerEvent -= new EventMgr.AppIdelHandler(OnAppIdelEvent);
            EventMgr.Instance.AppResumeHandlerEvent -= new EventMgr.AppResumeHandler(OnAppResumeEvent);
            EventMgr.Instance.LayoutRotateHandlerEvent -= new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= new EventMgr.SetMbrInputBoxHandler(OnSetMbrInputBoxEvent);
            base.OnDestory();
        }

        /// <summary>
        /// Runs OnDestory first, then removes the root through OnRemoveRootBase.
        /// </summary>
        public override void OnEnd()
        {
            CommLogger.Error("OnEnd");
            OnDestory();
            OnRemoveRootBase();
        }

        /// <summary>
        /// Refuses window focus and attaches the seven handlers. It reads the saved side before any
        /// layout is built and makes BaseLayout transparent and top-aligned, then builds everything
        /// through OnCreate. Calling it again without OnDestory would attach each handler a second
        /// time.
        /// </summary>
        public override void OnStart()
        {
            CommLogger.Error("OnStart");
            Window.Instance.SetAcceptFocus(false);

            EventMgr.Instance.NumLayoutUpdateEvent += new EventMgr.NumLayoutUpdateHandler(OnNumLayoutUpdateEvent);
            EventMgr.Instance.LayoutMoveEvent += new EventMgr.LayoutMoveEventHandler(OnLayoutMove);
            EventMgr.Instance.PlayExitEvent += new EventMgr.PlayExitEventHandler(OnPlayExit);
            EventMgr.Instance.AppIdelHandlerEvent += new EventMgr.AppIdelHandler(OnAppIdelEvent);
            EventMgr.Instance.AppResumeHandlerEvent += new EventMgr.AppResumeHandler(OnAppResumeEvent);
            EventMgr.Instance.LayoutRotateHandlerEvent += new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            EventMgr.Instance.SetMbrInputBoxHandlerEvent += new EventMgr.SetMbrInputBoxHandler(OnSetMbrInputBoxEvent);
            CurDirection = CheckApi.GetPostionVconf();
            BaseLayout.BackgroundColor = Color.Transparent;
            BaseLayout.LayoutParam.Align = Aligns.TOP;

            OnCreate();
        }

        /// <summary>
        /// Shows num in the input box and keeps it for later rebuilds. A single space counts as
        /// clearing, so the stored text becomes null and the box is hidden.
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
        /// Completes a keypad that was started while idle. If the idle flag is still set, it adds
        /// the OTHERS buttons, updates the layout and clears the flag, so a later idle or resume
        /// event does nothing.
        /// </summary>
        private void OnAppIdelEvent()
        {
            CommLogger.Error("OnAppIdelEvent");
            if (CheckApi.IsGetIdle())
            {
                OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection, KeyPadBase.CreateBtnMethod.OTHERS,false);
                OnUpdateLayout();
                CheckApi.SetIdleFlag(false);
            }
        }

        /// <summary>
        /// Takes the same steps as OnAppIdelEvent; whichever of the two arrives first while the
        /// flag is set finishes the buttons.
        /// </summary>
        private void OnAppResumeEvent()
        {
            CommLogger.Error("OnAppResumeEvent");
            if (CheckApi.IsGetIdle())
            {
                OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection, KeyPadBase.CreateBtnMethod.OTHERS,false);
                OnUpdateLayout();
                CheckApi.SetIdleFlag(false);
            }
        }

        /// <summary>
        /// Handles rotation by restarting through AppEntry instead of laying out again. The app is
        /// torn down, the current input text is parked in AppEntry.MbrInputText, and OnStart
        /// follows. DealMbrInput picks up the parked text on the next build.
        /// </summary>
        private void OnLayoutRotateEvent(bool isLandScape)
        {
            CommLogger.Error("OnLayoutRotateEvent");
            AppEntry.Instance.OnDestory();
            AppEntry.Instance.MbrInputText = mbrInputText;
            AppEntry.Instance.OnStart();
        }
    }
}
