/*
 * Wraps a window border preset chosen by name and exposes parts of it as component properties. The
 * three bindable properties pass each new value to a private property, and that property writes it
 * to the preset's root layout or to its divider. Each default value is read back through the same
 * private property, so a property starts with whatever the preset currently holds. Focus handlers
 * switch the plane theme colour between the active and inactive chips. The layout getters return
 * null when no preset of the border type was found, while HideHandler and ShowHandler need the
 * preset to exist.
 */
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Component that holds one layout.
    /// </summary>
    public class WindowBorder : Component
    {
        /// <summary>
        /// Null when the base found no preset for the name, or when the preset is not a
        /// WindowBorderPresetBase; most members check for this before using it.
        /// </summary>
        internal WindowBorderPresetBase windowBorderPreset = null;
        /// <summary>
        /// Holds the divider state behind DividerEnabled; it is internal so derived borders can
        /// read and set it directly.
        /// </summary>
        internal bool dividerEnabled = false;
        /// <summary>
        /// [Constructor] Initializes a new instance of the <see cref="WindowBorder"/> class.
        /// </summary>
        /// <param name="presetName">Hold the preset name corresponding to the component.</param>
        public WindowBorder(string presetName) : base(presetName)
        {
            // With no preset, the constructor only logs a message, so windowBorderPreset stays
            // null and the theme chips are not assigned.
            if (preset == null)
            {
                FluxLogger.InfoP("Please check Preset Name [%s1]", presetName);
            }
            else
            {
                // Because of the "as" cast, a preset of any other type also leaves
                // windowBorderPreset null.
                windowBorderPreset = preset as WindowBorderPresetBase;
                // Both chips start out equal, so gaining or losing focus gives the same plane
                // colour until one of them is reassigned.
                ThemeColor[ActiveThemeColor].ColorChip = "CC_BG220";
                ThemeColor[InActiveThemeColor].ColorChip = "CC_BG220";
            }
        }

        /// <summary>
        /// Keys into ThemeColor; the constructor fills them and the focus handlers copy them onto
        /// PlaneThemeColor.
        /// </summary>
        public const string ActiveThemeColor = "ActiveThemeColor";
        public const string InActiveThemeColor = "InActiveThemeColor";

        /// <summary>
        /// Called when focus is moved in component with OK key.
        /// FocusGained can be used for the component's itself.
        /// </summary>
        public override void OnFocusGained()
        {
            base.OnFocusGained();
            // Runs after the base handler, so the plane chip ends up as the active chip.
            ThemeColor[PlaneThemeColor].ColorChip = ThemeColor[ActiveThemeColor].ColorChip;
        }

        /// <summary>
        /// Called when focus is moved from component with OK key.
        /// FolcusLost can be used for the component's itself.
        /// </summary>
        public override void OnFocusLost()
        {
            base.OnFocusLost();
            ThemeColor[PlaneThemeColor].ColorChip = ThemeColor[InActiveThemeColor].ColorChip;
        }

        /// <summary>
        /// The propertyChanged callback forwards the value to the private property; the
        /// defaultValueCreator reads that property, so the default is the root layout's current
        /// chip, or null with no preset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ThemeBackgroundColorChipProperty = BindableProperty.Create(nameof(ThemeBackgroundColorChip), typeof(string), typeof(WindowBorder), propertyChanged: (bindable, oldValue, newValue) => { WindowBorder comp = (WindowBorder)bindable; comp.privateThemeBackgroundColorChip = (string)newValue; }, defaultValueCreator: (bindable) => { WindowBorder comp = (WindowBorder)bindable; return comp.privateThemeBackgroundColorChip; });

        /// <summary>
        /// Works the same way as the chip property, but for the root layout's unit height; the
        /// default is 0 when there is no preset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty UnitHeightProperty = BindableProperty.Create(nameof(UnitHeight), typeof(int), typeof(WindowBorder), defaultValue: default(int), propertyChanged: (bindable, oldValue, newValue) => { WindowBorder comp = (WindowBorder)bindable; comp.privateUnitHeight = (int)newValue; }, defaultValueCreator: (bindable) => { WindowBorder comp = (WindowBorder)bindable; return comp.privateUnitHeight; });

        /// <summary>
        /// Define background color chip
        /// </summary>
        public string ThemeBackgroundColorChip
        {
            get { return (string)GetValue(ThemeBackgroundColorChipProperty); }
            set { SetValue(ThemeBackgroundColorChipProperty, value); }
        }

        /// <summary>
        /// Define Unit Height
        /// </summary>
        public int UnitHeight
        {
            get { return (int)GetValue(UnitHeightProperty); }
            set { SetValue(UnitHeightProperty, value); }
        }

        /// <summary>
        /// Derived borders hide this with their own property of the same name, which does its own
        /// divider work before setting this one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DividerEnabledProperty = BindableProperty.Create(nameof(DividerEnabled), typeof(bool), typeof(WindowBorder), defaultValue: default(bool), propertyChanged: (bindable, oldValue, newValue) => { WindowBorder comp = (WindowBorder)bindable; comp.privateDividerEnabled = (bool)newValue; }, defaultValueCreator: (bindable) => { WindowBorder comp = (WindowBorder)bindable; return comp.privateDividerEnabled; });

        /// <summary>
        /// Define visibility of divider.
        /// </summary>
        public virtual bool DividerEnabled
        {
            get { return (bool)GetValue(DividerEnabledProperty); }
            set { SetValue(DividerEnabledProperty, value); }
        }

        /// <summary>
        /// Get Information area in the component
        /// </summary>
        public Layout InformationArea
        {
            get
            {
                // Null when there is no preset.
                return windowBorderPreset?.InformationArea;
            }
        }

        /// <summary>
        /// Get left resizing handle
        /// </summary>
        public Layout LeftResizeHandle
        {
            get
            {
                return windowBorderPreset?.LeftResizeHandle;
            }
        }

        /// <summary>
        /// Get right resizing handle
        /// </summary>
        public Layout RightResizeHandle
        {
            get
            {
                return windowBorderPreset?.RightResizeHandle;
            }
        }

        /// <summary>
        /// Does not check for null, so it needs a preset that has both resize handles.
        /// </summary>
        internal void HideHandler()
        {
            windowBorderPreset.LeftResizeHandle.Hide();
            windowBorderPreset.RightResizeHandle.Hide();
        }

        internal void ShowHandler()
        {
            windowBorderPreset.LeftResizeHandle.Show();
            windowBorderPreset.RightResizeHandle.Show();
        }

        private string privateThemeBackgroundColorChip
        {
            get
            {
                // Returns null when either the preset or its root layout is missing.
                if (windowBorderPreset == null || windowBorderPreset.RootLayout == null)
                {
                    return null;
                }
                else
                {
                    return windowBorderPreset.RootLayout.ThemeBackgroundColorChip;
                }
            }
            set
            {
                // A null or empty chip is ignored, as is a missing preset; the root layout itself
                // is not checked, so it has to exist.
                if (string.IsNullOrEmpty(value) || windowBorderPreset == null)
                {
                    return;
                }
                else
                {
                    windowBorderPreset.RootLayout.ThemeBackgroundColorChip = value;
                }
            }
        }

        private int privateUnitHeight
        {
            get
            {
                if (windowBorderPreset == null || windowBorderPreset.RootLayout == null)
                {
                    return 0;
                }
                else
                {
                    return windowBorderPreset.RootLayout.UnitSizeHeight;
                }
            }
            set
            {
                // Only negative heights are rejected: -1 leaves UnitSizeHeight unchanged, while 0
                // or 3 is written through as given.
                if (value < 0 || windowBorderPreset == null)
                {
                    return;
                }
                else
                {
                    windowBorderPreset.RootLayout.UnitSizeHeight = value;
                }
            }
        }

        private bool privateDividerEnabled
        {
            get
            {
                return dividerEnabled;
            }
            set
            {
                // The field is updated even without a preset, so the getter still reports the
                // requested state.
                dividerEnabled = value;
                if (dividerEnabled)
                {
                    // With no preset, both branches do nothing because of the null-conditional
                    // call.
                    windowBorderPreset?.AttachDivider();
                }
                else
                {
                    windowBorderPreset?.DetachDivider();
                }
            }
        }
    }
}
