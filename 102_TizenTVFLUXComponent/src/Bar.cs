/*
 * Shows a bar whose view, high-contrast thickness and theme color all come from a BarPresetBase
 * held in barPreset. InitializeComponent stores the preset, and UpdateBarPreset throws if it is
 * still null when the constructor runs. Otherwise UpdateBarPreset applies the current
 * high-contrast setting and adds the preset's BarView as the bottom-most child. It then copies the
 * preset's color chip or color preset into the BarColor theme entry. Setting BarPreset destroys
 * the old preset and repeats that step with the new one. BarColor reads and writes the view's
 * background color, and the BarColor theme entry reaches it through SetColorByPropertyInternal.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// internal Bar class
    /// </summary>
    internal class Bar : Component
    {
        /// <summary>
        /// Theme color style for item.
        /// </summary>
        public const string BarThemeColor = "BarColor";

        private BarPresetBase barPreset;

        public Bar(string preset) : base(preset, null)
        {
            presetName = preset;
            Initialize();
        }

        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            switch (property)
            {
                case BarThemeColor:
                    BarColor = color;
                    return true;
                default:
                    if (base.SetColorByPropertyInternal(property, color))
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Apply new preset.
        /// </summary>
        public string BarPreset
        {
            get => presetName;
            set
            {
                presetName = value;
                barPreset.Destroy();
                if (PresetManager.GetPreset(value) is BarPresetBase preset)
                {
                    barPreset = preset;
                    UpdateBarPreset();
                }
            }
        }

        /// <summary>
        /// Reads null when the preset has no view, and a write is dropped in that case.
        /// </summary>
        internal Color BarColor { get => barPreset.BarView?.BackgroundColor; set { if (barPreset.BarView != null) { barPreset.BarView.BackgroundColor = value; } } }
        internal Tizen.NUI.BaseComponents.View BarView { get => barPreset.BarView; }

        internal override void HandleHighcontrast(bool isHighcontrast)
        {
            barPreset.UpdateBarThick(isHighcontrast);
        }

        internal override void InitializeComponent(PresetBase preset)
        {
            barPreset = preset as BarPresetBase;
        }

        private void Initialize()
        {
            UpdateBarPreset();
        }

        private void UpdateBarPreset()
        {
            if (barPreset == null)
            {
                // Reached when InitializeComponent received a preset that is not a BarPresetBase,
                // because the as-cast then yields null.
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }

            HandleHighcontrast(AccessibilityManager.Instance.HighContrast);

            Add(barPreset.BarView);
            barPreset.BarView.LowerToBottom();

            // A color chip takes precedence over a color preset; with neither, the theme entry is
            // left unchanged.
            if (barPreset.ThemeColorChip != null)
            {
                this.ThemeColor[BarThemeColor].ColorChip = barPreset.ThemeColorChip;
            }
            else if (barPreset.ThemeColorPreset != null)
            {
                this.ThemeColor[BarThemeColor].ColorPreset = barPreset.ThemeColorPreset;
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                barPreset.Destroy();
            }

            base.Dispose(type);
            barPreset = null;
        }
    }
}
