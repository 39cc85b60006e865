namespace Tizen.TV.FLUX.Component
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Tizen.NUI;
    using Tizen.NUI.Binding;
    using Tizen.NUI.BaseComponents;
    using FluxView = Tizen.TV.FLUX.FluxView;

    /// <summary>
    /// BasicSliderV component.
    /// BasicSliderV component is a seekbar for vertical.
    /// </summary>
    public class BasicSliderV : Component
    {
        /// <summary>
        /// BindableProperty for MinValue.
        /// Note that Min value need to be set lower than Max value.
        /// </summary>
        /// <example>
        /// This is a example of how to set MinValue.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.MinValue = 0;
        /// mySlider.MaxValue = 10;
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinValueProperty =
            BindableProperty.Create(nameof(MinValue), typeof(int), typeof(BasicSliderV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateMinValue = (int)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                return current.privateMinValue;
            });

        /// <summary>
        /// BindableProperty for MaxValue.
        /// Note that Max value need to be set larger than Min value.
        /// </summary>
        ///
        /// <example>
        /// This is a example of how to set MaxValue.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.MinValue = 0;
        /// mySlider.MaxValue = 10;
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxValueProperty =
            BindableProperty.Create(nameof(MaxValue), typeof(int), typeof(BasicSliderV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateMaxValue = (int)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                return current.privateMaxValue;
            });

        /// <summary>
        /// BindableProperty for CurrentValue.
        /// </summary>
        /// <example>
        /// This is a example of how to set CurrentValue.
        /// <code>
        /// mySlider.CurrentValue = 4;
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueProperty =
            BindableProperty.Create(nameof(CurrentValue), typeof(int), typeof(BasicSliderV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateCurrentValue = (int)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                return current.privateCurrentValue;
            });

        /// <summary>
        /// BindableProperty for Step.
        /// Note that value is treated as absolute value.
        /// </summary>
        /// <example>
        /// This is a example of how to set Step.
        /// <code>
        /// mySlider.Step = 2;
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StepProperty =
            BindableProperty.Create(nameof(Step), typeof(int), typeof(BasicSliderV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateStep = (int)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                return current.privateStep;
            });

        /// <summary>
        /// BindableProperty for TooltipLabel.
        /// </summary>
        /// <example>
        /// This is a example of how to set TooltipLabel.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.TooltipLabel = "Tooltip";
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipLabelProperty =
            BindableProperty.Create(nameof(TooltipLabel), typeof(string), typeof(BasicSliderV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTooltipLabel = (string)newValue;
            });

        /// <summary>
        /// BindableProperty for TrackPreset.
        /// </summary>
        /// <example>
        /// This is a example of how to set TrackPreset.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.TrackPreset = "_Track_Preset";
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TrackPresetProperty =
            BindableProperty.Create(nameof(TrackPreset), typeof(string), typeof(BasicSliderV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTrackPreset = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                return current.privateTrackPreset;
            });

        /// <summary>
        /// BindableProperty for IndicatorPreset.
        /// </summary>
        /// <example>
        /// This is a example of how to set IndicatorPreset.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.IndicatorPreset = "_Indicator_Preset";
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IndicatorPresetProperty =
            BindableProperty.Create(nameof(IndicatorPreset), typeof(string), typeof(BasicSliderV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateIndicatorPreset = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                return current.privateIndicatorPreset;
            });

        /// <summary>
        /// BindableProperty for TitleTop.
        /// </summary>
        /// <example>
        /// This is a example of how to set TitleTop.
        /// <code>
        /// mySlider.TitleTop = "Top";
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleTopProperty =
            BindableProperty.Create(nameof(TitleTop), typeof(string), typeof(BasicSliderV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTitleTop = (string)newValue;
            });

        /// <summary>
        /// BindableProperty for TitleBottom.
        /// </summary>
        /// <example>
        /// This is a example of how to set TitleBottom.
        /// <code>
        /// mySlider.TitleBottom = "Bottom";
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleBottomProperty =
            BindableProperty.Create(nameof(TitleBottom), typeof(string), typeof(BasicSliderV), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTitleBottom = (string)newValue;
            });

        /// <summary>
        /// BindableProperty for TooltipPositionType.
        /// </summary>
        /// <example>
        /// This is a example of how to set TooltipPositionType.
        /// <code>
        /// mySlider.TooltipPositionType = LeftOrTop;
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipPositionTypeProperty =
            BindableProperty.Create(nameof(TooltipPositionType), typeof(SliderPresetBase.TooltipPositionTypes), typeof(BasicSliderV), default(SliderPresetBase.TooltipPositionTypes), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTooltipPositionType = (SliderPresetBase.TooltipPositionTypes)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                return current.privateTooltipPositionType;
            });

        /// <summary>
        /// BindableProperty for TitleBottomPropertyMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleBottomPropertyMapProperty =
            BindableProperty.Create(nameof(TitleBottomPropertyMap), typeof(Dictionary<string, object>), typeof(BasicSliderV), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTitleBottomPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// BindableProperty for TitleTopPropertyMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleTopPropertyMapProperty =
            BindableProperty.Create(nameof(TitleTopPropertyMap), typeof(Dictionary<string, object>), typeof(BasicSliderV), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTitleTopPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// BindableProperty for RootLayoutItemGap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutItemGapProperty =
            BindableProperty.Create(nameof(RootLayoutItemGap), typeof(int), typeof(BasicSliderV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateRootLayoutItemGap = (int)newValue;
            });

        /// <summary>
        /// BindableProperty for RootLayoutAlignment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignmentProperty =
            BindableProperty.Create(nameof(RootLayoutAlignment), typeof(Aligns), typeof(BasicSliderV), default(Aligns), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateRootLayoutAlignment = (Aligns)newValue;
            });

        /// <summary>
        /// BindableProperty for RootLayoutPadding.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutPaddingProperty =
            BindableProperty.Create(nameof(RootLayoutPadding), typeof(Padding), typeof(BasicSliderV), default(Padding), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateRootLayoutPadding = (Padding)newValue;
            });

        /// <summary>
        /// BindableProperty for TooltipGap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipGapProperty =
            BindableProperty.Create(nameof(TooltipGap), typeof(int), typeof(BasicSliderV), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicSliderV current = (BasicSliderV)bindable;
                current.privateTooltipGap = (int)newValue;
            });

        /// <summary>
        /// Occurs when IndicatorUp or IndicatorDown clicked.
        /// </summary>
        /// <example>
        /// This is a example of how to get value changing event.
        /// <code>
        /// mySlider.ValueChangedEvent += (s,e) =>
        /// {
        ///     int value = e.CurrentValue;
        /// };
        /// </code>
        /// </example>
        public event EventHandler<ValueChangedArgs> ValueChangedEvent
        {
            // A custom accessor onto a private delegate. It is invoked only from
            // OnSliderValueChangedEvent, so subscribers hear about slider value changes only.
            add
            {
                valueChangedHandler += value;
            }
            remove
            {
                valueChangedHandler -= value;
            }
        }

        internal SliderPresetBase sliderPreset = null;
        private EventHandler<ValueChangedArgs> valueChangedHandler = null;

        /// <summary>
        /// Creates new BasicSliderV.
        /// </summary>
        /// <param name="preset">Name of preset which is predefined in FLUX.</param>
        /// <example>
        /// This is a example of how to create BasicSliderV.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// </code>
        /// </example>
        public BasicSliderV(string preset = "C_BasicSliderV_01") : base(preset, null)
        {
            // Wheel input is routed through OnKey. The handler is removed on explicit dispose.
            WheelEvent += OnWheelEvent;
        }

        /// <summary>
        /// UpdateLayout function. Call when size and position of view is changed.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();

            // Slider Tooltip should updated after parent's(Slider) layout is updated.
            if (sliderPreset.Slider.Tooltip != null)
            {
                sliderPreset.Slider.Tooltip.UpdateLayout();
            }
        }

        /// <summary>
        /// OnFocusGained of this component.
        /// </summary>
        public override void OnFocusGained()
        {
            if (sliderPreset.Slider != null && sliderPreset.Slider.Tooltip != null)
            {
                // Tooltip shows up(Focus mode)
                if (sliderPreset.Slider.Tooltip.Label != null && sliderPreset.Slider.Tooltip.Label.Length > 0)
                {
                    sliderPreset.Slider.Tooltip.ShowWithAppearAnimation();
                }
            }
        }

        /// <summary>
        /// OnFocusLost of this component.
        /// </summary>
        public override void OnFocusLost()
        {
            if (sliderPreset.Slider != null && sliderPreset.Slider.Tooltip != null)
            {
                // Tooltip hides(Focus mode)
                sliderPreset.Slider.Tooltip.HideWithDisappearAnimation();
            }
        }

        /// <summary>
        /// This function is for key handling.
        /// </summary>
        /// <param name="key">Key event.</param>
        /// <returns>True if event is consumed and doesn't propagate to next.</returns>
        public override bool OnKey(Key key)
        {
            // A disabled slider consumes no keys, and through OnWheelEvent no wheel input either,
            // so the value cannot change from input.
            if (this.Disabled)
            {
                return false;
            }

            if (key.State == Key.StateType.Down)
            {
                // The vertical key name is used, so only Up/Down are handled here. Left/Right fall
                // through and return false, leaving them to focus navigation.
                string keyName = key.KeyPressedNameInVerticalDirection();
                if (keyName == "Up" || keyName == "Down")
                {
                    // Up/Down only change the value when the preset name contains "SliderV". Under
                    // any other preset the keys are not consumed and can move focus.
                    if (presetName.Contains("SliderV"))
                    {
                        return UpdateCurrentValue(keyName);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        protected override void Dispose(DisposeTypes type)
        {
            // Guards against a second dispose. Handlers are detached only on explicit dispose,
            // before base.Dispose, while the preset parts still exist.
            if (this.disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                // Each unsubscription mirrors a subscription made in InitializeComponent and uses
                // the same null checks, so parts missing at init are skipped here too.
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

                WheelEvent -= OnWheelEvent;
            }

            base.Dispose(type);

            // Cleared after base disposal. Afterwards every member that dereferences sliderPreset
            // would throw, so the component must not be used once disposed.
            sliderPreset = null;
        }

        /// <summary>
        /// Min Value. This should be less than Max Value.
        /// </summary>
        /// <example>
        /// This is a example of how to set MinValue.
        /// <code>
        /// mySlider.MinValue = 0;
        /// </code>
        /// </example>
        public int MinValue
        {
            get
            {
                return (int)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }

        /// <summary>
        /// Max value. This should be larger than Min Value.
        /// </summary>
        /// <example>
        /// This is a example of how to set MaxValue.
        /// <code>
        /// mySlider.MaxValue = 10;
        /// </code>
        /// </example>
        public int MaxValue
        {
            get
            {
                return (int)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }


        /// <summary>
        /// Current value. This should be larger than Min Value, But less than Max Value.
        /// </summary>
        /// <example>
        /// This is a example of how to set CurrentValue.
        /// <code>
        /// mySlider.CurrentValue = 3;
        /// </code>
        /// </example>
        public int CurrentValue
        {
            get
            {
                return (int)GetValue(CurrentValueProperty);
            }
            set
            {
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// Step.
        /// </summary>
        /// <example>
        /// This is a example of how to set Step.
        /// <code>
        /// mySlider.Step = 2;
        /// </code>
        /// </example>
        public int Step
        {
            get
            {
                return (int)GetValue(StepProperty);
            }
            set
            {
                SetValue(StepProperty, value);
            }
        }

        /// <summary>
        /// Tooltip label.
        /// </summary>
        /// <example>
        /// This is a example of how to set TooltipLabel.
        /// <code>
        /// mySlider.TooltipLabel = "Tooltip";
        /// </code>
        /// </example>
        public string TooltipLabel
        {
            set
            {
                SetValue(TooltipLabelProperty, value);
            }
        }

        /// <summary>
        /// Handle UnitSize in BasicSliderV 's Slider.
        /// </summary>
        /// <example>
        /// This is a example of how to set HandleUnitSize.
        /// <code>
        /// mySlider.HandleUnitSize = new UnitSize(44, 16);
        /// </code>
        /// </example>
        public UnitSize HandleUnitSize
        {
            get
            {
                // Returns null when the preset has no slider part. Setting does nothing in that
                // case.
                return sliderPreset.Slider?.handle.UnitSize;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.handle.UnitSize = value;
                }
            }
        }

        /// <summary>
        /// Track preset.
        /// </summary>
        /// <example>
        /// This is a example of how to set TrackPreset.
        /// <code>
        /// mySlider.TrackPreset = "_Track_Preset";
        /// </code>
        /// </example>
        public string TrackPreset
        {
            get
            {
                return (string)GetValue(TrackPresetProperty);
            }
            set
            {
                SetValue(TrackPresetProperty, value);
            }
        }

        /// <summary>
        /// Indicator preset.
        /// </summary>
        /// <example>
        /// This is a example of how to set IndicatorPreset.
        /// <code>
        /// mySlider.IndicatorPreset = "_Indicator_Preset";
        /// </code>
        /// </example>
        public string IndicatorPreset
        {
            get
            {
                return (string)GetValue(IndicatorPresetProperty);
            }
            set
            {
                SetValue(IndicatorPresetProperty, value);
            }
        }

        /// <summary>
        /// Text in TitleTop.
        /// </summary>
        /// <example>
        /// This is a example of how to set TitleTop.
        /// <code>
        /// mySlider.TitleTop = "Top";
        /// </code>
        /// </example>
        public string TitleTop
        {
            set
            {
                SetValue(TitleTopProperty, value);
            }
        }

        /// <summary>
        /// Text in TitleBottom.
        /// </summary>
        /// <example>
        /// This is a example of how to set TitleBottom.
        /// <code>
        /// mySlider.TitleBottom = "Bottom";
        /// </code>
        /// </example>
        public string TitleBottom
        {
            set
            {
                SetValue(TitleBottomProperty, value);
            }
        }

        /// <summary>
        /// TooltipPositionType of BasicSliderV.
        /// </summary>
        /// <example>
        /// This is a example of how to set TooltipPositionType.
        /// <code>
        /// mySlider.TooltipPositionType = LeftOrTop;
        /// </code>
        /// </example>
        public SliderPresetBase.TooltipPositionTypes TooltipPositionType
        {
            get
            {
                return (SliderPresetBase.TooltipPositionTypes)GetValue(TooltipPositionTypeProperty);
            }
            set
            {
                SetValue(TooltipPositionTypeProperty, value);
            }
        }

        /// <summary>
        /// A property map of TitleBottom.
        /// Property map of TitleBottom consists of all or some of key-values in BasicSliderVRoot's child properties(except Text property).
        /// </summary>
        /// <example>
        /// How to set TitleBottomPropertyMap, TitleColor to green.
        /// <code>
        /// Color myTitleColor = new Color(0.0f, 1.0f, 0.0f, 1.0f);
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.TitleBottom = "Title";
        /// mySlider.TitleBottomPropertyMap = new Dictionary&lt;string, object&gt;
        /// {
        ///     { "TextColor", myTitleColor },
        /// };
        /// </code>
        /// </example>
        public Dictionary<string, object> TitleBottomPropertyMap
        {
            set
            {
                SetValue(TitleBottomPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// A property map of TitleTop.
        /// Property map of TitleTop consists of all or some of key-values in BasicSliderVRoot's child properties(except Text property).
        /// </summary>
        /// <example>
        /// How to set TitleTopPropertyMap, TitleColor to green.
        /// <code>
        /// Color myTitleColor = new Color(0.0f, 1.0f, 0.0f, 1.0f);
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.TitleTop = "Title";
        /// mySlider.TitleTopPropertyMap = new Dictionary&lt;string, object&gt;
        /// {
        ///     { "TextColor", myTitleColor },
        /// };
        /// </code>
        /// </example>
        public Dictionary<string, object> TitleTopPropertyMap
        {
            set
            {
                SetValue(TitleTopPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Root layout's layout param for ItemGap. Note that following property influence between 3 children in root layout, TitleBack, Slider, Tooltip.
        /// </summary>
        /// <example>
        /// How to set 50 for RootLayoutItemGap.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.RootLayoutItemGap = 50;
        /// </code>
        /// </example>
        public int RootLayoutItemGap
        {
            set
            {
                SetValue(RootLayoutItemGapProperty, value);
            }
        }

        /// <summary>
        /// Root layout's layout param for Align. Note that following property influence between 3 children in root layout, TitleBack, Slider, Tooltip.
        /// </summary>
        /// <example>
        /// How to set RootLayoutAlignment.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.RootLayoutAlignment = yourAlign;
        /// </code>
        /// </example>
        public Aligns RootLayoutAlignment
        {
            set
            {
                SetValue(RootLayoutAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Root layout's layout param for Padding. Note that following property influence between 3 children in root layout, TitleBack, Slider, Tooltip.
        /// </summary>
        /// <example>
        /// How to set Padding for RootLayoutPadding.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.RootLayoutPadding = new Padding(35, 35, 35, 35);
        /// </code>
        /// </example>
        public Padding RootLayoutPadding
        {
            set
            {
                SetValue(RootLayoutPaddingProperty, value);
            }
        }

        /// <summary>
        /// Tooltip view's TranslationX. Note that this is unit gap from Slider.
        /// </summary>
        /// <example>
        /// How to set 100 for TooltipGap.
        /// <code>
        /// BasicSliderV mySlider = new BasicSliderV();
        /// mySlider.TooltipGap = 100;
        /// </code>
        /// </example>
        public int TooltipGap
        {
            set
            {
                SetValue(TooltipGapProperty, value);
            }
        }

        private int privateMinValue
        {
            get
            {
                // Without a slider part the value reads as 0, and setting it does nothing. The
                // bindable default creators read these getters, so the default reflects the
                // preset's slider.
                return sliderPreset.Slider != null ? sliderPreset.Slider.MinValue : 0;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.MinValue = value;
                }
            }
        }

        private int privateMaxValue
        {
            get
            {
                return sliderPreset.Slider != null ? sliderPreset.Slider.MaxValue : 0;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.MaxValue = value;
                }
            }
        }

        private int privateCurrentValue
        {
            get
            {
                return sliderPreset.Slider != null ? sliderPreset.Slider.CurrentValue : 0;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.CurrentValue = value;
                }
            }
        }

        private int privateStep
        {
            get
            {
                // Without a slider part, Step reads as 1, unlike the other numeric values, which
                // read as 0.
                return sliderPreset.Slider != null ? sliderPreset.Slider.Step : 1;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.Step = value;
                }
            }
        }

        private string privateTooltipLabel
        {
            set
            {
                // The label is set only when both sliderPreset.Tooltip and Slider.Tooltip exist.
                // If either is missing the text is dropped silently, and it is not applied later.
                if (sliderPreset.Slider != null && sliderPreset.Tooltip != null && sliderPreset.Slider.Tooltip != null)
                {
                    sliderPreset.Slider.Tooltip.Label = value;
                }
            }
        }

        private string privateTrackPreset
        {
            get
            {
                return sliderPreset.Slider?.TrackPreset;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.TrackPreset = value;
                }
            }
        }

        private string privateIndicatorPreset
        {
            get
            {
                return sliderPreset.Slider?.IndicatorPreset;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.IndicatorPreset = value;
                }
            }
        }

        private string privateTitleTop
        {
            set
            {
                if (sliderPreset.TitleBack != null)
                {
                    sliderPreset.TitleBack.Text = value;
                    // Null or empty text hides the top title, and any other text shows it. The
                    // layout is recomputed only when visibility actually flips, because a hidden
                    // title changes the space the root layout hands to the slider and tooltip.
                    if (string.IsNullOrEmpty(value))
                    {
                        if (sliderPreset.TitleBack.Visibility == true)
                        {
                            sliderPreset.TitleBack.Hide();
                            UpdateLayout();
                        }
                    }
                    else
                    {
                        if (sliderPreset.TitleBack.Visibility == false)
                        {
                            sliderPreset.TitleBack.Show();
                            UpdateLayout();
                        }
                    }
                }
            }
        }

        private string privateTitleBottom
        {
            set
            {
                if (sliderPreset.TitleFront != null)
                {
                    sliderPreset.TitleFront.Text = value;
                    // Same rule as the top title: null or empty hides TitleFront, and non-empty
                    // shows it. UpdateLayout runs only on a real visibility change.
                    if (string.IsNullOrEmpty(value))
                    {
                        if (sliderPreset.TitleFront.Visibility == true)
                        {
                            sliderPreset.TitleFront.Hide();
                            UpdateLayout();
                        }
                    }
                    else
                    {
                        if (sliderPreset.TitleFront.Visibility == false)
                        {
                            sliderPreset.TitleFront.Show();
                            UpdateLayout();
                        }
                    }
                }
            }
        }

        private SliderPresetBase.TooltipPositionTypes privateTooltipPositionType
        {
            get
            {
                return sliderPreset.tooltipPositionType;
            }
            set
            {
                if (IsNewTooltipPositionTypeValid(value) == false)
                {
                    return;
                }

                // The preset holds the position type, and the bindable property reads it back
                // through the getter above, so the two cannot drift apart.
                sliderPreset.tooltipPositionType = value;
                UpdateTooltipPositionType();
            }
        }

        private Dictionary<string, object> privateTitleBottomPropertyMap
        {
            set
            {
                // A null map is ignored, leaving the title's properties as they were.
                if (value == null)
                {
                    return;
                }
                if (sliderPreset.TitleFront != null)
                {
                    // The map is copied before the loop because entries are removed from the
                    // dictionary while iterating over it. Keys the title does not allow to change
                    // are dropped from the caller's own dictionary, so the caller sees those keys
                    // removed after the set.
                    foreach (KeyValuePair<string, object> keyValue in new List<KeyValuePair<string, object>>(value))
                    {
                        if (sliderPreset.TitleFront.CanBeChanged(keyValue.Key) == false)
                        {
                            value.Remove(keyValue.Key);
                        }
                    }

                    sliderPreset.TitleFront.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateTitleTopPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (sliderPreset.TitleBack != null)
                {
                    // Iterates over a copy so unsupported keys can be removed from the caller's
                    // dictionary during the loop. After the set, the dictionary passed in no
                    // longer holds keys that TitleBack rejects.
                    foreach (KeyValuePair<string, object> keyValue in new List<KeyValuePair<string, object>>(value))
                    {
                        if (sliderPreset.TitleBack.CanBeChanged(keyValue.Key) == false)
                        {
                            value.Remove(keyValue.Key);
                        }
                    }

                    sliderPreset.TitleBack.SetProperty(value);
                }
            }
        }

        private int privateRootLayoutItemGap
        {
            set
            {
                if (sliderPreset.RootLayout != null)
                {
                    // Changes the layout param directly. Ignored when the preset has no root
                    // layout.
                    sliderPreset.RootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        private Aligns privateRootLayoutAlignment
        {
            set
            {
                if (sliderPreset.RootLayout != null)
                {
                    sliderPreset.RootLayout.LayoutParam.Align = value;
                }
            }
        }

        private Padding privateRootLayoutPadding
        {
            set
            {
                if (sliderPreset.RootLayout != null)
                {
                    sliderPreset.RootLayout.LayoutParam.Padding = value;
                }
            }
        }

        private int privateTooltipGap
        {
            set
            {
                // The gap is applied as a signed X offset from the slider. Left uses a negative
                // value, so 100 gives -100 and 100 gives 100 for Right. For any other position
                // type the gap is ignored. The value used is the current TooltipPositionType, so
                // setting the gap before changing the side leaves the old side's sign in place.
                if (sliderPreset.tooltip != null)
                {
                    if (TooltipPositionType == SliderPresetBase.TooltipPositionTypes.Left)
                    {
                        sliderPreset.tooltip.UnitPositionX = -value;
                    }
                    else if (TooltipPositionType == SliderPresetBase.TooltipPositionTypes.Right)
                    {
                        sliderPreset.tooltip.UnitPositionX = value;
                    }
                }
            }
        }

        internal Color TitlePlusTextColorInternal
        {
            get
            {
                return sliderPreset.TitleBack?.TextColor;
            }
            set
            {
                if (sliderPreset.TitleBack != null)
                {
                    sliderPreset.TitleBack.TextColor = value;
                }
            }
        }

        internal Color TitleMinusTextColorInternal
        {
            get
            {
                return sliderPreset.TitleFront?.TextColor;
            }
            set
            {
                if (sliderPreset.TitleFront != null)
                {
                    sliderPreset.TitleFront.TextColor = value;
                }
            }
        }

        internal Color IndicatorPlusOverlayColorInternal
        {
            get
            {
                return sliderPreset.IndicatorBack?.OverlayColor;
            }
            set
            {
                if (sliderPreset.IndicatorBack != null)
                {
                    sliderPreset.IndicatorBack.OverlayColor = value;
                }
            }
        }

        internal Color IndicatorMinusOverlayColorInternal
        {
            get
            {
                return sliderPreset.IndicatorFront?.OverlayColor;
            }
            set
            {
                if (sliderPreset.IndicatorFront != null)
                {
                    sliderPreset.IndicatorFront.OverlayColor = value;
                }
            }
        }

        internal Color CurrentBarColorInternal
        {
            get
            {
                // Null when the slider part is missing. The setter is then ignored.
                return sliderPreset.Slider?.indicator.BarColor;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.indicator.BarColor = value;
                }
            }
        }

        internal Color TrackBarColorInternal
        {
            get
            {
                return sliderPreset.Slider?.track.BarColor;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.track.BarColor = value;
                }
            }
        }

        /// <summary>
        /// Rejects any preset that is not a SliderPresetBase. The exception type is
        /// ArgumentNullException, even when the preset was non-null but of the wrong type.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            SliderPresetBase basicSliderPreset = preset as SliderPresetBase;
            if (basicSliderPreset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }

            if (sliderPreset != null)
            {
                return;
            }

            sliderPreset = basicSliderPreset;

            // Subcribe Event from parts which belongs to Preset.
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

        private bool OnWheelEvent(object source, WheelEventArgs e)
        {
            // A wheel turn is turned into a synthetic "Up"/"Down" key press so that wheel and
            // remote keys share one path, including the Disabled check and the clamping in OnKey.
            // A null name means the wheel event has no vertical meaning and is not consumed.
            var verticalKeyName = GestureDetector.Instance.ConvertWheelEventToVertical(e);

            if (verticalKeyName == null)
            {
                return false;
            }

            // Only the Down state is produced, because OnKey acts on key-down alone.
            Key key = new Key
            {
                KeyPressedName = verticalKeyName,
                State = Key.StateType.Down
            };

            return OnKey(key);
        }

        private void OnSliderPressEvent(object sender, EventArgs e)
        {
            // Pressing the slider takes focus first, so the following key handling and tooltip
            // belong to this component.
            if (!Focused)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
        }

        private void OnSliderValueChangedEvent(object sender, Slider.ValueChangedArgs e)
        {
            // A touch on the slider moves focus to this component so that later key input and the
            // tooltip follow the touched control. Value changes made by other means leave focus
            // alone.
            if (!Focused && e.IsTouchEvent)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }

            // IsTouchEvent is passed on as the slider reported it, and e.IsTouchEvent also
            // decides whether focus is taken above. Every slider value change,
            // including those made through CurrentValue by keys, wheel or indicators, reaches
            // subscribers through this handler.
            ValueChangedArgs eventArgs = new ValueChangedArgs()
            {
                CurrentValue = e.CurrentValue,
                IsTouchEvent = e.IsTouchEvent,
                DragAndDropMode = e.DragAndDropMode,
            };

            valueChangedHandler?.Invoke(this, eventArgs);
        }

        private void OnIndicatorFrontExecute(object sender, ExecuteEventArgs e)
        {
            // Clicking an indicator focuses the slider before changing the value, so the tooltip
            // appears as the value moves.
            if (!Focused)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }

            // The front indicator lowers the value. Its result is ignored, so clicking at MinValue
            // does nothing.
            ReduceCurrentValue();
        }

        private void OnIndicatorBackExecute(object sender, ExecuteEventArgs e)
        {
            if (!Focused)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }

            // The back indicator raises the value. At MaxValue the click has no effect.
            IncreaseCurrentValue();
        }

        private void DoAnimation(bool isUp)
        {
            // Both indicators are stopped first so only the one for the current direction is
            // animating, even when keys are pressed quickly one after another.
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

        private bool IsNewTooltipPositionTypeValid(SliderPresetBase.TooltipPositionTypes newValue)
        {
            // Setting the same position type again returns false, so the tooltip is not
            // repositioned for no change.
            if (sliderPreset.tooltipPositionType == newValue)
            {
                return false;
            }

            // Switching a tooltip between the vertical sides (Left/Right) and the horizontal sides
            // (Top/Bottom) is rejected with an exception, not ignored. Whatever side the preset
            // starts on fixes which pair is allowed from then on.
            if ((sliderPreset.tooltipPositionType == SliderPresetBase.TooltipPositionTypes.Top || sliderPreset.tooltipPositionType == SliderPresetBase.TooltipPositionTypes.Bottom) && (newValue == SliderPresetBase.TooltipPositionTypes.Left || newValue == SliderPresetBase.TooltipPositionTypes.Right))
            {
                throw new InvalidOperationException("Horizontal slider doesn't support to arrange Tooltip on Left/Right side.");
            }

            if ((sliderPreset.tooltipPositionType == SliderPresetBase.TooltipPositionTypes.Left || sliderPreset.tooltipPositionType == SliderPresetBase.TooltipPositionTypes.Right) && (newValue == SliderPresetBase.TooltipPositionTypes.Top || newValue == SliderPresetBase.TooltipPositionTypes.Bottom))
            {
                throw new InvalidOperationException("Vertical slider doesn't support to arrange Tooltip on Top/Bottom side.");
            }

            return true;
        }

        private bool UpdateCurrentValue(string keyName)
        {
            bool result = false;

            // Only "Down" and "Up" are recognised, and any other name returns false without
            // changing the value.
            if (keyName == "Down")
            {
                result = ReduceCurrentValue();
            }
            else if (keyName == "Up")
            {
                result = IncreaseCurrentValue();
            }

            return result;
        }

        private bool IncreaseCurrentValue()
        {
            bool result = false;

            // Nothing happens at or above MaxValue. Min/Max ordering is not checked here, so with
            // Min greater than Max the keys may move the value only one way.
            if (CurrentValue < MaxValue)
            {
                // An increase plays the back indicator and a decrease plays the front indicator,
                // because DoAnimation(true) selects IndicatorFront. The value rises through the
                // back indicator, which is why the back indicator's Execute handler also increases
                // the value.
                DoAnimation(false);

                // Clamps so a step that would overshoot lands exactly on MaxValue. Example: Min 0,
                // Max 10, Step 3, current 9 gives 10, not 12. The check above means no change and
                // no animation happen once the value already sits at MaxValue, and false is
                // returned so the key can propagate.
                if (CurrentValue + Step > MaxValue)
                {
                    CurrentValue = MaxValue;
                }
                else
                {
                    CurrentValue += Step;
                }

                result = true;
            }

            return result;
        }

        private bool ReduceCurrentValue()
        {
            bool result = false;

            if (CurrentValue > MinValue)
            {
                // Passing true plays IndicatorFront, the indicator whose Execute handler reduces
                // the value.
                DoAnimation(true);

                // Clamps so a step that would undershoot lands exactly on MinValue. Example: Min
                // 0, Step 3, current 2 gives 0, not -1. At MinValue the method returns false and
                // plays no animation.
                if (CurrentValue - Step < MinValue)
                {
                    CurrentValue = MinValue;
                }
                else
                {
                    CurrentValue -= Step;
                }

                result = true;
            }

            return result;
        }

        private void UpdateTooltipPositionType()
        {
            sliderPreset.UpdateTooltipPosition(sliderPreset.tooltipPositionType);
        }

        internal override void UIDirectionChanged(object sender, FluxView.DirectionChangedEventArgs e)
        {
            // The tooltip position is recalculated before the base handler runs. A change in UI
            // direction can mirror which side counts as left or right.
            UpdateTooltipPositionType();
            base.UIDirectionChanged(sender, e);
        }

        /// <summary>
        /// Text style of TitleBack(Plus).
        /// </summary>
        /// <example>
        /// This is a example of how to set TitleTopThemeTextColorChip.
        /// <code>
        /// myComponent.TitleTopThemeTextColorChip = "UNION-TV-COMPONENT_BasicSliderH_01-TitleBack_TextColor";
        /// </code>
        /// </example>
        [Obsolete("TitleTopThemeTextColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.TitlePlusTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TitleTopThemeTextColorChip
        {
            get
            {
                if (sliderPreset.TitleBack != null)
                {
                    // Throws if the "TextColor" theme entry is missing. The empty string is
                    // returned only when TitleBack is absent.
                    return sliderPreset.TitleBack.ThemeColor["TextColor"].ColorChip;
                }

                return string.Empty;
            }

            set
            {
                if (sliderPreset.TitleBack != null)
                {
                    sliderPreset.TitleBack.ThemeColor["TextColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// Text style of TitleFront(Minus).
        /// </summary>
        /// <example>
        /// This is a example of how to set TitleBottomThemeTextColorChip.
        /// <code>
        /// myComponent.TitleBottomThemeTextColorChip = "UNION-TV-COMPONENT_BasicSliderH_01-TitleFront_TextColor";
        /// </code>
        /// </example>
        [Obsolete("TitleBottomThemeTextColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.TitleMinusTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TitleBottomThemeTextColorChip
        {
            get
            {
                if (sliderPreset.TitleFront != null)
                {
                    return sliderPreset.TitleFront.ThemeColor["TextColor"].ColorChip;
                }

                return string.Empty;
            }

            set
            {
                if (sliderPreset.TitleFront != null)
                {
                    sliderPreset.TitleFront.ThemeColor["TextColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// OverlayColor Theme for Indicator Back(Plus)
        /// </summary>
        /// <example>
        /// <code>
        /// mySlider.IndicatorUpThemeOverlayColorChip = "UNION-TV-COMPONENT_BasicSliderH_01_IndicatorBack_OverlayColor";
        /// </code>
        /// </example>
        [Obsolete("IndicatorUpThemeOverlayColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.IndicatorPlusOverlayThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IndicatorUpThemeOverlayColorChip
        {
            get
            {
                if (sliderPreset.IndicatorBack != null)
                {
                    // The indexer requires an "OverlayColor" theme entry on the indicator. Without
                    // IndicatorBack the getter returns an empty string and the setter does
                    // nothing.
                    return sliderPreset.IndicatorBack.ThemeColor["OverlayColor"].ColorChip;
                }

                return string.Empty;
            }

            set
            {
                if (sliderPreset.IndicatorBack != null)
                {
                    sliderPreset.IndicatorBack.ThemeColor["OverlayColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// OverlayColor Theme for Indicator Front(Minus)
        /// </summary>
        /// <example>
        /// <code>
        /// mySlider.IndicatorDownThemeOverlayColorChip = "UNION-TV-COMPONENT_BasicSliderH_01_IndicatorFront_OverlayColor";
        /// </code>
        /// </example>
        [Obsolete("IndicatorDownThemeOverlayColorChip is deprecated. Please use ThemeColor[BasicSliderCommon.IndicatorMinusOverlayThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IndicatorDownThemeOverlayColorChip
        {
            get
            {
                if (sliderPreset.IndicatorFront != null)
                {
                    return sliderPreset.IndicatorFront.ThemeColor["OverlayColor"].ColorChip;
                }

                return string.Empty;
            }

            set
            {
                if (sliderPreset.IndicatorFront != null)
                {
                    sliderPreset.IndicatorFront.ThemeColor["OverlayColor"].ColorChip = value;
                }
            }
        }

        /// <summary>
        /// This is ValueChanged event's arguments.
        /// CurrentValue is changed value.
        /// IsTouchEvent is if true, Touch event was invoked.
        /// DragAndDropMode is validate when touch move occurs.
        /// </summary>
        public class ValueChangedArgs : EventArgs
        {
            /// <summary>
            /// Current value
            /// </summary>
            public int CurrentValue;

            /// <summary>
            /// IsTouchEvent
            /// </summary>
            public bool IsTouchEvent;

            /// <summary>
            /// DragAndDropMode
            /// </summary>
            public PanGestureState.DragAndDropMode DragAndDropMode;
        }
    }
}
