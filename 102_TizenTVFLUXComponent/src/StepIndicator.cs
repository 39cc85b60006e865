/*
 * Runs a step indicator made of a pagination part with a left and a right arrow and text, all
 * taken from a StepIndicatorPresetBase preset. Each public property goes through an NUI bindable
 * property whose change callback forwards the value to a private setter. That setter either writes
 * straight into a preset part or, for the two step counts, updates the pagination and then the
 * arrow and text opacity. While AutoStepEnabled is true, arrow Execute events and Left/Right key
 * presses move CurrentStep by one, and the key direction is swapped for right-to-left layouts.
 * Arrow rotation and text alignment are set in the constructor and again on every UI direction
 * change.
 */
extern alias TVSystem;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using TVSystem::Tizen.TV.System;
using View = Tizen.NUI.BaseComponents.View;

namespace Tizen.TV.FLUX.Component
{

    /// <summary>
    /// Component whose layout parts come from the preset; Initialize must succeed before any
    /// property is set, because the private setters dereference stepIndicatorPreset.
    /// </summary>
    public class StepIndicator : Component
    {
        /// <summary>
        /// Starts true, and the default-value creator of AutoStepEnabledProperty reads it, so
        /// arrows and keys step the indicator until AutoStepEnabled is set false.
        /// </summary>
        private bool privateAutoStepEnabled { get; set; } = true;
        /// <summary>
        /// Zero-based index of the shown step; privateCurrentStep only accepts values from 0 to
        /// totalStep - 1.
        /// </summary>
        private int currentStep = 0;
        private int totalStep = 0;
        /// <summary>
        /// Assigned once in Initialize from the base preset and set to null at the end of Dispose.
        /// </summary>
        private StepIndicatorPresetBase stepIndicatorPreset = null;

        /// <summary>
        /// The preset name goes to the base constructor; Initialize then throws if the resolved
        /// preset is not a StepIndicatorPresetBase or lacks a required part.
        /// </summary>
        public StepIndicator(string preset = "C_StepIndicator_01") : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// The change callback forwards to privateTotalStep, and the default-value creator reads
        /// the stored count back as the default.
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty TotalStepProperty =
            BindableProperty.Create(nameof(TotalStep), typeof(int), typeof(StepIndicator), default(int), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privateTotalStep = (int)newValue;
           }, null, null, (bindable) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               return stepIndicator.privateTotalStep;
           });

        /// <summary>
        /// Forwards to privateCurrentStep, which may reject the value, so the pagination only
        /// changes for an in-range step.
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentStepProperty =
            BindableProperty.Create(nameof(CurrentStep), typeof(int), typeof(StepIndicator), default(int), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privateCurrentStep = (int)newValue;
           }, null, null, (bindable) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               return stepIndicator.privateCurrentStep;
           });

        /// <summary>
        /// NextText is stored in the right-hand text box (TextR), not in a field of this class.
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty NextTextProperty =
            BindableProperty.Create(nameof(NextText), typeof(string), typeof(StepIndicator), default(string), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privateNextText = (string)newValue;
           }, null, null, (bindable) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               return stepIndicator.privateNextText;
           });

        /// <summary>
        /// PreviousText is stored in the left-hand text box (TextL).
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty PreviousTextProperty =
            BindableProperty.Create(nameof(PreviousText), typeof(string), typeof(StepIndicator), default(string), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privatePreviousText = (string)newValue;
           }, null, null, (bindable) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               return stepIndicator.privatePreviousText;
           });

        /// <summary>
        /// Has no default-value creator and its CLR property has no getter, so this value can only
        /// be written; it becomes the root layout padding.
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ArrowPaddingProperty =
            BindableProperty.Create(nameof(ArrowPadding), typeof(Padding), typeof(StepIndicator), default(Padding), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privateArrowPadding = (Padding)newValue;
           });

        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignProperty =
            BindableProperty.Create(nameof(RootLayoutAlign), typeof(Aligns), typeof(StepIndicator), default(Aligns), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privateRootLayoutAlign = (Aligns)newValue;
           });

        /// <summary>
        /// The dictionary is forwarded to privateTextLProperty, which filters its keys before
        /// applying them to TextL.
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty TextLPropertyProperty =
            BindableProperty.Create(nameof(TextLProperty), typeof(Dictionary<string, object>), typeof(StepIndicator), default(Dictionary<string, object>), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privateTextLProperty = (Dictionary<string, object>)newValue;
           });

        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty TextRPropertyProperty =
            BindableProperty.Create(nameof(TextRProperty), typeof(Dictionary<string, object>), typeof(StepIndicator), default(Dictionary<string, object>), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
           {
               StepIndicator stepIndicator = (StepIndicator)bindable;
               stepIndicator.privateTextRProperty = (Dictionary<string, object>)newValue;
           });


        /// <summary>
        /// The default-value creator returns privateAutoStepEnabled, so the effective default is
        /// true rather than default(bool).
        /// </summary>
        [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoStepEnabledProperty =
            BindableProperty.Create(nameof(AutoStepEnabled), typeof(bool), typeof(StepIndicator), default(bool), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
            {
                StepIndicator stepIndicator = (StepIndicator)bindable;
                stepIndicator.privateAutoStepEnabled = (bool)newValue;
            }, null, null, (bindable) =>
            {
                StepIndicator stepIndicator = (StepIndicator)bindable;
                return stepIndicator.privateAutoStepEnabled;
            });


       
        public int TotalStep
        {
            get
            {
                return (int)GetValue(TotalStepProperty);
            }
            set
            {
                SetValue(TotalStepProperty, value);
            }
        }
        /// <summary>
        /// Arrow and key handlers change the step through this property, so their changes go
        /// through the same range check as external writes.
        /// </summary>
        public int CurrentStep
        {
            get
            {
                return (int)GetValue(CurrentStepProperty);
            }
            set
            {
                SetValue(CurrentStepProperty, value);
            }
        }

        public string NextText
        {
            get
            {
                return (string)GetValue(NextTextProperty);
            }
            set
            {
                SetValue(NextTextProperty, value);
            }
        }
        public string PreviousText
        {
            get
            {
                return (string)GetValue(PreviousTextProperty);
            }
            set
            {
                SetValue(PreviousTextProperty, value);
            }
        }

        /// <summary>
        /// Write-only; padding is applied to the preset's RootLayout.
        /// </summary>
        public Padding ArrowPadding
        {
            set
            {
                SetValue(ArrowPaddingProperty, value);
            }
        }

        /// <summary>
        /// Write-only; sets the alignment of the preset's RootLayout.
        /// </summary>
        public Aligns RootLayoutAlign
        {
            set
            {
                SetValue(RootLayoutAlignProperty, value);
            }
        }

        public Dictionary<string, object> TextLProperty
        {
            set
            {
                SetValue(TextLPropertyProperty, value);
            }
        }

        public Dictionary<string, object> TextRProperty
        {
            set
            {
                SetValue(TextRPropertyProperty, value);
            }
        }

        public bool AutoStepEnabled
        {
            get
            {
                return (bool)GetValue(AutoStepEnabledProperty);
            }
            set
            {
                SetValue(AutoStepEnabledProperty, value);
            }
        }



        /// <summary>
        /// Backing for TotalStep; a real change resizes the pagination and then refreshes arrow and
        /// text opacity for the current step.
        /// </summary>
        private int privateTotalStep
        {
            get
            {
                return totalStep;
            }

            set
            {
                // An unchanged count returns early, so the pagination is not rebuilt and opacity
                // is not redone.
                if (totalStep == value)
                {
                    return;
                }
                totalStep = value;
                UpdateComponentArea();
                UpdateArrowTextVisibility();
            }
        }

        private int privateCurrentStep
        {
            get
            {
                return currentStep;
            }

            set
            {
                // Drops repeats, negatives and values past the last step; with totalStep 5, a
                // value of 5 is ignored and 4 is accepted, and with totalStep 0 every value is
                // ignored.
                if (currentStep == value || value <= -1 || value >= totalStep)
                {
                    return;
                }
                currentStep = value;
                // The pagination is updated first, then arrow and text opacity are refreshed for
                // the new position.
                UpdateCurrentStep();
                UpdateArrowTextVisibility();
            }
        }

        private string privateNextText
        {
            get
            {
                return stepIndicatorPreset.TextR.Text;
            }

            set
            {
                stepIndicatorPreset.TextR.Text = value;
            }
        }

        private string privatePreviousText
        {
            get
            {
                return stepIndicatorPreset.TextL.Text;
            }

            set
            {
                stepIndicatorPreset.TextL.Text = value;
            }
        }

        private Padding privateArrowPadding
        {
            set
            {
                stepIndicatorPreset.RootLayout.LayoutParam.Padding = value;
            }
        }

        private Aligns privateRootLayoutAlign
        {
            set
            {
                stepIndicatorPreset.RootLayout.LayoutParam.Align = value;
            }
        }

        /// <summary>
        /// Applies caller-supplied text settings to TextL, keeping only keys that TextL reports as
        /// changeable.
        /// </summary>
        private Dictionary<string, object> privateTextLProperty
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (stepIndicatorPreset.TextL != null)
                {
                    // The keys are copied into a list first, because removing entries from a
                    // dictionary while enumerating its Keys would throw.
                    foreach (var key in new List<string>(value.Keys))
                    {
                        if (!stepIndicatorPreset.TextL.CanBeChanged(key))
                        {
                            // Disallowed keys are removed from the caller's own dictionary, so the
                            // caller sees the filtered result afterwards.
                            value.Remove(key);
                        }
                    }
                    stepIndicatorPreset.TextL.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Same filtering as privateTextLProperty, applied to TextR.
        /// </summary>
        private Dictionary<string, object> privateTextRProperty
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (stepIndicatorPreset.TextR != null)
                {
                    foreach (var key in new List<string>(value.Keys))
                    {
                        if (!stepIndicatorPreset.TextR.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }
                    stepIndicatorPreset.TextR.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Only defers to base; UpdateComponentArea calls it after the pagination is resized.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        /// <summary>
        /// Rotates the arrows about Z: in RTL the left arrow stays at 0° and the right arrow turns
        /// 180°, and in other directions the left arrow turns 180° and the right stays at 0°, so
        /// the two arrows always point opposite ways.
        /// </summary>
        private void UpdateArrowOrientation()
        {
            if (UIDirection == UIDirection.Rtl)
            {
                stepIndicatorPreset.ArrowL.Orientation = new Rotation(new Radian(new Degree(0)), PositionAxis.Z);
                stepIndicatorPreset.ArrowR.Orientation = new Rotation(new Radian(new Degree(180)), PositionAxis.Z);
            }
            else
            {
                stepIndicatorPreset.ArrowL.Orientation = new Rotation(new Radian(new Degree(180)), PositionAxis.Z);
                stepIndicatorPreset.ArrowR.Orientation = new Rotation(new Radian(new Degree(0)), PositionAxis.Z);
            }
        }

        /// <summary>
        /// Chooses Begin/End alignment for the two text boxes from the component's UIDirection,
        /// logging the system direction next to it.
        /// </summary>
        private void UpdateTextLRAlign()
        {
            FluxLogger.InfoP("SystemProperty.Instance.UIDirection:%s1, UIDirection:%s2",
                FluxLogger.EnumToString(SystemProperty.Instance.UIDirection), FluxLogger.EnumToString(UIDirection));
            // When original settings are kept, TextL aligns to Begin and TextR to End; otherwise
            // the two are swapped.
            if (Utility.NeedKeepOriginalSettings(UIDirection))
            {
                stepIndicatorPreset.TextL.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
                stepIndicatorPreset.TextR.HorizontalAlign = Tizen.NUI.HorizontalAlignment.End;
            }
            else
            {
                stepIndicatorPreset.TextL.HorizontalAlign = Tizen.NUI.HorizontalAlignment.End;
                stepIndicatorPreset.TextR.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            }
        }

        /// <summary>
        /// Arrows and text are re-oriented before the base handler runs.
        /// </summary>
        internal override void UIDirectionChanged(object sender, DirectionChangedEventArgs e)
        {
            UpdateArrowOrientation();
            UpdateTextLRAlign();
            base.UIDirectionChanged(sender, e);
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
                return;

            // Handlers are detached only on explicit disposal, and before base.Dispose, while
            // stepIndicatorPreset and its arrows are still referenced.
            if (type == DisposeTypes.Explicit)
            {
                this.KeyEvent -= OnKeyEvent;
                stepIndicatorPreset.ArrowL.Execute -= OnLeftArrowExecute;
                stepIndicatorPreset.ArrowR.Execute -= OnRightArrowExecute;
            }
            base.Dispose(type);
            // Cleared after base disposal, so nothing here touches the preset afterwards.
            stepIndicatorPreset = null;
        }

        private void Initialize()
        {
            // The base preset must be a StepIndicatorPresetBase; any other preset type is rejected
            // by the throw below.
            stepIndicatorPreset = preset as StepIndicatorPresetBase;
            if (stepIndicatorPreset == null)
            {
                throw new global::System.ArgumentNullException($"preset was wrong : {preset}");
            }
            // Every later method assumes these five parts exist, so a missing one stops
            // construction here.
            if (stepIndicatorPreset.pagination == null || stepIndicatorPreset.ArrowL == null || stepIndicatorPreset.ArrowR == null || stepIndicatorPreset.TextL == null || stepIndicatorPreset.TextR == null)
            {
                throw new global::System.ArgumentNullException("pagination or ArrowL or ArrowR or TextR or TextL  was wrong ");
            }
            this.KeyEvent += OnKeyEvent;
            stepIndicatorPreset.ArrowL.Execute += OnLeftArrowExecute;
            // Touch and Tap input is switched on for both arrows so that their Execute events can
            // fire from touch as well as key input.
            stepIndicatorPreset.ArrowL.InputEnabler["Touch"] = true;
            stepIndicatorPreset.ArrowL.InputEnabler["Tap"] = true;
            stepIndicatorPreset.ArrowR.Execute += OnRightArrowExecute;
            stepIndicatorPreset.ArrowR.InputEnabler["Touch"] = true;
            stepIndicatorPreset.ArrowR.InputEnabler["Tap"] = true;
            // Sets arrow rotation and text alignment for the direction at construction; later
            // changes arrive through UIDirectionChanged.
            UpdateArrowOrientation();
            UpdateTextLRAlign();
        }

        /// <summary>
        /// Arrow Execute advances one step; at the last step the range check in privateCurrentStep
        /// ignores the increment.
        /// </summary>
        private void OnRightArrowExecute(object sender, ExecuteEventArgs e)
        {
            if (!AutoStepEnabled)
            {
                return;
            }
            ++CurrentStep;
        }

        /// <summary>
        /// Steps back by one; at step 0 the new value -1 is rejected, so nothing changes.
        /// </summary>
        private void OnLeftArrowExecute(object sender, ExecuteEventArgs e)
        {
            if (!AutoStepEnabled)
            {
                return;
            }
            --CurrentStep;
        }

        /// <summary>
        /// Handles remote Left/Right presses; returning true consumes the key, and false lets it
        /// pass on.
        /// </summary>
        private bool OnKeyEvent(object o, View.KeyEventArgs e)
        {
            // With automatic stepping off, keys are not consumed, so other handlers can use them.
            if (!AutoStepEnabled)
            {
                return false;
            }
            // Only key-down counts, so each press moves at most one step and key-up events pass
            // through.
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Right")
                {
                    // In RTL, Right moves back a step and Left moves forward, matching the
                    // mirrored arrow rotation.
                    if (UIDirection == UIDirection.Rtl)
                    {
                        --CurrentStep;
                    }
                    else
                    {

                        ++CurrentStep;
                    }
                    // The key is consumed even when the step could not move, for example Right on
                    // the last step.
                    return true;
                }
                else if (e.Key.KeyPressedName == "Left")
                {
                    if (UIDirection == UIDirection.Rtl)
                    {
                        ++CurrentStep;
                    }
                    else
                    {
                        --CurrentStep;
                    }
                    return true;
                }
            }
            return false;
        }

        #region
        /// <summary>
        /// Pushes the new count to the pagination, then reads its CurrentStep back into currentStep
        /// without the range check of privateCurrentStep.
        /// </summary>
        private void UpdateComponentArea()
        {
            stepIndicatorPreset.pagination.TotalStep = totalStep;
            stepIndicatorPreset.pagination.UpdateLayout();
            // This readback keeps currentStep equal to whatever index the pagination holds once
            // the new total is applied.
            currentStep = stepIndicatorPreset.pagination.CurrentStep;
            // Layout is redone after the pagination resize, then the step is written back so
            // pagination and currentStep agree.
            UpdateLayout();
            UpdateCurrentStep();
        }

        private void UpdateCurrentStep()
        {
            stepIndicatorPreset.pagination.CurrentStep = currentStep;
        }

        /// <summary>
        /// Hides the arrow and text that would lead past either end; with AutoStepEnabled false the
        /// current opacities stay as they are.
        /// </summary>
        private void UpdateArrowTextVisibility()
        {
            if (!AutoStepEnabled)
            {
                return;
            }
            //0일때
            if (currentStep == 0)
            {
                HideTextAndArrow(stepIndicatorPreset.ArrowL, stepIndicatorPreset.TextL);
                // A single step has no next or previous, so both sides are hidden.
                if (totalStep == 1)
                {
                    HideTextAndArrow(stepIndicatorPreset.ArrowR, stepIndicatorPreset.TextR);
                }
                else
                {
                    ShowTextAndArrow(stepIndicatorPreset.ArrowR, stepIndicatorPreset.TextR);
                }
            }
            //끝일때
            else if (currentStep == totalStep - 1)
            {
                HideTextAndArrow(stepIndicatorPreset.ArrowR, stepIndicatorPreset.TextR);
                // Guards the one-step case, which the first branch already handles.
                if (totalStep > 1)
                {
                    ShowTextAndArrow(stepIndicatorPreset.ArrowL, stepIndicatorPreset.TextL);
                }
            }
            else
            {
                ShowTextAndArrow(stepIndicatorPreset.ArrowR, stepIndicatorPreset.TextR);
                ShowTextAndArrow(stepIndicatorPreset.ArrowL, stepIndicatorPreset.TextL);
            }
        }

        /// <summary>
        /// Visibility is changed by opacity only, so hidden arrows and text keep their layout
        /// space; null parts are skipped.
        /// </summary>
        private void ShowTextAndArrow(FrameImageBox Arrow, TextBox Text)
        {
            if (Arrow != null)
            {
                Arrow.Opacity = 1.0f;
            }
            if (Text != null)
            {
                Text.Opacity = 1.0f;
            }
        }

        /// <summary>
        /// Opacity 0 hides the parts without removing them from layout; null parts are skipped.
        /// </summary>
        private void HideTextAndArrow(FrameImageBox Arrow, TextBox Text)
        {
            if (Arrow != null)
            {
                Arrow.Opacity = 0.0f;
            }
            if (Text != null)
            {
                Text.Opacity = 0.0f;
            }
        }
        #endregion
    }

}
