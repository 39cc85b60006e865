using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Component's header that is placed at the top of the window
    /// </summary>
    public class WindowHeader : WindowBorder
    {
        /// <summary>
        /// [Constructor] Initializes a new instance of the <see cref="WindowHeader"/> class.
        /// </summary>
        /// <param name="presetName">Hold the preset name corresponding to the component.</param>
        public WindowHeader(string presetName = "P_WindowHeader_01") : base(presetName)
        {
            // Only the active chip changes, so the header looks different when focused while the
            // footer keeps the same colour either way.
            ThemeColor[ActiveThemeColor].ColorChip = "CC_BG150";
        }

        /// <summary>
        /// Hides the base property so the header's own setter runs and creates its divider before
        /// the base attaches it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new readonly BindableProperty DividerEnabledProperty = BindableProperty.Create(nameof(DividerEnabled), typeof(bool), typeof(WindowHeader), defaultValue: default(bool), propertyChanged: (bindable, oldValue, newValue) => { WindowHeader comp = (WindowHeader)bindable; comp.privateDividerEnabled = (bool)newValue; }, defaultValueCreator: (bindable) => { WindowHeader comp = (WindowHeader)bindable; return comp.privateDividerEnabled; });

        /// <summary>
        /// Define visibility of divider.
        /// </summary>
        public override bool DividerEnabled
        {
            get { return (bool)GetValue(DividerEnabledProperty); }
            set { SetValue(DividerEnabledProperty, value); }
        }

        private bool privateDividerEnabled
        {
            get
            {
                return dividerEnabled;
            }
            set
            {
                dividerEnabled = value;

                // Creates the divider only when it is enabled and none exists yet, so repeated
                // enabling does not create duplicates.
                if (dividerEnabled && windowBorderPreset?.Underline == null)
                {
                    windowBorderPreset?.CreateDivider("I_DividerH");
                }

                // The base setter attaches or detaches the divider; this must come after creation,
                // because attaching needs the Underline to exist.
                base.DividerEnabled = dividerEnabled;
            }
        }
    }
}
