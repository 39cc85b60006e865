using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ProgressBarStack Component
    /// </summary>
    public class ProgressBarStack : Component
    {

        /// <summary>
        /// The id of the CurrentLabel1TextColor resource. (The value is "CurrentLabel1TextColorInternal")
        /// </summary>
        public const string CurrentLabel1TextThemeColor = "CurrentLabel1TextColor" + "Internal";

        /// <summary>
        /// The id of the CurrentLabel2TextColor resource. (The value is "CurrentLabel2TextColorInternal")
        /// </summary>
        public const string CurrentLabel2TextThemeColor = "CurrentLabel2TextColor" + "Internal";

        /// <summary>
        /// The id of the TotalLabel1TextColor resource. (The value is "TotalLabel1TextColorInternal")
        /// </summary>
        public const string TotalLabel1TextThemeColor = "TotalLabel1TextColor" + "Internal";

        /// <summary>
        /// The id of the TotalLabel2TextColor resource. (The value is "TotalLabel2TextColorInternal")
        /// </summary>
        public const string TotalLabel2TextThemeColor = "TotalLabel2TextColor" + "Internal";

        /// <summary>
        /// The id of the IndicatorColor resource. (The value is "IndicatorColorInternal")
        /// </summary>
        public const string IndicatorThemeColor = "IndicatorColor" + "Internal";

        /// <summary>
        /// The id of the TrackColor resource. (The value is "TrackColorInternal")
        /// </summary>
        public const string TrackThemeColor = "TrackColor" + "Internal";

        /// <summary>
        /// Holds the label, layout and progress bar elements that every property below reads and
        /// writes. It stays null until InitializeComponent runs, and any property access before
        /// then fails on the null dereference.
        /// </summary>
        private CProgressBarStack01 progressBarStackPreset = null;

        /// Initializes a new instance of the <see cref="ProgressBarStack"/> class. 
        /// <summary>
        /// ProgressBarStack constructor.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <feature>N/A</feature>
        public ProgressBarStack(string preset = "C_ProgressBarStack_01") : base(preset)
        {
        }

        /// <summary>
        /// It updates the layout.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <feature>N/A</feature>
        public override void UpdateLayout()
        {
            // There is no extra layout work for this component; the base handles it.
            base.UpdateLayout();
        }

        /// <summary>
        /// Dispose used for releasing and reseting the state of self.
        /// </summary>
        /// <param name="type">type of the dispose</param>
        /// <since_tizen> 6 </since_tizen>
        /// <feature>N/A</feature>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeat calls return at once, so the utility is released and the preset cleared at
            // most once.
            if (disposed)
            {
                return;
            }
            if (type == DisposeTypes.Explicit)
            {
                // The shared utility is released only on explicit disposal. Implicit disposal
                // leaves it untouched.
                ProgressBarCommonUtility.Dispose();
            }
            // Base disposal runs before the preset reference is cleared. Anything the base does
            // during teardown can therefore still reach the preset's elements.
            base.Dispose(type);
            // After this point every property that goes through progressBarStackPreset would
            // dereference null.
            progressBarStackPreset = null;
        }

        /// <summary>
        /// Gets/Sets the minimum value of the progress bar.
        /// </summary>
        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Gets/Sets the maximum value of the progress bar.
        /// </summary>
        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Gets/Sets the progress value of the progress bar.
        /// </summary>
        public int CurrentValue
        {
            get { return (int)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        /// <summary>
        /// The first value of the first stack
        /// </summary>
        public string CurrentValue1Text
        {
            set { SetValue(CurrentValue1TextProperty, value); }
        }

        /// <summary>
        /// The second value of the first stack
        /// </summary>
        public string TotalValue1Text
        {
            get { return (string)GetValue(TotalValue1TextProperty); }
            set { SetValue(TotalValue1TextProperty, value); }
        }

        /// <summary>
        /// The first value of the second stack
        /// </summary>
        public string CurrentValue2Text
        {
            set { SetValue(CurrentValue2TextProperty, value); }
        }

        /// <summary>
        /// The second value of the second stack.
        /// </summary>
        public string TotalValue2Text
        {
            set { SetValue(TotalValue2TextProperty, value); }
        }

        /// <summary>
        /// Sets the root layout's padding.
        /// </summary>
        public Padding RootLayoutPadding
        {
            set { SetValue(RootLayoutPaddingProperty, value); }
        }

        /// <summary>
        /// Sets the item gap between the stacks.
        /// </summary>
        public int RootLayoutItemGap
        {
            set { SetValue(RootLayoutItemGapProperty, value); }
        }

        /// <summary>
        /// Sets the item gap between the two labels of the first stack.
        /// </summary>
        public int Stack1ItemGap
        {
            set { SetValue(Stack1ItemGapProperty, value); }
        }

        /// <summary>
        /// Sets the item gap between the two labels of the second stack.
        /// </summary>
        public int Stack2ItemGap
        {
            set { SetValue(Stack2ItemGapProperty, value); }
        }

        /// <summary>
        /// Sets the property dictionary of the first label of the first stack.
        /// </summary>
        public Dictionary<string, object> CurrentValue1PropertyMap
        {
            set { SetValue(CurrentValue1PropertyMapProperty, value); }
        }

        /// <summary>
        /// Sets the property dictionary of the second label of the first stack.
        /// </summary>
        public Dictionary<string, object> TotalValue1PropertyMap
        {
            set { SetValue(TotalValue1PropertyMapProperty, value); }
        }

        /// <summary>
        /// Sets the property dictionary of the first label of the second stack.
        /// </summary>
        public Dictionary<string, object> CurrentValue2PropertyMap
        {
            set { SetValue(CurrentValue2PropertyMapProperty, value); }
        }

        /// <summary>
        /// Sets the property dictionary of the second label of the second stack.
        /// </summary>
        public Dictionary<string, object> TotalValue2PropertyMap
        {
            set { SetValue(TotalValue2PropertyMapProperty, value); }
        }

        /// <summary>
        /// Defines min value of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create("MinValue", typeof(int), typeof(ProgressBarStack), default(int), defaultValueCreator: (bindable) =>
        {
            // The default is read from the live progress bar, not from default(int). So the first
            // GetValue reports whatever minimum the preset's bar already holds, and that read
            // needs progressBarStackPreset to be set.
            var obj = (ProgressBarStack)bindable;
            return obj.privateMinValue;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // A change is forwarded straight to the progress bar. This class does no clamping or
            // ordering check against MaxValue or CurrentValue; whatever int arrives is passed on
            // as is.
            var obj = (ProgressBarStack)bindable;
            obj.privateMinValue = (int)newValue;
        });

        private int privateMinValue
        {
            get
            {
                // "MinValue" names the number property on the bar that the utility reads. It must
                // match the key used by the setter below, or reads and writes go to different
                // values.
                return ProgressBarCommonUtility.Instance.GetNumberValue(progressBarStackPreset.ProgressBar, "MinValue");
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetNumberValue(progressBarStackPreset.ProgressBar, value, "MinValue");
            }
        }
        /// <summary>
        /// Defines max value of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create("MaxValue", typeof(int), typeof(ProgressBarStack), default(int), defaultValueCreator: (bindable) =>
        {
            // As with MinValue, the default comes from the bar's current maximum, so an unset
            // MaxValue reflects the preset, not zero.
            var obj = (ProgressBarStack)bindable;
            return obj.privateMaxValue;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            // No relation to MinValue is enforced here. Setting a maximum below the minimum is
            // passed to the bar unchanged.
            obj.privateMaxValue = (int)newValue;
        });

        private int privateMaxValue
        {
            get
            {
                return ProgressBarCommonUtility.Instance.GetNumberValue(progressBarStackPreset.ProgressBar, "MaxValue");
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetNumberValue(progressBarStackPreset.ProgressBar, value, "MaxValue");
            }
        }

        /// <summary>
        /// Defines value of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueProperty = BindableProperty.Create("CurrentValue", typeof(int), typeof(ProgressBarStack), default(int), defaultValueCreator: (bindable) =>
        {
            // The default mirrors the bar's present value. A value set directly on the bar through
            // the preset also shows up here until the bindable property is written.
            var obj = (ProgressBarStack)bindable;
            return obj.privateCurrentValue;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            // The value is not bounded to MinValue..MaxValue here. For example, with min 0 and max
            // 100, a value of 150 reaches the bar as 150.
            obj.privateCurrentValue = (int)newValue;
        });

        private int privateCurrentValue
        {
            get
            {
                return ProgressBarCommonUtility.Instance.GetNumberValue(progressBarStackPreset.ProgressBar, "CurrentValue");
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetNumberValue(progressBarStackPreset.ProgressBar, value, "CurrentValue");
            }
        }

        /// <summary>
        /// Defines CurrentValue1Text of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValue1TextProperty = BindableProperty.Create("CurrentValue1Text", typeof(string), typeof(ProgressBarStack), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateCurrentValue1Text = (string)newValue;
        });

        private string privateCurrentValue1Text
        {
            set
            {
                // The root layout is passed along with the label, so a text change is handled with
                // the whole root layout, not just the one label.
                ProgressBarCommonUtility.Instance.SetTextValue(progressBarStackPreset.CurrentValue1, value, progressBarStackPreset.RootLayout);
            }
        }

        /// <summary>
        /// Defines TotalValue1Text of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalValue1TextProperty = BindableProperty.Create("TotalValue1Text", typeof(string), typeof(ProgressBarStack), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateTotalValue1Text = (string)newValue;
        });

        private string privateTotalValue1Text
        {
            set
            {
                // Same path as the first label: the new text goes to TotalValue1 together with the
                // root layout.
                ProgressBarCommonUtility.Instance.SetTextValue(progressBarStackPreset.TotalValue1, value, progressBarStackPreset.RootLayout);
            }
        }

        /// <summary>
        /// Defines the CurrentValue2Text of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValue2TextProperty = BindableProperty.Create("CurrentValue2Text", typeof(string), typeof(ProgressBarStack), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateCurrentValue2Text = (string)newValue;
        });

        private string privateCurrentValue2Text
        {
            set
            {
                // The first label of the second stack goes through the same text path as the first
                // stack's labels.
                ProgressBarCommonUtility.Instance.SetTextValue(progressBarStackPreset.CurrentValue2, value, progressBarStackPreset.RootLayout);
            }
        }

        /// <summary>
        /// Defines the TotalValue2Text of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalValue2TextProperty = BindableProperty.Create("TotalValue2Text", typeof(string), typeof(ProgressBarStack), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateTotalValue2Text = (string)newValue;
        });

        private string privateTotalValue2Text
        {
            set
            {
                // The second label of the second stack goes through the same text path as the
                // other labels.
                ProgressBarCommonUtility.Instance.SetTextValue(progressBarStackPreset.TotalValue2, value, progressBarStackPreset.RootLayout);
            }
        }

        /// <summary>
        /// Defines the RootLayoutPadding of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutPaddingProperty = BindableProperty.Create("RootLayoutPadding", typeof(Padding), typeof(ProgressBarStack), default(Padding), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateRootLayoutPadding = (Padding)newValue;
        });

        private Padding privateRootLayoutPadding
        {
            set
            {
                // The padding is applied to the root layout only. The two inner stacks keep their
                // own spacing, set through Stack1ItemGap and Stack2ItemGap.
                ProgressBarCommonUtility.Instance.SetLayoutPadding(progressBarStackPreset.RootLayout, value);
            }
        }

        /// <summary>
        /// Defines ItemGap of the rootlayout as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create("RootLayoutItemGap", typeof(int), typeof(ProgressBarStack), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateRootLayoutItemGap = (int)newValue;
        });

        private int privateRootLayoutItemGap
        {
            set
            {
                // This gap separates the two stacks inside the root layout. It does not separate
                // the labels within a stack.
                ProgressBarCommonUtility.Instance.SetLayoutItemGap(progressBarStackPreset.RootLayout, value);
            }
        }

        /// <summary>
        /// Defines ItemGap of the stack1layout as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty Stack1ItemGapProperty = BindableProperty.Create("Stack1ItemGap", typeof(int), typeof(ProgressBarStack), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateStack1ItemGap = (int)newValue;
        });

        private int privateStack1ItemGap
        {
            set
            {
                // The stack is found by the element name "Stack1" rather than through the preset.
                // If that element is missing or is not a Layout, the "as" cast yields null, and
                // null is what gets passed on.
                ProgressBarCommonUtility.Instance.SetLayoutItemGap(GetElement("Stack1") as Layout, value);
            }
        }

        /// <summary>
        /// Defines ItemGap of the stack2 layout as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty Stack2ItemGapProperty = BindableProperty.Create("Stack2ItemGap", typeof(int), typeof(ProgressBarStack), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateStack2ItemGap = (int)newValue;
        });

        private int privateStack2ItemGap
        {
            set
            {
                // This is looked up by the name "Stack2", with the same null result as Stack1 when
                // the element is absent or not a Layout.
                ProgressBarCommonUtility.Instance.SetLayoutItemGap(GetElement("Stack2") as Layout, value);
            }
        }

        /// <summary>
        /// Defines the CurrentValue1PropertyMap of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValue1PropertyMapProperty = BindableProperty.Create("CurrentValue1PropertyMap", typeof(Dictionary<string, object>), typeof(ProgressBarStack), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateCurrentValue1PropertyMap = (Dictionary<string, object>)newValue;
        });

        private Dictionary<string, object> privateCurrentValue1PropertyMap
        {
            set
            {
                // A null map is ignored, so setting null leaves the label's earlier styling in
                // place rather than clearing it.
                if (value == null) return;
                // The map's entries are applied to the label by the utility. Keys not given keep
                // their current values on the label.
                ProgressBarCommonUtility.Instance.SetLabelProperty(progressBarStackPreset.CurrentValue1, value);
            }
        }
        /// <summary>
        /// Defines the TotalValue1PropertyMap of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalValue1PropertyMapProperty = BindableProperty.Create("TotalValue1PropertyMap", typeof(Dictionary<string, object>), typeof(ProgressBarStack), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateTotalValue1PropertyMap = (Dictionary<string, object>)newValue;
        });

        private Dictionary<string, object> privateTotalValue1PropertyMap
        {
            set
            {
                // Null is skipped here too; a previous map's effect on TotalValue1 stays in place.
                if (value == null) return;
                ProgressBarCommonUtility.Instance.SetLabelProperty(progressBarStackPreset.TotalValue1, value);
            }
        }
        /// <summary>
        /// Defines the CurrentValue2PropertyMap of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValue2PropertyMapProperty = BindableProperty.Create("CurrentValue2PropertyMap", typeof(Dictionary<string, object>), typeof(ProgressBarStack), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateCurrentValue2PropertyMap = (Dictionary<string, object>)newValue;
        });

        private Dictionary<string, object> privateCurrentValue2PropertyMap
        {
            set
            {
                // Null is skipped, leaving CurrentValue2 styled as before.
                if (value == null) return;
                ProgressBarCommonUtility.Instance.SetLabelProperty(progressBarStackPreset.CurrentValue2, value);
            }
        }
        /// <summary>
        /// Defines the TotalValue2PropertyMap of the progress bar as a BindableProperty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalValue2PropertyMapProperty = BindableProperty.Create("TotalValue2PropertyMap", typeof(Dictionary<string, object>), typeof(ProgressBarStack), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var obj = (ProgressBarStack)bindable;
            obj.privateTotalValue2PropertyMap = (Dictionary<string, object>)newValue;
        });

        private Dictionary<string, object> privateTotalValue2PropertyMap
        {
            set
            {
                // Null is skipped, leaving TotalValue2 styled as before.
                if (value == null) return;
                ProgressBarCommonUtility.Instance.SetLabelProperty(progressBarStackPreset.TotalValue2, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the first label of the first stack using chip of theme color.
        /// </summary>
        [Obsolete("CurrentLabel1ThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarStack.CurrentLabel1TextThemeColor].ColorChip")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string CurrentLabel1ThemeTextColorChip
        {
            get
            {
                // This is kept only for callers that have not moved to the ThemeColor resource. It
                // reads the chip name straight from the CurrentValue1 label.
                return ProgressBarCommonUtility.Instance.GetLabelThemeTextColorChip(progressBarStackPreset.CurrentValue1);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelThemeTextColorChip(progressBarStackPreset.CurrentValue1, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the first label of the second stack using chip of theme color.
        /// </summary>
        [Obsolete("CurrentLabel2ThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarStack.CurrentLabel2TextThemeColor].ColorChip")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string CurrentLabel2ThemeTextColorChip
        {
            get
            {
                return ProgressBarCommonUtility.Instance.GetLabelThemeTextColorChip(progressBarStackPreset.CurrentValue2);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelThemeTextColorChip(progressBarStackPreset.CurrentValue2, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the second label of the first stack using chip of theme color.
        /// </summary>
        [Obsolete("TotalLabel1ThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarStack.TotalLabel1TextThemeColor].ColorChip")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string TotalLabel1ThemeTextColorChip
        {
            get
            {
                return ProgressBarCommonUtility.Instance.GetLabelThemeTextColorChip(progressBarStackPreset.TotalValue1);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelThemeTextColorChip(progressBarStackPreset.TotalValue1, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the second label of the second stack using chip of theme color.
        /// </summary>
        [Obsolete("TotalLabel2ThemeTextColorChip is deprecated. Please use ThemeColor[ProgressBarStack.TotalLabel2TextThemeColor].ColorChip")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string TotalLabel2ThemeTextColorChip
        {
            get
            {
                return ProgressBarCommonUtility.Instance.GetLabelThemeTextColorChip(progressBarStackPreset.TotalValue2);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelThemeTextColorChip(progressBarStackPreset.TotalValue2, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the first label of the first stack to support color code property map.
        /// </summary>
        internal Color CurrentLabel1TextColorInternal
        {
            get
            {
                // The property name is CurrentLabel1TextColorInternal, which matches
                // CurrentLabel1TextThemeColor ("CurrentLabel1TextColor" + "Internal"). Renaming
                // either breaks that pairing.
                return ProgressBarCommonUtility.Instance.GetLabelTextColor(progressBarStackPreset.CurrentValue1);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelTextColor(progressBarStackPreset.CurrentValue1, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the first label of the second stack to support color code property map.
        /// </summary>
        internal Color CurrentLabel2TextColorInternal
        {
            get
            {
                // This pairs by name with CurrentLabel2TextThemeColor, so the name must stay
                // exactly CurrentLabel2TextColorInternal.
                return ProgressBarCommonUtility.Instance.GetLabelTextColor(progressBarStackPreset.CurrentValue2);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelTextColor(progressBarStackPreset.CurrentValue2, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the second label of the first stack to support color code property map.
        /// </summary>
        internal Color TotalLabel1TextColorInternal
        {
            get
            {
                // This pairs by name with TotalLabel1TextThemeColor.
                return ProgressBarCommonUtility.Instance.GetLabelTextColor(progressBarStackPreset.TotalValue1);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelTextColor(progressBarStackPreset.TotalValue1, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the second label of the second stack to support color code property map.
        /// </summary>
        internal Color TotalLabel2TextColorInternal
        {
            get
            {
                // This pairs by name with TotalLabel2TextThemeColor.
                return ProgressBarCommonUtility.Instance.GetLabelTextColor(progressBarStackPreset.TotalValue2);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetLabelTextColor(progressBarStackPreset.TotalValue2, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the indicator-color(visualized value).
        /// </summary>
        internal Color IndicatorColorInternal
        {
            get
            {
                // This pairs by name with IndicatorThemeColor ("IndicatorColor" + "Internal"). The
                // indicator is the filled part of the bar that shows the value.
                return ProgressBarCommonUtility.Instance.GetIndicatorColor(progressBarStackPreset.ProgressBar);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetIndicatorColor(progressBarStackPreset.ProgressBar, value);
            }
        }

        /// <summary>
        /// Gets/Sets the color of the track-bg-color(visualized value).
        /// </summary>
        internal Color TrackColorInternal
        {
            get
            {
                // This pairs by name with TrackThemeColor. The track is the bar's background
                // behind the indicator.
                return ProgressBarCommonUtility.Instance.GetTrackColor(progressBarStackPreset.ProgressBar);
            }
            set
            {
                ProgressBarCommonUtility.Instance.SetTrackColor(progressBarStackPreset.ProgressBar, value);
            }
        }

        /// <summary>
        /// Binds this component to its preset. Any preset that is not a CProgressBarStack01,
        /// including null, throws ArgumentNullException. Only the first preset is kept: once
        /// progressBarStackPreset is set, later calls return without replacing it, so the labels,
        /// layouts and bar it exposes stay the same objects for the component's lifetime.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            var onValidationComplete = preset as CProgressBarStack01 ?? throw new System.ArgumentNullException($"preset was wrong : {preset}");

            if (progressBarStackPreset != null)
            {
                return;
            }
            progressBarStackPreset = onValidationComplete;
        }
    }
}
