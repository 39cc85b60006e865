using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
// One file, two builds: this overlay, and 142's VRView (VRVIEW), whose pads derive from it and keep these enums in TypeDef.
#if VRVIEW
using Direction = Tizen.Tv.App.CoBA.VRView.NUI.TypeDef.Direction;
using UPKeySwitchMode = Tizen.Tv.App.CoBA.VRView.NUI.TypeDef.UPKeySwitchMode;
using GuideType = Tizen.Tv.App.CoBA.VRView.NUI.TypeDef.GuideType;
#else
using Direction = Com.Quavilor.TV.VirtualRemote.BtnFocMgr.Direction;
using UPKeySwitchMode = Com.Quavilor.TV.VirtualRemote.BtnFocMgr.UPKeySwitchMode;
using GuideType = Com.Quavilor.TV.VirtualRemote.KeyPadMgr.GuideType;
#endif

#if VRVIEW
namespace Tizen.Tv.App.CoBA.VRView.NUI
#else
namespace Com.Quavilor.TV.VirtualRemote
#endif
{
    /// <summary>
    /// Base for the remote's screens. The root and base layouts, the static flags and the shared
    /// blur view persist across instances, while the per-screen layouts belong to each instance and
    /// are torn down in OnDestory.
    /// </summary>
    internal abstract partial class KeyPadBase
    {
        public enum CreateBtnMethod
        {
            ALL,
            TOGGLE,
            OTHERS
        };
        /// <summary>
        /// opAni fades a layout's Opacity and mvAni moves a layout's PositionY. Starting either one
        /// first stops and disposes the one already running.
        /// </summary>
        Animation opAni = null;
        Animation mvAni = null;
        Animation guideOpAni = null;
        Animation guideMvAni = null;

        Direction curDirection = Direction.Bottom;

        private static BlurView CurrentBlurView { get; set; } = null;

        static bool current_toggle_iscircle = false;

        Layout remoteLayout = null;
        Layout remoteLayoutParent = null;
        ImageBox secNumImg = null;

        /// <summary>
        /// These flags record that a Finished handler was attached to opAni or mvAni, so removal
        /// detaches ProgressFinished before disposing. They are static, so they are shared by every
        /// keypad instance.
        /// </summary>
        static bool isAddOpAniFinishHaddle = false;
        static bool isAddMvAniFinishHaddle = false;

        /// <summary>
        /// Read once when the type initializes, then rewritten by WindowResized and
        /// RotationVconfCallBack.
        /// </summary>
        protected static bool isLandScapeMode = KeyPadCheck.GetLandScapeMode();

        private static RootLayout rootLayout = null;
        private static Layout baseLayout = null;

        private BlurView blurView = null;
        Layout blurViewParent = null;
        Layout topLayout = null;
        Layout bottomLayout = null;
        Layout guideLayout = null;
        Layout fakeView = null;
        Layout fakeBottomView = null;
        Layout mainLayout = null;
        Layout subNumberLayout = null;
        Layout subDoneLayout = null;
        View remoteView = null;
        View remoteBaseLayout = null;

        ImageBox colorBtnImg = null;
        TextBox colorHintText = null;
        Layout colorToggleLayout = null;
        Layout upLayout = null;
        Layout downLayout = null;
        Layout settingLayout = null;
        Layout mainBoard = null;

        ImageBox upArrowBox = null;
        ImageBox downArrowBox = null;
        ImageBox upImageBox = null;
        ImageBox downImageBox = null;

        Layout upArrowLayout = null;
        Layout downArrowLayout = null;

        Divider filterDivider = null;
        Layout mainBoardLayout = null;
        Layout numberLayout = null;
        Layout listLayout = null;
        Layout listBaseLayout = null;
        Layout inputLayout = null;
        Layout arrowLayout = null;
        Layout filterInfoLayout = null;
        TextBox filterBox = null;
        TextBox filterLabel = null;
        Layout toggleLayout = null;
        Layout togglecolorLayout = null;
        TextBox toggleTextBox = null;

        private Layout InputLayout = null;
        private TextBox InputTextBox = null;
        private ImageBox InputBoxBg = null;
        private Layout InputBoxBGLayout = null;

        bool keyPadCreated = false;

        /// <summary>
        /// Builds the static root and base layouts and subscribes to window resize. Call this
        /// before any screen creates layouts on BaseLayout.
        /// </summary>
        public static void OnInit()
        {
            CommLogger.Error("## OnInit");
            CreateBG();
        }

        public abstract void OnStart();
        public abstract void OnEnd();
        protected abstract void OnCreate();
        protected abstract void OnUpdate();

        /// <summary>
        /// Stops and disposes both animations. When a flag is set, ProgressFinished is unsubscribed
        /// first and the flag is cleared.
        /// </summary>
        protected void OnRemoveAnis()
        {
            CommLogger.Error(string.Format("OnRemoveAnis {0} {1}", isAddOpAniFinishHaddle, isAddMvAniFinishHaddle));
            if (isAddOpAniFinishHaddle)
            {
                // Only ProgressFinished is detached here, so a different handler passed to
                // OnShowOpcAnimation stays attached until Dispose.
                OnRmvAni(ref opAni, ProgressFinished);
                isAddOpAniFinishHaddle = false;
            }
            else
                OnRmvAni(ref opAni);
            if (isAddMvAniFinishHaddle)
            {
                OnRmvAni(ref mvAni, ProgressFinished);
                isAddMvAniFinishHaddle = false;
            }
            else
                OnRmvAni(ref mvAni);
        }

        /// <summary>
        /// Destroys the base layout before its parent root layout, then unsubscribes the resize
        /// handler that CreateBG added.
        /// </summary>
        protected void OnRemoveRootBase()
        {
            DestroyUtility.DestroyView(ref baseLayout);
            DestroyUtility.DestroyView(ref rootLayout);
            Tizen.NUI.Window.Instance.Resized -= WindowResized;
            GC.Collect();
        }

        /// <summary>
        /// Teardown order is animations first, then the keypad buttons, then the layouts. This
        /// stops animations before the views they target are destroyed.
        /// </summary>
        public virtual void OnDestory()
        {
            OnRemoveAnis();
            OnRemoveKeyPad();
            OnRemoveLayouts();
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs when this instance created the pad or the manager reports itself created. It then
        /// destroys the manager and clears its singleton, so the next OnCreateKeyPad uses a new
        /// instance.
        /// </summary>
        protected virtual void OnRemoveKeyPad() {
            CommLogger.Error(string.Format("OnRemoveKeyPad , {0} , {1}", keyPadCreated, BtnFocMgr.IsBtnFocMgrCreate));
            if(keyPadCreated || BtnFocMgr.IsBtnFocMgrCreate)
            {
                BtnFocMgr.Instance.OnDestory();
                BtnFocMgr.IsBtnFocMgrCreate = false;
                BtnFocMgr.Instance = null;
                keyPadCreated = false;
                GC.Collect();
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Destroys the children before the main layout that holds them.
        /// </summary>
        protected void OnRemoveMainLayout()
        {
            DestroyUtility.DestroyView(ref subNumberLayout);
            DestroyUtility.DestroyView(ref subDoneLayout);
            DestroyUtility.DestroyView(ref mainLayout);
        }

        protected void OnRemoveOnTopLayout()
        {
            CommLogger.Error("OnRemoveOnTopLayout");
            OnRemoveMainLayout();
            RmvInputLayout();
            DestroyUtility.DestroyView(ref InputLayout);
            DestroyUtility.DestroyView(ref fakeView);
        }

        protected void OnRemoveBottomLayout()
        {
            CommLogger.Error("OnRemoveBottomLayout");
            DestroyUtility.DestroyView(ref guideLayout);
            DestroyUtility.DestroyView(ref bottomLayout);
        }

        /// <summary>
        /// Removes everything this instance placed on the base layout: the setting and channel
        /// trees, the remote, the input box, then the top and bottom containers.
        /// </summary>
        private void RemoveOnBaseLayout()
        {
            OnRmvSettingLayout();
            OnRmvChannelLayout();
            RemoveRemoteLayout();
            RmvInputLayout();
            DestroyUtility.DestroyView(ref InputLayout);
            DestroyUtility.DestroyView(ref blurViewParent);
            DestroyUtility.DestroyView(ref fakeView);
            DestroyUtility.DestroyView(ref topLayout);
            DestroyUtility.DestroyView(ref guideLayout);
            DestroyUtility.DestroyView(ref fakeBottomView);
            DestroyUtility.DestroyView(ref bottomLayout);
        }

        private void RemoveRemoteLayout()
        {
            RmvToggleLayout();
            DestroyUtility.DestroyView(ref remoteView);
            DestroyUtility.DestroyView(ref secNumImg);
            DestroyUtility.DestroyView(ref remoteLayout);
            DestroyUtility.DestroyView(ref remoteLayoutParent);
        }

        /// <summary>
        /// Some of these views are destroyed again by RemoveOnBaseLayout. Each call passes the
        /// field by ref, so a second call receives the field after the first call set it.
        /// </summary>
        protected void OnRemoveLayouts()
        {
            RemoveDownLayout();
            RemoveUpLayout();
            RemoveToggleLayout();

            OnRemoveMainLayout();
            RemoveRemoteLayout();
            RemoveOnBaseLayout();
        }

        /// <summary>
        /// Replaces any earlier root on the default layer and then rebuilds the base layout inside
        /// it. Calling this twice also adds WindowResized a second time, because the handler is
        /// added on every call.
        /// </summary>
        static void CreateBG()
        {
            if (rootLayout != null)
            {
                Tizen.NUI.Window.Instance.GetDefaultLayer().Remove(rootLayout);
            }
            rootLayout = new RootLayout(Window.Instance.GetDefaultLayer(), LayoutTypes.Horizontal);
            Tizen.NUI.Window.Instance.GetDefaultLayer().Add(rootLayout);
            CreateBaseLayout();
            Tizen.NUI.Window.Instance.Resized += WindowResized;    
        }


        /// <summary>
        /// Updates the landscape flag on every rotation. The rotation event fires only when
        /// KeyPadCheck's stored mode actually changes, so repeated resizes in the same orientation
        /// raise nothing.
        /// </summary>
        static void WindowResized(object sender, Window.ResizedEventArgs e)
        {
            CommLogger.Error("====================<<WINDOW RESIZE>>============");
            Window.WindowOrientation wo = Tizen.NUI.Window.Instance.GetCurrentOrientation();
            // With no orientation preference, the mode is left unchanged.
            if (wo == Window.WindowOrientation.NoOrientationPreference)
            {
                CommLogger.Info("Window is not rotated");
            }
            else
            {
                CommLogger.Info(string.Format("WindowRotated  {0}", wo));
                // Both landscape and inverse landscape count as landscape. Every other orientation
                // counts as portrait.
                if (wo == Window.WindowOrientation.LandscapeInverse || wo == Window.WindowOrientation.Landscape)
                {
                    isLandScapeMode = true;
                    if (!KeyPadCheck.IsLandScapeMode)
                    {
                        KeyPadCheck.IsLandScapeMode = true;
                        EventMgr.Instance.OnRotationEventHandler(isLandScapeMode);
                    }

                }
                else
                {
                    isLandScapeMode = false;
                    if (KeyPadCheck.IsLandScapeMode)
                    {
                        KeyPadCheck.IsLandScapeMode = false;
                        EventMgr.Instance.OnRotationEventHandler(isLandScapeMode);
                    }
                }
            }
        }

        /// <summary>
        /// Native callback: re-reads the mode from KeyPadCheck and always raises the layout-rotate
        /// event, even when the mode is unchanged.
        /// </summary>
        static void RotationVconfCallBack(IntPtr node, IntPtr userData)
        {
            isLandScapeMode = KeyPadCheck.GetLandScapeMode();
            EventMgr.Instance.OnLayoutRotateHandlerEvent(isLandScapeMode);
        }

        /// <summary>
        /// Removes and disposes any existing base layout before creating a new one. This requires
        /// rootLayout to be non-null, which CreateBG ensures by building the root first.
        /// </summary>
        static void CreateBaseLayout()
        {
            if (baseLayout != null)
            {
                rootLayout.Remove(baseLayout);
                baseLayout.Dispose();
            }
            // The base layout spans the width of the UI area with zero gap, and its children are
            // aligned bottom-centre.
            baseLayout = new Layout(LayoutTypes.Horizontal);

            baseLayout.LayoutParam.ExpandWidthToUIArea = true;
            baseLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            baseLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            baseLayout.LayoutParam.ItemGap = 0;
            baseLayout.LayoutParam.Align = Aligns.BottomCenter;
            rootLayout.Add(baseLayout);
            rootLayout.UpdateLayout();
        }

        private void RmvInputLayout()
        {
            DestroyUtility.DestroyView(ref InputTextBox);
            DestroyUtility.DestroyView(ref InputBoxBg);
            DestroyUtility.DestroyView(ref InputBoxBGLayout);
        }

        /// <summary>
        /// Recreates the input container. With no parent it goes under fakeView, so fakeView must
        /// already exist; OnCreateFakeView creates it. The width and dir arguments are not used.
        /// </summary>
        protected void OnCreateInputLayout(int width, int height, Direction dir, Layout parent = null)
        {
            if (InputLayout != null)
            {
                fakeView.Remove(InputLayout);
                InputLayout.Dispose();
            }
            InputLayout = new Layout();
            InputLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            InputLayout.UnitSizeHeight = height;
            InputLayout.LayoutParam.ItemGap = 0;
            InputLayout.LayoutParam.Align = Aligns.Center;
            CommLogger.Error(string.Format("==================>>>>> {0}", height));
            if (parent == null)
                fakeView.Add(InputLayout);
            else
                parent.Add(InputLayout);
        }

        /// <summary>
        /// Created only once per InputLayout; later calls return without doing anything. This needs
        /// InputLayout, so call OnCreateInputLayout first.
        /// </summary>
        private void CreateInputBGLayout()
        {
            if (InputBoxBGLayout != null)
                return;
            InputBoxBGLayout = new Layout() { UnitSize = new UnitSize(XmlParse.Instance.BG.InputWidth, XmlParse.Instance.BG.InputHeight) };
            InputBoxBGLayout.LayoutParam.Align = Aligns.Center;
            InputLayout.Add(InputBoxBGLayout);
        }

        private void CreateInputBG()
        {
            CreateInputBGLayout();
            if (InputBoxBg != null)
            {
                return;
            }
            // The background starts invisible. OnSetInputboxText makes it visible and
            // OnHideInputbox hides it again.
            InputBoxBg = new ImageBox()
            {
                Name = "icon",
                ResourceUrl = XmlParse.Instance.LocalImgPath + "controlui_input_number_bg.svg",
                LayoutParam = { WidthResizePolicy = ResizePolicyTypes.UseUnitSize, HeightResizePolicy = ResizePolicyTypes.UseUnitSize },
                Opacity = 0.0f
            };
            CommLogger.Error(string.Format("{0}, {1}, {2}", XmlParse.Instance.BG.ImageInput, XmlParse.Instance.BG.InputWidth, XmlParse.Instance.BG.InputHeight));
            InputBoxBGLayout.Add(InputBoxBg);
        }

        /// <summary>
        /// Returns the existing text box when there is one. Otherwise it builds the background,
        /// then the box, and places the box inside the background image.
        /// </summary>
        protected TextBox OnCreateInputBox()
        {
            CreateInputBG();
            if (InputTextBox != null)
            {
                return InputTextBox;
            }
            InputTextBox = new TextBox("C_TextBoxSingleLine_01")
            {
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                PointSize = Constant.T64,
                TextColor = Tizen.NUI.Color.White,
            };
            // Portrait uses the smaller T24 text size. Landscape keeps T64.
            if (!isLandScapeMode)
            {
                InputTextBox.PointSize = Constant.T24;
            }

            InputTextBox.WidthResizePolicy = ResizePolicyType.FillToParent;
            InputTextBox.HeightResizePolicy = ResizePolicyType.FillToParent;
            // Not focusable, so key focus stays on the pad buttons.
            InputTextBox.Focusable = false;
            InputBoxBg.Add(InputTextBox);

            return InputTextBox;
        }

        /// <summary>
        /// Does nothing before the input box exists. A single space is ignored, leaving the
        /// previous text on screen. Any other text, including an empty string, is shown and makes
        /// the background visible.
        /// </summary>
        protected void OnSetInputboxText(string text)
        {
            CommLogger.Error("Set InputBox: " + text);
            if (InputTextBox != null)
            {
                if (text == " ")
                {
                    return;
                }
                InputTextBox.Text = text;

                InputBoxBg.Opacity = 1.0f;
                InputBoxBg.UpdateLayout();
            }
        }

        protected void OnHideInputbox()
        {
            CommLogger.Error("Hide InputBox");
            if (InputTextBox != null)
            {
                InputBoxBg.Opacity = 0.0f;
                InputBoxBg.UpdateLayout();
            }
        }

        private void RmvToggleLayout()
        {
            DestroyUtility.DestroyView(ref colorHintText);
            DestroyUtility.DestroyView(ref colorBtnImg);
            DestroyUtility.DestroyView(ref colorToggleLayout);
        }

        /// <summary>
        /// Needs remoteLayoutParent, so call OnCreateRemoteView first. This assigns the fields
        /// directly, so any earlier toggle views have to be removed by RmvToggleLayout.
        /// </summary>
        protected void CreateColorToggleLayout(int width, int height, bool bgImage = true)
        {
            colorToggleLayout = new Layout(LayoutTypes.Vertical) { UnitSize = new UnitSize(width, height) };
            colorToggleLayout.LayoutParam.Align = Aligns.Center;
            colorToggleLayout.LayoutParam.ItemGap = 2;
            if (bgImage)
            {
                colorToggleLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.REMOTE_INPUT_IMG;
            }
            remoteLayoutParent.Add(colorToggleLayout);

            colorBtnImg = new ImageBox() { UnitSize = new UnitSize(5, 5) };
            colorBtnImg.ResourceUrl = XmlParse.Instance.LocalImgPath + ResourceDef.TOGGLE_GUIDE_IMG;
            colorToggleLayout.Add(colorBtnImg);

            // The 28 by 12 unit box holds the hint that switches to the control pad.
            colorHintText = new TextBox("C_TextBoxMultiLine_01")
            {
                VerticalAlign = VerticalAlignment.Center,
                HorizontalAlign = HorizontalAlignment.Center,
                UnitSize = new UnitSize(28, 12),
                Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_CHANGE_TO_CONTROL_PAD", VirtualRemoteTextResources.Resources.Culture),
                PointSize = Constant.T20
            };
            colorToggleLayout.Add(colorHintText);
        }

        /// <summary>
        /// Reuses the colorToggleLayout and colorHintText fields, so this guide and the colour
        /// toggle cannot exist at the same time.
        /// </summary>
        protected void CreatePlaybackGuide(int width, int height, bool bgImage = true)
        {
            colorToggleLayout = new Layout(LayoutTypes.Vertical) { UnitSize = new UnitSize(width, height) };
            colorToggleLayout.LayoutParam.Align = Aligns.Center;
            if (bgImage)
            {
                colorToggleLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.REMOTE_INPUT_IMG;
            }
            remoteLayoutParent.Add(colorToggleLayout);
            string str = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_TEHSERO_MIX_PRESS_HOLD_EXIT_CURRENT_SCREEN", VirtualRemoteTextResources.Resources.Culture);
            // The {0} placeholder in the localized string is replaced with the character U+F000,
            // which is then drawn inside the markup text.
            str = str.Replace("{0}", char.ConvertFromUtf32(0xF000));
            colorHintText = new TextBox("C_TextBoxMultiLine_01")
            {
                Name = "playback guide",
                PointSize = Constant.T20,
                EnableMarkup = true,
                Text = str,
                ThemeTextColorChip = "CC_Basic170",
                TextWeight = "QuavilorOneFallback_300",
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                UnitSize = new UnitSize(33, 12)
            };
            colorToggleLayout.Add(colorHintText);
        }

        /// <summary>
        /// The parent is larger than the remote by width_offset horizontally and by 15 units
        /// vertically. For example, 60 by 40 with the default offset of 12 gives 72 by 55.
        /// </summary>
        private void CreateRemoteLayout(int width, int height, int width_offset = 12)
        {
            DestroyUtility.DestroyView(ref remoteLayoutParent);
            remoteLayoutParent = new Layout() { UnitSize = new UnitSize(width + width_offset, height + 15) };
            remoteLayoutParent.LayoutParam.ItemGap = 2;
            remoteLayoutParent.LayoutParam.Align = Aligns.Center;
            baseLayout.Add(remoteLayoutParent);
            DestroyUtility.DestroyView(ref remoteLayout);
            remoteLayout = new Layout(LayoutTypes.Relative) { UnitSize = new UnitSize(width, height) };
            remoteLayoutParent.Add(remoteLayout);
        }
        /// <summary>
        /// color_type 0 picks the low or high colour background depending on Tizen Lite. Types 1
        /// and 2 use the configured background, and type 2 also adds the Bg1 overlay image. Any
        /// other value leaves no background. The layout starts at 0.5 opacity and fades to 1.
        /// </summary>
        protected View OnCreateRemoteView(int color_type = 0, int width_offset = 12)
        {
            CreateRemoteLayout(XmlParse.Instance.CircLayoutMV.Width, XmlParse.Instance.CircLayoutMV.Height, width_offset);

            remoteLayout.Opacity = 0.5f;
            CommLogger.Error(string.Format("RemoteView {0}", color_type));
            if (color_type == 0)
            {
                if (CheckApi.IsTizenLite())
                    remoteLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.LOW_COLOR_IMG;
                else
                    remoteLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.HIGH_COLOR_IMG;
            }
            if (color_type == 1)
            {
                remoteLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + XmlParse.Instance.CircLayoutMV.Bg;
            }
            if (color_type == 2)
            {
                remoteLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + XmlParse.Instance.CircLayoutMV.Bg;
                secNumImg = new ImageBox()
                {
                    ResourceUrl = XmlParse.Instance.LocalImgPath + XmlParse.Instance.CircLayoutMV.Bg1,
                };
                remoteLayout.Add(secNumImg);
            }
            DestroyUtility.DestroyView(ref remoteView);
            remoteView = new View();
            remoteLayout.Add(remoteView);
            OnShowOpcAnimation(remoteLayout);
            return remoteView;
        }

        private Layout CreateFakeView(Layout parent, int width, int height)
        {
            Layout layout = new Layout(LayoutTypes.Horizontal) { UnitPositionX = 0, UnitSize = new UnitSize(width, height) };
            parent.Add(layout);
            return layout;
        }

        /// <summary>
        /// Height is MainHeight plus two toggle heights, plus InputHeight for the listed MBR number
        /// pads. The view's height drops by SubDoneHeight unless Done is displayed. For example,
        /// 40+8+8+6 gives 62, and with SubDoneHeight 10 and no Done button it becomes 52.
        /// </summary>
        protected Layout OnCreateFakeView(Layout parent)
        {
            CommLogger.Error("OnCreateFakeView");
            DestroyUtility.DestroyView(ref fakeView);

            int height = XmlParse.Instance.BG.MainHeight + XmlParse.Instance.BG.toggle_height  + XmlParse.Instance.BG.toggle_height;
            if (ResourceDef.TestMbr || (CheckApi.IsMbrMode()
                                        && (KeyPadMgr.Instance.CurKeyPadName == "NUM_DEFAULT"
                                        || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_DEFAULT"
                                        || KeyPadMgr.Instance.CurKeyPadName == "MBR_NUM_SECRET")))
            {
                height += XmlParse.Instance.BG.InputHeight;
            }
            int done_height = XmlParse.Instance.BG.SubDoneHeight;
            fakeView = CreateLayout(parent, height - done_height, LayoutTypes.Horizontal);
            fakeView.LayoutParam.Align = Aligns.BottomCenter;
            fakeView.LayoutParam.ItemGap = 0;
            if (XmlParse.Instance.DisplayDone)
            {
                fakeView.UnitSizeHeight = height;
            }
            return fakeView;
        }

        /// <summary>
        /// Needs bottomLayout, so call OnCreateBottom first. The guide layout from
        /// OnCreateGuideLayout(int, ...) is added here.
        /// </summary>
        protected Layout OnCreateFakeBottomView(int height)
        {
            DestroyUtility.DestroyView(ref fakeBottomView);
            fakeBottomView = CreateLayout(bottomLayout, height, LayoutTypes.Horizontal);
            fakeBottomView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            fakeBottomView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            return fakeBottomView;
        }

        /// <summary>
        /// Added under blurViewParent, so OnCreateViewLayout must run first. It starts at 0.5
        /// opacity, and each relayout re-runs UpdateLayout on it.
        /// </summary>
        protected Layout OnCreateMainLayout(int width, int height, int posY = 0, Aligns align = Aligns.Default)
        {
            DestroyUtility.DestroyView(ref mainLayout);
            mainLayout = new Layout(LayoutTypes.Horizontal) { UnitPositionY = posY, UnitSizeHeight = height };
            mainLayout.LayoutParam.Align = align;
            mainLayout.LayoutParam.ItemGap = 0;
            mainLayout.Opacity = 0.5f;
            mainLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            mainLayout.Relayout += OnRelayout;
            blurViewParent.Add(mainLayout);
            return mainLayout;
        }

        protected void OnUpdateAlign(Layout layout)
        {
            CommLogger.Error(string.Format("### OnUpdateAlign {0}", this.curDirection));
            // Only Top gives TopCenter. Every other direction gives BottomCenter.
            layout.LayoutParam.Align = curDirection == Direction.Top ? Aligns.TopCenter : Aligns.BottomCenter;
            // This line reads fakeView, so it needs OnCreateFakeView to have run.
            CommLogger.Error(string.Format("### OnUpdateAlign {0} , {1}", layout.LayoutParam.Align, fakeView.LayoutParam.Align));
        }

        protected void OnUpdateLayout()
        {
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// ALL builds the pad with its extra buttons enabled. TOGGLE builds no buttons. OTHERS
        /// builds the pad without them. In every case keyPadCreated is set, so the manager is torn
        /// down later. The sub number and sub done layouts should exist before this call.
        /// </summary>
        protected void OnCreateKeyPad(string padName, Direction dir, CreateBtnMethod method = CreateBtnMethod.ALL, UPKeySwitchMode up2chMode = UPKeySwitchMode.Default)
        {
            CommLogger.Error(string.Format("Create Pad: {0}, {1}, {2}", padName, dir, method));

            if (method == CreateBtnMethod.ALL)
            {
                BtnFocMgr.Instance.OnCreate(subDoneLayout, subNumberLayout, dir, KeyPadCheck.IsLandScapeMode, true, up2chMode);
            }
            else if (method != CreateBtnMethod.TOGGLE)
            {
                BtnFocMgr.Instance.OnCreate(subDoneLayout, subNumberLayout, dir, KeyPadCheck.IsLandScapeMode, false, up2chMode);
            }
            keyPadCreated = true;
        }

        protected void OnUpdateKeyPad(string padName, Direction dir)
        {
            CommLogger.Error(string.Format("Update KeyPad {0} {1}!!", padName, dir));

            BtnFocMgr.Instance.OnUpdate(subDoneLayout, subNumberLayout, dir);
        }

        /// <summary>
        /// Both branches return VoiceGuide.height, so the guide type makes no difference to the
        /// result.
        /// </summary>
        protected int OnSetGuideHeight()
        {
            int height = XmlParse.Instance.VoiceGuide.height;
            if (KeyPadMgr.Instance.VoiceGuideType == GuideType.MUTI)
            {
                height = XmlParse.Instance.VoiceGuide.height;
            }
            return height;
        }

        protected Layout OnCreateSubNumLayout(int width, int height, Layout parent = null)
        {
            DestroyUtility.DestroyView(ref subNumberLayout);
            subNumberLayout = new Layout() { UnitSize = new UnitSize(width, height) };
            subNumberLayout.LayoutParam.ItemGap = 0;
            subNumberLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            subNumberLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            subNumberLayout.LayoutParam.Align = Aligns.Center;
            subNumberLayout.LayoutParam.EnableRTL = false;
            if (parent == null)
                mainLayout.Add(subNumberLayout);
            else
                parent.Add(subNumberLayout);
            return subNumberLayout;
        }

        /// <summary>
        /// When Done is hidden, the layout is kept but only 1 unit high, so it still exists for the
        /// button manager.
        /// </summary>
        protected Layout OnCreateSubDoneLayout(int width, int height, Layout parent = null)
        {
            DestroyUtility.DestroyView(ref subDoneLayout);
            if (!XmlParse.Instance.DisplayDone)
            {
                subDoneLayout = new Layout() { UnitSize = new UnitSize(width, 1) };
            }
            else
            {
                subDoneLayout = new Layout() { UnitSize = new UnitSize(width, height) };
            }

            subDoneLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            subDoneLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            subDoneLayout.LayoutParam.Align = Aligns.Center;

            if (parent == null)
                mainLayout.Add(subDoneLayout);
            else
                parent.Add(subDoneLayout);

            return subDoneLayout;
        }

        /// <summary>
        /// Detaches the handler when one is given, then stops, clears, disposes and nulls the
        /// animation. Exceptions are logged and swallowed, so teardown continues.
        /// </summary>
        protected void OnRmvAni(ref Animation ani, EventHandler ProgressReached = null)
        {
            CommLogger.Info(string.Format("ani : {0}, ProgressReached : {1}", ani, ProgressReached));
            try
            {
                if (ani != null)
                {
                    if (ProgressReached != null)
                        ani.Finished -= ProgressReached;
                    ani.Stop();
                    ani.Clear();
                    ani.Dispose();
                    ani = null;
                }
            }
            catch (Exception e)
            {
                CommLogger.Error("error: " + e.Message);
            }
        }


        protected void ProgressFinished(object sender, EventArgs e)
        {
            EventMgr.Instance.OnExitEvent();
        }

        /// <summary>
        /// Only one fade animation can run at a time. Passing a handler marks the static flag so
        /// later removal detaches ProgressFinished.
        /// </summary>
        protected void OnShowOpcAnimation(Layout layout, float progress = 1.0f, EventHandler OnProgressFinished = null)
        {
            if (isAddOpAniFinishHaddle)
            {
                OnRmvAni(ref opAni, ProgressFinished);
                isAddOpAniFinishHaddle = false;
            }
            else
                OnRmvAni(ref opAni);

            opAni = new Animation(XmlParse.Instance.BG.AniDur);
            if (OnProgressFinished != null)
            {
                isAddOpAniFinishHaddle = true;
                opAni.Finished += OnProgressFinished;
            }
            opAni.AnimateTo(layout, "Opacity", progress);
            opAni.Play();
        }

        protected void OnShowMvAnimation(Layout layout, int posY, EventHandler OnProgressFinished = null)
        {
            if (isAddMvAniFinishHaddle)
            {
                OnRmvAni(ref mvAni, ProgressFinished);
                isAddMvAniFinishHaddle = false;
            }
            else
                OnRmvAni(ref mvAni);

            mvAni = new Animation(XmlParse.Instance.BG.AniDur);
            if (OnProgressFinished != null)
            {
                isAddMvAniFinishHaddle = true;
                mvAni.Finished += OnProgressFinished;
            }
            CommLogger.Error(string.Format("------PositionY: {0}", posY));
            // Eased movement to posY, using the cubic bezier control points (0.5,0) and (0.7,1).
            mvAni.AnimateTo(layout, "PositionY", posY, new AlphaFunction(new Vector2(0.5f, 0), new Vector2(0.7f, 1.0f)));
            mvAni.Play();
        }

        static void OnRelayoutBase(object sender, EventArgs e)
        {
            if (baseLayout != null)
            {
                CommLogger.Error("OnRelayoutBase");
                baseLayout.UpdateLayout();
            }
        }

        void OnRelayoutGuide(object sender, EventArgs e)
        {
            if (guideLayout != null)
            {
                CommLogger.Error("OnRelayoutGuide");
                guideLayout.UpdateLayout();
            }
        }

        void OnRelayout(object sender, EventArgs e)
        {
            if (mainLayout != null)
            {
                CommLogger.Error("OnRelayout");
                mainLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// Creates blurViewParent and places the blur view inside it. Later main, board and channel
        /// layouts attach to this parent. The old parent is not destroyed here.
        /// </summary>
        protected Layout OnCreateViewLayout(int height, Layout parent = null)
        {
            blurViewParent = new Layout(LayoutTypes.Relative) { UnitSizeHeight = height };
            blurViewParent.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            if (parent == null)
                baseLayout.Add(blurViewParent);
            else
                parent.Add(blurViewParent);
            CreateBlurView(blurViewParent);
            return blurViewParent;
        }


        /// <summary>
        /// Reuses the static blur view if one exists, so one blur is shared across screens until
        /// DeActiveBlurView clears it. Failures are logged and swallowed.
        /// </summary>
        protected void CreateBlurView(Layout parent)
        {
            try
            {
                if (CurrentBlurView == null)
                {
                    blurView = new BlurView(BlurView.BlurViewType.Overall, BlurView.BlurViewStyle.PRI_D20);
                    CommLogger.Error("Blur view Created!!");
                }
                else
                {
                    blurView = CurrentBlurView;
                    CommLogger.Error("Blur view Make!!");
                }
                LayoutItemParam lp = new LayoutItemParam();
                lp.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
                lp.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
                blurView.LayoutParam = lp;
                blurView.AlphaMaskUrl = XmlParse.Instance.LocalImgPath + "Alpha.png";
                CommLogger.Error(blurView.AlphaMaskUrl);
                blurView.Opacity = 1.0f;
                parent.Add(blurView);
                CurrentBlurView = blurView;
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
        }

        private Layout CreateLayout(Layout parent, int height, LayoutTypes types)
        {
            Layout layout = new Layout(types) { UnitSizeHeight = height };
            layout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            parent.Add(layout);
            return layout;
        }

        /// <summary>
        /// This overload attaches to the given parent and fills its width. The type argument is not
        /// used.
        /// </summary>
        protected Layout OnCreateGuideLayout(Layout parent, int posY, GuideType type = GuideType.MUTI, int opicity = 1)
        {
            DestroyUtility.DestroyView(ref guideLayout);
            guideLayout = new Layout(LayoutTypes.Horizontal)
            {
                UnitPositionY = posY,
                LayoutParam =
                {
                    WidthResizePolicy = ResizePolicyTypes.UseUnitSize,
                    HeightResizePolicy = ResizePolicyTypes.UseUnitSize,
                    ItemGap = 0,
                    Align = Aligns.Center,
                },
                Opacity = (float)opicity,
                BackgroundImage = XmlParse.Instance.LocalImgPath + XmlParse.Instance.VoiceGuide.image,
                WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent
            };

            parent.Add(guideLayout);
            return guideLayout;
        }

        /// <summary>
        /// This overload attaches to fakeBottomView, so OnCreateFakeBottomView must run first. Its
        /// height comes from the multi or the single guide config, depending on the type.
        /// </summary>
        protected Layout OnCreateGuideLayout(int posY, GuideType type = GuideType.MUTI, int opicity = 1)
        {
            DestroyUtility.DestroyView(ref guideLayout);
            guideLayout = new Layout(LayoutTypes.Horizontal) { UnitPositionY = posY };

            if (type == GuideType.MUTI)
            {
                guideLayout.UnitSize = new UnitSize(0, XmlParse.Instance.VoiceMutiGuide.height);
            }
            else
            {
                guideLayout.UnitSize = new UnitSize(0, XmlParse.Instance.VoiceGuide.height);
            }
            guideLayout.LayoutParam.ItemGap = 0;
            guideLayout.LayoutParam.Align = Aligns.Center;
            guideLayout.Opacity = (float)opicity;
            guideLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + XmlParse.Instance.VoiceGuide.image;
            guideLayout.WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent;

            fakeBottomView.Add(guideLayout);
            return guideLayout;
        }

        /// <summary>
        /// Bottom aligns the content to the bottom. Any other direction aligns it to the top.
        /// </summary>
        protected Layout OnCreateTop(int height, Direction dir = Direction.Bottom)
        {
            DestroyUtility.DestroyView(ref topLayout);
            topLayout = CreateLayout(baseLayout, height, LayoutTypes.Horizontal);
            if (dir == Direction.Bottom)
                topLayout.LayoutParam.Align = Aligns.BottomCenter;
            else
                topLayout.LayoutParam.Align = Aligns.TopCenter;

            return topLayout;
        }

        protected Layout OnCreateBottom(int height)
        {
            DestroyUtility.DestroyView(ref bottomLayout);
            return bottomLayout = CreateLayout(baseLayout, height, LayoutTypes.Horizontal);
        }

        protected Layout OnCreateMainBoard()
        {
            DestroyUtility.DestroyView(ref mainBoard);
            mainBoard = new Layout(LayoutTypes.Horizontal);
            mainBoard.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            mainBoard.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            mainBoard.LayoutParam.Align = Aligns.TopCenter;
            mainBoard.Opacity = 0.0f;
            mainBoard.LayoutParam.ItemGap = 0;
            blurViewParent.Add(mainBoard);
            return mainBoard;
        }

        private TextBox CreateText(Layout parent, string txt)
        {
            TextBox box = new TextBox("C_TextBoxSingleLine_01") { UnitSize = new UnitSize(60, 6) };
            box.HorizontalAlign = HorizontalAlignment.Center;
            box.VerticalAlign = VerticalAlignment.Center;
            box.PointSize = Constant.T24;
            box.TextColor = Color.White;
            box.Text = txt;
            parent.Add(box);
            return box;
        }

        protected FrameImageBox OnCreateFrameImageBox(Layout parent, int icon_width, int icon_height, int OrientationVal)
        {
            FrameImageBox frmBox = new FrameImageBox() { UnitSize = new UnitSize(icon_width, icon_height) };
            frmBox.FolderPath = "/usr/apps/com.quavilor.tv.theme-resource/shared/res/PRINCIPLE/FLUX/i_icon_arrow_s";
            // OrientationVal counts quarter turns about Z. For example, 3 rotates the icon 270
            // degrees.
            frmBox.Orientation = new Tizen.NUI.Rotation(new Tizen.NUI.Radian(new Tizen.NUI.Degree(90f * OrientationVal)), Tizen.NUI.PositionAxis.Z);
            parent.Add(frmBox);
            return frmBox;
        }

        /// <summary>
        /// Stacks a 5 by 5 arrow image above a 5 by 5 indicator, both loaded from the indicator
        /// folder. The oritation value is not used.
        /// </summary>
        private Layout OnCreateArrowLayout(Layout parent, ref ImageBox frmImgBox, ref ImageBox imgBox, int height, string imageUrl, string imageUrl1, int oritation = 1)
        {
            Layout layout = CreateLayout(parent, height, LayoutTypes.Vertical);
            layout.LayoutParam.Align = Aligns.Center;
            layout.LayoutParam.ItemGap = 2;
            layout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;

            frmImgBox = new ImageBox() { UnitSize = new UnitSize(5, 5) };
            frmImgBox.ResourceUrl = XmlParse.Instance.LocalImgPath + "indicator/" + imageUrl;
            layout.Add(frmImgBox);

            imgBox = new ImageBox() { UnitSize = new UnitSize(5, 5) };
            imgBox.ResourceUrl = XmlParse.Instance.LocalImgPath + "indicator/" + imageUrl1;
            layout.Add(imgBox);

            return layout;
        }

        protected Layout OnCreateUpArrowLayout(Layout parent, string imageUrl, int height)
        {
            upLayout = OnCreateArrowLayout(parent, ref upArrowBox, ref upImageBox, height, ResourceDef.UP_ARROW_IMG, imageUrl);
            return upLayout;
        }

        protected Layout OnCreateDownArrowLayout(Layout parent, int height)
        {
            CommLogger.Error("OnCreateDownArrowLayout");
            string download_img_url = "";
            // European models use the default option image. Other models use the indicator image.
            if (CheckApi.isSupportEuropeanModel)
            {
                download_img_url = ResourceDef.OPTION_DEFAUTE_IMG;
            }
            else
            {
                download_img_url = ResourceDef.OPTION_INDICATOR_IMG;
            }
            downLayout = OnCreateArrowLayout(parent, ref downArrowBox, ref downImageBox, height, ResourceDef.DOWN_ARROW_IMG, download_img_url, 3);
            return downLayout;
        }

        protected void ActiveBlurView()
        {
            try
            {
                CommLogger.Error("Blur View Active");
                blurView?.Activate();
                
            }
            catch (Exception e) { CommLogger.Error(e.Message); }
        }

        /// <summary>
        /// Deactivates and destroys the blur view and clears the shared reference, so the next
        /// CreateBlurView builds a new one.
        /// </summary>
        protected void DeActiveBlurView()
        {
            try
            {
                CommLogger.Error("Blur View Destory");
                blurView?.Deactivate();
                DestroyUtility.DestroyView(ref blurView);
                CurrentBlurView = null;
            }
            catch (Exception e) { CommLogger.Error(e.Message); }
        }

        private void RemoveDownLayout()
        {
            DestroyUtility.DestroyView(ref downArrowBox);
            DestroyUtility.DestroyView(ref downImageBox);
            DestroyUtility.DestroyView(ref downLayout);
        }

        private void RemoveUpLayout()
        {
            DestroyUtility.DestroyView(ref upArrowBox);
            DestroyUtility.DestroyView(ref upImageBox);
            DestroyUtility.DestroyView(ref upLayout);
        }

        private void RemoveToggleLayout()
        {
            DestroyUtility.DestroyView(ref toggleTextBox);
            DestroyUtility.DestroyView(ref togglecolorLayout);
            DestroyUtility.DestroyView(ref toggleLayout);
        }
        /// <summary>
        /// Remembers whether the circle style was used in a static flag, which UpdateToggleLayout
        /// reads later.
        /// </summary>
        protected Layout CreateToggleLayout(Layout parent, int height, bool is_circle)
        {
            CommLogger.Error("OnCreateToggleLayout");
            toggleLayout = CreateLayout(parent, height, LayoutTypes.Vertical);
            toggleLayout.LayoutParam.Align = Aligns.BottomRight;
            current_toggle_iscircle = is_circle;
            if (is_circle)
            {
                OnCreateToggleCircleLayout();
            }
            else
            {
                OnCreateToggleLayout();
            }
            return toggleLayout;
        }

        private void OnCreateToggleLayout()
        {
            togglecolorLayout = new Layout(LayoutTypes.Horizontal) { UnitSizeWidth = 64, UnitSizeHeight = 23 };
            togglecolorLayout.LayoutParam.Align = Aligns.CenterLeft;
            togglecolorLayout.LayoutParam.Padding.Left = 23;
            if (CheckApi.IsTizenLite())
            {
                togglecolorLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.LOW_TOGGLE_BG_GUIDE_IMG;
            }
            else
            {
                togglecolorLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.HIGH_TOGGLE_BG_GUIDE_IMG;
            }

            toggleLayout.Add(togglecolorLayout);

            toggleTextBox = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new UnitSize(28, 18),
                Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_CHANGE_TO_COLOR_PAD", VirtualRemoteTextResources.Resources.Culture),
                VerticalAlign = VerticalAlignment.Center,
                HorizontalAlign = HorizontalAlignment.Begin,
                PointSize = Constant.T20,
                OverflowOption = 2,
                ThemeTextColorChip = "CC_Basic170",
                TextWeight = "QuavilorOneFallback_400",
            };

            togglecolorLayout.Add(toggleTextBox);
        }

        private void OnCreateToggleCircleLayout()
        {
            togglecolorLayout = new Layout(LayoutTypes.Horizontal) { UnitSizeWidth = 51, UnitSizeHeight = 42 };
            togglecolorLayout.LayoutParam.Align = Aligns.BottomCenter;
            togglecolorLayout.LayoutParam.Padding.Bottom = 2;
            if (CheckApi.IsTizenLite())
            {
                togglecolorLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.LOW_TOGGLE_BG_GUIDE_CIRCLE_IMG;
            }
            else
            {
                togglecolorLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + ResourceDef.HIGH_TOGGLE_BG_GUIDE_CIRCLE_IMG;
            }
            toggleLayout.Add(togglecolorLayout);

            toggleTextBox = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new UnitSize(28, 18),
                Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_CHANGE_TO_COLOR_PAD", VirtualRemoteTextResources.Resources.Culture),
                VerticalAlign = VerticalAlignment.Center,
                HorizontalAlign = HorizontalAlignment.Center,
                PointSize = Constant.T20,
                ThemeTextColorChip = "CC_Basic170",
                TextWeight = "QuavilorOneFallback_400",
                OverflowOption = 2
            };

            togglecolorLayout.Add(toggleTextBox);
        }

        /// <summary>
        /// Only acts when the circle style is current. It replaces the circle with the rectangular
        /// toggle inside the existing toggleLayout. The parent argument is not used.
        /// </summary>
        protected void UpdateToggleLayout(Layout parent)
        {
            if (current_toggle_iscircle)
            {
                CommLogger.Error("UpdateToggleLayout");
                DestroyUtility.DestroyView(ref toggleTextBox);
                DestroyUtility.DestroyView(ref togglecolorLayout);
                current_toggle_iscircle = false;
                OnCreateToggleLayout();
            }
        }

        private void OnRmvChannelLayout()
        {
            RemoveDownLayout();
            RemoveUpLayout();
            RemoveToggleLayout();
            DestroyUtility.DestroyView(ref subDoneLayout);
            DestroyUtility.DestroyView(ref subNumberLayout);
            DestroyUtility.DestroyView(ref numberLayout);
            DestroyUtility.DestroyView(ref listLayout);
            DestroyUtility.DestroyView(ref listBaseLayout);
            DestroyUtility.DestroyView(ref mainBoardLayout);
        }

        protected Layout OnCreateChMainBoardLayout(int height)
        {
            mainBoardLayout = new Layout(LayoutTypes.Horizontal);
            mainBoardLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            mainBoardLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            mainBoardLayout.Opacity = 0.0f;
            mainBoardLayout.LayoutParam.ItemGap = 0;
            blurViewParent.Add(mainBoardLayout);
            return mainBoardLayout;
        }

        protected Layout OnCreateChNumLayout()
        {
            // The height covers the number row plus the arrow row.
            numberLayout = new Layout(LayoutTypes.Horizontal) { UnitSizeHeight = XmlParse.Instance.ChLayout.NumbaerHeight + XmlParse.Instance.ChLayout.ArrowHeight };
            numberLayout.LayoutParam.Align = Aligns.TopCenter;
            numberLayout.LayoutParam.ItemGap = 0;
            numberLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            mainBoardLayout.Add(numberLayout);
            return numberLayout;
        }

        protected Layout OnCreateListBaseLayout()
        {
            listBaseLayout = CreateLayout(mainBoardLayout, XmlParse.Instance.ChLayout.ListHeight, LayoutTypes.Vertical);
            listBaseLayout.LayoutParam.Rearrange = RearrangeRules.WidthToBottom;
            mainBoardLayout.Add(listBaseLayout);
            listBaseLayout.LayoutParam.ItemGap = 0;
            listBaseLayout.LayoutParam.Align = Aligns.CenterLeft;
            return listBaseLayout;
        }

        protected Layout OnCreateFilterInfoLayout(int width)
        {
            filterInfoLayout = new Layout(LayoutTypes.Vertical) { UnitSizeWidth = width };
            filterInfoLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            listBaseLayout.Add(filterInfoLayout);
            filterInfoLayout.LayoutParam.Align = Aligns.Center;
            return filterInfoLayout;
        }

        protected Divider OnCreateFilterDivider(int width)
        {
            // The divider is 6 units shorter than the list area.
            filterDivider = new Divider("DividerV") { UnitSize = new UnitSize(width, XmlParse.Instance.ChLayout.ListHeight - 6) };
            listBaseLayout.Add(filterDivider);
            return filterDivider;
        }

        protected Layout OnCreateChListLayout()
        {
            listLayout = new Layout(LayoutTypes.Vertical);
            listLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WrapContent;
            listLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            listLayout.LayoutParam.ItemGap = 0;
            listLayout.LayoutParam.Align = Aligns.Center;
            listBaseLayout.Add(listLayout);
            return listLayout;
        }

        protected Layout OnCreateArrowLayout()
        {
            // CreateLayout already adds the layout to mainBoardLayout.
            arrowLayout = CreateLayout(mainBoardLayout, XmlParse.Instance.ChLayout.ArrowHeight, LayoutTypes.Horizontal);
            arrowLayout.BackgroundImage = XmlParse.Instance.LocalImgPath + XmlParse.Instance.VoiceGuide.image;
            arrowLayout.LayoutParam.ItemGap = 0;
            arrowLayout.LayoutParam.Align = Aligns.Center;
            return arrowLayout;
        }

        protected Layout OnCreateSettingLayout(int height)
        {
            settingLayout = CreateLayout(mainBoard, height, LayoutTypes.Horizontal);
            settingLayout.LayoutParam.Align = Aligns.Center;
            return settingLayout;
        }

        private void OnRmvSettingLayout()
        {
            RemoveDownLayout();
            RemoveUpLayout();
            RemoveToggleLayout();
            DestroyUtility.DestroyView(ref settingLayout);
            DestroyUtility.DestroyView(ref mainBoard);
        }

        protected Direction CurDirection
        {
            get
            {
                return curDirection;
            }

            set
            {
                curDirection = value;
            }
        }

        protected Layout RemoteLayout
        {
            get => remoteLayout;
        }

        protected View RemoteView
        {
            get => remoteView;
        }

        protected Layout BaseLayout
        {
            get => baseLayout;
        }

        protected bool IsLandScapeMode
        {
            get => isLandScapeMode;
        }

        protected TextBox MbrInputTextBox
        {
            get => InputTextBox;
        }

        protected ImageBox MbrInputBoxBG
        {
            get => InputBoxBg;
        }
        protected ImageBox SecNumImage
        {
            get => secNumImg;
        }
    }
}
