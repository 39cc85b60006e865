/*
 * Shows a popup with a USB device's type, name, picture mode and storage use, built from a JSON
 * string that Newtonsoft maps onto the plain classes Info, Space and USBDetailInfo. Show parses
 * the JSON, disposes any earlier view and registers a new one with BPIFactory. The private
 * constructor builds the popup, icon, text rows, progress bar and button in a fixed order, then
 * speaks the content through TTS, asks BPIFactory to show it and starts a 30-second timer. The
 * timer, the OK button and the Back key each request hiding through VisibleChange, and OnHide
 * calls Hide to unregister and dispose the view. The static instance field holds the current view,
 * and TextLabelExtension turns a style name into font weight, point size and colour.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.Uix.Tts;

namespace Tizen.Tv.App.CoBA.Widget.Source
{
    /// <summary>
    /// A label/value pair whose field names are the JSON keys it is filled from.
    /// </summary>
    internal class Info
    {
        public string label;
        public string value;
    }

    /// <summary>
    /// Sizes stay as text with a unit suffix such as "GB"; StringToSize turns them into numbers for
    /// the progress bar.
    /// </summary>
    internal class Space
    {
        public string label;
        public string total_size;
        public string used_size;
    }

    /// <summary>
    /// The root JSON object; ToObject fills these fields by matching their names to the JSON keys.
    /// </summary>
    internal class USBDetailInfo
    {
        public string title;
        public Info device_type;
        public Info name;
        public Info picture_mode;
        public Space space;
        public string usb_icon;
        public string ok;
    }

    public class USBDetailInfoView : ExternalWidget
    {
        /// <summary>
        /// All dimensions below are UnitSize units, not pixels.
        /// </summary>
        private static readonly int POPUP_WIDTH = 119;
        private static readonly int POPUP_HEIGHT = 65;
        private static readonly int CONTENT_LAYOUT_HEIGHT = 30;
        private static readonly int LABEL_WIDTH = 85;
        private static readonly int LABEL_HEIGHT = 6;
        private static readonly int ICON_LAYOUT_WIDTH = 17;
        /// <summary>
        /// The view currently registered; Dispose sets it back to null.
        /// </summary>
        private static USBDetailInfoView instance = null;

        public static void Show(string UIJson)
        {
            var jsonObj = JObject.Parse(UIJson);
            var usbDetailInfo = jsonObj.ToObject<USBDetailInfo>();
            if (usbDetailInfo == null)
            {
                FSLogger.InfoC("parse json failed");
                return;
            }

            // The previous view is unregistered and disposed first, so one Show call never leaves
            // two popups registered.
            if (instance != null)
            {
                BPIFactory.GetInstance().UnregisterWidget(instance);
                instance.Dispose();
            }

            instance = new USBDetailInfoView(usbDetailInfo);
            BPIFactory.GetInstance().RegisterWidget(instance);
        }

        public static void Hide()
        {
            BPIFactory.GetInstance().UnregisterWidget(instance);
            // Dispose clears the static instance, so IsVisible returns false afterwards and the
            // next Show creates a fresh view.
            instance?.Dispose();
        }

        internal static bool IsVisible()
        {
            // The null-conditional chain yields null when there is no view or popup, and null ==
            // true is false.
            return instance?.usbDetailInfoPopup?.Visibility == true;
        }

        private SourceWidgetPopupBottom usbDetailInfoPopup = null;
        private RootLayout usbDetailInfoPopupLayout = null;
        private Layout usbIconLayout = null;
        private Layout contentLayout = null;
        private Layout usbInfoLayout = null;
        private SourceWidgetTextBox deviceTypeLabel = null;
        private SourceWidgetTextBox deviceTypeColon = null;
        private SourceWidgetTextBox deviceTypeValue = null;
        private SourceWidgetTextBox deviceNameLabel = null;
        private SourceWidgetTextBox deviceNameColon = null;
        private SourceWidgetTextBox deviceNameValue = null;
        private SourceWidgetTextBox pictureModeLabel = null;
        private SourceWidgetTextBox pictureModeColon = null;
        private SourceWidgetTextBox pictureModeValue = null;
        private SourceWidgetTextBox spaceLabel = null;
        private SourceWidgetTextBox spaceColon = null;
        private SourceWidgetProgressBarWide progressView = null;
        private SourceWidgetUIPlateRound uiPlateRound = null;
        private SourceWidgetImageBox usbIcon = null;
        private Timer timer = null;
        private USBDetailInfo usbDetailInfo;

        /// <summary>
        /// Order matters: CreatePopup makes contentLayout, which the icon and contents are added
        /// to; CreateContents makes usbInfoLayout, which the progress bar joins; PlayTts reads the
        /// button text, so it runs after CreateButton. The icon is added to the horizontal
        /// contentLayout first, so it sits left of the text.
        /// </summary>
        private USBDetailInfoView(USBDetailInfo usbDetailInfo)
        {
            this.usbDetailInfo = usbDetailInfo;
            CreatePopup();
            CreateUSBIcon();
            CreateContents();
            CreateProgressView();
            CreateButton();
            usbDetailInfoPopupLayout.UpdateLayout();
            PlayTts();
            BPIFactory.GetInstance().VisibleChange(true, true, DimType.Default);
            // NUI Timer intervals are in milliseconds, so this fires after 30 seconds.
            timer = new Timer(30000);
            timer.Tick += TimeUpHandler;
            timer.Start();
        }

        private void PlayTts()
        {
            // Nothing is spoken unless the TTS flag is enabled.
            if (!TtsWrapper.GetInstance().FlagEnable()) return;
            // Reads the fields in display order, then the text of button 0 followed by the word
            // "button".
            string text = usbDetailInfo.title + " "
                        + usbDetailInfo.device_type.label + " " + usbDetailInfo.device_type.value + " "
                        + usbDetailInfo.name.label + " " + usbDetailInfo.name.value + " "
                        + usbDetailInfo.picture_mode.label + " " + usbDetailInfo.picture_mode.value + " "
                        + usbDetailInfo.space.label + " " + usbDetailInfo.space.used_size + " " + usbDetailInfo.space.total_size + " "
                        + usbDetailInfoPopup.GetButtonText(0) + " button";
            TtsWrapper.GetInstance().Play(text);
        }

        /// <summary>
        /// Returning false stops the NUI timer, so the auto-hide fires only once.
        /// </summary>
        private bool TimeUpHandler(object source, Timer.TickEventArgs e)
        {
            BPIFactory.GetInstance().VisibleChange(false, true, DimType.Instant);
            return false;
        }

        /// <summary>
        /// The timer goes first so no tick can arrive mid-teardown; child widgets are released
        /// before the layouts that hold them, and the root layout last. Fields are passed by ref so
        /// the helper can clear them.
        /// </summary>
        private void Dispose()
        {
            if (timer != null)
            {
                timer.Tick -= TimeUpHandler;
                timer.Dispose();
                timer = null;
            }

            WidgetCommon.DisposeAndEraseComponent(ref deviceTypeLabel);
            WidgetCommon.DisposeAndEraseComponent(ref deviceTypeColon);
            WidgetCommon.DisposeAndEraseComponent(ref deviceTypeValue);
            WidgetCommon.DisposeAndEraseComponent(ref deviceNameLabel);
            WidgetCommon.DisposeAndEraseComponent(ref deviceNameColon);
            WidgetCommon.DisposeAndEraseComponent(ref deviceNameValue);
            WidgetCommon.DisposeAndEraseComponent(ref pictureModeLabel);
            WidgetCommon.DisposeAndEraseComponent(ref pictureModeColon);
            WidgetCommon.DisposeAndEraseComponent(ref pictureModeValue);
            WidgetCommon.DisposeAndEraseComponent(ref spaceLabel);
            WidgetCommon.DisposeAndEraseComponent(ref spaceColon);
            WidgetCommon.DisposeAndEraseComponent(ref progressView);
            WidgetCommon.DisposeAndEraseComponent(ref usbIcon);
            WidgetCommon.DisposeAndEraseComponent(ref uiPlateRound);

            WidgetCommon.DisposeAndEraseLayout(ref usbInfoLayout);
            WidgetCommon.DisposeAndEraseLayout(ref usbIconLayout);
            WidgetCommon.DisposeAndEraseLayout(ref contentLayout);
            // Handlers are detached before the popup is disposed so events cannot reach this
            // object afterwards.
            if (usbDetailInfoPopup != null)
            {
                usbDetailInfoPopup.ButtonEvent -= ButtonEventHandler;
                usbDetailInfoPopup.KeyEvent -= KeyEventHandler;
                WidgetCommon.DisposeAndEraseComponent(ref usbDetailInfoPopup);
            }

            WidgetCommon.DisposeAndEraseLayout(ref usbDetailInfoPopupLayout);

            instance = null;
        }

        /// <summary>
        /// Builds a centred root layout on the default window layer holding the titled popup, and a
        /// horizontal contentLayout of 17 + 85 = 102 by 30 units placed in the popup's custom area.
        /// </summary>
        private void CreatePopup()
        {
            usbDetailInfoPopupLayout = new RootLayout(Window.Instance.GetDefaultLayer());
            usbDetailInfoPopupLayout.LayoutParam.Align = Aligns.MiddleCenter;

            usbDetailInfoPopup = new SourceWidgetPopupBottom("P_PopupBasicBottom_01", new UnitSize(POPUP_WIDTH, POPUP_HEIGHT), usbDetailInfo.title);
            usbDetailInfoPopup.KeyEvent += KeyEventHandler;
            usbDetailInfoPopupLayout.Add(usbDetailInfoPopup);

            contentLayout = new Layout(LayoutTypes.HORIZONTAL);
            contentLayout.UnitSize = new UnitSize(ICON_LAYOUT_WIDTH + LABEL_WIDTH, CONTENT_LAYOUT_HEIGHT);
            contentLayout.LayoutParam.ItemGap = 0;
            usbDetailInfoPopup.UpdateLayout();

            // The custom area is given the same height as the content so the popup fits it.
            usbDetailInfoPopup.CustomHeight = CONTENT_LAYOUT_HEIGHT;

            // If the popup has no "Custom" element or it is not a Layout, the cast yields null and
            // styling is skipped.
            Layout customLayout = usbDetailInfoPopup.GetElement("Custom") as Layout;
            if (customLayout != null)
            {
                customLayout.ClearBackground();
                customLayout.LayoutParam.Align = Aligns.MiddleCenter;
            }


            usbDetailInfoPopup.AddToCustom(contentLayout);
        }

        /// <summary>
        /// Fills usbInfoLayout row by row as label, colon, value. LABEL_WIDTH / 2 is integer
        /// division, so a row is 42 + 1 + 42 = 85 units, equal to LABEL_WIDTH. The space row has
        /// only label and colon; the progress bar added later completes it.
        /// </summary>
        private void CreateContents()
        {
            usbInfoLayout = new Layout(LayoutTypes.HORIZONTAL);
            usbInfoLayout.UnitSize = new UnitSize(LABEL_WIDTH, CONTENT_LAYOUT_HEIGHT);
            usbInfoLayout.LayoutParam.ItemGap = 0;
            contentLayout.Add(usbInfoLayout);
            contentLayout.UpdateLayout();

            deviceTypeLabel = CreateLabel(usbDetailInfo.device_type.label);
            deviceTypeColon = CreateColon();
            deviceTypeValue = CreateValue(usbDetailInfo.device_type.value);

            deviceNameLabel = CreateLabel(usbDetailInfo.name.label);
            deviceNameColon = CreateColon();
            deviceNameValue = CreateValue(usbDetailInfo.name.value);

            pictureModeLabel = CreateLabel(usbDetailInfo.picture_mode.label);
            pictureModeColon = CreateColon();
            pictureModeValue = CreateValue(usbDetailInfo.picture_mode.value);

            spaceLabel = CreateLabel(usbDetailInfo.space.label);
            spaceColon = CreateColon();
        }

        private SourceWidgetTextBox CreateLabel(string text)
        {
            // A null or empty label creates and adds nothing and returns null, while its colon is
            // still added.
            if (text != null && text != String.Empty)
            {
                var textBox = new SourceWidgetTextBox("C_TextBoxSingleLine_01", new UnitSize(LABEL_WIDTH / 2, LABEL_HEIGHT), text);
                textBox.BindStyle("R_WHITETEXT_BODY1");
                usbInfoLayout.Add(textBox);
                return textBox;
            }
            else
            {
                return null;
            }
        }

        private SourceWidgetTextBox CreateColon()
        {
            var colon = new SourceWidgetTextBox("C_TextBoxSingleLine_01", new UnitSize(1, LABEL_HEIGHT), ":");
            colon.BindStyle("R_WHITETEXT_BODY1");
            usbInfoLayout.Add(colon);
            return colon;
        }

        private SourceWidgetTextBox CreateValue(string text)
        {
            if (text != null && text != String.Empty)
            {
                var valueText = new SourceWidgetTextBox("C_TextBoxSingleLine_01", new UnitSize(LABEL_WIDTH / 2, LABEL_HEIGHT), text);
                valueText.BindStyle("R_WHITETEXT_BODY1");
                // Values are right-aligned so they end at the row's right edge.
                valueText.HorizontalAlign = HorizontalAlignment.End;
                usbInfoLayout.Add(valueText);
                return valueText;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Example: used "15GB" and total "60GB" give 15·1024³·100 / (60·1024³) = 25 percent. A
        /// total that parses to 0 yields 0, so there is no division by zero. The original strings,
        /// not the parsed numbers, are shown as text.
        /// </summary>
        private void CreateProgressView()
        {
            var totalSize = StringToSize(usbDetailInfo.space.total_size);
            var usedSize = StringToSize(usbDetailInfo.space.used_size);
            progressView = new SourceWidgetProgressBarWide("C_ProgressBarWide_01", new UnitSize(LABEL_WIDTH, LABEL_HEIGHT))
            {
                CurrentValue = totalSize != 0 ? (int)(usedSize * 100 / totalSize) : 0,
                CurrentValueText = usbDetailInfo.space.used_size,
                TotalValueText = usbDetailInfo.space.total_size,
            };
            usbInfoLayout.Add(progressView);
            progressView.Show();
            usbInfoLayout.UpdateLayout();
        }

        /// <summary>
        /// Treats the last two characters as a unit (KB, MB, GB or TB, scaled by 1024 per step);
        /// otherwise only the last character is dropped, so "512B" parses as 512. Example: "1.5GB"
        /// gives 1.5 · 1024³ = 1610612736. Convert.ToSingle follows the current culture.
        /// </summary>
        private float StringToSize(string strSize)
        {
            float size = 0;
            try
            {
                string unit = strSize.Substring(strSize.Length - 2);
                int unitCount = 0;
                switch (unit)
                {
                    case "TB": unitCount = 4; break;
                    case "GB": unitCount = 3; break;
                    case "MB": unitCount = 2; break;
                    case "KB": unitCount = 1; break;
                }

                string value = string.Empty;
                if (unitCount == 0)
                {
                    value = strSize.Substring(0, strSize.Length - 1);
                }
                else
                {
                    value = strSize.Substring(0, strSize.Length - 2);
                }

                size = Convert.ToSingle(value);
                for (int i = 0; i < unitCount; i++)
                {
                    size *= 1024;
                }
            }
            catch (FormatException e)
            {
                size = 0;
                FSLogger.ErrorC("strSize: %s1", s1: strSize);
                FSLogger.Error(e);
            }

            return size;
        }

        /// <summary>
        /// A 17 by 30 column aligned middle-left, holding a 12 by 12 round plate with the 10 by 10
        /// image from usb_icon inside.
        /// </summary>
        private void CreateUSBIcon()
        {
            usbIconLayout = new Layout();
            usbIconLayout.UnitSize = new UnitSize(ICON_LAYOUT_WIDTH, CONTENT_LAYOUT_HEIGHT);
            usbIconLayout.LayoutParam.ItemGap = 0;
            usbIconLayout.LayoutParam.Align = Aligns.MiddleLeft;
            contentLayout.Add(usbIconLayout);

            uiPlateRound = new SourceWidgetUIPlateRound(new UnitSize(12, 12));
            usbIconLayout.Add(uiPlateRound);

            usbIcon = new SourceWidgetImageBox(usbDetailInfo.usb_icon, new UnitSize(10, 10));
            uiPlateRound.Add(usbIcon);
        }

        /// <summary>
        /// One button labelled with the JSON "ok" text, focused at start.
        /// </summary>
        private void CreateButton()
        {
            usbDetailInfoPopup.ButtonCount = 1;
            usbDetailInfoPopup.SetButtonText(0, usbDetailInfo.ok);
            usbDetailInfoPopup.ButtonEvent += ButtonEventHandler;
            usbDetailInfoPopup.FocusedButtonIndex = 0;
        }

        /// <summary>
        /// Only ButtonSelected acts: it requests hiding with an instant dim, the same as the timer
        /// and Back key. Closed is ignored.
        /// </summary>
        private void ButtonEventHandler(object sender, PopupBase.ButtonEventArgs e)
        {
            switch (e.EventType)
            {
                case PopupBase.EventTypes.Closed:
                    break;

                case PopupBase.EventTypes.ButtonSelected:
                    {
                        BPIFactory.GetInstance().VisibleChange(false, true, DimType.Instant);
                        break;
                    }

                default:
                    break;
            }
        }

        private bool KeyEventHandler(object source, View.KeyEventArgs e)
        {
            // A key-less event is logged and not consumed.
            if (e.Key == null)
            {
                FSLogger.ErrorC("key is null");
                return false;
            }

            // Only key-down is handled, so Back triggers one hide request, not a second one on
            // release.
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.InfoC("%s1 is pressed", s1: e.Key.KeyPressedName);

                if (e.Key.KeyPressedName == "XF86Back")
                {
                    BPIFactory.GetInstance().VisibleChange(false, true, DimType.Instant);
                    // Returning true consumes Back; other keys return false so they pass on.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Showing needs no work beyond logging, since the constructor already built everything.
        /// </summary>
        public void OnShow()
        {
            FSLogger.InfoC("");
        }

        /// <summary>
        /// Hide unregisters and disposes this view and clears the static instance.
        /// </summary>
        public void OnHide()
        {
            FSLogger.InfoC("");
            Hide();
        }
    }

    /// <summary>
    /// Maps a style name to text settings using only the token after its last underscore.
    /// </summary>
    public static class TextLabelExtension
    {
        /// <summary>
        /// The three lookups each throw for an unknown token, so an unsupported style fails before
        /// any property is changed.
        /// </summary>
        internal static void BindStyle(this SourceWidgetTextBox self, string type)
        {
            self.TextWeight = GetTextWeight(type);
            self.PointSize = GetPointSize(type);
            self.ColorTheme = GetColorTheme(type);
        }

        private static string GetTextWeight(string type)
        {
            // Example: "R_WHITETEXT_BODY1" gives "BODY1". With no underscore, LastIndexOf returns
            // -1, so the whole string is used and, unless it is exactly BODY1 or BODY2, an
            // exception is thrown.
            string weight = type.Substring(type.LastIndexOf('_') + 1);
            switch (weight)
            {
                case "BODY1":
                    return "QuavilorOneUI_500";

                case "BODY2":
                    return "QuavilorOneUI_600";

                default:
                    throw new Exception($"There is no such TextFont whose type is {type}");
            }
        }

        private static string GetColorTheme(string type)
        {
            // The same suffix picks the colour theme: BODY1 and BODY2 map to different white
            // colours.
            string weight = type.Substring(type.LastIndexOf('_') + 1);
            switch (weight)
            {
                case "BODY1":
                    return "FC_White01";

                case "BODY2":
                    return "FC_White04";

                default:
                    throw new Exception($"There is no such TextFont whose type is {type}");
            }
        }

        private static int GetPointSize(string type)
        {
            string weight = type.Substring(type.LastIndexOf('_') + 1);
            switch (weight)
            {
                // Both styles share one point size; they differ only in weight and colour.
                case "BODY1":
                case "BODY2":
                    return Constant.T28;

                default:
                    throw new Exception($"There is no such TextFont whose type is {type}");
            }
        }
    }
}
