/*
 * Brings the FLUX component layer up and down for a NUI application on a TV. The public Initialize
 * overloads all lead to one private Initialize. It guards against a second run, picks a scale
 * factor, and configures gestures, broken images, focus, key repeat and the mouse pointer.
 * One-time setup lives in PreInitialize, which runs inline from Initialize or earlier on a worker
 * thread through PreInitializeAsync; Initialize waits for that task before setting up the pointer.
 * CleanUp tears down the runtime pieces, and the auto-fit property adds or removes the callback
 * that re-lays out every application window.
 */
extern alias TVNUI;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Tizen.NUI;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;
using NUIAnalyzer = TVNUI::Tizen.TV.NUI.NUIAnalyzer;
using TtsService = TVNUI::Tizen.TV.NUI.TtsService;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is entry point for FLUX Component and used to initialize or cleanup the FLUX Component.
    /// </summary>
    /// <since_tizen> 8 </since_tizen>
    public static class ComponentEntry
    {
        /// <summary>
        /// Exact screen or window size in pixels that selects the 4K scale factor in
        /// InitializeScaleFactor; a size that differs at all, such as 7680x4320 or 1920x1080, falls
        /// to the 2K factor.
        /// </summary>
        private const int WidthFor4K = 3840;
        private const int HeightFor4K = 2160;
        /// <summary>
        /// Base factors multiplied by the application's own factor: 2 for the 4K size and 1
        /// otherwise, so an app factor of 1.5 gives 3.0 on a 3840x2160 screen and 1.5 on any other
        /// size.
        /// </summary>
        private const float ScaleFactorFor4K = 2f;
        private const float ScaleFactorFor2K = 1f;
        /// <summary>
        /// Base factor chosen by the last InitializeScaleFactor call, kept apart from the app
        /// factor; it holds the 2K value until Initialize runs.
        /// </summary>
        private static float currentScaleFactor = ScaleFactorFor2K;
        /// <summary>
        /// Backing field for VirtualScreenAutoFitEnabled; starting at true does not by itself
        /// register the resize callback, which only the property setter does.
        /// </summary>
        private static bool virtualScreenAutoFitEnabled = true;
        /// <summary>
        /// Set near the start of Initialize so a repeated call returns early, and cleared by
        /// CleanUp so Initialize can run its body again.
        /// </summary>
        private static bool componentEntryInitialized = false;
        /// <summary>
        /// Holds the background PreInitialize task from PreInitializeAsync until Initialize waits
        /// on it and sets it back to null; null means no background run is pending.
        /// </summary>
        private static Task preInitializeTask = null;
        /// <summary>
        /// Raised as the first step of PreInitialize, on whichever thread it runs, and never
        /// cleared in this class; Initialize and PreInitializeAsync both consult it before starting
        /// pre-initialization.
        /// </summary>
        private static bool preInitialized = false;

        /// <summary>
        /// Gets or sets the responsive rule minimum version.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public static string ResponsiveRuleMinimumVersion
        {
            get
            {
                // Formats with the invariant culture so the string uses a dot, for example a
                // version of 2.5 reads back as "2.5" even where the locale writes 2,5.
                return PolicyManager.Instance.Version.ToString(CultureInfo.InvariantCulture);
            }
            set
            {

                // A value that does not parse is ignored and the current policy version is kept.
                // The version is read with a dot separator whatever the device locale.
                if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float versionValue))
                {
                    // For example "1.5" sets 1.5, while "1,5" or null fails to parse, since
                    // NumberStyles.Float allows no group separators, and the version stays as it
                    // was.
                    PolicyManager.Instance.Version = versionValue;
                }
            }
        }


        /// <summary>
        /// Initialize the FLUX Component.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public static void Initialize()
        {
            // Passes the 2K factor of 1 as the app factor and no custom color path; the base
            // factor is still chosen later from the screen and window size.
            Initialize(ScaleFactorFor2K);
        }

        /// <summary>
        /// Initialize the FLUX Component.
        /// </summary>
        /// <param name="appScaleFactor">Scale factor to apply FLUX Component.</param>
        /// <since_tizen> 8 </since_tizen>
        public static void Initialize(float appScaleFactor)
        {
            // No custom color path is passed, so a color path is only used if an earlier
            // PreInitializeAsync call supplied one.
            Initialize(appScaleFactor, null);
        }

        /// <summary>
        /// Initialize the FLUX Component.
        /// </summary>
        /// <param name="customColorPath">Path of custom colortable.</param>
        /// <since_tizen> 8 </since_tizen>
        public static void Initialize(string customColorPath)
        {
            // Keeps the app scale factor at 1; the path only takes effect when pre-initialization
            // has not begun yet, because Initialize otherwise skips PreInitialize.
            Initialize(ScaleFactorFor2K, customColorPath);
        }

        /// <summary>
        /// Pre-initialize the FLUX Component in the background.
        /// </summary>
        /// <param name="customColorPath">Path of custom colortable.</param>
        public static void PreInitializeAsync(string customColorPath = null)
        {
            // A call made after pre-initialization has begun, inline or in the background, only
            // logs an error and starts nothing.
            if (preInitialized)
            {
                FluxLogger.ErrorP("Already PreInitialized");
            }
            else
            {
                // Runs PreInitialize on a thread-pool thread with async set to true, which adds
                // the FluxApplication.Preinitialize step; an exception it throws is kept in the
                // task and rethrown, wrapped in an AggregateException, when Initialize waits on
                // it.
                preInitializeTask = Task.Run(() => PreInitialize(customColorPath, true));
            }
        }

        /// <summary>
        /// Initialize the FLUX Component.
        /// </summary>
        /// <param name="scaleFactor">Scale factor to apply FLUX Component.</param>
        /// <param name="customColorPath">Path of custom colortable.</param>
        /// <since_tizen> 7 </since_tizen>
        private static void Initialize(float scaleFactor, string customColorPath = null)
        {
            // Initial FLUX Component
            FluxLogger.InfoP("ComponentEntry:Initialize:S");

            // A second call logs the start marker and returns at once, so the settings made by the
            // first call stay in force until CleanUp clears this flag.
            if (componentEntryInitialized) return;
            componentEntryInitialized = true;

            // Analysis for printing FLUX version
            NUIAnalyzer.Initialize();

            // Registry for XML parsing of type classes
            NUIApplication.RegisterAssembly(typeof(Layout).GetTypeInfo().Assembly);

            // Pre-initializes inline only when no background task is pending and none has begun;
            // when PreInitializeAsync started one, the steps below run concurrently with it until
            // the Wait further down.
            if (preInitializeTask == null && !preInitialized)
            {
                // Runs on the calling thread with async left false, so
                // FluxApplication.Preinitialize is not called on this path.
                PreInitialize(customColorPath);
            }

            // Chooses the base factor from screen and window size and publishes base times app
            // factor to DisplayMetrics and UIConfig.
            InitializeScaleFactor(scaleFactor);

            // Double-tap timeout and long-press holding time come from fixed Constant values and
            // are applied on each first Initialize after start or CleanUp.
            GestureOptions.Instance.SetDoubleTapTimeout(Constant.DOUBLETAP_TIMEOUT);
            GestureOptions.Instance.SetLongPressMinimumHoldingTime(Constant.MINIMUM_LONGPRESS_HOLDTIME);

            // Stops initialization with an exception when no window is installed; the message
            // carries the managed id of the calling thread.
            if (!Window.IsInstalled())
            {
                throw new Exception(string.Format("Window is not installed or ComponentEntry is called in {0})", Thread.CurrentThread.ManagedThreadId));
            }

            // Set default broken image
            StyleManager.SetBrokenImage(StyleManager.BrokenImageType.Small, ResourceUtility.GetCommonResourcePath("i_img_sw_error/i_img_sw_error_s.9.webp"));
            // Each size class gets its own nine-patch error image, resolved through the common
            // resource path.
            StyleManager.SetBrokenImage(StyleManager.BrokenImageType.Normal, ResourceUtility.GetCommonResourcePath("i_img_sw_error/i_img_sw_error_m.9.webp"));
            StyleManager.SetBrokenImage(StyleManager.BrokenImageType.Large, ResourceUtility.GetCommonResourcePath("i_img_sw_error/i_img_sw_error_l.9.webp"));
            FluxLogger.InfoP("Set default broken image");

            // Installs the shared custom focus algorithm; CleanUp passes null to remove it again.
            FocusManager.Instance.SetCustomAlgorithm(AutoFocusAlgorithm.Instance);

            //initialize RepeatKeyManager
            RepeatKeyManager.Instance.Initialize();

            // Enables touch with virtual screen window.
            Window.Instance.AddAuxiliaryHint("wm.virtualscreen.flux.resize", "enable");

            // Joins the background pre-initialization only here, after the window and input setup,
            // so the pointer and the rest of the application start with templates, presets and
            // color tables registered; clearing the field stops a second wait.
            if (preInitializeTask != null)
            {
                preInitializeTask.Wait();
                preInitializeTask = null;
            }

            // Logs the pointing mode as its integer value; the mouse pointer is created only in
            // SupportPointing mode, the same check CleanUp uses before disposing it.
            FluxLogger.InfoP("[MouseArrow] UIConfig.SupportPointingMode={%d1}(2:SupportPointing,Initialize MouseArrow)", (int)UIConfig.SupportPointingMode);
            if (UIConfig.SupportPointingMode == UIConfig.PointingMode.SupportPointing)
            {
                MouseArrow.Instance.Initialize();
            }

            FluxLogger.InfoP("ComponentEntry:Initialize:E");
        }

        private static void PreInitialize(string customColorPath = null, bool async = false)
        {
            // The flag marks pre-initialization as begun, not finished; Initialize relies on
            // waiting for the task, not on this flag, to know the work is done.
            preInitialized = true;

            FluxLogger.InfoP("Preinitialize:S");

            // Only the background path calls FluxApplication.Preinitialize; the inline path from
            // Initialize leaves it out.
            if (async)
            {
                FluxLogger.InfoP("FluxApplication-Preinitialize:S");
                FluxApplication.Preinitialize();
            }

            // Feature flags are set up here, and CleanUp later reads
            // FeatureManager.IsSupportScreenReader from them.
            FeatureManager.Initialize();

            ResourceUtility.IsFlux = true;
            // High contrast is sampled once during pre-initialization; this class does not read
            // the accessibility setting again.
            ResourceUtility.IsHighContrast = AccessibilityManager.Instance.HighContrast;

            // A null path skips custom colors. Each file is looked for directly under the folder
            // and loaded only if present, so a folder holding just one of them works; for a folder
            // "res" the first name checked is "res/principle_colortable.json", and the principle
            // table is applied before the app custom table.
            if (customColorPath != null)
            {
                if (File.Exists(customColorPath + "/principle_colortable.json"))
                {
                    ColorChipTable.Instance.UpdateColorChipTable(customColorPath + "/principle_colortable.json");
                }

                if (File.Exists(customColorPath + "/app_custom_colortable.json"))
                {
                    ColorChipTable.Instance.UpdateColorChipTable(customColorPath + "/app_custom_colortable.json");
                }
            }

            // Register template and preset for component.
            RegisterTemplate();
            // Templates are registered first, then component presets, then color presets; each
            // call maps a name to a type or an instance.
            RegisterPreset();
            RegisterColorPreset();

            // Goes through the property setter, which registers the virtual screen resize
            // callback; assigning the field directly would leave windows unadjusted when the
            // virtual screen changes.
            VirtualScreenAutoFitEnabled = true;

            FluxLogger.InfoP("Preinitialize:E");
        }

        /// <summary>
        /// Cleanup the FLUX Component.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public static void CleanUp()
        {
            FluxLogger.ErrorP("CleanUp");

            // Only this flag is reset; preInitialized keeps its value, so a later Initialize runs
            // its body again but does not call PreInitialize a second time.
            componentEntryInitialized = false;

            //cleanup RepeatKeyManager
            RepeatKeyManager.Instance.CleanUp();

            //reset IsFlux in ResourceUtility
            ResourceUtility.IsFlux = false;

            // The text-to-speech service is terminated only on devices without screen reader
            // support.
            if (!FeatureManager.IsSupportScreenReader)
            {
                TtsService.Instance.Terminate();
            }

            //reset custom focus algorithm
            FocusManager.Instance.SetCustomAlgorithm(null);

            //Dispose GestureDetecor instance
            GestureDetector.Instance.Dispose();

            // unregister vobj resize/move callback
            VirtualScreenLinker.Instance().RemoveVirtualScreenFluxResizeCallback(new FluxResizeCB(VirtualScreenWindowChanged));

            //Dispose MouseArrow
            if (UIConfig.SupportPointingMode == UIConfig.PointingMode.SupportPointing)
            {
                // Disposed under the same pointing-mode check Initialize uses to create it.
                MouseArrow.Instance.Dispose();
            }
        }

        /// <summary>
        /// Setting true registers VirtualScreenWindowChanged with the virtual screen linker and
        /// false removes it; each assignment makes that call even when the value is unchanged.
        /// </summary>
        public static bool VirtualScreenAutoFitEnabled
        {
            get => virtualScreenAutoFitEnabled;
            set
            {
                virtualScreenAutoFitEnabled = value;
                // Logged as 1 or 0 because the format placeholder takes an integer.
                FluxLogger.InfoP("virtualScreenAutoFitEnabled:[%d1]", virtualScreenAutoFitEnabled ? 1 : 0);

                if (virtualScreenAutoFitEnabled)
                {
                    VirtualScreenLinker.Instance().SetVirtualScreenFluxResizeCallback(new FluxResizeCB(VirtualScreenWindowChanged));
                }
                else
                {
                    VirtualScreenLinker.Instance().RemoveVirtualScreenFluxResizeCallback(new FluxResizeCB(VirtualScreenWindowChanged));
                }
            }
        }

        /// <summary>
        /// Called by the virtual screen linker with the new virtual screen size and whether to
        /// follow its ratio; recomputes geometry for every window of the application, not only the
        /// main one.
        /// </summary>
        private static void VirtualScreenWindowChanged(int width, int height, bool followRatio)
        {
            // The window list is fetched on each callback, so windows created after Initialize are
            // included.
            var windows = Tizen.NUI.Application.GetWindowList();

            foreach (var window in windows)
            {
                var ret = WindowGeometryManager.VirtualScreen.Instance.CalculateWindowGeometry(window, width, height, followRatio);
                // A window whose geometry cannot be calculated is logged and skipped; the
                // remaining windows are still processed and nothing is retried.
                if (!ret)
                {
                    FluxLogger.ErrorP("Failed to calculate virtual screen window geometry");
                    continue;
                }
            }
        }

        private static void InitializeScaleFactor(float appScaleFactor)
        {
            // The platform screen size is compared together with the window size, so either one
            // being exactly 3840x2160 selects 4K.
            Interop.WindowUtil.GetScreenSize(out int width, out int height);

            Size2D windowSize = Window.Instance.Size;
            // Example: a 3840x2160 panel with a 1920x1080 window still gives factor 2. If the
            // window size is null, both lifted comparisons are false and only the screen size
            // decides.
            if ((width == WidthFor4K && height == HeightFor4K) ||
                (windowSize?.Width == WidthFor4K && windowSize?.Height == HeightFor4K))
            {
                currentScaleFactor = ScaleFactorFor4K;
                // IsHighDimension is true exactly when the 4K factor is chosen and false
                // otherwise.
                ResourceUtility.IsHighDimension = true;
            }
            else
            {
                currentScaleFactor = ScaleFactorFor2K;
                ResourceUtility.IsHighDimension = false;
            }

            // DisplayMetrics and UIConfig both get the product of base and app factor, for example
            // 2 × 1.5 = 3 on 4K; only the base part stays in currentScaleFactor.
            DisplayMetrics.Instance.ScaleFactor = currentScaleFactor * appScaleFactor;
            UIConfig.ScaleFactor = currentScaleFactor * appScaleFactor;

            // Logs the screen size along with the base and app factors.
            FluxLogger.InfoP("width: [%d1], height: [%d2], currentScaleFactor: [%f1], appScaleFactor: [%f2]", width, height, 9999999L, 9999999L, 9999999L, null, null, null, null, null, currentScaleFactor, appScaleFactor);
        }

        /// <summary>
        /// Maps each component, item and popup preset name to the type registered for it.
        /// </summary>
        private static void RegisterPreset()
        {
            // Register presets
            PresetManager.RegisterPreset("I_UIPlate", typeof(UIPlateRect));
            PresetManager.RegisterPreset("I_UIPlateRoundRect", typeof(UIPlateRoundRect));
            PresetManager.RegisterPreset("I_UIPlateRound", typeof(UIPlateRound));
            PresetManager.RegisterPreset("C_ButtonBasicText_01", typeof(CButtonBasicText01));
            PresetManager.RegisterPreset("C_ButtonBasicText_02", typeof(CButtonBasicText02));
            PresetManager.RegisterPreset("C_ButtonBasicIcon_01", typeof(CButtonBasicIcon01));
            PresetManager.RegisterPreset("C_ButtonDropdown_01", typeof(CButtonDropdown01));
            // The two toggle button names reuse the basic button types: C_ButtonToggleText_01 maps
            // to CButtonBasicText01 and C_ButtonToggleIcon_01 to CButtonBasicIcon01.
            PresetManager.RegisterPreset("C_ButtonToggleText_01", typeof(CButtonBasicText01));
            PresetManager.RegisterPreset("C_ButtonToggleIcon_01", typeof(CButtonBasicIcon01));
            PresetManager.RegisterPreset("C_TextBoxSingleLine_01", typeof(CTextBoxSingleLine01));
            PresetManager.RegisterPreset("C_TextBoxMultiLine_01", typeof(CTextBoxMultiLine01));
            PresetManager.RegisterPreset("C_TextArea_01", typeof(CTextArea01));
            PresetManager.RegisterPreset("C_TextArea_02", typeof(CTextArea02));
            PresetManager.RegisterPreset("C_ImageTileBasic_01", typeof(CImageTileBasic01));
            PresetManager.RegisterPreset("C_ImageTileBasic_02", typeof(CImageTileBasic02));
            PresetManager.RegisterPreset("C_ImageTileBasic_03", typeof(CImageTileBasic03));
            PresetManager.RegisterPreset("C_ImageTileOverlay_01", typeof(CImageTileOverlay01));
            PresetManager.RegisterPreset("C_ImageTileOverlay_02", typeof(CImageTileOverlay02));
            PresetManager.RegisterPreset("C_ImageTileOverlay_03", typeof(CImageTileOverlay03));
            PresetManager.RegisterPreset("C_ImageTileBottom_01", typeof(CImageTileBottom01));
            PresetManager.RegisterPreset("C_ImageTileBottom_02", typeof(CImageTileBottom02));
            PresetManager.RegisterPreset("C_ImageTileBottom_03", typeof(CImageTileBottom03));
            PresetManager.RegisterPreset("C_ImageTileBottom_04", typeof(CImageTileBottom04));
            PresetManager.RegisterPreset("C_ImageTileBottom_05", typeof(CImageTileBottom05));
            PresetManager.RegisterPreset("C_ImageTileBottom_06", typeof(CImageTileBottom06));
            PresetManager.RegisterPreset("C_InputFieldW_01", typeof(CInputFieldWide));
            PresetManager.RegisterPreset("C_InputFieldS_01", typeof(CInputFieldStack));
            PresetManager.RegisterPreset("C_InputFieldM_01", typeof(CInputFieldMultiLine));
            PresetManager.RegisterPreset("C_PIN1Line_01", typeof(CPin1Line));
            PresetManager.RegisterPreset("C_PIN2Line_01", typeof(CPin2Line));
            PresetManager.RegisterPreset("C_InfoTray_01", typeof(CInfoTray01));
            PresetManager.RegisterPreset("C_TextTileSingleLine_01", typeof(CTextTileSingleLine01));
            PresetManager.RegisterPreset("C_TextTileSingleLine_02", typeof(CTextTileSingleLine02));
            PresetManager.RegisterPreset("C_TextTileSingleLine_03", typeof(CTextTileSingleLine03));
            PresetManager.RegisterPreset("C_TextTileSingleLine_04", typeof(CTextTileSingleLine04));
            PresetManager.RegisterPreset("C_TextTileDoubleLine_01", typeof(CTextTileDoubleLine01));
            PresetManager.RegisterPreset("C_TextTileDoubleLine_02", typeof(CTextTileDoubleLine02));
            PresetManager.RegisterPreset("C_TextTileDoubleLine_03", typeof(CTextTileDoubleLine03));
            PresetManager.RegisterPreset("C_TextTileTripleLine_01", typeof(CTextTileTripleLine01));
            PresetManager.RegisterPreset("C_TextTileTripleLine_02", typeof(CTextTileTripleLine02));
            PresetManager.RegisterPreset("C_TooltipSingleLine_01", typeof(CTooltipSingleLine01));
            PresetManager.RegisterPreset("C_TooltipSingleLine_02", typeof(CTooltipSingleLine02));
            PresetManager.RegisterPreset("C_TooltipMultiLine_01", typeof(CTooltipMultiLine01));
            PresetManager.RegisterPreset("C_TooltipMultiLine_02", typeof(CTooltipMultiLine02));
            PresetManager.RegisterPreset("C_ScrollBarH_01", typeof(CScrollBarH01));
            PresetManager.RegisterPreset("C_ScrollBarTouchH_01", typeof(CScrollBarTouchH01));
            PresetManager.RegisterPreset("C_ScrollBarV_01", typeof(CScrollBarV01));
            PresetManager.RegisterPreset("C_ScrollBarTouchV_01", typeof(CScrollBarTouchV01));
            PresetManager.RegisterPreset("C_CheckBox_01", typeof(CCheckBox01));
            PresetManager.RegisterPreset("C_RadioButton_01", typeof(CRadioButton01));
            PresetManager.RegisterPreset("C_Switch_01", typeof(CSwitch01));
            PresetManager.RegisterPreset("C_StepIndicator_01", typeof(CStepIndicator01));
            PresetManager.RegisterPreset("C_Header_01", typeof(CHeader01));
            PresetManager.RegisterPreset("C_Header_02", typeof(CHeader02));
            PresetManager.RegisterPreset("C_Header_03", typeof(CHeader03));
            PresetManager.RegisterPreset("C_BasicSliderH_01", typeof(CBasicSliderH01));
            PresetManager.RegisterPreset("C_BasicSliderV_01", typeof(CBasicSliderV01));
            PresetManager.RegisterPreset("C_PlaybackSlider_01", typeof(CPlaybackSlider01));
            PresetManager.RegisterPreset("C_StepIndicator_02", typeof(CStepIndicator02));
            // The component-area step indicator is a separate type under its own name, next to
            // C_StepIndicator_01 and C_StepIndicator_02.
            PresetManager.RegisterPreset("C_StepIndicator_01_ComponentArea", typeof(CStepIndicator01ComponentArea));
            PresetManager.RegisterPreset("C_Pagination_01", typeof(CPagination01));
            PresetManager.RegisterPreset("C_SpinControlH_01", typeof(CSpinControlH01));
            PresetManager.RegisterPreset("C_SpinControlV_01", typeof(CSpinControlV01));
            PresetManager.RegisterPreset("P_DatePicker_01", typeof(PDatePicker01));
            PresetManager.RegisterPreset("P_TimePicker_01", typeof(PTimePicker01));
            PresetManager.RegisterPreset("P_BasicPicker_01", typeof(PBasicPicker01));
            PresetManager.RegisterPreset("P_ListH_01", typeof(PListH01));
            PresetManager.RegisterPreset("P_ListH_02", typeof(PListH02));
            PresetManager.RegisterPreset("P_ListH_03", typeof(PListH03));
            PresetManager.RegisterPreset("P_ListH_04", typeof(PListH04));
            PresetManager.RegisterPreset("P_ListV_01", typeof(PListV01));
            PresetManager.RegisterPreset("P_GridH_01", typeof(PGridH01));
            PresetManager.RegisterPreset("P_GridV_01", typeof(PGridV01));
            PresetManager.RegisterPreset("P_ListOption_01", typeof(PListOption01));
            PresetManager.RegisterPreset("P_ListOption_02", typeof(PListOption02));
            PresetManager.RegisterPreset("C_ScrollViewH_01", typeof(CScrollViewH01));
            PresetManager.RegisterPreset("C_ScrollViewV_01", typeof(CScrollViewV01));
            PresetManager.RegisterPreset("C_ScrollViewV_02", typeof(CScrollViewV02));
            PresetManager.RegisterPreset("C_Loading_01", typeof(CLoading01));
            PresetManager.RegisterPreset("C_ProgressBarWide_01", typeof(CProgressBarWide01));
            PresetManager.RegisterPreset("C_ProgressBarWide_02", typeof(CProgressBarWide02));
            PresetManager.RegisterPreset("C_ProgressBarStack_01", typeof(CProgressBarStack01));
            PresetManager.RegisterPreset("C_ProgressCircle_01", typeof(CProgressCircle01));
            PresetManager.RegisterPreset("P_PopupToast_01", typeof(PPopupToast01));
            PresetManager.RegisterPreset("P_PopupToast_02", typeof(PPopupToast02));
            PresetManager.RegisterPreset("P_PopupToast_03", typeof(PPopupToast03));
            PresetManager.RegisterPreset("P_PopupBasicBottom_01", typeof(PPopupBasicBottom01));
            PresetManager.RegisterPreset("P_PopupBasicBottom_02", typeof(PPopupBasicBottom02));
            PresetManager.RegisterPreset("P_PopupLargeBottom_01", typeof(PPopupLargeBottom01));
            PresetManager.RegisterPreset("P_PopupLargeBottom_02", typeof(PPopupLargeBottom02));
            PresetManager.RegisterPreset("P_PopupBasicRight_01", typeof(PPopupBasicRight01));
            PresetManager.RegisterPreset("P_PopupLargeRight_01", typeof(PPopupLargeRight01));
            PresetManager.RegisterPreset("P_TabH_01", typeof(PTabH01));
            PresetManager.RegisterPreset("P_TabV_01", typeof(PTabV01));
            PresetManager.RegisterPreset("P_TabH_02", typeof(PTabH02));
            PresetManager.RegisterPreset("P_TabH_03", typeof(PTabH03));
            // P_Banner_01 maps to PBanner, while P_BannerBase registers the base banner type under
            // its own name.
            PresetManager.RegisterPreset("P_Banner_01", typeof(PBanner));
            PresetManager.RegisterPreset("P_BannerBase", typeof(PBannerBase));
            PresetManager.RegisterPreset("P_ButtonBanner_01", typeof(PButtonBanner01));
            PresetManager.RegisterPreset("P_FullBanner_01", typeof(PFullBanner01));
            PresetManager.RegisterPreset("P_GalleryBanner_01", typeof(PGalleryBanner01));
            // Bar parts come in vertical, horizontal and touch variants, each part registered
            // under its own name.
            PresetManager.RegisterPreset("I_BarV_BG", typeof(BarVBackground));
            PresetManager.RegisterPreset("I_BarV_Current", typeof(BarVCurrent));
            PresetManager.RegisterPreset("I_BarV_Progress", typeof(BarVProgress));
            PresetManager.RegisterPreset("I_BarV_Preloading", typeof(BarVPreloading));
            PresetManager.RegisterPreset("I_BarV_Recording", typeof(BarVRecording));
            PresetManager.RegisterPreset("I_BarV_Scroll", typeof(BarVScroll));
            PresetManager.RegisterPreset("I_BarH_BG", typeof(BarHBackground));
            PresetManager.RegisterPreset("I_BarH_Current", typeof(BarHCurrent));
            PresetManager.RegisterPreset("I_BarH_Progress", typeof(BarHProgress));
            PresetManager.RegisterPreset("I_BarH_Preloading", typeof(BarHPreloading));
            PresetManager.RegisterPreset("I_BarH_Recording", typeof(BarHRecording));
            PresetManager.RegisterPreset("I_BarH_Scroll", typeof(BarHScroll));
            PresetManager.RegisterPreset("I_BarVTouch_BG", typeof(BarVTouchBackground));
            PresetManager.RegisterPreset("I_BarVTouch_Scroll", typeof(BarVTouchScroll));
            PresetManager.RegisterPreset("I_BarHTouch_BG", typeof(BarHTouchBackground));
            PresetManager.RegisterPreset("I_BarHTouch_Scroll", typeof(BarHTouchScroll));
            PresetManager.RegisterPreset("C_VirtualScreenComponent_01", typeof(VirtualScreenComponentPreset));
            PresetManager.RegisterPreset("C_Media_01", typeof(CMedia01));
            PresetManager.RegisterPreset("C_OpenView_01", typeof(COpenView01));
            PresetManager.RegisterPreset("C_OpenView_02", typeof(COpenView02));
            PresetManager.RegisterPreset("P_WindowFooter_01", typeof(PWindowFooterPreset));
            PresetManager.RegisterPreset("P_WindowHeader_01", typeof(PWindowHeaderPreset));
            // Arrow icons in four sizes and arrow buttons in four directions, each with its own
            // name.
            PresetManager.RegisterPreset("I_Icon_Arrow_XS", typeof(IIconArrowXS));
            PresetManager.RegisterPreset("I_Icon_Arrow_S", typeof(IIconArrowS));
            PresetManager.RegisterPreset("I_Icon_Arrow_M", typeof(IIconArrowM));
            PresetManager.RegisterPreset("I_Icon_Arrow_L", typeof(IIconArrowL));
            PresetManager.RegisterPreset("I_ButtonArrow_Right", typeof(IButtonArrowRight));
            PresetManager.RegisterPreset("I_ButtonArrow_Down", typeof(IButtonArrowDown));
            PresetManager.RegisterPreset("I_ButtonArrow_Left", typeof(IButtonArrowLeft));
            PresetManager.RegisterPreset("I_ButtonArrow_Up", typeof(IButtonArrowUp));
        }

        /// <summary>
        /// Unlike RegisterPreset, each color preset is passed as an instance, so one object per
        /// name is created here during pre-initialization.
        /// </summary>
        private static void RegisterColorPreset()
        {
            // Register color presets
            ColorPresetManager.RegisterColorPreset("CP_Info1100", new CPInfo1100());
            ColorPresetManager.RegisterColorPreset("CP_Info190", new CPInfo190());
            ColorPresetManager.RegisterColorPreset("CP_Info180", new CPInfo180());
            ColorPresetManager.RegisterColorPreset("CP_Info170", new CPInfo170());
            ColorPresetManager.RegisterColorPreset("CP_Info160", new CPInfo160());
            ColorPresetManager.RegisterColorPreset("CP_Info150", new CPInfo150());
            ColorPresetManager.RegisterColorPreset("CP_Info2100", new CPInfo2100());
            ColorPresetManager.RegisterColorPreset("CP_Info1100A", new CPInfo1100A());
            ColorPresetManager.RegisterColorPreset("CP_Info180A", new CPInfo180A());
            ColorPresetManager.RegisterColorPreset("CP_Info3100", new CPInfo3100());
            ColorPresetManager.RegisterColorPreset("CP_Plane220", new CPPlane220());
            ColorPresetManager.RegisterColorPreset("CP_Plane200", new CPPlane200());
            ColorPresetManager.RegisterColorPreset("CP_Plane230", new CPPlane230());
            ColorPresetManager.RegisterColorPreset("CP_Plane200A", new CPPlane200A());
            ColorPresetManager.RegisterColorPreset("CP_Plane110", new CPPlane110());
            ColorPresetManager.RegisterColorPreset("CP_PlaneInputfield", new CPPlaneInputfield());
            ColorPresetManager.RegisterColorPreset("CP_PlaneDropdown", new CPPlaneDropdown());
            ColorPresetManager.RegisterColorPreset("CP_Point1100", new CPPoint1100());
            ColorPresetManager.RegisterColorPreset("CP_Point3100", new CPPoint3100());
            ColorPresetManager.RegisterColorPreset("CP_Point5100", new CPPoint5100());
            ColorPresetManager.RegisterColorPreset("CP_Point6100", new CPPoint6100());
            ColorPresetManager.RegisterColorPreset("CP_Line120", new CPLine120());
            ColorPresetManager.RegisterColorPreset("CP_Line105", new CPLine105());
            ColorPresetManager.RegisterColorPreset("CP_Stroke210", new CPStroke210());
            // Names with the Internal prefix are registered the same way as the other color
            // presets.
            ColorPresetManager.RegisterColorPreset("CP_Internal_ImageTileCommonBG", new CPImageTileCommonBG());
            ColorPresetManager.RegisterColorPreset("CP_Internal_ImageTileTransparentBG", new CPImageTileTransparentBG());
            ColorPresetManager.RegisterColorPreset("CP_Internal_TransparentPressedBG", new CPTransparentPressedBG());
            ColorPresetManager.RegisterColorPreset("CP_Internal_UIPlateStroke", new CPUIPlateStroke());
            ColorPresetManager.RegisterColorPreset("CP_Line110", new CPLine110());
        }

        /// <summary>
        /// Templates are registered by type through TemplateManager, like component presets, and
        /// this method runs before RegisterPreset in PreInitialize.
        /// </summary>
        private static void RegisterTemplate()
        {
            // Register templates
            TemplateManager.RegisterPreset("BigImage1", typeof(BigImage1Preset));
            TemplateManager.RegisterPreset("BigImage2", typeof(BigImage2Preset));
            TemplateManager.RegisterPreset("Details1", typeof(Details1Preset));
            TemplateManager.RegisterPreset("Details2", typeof(Details2Preset));
            TemplateManager.RegisterPreset("StackUp1", typeof(StackUp1Preset));
            TemplateManager.RegisterPreset("StackUp2", typeof(StackUp2Preset));
            TemplateManager.RegisterPreset("StackUp3", typeof(StackUp3Preset));
            TemplateManager.RegisterPreset("Studio", typeof(StudioPreset));
            TemplateManager.RegisterPreset("Terrace", typeof(TerracePreset));
            TemplateManager.RegisterPreset("TType1", typeof(TType1Preset));
            TemplateManager.RegisterPreset("TType2", typeof(TType2Preset));
            TemplateManager.RegisterPreset("VTab", typeof(VTabPreset));
            TemplateManager.RegisterPreset("Window", typeof(WindowPreset));
        }
    }
}
