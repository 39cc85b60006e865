/*
 * Prepares a TV UI component library when its host calls Initialize. It registers the assembly
 * that holds the components, maps many style names to style objects or style types, and registers
 * named text colour presets. It then starts the analyzer, applies the keyboard repeat timing and
 * starts the repeat key manager. The repeat timing comes from two system settings keys. One static
 * callback is registered on both keys, so it reapplies the timing whenever either key changes. It
 * is also called once directly, so the current values take effect at start. CleanUp undoes the
 * repeat key work and releases the text-to-speech service, and it relies on Initialize having
 * stored the callback first.
 */
using System;
using System.Reflection;
using Tizen.NUI;
using Tizen.System;
using Tizen.Uix.VoiceControlWidget;
using Tizen.TV.System;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Lifecycle entry for the component set, with Initialize and CleanUp as a matched pair. Styles
    /// and colour presets registered in Initialize are not unregistered by CleanUp.
    /// </summary>
    internal class ComponentEntry : IComponent
    {
        /// <summary>
        /// Set from TtsService.GetInstance in Initialize and set back to null in CleanUp after the
        /// service's static CleanUp runs.
        /// </summary>
        private TtsService ttsService;
        /// <summary>
        /// Static because the settings callback and its register and unregister helpers are static.
        /// Keeping the delegate in a field keeps it reachable for as long as it is registered. It
        /// also lets UnSetKeyRepeatInterval hand the same instance to IgnoreKeyChanged, which is
        /// needed to remove that exact registration.
        /// </summary>
        private static Vconf.VconfCallBack slowKeyRepeatCallback;

        /// <summary>
        /// Runs four steps in order: obtain the TTS service, register the assembly, register the
        /// named styles and colour presets, then start the analyzer, the repeat timing and the
        /// repeat key manager.
        /// </summary>
        public void Initialize()
        {
            ttsService = TtsService.GetInstance();

            // Registers the assembly that defines Button before any style name is registered
            // below.
            NUIApplication.RegisterAssembly(Assembly.GetAssembly(typeof(Button)));
            // Each name is bound to a style in one of two forms. The first is a shared singleton
            // instance, so several names resolve to the same object; for example, the three button
            // names here all get ButtonStyle.Instance. Further down, the item and slider names are
            // bound instead to a style Type passed with typeof.
            StyleSet.RegisterStyle("C_ButtonBasic_WhiteText", ButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonBasic_WhiteIcon", ButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonBasic_WhiteText_Expand", ButtonStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_WhiteXsmall", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_WhiteSmall", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_WhiteMedium", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_WhiteLarge", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_BlackXsmall", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_BlackSmall", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_BlackMedium", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_Loading_BlackLarge", LoadingStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_White", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_WhiteBuffering", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_WhiteRecording", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_WhiteTimeShift", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_Black", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_BlackBuffering", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_BlackRecording", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressBar_BlackTimeShift", ProgressBarStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressCircle_WhiteSmall", ProgressCircleStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressCircle_WhiteMedium", ProgressCircleStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressCircle_WhiteLarge", ProgressCircleStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressCircle_BlackSmall", ProgressCircleStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressCircle_BlackMedium", ProgressCircleStyle.Instance);
            StyleSet.RegisterStyle("C_ProgressCircle_BlackLarge", ProgressCircleStyle.Instance);
            StyleSet.RegisterStyle("C_Pagination_WhiteSmall", PaginationStyle.Instance);
            StyleSet.RegisterStyle("C_Pagination_WhiteMedium", PaginationStyle.Instance);
            StyleSet.RegisterStyle("C_ScrollBar_WhiteH", ScrollBarStyle.Instance);
            StyleSet.RegisterStyle("C_ScrollBar_WhiteV", ScrollBarStyle.Instance);
            StyleSet.RegisterStyle("C_ScrollBar_BlackH", ScrollBarStyle.Instance);
            StyleSet.RegisterStyle("C_ScrollBar_BlackV", ScrollBarStyle.Instance);
            StyleSet.RegisterStyle("C_LinearView_Default", LinearStyle.Instance);
            StyleSet.RegisterStyle("C_PopupToast_White", ToastPopupStyle.Instance);
            StyleSet.RegisterStyle("C_Tooltip_White", TooltipStyle.Instance);
            StyleSet.RegisterStyle("C_Tooltip_WhiteIcon", TooltipStyle.Instance);
            StyleSet.RegisterStyle("C_Tooltip_WhiteMultiLine", TooltipStyle.Instance);
            StyleSet.RegisterStyle("C_Tooltip_WhiteMultiLineIcon", TooltipStyle.Instance);
            StyleSet.RegisterStyle("C_ListBasic_White", ListViewStyle.Instance);
            StyleSet.RegisterStyle("C_ListOption_White", OptionListStyle.Instance);
            StyleSet.RegisterStyle("C_Grid", GridViewStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonDropdown_WhiteDown", DropdownButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonDropdown_WhiteUp", DropdownButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonDropdown_WhiteIconDown", DropdownButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonDropdown_WhiteIconUp", DropdownButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonDropdown_WhiteDown_Expand", DropdownButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonDropdown_WhiteUp_Expand", DropdownButtonStyle.Instance);
            StyleSet.RegisterStyle("C_ButtonDropdown_WhiteIcon", DropdownButtonStyle.Instance);
            // From here the image item, text item and slider names are registered with a Type
            // rather than an existing instance, each name getting its own class.
            StyleSet.RegisterStyle("C_ImageItem_WhiteSingleline01", typeof(CImageItemWhiteSingleline01));
            StyleSet.RegisterStyle("C_ImageItem_WhiteSingleline02", typeof(CImageItemWhiteSingleline02));
            StyleSet.RegisterStyle("C_ImageItem_WhiteMultiline01", typeof(CImageItemWhiteMultiline01));
            StyleSet.RegisterStyle("C_ImageItem_WhiteMultiline02", typeof(CImageItemWhiteMultiline02));
            StyleSet.RegisterStyle("C_ImageItem_WhiteMultiline03", typeof(CImageItemWhiteMultiline03));
            StyleSet.RegisterStyle("C_ImageItem_WhiteMultiline04", typeof(CImageItemWhiteMultiline04));
            StyleSet.RegisterStyle("C_ImageItem_WhiteMultiline05", typeof(CImageItemWhiteMultiline05));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline01", typeof(CTextItemWhiteSingleline01));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline01_Expand", typeof(CTextItemWhiteSingleline01Expand));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline02", typeof(CTextItemWhiteSingleline02));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline02_Expand", typeof(CTextItemWhiteSingleline02Expand));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline03", typeof(CTextItemWhiteSingleline03));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline04", typeof(CTextItemWhiteSingleline04));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline04_Expand", typeof(CTextItemWhiteSingleline04));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline05", typeof(CTextItemWhiteSingleline05));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline06", typeof(CTextItemWhiteSingleline06));
            StyleSet.RegisterStyle("C_TextItem_WhiteSingleline07", (Style)null);
            StyleSet.RegisterStyle("C_TextItem_WhiteMultiline01", typeof(CTextItemWhiteMultiline01));
            StyleSet.RegisterStyle("C_TextItem_WhiteMultiline01_Expand", typeof(CTextItemWhiteMultiline01Expand));
            StyleSet.RegisterStyle("C_TextItem_WhiteMultiline02", typeof(CTextItemWhiteMultiline02));
            StyleSet.RegisterStyle("C_TextItem_WhiteMultiline03", typeof(CTextItemWhiteMultiline03));
            StyleSet.RegisterStyle("C_ButtonToggle_White", ToggleButtonStyle.Instance);
            StyleSet.RegisterStyle("C_Slider_WhiteH", typeof(CSliderWhiteH));
            StyleSet.RegisterStyle("C_SliderPlayback_White", typeof(CSliderPlaybackWhite));
            StyleSet.RegisterStyle("C_Slider_WhiteFull", typeof(CSliderWhiteFull));
            StyleSet.RegisterStyle("C_Slider_WhiteV", typeof(CSliderWhiteV));
            StyleSet.RegisterStyle("C_Slider_WhiteH_Expand", typeof(CSliderWhiteHExpand));
            StyleSet.RegisterStyle("C_StepIndicator_White", StepIndicatorStyle.Instance);
            StyleSet.RegisterStyle("C_PopupBasic_WhiteBottom", PopupStyle.Instance);
            StyleSet.RegisterStyle("C_PopupBasic_WhiteRight", PopupStyle.Instance);
            StyleSet.RegisterStyle("C_PopupBasic_WhiteBottomLarge", PopupStyle.Instance);
            StyleSet.RegisterStyle("C_PopupBasic_WhiteRightLarge", PopupStyle.Instance);
            StyleSet.RegisterStyle("C_Dropdown_WhiteDown", DropdownStyle.Instance);
            StyleSet.RegisterStyle("C_Dropdown_WhiteUp", DropdownStyle.Instance);
            StyleSet.RegisterStyle("C_Dropdown_WhiteDown_Expand", DropdownStyle.Instance);
            StyleSet.RegisterStyle("C_Dropdown_WhiteUp_Expand", DropdownStyle.Instance);
            StyleSet.RegisterStyle("C_Dropdown_WhiteIcon", DropdownStyle.Instance);
            StyleSet.RegisterStyle("C_SpinControl_White", SpinControlStyle.Instance);
            StyleSet.RegisterStyle("C_Switch_Whiteh", SwitchStyle.Instance);
            StyleSet.RegisterStyle("C_InputField_White", InputFieldStyle.Instance);
            StyleSet.RegisterStyle("C_InputField_WhiteMultiline", InputFieldStyle.Instance);
            StyleSet.RegisterStyle("C_Tab_White", TabStyle.Instance);
            StyleSet.RegisterStyle("C_Tab_Black", TabStyle.Instance);
            StyleSet.RegisterStyle("C_Checkbox_White", CheckBoxStyle.Instance);
            StyleSet.RegisterStyle("C_Checkbox_WhiteText", CheckBoxStyle.Instance);
            StyleSet.RegisterStyle("C_Checkbox_WhiteTextMultiline", CheckBoxStyle.Instance);
            StyleSet.RegisterStyle("C_RadioButton_White", RadioButtonStyle.Instance);
            StyleSet.RegisterStyle("C_RadioButton_WhiteText", RadioButtonStyle.Instance);
            StyleSet.RegisterStyle("C_DatePicker_White", PickerStyle.Instance);
            StyleSet.RegisterStyle("C_TimePicker_White", PickerStyle.Instance);
            StyleSet.RegisterStyle("C_DateTimeInfo", DateTimeInfoStyle.Instance);
            StyleSet.RegisterStyle("C_PINFIELD1Line_White", PinFieldStyle.Instance);
            StyleSet.RegisterStyle("C_PINFIELD2Line_White", PinFieldStyle.Instance);
            StyleSet.RegisterStyle("C_PIN1Line_White", PinPopupStyle.Instance);
            StyleSet.RegisterStyle("C_PIN2Line_White", PinPopupStyle.Instance);
            StyleSet.RegisterStyle("C_FlexPIN1Line_White", FlexPinPopupStyle.Instance);
            StyleSet.RegisterStyle("C_FlexPIN2Line_White", FlexPinPopupStyle.Instance);
            StyleSet.RegisterStyle("C_FlexPopupBasic_WhiteRight", FlexPopupStyle.Instance);
            StyleSet.RegisterStyle("C_FlexPopupBasic_WhiteBottom", FlexPopupStyle.Instance);
            StyleSet.RegisterStyle("C_FlexPopupBasic_WhiteBottomLarge", FlexPopupStyle.Instance);
            StyleSet.RegisterStyle("C_FlexPopupBasic_WhiteRightLarge", FlexPopupStyle.Instance);
            StyleSet.RegisterStyle("C_Banner", BannerStyle.Instance);

            // Unlike most of the styles above, each colour preset name receives its own newly
            // created object rather than a shared instance. The presets come as a black-text set
            // and a white-text set, keyed by typography level.
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_DISPLAY", new RBlackTextDisplay());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_HEADLINE1", new RBlackTextHeadLine1());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_HEADLINE2", new RBlackTextHeadLine2());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_TITLE1", new RBlackTextTitle1());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_TITLE2", new RBlackTextTitle2());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_BODY1", new RBlackTextBody1());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_BODY2", new RBlackTextBody2());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_BODY3", new RBlackTextBody3());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_CALLOUT1", new RBlackTextCallout1());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_CALLOUT2", new RBlackTextCallout2());
            ColorPresetManager.RegisterColorPreSet("R_BLACKTEXT_CAPTION", new RBlackTextCaption());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_DISPLAY", new RWhiteTextDisplay());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_HEADLINE1", new RWhiteTextHeadLine1());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_HEADLINE2", new RWhiteTextHeadLine2());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_TITLE1", new RWhiteTextTitle1());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_TITLE2", new RWhiteTextTitle2());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_TITLE3", new RWhiteTextTitle3());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_BODY1", new RWhiteTextBody1());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_BODY2", new RWhiteTextBody2());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_BODY3", new RWhiteTextBody3());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_CALLOUT1", new RWhiteTextCallout1());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_CALLOUT2", new RWhiteTextCallout2());
            ColorPresetManager.RegisterColorPreSet("R_WHITETEXT_CAPTION", new RWhiteTextCaption());

            // The window repeat timing is applied by SetKeyRepeatInterval before RepeatKeyManager
            // is initialised, and RepeatKeyManager is cleaned up before that timing's callback is
            // removed in CleanUp.
            NUIAnalyzer.Initialize();
            SetKeyRepeatInterval();
            RepeatKeyManager.Instance.Initialize();
        }

        /// <summary>
        /// Tears down in roughly reverse order: the repeat key manager first, then the settings
        /// callback, then the TTS service. It depends on Initialize having run, since
        /// UnSetKeyRepeatInterval passes the delegate stored during setup.
        /// </summary>
        public void CleanUp()
        {
            RepeatKeyManager.Instance.CleanUp();
            UnSetKeyRepeatInterval();
            // The release goes through the static TtsService.CleanUp rather than through the held
            // instance; the field is then cleared so this object keeps no reference to the
            // service.
            TtsService.CleanUp();
            ttsService = null;
        }

        /// <summary>
        /// Hooks the slow-key-repeat settings and applies them once, so the window repeat timing
        /// follows the accessibility setting from start-up onward.
        /// </summary>
        private static void SetKeyRepeatInterval()
        {
            slowKeyRepeatCallback = new Vconf.VconfCallBack(UpdateKeyRepeatInterval);
            // Both keys share one callback. Turning the feature on or off, or changing its
            // interval, therefore triggers a full re-read of both values.
            Vconf.NotifyKeyChanged("db/menu/system/accessibility/slow_key_repeat", slowKeyRepeatCallback, IntPtr.Zero);
            Vconf.NotifyKeyChanged("db/menu/system/accessibility/slow_key_repeat/delay_interval", slowKeyRepeatCallback, IntPtr.Zero);
            // Change notifications fire only when a key changes later, so the current settings are
            // applied here directly. The zero pointers are harmless because
            // UpdateKeyRepeatInterval ignores both of its arguments.
            UpdateKeyRepeatInterval(IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Removes the callback from both keys that SetKeyRepeatInterval registered it on, using
        /// the same delegate instance, and then drops the reference.
        /// </summary>
        private static void UnSetKeyRepeatInterval()
        {
            Vconf.IgnoreKeyChanged("db/menu/system/accessibility/slow_key_repeat", slowKeyRepeatCallback);
            Vconf.IgnoreKeyChanged("db/menu/system/accessibility/slow_key_repeat/delay_interval", slowKeyRepeatCallback);
            slowKeyRepeatCallback = null;
        }

        /// <summary>
        /// Settings callback and start-up helper. It ignores node and userData and re-reads both
        /// keys on every call, whichever key changed. It then chooses between the fixed default
        /// timing and the user's slow-repeat interval and writes the result to the window.
        /// </summary>
        private static void UpdateKeyRepeatInterval(IntPtr node, IntPtr userData)
        {
            bool slowKeyRepeatEnabled;
            // The enabled flag decides which branch supplies the rate and delay passed to
            // SetKeyboardRepeatInfo.
            Vconf.GetBool("db/menu/system/accessibility/slow_key_repeat", out slowKeyRepeatEnabled);
            if (!slowKeyRepeatEnabled)
            {
                // When slow repeat is off, the default constants are passed in rate-then-delay
                // order: REPEAT_KEY_INTERVAL as the rate and REPEAT_KEY_DELAY as the delay,
                // matching the log text below.
                Window.Instance.SetKeyboardRepeatInfo(Constants.REPEAT_KEY_INTERVAL, Constants.REPEAT_KEY_DELAY);
                Log.Info("TV.FLUX.Component", string.Format("update KeyboardRepeatInfo : rate : {0}, delay :{1}", Constants.REPEAT_KEY_INTERVAL, Constants.REPEAT_KEY_DELAY));
            }
            else
            {
                double slowKeyRepeatInterval;
                Vconf.GetDouble("db/menu/system/accessibility/slow_key_repeat/delay_interval", out slowKeyRepeatInterval);
                // When slow repeat is on, the single stored interval is used for both the repeat
                // rate and the initial delay, narrowed from double to float. For example, a stored
                // 0.5 gives rate 0.5 and delay 0.5, so the first repeat and every later one are
                // spaced equally.
                Window.Instance.SetKeyboardRepeatInfo((float)slowKeyRepeatInterval, (float)slowKeyRepeatInterval);
                // Logs under the same tag as the default branch. This message also records the
                // enabled flag, which is always true in this branch; the text is built by
                // concatenation, so the format call has no placeholders to fill.
                Log.Info("TV.FLUX.Component", string.Format("update KeyboardRepeatInfo : rate : "+ slowKeyRepeatInterval + ", "+ "delay :"+ slowKeyRepeatInterval + ", "+ "slowKeyRepeatEnabled : "+ slowKeyRepeatEnabled));
            }
        }
    }
}
