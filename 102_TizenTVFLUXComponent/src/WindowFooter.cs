using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Component's footer that is placed at the bottom of the window
    /// </summary>
    public class WindowFooter : WindowBorder
    {
        /// <summary>
        /// [Constructor] Initializes a new instance of the <see cref="WindowFooter"/> class.
        /// </summary>
        /// <param name="presetName">Hold the preset name corresponding to the component.</param>
        public WindowFooter(string presetName = "P_WindowFooter_01") : base(presetName)
        {

        }

        /// <summary>
        /// Hides the base property so the footer's own setter runs first and can create the divider
        /// before it is attached.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new readonly BindableProperty DividerEnabledProperty = BindableProperty.Create(nameof(DividerEnabled), typeof(bool), typeof(WindowFooter), defaultValue: default(bool), propertyChanged: (bindable, oldValue, newValue) => { WindowFooter comp = (WindowFooter)bindable; comp.privateDividerEnabled = (bool)newValue; }, defaultValueCreator: (bindable) => { WindowFooter comp = (WindowFooter)bindable; return comp.privateDividerEnabled; });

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

                // The divider is created once, the first time it is enabled; later toggles reuse
                // the existing Underline.
                if(dividerEnabled && windowBorderPreset?.Underline == null)
                {
                    // The footer uses the top-edge divider image because the footer's border sits
                    // along its top.
                    windowBorderPreset?.CreateDivider("I_DividerH_Top");
                }

                // Passes the value to the base property so that the base setter attaches or
                // detaches the divider.
                base.DividerEnabled = dividerEnabled;
            }
        }
    }
}
