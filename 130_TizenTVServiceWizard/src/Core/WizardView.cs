/*
 * Builds and owns the wizard's on-screen frame on the shared NUI window. The constructor sets the
 * window type, hints and orientations, then stacks a root layout on the default layer, a content
 * layer, and an effect layer whose own root layout holds a dim overlay and, on demand, a developer
 * info label. A step indicator and a divider sit inside the full layout. Callers toggle these,
 * along with dimming, background and pillar box, through Show and Hide with a Components value,
 * and set indicator texts, total step and current step through the other public methods. Wizard
 * type, window priority and step visibility are read from the WizardContext singleton, and the
 * finalizer disposes the created parts and detaches the indicator and orientation handlers.
 */
using NUI = Tizen.NUI;
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core.Utils;
using TextResource = Tizen.TV.Service.Wizard.Text.TextResource;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.Wizard.Core
{
    /// <summary>
    /// Manage wizard view screen. It contains all of UI components.
    /// </summary>
    internal class WizardView 
    {
        #region [Enum][Components]

        /// <summary>
        /// Root of the visible frame on the window's default layer, created first by CreateLayout.
        /// Fulllayout is added into it, the orientation handlers change its margins, and Show and
        /// Hide call its UpdateLayout at the end of every call, so it must be non-null for all of
        /// them.
        /// </summary>
        public RootLayout Rootlayout { get; private set; } = null;
        /// <summary>
        /// Tableh container inside Rootlayout. The constructor adds the step indicator layout into
        /// it first and the divider layout second.
        /// </summary>
        public Layout Fulllayout { get; private set; } = null;
        /// <summary>
        /// Extra layer added to the window for callers; nothing in this class adds children to it.
        /// </summary>
        public NUI.Layer Contentlayer { get; private set; } = null;
        /// <summary>
        /// Hidden linear container that is not attached to any parent here. On projector devices
        /// the background line layout is added into it.
        /// </summary>
        public Layout ContentToplayout { get; private set; } = null;
        /// <summary>
        /// Separate layer added to the window after Contentlayer. It hosts effectlayerRootlayout,
        /// which carries the dim overlay and the developer info layout.
        /// </summary>
        private NUI.Layer effectlayer { get; set; } = null;
        private RootLayout effectlayerRootlayout { get; set; } = null;
        /// <summary>
        /// Built lazily by CreateDeveloperInfoLayout on the first UpdateDeveloperInfo call and null
        /// until then. Show(DeveloperInfo) therefore depends on UpdateDeveloperInfo having run;
        /// Hide uses ?. so it is a no-op before that.
        /// </summary>
        private Layout devInfoLayout = null;

        /// <summary>
        /// Theme colour chip that UnsetCustomColorPreset writes back to Rootlayout for the BGImage
        /// widget.
        /// </summary>
        private readonly  string defaultBGPreset = "CC_BG5100";
        // Indicator        
        private StepIndicator stepIndicator = null;
        /// <summary>
        /// Linear, bottom-right aligned container in Fulllayout that holds only stepIndicator.
        /// </summary>
        private Layout stepIndicatorLayout = null;
        private Layout dividerLayout = null;
        /// <summary>
        /// One-unit-high horizontal line inside dividerLayout. Hide for IndicatorAll and
        /// StepIndicator hides its layout rather than the divider itself.
        /// </summary>
        private Divider divider = null;

        // Background Line
        private Layout bgLineLayout = null;
        /// <summary>
        /// Line image shown only on projector devices. Both it and bgLineLayout stay null
        /// elsewhere, and DisposeBackground uses the null layout as its early-exit signal.
        /// </summary>
        private ImageBox bgLine = null;
        /// <summary>
        /// Single-line label inside devInfoLayout. UpdateDeveloperInfo writes the text into it.
        /// </summary>
        private TextBox devInfoLabel = null;
        /// <summary>
        /// Full-size overlay in the effect root, filled with black at 0.4 alpha. It stays hidden
        /// until ShowDimScreen raises and shows it.
        /// </summary>
        private Layout dimlayout = null;
        /// <summary>
        /// Tells UpdateStepNumber how the wizard moved. Next and Previous both move the indicator
        /// to the given step, while Skip leaves its position unchanged.
        /// </summary>
        public enum StepMovingTypes
        {
            StepGoNext,
            StepGoPrevious,
            StepGoSkip,
        }

        #endregion

        /// <summary>
        /// Initialize wizard view components
        /// </summary>
        public WizardView()
        {
            // Window setup comes first, so type, hints and orientations are in place before any
            // layer is attached. CreateLayout must run before the background, indicator and
            // divider steps because those add into ContentToplayout and Fulllayout with ?., which
            // silently skips the add when the parent is still null. The indicator event is hooked
            // last because it needs stepIndicator to exist.
            InitializeWindow();

            // Step 01. GetRootLayout
            CreateLayout();

            // Step 02. Show background
            CreateBackground();

            // Step 03. Make step indicator
            CreateStepIndicator();

            // Step 04. Make devider for first view.
            CreateDivider();

            // Step 05. Update Root Layout
            Rootlayout.UpdateLayout();

            // Step 06. Add indicator event handler.
            AddSideIndicatorEvent();
        }

        /// <summary>
        /// Disposes the divider, the projector background, the step indicator and the developer
        /// info layout. It then detaches the step indicator Execute handler and the root layout's
        /// portrait and landscape handlers.
        /// </summary>
        ~WizardView()
        {
            DisposeDivider();
            DisposeBackground();
            DisposeStepIndicator();
            DisposeDeveloperInfoLayout();
            DeleteSideIndicatorEvent();
            RemoveRootLayoutEventHandler();
        }

        /// <summary>
        /// Turns the window into a high-level notification window only when the context's
        /// WinPriority is "top". In every case it subscribes to focus and visibility changes, adds
        /// three auxiliary hints and allows all four orientations. For OOBE setups it adds one more
        /// hint.
        /// </summary>
        private void InitializeWindow()
        {
            FSLogger.Info("InitializeWindow", "InitializeWindow");
            // Exact, case-sensitive string comparison. Any other value, including null, leaves the
            // window type unchanged.
            if (Singleton<WizardContext>.GetInstance().WinPriority == "top")
            {
                FSLogger.Error("top noti win", "InitializeWindow");

                NUI.Window.Instance.Type = NUI.WindowType.Notification;
                NUI.Window.Instance.SetNotificationLevel(NUI.NotificationLevel.High);

            }
            // Both handlers are attached to the window singleton, so they receive events for the
            // whole application window.
            NUI.Window.Instance.FocusChanged += OnWindowFocusChanged;
            NUI.Window.Instance.VisibilityChanged += OnWindowVisibilityChanged;
            NUI.Window.Instance.AddAuxiliaryHint("wm.video.follow.visibility", "0");
            NUI.Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "0");
            NUI.Window.Instance.AddAuxiliaryHint("wm.policy.win.accept.dim", "1");

            // Set "wm.cursormanager.floating.menu.support" to 0 for no floating cursor bar

            if (Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.OOBE)
            {
                FSLogger.Info("wm.cursormanager.floating.menu.support is not supported", "InitializeWindow");
                NUI.Window.Instance.AddAuxiliaryHint("wm.cursormanager.floating.menu.support", "0");
            }
            // Registering all four orientations lets the window take any of them. The margin
            // adjustments for portrait and landscape live in OnChangetoPortrait and
            // OnChangetoLandscape.
            NUI.Window.Instance.AddAvailableOrientation(NUI.Window.WindowOrientation.Landscape);
            NUI.Window.Instance.AddAvailableOrientation(NUI.Window.WindowOrientation.Portrait);
            NUI.Window.Instance.AddAvailableOrientation(NUI.Window.WindowOrientation.LandscapeInverse);
            NUI.Window.Instance.AddAvailableOrientation(NUI.Window.WindowOrientation.PortraitInverse);
        }

        private void OnWindowFocusChanged(object sender, NUI.Window.FocusChangedEventArgs e)
        {
            if (e.FocusGained)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// Logs each visibility change of the window at error level; no other work is done on
        /// either value.
        /// </summary>
        private void OnWindowVisibilityChanged(object sender, NUI.Window.VisibilityChangedEventArgs e)
        {
            FSLogger.Error($"OnWindowVisibilityChanged Visibility:{e.Visibility}", "OnWindowVisibilityChanged");

            if (e.Visibility)
            {
            }
        }


        /// <summary>
        /// Order matters in three places. Rootlayout precedes Fulllayout because Fulllayout is
        /// added into it. effectlayer precedes effectlayerRootlayout because that root is
        /// constructed on it. effectlayerRootlayout precedes the dim layout because the dim layout
        /// is added into it. Contentlayer and ContentToplayout depend on nothing else here.
        /// </summary>
        private void CreateLayout()
        {
            FSLogger.Info("CreateLayout", "CreateLayout");

            CreateRootlayout();
            CreateFulllayout();
            CreateContentlayer();
            CreateContentToplayout();
            CreateEffectlayer();
            CreateEffectlayerRootlayout();
            CreateDimlayout();
        }

        private void CreateDimlayout()
        {
            FSLogger.Info("CreateDimlayout", "CreateDimlayout");

            // The local variable shadows the dimlayout field. It is copied into the field below,
            // and ShowDimScreen and HideDimScreen use that field.
            Layout dimlayout = new Layout();
            dimlayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
            dimlayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
            // Preferred size 240 by 135 units, with the same 135 to 240 minimum and maximum range
            // as the other layouts in this class.
            dimlayout.UnitSize = new UnitSize(240, 135);
            dimlayout.MinimumUnitSize = new UnitSize(135, 135);
            dimlayout.MaximumUnitSize = new UnitSize(240, 240);
            // RGBA values: black at 40 percent opacity, so the content underneath stays visible
            // but darkened.
            dimlayout.BackgroundColor = new NUI.Color(0f, 0f, 0f, 0.4f);
            this.dimlayout = dimlayout;
            // The overlay is attached to the effect root first and then hidden, so it appears only
            // through Show(DimmingBG).
            effectlayerRootlayout.Add(dimlayout);
            dimlayout.Hide();

        }

        /// <summary>
        /// Creates a RootLayout bound to effectlayer, so CreateEffectlayer must already have run.
        /// The unit size range matches Rootlayout.
        /// </summary>
        private void CreateEffectlayerRootlayout()
        {
            FSLogger.Info("CreateEffectlayerRootlayout", "CreateEffectlayerRootlayout");

            // Rootlayout
            effectlayerRootlayout = new RootLayout(effectlayer);
            effectlayerRootlayout.MinimumUnitSize = new UnitSize(135, 135);
            effectlayerRootlayout.MaximumUnitSize = new UnitSize(240, 240);
            effectlayerRootlayout.Name = "effectlayerRootlayout";
        }

        private void CreateEffectlayer()
        {
            FSLogger.Info("CreateEffectlayer", "CreateEffectlayer");

            // A new layer is created and added to the window, and is kept in the field for the
            // effect root constructor.
            effectlayer = new NUI.Layer();
            NUI.Window.Instance.AddLayer(effectlayer);
        }


        private void CreateContentlayer()
        {
            FSLogger.Info("CreateContentlayer", "CreateContentlayer");

            // Exposed through the public Contentlayer property after being added to the window.
            Contentlayer = new NUI.Layer();
            NUI.Window.Instance.AddLayer(Contentlayer);
        }

        /// <summary>
        /// Builds a linear, centred, fill-both layout with no item gap. It is stored in
        /// ContentToplayout and hidden straight away, so anything added to it stays invisible until
        /// a caller shows it.
        /// </summary>
        private void CreateContentToplayout()
        {
            FSLogger.Info("Create Top Layout", "CreateContentToplayout");

            Layout contentLayout = new Layout(LayoutTypes.Linear);
            contentLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
            contentLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
            contentLayout.LayoutParam.Align = Aligns.MiddleCenter;
            contentLayout.LayoutParam.ItemGap = 0;
            contentLayout.Name = "ContentTopLayout";
            contentLayout.MinimumUnitSize = new UnitSize(135, 135);
            contentLayout.MaximumUnitSize = new UnitSize(240, 240);

            ContentToplayout = contentLayout;
            ContentToplayout.Hide();
        }


        /// <summary>
        /// Builds the Tableh layout that fills the root, aligns its children bottom-right and has
        /// no gap between items.
        /// </summary>
        private void CreateFulllayout()
        {
            FSLogger.Info("CreateFullLayout", "CreateFulllayout");

            Layout fullLayout = new Layout(LayoutTypes.Tableh);
            fullLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
            fullLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
            fullLayout.LayoutParam.Align = Aligns.BottomRight;
            fullLayout.LayoutParam.ItemGap = 0;
            fullLayout.Name = "FullLayout";
            fullLayout.MinimumUnitSize = new UnitSize(135, 135);
            fullLayout.MaximumUnitSize = new UnitSize(240, 240);

            Fulllayout = fullLayout;
            // Width expansion to the UI area is set after assignment, and then the layout becomes
            // a child of Rootlayout.
            Fulllayout.LayoutParam.ExpandWidthToUIArea = true;
            Rootlayout.Add(Fulllayout);
        }

        /// <summary>
        /// Set root view
        /// </summary>
        private void CreateRootlayout()
        {
            // The OOBE branch builds the root with the default constructor and gives it the
            // oobe_bg.webp image from the wizard-api resources. Other setup types use the linear
            // constructor with an extra true argument and set no image.
            FSLogger.Info("CreateRootlayout", "CreateRootlayout");
            if (Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.OOBE)
            {
                FSLogger.Info("Show OOBE BG", "CreateRootlayout");
                Rootlayout = new RootLayout(NUI.Window.Instance.GetDefaultLayer());
                Rootlayout.BackgroundImage = ResourceUtility.GetResourcePath("wizard-api", "oobe_bg.webp");
                FSLogger.Info("OOBE BG path : " + Rootlayout.BackgroundImage, "CreateRootlayout");
            }
            else
            {
                FSLogger.Info("Show Default BG", "CreateRootlayout");
                Rootlayout = new RootLayout(NUI.Window.Instance.GetDefaultLayer(), LayoutTypes.Linear, true);
            }
            // Settings shared by both branches: the 135 to 240 unit size range and a name used for
            // identification.
            Rootlayout.MinimumUnitSize = new UnitSize(135, 135);
            Rootlayout.MaximumUnitSize = new UnitSize(240, 240);
            Rootlayout.Name = "RootLayout";
            // Orientation handlers are attached here and removed in RemoveRootLayoutEventHandler,
            // which the finalizer calls.
            Rootlayout.PortraitHandler += OnChangetoPortrait;
            Rootlayout.LandscapeHandler += OnChangetoLandscape;
            // The root is constructed on the default layer and is also added to it as a child.
            NUI.Window.Instance.GetDefaultLayer().Add(Rootlayout);
        }

        /// <summary>
        /// Detaches the two orientation handlers attached in CreateRootlayout. It requires
        /// Rootlayout to be non-null.
        /// </summary>
        private void RemoveRootLayoutEventHandler()
        {
            Rootlayout.PortraitHandler -= OnChangetoPortrait;
            Rootlayout.LandscapeHandler -= OnChangetoLandscape;
        }

        /// <summary>
        /// Sets 17 units of top and bottom margin on the root in portrait. OnChangetoLandscape sets
        /// both back to 0, so the two handlers undo each other.
        /// </summary>
        private void OnChangetoPortrait(object sender, EventArgs e)
        {
            FSLogger.Info("Portrait mode", "OnChangetoPortrait");

            Rootlayout.LayoutParam.Margin.TopMargin = 17;
            Rootlayout.LayoutParam.Margin.BottomMargin = 17;
        }

        private void OnChangetoLandscape(object sender, EventArgs e)
        {
            FSLogger.Info("Landscape mode", "OnChangetoLandscape");

            Rootlayout.LayoutParam.Margin.TopMargin = 0;
            Rootlayout.LayoutParam.Margin.BottomMargin = 0;
        }

        /// <summary>
        /// Show widget
        /// </summary>
        /// <param name="widget">Widget type</param>
        public void Show(Components widget)
        {
            // stepNum is used only in the log messages below. When CurrentStepNum is -1 the total
            // is logged instead, so with a total of 7 the log reads "step(7)".
            FSLogger.Info($"show widget type [{widget}]", "Show");
            int stepNum = Singleton<WizardContext>.GetInstance().CurrentStepNum;
            if (stepNum == -1)
            {
                stepNum = Singleton<WizardContext>.GetInstance().TotalStepCount;
            }

            // Only NullReferenceException is caught, for example when stepIndicator was not
            // created or devInfoLayout does not exist yet. Other exceptions propagate and skip the
            // UpdateLayout call after the switch.
            try
            {
                switch (widget)
                {
                    // Shows the indicator and sets all five named elements to full opacity,
                    // reversing Hide(IndicatorAll), which zeroes the four arrow and text elements.
                    case Components.IndicatorAll:
                        FSLogger.Info("show indicator all.", "Show");
                        stepIndicator.Show();
                        stepIndicator.GetElement("ComponentArea").Opacity = 1f;
                        stepIndicator.GetElement("ArrowR").Opacity = 1f;
                        stepIndicator.GetElement("TextR").Opacity = 1f;
                        stepIndicator.GetElement("ArrowL").Opacity = 1f; ;
                        stepIndicator.GetElement("TextL").Opacity = 1f;
                        UnSetIndicatorCustomText(widget);
                        break;
                    // Restores only the component area, the counterpart of Hide(StepIndicator),
                    // which zeroes that element alone.
                    case Components.StepIndicator:
                        FSLogger.Info("show step indicator.", "Show");
                        stepIndicator.Show();
                        stepIndicator.GetElement("ComponentArea").Opacity = 1f;
                        break;
                    // Skip and Next share the right-hand arrow and text elements, so whichever of
                    // them is shown last decides the right-hand label.
                    case Components.SkipText:
                        FSLogger.Info(string.Format("show skip button:step({0})", stepNum), "Show");
                        stepIndicator.Show();
                        stepIndicator.GetElement("ArrowR").Opacity = 1f;
                        stepIndicator.GetElement("TextR").Opacity = 1f;
                        SetIndicatorCustomText(widget, TextResource.Resources.COM_SID_SKIP);
                        break;
                    // Previous uses the left-hand arrow and text elements and writes PreviousText.
                    case Components.PreviousButton:
                        FSLogger.Info(string.Format("show previous button:step({0})", stepNum), "Show");
                        stepIndicator.Show();
                        stepIndicator.GetElement("ArrowL").Opacity = 1f; ;
                        stepIndicator.GetElement("TextL").Opacity = 1f;
                        SetIndicatorCustomText(widget, TextResource.Resources.COM_SID_PREVIOUS);
                        break;
                    case Components.NextButton:
                        FSLogger.Info(string.Format("show next button:step({0})", stepNum), "Show");
                        stepIndicator.Show();
                        stepIndicator.GetElement("ArrowR").Opacity = 1f;
                        stepIndicator.GetElement("TextR").Opacity = 1f;
                        SetIndicatorCustomText(widget, TextResource.Resources.COM_SID_NEXT);
                        break;
                    case Components.DimmingBG:
                        FSLogger.Info("show dim", "Show");
                        ShowDimScreen();
                        break;
                    // RaiseToTop comes before Show so the developer info sits above its siblings
                    // in the effect root, such as the dim layout.
                    case Components.DeveloperInfo:
                        FSLogger.Info("show dev info", "Show");
                        devInfoLayout.RaiseToTop();
                        devInfoLayout.Show();
                        break;
                    // Background visibility is toggled through the root's BackgroundEnabled flag;
                    // the BGImage case in Hide sets it back to false.
                    case Components.BGImage:
                        FSLogger.Error("show bg image", "Show");
                        Rootlayout.BackgroundEnabled = true;
                        break;
                    // The second argument is true only for OOBE setups. The first argument is true
                    // here and false in the matching Hide case.
                    case Components.PillarboxImage:
                        FSLogger.Error("show bg pillar box", "Show");
                        bool isPillarBoxOn = Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.OOBE ? true : false;
                        WizardLauncherUtil.LaunchPillarBox(true, isPillarBoxOn);
                        break;
                }
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }

            // Runs after every handled case and also after a caught NullReferenceException, so a
            // partial change is still laid out.
            Rootlayout.UpdateLayout();

        }

        /// <summary>
        /// Hide widget
        /// </summary>
        /// <param name="widget">Widget type</param>
        public void Hide(Components widget)
        {
            FSLogger.Info($"hide widget type [{widget}]", "Hide");

            // As in Show, the step number only feeds the log text. A value of -1 is replaced by
            // the total step count.
            int stepNum = Singleton<WizardContext>.GetInstance().CurrentStepNum;
            if (stepNum == -1)
            {
                stepNum = Singleton<WizardContext>.GetInstance().TotalStepCount;
            }

            try
            {
                switch (widget)
                {
                    // Hides the divider layout and the indicator, then zeroes the arrow and text
                    // elements. The component area's opacity is left unchanged here.
                    case Components.IndicatorAll:
                        FSLogger.Info("hide indicator all.", "Hide");
                        dividerLayout.Hide();
                        stepIndicator.Hide();
                        stepIndicator.GetElement("ArrowR").Opacity = 0.0f;
                        stepIndicator.GetElement("TextR").Opacity = 0.0f;
                        stepIndicator.GetElement("ArrowL").Opacity = 0.0f;
                        stepIndicator.GetElement("TextL").Opacity = 0.0f; ;
                        break;
                    // Hides the divider layout and fades out the component area only. The
                    // indicator itself stays shown, so its arrows and texts remain visible.
                    case Components.StepIndicator:
                        FSLogger.Info("hide step indicator.", "Hide");
                        dividerLayout.Hide();
                        stepIndicator.GetElement("ComponentArea").Opacity = 0f;
                        break;
                    // Skip and Next both clear the same right-hand elements, so hiding either one
                    // hides the other as well.
                    case Components.SkipText:
                        FSLogger.Info(string.Format("hide skip button:step({0})", stepNum), "Hide");
                        stepIndicator.GetElement("ArrowR").Opacity = 0.0f;
                        stepIndicator.GetElement("TextR").Opacity = 0.0f;
                        break;
                    case Components.PreviousButton:
                        FSLogger.Info(string.Format("!!!!!!!!hide previous button:step({0})", stepNum), "Hide");
                        stepIndicator.GetElement("ArrowL").Opacity = 0.0f;
                        stepIndicator.GetElement("TextL").Opacity = 0.0f;
                        break;
                    case Components.NextButton:
                        FSLogger.Info(string.Format("hide next button:step({0})", stepNum), "Hide");
                        stepIndicator.GetElement("ArrowR").Opacity = 0.0f;
                        stepIndicator.GetElement("TextR").Opacity = 0.0f;
                        break;
                    case Components.DimmingBG:
                        FSLogger.Info("hide dim bg", "Hide");
                        HideDimScreen();
                        break;
                    case Components.DeveloperInfo:
                        FSLogger.Info("hide dev info", "Hide");
                        // The null-conditional call makes this a no-op when UpdateDeveloperInfo
                        // has never been called.
                        devInfoLayout?.Hide();
                        break;
                    case Components.BGImage:
                        FSLogger.Info("hide bg image", "Hide");
                        Rootlayout.BackgroundEnabled = false;
                        break;
                    case Components.PillarboxImage:
                        FSLogger.Info("hide bg pillar box", "Hide");
                        bool isPillarBoxOn = Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.OOBE ? true : false;
                        WizardLauncherUtil.LaunchPillarBox(false, isPillarBoxOn);
                        break;
                }
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }

            Rootlayout.UpdateLayout();
        }

        /// <summary>
        /// Set max step indicator count
        /// </summary>
        /// <param name="totalStepCnt">Total steps</param>
        public void SetTotalStepCount(int totalStepCnt)
        {
            // Passes the count straight to the indicator without checking its range. A missing
            // indicator is logged instead of thrown.
            FSLogger.Info($"TotalStepCount {totalStepCnt}", "SetTotalStepCount");
            try
            {
                stepIndicator.TotalStep = totalStepCnt;
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }
        }

        /// <summary>
        /// Set custom text
        /// </summary>
        /// <param name="widget">Select widget</param>
        /// <param name="title">Input text</param>
        public void SetIndicatorCustomText(Components widget, string title)
        {
            // An empty title leaves the current text unchanged. A null title is not equal to ""
            // and is passed on to the indicator.
            FSLogger.Info("title : " + title, "SetIndicatorCustomText");
            try
            {
                if (title != "")
                {
                    // Skip and Next both write NextText, so the right-hand label belongs to
                    // whichever of them was set last. Other widget values change nothing.
                    if (widget == Components.SkipText)
                    {
                        stepIndicator.NextText = title;
                    }
                    else if (widget == Components.PreviousButton)
                    {
                        stepIndicator.PreviousText = title;
                    }
                    else if (widget == Components.NextButton)
                    {
                        stepIndicator.NextText = title;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }
        }

        /// <summary>
        /// Restore default indicator text
        /// </summary>
        public void UnSetIndicatorCustomText(Components widget)
        {
            // Writes the built-in resource text back for the three button widgets only. Any other
            // Components value leaves both texts as they are.
            try
            {
                if (widget == Components.SkipText)
                {
                    stepIndicator.NextText = TextResource.Resources.COM_SID_SKIP;
                }
                else if (widget == Components.PreviousButton)
                {
                    stepIndicator.PreviousText = TextResource.Resources.COM_SID_PREVIOUS;
                }
                else if (widget == Components.NextButton)
                {
                    stepIndicator.NextText = TextResource.Resources.COM_SID_NEXT;
                }
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }
        }

        public void SetCustomColorPreset(Components widget, string color)
        {
            FSLogger.Info(string.Format("color preset {0}, widget = {1}", color, widget), "SetCustomColorPreset");

            // Only BGImage is handled. For every other widget the call only logs.
            if (widget == Components.BGImage)
            {
                Rootlayout.ThemeBackgroundColorChip = color;
            }
        }

        public void UnsetCustomColorPreset(Components widget)
        {
            FSLogger.Info(string.Format("widget = {0}", widget), "UnsetCustomColorPreset");
            // Restores defaultBGPreset on the root for BGImage; other widgets only log.
            if (widget == Components.BGImage)
            {
                Rootlayout.ThemeBackgroundColorChip = defaultBGPreset;
            }
        }

        public void UpdateStepNumber(StepMovingTypes type, int step)
        {
            // Callers pass a step counted from 1. For example, step 3 sets CurrentStep to 2, and
            // step 1 sets it to 0, the value CreateStepIndicator starts with.
            FSLogger.Info(string.Format("type : {0}", type), "UpdateStepNumber");
            try
            {
                if (type == StepMovingTypes.StepGoNext || type == StepMovingTypes.StepGoPrevious)
                {
                    // because step indicator start value is 0.
                    stepIndicator.CurrentStep = step - 1;
                }
                else if (type == StepMovingTypes.StepGoSkip)
                {
                    FSLogger.Info("nothing", "UpdateStepNumber");
                }
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }
        }

        private void ShowDimScreen()
        {
            FSLogger.Info("");
            // Both the effect root and the dim layout must exist. Raising the overlay first keeps
            // it above anything added to the effect root after it, such as the developer info
            // layout.
            if (effectlayerRootlayout != null && dimlayout != null)
            {
                FSLogger.Info("show dim screen", "ShowDimScreen");
                dimlayout.RaiseToTop();
                dimlayout.Show();
            }
        }
        private void HideDimScreen()
        {
            FSLogger.Info("");
            // Hides the overlay without a null check; dimlayout is set during construction by
            // CreateDimlayout.
            dimlayout.Hide();
        }
        public void UpdateDeveloperInfo(string info)
        {
            FSLogger.Info("UpdateDeveloperInfo: " + info, "UpdateDeveloperInfo");
            // Makes sure the layout and label exist. The first call builds them, and later calls
            // only replace the text. The label becomes visible only through Show(DeveloperInfo).
            CreateDeveloperInfoLayout();
            devInfoLabel.Text = info;
        }
        public void ShowEmptyBG()
        {
            FSLogger.Info("");
            // Calls Show on the root layout only; no other component is changed.
            Rootlayout.Show();
        }
        private void CreateDeveloperInfoLayout()
        {
            FSLogger.Info("");
            // The null check makes creation happen once. Later calls return without rebuilding, so
            // repeated UpdateDeveloperInfo calls reuse the same label.
            if (devInfoLayout == null)
            {
                devInfoLayout = new Layout(LayoutTypes.Linear)
                {
                    Name = "devInfoLayout",
                    LayoutParam =
                    {
                        Align = Aligns.BottomLeft,
                        ItemGap = 0,
                    }
                };
                devInfoLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
                devInfoLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
                devInfoLayout.MinimumUnitSize = new UnitSize(135, 135);
                devInfoLayout.MaximumUnitSize = new UnitSize(240, 240);
                // The layout goes into the effect root rather than Rootlayout, so it shares a
                // parent with the dim overlay.
                effectlayerRootlayout.Add(devInfoLayout);

                // Single-line label with centred text on a red background at 0.6 alpha, preferred
                // size 80 by 6 units and minimum 44 by 6.
                devInfoLabel = new TextBox("C_TextBoxSingleLine_01")
                {
                    LayoutParam = { HeightResizePolicy = ResizePolicyTypes.FillToParent, WidthResizePolicy = ResizePolicyTypes.FillToParent },
                    PointSize = Constant.T20,
                    OverflowOption = 2,
                    TextWeight = "QuavilorOneUI_400",
                    HorizontalAlign = NUI.HorizontalAlignment.Center,
                    VerticalAlign = NUI.VerticalAlignment.Center,
                    ThemeTextColorChip = "CC_Basic1100",
                    BackgroundColor = new NUI.Color(1f, 0f, 0f, 0.6f),
                    UnitSize = new UnitSize(80, 6),
                    MinimumUnitSize = new UnitSize(44, 6)
                };
                devInfoLayout?.Add(devInfoLabel);
                // The effect root is a separate RootLayout that Show and Hide never update, so it
                // is laid out here after its new children are added.
                effectlayerRootlayout.UpdateLayout();
            }
        }

        private void DisposeDeveloperInfoLayout()
        {
            FSLogger.Info("");
            // Returns at once when the developer info was never created, so calling this before
            // UpdateDeveloperInfo is harmless.
            if (devInfoLayout == null)
            {
                return;
            }

            // The label is detached from its parent before both objects are disposed, and the
            // fields are nulled so a later CreateDeveloperInfoLayout would rebuild them.
            devInfoLayout.Remove(devInfoLabel);
            NUI.Window.Instance.GetDefaultLayer().Remove(devInfoLayout);
            devInfoLabel.Dispose();
            devInfoLabel = null;
            devInfoLayout.Dispose();
            devInfoLayout = null;
        }

        /// <summary>
        /// Launch pillar box and, on projector devices, create bg line
        /// </summary>
        private void CreateBackground()
        {
            FSLogger.Info("CreateBackground", "CreateBackground");
            // The pillar box is launched on every construction, with the second argument true only
            // for OOBE setups. The line layout is built only on projector devices and only if it
            // does not exist yet.
            bool isPillarBoxOn = Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.OOBE? true : false;
            WizardLauncherUtil.LaunchPillarBox(true, isPillarBoxOn);
            if (WizardFeatureUtil.IsProjectorSupported() && bgLineLayout == null)
            {
                FSLogger.Info("create line", "CreateBackground");
                bgLineLayout = new Layout(LayoutTypes.Linear)
                {
                    LayoutParam = { Align = Aligns.BottomRight, ItemGap = 0 }
                };
                bgLineLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
                bgLineLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
                // Unit sizes are set field by field here; the 135 to 240 range matches the layouts
                // built with UnitSize objects.
                bgLineLayout.UnitSizeHeight = 135;
                bgLineLayout.UnitSizeWidth = 240;
                bgLineLayout.MinimumUnitSize.Height = 135;
                bgLineLayout.MinimumUnitSize.Width = 135;
                bgLineLayout.MaximumUnitSize.Height = 240;
                bgLineLayout.MaximumUnitSize.Width = 240;
                // With ?., the line is skipped silently if ContentToplayout is still null, which
                // is why CreateLayout must run first.
                ContentToplayout?.Add(bgLineLayout);

                // The line image comes from the wizard-api resources and fills the line layout
                // with the same size range.
                bgLine = new ImageBox(ResourceUtility.GetResourcePath("wizard-api", "freestyle_oobe_line.svg"))
                {
                    LayoutParam =
                    {
                        HeightResizePolicy = ResizePolicyTypes.Fill,
                        WidthResizePolicy = ResizePolicyTypes.Fill
                    },
                    UnitSizeHeight = 135,
                    UnitSizeWidth = 240,
                    MinimumUnitSize =
                    {
                        Height = 135,
                        Width = 135
                    },
                    MaximumUnitSize =
                    {
                        Height = 240,
                        Width = 240
                    }
                };
                bgLineLayout?.Add(bgLine);
            }
        }

        /// <summary>
        /// Delete bg line & image
        /// </summary>
        private void DisposeBackground()
        {
            FSLogger.Info("");
            // A null bgLineLayout means no line was ever built, which is the case on non-projector
            // devices, so there is nothing to release.
            if (bgLineLayout == null)
            {
                return;
            }
            // Children are detached from their parents before disposal, and both fields are nulled
            // afterwards.
            bgLineLayout.Remove(bgLine);
            ContentToplayout.Remove(bgLineLayout);
            bgLine.Dispose();
            bgLine = null;
            bgLineLayout.Dispose();
            bgLineLayout = null;
        }

        /// <summary>
        /// Create indicator layout & indicator & component setting (component list setting)
        /// </summary>
        private void CreateStepIndicator()
        {
            // Builds the indicator layout in Fulllayout and the indicator inside it. Any
            // NullReferenceException during the build is logged, leaving stepIndicator possibly
            // null; the later methods catch and log that case.
            FSLogger.Info("CreateStepIndicator", "CreateStepIndicator");
            try
            {
                stepIndicatorLayout = new Layout(LayoutTypes.Linear)
                {
                    Name = "WizardIndicatorLayout",
                    LayoutParam = { Align = Aligns.BottomRight, ItemGap = 0 }
                };
                stepIndicatorLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
                stepIndicatorLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
                Fulllayout?.Add(stepIndicatorLayout);

                // Starts with the resource Previous and Next texts and is not focusable. Its 229
                // by 13 unit size has a 119 by 13 minimum.
                stepIndicator = new StepIndicator("C_StepIndicator_01")
                {
                    Name = "WizardIndicator",
                    UnitSizeHeight = 13,
                    UnitSizeWidth = 229,
                    MinimumUnitSize = new UnitSize(119, 13),
                    Focusable = false,
                    PreviousText = TextResource.Resources.COM_SID_PREVIOUS,
                    NextText = TextResource.Resources.COM_SID_NEXT
                };
                // Position 0 is the first step. Because automatic stepping is turned off, the
                // position is driven from UpdateStepNumber.
                stepIndicator.CurrentStep = 0;
                stepIndicator.AutoStepEnabled = false;
                stepIndicatorLayout?.Add(stepIndicator);
                // When the context marks steps invisible, the indicator starts hidden; a later
                // Show(IndicatorAll) or any button case shows it again.
                if (Singleton<WizardContext>.GetInstance().StepVisible == false)
                {
                    stepIndicator.Hide();
                }
                stepIndicator.UpdateLayout();
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"variable is null. {e}");
            }
        }

        /// <summary>
        /// Delete indicator & indicator layout
        /// </summary>
        private void DisposeStepIndicator()
        {
            FSLogger.Info("");
            // Detaches the indicator from its layout and the layout from Fulllayout before
            // disposing both, then nulls the fields.
            stepIndicatorLayout?.Remove(stepIndicator);
            Fulllayout?.Remove(stepIndicatorLayout);
            stepIndicator?.Dispose();
            stepIndicator = null;
            stepIndicatorLayout.Dispose();
            stepIndicatorLayout = null;
        }

        /// <summary>
        /// Divider create
        /// </summary>
        private void CreateDivider()
        {
            // Builds a bottom-right aligned divider layout with 5 units of side padding and 13
            // units of top padding. Its height follows its width, with sizes ranging from 119 by
            // 122 to 229 by 240.
            try
            {
                dividerLayout = new Layout
                {
                    LayoutParam = { Align = Aligns.BottomRight, Padding = { Left = 5, Right = 5, Top = 13 }, ItemGap = 0 }
                };
                dividerLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.SameWithWidth;
                dividerLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
                dividerLayout.UnitSizeHeight = 240;
                dividerLayout.UnitSizeWidth = 229;
                dividerLayout.MinimumUnitSize = new UnitSize(119, 122);
                dividerLayout.MaximumUnitSize = new UnitSize(229, 240);

                // Added after the indicator layout, so the divider layout is the second child of
                // Fulllayout.
                Fulllayout?.Add(dividerLayout);

                // The line is one unit high and 229 wide, with a 119 minimum width. It fills the
                // width and the parent's height, and does not take focus.
                divider = new Divider("DividerH")
                {
                    UnitSizeHeight = 1,
                    UnitSizeWidth = 229,
                    MinimumUnitSize = new UnitSize(119, 1),
                    Focusable = false
                };
                divider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
                divider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;

                dividerLayout?.Add(divider);
                // Only the divider line is hidden here when steps are invisible. Show and Hide
                // work on dividerLayout instead.
                if (Singleton<WizardContext>.GetInstance().StepVisible == false)
                {
                    divider.Hide();
                }
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"divider is null. {e}");
            }
        }

        /// <summary>
        /// Delete divider
        /// </summary>
        private void DisposeDivider()
        {
            FSLogger.Info("");

            // Detaches the divider from its layout and the layout from Fulllayout, disposes both
            // and nulls the fields.
            dividerLayout?.Remove(divider);
            Fulllayout?.Remove(dividerLayout);
            divider.Dispose();
            divider = null;
            dividerLayout.Dispose();
            dividerLayout = null;
        }

        private void SetHighContrast()
        {
            FSLogger.Info("elm_flux_bg supported");

        }

        private void RestoreHighContrast()
        {
            FSLogger.Info("elm_flux_bg supported");
        }
        /// <summary>
        /// Subscribes OnStepIndicatorExecute to the indicator's Execute event. It runs as the
        /// constructor's last step because stepIndicator must already exist; if it is null, the
        /// error is logged and no handler is attached.
        /// </summary>
        private void AddSideIndicatorEvent()
        {
            try
            {
                stepIndicator.Execute += OnStepIndicatorExecute;
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }
        }

        /// <summary>
        /// Detaches the Execute handler. When the indicator is null, the exception is logged
        /// instead of thrown.
        /// </summary>
        private void DeleteSideIndicatorEvent()
        {
            try
            {
                stepIndicator.Execute -= OnStepIndicatorExecute;
            }
            catch (NullReferenceException e)
            {
                FSLogger.Error($"stepindicator is null. {e}");
            }
        }

        private void OnStepIndicatorExecute(object sender, Component.ExecuteEventArgs e)
        {

        }
    }
}
