/*
 * Turns a Slider held by a SliderPresetBase into a focusable playback bar with a state icon,
 * current and total time texts, two indicator images and a tooltip. Most public properties store
 * their value in a BindableProperty. That property's propertyChanged callback calls a private
 * property, which forwards the value to the matching part of sliderPreset, and defaultValueCreator
 * reads the part back while nothing has been set. InitializeComponent assigns sliderPreset and
 * subscribes to the inner slider's value, handle and press events; these are re-raised as
 * ValueChangedEvent and HandleValueChangedEvent and detached again in Dispose. Left and Right keys
 * either move CurrentValue directly or, in manual mode, move a separate HandleValue that Return
 * commits and Back reverts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using static Tizen.TV.FLUX.Component.SliderPresetBase;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A PlaybackSlider is a control for selecting an item from a finite set of distinct values.
    /// </summary>
    public class PlaybackSlider : Component
    {
        /// <summary>
        /// The ValueChanged is an event triggered when the current value of the PlaybackSlider has been changed.
        /// </summary>
        /// <example>
        /// <code>
        /// PlaybackSlider playbackSlider = new PlaybackSlider("C_PlaybackSlider_05")
        /// {
        ///     UnitWidth = 586,
        ///     UnitHeight = 50,
        ///     LocaleLanguage = "en-US",
        ///     MinValue = 0,
        ///     MaxValue = 300,
        ///     CurrentValue = 100,
        ///     PreloadValue = 200,
        ///     Step = 10,
        ///     IndicatorPreset = "C_LT_SL_Indicator_01",
        ///     HandleUnitSize = new UnitSize(570, 28),
        ///     StateIconURL = "Images/ic-fluxp-btn-play-n.png",
        ///     StateIconSize = new UnitSize(11, 12),
        ///     TitleFrontPropertyMap = new Dictionary&lt;string, object&gt;()
        ///     {
        ///         {TextView.LetterSpacingProperty, 3.5f }
        ///     },
        ///     TitleBackPropertyMap = new Dictionary&lt;string, object&gt;()
        ///     {
        ///         {TextView.LetterSpacingProperty, 3.5f }
        ///     },
        ///     TooltipGap = 5,
        ///     TooltipPositionType = TooltipPositionTypes.Top,
        ///     IsManualMode = false,
        ///     CurrentTime = "00:02:33",
        ///     TotalTime = "98:52:25",
        ///     RootLayoutAlignment = Aligns.MiddleRight,
        /// };
        /// playbackSlider.ValueChangedEvent += HandleValueChanged;
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<ValueChangedArgs> ValueChangedEvent
        {
            // Subscribers are kept in valueChangedHandler. Only OnSliderValueChangedEvent raises
            // them, so nothing fires until InitializeComponent has hooked the inner slider's
            // ValueChangedEvent.
            add
            {
                // Delegate combination keeps duplicates, so adding the same handler twice makes it
                // run twice per change.
                valueChangedHandler += value;
            }
            remove
            {
                valueChangedHandler -= value;
            }
        }

        /// <summary>
        /// The HandleValueChanged is an event triggered when the Handle value has been changed.
        /// Unlike ValueChangedEvent, this event is not triggered when the handle has been dragged for scrolling.
        /// Therefore, the handle must be focused in order to obtain the current timestamp because this event doesn't provide handle information when dragging.
        /// </summary>
        /// <example>
        /// <code>
        /// PlaybackSlider playbackSlider = new PlaybackSlider("C_PlaybackSlider_05")
        /// {
        ///     UnitWidth = 586,
        ///     UnitHeight = 50,
        ///     LocaleLanguage = "en-US",
        ///     MinValue = 0,
        ///     MaxValue = 300,
        ///     CurrentValue = 100,
        ///     PreloadValue = 200,
        ///     Step = 10,
        ///     IndicatorPreset = "C_LT_SL_Indicator_01",
        ///     HandleUnitSize = new UnitSize(570, 28),
        ///     StateIconURL = "Images/ic-fluxp-btn-play-n.png",
        ///     StateIconSize = new UnitSize(11, 12),
        ///     TitleFrontPropertyMap = new Dictionary&lt;string, object&gt;()
        ///     {
        ///         {TextView.LetterSpacingProperty, 3.5f }
        ///     },
        ///     TitleBackPropertyMap = new Dictionary&lt;string, object&gt;()
        ///     {
        ///         {TextView.LetterSpacingProperty, 3.5f }
        ///     },
        ///     TooltipGap = 5,
        ///     TooltipPositionType = TooltipPositionTypes.Top,
        ///     IsManualMode = false,
        ///     CurrentTime = "00:02:33",
        ///     TotalTime = "98:52:25",
        ///     RootLayoutAlignment = Aligns.MiddleRight,
        /// };
        /// playbackSlider.HandleValueChangedEvent += HandleHandleValueChanged;
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<int> HandleValueChangedEvent
        {
            // Subscribers are kept in handleValueChangedHandler. Only
            // OnSliderHandleValueChangedEvent raises them, and it passes the inner slider's handle
            // value through unchanged.
            add
            {
                handleValueChangedHandler += value;
            }
            remove
            {
                handleValueChangedHandler -= value;
            }
        }

        /// <summary>
        /// Holds the parts of this control: the inner Slider, tooltip, time texts, state icon,
        /// indicators and root layout. It stays null until InitializeComponent assigns it, is
        /// assigned at most once, and is cleared at the end of Dispose. Nearly every member below
        /// dereferences it.
        /// </summary>
        internal SliderPresetBase sliderPreset = null;
        /// <summary>
        /// Backing delegate for ValueChangedEvent. It is null while there are no subscribers, which
        /// is why it is invoked with ?.Invoke.
        /// </summary>
        private EventHandler<ValueChangedArgs> valueChangedHandler = null;
        /// <summary>
        /// Backing delegate for HandleValueChangedEvent. It is null while empty, like
        /// valueChangedHandler.
        /// </summary>
        private EventHandler<int> handleValueChangedHandler = null;
        /// <summary>
        /// Fixed at construction. When true, Left and Right move the slider's HandleValue instead
        /// of CurrentValue and put the slider into edit mode, and Return or Back then ends the
        /// edit.
        /// </summary>
        private readonly bool isManualMode = false;

        /// <summary>
        /// Creates a new PlaybackSlider with the given preset.
        /// </summary>
        /// <param name="preset">The preset name.</param>
        public PlaybackSlider(string preset = "C_PlaybackSlider_01") : base(preset, null)
        {
        }

        /// <summary>
        /// Creates a new PlaybackSlider with the given preset and manual mode.
        /// </summary>
        /// <param name="preset">The preset name.</param>
        /// <param name="isManualMode">Whether the handle is moved separately and confirmed by the user.</param>
        public PlaybackSlider(string preset, bool isManualMode) : base(preset, null)
        {
            // The one-argument constructor leaves this false, so only this overload enables manual
            // mode.
            this.isManualMode = isManualMode;
        }

        /// <summary>
        /// Called to update the layout. This essentially calls Update Layout
        /// on its own with any of its child views recursively.
        /// </summary>
        public override void UpdateLayout()
        {
            // The tooltip is laid out in a separate pass after the base layout. This pass is
            // skipped when the slider has no tooltip.
            base.UpdateLayout();

            if (sliderPreset.Slider.Tooltip != null)
            {
                sliderPreset.Slider.Tooltip.UpdateLayout();
            }
        }

        /// <inheritdoc/>
        public override void OnFocusGained()
        {
            // The tooltip appears only when it already has a non-empty label. A slider whose
            // TooltipLabel was never set therefore gains focus without any tooltip animation.
            if ((sliderPreset.Slider != null) && (sliderPreset.Slider.Tooltip != null) && !string.IsNullOrEmpty(sliderPreset.Slider.Tooltip.Label))
            {
                sliderPreset.Slider.Tooltip.ShowWithAppearAnimation();
            }
        }

        /// <inheritdoc/>
        public override void OnFocusLost()
        {
            // Hiding has no label check, so the disappear animation runs on every focus loss
            // whenever a tooltip exists.
            if ((sliderPreset.Slider != null) && (sliderPreset.Slider.Tooltip != null))
            {
                sliderPreset.Slider.Tooltip.HideWithDisappearAnimation();
            }
        }

        /// <inheritdoc/>
        public override bool OnKey(Key key)
        {
            // A disabled control reports every key as not handled and changes nothing.
            if (Disabled)
            {
                return false;
            }

            // Only key-down is acted on. Key-up events of every kind fall through to the final
            // return false.
            if (key.State == Key.StateType.Down)
            {
                if (key.KeyPressedName == "Left" || key.KeyPressedName == "Right")
                {
                    // If the slider supports manual mode, the user needs a way to indicate the time.
                    // Once the left or right key is pressed, it changes the IsInEdit property of the slider to true and changes the HandleValue.
                    if (isManualMode)
                    {
                        sliderPreset.Slider.IsInEdit = true;
                        return UpdateHandleValue(key.KeyPressedName);
                    }

                    // Outside manual mode the value moves directly. The result is true only when
                    // the value actually changed, so Left at MinValue or Right at MaxValue reports
                    // the key as not handled.
                    return UpdateCurrentValue(key.KeyPressedName);
                }
                else if (key.KeyPressedName == "Return")
                {
                    // Return commits an edit: the indicator is moved to where the handle was
                    // placed, and then edit mode ends. Outside edit mode, Return is not handled.
                    if (sliderPreset.Slider.IsInEdit)
                    {
                        // This must run before IsInEdit is cleared, so the scroll happens while
                        // the slider is still in edit mode.
                        sliderPreset.Slider.ScrollIndicatorToHandle();
                        sliderPreset.Slider.IsInEdit = false;
                        return true;
                    }
                }
                else if (key.KeyPressedName == "XF86Back")
                {
                    // Back cancels an edit: the handle is moved back to the indicator, which
                    // discards the pending position. Outside edit mode, Back is not handled.
                    if (sliderPreset.Slider.IsInEdit)
                    {
                        sliderPreset.Slider.ScrollHandleToIndicator();
                        sliderPreset.Slider.IsInEdit = false;
                        return true;
                    }
                }
            }
            // Any other key, or a Return or Back outside edit mode, is reported as not handled.
            return false;
        }

        /// <summary>
        /// Method to dispose the component.
        /// </summary>
        /// <param name="type">DisposeTypes for view disposing.</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A repeated Dispose call returns at once, so the event handlers are never removed
            // twice and base.Dispose runs once.
            if (disposed)
            {
                return;
            }

            // Handlers are detached only on explicit disposal. They are the three handlers
            // InitializeComponent subscribes, so both lists must be kept in step when an event is
            // added.
            if (type == DisposeTypes.Explicit)
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.ValueChangedEvent -= OnSliderValueChangedEvent;
                    sliderPreset.Slider.HandleValueChangedEvent -= OnSliderHandleValueChangedEvent;
                    sliderPreset.Slider.PressEvent -= OnSliderPressEvent;
                }
            }

            // sliderPreset is cleared only after base.Dispose returns. Members that read
            // sliderPreset after this point find it null.
            base.Dispose(type);
            sliderPreset = null;
        }

        /// <summary>
        /// Gets or sets the minimum value of the slider.
        /// </summary>
        public int MinValue
        {
            get
            {
                // Until MinValue is set, GetValue falls back to MinValueProperty's
                // defaultValueCreator, which reads the inner slider's MinValue, or 0 when there is
                // no slider.
                return (int)GetValue(MinValueProperty);
            }
            set
            {
                // SetValue runs MinValueProperty's propertyChanged callback, which hands the value
                // to privateMinValue and so on to the inner slider.
                SetValue(MinValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value of the slider.
        /// </summary>
        public int MaxValue
        {
            get
            {
                // This is read as the upper bound on every Right press, for both CurrentValue and
                // HandleValue.
                return (int)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the current value of the slider.
        /// </summary>
        public int CurrentValue
        {
            get
            {
                // Left and Right read this before each step. Until the value is set, it reports
                // the inner slider's live CurrentValue through the defaultValueCreator.
                return (int)GetValue(CurrentValueProperty);
            }
            set
            {
                // Key handling writes here as well, so a key-driven step and a caller's assignment
                // both reach the inner slider through privateCurrentValue.
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the preloaded value of the slider.
        /// </summary>
        public int PreloadValue
        {
            get
            {
                // While unset, this reports the slider's PreloadValue, or 0 when there is no
                // slider.
                return (int)GetValue(PreloadValueProperty);
            }
            set
            {
                SetValue(PreloadValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the amount by which a key press changes the value.
        /// </summary>
        public int Step
        {
            get
            {
                // Step is read on every Left or Right press. While unset and without a slider, it
                // reads as 1, not 0.
                return (int)GetValue(StepProperty);
            }
            set
            {
                SetValue(StepProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the preset of the track.
        /// </summary>
        public string TrackPreset
        {
            get
            {
                // Unlike most properties here, TrackPreset reads and writes the inner slider
                // directly and never touches TrackPresetProperty. It returns null when there is no
                // slider.
                return sliderPreset.Slider?.TrackPreset;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    // A write made while there is no slider is dropped, and nothing stores it for
                    // later.
                    sliderPreset.Slider.TrackPreset = value;
                }
            }
        }

        /// <summary>
        /// Sets the label of the tooltip.
        /// </summary>
        public string TooltipLabel
        {
            set
            {
                // Write-only. The label reaches the tooltip only when both tooltip references
                // exist (see privateTooltipLabel), and OnFocusGained checks that label to decide
                // whether to show the tooltip.
                SetValue(TooltipLabelProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the preset of the indicator.
        /// </summary>
        public string IndicatorPreset
        {
            get
            {
                // While unset, this reports the slider's IndicatorPreset, or null when there is no
                // slider.
                return (string)GetValue(IndicatorPresetProperty);
            }
            set
            {
                SetValue(IndicatorPresetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the unit size of the handle.
        /// </summary>
        public UnitSize HandleUnitSize
        {
            get
            {
                // Goes straight to the slider's handle part and bypasses the bindable property
                // system. It returns null when there is no slider.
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
        /// Gets or sets the resource URL of the state icon.
        /// </summary>
        public string StateIconURL
        {
            get
            {
                return (string)GetValue(StateIconURLProperty);
            }
            set
            {
                // Every assignment also makes the state icon visible; see privateStateIconURL.
                SetValue(StateIconURLProperty, value);
            }
        }

        /// <summary>
        /// Sets the size of the state icon.
        /// </summary>
        public UnitSize StateIconSize
        {
            set
            {
                // Write-only, with no defaultValueCreator, so nothing reads the size back through
                // the property system.
                SetValue(StateIconSizeProperty, value);
            }
        }

        /// <summary>
        /// Sets the current time text.
        /// </summary>
        public string CurrentTime
        {
            set
            {
                // A null or empty text hides the current time text and triggers a relayout; see
                // privateCurrentTime.
                SetValue(CurrentTimeProperty, value);
            }
        }

        /// <summary>
        /// Sets the total time text.
        /// </summary>
        public string TotalTime
        {
            set
            {
                // A null or empty text hides the total time text and triggers a relayout; see
                // privateTotalTime.
                SetValue(TotalTimeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the position of the tooltip.
        /// </summary>
        public TooltipPositionTypes TooltipPositionType
        {
            get
            {
                // While unset, this reports the preset's own tooltipPositionType through the
                // defaultValueCreator.
                return (TooltipPositionTypes)GetValue(TooltipPositionTypeProperty);
            }
            set
            {
                // Switching between the horizontal placements (Top, Bottom) and the vertical ones
                // (Left, Right) throws InvalidOperationException out of this setter. Setting the
                // current value again does nothing.
                SetValue(TooltipPositionTypeProperty, value);
            }
        }

        /// <summary>
        /// Sets the item gap of the root layout.
        /// </summary>
        public int RootLayoutItemGap
        {
            set
            {
                // Forwarded to the root layout's LayoutParam.ItemGap, and dropped when there is no
                // root layout.
                SetValue(RootLayoutItemGapProperty, value);
            }
        }

        /// <summary>
        /// Sets the alignment of the root layout.
        /// </summary>
        public Aligns RootLayoutAlignment
        {
            set
            {
                // Forwarded to the root layout's LayoutParam.Align, and dropped when there is no
                // root layout.
                SetValue(RootLayoutAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Sets the padding of the root layout.
        /// </summary>
        public Padding RootLayoutPadding
        {
            set
            {
                // Forwarded to the root layout's LayoutParam.Padding, and dropped when there is no
                // root layout.
                SetValue(RootLayoutPaddingProperty, value);
            }
        }

        /// <summary>
        /// Sets the properties of the state icon.
        /// </summary>
        public Dictionary<string, object> StateIconPropertyMap
        {
            set
            {
                // Keys the state icon refuses are removed from the given dictionary itself before
                // the rest is applied; see privateStateIconPropertyMap.
                SetValue(StateIconPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the properties of the current time text.
        /// </summary>
        public Dictionary<string, object> TitleFrontPropertyMap
        {
            set
            {
                // The given dictionary may lose keys that the current time text refuses.
                SetValue(TitleFrontPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the properties of the total time text.
        /// </summary>
        public Dictionary<string, object> TitleBackPropertyMap
        {
            set
            {
                // The given dictionary may lose keys that the total time text refuses.
                SetValue(TitleBackPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the gap between the slider and the tooltip.
        /// </summary>
        public int TooltipGap
        {
            set
            {
                // privateTooltipGap reads TooltipPositionType at the moment of this call. A later
                // change of TooltipPositionType does not recompute the offset.
                SetValue(TooltipGapProperty, value);
            }
        }

        #region Bindable Properties

        /// <summary>
        /// Identifies the MinValue bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create("MinValue", typeof(int), typeof(PlaybackSlider), default(int), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Each propertyChanged callback in this region casts the bindable back to
            // PlaybackSlider and hands the new value to the matching private property, which does
            // the forwarding.
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateMinValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // The defaultValueCreator makes an unset property report the inner slider's live value
            // rather than default(int).
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateMinValue;
        });

        /// <summary>
        /// Identifies the MaxValue bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create("MaxValue", typeof(int), typeof(PlaybackSlider), default(int), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // MaxValue gets no check against MinValue here; the value goes to the slider as given.
            control.privateMaxValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateMaxValue;
        });

        /// <summary>
        /// Identifies the CurrentValue bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueProperty = BindableProperty.Create("CurrentValue", typeof(int), typeof(PlaybackSlider), default(int), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // This is the path every key step takes, because IncreaseCurrentValue and
            // ReduceCurrentValue assign CurrentValue.
            control.privateCurrentValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateCurrentValue;
        });

        /// <summary>
        /// Identifies the PreloadValue bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PreloadValueProperty = BindableProperty.Create("PreloadValue", typeof(int), typeof(PlaybackSlider), default(int), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privatePreloadValue = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privatePreloadValue;
        });

        /// <summary>
        /// Identifies the Step bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StepProperty = BindableProperty.Create("Step", typeof(int), typeof(PlaybackSlider), default(int), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // A Step of 0 is forwarded as is, and a Left or Right press then leaves the value
            // where it is while still reporting a change.
            control.privateStep = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateStep;
        });

        /// <summary>
        /// Identifies the TooltipLabel bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipLabelProperty = BindableProperty.Create("TooltipLabel", typeof(string), typeof(PlaybackSlider), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // There is no defaultValueCreator, so the label is write-only through this property.
            control.privateTooltipLabel = (string)newValue;
        });

        /// <summary>
        /// Identifies the TrackPreset bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TrackPresetProperty = BindableProperty.Create("TrackPreset", typeof(string), typeof(PlaybackSlider), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // This is reached only through SetValue(TrackPresetProperty, ...), which the public
            // TrackPreset property does not use.
            control.privateTrackPreset = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateTrackPreset;
        });

        /// <summary>
        /// Identifies the IndicatorPreset bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IndicatorPresetProperty = BindableProperty.Create("IndicatorPreset", typeof(string), typeof(PlaybackSlider), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateIndicatorPreset = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateIndicatorPreset;
        });

        /// <summary>
        /// Identifies the StateIconURL bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StateIconURLProperty = BindableProperty.Create("StateIconURL", typeof(string), typeof(PlaybackSlider), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateStateIconURL = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateStateIconURL;
        });

        /// <summary>
        /// Identifies the StateIconSize bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StateIconSizeProperty = BindableProperty.Create("StateIconSize", typeof(UnitSize), typeof(ButtonBasicIcon), default(UnitSize), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // There is no defaultValueCreator, so the icon size is write-only through this
            // property.
            control.privateStateIconSize = (UnitSize)newValue;
        });

        /// <summary>
        /// Identifies the CurrentTime bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentTimeProperty = BindableProperty.Create("CurrentTime", typeof(string), typeof(PlaybackSlider), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // This callback drives both the text and the visibility of the current time text.
            control.privateCurrentTime = (string)newValue;
        });

        /// <summary>
        /// Identifies the TotalTime bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalTimeProperty = BindableProperty.Create("TotalTime", typeof(string), typeof(PlaybackSlider), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateTotalTime = (string)newValue;
        });

        /// <summary>
        /// Identifies the TooltipPositionType bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipPositionTypeProperty = BindableProperty.Create("TooltipPositionType", typeof(TooltipPositionTypes), typeof(PlaybackSlider), default(TooltipPositionTypes), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // Because the value is routed through privateTooltipPositionType, the validity check
            // and any exception happen inside SetValue.
            control.privateTooltipPositionType = (TooltipPositionTypes)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            return control.privateTooltipPositionType;
        });

        /// <summary>
        /// Identifies the RootLayoutItemGap bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create("RootLayoutItemGap", typeof(int), typeof(PlaybackSlider), default(int), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // Each of the three root layout properties is write-only and forwards to the same
            // LayoutParam.
            control.privateRootLayoutItemGap = (int)newValue;
        });

        /// <summary>
        /// Identifies the RootLayoutAlignment bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignmentProperty = BindableProperty.Create("RootLayoutAlignment", typeof(Aligns), typeof(PlaybackSlider), default(Aligns), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateRootLayoutAlignment = (Aligns)newValue;
        });

        /// <summary>
        /// Identifies the RootLayoutPadding bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutPaddingProperty = BindableProperty.Create("RootLayoutPadding", typeof(Padding), typeof(PlaybackSlider), default(Padding), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateRootLayoutPadding = (Padding)newValue;
        });

        /// <summary>
        /// Identifies the StateIconPropertyMap bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StateIconPropertyMapProperty = BindableProperty.Create("StateIconPropertyMap", typeof(Dictionary<string, object>), typeof(PlaybackSlider), default(Dictionary<string, object>), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // The dictionary object itself is passed on, so filtering in
            // privateStateIconPropertyMap affects the caller's instance.
            control.privateStateIconPropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Identifies the TitleFrontPropertyMap bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleFrontPropertyMapProperty = BindableProperty.Create("TitleFrontPropertyMap", typeof(Dictionary<string, object>), typeof(PlaybackSlider), default(Dictionary<string, object>), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateTitleFrontPropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Identifies the TitleBackPropertyMap bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleBackPropertyMapProperty = BindableProperty.Create("TitleBackPropertyMap", typeof(Dictionary<string, object>), typeof(PlaybackSlider), default(Dictionary<string, object>), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            control.privateTitleBackPropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// Identifies the TooltipGap bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TooltipGapProperty = BindableProperty.Create("TooltipGap", typeof(int), typeof(PlaybackSlider), default(int), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PlaybackSlider control = (PlaybackSlider)bindable;
            // The gap is turned into a vertical offset by privateTooltipGap, using the current
            // TooltipPositionType.
            control.privateTooltipGap = (int)newValue;
        });
        #endregion Bindable Properties

        #region Private properties

        private int privateMinValue
        {
            get
            {
                // The fallback of 0 when there is no slider is also what MinValueProperty reports
                // as its default.
                return (sliderPreset.Slider != null) ? sliderPreset.Slider.MinValue : 0;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    // A write made while there is no slider is dropped silently. The same pattern
                    // holds for every numeric private property below.
                    sliderPreset.Slider.MinValue = value;
                }
            }
        }

        private int privateMaxValue
        {
            get
            {
                // The fallback of 0 when there is no slider is what MaxValueProperty reports as
                // its default.
                return (sliderPreset.Slider != null) ? sliderPreset.Slider.MaxValue : 0;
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
                // This reads the slider's live value, so the default for CurrentValueProperty
                // follows the slider.
                return (sliderPreset.Slider != null) ? sliderPreset.Slider.CurrentValue : 0;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.CurrentValue = value;
                }
            }
        }

        private int privatePreloadValue
        {
            get
            {
                return (sliderPreset.Slider != null) ? sliderPreset.Slider.PreloadValue : 0;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.PreloadValue = value;
                }
            }
        }

        private int privateStep
        {
            get
            {
                // The fallback is 1, unlike the 0 used for the other numeric values, so Step reads
                // as 1 when there is no slider.
                return (sliderPreset.Slider != null) ? sliderPreset.Slider.Step : 1;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.Step = value;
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

        private string privateTooltipLabel
        {
            set
            {
                // This requires sliderPreset.Tooltip as well as the slider's own Tooltip, but the
                // label is written only to the slider's Tooltip.
                if ((sliderPreset.Slider != null) && (sliderPreset.Tooltip != null) && (sliderPreset.Slider.Tooltip != null))
                {
                    sliderPreset.Slider.Tooltip.Label = value;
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

        private string privateStateIconURL
        {
            get
            {
                return sliderPreset.StateIcon?.ResourceUrl;
            }
            set
            {
                if (sliderPreset.StateIcon != null)
                {
                    // The icon is shown before the URL is assigned, and every assignment,
                    // including null, calls Show. Nothing in this class hides the icon again.
                    sliderPreset.StateIcon.Show();
                    sliderPreset.StateIcon.ResourceUrl = value;
                }
            }
        }

        private UnitSize privateStateIconSize
        {
            set
            {
                if (sliderPreset.StateIcon != null)
                {
                    sliderPreset.StateIcon.UnitSize = value;
                }
            }
        }

        private string privateCurrentTime
        {
            set
            {
                if (sliderPreset.TitleFront != null)
                {
                    // The text is assigned first in every case, and visibility follows it: null or
                    // empty hides the text, and anything else shows it.
                    sliderPreset.TitleFront.Text = value;
                    if (string.IsNullOrEmpty(value))
                    {
                        // UpdateLayout runs only when visibility actually flips. A running clock
                        // going from 00:02:33 to 00:02:34 therefore changes only the text and
                        // causes no relayout.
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

        private string privateTotalTime
        {
            set
            {
                if (sliderPreset.TitleBack != null)
                {
                    // This follows the same rules as privateCurrentTime, applied to the total time
                    // text.
                    sliderPreset.TitleBack.Text = value;
                    if (string.IsNullOrEmpty(value))
                    {
                        if (sliderPreset.TitleBack.Visibility == true)
                        {
                            sliderPreset.TitleBack.Hide();
                            // A relayout is needed only when the visibility of the total time text
                            // flips, and only then does one run.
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

        private TooltipPositionTypes privateTooltipPositionType
        {
            get
            {
                return sliderPreset.tooltipPositionType;
            }
            set
            {
                // An unchanged value returns here and a cross-orientation value throws, both
                // before the preset is touched. The stored type and the tooltip placement
                // therefore stay in step.
                if (!IsNewTooltipPositionTypeValid(value))
                {
                    return;
                }

                // The preset field must be written before UpdateTooltipPositionType, which reads
                // it back from the preset.
                sliderPreset.tooltipPositionType = value;
                UpdateTooltipPositionType();
            }
        }

        private int privateRootLayoutItemGap
        {
            set
            {
                if (sliderPreset.RootLayout != null)
                {
                    // A write is dropped when there is no root layout; the value is not kept for a
                    // later one.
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

        private Dictionary<string, object> privateStateIconPropertyMap
        {
            set
            {
                // A null map is ignored, so it cannot be used to reset earlier settings.
                if (value == null)
                {
                    return;
                }

                if (sliderPreset.StateIcon != null)
                {
                    // Keys for which the icon's CanBeChanged returns false are removed from the
                    // given dictionary, and the remaining entries are then applied in one
                    // SetProperty call.
                    foreach (var item in value)
                    {
                        if (!sliderPreset.StateIcon.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    // This runs only when a state icon exists, so the map is neither filtered nor
                    // applied without one.
                    sliderPreset.StateIcon.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateTitleFrontPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (sliderPreset.TitleFront != null)
                {
                    // This uses the same filtering as the state icon map, with CanBeChanged
                    // decided by the current time text.
                    foreach (var item in value)
                    {
                        if (!sliderPreset.TitleFront.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    sliderPreset.TitleFront.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateTitleBackPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (sliderPreset.TitleBack != null)
                {
                    // This uses the same filtering as the state icon map, with CanBeChanged
                    // decided by the total time text.
                    foreach (var item in value)
                    {
                        if (!sliderPreset.TitleBack.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    sliderPreset.TitleBack.SetProperty(value);
                }
            }
        }

        private int privateTooltipGap
        {
            set
            {
                if (sliderPreset.tooltip != null)
                {
                    // The gap becomes a vertical offset. Bottom uses it as is and Top negates it,
                    // so TooltipGap 5 with Top gives UnitPositionY -5. With Left or Right, the
                    // tooltip is left unchanged.
                    if (TooltipPositionType == TooltipPositionTypes.Bottom)
                    {
                        sliderPreset.tooltip.UnitPositionY = value;
                    }
                    else if (TooltipPositionType == TooltipPositionTypes.Top)
                    {
                        sliderPreset.tooltip.UnitPositionY = -value;
                    }
                }
            }
        }

        /// <summary>
        /// These internal colour accessors each target one part. They return null when that part is
        /// absent and drop writes made while it is absent.
        /// </summary>
        internal Color CurrentTimeTextColorInternal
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

        internal Color TotalTimeTextColorInternal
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

        /// <summary>
        /// IndicatorFront is the image DoAnimation plays when a value decreases, and IndicatorBack
        /// is the one it plays when a value increases.
        /// </summary>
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

        /// <summary>
        /// The three bar colours belong to the slider's indicator, preload and track parts, and
        /// each is reached through the slider.
        /// </summary>
        internal Color CurrentBarColorInternal
        {
            get
            {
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

        internal Color PreloadingBarColorInternal
        {
            get
            {
                return sliderPreset.Slider?.preload.BarColor;
            }
            set
            {
                if (sliderPreset.Slider != null)
                {
                    sliderPreset.Slider.preload.BarColor = value;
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

        #endregion Private properties

        /// <summary>
        /// Binds this control to its preset. A preset that is not a SliderPresetBase, including
        /// null, throws ArgumentNullException with a message naming the preset. A second call is
        /// ignored, so the slider events are subscribed only once and the first preset stays in
        /// place. The three handlers added here are the ones Dispose removes on explicit disposal.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            SliderPresetBase sliderPresetBase = preset as SliderPresetBase;
            if (sliderPresetBase == null)
            {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }

            if (sliderPreset != null)
            {
                return;
            }

            sliderPreset = sliderPresetBase;
            if (sliderPreset.Slider != null)
            {
                sliderPreset.Slider.ValueChangedEvent += OnSliderValueChangedEvent;
                sliderPreset.Slider.HandleValueChangedEvent += OnSliderHandleValueChangedEvent;
                sliderPreset.Slider.PressEvent += OnSliderPressEvent;
            }
        }

        private void OnSliderHandleValueChangedEvent(object sender, int e)
        {
            // The handle value is re-raised with this control as sender.
            handleValueChangedHandler?.Invoke(this, e);
        }

        private void OnSliderPressEvent(object sender, EventArgs e)
        {
            // A press on the inner slider moves focus to this control when it does not already
            // have focus.
            if (!Focused)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
        }

        private void OnSliderValueChangedEvent(object sender, Slider.ValueChangedArgs e)
        {
            // Only touch-driven changes pull focus. Value changes that are not touch-driven leave
            // focus where it is.
            if (!Focused && e.IsTouchEvent)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }

            // The slider's arguments are copied field by field into this class's own
            // ValueChangedArgs, so subscribers see PlaybackSlider as sender and the nested type as
            // arguments.
            ValueChangedArgs args = new ValueChangedArgs()
            {
                CurrentValue = e.CurrentValue,
                IsTouchEvent = e.IsTouchEvent,
                DragAndDropMode = e.DragAndDropMode
            };
            valueChangedHandler?.Invoke(this, args);
        }

        private void DoAnimation(bool isUp)
        {
            // Both indicators are first stopped at their final frame, so at most one of them plays
            // at a time.
            StopAndDisposeAnimation();

            // isUp true plays IndicatorFront and is passed by the Reduce methods; false plays
            // IndicatorBack and is passed by the Increase methods.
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
                // StopFinal ends the frame animation on its final frame, whether it was running or
                // not.
                sliderPreset.IndicatorFront.Stop(FrameImageBox.EndActions.StopFinal);
            }

            if (sliderPreset.IndicatorBack != null)
            {
                sliderPreset.IndicatorBack.Stop(FrameImageBox.EndActions.StopFinal);
            }
        }

        private bool IsNewTooltipPositionTypeValid(TooltipPositionTypes newValue)
        {
            // An unchanged value returns false, which makes the setter a no-op that does not
            // re-place the tooltip.
            if (sliderPreset.tooltipPositionType == newValue)
            {
                return false;
            }

            // Top and Bottom form one family and Left and Right another. Crossing between them
            // throws, for example Top to Left, while Top to Bottom is allowed.
            if ((sliderPreset.tooltipPositionType == TooltipPositionTypes.Top || sliderPreset.tooltipPositionType == TooltipPositionTypes.Bottom)
                && (newValue == TooltipPositionTypes.Left || newValue == TooltipPositionTypes.Right))
            {
                throw new InvalidOperationException("Horizontal slider doesn't support to arrange Tooltip on Left/Right side.");
            }

            if ((sliderPreset.tooltipPositionType == TooltipPositionTypes.Left || sliderPreset.tooltipPositionType == TooltipPositionTypes.Right)
                && (newValue == TooltipPositionTypes.Top || newValue == TooltipPositionTypes.Bottom))
            {
                throw new InvalidOperationException("Vertical slider doesn't support to arrange Tooltip on Top/Bottom side.");
            }

            return true;
        }

        private bool UpdateCurrentValue(string keyName)
        {
            // Key names other than Left and Right return false, but OnKey calls this only with
            // those two.
            bool isChanged = false;
            if (keyName == "Left")
            {
                isChanged = ReduceCurrentValue();
            }
            else if (keyName == "Right")
            {
                isChanged = IncreaseCurrentValue();
            }
            return isChanged;
        }

        private bool IncreaseCurrentValue()
        {
            bool isChanged = false;
            // When the value is already at MaxValue, nothing changes, no animation plays and false
            // is returned, so the key stays unhandled.
            if (CurrentValue < MaxValue)
            {
                DoAnimation(false);
                // A step that would overshoot is clamped to MaxValue. With MaxValue 300, Step 10
                // and CurrentValue 295, the sum 305 exceeds 300, so CurrentValue becomes 300.
                if (CurrentValue + Step <= MaxValue)
                {
                    // Each read and write goes through the bindable property, so the new value
                    // reaches the inner slider through privateCurrentValue.
                    CurrentValue += Step;
                }
                else
                {
                    CurrentValue = MaxValue;
                }
                isChanged = true;
            }
            return isChanged;
        }

        private bool ReduceCurrentValue()
        {
            bool isChanged = false;
            // When the value is already at MinValue, nothing changes and false is returned.
            if (CurrentValue > MinValue)
            {
                DoAnimation(true);
                // With MinValue 0, Step 10 and CurrentValue 4, the difference 4 - 10 = -6 is below
                // 0, so CurrentValue becomes 0.
                if (CurrentValue - Step >= MinValue)
                {
                    CurrentValue -= Step;
                }
                else
                {
                    CurrentValue = MinValue;
                }
                isChanged = true;
            }
            return isChanged;
        }

        private bool UpdateHandleValue(string keyName)
        {
            // This is reached only from OnKey in manual mode, after IsInEdit has been set.
            bool isChanged = false;
            if (keyName == "Left")
            {
                isChanged = ReduceHandleValue();
            }
            else if (keyName == "Right")
            {
                isChanged = IncreaseHandleValue();
            }
            return isChanged;
        }

        private bool ReduceHandleValue()
        {
            bool isChanged = false;
            // This moves the slider's HandleValue and leaves CurrentValue alone until Return
            // commits it. The bounds come from this control's MinValue and MaxValue.
            if (sliderPreset.Slider.HandleValue > MinValue)
            {
                DoAnimation(true);
                // HandleValue 3 with Step 10 and MinValue 0 would give -7, so it is clamped to 0.
                if (sliderPreset.Slider.HandleValue - Step >= MinValue)
                {
                    sliderPreset.Slider.HandleValue -= Step;
                }
                else
                {
                    sliderPreset.Slider.HandleValue = MinValue;
                }

                // isManualMode is true whenever this method runs, so IsInEdit is set here once
                // more after OnKey already set it.
                if (isManualMode)
                {
                    sliderPreset.Slider.IsInEdit = true;
                }
                isChanged = true;
            }
            return isChanged;
        }

        private bool IncreaseHandleValue()
        {
            bool isChanged = false;
            if (sliderPreset.Slider.HandleValue < MaxValue)
            {
                DoAnimation(false);
                // This clamps like IncreaseCurrentValue: HandleValue 295 with Step 10 and MaxValue
                // 300 becomes 300.
                if (sliderPreset.Slider.HandleValue + Step <= MaxValue)
                {
                    sliderPreset.Slider.HandleValue += Step;
                }
                else
                {
                    sliderPreset.Slider.HandleValue = MaxValue;
                }
                isChanged = true;
            }
            return isChanged;
        }

        private void UpdateTooltipPositionType()
        {
            // The type already stored on the preset is passed back to the preset, which
            // repositions the tooltip.
            sliderPreset.UpdateTooltipPosition(sliderPreset.tooltipPositionType);
        }

        #region Obsolete properties

        /// <summary>
        /// Color chip for the track background.
        /// </summary>
        [Obsolete("TrackBackgroundColorChip is deprecated, please use Custom Preset for that.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TrackBackgroundColorChip { get; set; }

        /// <summary>
        /// Color chip for the indicator background.
        /// </summary>
        [Obsolete("IndicatorBackgroundColorChip is deprecated, please use Custom Preset for that.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IndicatorBackgroundColorChip { get; set; }

        /// <summary>
        /// ThemeColorChip for CurrentTime TextView. Only TextColor will be overwritten.
        /// Since the TextView is homepage dependent, it's unnecessary to use id.
        /// </summary>
        [Obsolete("CurrentTimeThemeTextColorChip is deprecated. Please use ThemeColor[SliderCommon.CurrentTimeTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CurrentTimeThemeTextColorChip
        {
            get
            {
                // This reads and writes the colour chip of the TextColor theme entry on the
                // current time text. It returns null when there is no current time text.
                return sliderPreset.TitleFront?.ThemeColor["TextColor"].ColorChip;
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
        /// ThemeColorChip for TotalTime TextView. Only TextColor will be overwritten.
        /// Since the TextView is homepage dependent, it's unnecessary to use id.
        /// </summary>
        [Obsolete("TotalTimeThemeTextColorChip is deprecated. Please use ThemeColor[SliderCommon.TotalTimeTextThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TotalTimeThemeTextColorChip
        {
            get
            {
                // This reads and writes the colour chip of the TextColor theme entry on the total
                // time text. It returns null when there is no total time text.
                return sliderPreset.TitleBack?.ThemeColor["TextColor"].ColorChip;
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
        /// ThemeColorChip for IndicatorFront ImageView. Only OverlayColor will be overwritten.
        /// Since the ImageView is homepage dependent, it's unnecessary to use id.
        /// </summary>
        [Obsolete("IndicatorLeftThemeOverlayColorChip is deprecated. Please use ThemeColor[SliderCommon.IndicatorMinusOverlayThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IndicatorLeftThemeOverlayColorChip
        {
            get
            {
                // This reads and writes the colour chip of the OverlayColor theme entry on
                // IndicatorFront. It returns null when there is no IndicatorFront.
                return sliderPreset.IndicatorFront?.ThemeColor["OverlayColor"].ColorChip;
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
        /// ThemeColorChip for IndicatorBack ImageView. Only OverlayColor will be overwritten.
        /// Since the ImageView is homepage dependent, it's unnecessary to use id.
        /// </summary>
        [Obsolete("IndicatorRightThemeOverlayColorChip is deprecated. Please use ThemeColor[SliderCommon.IndicatorPlusOverlayThemeColor].ColorChip")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IndicatorRightThemeOverlayColorChip
        {
            get
            {
                // This reads and writes the colour chip of the OverlayColor theme entry on
                // IndicatorBack. It returns null when there is no IndicatorBack.
                return sliderPreset.IndicatorBack?.ThemeColor["OverlayColor"].ColorChip;
            }
            set
            {
                if (sliderPreset.IndicatorBack != null)
                {
                    sliderPreset.IndicatorBack.ThemeColor["OverlayColor"].ColorChip = value;
                }
            }
        }

        #endregion Obsolete properties

        /// <summary>
        /// Arguments of the ValueChangedEvent.
        /// </summary>
        public class ValueChangedArgs : EventArgs
        {
            /// <summary>
            /// The current value of the slider.
            /// </summary>
            public int CurrentValue;

            /// <summary>
            /// The drag and drop mode of the change.
            /// </summary>
            public PanGestureState.DragAndDropMode DragAndDropMode;

            /// <summary>
            /// Whether the change was caused by touch.
            /// </summary>
            public bool IsTouchEvent;
        }
    }
}
