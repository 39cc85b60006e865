using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using static Tizen.TV.FLUX.Component.SliderPresetBase;

namespace Tizen.TV.FLUX.Component
{ 
    /// <summary>
    /// The family of class BasicSliderH and BasicSliderV that use Preset C is represented by BasicSlider. <br />
    /// A class that inherits BasicSlider is basic preset slider component that has two buttons and a way to adjust the progress horizontally/vertically.<br />
    /// BasicSlider can use this, but if it is converted to Preset C at the app/service or Phase C level, it is recommended to use prefixed with Flux.
    /// </summary>
    /// <since_tizen> 5.5 (No Guarantee) </since_tizen>
    /// <remarks>
    /// Developer support program feature for UX team and feedback purpose. It can change without any prior notice. Not for commercial usage.
    /// </remarks>
    public class BasicSliderH : Component
    {
        /// <summary>
        /// Set propertyName with bindable property.<br />
        /// "MinValue", "MaxValue", "CurrentValue", and "Step" are supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new static readonly BindableProperty MinValueProperty = BindableProperty.Create(nameof(MinValue), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) => 
        {
            // Bindable values are forwarded straight to the inner slider; the defaultValueCreator
            // reads from it, so until a value is bound the property reflects the preset's own
            // setting.
            var slider = bindable as BasicSliderH;
            slider.privateMinValue = (int)newValue;
        }, defaultValueCreator: (bindable) => 
        {
            var slider = bindable as BasicSliderH;
            return slider.privateMinValue;
        });


        /// <summary>
        /// Set propertyName with bindable property.<br />
        /// "MinValue", "MaxValue", "CurrentValue", and "Step" are supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateMaxValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateMaxValue;
        });

        /// <summary>
        /// Set propertyName with bindable property.<br />
        /// "MinValue", "MaxValue", "CurrentValue", and "Step" are supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new static readonly BindableProperty CurrentValueProperty = BindableProperty.Create(nameof(CurrentValue), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateCurrentValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateCurrentValue;
        });

        /// <summary>
        /// Set propertyName with bindable property.<br />
        /// "MinValue", "MaxValue", "CurrentValue", and "Step" are supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new static readonly BindableProperty StepProperty = BindableProperty.Create(nameof(Step), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateStep = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateStep;
        });

        /// <summary>
        /// Minimum value of the slider.
        /// </summary>
        public new int MinValue { get => (int)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }

        /// <summary>
        /// Maximum value of the slider.
        /// </summary>
        public new int MaxValue { get => (int)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }

        /// <summary>
        /// Current value of the slider.
        /// </summary>
        public new int CurrentValue { get => (int)GetValue(CurrentValueProperty); set => SetValue(CurrentValueProperty, value); }

        /// <summary>
        /// Amount by which the current value changes per key input.
        /// </summary>
        public new int Step { get => (int)GetValue(StepProperty); set => SetValue(StepProperty, value); }

        /// <summary>
        /// Set propertyName with bindable property.<br />
        /// "TooltipLabel", "TrackPreset", "IndicatorPreset", "TitleLeft", "TitleLeftWidth, "TitleRight", "TitleRightWidth", and "TooltipPositionType" are supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipLabelProperty = BindableProperty.Create(nameof(TooltipLabel), typeof(string), typeof(BasicSliderH), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTooltipLabel = (string)newValue;
        });

        /// <summary>
        /// Tooltip's Label Property with bindable property.
        /// </summary>
        public string TooltipLabel { set => SetValue(TooltipLabelProperty, value); }

        /// <summary>
        /// Write-only, so TooltipLabel has no getter and the bindable value is not read back from
        /// the tooltip.
        /// </summary>
        private string privateTooltipLabel
        {
            set
            {
                // The label is only written when both the preset tooltip and the slider's tooltip
                // exist; otherwise the value is dropped without error.
                if (this.sliderPreset.Slider != null && this.sliderPreset.Tooltip != null && this.sliderPreset.Slider.Tooltip != null)
                {
                    this.sliderPreset.Slider.Tooltip.Label = value;
                }
            }
        }

        /// <summary>
        /// Unit size of the slider's handle.
        /// </summary>
        public UnitSize HandleUnitSize
        {
            get => sliderPreset.Slider?.handle.UnitSize;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.handle.UnitSize = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TrackPresetProperty = BindableProperty.Create(nameof(TrackPreset), typeof(string), typeof(BasicSliderH), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTrackPreset = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateTrackPreset;
        });

        /// <summary>
        /// "TrackPreset" means the preset property name of Track.
        /// </summary>
        public string TrackPreset { get => GetValue(TrackPresetProperty)?.ToString(); set => SetValue(TrackPresetProperty, value); }

        private string privateTrackPreset
        {
            get => sliderPreset.Slider?.TrackPreset;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.TrackPreset = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IndicatorPresetProperty = BindableProperty.Create(nameof(IndicatorPreset), typeof(string), typeof(BasicSliderH), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateIndicatorPreset = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateIndicatorPreset;
        });

        /// <summary>
        /// Property "IndicatorPreset" get the PresetProperty of Indicator, and set.
        /// </summary>
        public string IndicatorPreset
        {
            get => GetValue(IndicatorPresetProperty)?.ToString();
            set => SetValue(IndicatorPresetProperty, value);
        }

        private string privateIndicatorPreset
        {
            get => sliderPreset.Slider?.IndicatorPreset;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.IndicatorPreset = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleLeftProperty = BindableProperty.Create(nameof(TitleLeft), typeof(string), typeof(BasicSliderH), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTitleLeft = (string)newValue;
        });

        /// <summary>
        /// Sets the Content with clockwise of the minus part.<br />
        /// Left title is displayed in the minus part slider component.
        /// </summary>
        public string TitleLeft { set => SetValue(TitleLeftProperty, value); }

        private string privateTitleLeft
        {
            set
            {
                if (this.sliderPreset.TitleFront != null)
                {
                    this.sliderPreset.TitleFront.Text = value;

                    // An empty or null title hides the title box and a non-empty one shows it.
                    // UpdateLayout runs only when visibility actually flips, so changing text on
                    // an already visible title does not relayout.
                    if (string.IsNullOrEmpty(value))
                    {
                        if (this.sliderPreset.TitleFront.Visibility)
                        {
                            this.sliderPreset.TitleFront.Hide();
                            UpdateLayout();
                        }
                    }
                    else
                    {
                        if (!this.sliderPreset.TitleFront.Visibility)
                        {
                            this.sliderPreset.TitleFront.Show();
                            UpdateLayout();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleLeftWidthProperty = BindableProperty.Create(nameof(TitleLeftWidth), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTitleLeftWidth = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateTitleLeftWidth;
        });

        /// <summary>
        /// The width of minus part title.<br />
        /// Based on cubic layout.
        /// </summary>
        public int TitleLeftWidth { get => (int)GetValue(TitleLeftWidthProperty); set => SetValue(TitleLeftWidthProperty, value); }

        private int privateTitleLeftWidth
        {
            // Unlike the other getters this throws rather than returning a default when the preset
            // has no left title, so reading TitleLeftWidth on such a preset raises
            // InvalidOperationException.
            get
            {
                if (this.sliderPreset.TitleFront != null)
                {
                    return this.sliderPreset.TitleFront.UnitSizeWidth;
                }
                else
                {
                    throw new InvalidOperationException("BasicSliderH doesn't support TitleLeft TextBox.");
                }
            }
            set
            {
                if (this.sliderPreset.TitleFront != null)
                {
                    this.sliderPreset.TitleFront.UnitSizeWidth = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleRightProperty = BindableProperty.Create(nameof(TitleRight), typeof(string), typeof(BasicSliderH), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTitleRight = (string)newValue;
        });

        /// <summary>
        /// Sets the Content with a plus part based on the slider component.<br />
        /// Right title is displayed in the plus part slider component.
        /// </summary>
        public string TitleRight { set => SetValue(TitleRightProperty, value); }

        private string privateTitleRight
        {
            set
            {
                if (this.sliderPreset.TitleBack != null)
                {
                    this.sliderPreset.TitleBack.Text = value;

                    // Same rule as the left title: visibility follows whether the text is empty,
                    // and layout is redone only on a change of visibility.
                    if (string.IsNullOrEmpty(value))
                    {
                        if (this.sliderPreset.TitleBack.Visibility)
                        {
                            this.sliderPreset.TitleBack.Hide();
                            UpdateLayout();
                        }
                    }
                    else
                    {
                        if (!this.sliderPreset.TitleBack.Visibility)
                        {
                            this.sliderPreset.TitleBack.Show();
                            UpdateLayout();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleRightWidthProperty = BindableProperty.Create(nameof(TitleRightWidth), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTitleRightWidth = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateTitleRightWidth;
        });

        /// <summary>
        /// The width of plus part title.<br />
        /// Based on cubic layout.
        /// </summary>
        public int TitleRightWidth { get => (int)GetValue(TitleRightWidthProperty); set => SetValue(TitleRightWidthProperty, value); }

        private int privateTitleRightWidth
        {
            // Throws when the preset has no right title, so TitleRightWidth cannot be read on such
            // a preset.
            get
            {
                if (this.sliderPreset.TitleBack != null)
                {
                    return this.sliderPreset.TitleBack.UnitSizeWidth;
                }
                else
                {
                    throw new InvalidOperationException("BasicSliderH doesn't support TitleRight TextBox.");
                }
            }
            set
            {
                if (this.sliderPreset.TitleBack != null)
                {
                    this.sliderPreset.TitleBack.UnitSizeWidth = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipPositionTypeProperty = BindableProperty.Create(nameof(TooltipPositionType), typeof(TooltipPositionTypes), typeof(BasicSliderH), typeof(TooltipPositionTypes).IsValueType ? Activator.CreateInstance(typeof(TooltipPositionTypes)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTooltipPositionType = (SliderPresetBase.TooltipPositionTypes)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var slider = bindable as BasicSliderH;
            return slider.privateTooltipPositionType;
        });

        /// <summary>
        /// Tooltip Positon type.
        /// </summary>
        public TooltipPositionTypes TooltipPositionType { get => (TooltipPositionTypes)GetValue(TooltipPositionTypeProperty); set => SetValue(TooltipPositionTypeProperty, value); }

        /// <summary>
        /// Tooltip
        /// </summary>
        public Tooltip Tooltip { get => sliderPreset.Slider?.Tooltip; }

        /// <summary>
        /// Without a Slider the getter returns 0 and the setter does nothing, so values set before
        /// a Slider exists are lost.
        /// </summary>
        private int privateMinValue
        {
            get => sliderPreset.Slider != null ? sliderPreset.Slider.MinValue : 0;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.MinValue = value;
                }
            }
        }

        private int privateMaxValue
        {
            get => sliderPreset.Slider != null ? sliderPreset.Slider.MaxValue : 0;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.MaxValue = value;
                }
            }
        }

        private int privateCurrentValue
        {
            get => sliderPreset.Slider != null ? sliderPreset.Slider.CurrentValue : 0;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.CurrentValue = value;
                }
            }
        }
        /// <summary>
        /// Falls back to 1 rather than 0 when no Slider exists.
        /// </summary>
        private int privateStep
        {
            get => sliderPreset.Slider != null ? sliderPreset.Slider.Step : 1;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.Step = value;
                }
            }
        }

        /// <summary>
        /// The value is stored in the preset, not in this control, so the getter reflects whatever
        /// the preset currently holds.
        /// </summary>
        private TooltipPositionTypes privateTooltipPositionType
        {
            get => sliderPreset.tooltipPositionType;
            set
            {
                // An unchanged value returns here without calling UpdateTooltipPositionType; an
                // incompatible orientation throws inside the check instead.
                if (!IsNewTooltipPositionTypeValid(value))
                {
                    return;
                }
                else
                {
                    sliderPreset.tooltipPositionType = value;
                    UpdateTooltipPositionType();
                }
            }
        }
        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleFrontPropertyMapProperty =
            BindableProperty.Create(nameof(TitleFrontPropertyMap), typeof(Dictionary<string, object>), typeof(BasicSliderH), typeof(Dictionary<string, object>).IsValueType ? Activator.CreateInstance(typeof(Dictionary<string, object>)) : null, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var slider = bindable as BasicSliderH;
                slider.privateTitleFrontPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// Sets the TitleLeft View Properties.
        /// </summary>
        public Dictionary<string, object> TitleFrontPropertyMap { set => SetValue(TitleFrontPropertyMapProperty, value); }

        private Dictionary<string, object> privateTitleFrontPropertyMap
        {
            set
            {
                // A null map is ignored and leaves the current title properties as they are.
                if (value == null)
                {
                    return;
                }

                if (this.sliderPreset.TitleFront != null)
                {
                    // Iterates over a ToList copy so keys can be removed from the caller's
                    // dictionary during the loop. Keys the title box refuses are removed from the
                    // passed dictionary itself, so the caller's map is changed.
                    foreach (KeyValuePair<string, object> index in value.ToList())
                    {
                        if (!this.sliderPreset.TitleFront.CanBeChanged(index.Key))
                        {
                            value.Remove(index.Key);
                        }
                    }
                    this.sliderPreset.TitleFront.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleBackPropertyMapProperty = BindableProperty.Create(
            nameof(TitleBackPropertyMap),
            typeof(Dictionary<string, object>),
            typeof(BasicSliderH),
            typeof(Dictionary<string, object>).IsValueType ? Activator.CreateInstance(typeof(Dictionary<string, object>)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var slider = bindable as BasicSliderH;
                slider.privateTitleBackPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// Sets the TitleRight View Properties.
        /// </summary>
        public Dictionary<string, object> TitleBackPropertyMap { set => SetValue(TitleBackPropertyMapProperty, value); }

        private Dictionary<string, object> privateTitleBackPropertyMap
        {
            set
            {
                // A null map is ignored.
                if (value == null)
                {
                    return;
                }

                if (this.sliderPreset.TitleBack != null)
                {
                    // Same filtering as the front map: the copy allows removal, and refused keys
                    // are deleted from the caller's dictionary before SetProperty.
                    foreach (KeyValuePair<string, object> index in value.ToList())
                    {
                        if (!this.sliderPreset.TitleBack.CanBeChanged(index.Key))
                        {
                            value.Remove(index.Key);
                        }
                    }
                    this.sliderPreset.TitleBack.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create(nameof(RootLayoutItemGap), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateRootLayoutItemGap = (int)newValue;
        });

        /// <summary>
        /// RootLayout's ItemGap value.
        /// </summary>
        public int RootLayoutItemGap { set => SetValue(RootLayoutItemGapProperty, value); }

        private int privateRootLayoutItemGap
        {
            set
            {
                if (this.sliderPreset.RootLayout != null)
                {
                    this.sliderPreset.RootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignmentProperty = BindableProperty.Create(nameof(RootLayoutAlignment), typeof(Aligns), typeof(BasicSliderH), typeof(Aligns).IsValueType ? Activator.CreateInstance(typeof(Aligns)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateRootLayoutAlignment = (Aligns)newValue;
        });

        /// <summary>
        /// RootLayout's inner item alignment.
        /// </summary>
        public Aligns RootLayoutAlignment { set => SetValue(RootLayoutAlignmentProperty, value); }

        private Aligns privateRootLayoutAlignment
        {
            set
            {
                if (this.sliderPreset.RootLayout != null)
                {
                    this.sliderPreset.RootLayout.LayoutParam.Align = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutPaddingProperty = BindableProperty.Create(nameof(RootLayoutPadding), typeof(Padding), typeof(BasicSliderH), typeof(Padding).IsValueType ? Activator.CreateInstance(typeof(Padding)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateRootLayoutPadding = (Padding)newValue;
        });

        /// <summary>
        /// RootLayout padding value.
        /// </summary>
        public Padding RootLayoutPadding { set => SetValue(RootLayoutPaddingProperty, value); }

        private Padding privateRootLayoutPadding
        {
            set
            {
                if (this.sliderPreset.RootLayout != null)
                {
                    this.sliderPreset.RootLayout.LayoutParam.Padding = value;
                }
            }
        }

        /// <summary>
        /// Set propertyName with bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipGapProperty = BindableProperty.Create(nameof(TooltipGap), typeof(int), typeof(BasicSliderH), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var slider = bindable as BasicSliderH;
            slider.privateTooltipGap = (int)newValue;
        });
 
        /// <summary>
        /// SetTooltip gap value.
        /// </summary>
        public int TooltipGap { set => SetValue(TooltipGapProperty, value); }

        /// <summary>
        /// The gap is applied as a vertical offset whose sign depends on the tooltip side: positive
        /// below the slider, negated above it. For Left or Right positions the value is ignored.
        /// The position is read when the gap is set, so changing TooltipPositionType later does not
        /// move an already applied gap.
        /// </summary>
        private int privateTooltipGap
        {
            set
            {
                if (this.sliderPreset.tooltip != null)
                {
                    if (this.TooltipPositionType == TooltipPositionTypes.Bottom)
                    {
                        this.sliderPreset.tooltip.UnitPositionY = value;
                    }
                    else if (this.TooltipPositionType == TooltipPositionTypes.Top)
                    {
                        // A gap of 8 gives UnitPositionY -8, lifting the tooltip above the track.
                        this.sliderPreset.tooltip.UnitPositionY = -value;
                    }
                }
            }
        }

        /// <summary>
        /// Color setting of TitleLeft property.
        /// </summary>
        internal Color TitleMinusTextColorInternal
        {
            get => sliderPreset.TitleFront?.TextColor;
            set
            {
                if (this.sliderPreset.TitleFront != null)
                {
                    this.sliderPreset.TitleFront.TextColor = value;
                }
            }
        }

        /// <summary>
        /// Color setting of TitleRight property.
        /// </summary>
        internal Color TitlePlusTextColorInternal
        {
            get => sliderPreset.TitleBack?.TextColor;
            set
            {
                if (this.sliderPreset.TitleBack != null)
                {
                    this.sliderPreset.TitleBack.TextColor = value;
                }
            }
        }

        /// <summary>
        /// Sets theme of left area's overlay color to given theme color id.
        /// </summary>
        [Obsolete("TitleLeftThemeTextColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.TitleMinusTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TitleLeftThemeTextColorChip
        {
            get
            {
                if (this.sliderPreset.TitleFront != null)
                {
                    return this.sliderPreset.TitleFront.ThemeColor["TextColor"].ColorChip;
                }
                return null;
            }
            set
            {
                if (this.sliderPreset.TitleFront != null)
                {
                    this.sliderPreset.TitleFront.ThemeColor["TextColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// Sets theme of right area's overlay color to given theme color id.
        /// </summary>
        [Obsolete("TitleRightThemeTextColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.TitlePlusTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TitleRightThemeTextColorChip
        {
            get
            {
                if (this.sliderPreset.TitleBack != null)
                {
                    return this.sliderPreset.TitleBack.ThemeColor["TextColor"].ColorChip;
                }
                return null;
            }
            set
            {
                if (this.sliderPreset.TitleBack != null)
                {
                    this.sliderPreset.TitleBack.ThemeColor["TextColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// Color setting of TitleLeft area's IndicatorFront image view's Overlay color.
        /// </summary>
        internal Color IndicatorMinusOverlayColorInternal
        {
            get => sliderPreset.IndicatorFront?.OverlayColor;
            set
            {
                if (this.sliderPreset.IndicatorFront != null)
                {
                    this.sliderPreset.IndicatorFront.OverlayColor = value;
                }
            }
        }
        /// <summary>
        /// Sets theme of left area indicator's overlay color to given theme color id.
        /// </summary>
        [Obsolete("IndicatorLeftThemeOverlayColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.IndicatorMinusOverlayThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IndicatorLeftThemeOverlayColorChip
        {
            get
            {
                if (this.sliderPreset.IndicatorFront != null)
                {
                    return this.sliderPreset.IndicatorFront.ThemeColor["OverlayColor"].ColorChip;
                }
                return null;
            }
            set
            {
                if (this.sliderPreset.IndicatorFront != null)
                {
                    this.sliderPreset.IndicatorFront.ThemeColor["OverlayColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// Color setting of TitleRight area's IndicatorBack image view's Overlay color.
        /// </summary>
        internal Color IndicatorPlusOverlayColorInternal
        {
            get => sliderPreset.IndicatorBack?.OverlayColor;
            set
            {
                if (this.sliderPreset.IndicatorBack != null)
                {
                    this.sliderPreset.IndicatorBack.OverlayColor = value;
                }
            }
        }

        /// <summary>
        /// Sets theme of right area indicator's overlay color to given theme color id.
        /// </summary>
        [Obsolete("IndicatorRightThemeOverlayColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.IndicatorPlusOverlayThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IndicatorRightThemeOverlayColorChip
        {
            get
            {
                if (this.sliderPreset.IndicatorBack != null)
                {
                    return this.sliderPreset.IndicatorBack.ThemeColor["OverlayColor"].ColorChip;
                }
                return null;
            }
            set
            {
                if (this.sliderPreset.IndicatorBack != null)
                {
                    this.sliderPreset.IndicatorBack.ThemeColor["OverlayColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// CurrentBar color setting of the Slider component.
        /// </summary>
        internal Color CurrentBarColorInternal
        {
            get => sliderPreset.Slider?.indicator.BarColor;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.indicator.BarColor = value;
                }
            }
        }

        /// <summary>
        /// TrackBar color setting of the Slider component.
        /// </summary>
        internal Color TrackBarColorInternal
        {
            get => sliderPreset.Slider?.track.BarColor;
            set
            {
                if (this.sliderPreset.Slider != null)
                {
                    this.sliderPreset.Slider.track.BarColor = value;
                }
            }
        }

        internal SliderPresetBase sliderPreset = null;
        /// <summary>
        /// This is an EventArgs for ValueChangedEvent.
        /// </summary>
        // @cond internal_class
        public class ValueChangedArgs : EventArgs
        {
            public int CurrentValue;
            public PanGestureState.DragAndDropMode DragAndDropMode;
            public bool IsTouchEvent;
        }
        // @endcond


        /// <summary>
        /// ValueChangedEventHandler
        /// </summary>
        /// <since_tizen> 5.5 </since_tizen>
        public event EventHandler<ValueChangedArgs> ValueChangedEvent
        {
            add
            {
                valueChangedHandler += value;
            }

            remove
            {
                valueChangedHandler -= value;
            }
        }

        EventHandler<ValueChangedArgs> valueChangedHandler = null;

        /// <summary>
        /// Creates a horizontal basic slider with the given preset.
        /// </summary>
        /// <param name="preset">Component preset name.( C_BasicSliderH_01, etc)</param>
        /// <since_tizen> 5.5 (No Guarantee) </since_tizen>
        /// <remarks>
        /// Developer support program feature for UX team and feedback purpose. It can change without any prior notice. Not for commercial usage.
        /// </remarks>
        public BasicSliderH(string preset = "C_BasicSliderH_01") : base(preset)
        {
            this.WheelEvent += OnWheelEvent;
        }

        /// <summary>
        /// The update layout method.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // sliderPreset.Slider is used without a null check here, unlike the other members, so
            // this method requires a preset with a Slider.
            if (this.sliderPreset.Slider.Tooltip != null)
            {
                sliderPreset.Slider.Tooltip.UpdateLayout();
            }
        }

        /// <summary>
        /// This function is called when the component gain the focus.
        /// </summary>
        /// <since_tizen> 5.5 (No Guarantee) </since_tizen>
        /// <remarks>
        /// Developer support program feature for UX team and feedback purpose. It can change without any prior notice. Not for commercial usage.
        /// </remarks>
        public override void OnFocusGained()
        {
            // The tooltip only appears on focus when its label has text; an empty or null label
            // keeps it hidden.
            if (sliderPreset.Slider != null && sliderPreset.Slider.Tooltip != null && sliderPreset.Slider.Tooltip.Label != null && sliderPreset.Slider.Tooltip.Label.Length != 0)
            {
                sliderPreset.Slider.Tooltip.ShowWithAppearAnimation();
            }
        }

        /// <summary>
        /// This function is called when the component lost the focus.
        /// </summary>
        /// <since_tizen> 5.5 (No Guarantee) </since_tizen>
        /// <remarks>
        /// Developer support program feature for UX team and feedback purpose. It can change without any prior notice. Not for commercial usage.
        /// </remarks>
        public override void OnFocusLost()
        {
            // Hiding does not check the label, so a tooltip shown earlier is always dismissed when
            // focus is lost.
            if (sliderPreset.Slider != null && sliderPreset.Slider.Tooltip != null)
            {
                sliderPreset.Slider.Tooltip.HideWithDisappearAnimation();
            }
        }

        /// <summary>
        /// Receives key events of the Component and basicSlider.<br />
        /// Only the "Left, Right" key event of the PresetH part is processed.<br />
        /// For components focused without key input, OnKey is not called.
        /// </summary>
        /// <param name="key">A touched key.</param>
        /// <returns>True if key is processed.</returns>
        /// <since_tizen> 5.5 (No Guarantee) </since_tizen>
        /// <remarks>
        /// Developer support program feature for UX team and feedback purpose. It can change without any prior notice. Not for commercial usage.
        /// </remarks>
        public override bool OnKey(Key key)
        {
            // A disabled slider ignores every key, so focus navigation can still move away with
            // Left/Right.
            if (Disabled)
            {
                return false;
            }

            // Only the Down state moves the value; Up events return false so one press gives one
            // step.
            if (key.State == Key.StateType.Down)
            {
                if (key.KeyPressedName == "Left" || key.KeyPressedName == "Right")
                {
                    // Arrow keys are only handled when the preset name contains "SliderH", so a
                    // vertical preset loaded in this class does not react to Left/Right.
                    if (presetName.Contains("SliderH"))
                    {
                        return UpdateCurrentValue(key.KeyPressedName);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// You can take the DisposeType as an argument to customize what process to release.<br />
        /// If it is called by calling Dispose directly (Dispose), it releases the managed object and the unmanaged object. <br />
        /// When called through Finalizer (Object Garbage Collection), only unmanaged objects are released under managed objects.
        /// </summary>
        /// <param name="type">DisposeType given when disposing</param>
        /// <since_tizen> 5.5 (No Guarantee) </since_tizen>
        /// <remarks>
        /// Developer support program feature for UX team and feedback purpose. It can change without any prior notice. Not for commercial usage.
        /// </remarks>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated Dispose calls return early so the handlers are not removed twice and
            // sliderPreset is not read after being cleared.
            if (this.disposed)
            {
                return;
            }

            // Handlers are only removed for an explicit Dispose. Each removal mirrors a
            // subscription made in InitializeComponent and the wheel handler from the constructor,
            // so a handler added in one place needs its matching removal here.
            if (type == DisposeTypes.Explicit)
            {
                if (sliderPreset.IndicatorFront != null)
                {
                    sliderPreset.IndicatorFront.Execute -= OnIndicatorFrontExecute;
                }

                if (sliderPreset.IndicatorBack != null)
                {
                    sliderPreset.IndicatorBack.Execute -= OnIndicatorBackExecute;
                }

                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.ValueChangedEvent -= OnSliderValueChangedEvent;
                    sliderPreset.Slider.PressEvent -= OnSliderPressEvent;
                }
                this.WheelEvent -= OnWheelEvent;
            }
            base.Dispose(type);
            // Cleared after base.Dispose, because the base disposal may still go through members
            // that read sliderPreset.
            sliderPreset = null;
        }

        /// <summary>
        /// Initialize basicSlider component according to sliderPreset.
        /// </summary>
        /// <param name="preset">slider preset base</param>
        // @cond internal_function
        internal override void InitializeComponent(PresetBase preset)
        {
            if ((preset as SliderPresetBase) == null)
            {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }

            if (this.sliderPreset != null)
            {
                return;
            }
            this.sliderPreset = (SliderPresetBase)preset;

            if (sliderPreset.IndicatorFront != null)
            {
                sliderPreset.IndicatorFront.Execute += OnIndicatorFrontExecute;
            }

            if (sliderPreset.IndicatorBack != null)
            {
                sliderPreset.IndicatorBack.Execute += OnIndicatorBackExecute;
            }

            if (sliderPreset.Slider != null)
            {
                sliderPreset.Slider.ValueChangedEvent += OnSliderValueChangedEvent;
                sliderPreset.Slider.PressEvent += OnSliderPressEvent;
            }
        }

        /// <summary>
        /// Mouse wheel input is turned into a synthetic Left/Right key-down and sent through OnKey,
        /// so the wheel follows the same Disabled check, clamping and animation as the arrow keys.
        /// A null name means the wheel event has no horizontal meaning, and false leaves it
        /// unhandled.
        /// </summary>
        private bool OnWheelEvent(object source, View.WheelEventArgs e)
        {
            string name = GestureDetector.Instance.ConvertWheelEventToHorizontal(e, true);
            if (name is null)
            {
                return false;
            }
            // Only the key name and state are filled; OnKey reads nothing else from the key.
            Key key = new Key { KeyPressedName = name, State = Key.StateType.Down };

            return OnKey(key);
        }

        /// <summary>
        /// Pressing the track gives this control focus if it does not already have it.
        /// </summary>
        private void OnSliderPressEvent(object sender, EventArgs e)
        {
            if (!Focused)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
        }

        /// <summary>
        /// Forwards the inner slider's change to this control's subscribers. A touch-driven change
        /// takes focus first, so the tooltip and key handling follow the slider the user touched.
        /// </summary>
        private void OnSliderValueChangedEvent(object sender, Slider.ValueChangedArgs e)
        {
            if (!Focused)
            {
                if (e.IsTouchEvent)
                {
                    FocusManager.Instance.SetCurrentFocusView(this);
                }
            }

            // IsTouchEvent is passed on as the inner slider reported it.
            ValueChangedArgs args = new ValueChangedArgs{ CurrentValue = e.CurrentValue, IsTouchEvent = e.IsTouchEvent, DragAndDropMode = e.DragAndDropMode}; 

            valueChangedHandler?.Invoke(this, args);
        }

        /// <summary>
        /// Activating the minus indicator takes focus and then decreases the value by one Step, the
        /// same path as the Left key.
        /// </summary>
        private void OnIndicatorFrontExecute(object sender, ExecuteEventArgs e)
        {
            if (!Focused)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }

            ReduceCurrentValue();
        }

        /// <summary>
        /// Activating the plus indicator takes focus and then increases the value by one Step, the
        /// same path as the Right key.
        /// </summary>
        private void OnIndicatorBackExecute(object sender, ExecuteEventArgs e)
        {
            if (!Focused)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }

            IncreaseCurrentValue();
        }

        /// <summary>
        /// Plays the indicator on the side the value moved toward: true plays IndicatorFront
        /// (decrease), false plays IndicatorBack (increase). Any running indicator animation is
        /// stopped first, so only one side animates at a time.
        /// </summary>
        private void DoAnimation(bool isUp)
        {
            StopAndDisposeAnimation();

            if (isUp)
            {
                if (sliderPreset.IndicatorFront != null)
                {
                    sliderPreset.IndicatorFront.Play();
                }
            }
            else
            {
                if (sliderPreset.IndicatorBack != null)
                {
                    sliderPreset.IndicatorBack.Play();
                }
            }
        }

        /// <summary>
        /// Stops both indicator animations with StopFinal, so a new press does not overlap a
        /// previous one.
        /// </summary>
        private void StopAndDisposeAnimation()
        {
            if (sliderPreset.IndicatorFront != null)
            {
                sliderPreset.IndicatorFront.Stop(FrameImageBox.EndActions.StopFinal);
            }

            if (sliderPreset.IndicatorBack != null)
            {
                sliderPreset.IndicatorBack.Stop(FrameImageBox.EndActions.StopFinal);
            }
        }
       
        /// <summary>
        /// Returns false when the position is unchanged, so the setter skips a redundant preset
        /// update. Throws when switching between the horizontal pair (Top/Bottom) and the vertical
        /// pair (Left/Right), because the preset keeps one orientation for its lifetime.
        /// </summary>
        private bool IsNewTooltipPositionTypeValid(TooltipPositionTypes newValue)
        {
            if (sliderPreset.tooltipPositionType == newValue)
            {
                return false;
            }

            if ((sliderPreset.tooltipPositionType == TooltipPositionTypes.Top ||
                 sliderPreset.tooltipPositionType == TooltipPositionTypes.Bottom) &&
                (newValue == TooltipPositionTypes.Left || newValue == TooltipPositionTypes.Right))
            {
                throw new InvalidOperationException("Horizontal slider doesn't support to arrange Tooltip on Left/Right side.");
            }

            else if ((sliderPreset.tooltipPositionType == TooltipPositionTypes.Left ||
                      sliderPreset.tooltipPositionType == TooltipPositionTypes.Right) &&
                     (newValue == TooltipPositionTypes.Top || newValue == TooltipPositionTypes.Bottom))
            {
                throw new InvalidOperationException("Vertical slider doesn't support to arrange Tooltip on Top/Bottom side.");
            }

            return true;
        }

        /// <summary>
        /// Maps the "Left" key to a decrease and "Right" to an increase; any other name changes
        /// nothing and returns false, so the key is left for other handlers.
        /// </summary>
        private bool UpdateCurrentValue(string keyName)
        {
            bool ret = false;
            if (keyName == "Left")
            {
                ret = ReduceCurrentValue();
            }
            else if (keyName == "Right")
            {
                ret = IncreaseCurrentValue();
            }

            return ret;
        }

        /// <summary>
        /// Moves the value up by one Step and clamps it at MaxValue, so with Min 0, Max 10, Step 3
        /// and Current 9 the result is 10, not 12. Returns false when the value is already at or
        /// above MaxValue, so the key is not consumed at the edge and the indicator does not
        /// animate.
        /// </summary>
        private bool IncreaseCurrentValue()
        {
            bool ret = false;
            // The check uses the current bound values, so if MinValue is greater than MaxValue
            // both directions can refuse to move.
            if (CurrentValue < MaxValue)
            {
                // The plus-side indicator (IndicatorBack) is played; DoAnimation(false) selects
                // it.
                DoAnimation(false);

                // Clamping here keeps CurrentValue from passing MaxValue when Step does not divide
                // the range evenly.
                if (CurrentValue + Step > MaxValue)
                {
                    CurrentValue = MaxValue;
                }
                else
                {
                    CurrentValue += Step;
                }

                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Moves the value down by one Step and clamps it at MinValue, so with Min 0, Step 3 and
        /// Current 2 the result is 0, not -1. Returns false at or below MinValue, so the key is not
        /// consumed at the edge.
        /// </summary>
        private bool ReduceCurrentValue()
        {
            bool ret = false;
            if (CurrentValue > MinValue)
            {
                // The minus-side indicator (IndicatorFront) is played; DoAnimation(true) selects
                // it.
                DoAnimation(true);

                if (CurrentValue - Step < MinValue)
                {
                    CurrentValue = MinValue;
                }
                else
                {
                    CurrentValue -= Step;
                }

                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Pushes the stored position type back into the preset so it rearranges the tooltip.
        /// </summary>
        private void UpdateTooltipPositionType()
        {
            sliderPreset.UpdateTooltipPosition(sliderPreset.tooltipPositionType);
        }
        // @endcond
    }
}
