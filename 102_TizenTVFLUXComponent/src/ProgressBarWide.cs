using System;
using System.Collections.Generic;
using System.ComponentModel;

using Tizen.NUI.Binding;
using Tizen.NUI;
using Tizen.TV.FLUX;

namespace Tizen.TV.FLUX.Component {
    /// <summary>
    /// This represents the bar containing current values and progress bar.
    /// </summary>
    /// <since_tizen> x.x </since_tizen>
    public class ProgressBarWide : Component {
        /// <summary>
        /// ThemeColorID used to change label text color of current value. Only ThemeChangedCallback() will occur when changing ThemeColor.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        public const string CurrentLabelTextThemeColor = "CurrentLabelTextColorInternal";

        /// <summary>
        /// ThemeColorID used to change label text color of total value. Only ThemeChangedCallback() will occur when changing ThemeColor.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        public const string TotalLabelTextThemeColor = "TotalLabelTextColorInternal";

        /// <summary>
        /// ThemeColorID used to change the indicator color in progress bar. Only ThemeChangedCallback() will occur when changing ThemeColor.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        public const string IndicatorThemeColor = "IndicatorColorInternal";

        /// <summary>
        /// ThemeColorID used to change the track color in progress bar. Only ThemeChangedCallback() will occur when changing ThemeColor.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        public const string TrackThemeColor = "TrackColorInternal";

        /// <summary>
        /// This represents the progressBarWidePreset selected in preset
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private CProgressBarWide01 progressBarWidePreset = null;

        /// <summary>
        /// Initializes a new instance of the ProgressBarWide class with preset.
        /// The boundary must follow preset setting to show ProgressBarWide.
        /// <since_tizen> x.x </since_tizen>
        /// </summary>
        /// <remarks>
        /// Important for Compatibility : Please DO NOT use/modify this constructor, can lead to crash in core layer.
        /// </remarks>
        public ProgressBarWide(string preset = "C_ProgressBarWide_01") : base(preset) {
        }

        /// <summary>
        /// This is a method to update layout boundary of ProgressBarWide. "Size2D" is used for size acquisition.
        /// The value acquired from "Size2D" is the logical resolution value on your screen, which might differ from your design.
        /// For exact design pixel results, use "SizeWidth" and "SizeHeight" instead.
        /// <since_tizen> x.x </since_tizen>
        /// </summary>
        /// <remarks>In case the ProgressBar has no boundary setting, the size will vanish and leave untouchable area. Overriding Button class is not recommended.</remarks>
        /// <example>
        /// <code>
        /// // To derive height of Layout in core resolution
        /// ProgressBarWide.UpdateLayout(); // Size2D.Height
        /// // To derive height of Layout in visual resolution
        /// ProgressBarWide.UpdateLayout();
        /// ProgressBarWide.SizeHeight;
        /// </code>
        /// </example>
        public override void UpdateLayout() {
            base.UpdateLayout();
        }

        /// <summary>
        /// Disposing twice is a no-op. The shared utility is released only on explicit disposal,
        /// not when finalised. The base is disposed before the preset reference is dropped.
        /// </summary>
        protected override void Dispose(DisposeTypes type) {
            // A repeated call returns here, so the shared utility is never disposed twice from
            // this instance.
            if (disposed) {
                //Do Nothing.
                return;
            }

            if (type == DisposeTypes.Explicit) {
                // ProgressBarCommonUtility is reached through a shared Instance that every
                // property here uses. Releasing it affects all users of that instance, not only
                // this bar.
                ProgressBarCommonUtility.Dispose();
            }

            base.Dispose(type);
            // After this point every private accessor would dereference null, so no property may
            // be set or read on a disposed bar.
            progressBarWidePreset = null;
        }

        /// <summary>
        /// Gets or sets the left boundary value of indicator.
        /// It indicates the minimum range of the indicator to be displayed.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is 0</remarks>
        public int MinValue {
            get {
                // Until the first set, the value comes from defaultValueCreator. That is the
                // number stored on the preset's progress bar, not the declared default of 0.
                return (int)GetValue(MinValueProperty);
            }
            set {
                SetValue(MinValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the right boundary value of indicator.
        /// It indicates the maximum range of the indicator to be displayed.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is 100</remarks>
        public int MaxValue {
            get {
                // Before any set, this reads the preset's stored maximum through
                // defaultValueCreator, not the declared default.
                return (int)GetValue(MaxValueProperty);
            }
            set {
                SetValue(MaxValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the current value of indicator.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is 0</remarks>
        public int CurrentValue {
            get {
                // Before any set, this reads the preset's stored current value through
                // defaultValueCreator.
                return (int)GetValue(CurrentValueProperty);
            }
            set {
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// Sets the text of value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is "" (empty string)</remarks>
        public string CurrentValueText {
            set {
                // Write-only: there is no getter and no defaultValueCreator, so the text can only
                // be pushed to the label, not read back here.
                SetValue(CurrentValueTextProperty, value);
            }
        }

        /// <summary>
        /// Sets the text of maximum progress value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is "" (empty string)</remarks>
        public string TotalValueText {
            set {
                SetValue(TotalValueTextProperty, value);
            }
        }

        /// <summary>
        /// Sets the Layout padding in ProgressBarWide
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is 0</remarks>
        public Padding RootLayoutPadding {
            set {
                // Write-only. The padding is forwarded to the preset's root layout through the
                // shared utility.
                SetValue(RootLayoutPaddingProperty, value);
            }
        }

        /// <summary>
        /// Sets the space between elements from bottom of layout within ProgressBarWide.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is 0</remarks>
        public int RootLayoutItemGap {
            set {
                // Write-only. The gap is forwarded to the preset's root layout through the shared
                // utility.
                SetValue(RootLayoutItemGapProperty, value);
            }
        }

        /// <summary>
        /// Sets the align option within ProgressBarWide.
        /// Within the relative layout structure, the structure is inactivated when number of children elements is one.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is Aligns.BottomForward</remarks>
        public Aligns RootLayoutAlignment {
            set {
                // Write-only. The alignment is applied to the preset's root layout through the
                // shared utility.
                SetValue(RootLayoutAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Sets the multiple properties of value label with key-value pairs.
        /// Same as 'textLabelPropertyMap' in <see cref="CreatePresetProgressBarWide01"/>.
        /// <since_tizen> x.x </since_tizen>
        /// </summary>
        /// <remarks>
        /// This overwrites dictionary given as "textLabelPropertyMap" but doesn't overwrites the property of text element.
        /// For copyable options, please <see href="http://reference.tizen.org/nui/latest/classTizen_1_1NUI_1_1Component_1_1TextLabel.html#a64e70f45d79ec6ef385bd11bdcbde992"> PropertyMap </see>.
        /// </remarks>
        public Dictionary<string, object> CurrentValuePropertyMap {
            set {
                // A null dictionary is accepted but ignored by the private setter, so the label
                // keeps its previous properties.
                SetValue(CurrentValuePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the multiple properties of maximum progress value label with key-value pairs.
        /// Same as 'textLabelPropertyMap' in <see cref="CreatePresetProgressBarWide01"/>.
        /// <since_tizen> x.x </since_tizen>
        /// </summary>
        /// <remarks>
        /// This overwrites dictionary given as "textLabelPropertyMap" but doesn't overwrites the property of text element.
        /// For copyable options, please <see href="http://reference.tizen.org/nui/latest/classTizen_1_1NUI_1_1Component_1_1TextLabel.html#a64e70f45d79ec6ef385bd11bdcbde992"> PropertyMap </see>.
        /// </remarks>
        public Dictionary<string, object> TotalValuePropertyMap {
            set {
                // A null dictionary is accepted but ignored by the private setter, so the label
                // keeps its previous properties.
                SetValue(TotalValuePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// This sets the left boundary value of indicator in progress bar with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private int privateMinValue {
            get {
                // The private accessors require InitializeComponent to have stored the preset
                // first. They are the real storage behind the bindable properties, addressed by
                // the name "MinValue".
                return ProgressBarCommonUtility.Instance.GetNumberValue(progressBarWidePreset.ProgressBar, "MinValue");
            }
            set {
                // Each write goes straight to the preset's progress bar. No range check is made
                // here against MaxValue or CurrentValue.
                ProgressBarCommonUtility.Instance.SetNumberValue(progressBarWidePreset.ProgressBar, value, "MinValue");
            }
        }

        /// <summary>
        /// This sets a maximum range of the indicator with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private int privateMaxValue {
            get {
                return ProgressBarCommonUtility.Instance.GetNumberValue(progressBarWidePreset.ProgressBar, "MaxValue");
            }
            set {
                ProgressBarCommonUtility.Instance.SetNumberValue(progressBarWidePreset.ProgressBar, value, "MaxValue");
            }
        }

        /// <summary>
        /// This sets the current value of indicator with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private int privateCurrentValue {
            get {
                // Read from the preset's progress bar under the name "CurrentValue". This is what
                // the bindable property reports before its first set.
                return ProgressBarCommonUtility.Instance.GetNumberValue(progressBarWidePreset.ProgressBar, "CurrentValue");
            }
            set {
                ProgressBarCommonUtility.Instance.SetNumberValue(progressBarWidePreset.ProgressBar, value, "CurrentValue");
            }
        }

        /// <summary>
        /// This sets the current value label with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private string privateCurrentValueText {
            set {
                // The root layout is passed along with the label, so the utility can act on the
                // layout when the text changes.
                ProgressBarCommonUtility.Instance.SetTextValue(progressBarWidePreset.CurrentValue, value, progressBarWidePreset.RootLayout);
            }
        }

        /// <summary>
        /// This sets the total value label with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private string privateTotalValueText {
            set {
                ProgressBarCommonUtility.Instance.SetTextValue(progressBarWidePreset.TotalValue, value, progressBarWidePreset.RootLayout);
            }
        }

        /// <summary>
        /// This sets the padding of ProgressBarWide Layout with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private Padding privateRootLayoutPadding {
            set {
                ProgressBarCommonUtility.Instance.SetLayoutPadding(progressBarWidePreset.RootLayout, value);
            }
        }

        /// <summary>
        /// This sets the bottom gap of ProgressBarWide Layout with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private int privateRootLayoutItemGap {
            set {
                ProgressBarCommonUtility.Instance.SetLayoutItemGap(progressBarWidePreset.RootLayout, value);
            }
        }

        /// <summary>
        /// This sets the alignment of ProgressBarWide Layout with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private Aligns privateRootLayoutAlignment {
            set {
                ProgressBarCommonUtility.Instance.SetLayoutAlignment(progressBarWidePreset.RootLayout, value);
            }
        }

        /// <summary>
        /// This sets properties to value label with the property dictionary.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private Dictionary<string, object> privateCurrentValuePropertyMap {
            set {
                // Null means "leave the label as it is"; it is not an error and clears nothing.
                if (value == null) {
                    return ;
                }

                // Only the current value label receives the map. The total value label is
                // untouched.
                ProgressBarCommonUtility.Instance.SetLabelProperty(progressBarWidePreset.CurrentValue, value);
            }
        }

        /// <summary>
        /// This sets properties of maximum progress value label with a dictionary.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private Dictionary<string, object> privateTotalValuePropertyMap {
            set {
                // Null means "leave the label as it is"; it is not an error and clears nothing.
                if (value == null) {
                    return;
                }

                ProgressBarCommonUtility.Instance.SetLabelProperty(progressBarWidePreset.TotalValue, value);
            }
        }

        /// <summary>
        /// This gets or sets current value label theme text color chip.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>CurrentLabelThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarWide.CurrentLabelTextThemeColor].ColorChip</remarks>
        [Obsolete("CurrentLabelThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarWide.CurrentLabelTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CurrentLabelThemeTextColorChip {
            get {
                // Kept only for callers of the deprecated chip API. It reads the chip from the
                // current value label.
                return ProgressBarCommonUtility.Instance.GetLabelThemeTextColorChip(progressBarWidePreset.CurrentValue);
            }
            set {
                ProgressBarCommonUtility.Instance.SetLabelThemeTextColorChip(progressBarWidePreset.CurrentValue, value);
            }
        }

        /// <summary>
        /// This gets or sets total value label theme text color chip.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>TotalLabelThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarWide.TotalLabelTextThemeColor].ColorChip</remarks>
        [Obsolete("TotalLabelThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarWide.TotalLabelTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TotalLabelThemeTextColorChip {
            get {
                return ProgressBarCommonUtility.Instance.GetLabelThemeTextColorChip(progressBarWidePreset.TotalValue);
            }
            set {
                ProgressBarCommonUtility.Instance.SetLabelThemeTextColorChip(progressBarWidePreset.TotalValue, value);
            }
        }

        /// <summary>
        /// This gets or sets current value label text color.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>CurrentLabelTextColorInternal is internal API. Please use ThemeColor[ProgressBarWide.CurrentLabelTextThemeColor].Color</remarks>
        internal Color CurrentLabelTextColorInternal {
            get {
                // Internal colour accessors are named to match the ThemeColor IDs declared above.
                // CurrentLabelTextThemeColor holds this exact property name.
                return ProgressBarCommonUtility.Instance.GetLabelTextColor(progressBarWidePreset.CurrentValue);
            }
            set {
                ProgressBarCommonUtility.Instance.SetLabelTextColor(progressBarWidePreset.CurrentValue, value);
            }
        }

        /// <summary>
        /// This gets or sets total value label text color.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>TotalLabelTextColorInternal is internal API. Please use ThemeColor[ProgressBarWide.TotalLabelTextThemeColor].Color</remarks>
        internal Color TotalLabelTextColorInternal {
            get {
                return ProgressBarCommonUtility.Instance.GetLabelTextColor(progressBarWidePreset.TotalValue);
            }
            set {
                ProgressBarCommonUtility.Instance.SetLabelTextColor(progressBarWidePreset.TotalValue, value);
            }
        }

        /// <summary>
        /// This gets or sets indicator color in ProgressBar.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>IndicatorColorInternal is internal API. Please use ThemeColor[ProgressBarWide.IndicatorThemeColor].Color</remarks>
        internal Color IndicatorColorInternal {
            get {
                // Matches IndicatorThemeColor. It reads and writes the indicator colour of the
                // preset's progress bar.
                return ProgressBarCommonUtility.Instance.GetIndicatorColor(progressBarWidePreset.ProgressBar);
            }
            set {
                ProgressBarCommonUtility.Instance.SetIndicatorColor(progressBarWidePreset.ProgressBar, value);
            }
        }

        /// <summary>
        /// This gets or sets track color in ProgressBar.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>TrackColorInternal is internal API. Please use ThemeColor[ProgressBarWide.TrackThemeColor].Color</remarks>
        internal Color TrackColorInternal {
            get {
                // Matches TrackThemeColor. It reads and writes the track colour of the preset's
                // progress bar.
                return ProgressBarCommonUtility.Instance.GetTrackColor(progressBarWidePreset.ProgressBar);
            }
            set {
                ProgressBarCommonUtility.Instance.SetTrackColor(progressBarWidePreset.ProgressBar, value);
            }
        }

        /// <summary>
        /// A preset of any other type throws. After the first valid preset is stored, later calls
        /// return without replacing it, so the preset is fixed for the bar's lifetime.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset) {
            CProgressBarWide01 checker = preset as CProgressBarWide01;
            if (checker == null) {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }

            if (progressBarWidePreset != null) {
                return; // Already initialized. Preset was able to change only on initialization stage.
            }

            progressBarWidePreset = checker;
        }

        /// <summary>
        /// Identifies the <see cref="MinValue"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create("MinValue", typeof(int), typeof(ProgressBarWide), (int)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The cast assumes the property is only attached to ProgressBarWide, which the owner
            // type in Create guarantees.
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            // Every change is forwarded immediately to the preset. The bindable store and the
            // preset stay in step only through this callback.
            progressBarWide.privateMinValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            // Makes the first read of MinValue reflect the preset instead of a fixed default. For
            // example, a preset holding 10 reports 10 before any set.
            return progressBarWide.privateMinValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="MaxValue"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create("MaxValue", typeof(int), typeof(ProgressBarWide), (int)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            progressBarWide.privateMaxValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            // Makes the first read of MaxValue reflect the preset, for example 100 if the preset
            // stores 100.
            return progressBarWide.privateMaxValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="CurrentValue"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueProperty = BindableProperty.Create("CurrentValue", typeof(int), typeof(ProgressBarWide), (int)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            progressBarWide.privateCurrentValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            // Makes the first read of CurrentValue reflect the value already stored on the preset.
            return progressBarWide.privateCurrentValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="CurrentValueText"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueTextProperty = BindableProperty.Create("CurrentValueText", typeof(string), typeof(ProgressBarWide), (string)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            // There is no defaultValueCreator for text, so the label's own initial text is never
            // read back into the property.
            progressBarWide.privateCurrentValueText = (string)newValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="TotalValueText"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalValueTextProperty = BindableProperty.Create("TotalValueText", typeof(string), typeof(ProgressBarWide), (string)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            progressBarWide.privateTotalValueText = (string)newValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="RootLayoutPadding"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutPaddingProperty = BindableProperty.Create("RootLayoutPadding", typeof(Padding), typeof(ProgressBarWide), (Padding)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            // Padding has no defaultValueCreator, so only values set after construction reach the
            // layout.
            progressBarWide.privateRootLayoutPadding = (Padding)newValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="RootLayoutItemGap"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create("RootLayoutItemGap", typeof(int), typeof(ProgressBarWide), (int)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            progressBarWide.privateRootLayoutItemGap = (int)newValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="RootLayoutAlignment"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignmentProperty = BindableProperty.Create("RootLayoutAlignment", typeof(Aligns), typeof(ProgressBarWide), (Aligns)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            progressBarWide.privateRootLayoutAlignment = (Aligns)newValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="CurrentValuePropertyMap"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValuePropertyMapProperty = BindableProperty.Create("CurrentValuePropertyMap", typeof(Dictionary<string, object>), typeof(ProgressBarWide), (Dictionary<string, object>)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            // The dictionary instance is handed on to the private setter, where null is filtered
            // out.
            progressBarWide.privateCurrentValuePropertyMap = (Dictionary<string, object>)newValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="TotalValuePropertyMap"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressBarWide class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalValuePropertyMapProperty = BindableProperty.Create("TotalValuePropertyMap", typeof(Dictionary<string, object>), typeof(ProgressBarWide), (Dictionary<string, object>)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressBarWide progressBarWide = (ProgressBarWide)bindable;
            progressBarWide.privateTotalValuePropertyMap = (Dictionary<string, object>)newValue;
        }
);
    }




}
