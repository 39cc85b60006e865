using System;
using System.Collections.Generic;
using System.ComponentModel;

using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.TV.FLUX;

namespace Tizen.TV.FLUX.Component {
    /// <summary>
    /// This represents the bar containing current values and progress Circle.
    /// </summary>
    /// <since_tizen> x.x </since_tizen>
    public class ProgressCircle : Component {

        /// <summary>
        /// ThemeColorID used to change label text color of current value. Only ThemeChangedCallback() will occur when changing ThemeColor.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        public const string CurrentLabelTextThemeColor = "CurrentLabelTextColorInternal";

        /// <summary>
        /// This specifies the size type of ProgressCircle.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        public enum SizeType {
            /// <summary>
            /// Small size
            /// </summary>
            Small,
            /// <summary>
            /// Medium size
            /// </summary>
            Medium,
            /// <summary>
            /// Large size
            /// </summary>
            Large
        }

        /// <summary>
        /// Backing store for the circle's value, kept within PROGRESS_MIN..PROGRESS_MAX by the
        /// private setter.
        /// </summary>
        private int currentValue = 0;
        /// <summary>
        /// Starts empty so the text getter never returns null before the first set.
        /// </summary>
        private string currentValueText="";

        /// <summary>
        /// This represents the progressCirclePreset selected in preset
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private CProgressCircle01 progressCirclePreset = null;

        /// <summary>
        /// Initializes a new instance of the ProgressCircle class with preset.
        /// The boundary must follow preset setting to show ProgressCircle.
        /// <since_tizen> x.x </since_tizen>
        /// </summary>
        /// <remarks>
        /// Important for Compatibility : Please DO NOT use/modify this constructor, can lead to crash in core layer.
        /// </remarks>
        public ProgressCircle(string preset = "C_ProgressCircle_01") : base(preset) {
            // This runs after the base constructor, so it relies on the preset having been stored
            // by then. With no size argument, the Medium size is used.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the ProgressCircle class with preset.
        /// The boundary must follow preset setting to show ProgressCircle.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>
        /// Important for Compatibility : Please DO NOT use/modify this constructor, can lead to crash in core layer.
        /// </remarks>
        /// <param name="sizeType"> Input size type for progress circle
        /// <see cref="SizeType"/> 
        /// </param>
        public ProgressCircle(SizeType sizeType, string preset = "C_ProgressCircle_01") : base(preset) {
            // The chosen size selects the preset resources and the square unit size.
            Initialize(sizeType);
        }

        /// <summary>
        /// This is a method to update layout boundary of ProgressCircle. "Size2D" is used for size acquisition.
        /// The value acquired from "Size2D" is the logical resolution value on your screen, which might differ from your design.
        /// For exact design pixel results, use "SizeWidth" and "SizeHeight" instead.
        /// <since_tizen> x.x </since_tizen>
        /// </summary>
        /// <remarks>In case the ProgressBar has no boundary setting, the size will vanish and leave untouchable area. Overriding Button class is not recommended.</remarks>
        /// <example>
        /// <code>
        /// // To derive height of Layout in core resolution
        /// ProgressCircle.UpdateLayout(); // Size2D.Height
        /// // To derive height of Layout in visual resolution
        /// ProgressCircle.UpdateLayout();
        /// ProgressCircle.SizeHeight;
        /// </code>
        /// </example>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        protected override void Dispose(DisposeTypes type) {
            // A second disposal returns without touching the base again.
            if (disposed) {
                //Do Nothing.
                return;
            }

            // The base is disposed before the preset reference is cleared. Any private accessor
            // used afterwards would dereference null.
            base.Dispose(type);
            progressCirclePreset = null;
        }

        /// <summary>
        /// Gets or sets the current value of indicator.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is 0</remarks>
        public int CurrentValue {
            get {
                // Before any set, this returns the backing field (0) through defaultValueCreator.
                return (int)GetValue(CurrentValueProperty);
            }
            set {
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text of value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is "" (empty string)</remarks>
        public string CurrentValueText {
            get{
                // Before any set, this returns the cached text, initially empty, through
                // defaultValueCreator.
                return (string)GetValue(CurrentValueTextProperty);
            }
            set{
                SetValue(CurrentValueTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the align option  in label component. 
        /// <seealso cref = "Tizen.TV.FLUX.Aligns" />
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>The default value is Center</remarks>
        public Aligns TextLayoutAlignment {
            set{
                // Write-only. It has effect only if the component holds an element named
                // "TextLayout" that is a Layout.
                SetValue(TextLayoutAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Sets the multiple properties of value label with key-value pairs.
        /// Same as 'textLabelPropertyMap' in <see cref="CreatePresetProgressCircle02"/>.
        /// <since_tizen> x.x </since_tizen>
        /// </summary>
        /// <remarks>
        /// This overwrites dictionary given as "textLabelPropertyMap" but doesn't overwrites the property of text element.
        /// For copyable options, please <see href="http://reference.tizen.org/nui/latest/classTizen_1_1NUI_1_1Component_1_1TextLabel.html#a64e70f45d79ec6ef385bd11bdcbde992"> PropertyMap </see>.
        /// </remarks>
        public Dictionary<string, object> CurrentValuePropertyMap {
            set {
                SetValue(CurrentValuePropertyMapProperty, value);
            }
        }


        /// <summary>
        /// This sets the current value of indicator with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private int privateCurrentValue {
            get {
                return currentValue;
            }
            set {
                // Values outside 0..100 inclusive are dropped silently. Both the field and the
                // indicator frame keep their previous state.
                if (value < PROGRESS_MIN || value > PROGRESS_MAX)
                {
                    return;
                }
                currentValue = value;

                // A preset without an indicator still records the value, so it can be read back.
                if (progressCirclePreset.Indicator != null)
                {
                    // Values map to animation frames shifted down by one and clamped at zero. For
                    // example, 0 and 1 both show frame 0, 50 shows frame 49, and 100 shows frame
                    // 99.
                    progressCirclePreset.Indicator.CurrentFrameIndex = Math.Max(currentValue - 1, 0);
                }
            }
        }

        /// <summary>
        /// This sets the current value label with the value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private string privateCurrentValueText {
            get {
                return currentValueText;
            }
            set {
                // The text is cached even when the label is absent, so the getter still returns
                // what was set.
                if (progressCirclePreset.CurrentValue != null)
                {
                    progressCirclePreset.CurrentValue.Text = value;
                }
                currentValueText = value;
            }
        }

        /// <summary>
        /// This sets alignment of TextLayout element with a value.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private Aligns privateTextLayoutAlignment {
            set{
                // The lookup is by element name. A missing element, or one that is not a Layout,
                // makes this a no-op.
                Layout layout =GetElement("TextLayout") as Layout;
                if (layout != null)
                {
                    layout.LayoutParam.Align = value;
                }
            }
        }

        /// <summary>
        /// This sets properties to value label with a dictionary.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        private Dictionary<string, object> privateCurrentValuePropertyMap {
            set {
                // Null leaves the label's current properties in place.
                if (value == null)
                {
                    return;
                }
                // Without a value label, the map is not applied at all.
                if (progressCirclePreset.CurrentValue != null)
                {
                    Dictionary<string, object> changeable = new Dictionary<string, object>(value);
                    foreach (KeyValuePair<string, object> property in value)
                    {
                        // Only keys the label reports as changeable are meant to reach
                        // SetProperty.
                        if (!progressCirclePreset.CurrentValue.CanBeChanged(property.Key))
                        {
                            changeable.Remove(property.Key);
                        }
                    }
                    progressCirclePreset.CurrentValue.SetProperty(changeable);
                }
            }
        }

        /// <summary>
        /// This gets or sets current value label theme text color chip.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>CurrentValueThemeTextColorChip is deprecated. Please use ThemeColor[ProgressCircle.CurrentLabelTextThemeColor].ColorChip</remarks>
        [Obsolete("CurrentValueThemeTextColorChip is deprecated. Please use ThemeColor[ProgressCircle.CurrentLabelTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CurrentValueThemeTextColorChip {
            get {
                if (progressCirclePreset.CurrentValue != null)
                {
                    // Deprecated chip access. It yields an empty string rather than null when the
                    // label is absent.
                    return progressCirclePreset.CurrentValue.ThemeTextColorChip;
                }
                return string.Empty;
            }
            set {
                if (progressCirclePreset.CurrentValue != null)
                {
                    progressCirclePreset.CurrentValue.ThemeTextColorChip = value;
                }
            }
        }

        /// <summary>
        /// This gets or sets current value label text color.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>CurrentLabelTextColorInternal is internal API. Please use ThemeColor[ProgressCircle.CurrentLabelTextThemeColor].Color</remarks>
        internal Color CurrentLabelTextColorInternal {
            get {
                // Returns null when the preset has no value label.
                return progressCirclePreset.CurrentValue?.TextColor;
            }
            set {
                if (progressCirclePreset.CurrentValue != null)
                {
                    progressCirclePreset.CurrentValue.TextColor = value;
                }
            }
        }

        /// <summary>
        /// Unlike ProgressBarWide, this version replaces any stored preset on each call, and throws
        /// if the preset has the wrong type.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset) {
            progressCirclePreset = preset as CProgressCircle01;

            if (progressCirclePreset == null) {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }
        }

        private void Initialize(SizeType sizeType = SizeType.Medium)
        {
            // The enum name ("Small", "Medium" or "Large") is the key for both the preset
            // resources and the size lookup.
            progressCirclePreset.UpdateResource(sizeType.ToString());
            var size = progressCirclePreset.GetSize(sizeType.ToString());
            // A non-positive size leaves the unit size from the preset untouched. A positive size
            // makes the circle square, with width equal to height.
            if (size > 0)
            {
                UnitSizeWidth = size;
                UnitSizeHeight = size;
            }
        }

        /// <summary>
        /// Identifies the <see cref="CurrentValue"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressCircle class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueProperty = BindableProperty.Create("CurrentValue", typeof(int), typeof(ProgressCircle), (int)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressCircle progressCircle = (ProgressCircle)bindable;
            // Routed through the private setter, so the 0..100 range check applies to every bound
            // write.
            progressCircle.privateCurrentValue =(int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ProgressCircle progressCircle = (ProgressCircle)bindable;
            // Supplies the initial bound value from the backing field, which starts at 0.
            return progressCircle.privateCurrentValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="CurrentValueText"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressCircle class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueTextProperty = BindableProperty.Create("CurrentValueText", typeof(string), typeof(ProgressCircle), (string)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressCircle progressCircle = (ProgressCircle)bindable;
            progressCircle.privateCurrentValueText = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ProgressCircle progressCircle = (ProgressCircle)bindable;
            // Supplies the initial bound text from the cache, which starts as an empty string.
            return progressCircle.privateCurrentValueText;
        }
);

        /// <summary>
        /// Identifies the <see cref="TextLayoutAlignment"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressCircle class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextLayoutAlignmentProperty = BindableProperty.Create("TextLayoutAlignment", typeof(Aligns), typeof(ProgressCircle), (Aligns)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressCircle progressCircle = (ProgressCircle)bindable;
            progressCircle.privateTextLayoutAlignment =(Aligns)newValue;
        }
);

        /// <summary>
        /// Identifies the <see cref="CurrentValuePropertyMap"/> bindable property.
        /// <since_tizen> x.x </since_tizen>
        /// <remarks>This property doesn't recognize public fields.</remarks>
        /// </summary>
        /// <returns>A BindableProperty instance for use as a bindable property of ProgressCircle class.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValuePropertyMapProperty = BindableProperty.Create("CurrentValuePropertyMap", typeof(Dictionary<string, object>), typeof(ProgressCircle), (Dictionary<string, object>)default, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ProgressCircle progressCircle = (ProgressCircle)bindable;
            progressCircle.privateCurrentValuePropertyMap =(Dictionary<string, object>)newValue;
        }
);

        /// <summary>
        /// Inclusive bounds for CurrentValue. The indicator frames run from 0 up to PROGRESS_MAX
        /// minus one.
        /// </summary>
        private static readonly int PROGRESS_MIN = 0;
        private static readonly int PROGRESS_MAX = 100;
    }
}
