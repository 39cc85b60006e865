/*
 * Base for a step indicator that tracks a total step count and a current step index, and lets the
 * Left and Right keys move between steps. Each public property writes through a BindableProperty
 * whose change callback feeds a private setter. That setter validates or wraps the value, updates
 * the backing fields and calls UpdatePageImages or UpdateStep, empty virtual hooks that do nothing
 * unless overridden. Steps are indexed from 0 to TotalStep - 1: with looping on, stepping past
 * either end wraps around and records the step wrapped from in previousStep, and with looping off,
 * out-of-range values are dropped.
 */
using System;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component {
    /// <summary>
    /// The PaginationBase class.<br />
    /// This class uses to create simple indicator.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class PaginationBase : Component {

        /// <summary>
        /// This indicates total step. Index start with 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalStepProperty = BindableProperty.Create(
                "TotalStep",
                typeof(int),
                typeof(PaginationBase),
                default(int),
                propertyChanged: (bindable, oldValue, newValue) => {
                    // Forwards to privateTotalStep, which ignores an unchanged count and otherwise
                    // calls UpdatePageImages.
                    var pagination = (PaginationBase)bindable;
                    pagination.privateTotalStep = (int)newValue;
                },
                defaultValueCreator: (bindable) => {
                    // The default is read from the backing field, so an unset property reports the
                    // field's value.
                    var pagination = (PaginationBase)bindable;
                    return pagination.privateTotalStep;
                });

        /// <summary>
        /// This indicates current step.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentStepProperty = BindableProperty.Create(
                "CurrentStep",
                typeof(int),
                typeof(PaginationBase),
                default(int),
                propertyChanged: (bindable, oldValue, newValue) => {
                    // Routes through privateCurrentStep, where range checking and wrapping happen.
                    var pagination = (PaginationBase)bindable;
                    pagination.privateCurrentStep = (int)newValue;
                },
                defaultValueCreator: (bindable) => {
                    var pagination = (PaginationBase)bindable;
                    return pagination.privateCurrentStep;
                });

        /// <summary>
        /// This indicates whether or not looping enable
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EnableLoopingProperty = BindableProperty.Create(
                "EnableLooping",
                typeof(bool),
                typeof(PaginationBase),
                default(bool),
                propertyChanged: (bindable, oldValue, newValue) => {
                    // Only stored; privateCurrentStep reads EnableLooping each time a step is set.
                    var pagination = (PaginationBase)bindable;
                    pagination.privateEnableLooping = (bool)newValue;
                },
                defaultValueCreator: (bindable) => {
                    var pagination = (PaginationBase)bindable;
                    return pagination.privateEnableLooping;
                });

        /// <summary>
        /// This indicates the dot size.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DotSizeProperty = BindableProperty.Create(
                "DotSize",
                typeof(UnitSize),
                typeof(PaginationBase),
                default(UnitSize),
                propertyChanged: (bindable, oldValue, newValue) => {
                    // Stored in privateDotSize with no other side effect.
                    var pagination = (PaginationBase)bindable;
                    pagination.privateDotSize = (UnitSize)newValue;
                },
                defaultValueCreator: (bindable) => {
                    var pagination = (PaginationBase)bindable;
                    return pagination.privateDotSize;
                });

        /// <summary>
        /// Gets or sets total step. Index start with 0.
        /// </summary>
        public int TotalStep {
            get {
                return (int)GetValue(TotalStepProperty);
            }
            set {
                SetValue(TotalStepProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets current step.
        /// </summary>
        public int CurrentStep {
            get {
                return (int)GetValue(CurrentStepProperty);
            }
            set {
                SetValue(CurrentStepProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether or not looping enable.
        /// </summary>
        public bool EnableLooping {
            get {
                return (bool)GetValue(EnableLoopingProperty);
            }
            set {
                SetValue(EnableLoopingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the dot size.
        /// </summary>
        public UnitSize DotSize {
            get {
                return (UnitSize)GetValue(DotSizeProperty);
            }
            set {
                SetValue(DotSizeProperty, value);
            }
        }

        private int privateTotalStep {
            get => totalStep;
            set {
                if (totalStep == value)
                    return;

                totalStep = value;
                UpdatePageImages();
            }
        }

        private int privateCurrentStep {
            get => currentStep;
            set {
                // An equal value is ignored, except while previousStep is still -1, its value
                // until the first wrap, so the first assignment reaches UpdateStep even when it
                // equals the initial 0.
                if (previousStep != -1 && currentStep == value)
                    return;

                if (EnableLooping) {
                    // Looping wraps both ways: with 5 steps, -1 becomes 4 with previousStep 0, and
                    // 5 becomes 0 with previousStep 4. In-range values are taken as they are.
                    if (value < 0) {
                        currentStep = totalStep - 1;
                        previousStep = 0;
                    } else if (value >= totalStep) {
                        currentStep = 0;
                        previousStep = totalStep - 1;
                    } else {
                        currentStep = value;
                    }

                } else {
                    // Without looping, an out-of-range value returns before UpdateStep and leaves
                    // the current step unchanged.
                    if (value < 0 || value >= totalStep) {
                        return;
                    }
                    currentStep = value;
                }

                UpdateStep();
            }
        }

        private bool privateEnableLooping {
            get;
            set;
        } = false;

        private UnitSize privateDotSize {
            get;
            set;
        }

    }

    public partial class PaginationBase : Component {

        // TotalStep Default set 0, and valid of value is 0 and above.
        private int totalStep = 0;
        /// <summary>
        /// currentStep holds the index after wrapping or range checks; previousStep starts at -1
        /// and changes in this class only when looping wraps.
        /// </summary>
        private int currentStep = 0;
        /// <summary>
        /// Contains previous step.
        /// </summary>
        internal int previousStep = -1;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PaginationBase() {
            Initialize();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="preset">Preset to use in constructor</param>
        public PaginationBase(string preset) : base(preset) {
            // Both constructors subscribe the key handler, so key navigation works with or without
            // a preset name.
            Initialize();
        }

        /// <summary>
        /// Update Layout.
        /// </summary>
        public override void UpdateLayout() {
            base.UpdateLayout();
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        protected override void Dispose(DisposeTypes type) {
            if (disposed)
                return;

            // The key handler is removed only on explicit disposal; the base call runs for either
            // type.
            if (type == DisposeTypes.Explicit) {
                KeyEvent -= OnKeyEvent;
            }

            base.Dispose(type);
        }

        private void Initialize() {
            KeyEvent += OnKeyEvent;
        }

        private bool OnKeyEvent(object o, Tizen.NUI.BaseComponents.View.KeyEventArgs e) {
            // Only a key-down of Left or Right is consumed. It steps CurrentStep by one through
            // the bindable property, so the wrap and range rules apply. Other keys and key-up
            // return false so the event is not consumed.
            switch (e.Key.State) {
                case Key.StateType.Down: {
                        if (e.Key.KeyPressedName == "Left") {
                            CurrentStep--;
                            return true;
                        } else if (e.Key.KeyPressedName == "Right") {
                            CurrentStep++;
                            return true;
                        }
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Called after TotalStep changes to a new value; does nothing unless overridden.
        /// </summary>
        internal virtual void UpdatePageImages() {
        }

        /// <summary>
        /// Called after each accepted CurrentStep change; does nothing unless overridden.
        /// </summary>
        internal virtual void UpdateStep() {

        }

        internal bool CheckStepValue(int step) {
            // True only for 0 through totalStep - 1, so a total of 0 rejects every step.
            if (step >= 0 && step < totalStep)
                return true;

            return false;
        }

    }
} // Tizen.TV.FLUX.Component
