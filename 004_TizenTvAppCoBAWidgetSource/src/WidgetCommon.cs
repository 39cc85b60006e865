/*
 * Shared helpers and preconfigured FLUX controls for the source widget. The two static dispose
 * helpers tear down a layout or view and clear the caller's reference. The key helpers grab and
 * release the digit keys 0 to 9 on the main window in shared mode. The remaining classes wrap FLUX
 * components so each one is built in a single constructor call with its UnitSize and fixed
 * settings, and several override OnKey to decide which keys they consume.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.Widget.Source
{
    public class WidgetCommon
    {
        /// <summary>
        /// Hides, unparents and disposes the layout, then resets the caller's variable through ref.
        /// A second call on the same variable does nothing, because the variable is now default.
        /// </summary>
        public static void DisposeAndEraseLayout<T>(ref T layout) where T : Layout
        {
            if (layout != null)
            {
                layout.Hide();
                layout.Unparent();
                layout.Dispose();
                layout = default(T);
            }
        }

        /// <summary>
        /// The same for a component: hidden, unparented, disposed and the caller's reference reset.
        /// </summary>
        public static void DisposeAndEraseComponent<T>(ref T component) where T : Tizen.NUI.BaseComponents.View
        {
            if (component != null)
            {
                component.Hide();
                component.Unparent();
                component.Dispose();
                component = default(T);
            }
        }

        /// <summary>
        /// Grabs each digit key in shared mode, so this window receives digit presses while other
        /// windows still get them too. Pair it with SetUnGrabKey, which releases the same ten keys
        /// with the same mode.
        /// </summary>
        public static void SetGrabKey()
        {
            TVWindow.GrabKey(Window.Instance, "0", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "1", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "2", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "3", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "4", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "5", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "6", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "7", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "8", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.GrabKey(Window.Instance, "9", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
        }

        public static void SetUnGrabKey()
        {
            TVWindow.UnGrabKey(Window.Instance, "0", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "1", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "2", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "3", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "4", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "5", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "6", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "7", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "8", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
            TVWindow.UnGrabKey(Window.Instance, "9", TVKeyGrabModes.TVKeyGrabModeSharedWithOthers);
        }
    }

    class SourceWidgetPopupBottom : PopupBottom
    {
        public SourceWidgetPopupBottom(string preset, UnitSize unitSize, string titleText)
            : base(preset)
        {
            UnitSize = unitSize;
            TitleText = titleText;
        }

        /// <summary>
        /// Returning true reports every key as handled, so the popup absorbs all key input.
        /// </summary>
        public override bool OnKey(Key key)
        {
            return true;
        }
    }

    class SourceWidgetInputFieldWide : InputFieldWide
    {
        public SourceWidgetInputFieldWide(string preset, UnitSize unitSize, string text)
            : base(preset)
        {
            UnitSize = unitSize;
            // Limits text to 30 characters on the field and asks the input panel for the same
            // limit through entrylimit=30, so the two numbers should change together.
            EnableChangeStateFromFocusedToSelectedAutomatically = false;
            MaximumInputtedTextLength = 30;
            Focusable = true;
            AutoCapitalType = InputBox.AutoCapitalTypes.None;
            Text = text;
            SendSpecificDataToInputPanel("entrylimit=30");
        }

        /// <summary>
        /// Like the popup, this control reports every key as handled.
        /// </summary>
        public override bool OnKey(Key key)
        {
            return true;
        }
    }

    class SourceWidgetListOption : ListOption
    {
        public SourceWidgetListOption(string preset, UnitSize unitSize)
            : base(preset)
        {
            UnitSize = unitSize;
            // An ItemHeight of 10 with no row gap packs the items with no space between them.
            ItemHeight = 10;
            RowGap = 0;
            Focusable = true;
        }

        /// <summary>
        /// Consumes only the Up key on press. A Down press, or the release of any key including Up,
        /// returns false and is left to default handling.
        /// </summary>
        public override bool OnKey(Key key)
        {
            if (key != null && key.State == Key.StateType.Down)
            {
                if (key.KeyPressedName == "Up")
                {
                    return true;
                }
            }

            return false;
        }
    }

    class SourceWidgetTextBox : TextBox
    {
        public SourceWidgetTextBox(string preset, UnitSize unitSize, string text)
            : base(preset)
        {
            UnitSize = unitSize;
            Text = text;
            // The text stays on a single line and is vertically centered within the box.
            MultiLine = false;
            VerticalAlign = VerticalAlignment.Center;
        }
    }

    class SourceWidgetUIPlateRound : UIPlate
    {
        public SourceWidgetUIPlateRound(UnitSize unitSize)
        {
            UnitSize = unitSize;
            PlateType = "Round";
            Focusable = false;
        }
    }

    class SourceWidgetImageBox : ImageBox
    {
        public SourceWidgetImageBox(string url, UnitSize unitSize) : base(url)
        {
            UnitSize = unitSize;
            Focusable = false;
            // With the pivot and parent origin both centered and PositionUsesPivotPoint on, the
            // image sits at its parent's center, and any Position is an offset from there.
            PositionUsesPivotPoint = true;
            ParentOrigin = ParentOrigin.Center;
            PivotPoint = PivotPoint.Center;
        }
    }

    class SourceWidgetDivider : Divider
    {
        public SourceWidgetDivider(string preset, UnitSize unitSize)
            : base(preset)
        {
            UnitSize = unitSize;
        }
    }

    class SourceWidgetProgressBarWide : ProgressBarWide
    {
        public SourceWidgetProgressBarWide(string preset, UnitSize unitSize)
            : base(preset)
        {
            UnitSize = unitSize;
            // Progress values are set on a 0 to 100 scale.
            MinValue = 0;
            MaxValue = 100;
        }
    }
}
