/*
 * Keeps a step indicator's step views in line with the pagination state it inherits.
 * UpdatePageImages grows or trims the preset's step list to match TotalStep, then lays it out and
 * refreshes the step states. UpdateStep restyles only the steps between the last recorded step and
 * the current one. The shared previousStep value ties the calls together.
 */
using System;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Accessibility;
namespace Tizen.TV.FLUX.Component
{
    internal class StepIndicatorComponentArea01 : PaginationBase
    {
        /// <summary>
        /// Set by Initialize from the preset passed to the base constructor. It is cleared on
        /// dispose.
        /// </summary>
        CStepIndicator01ComponentArea componentAreaPreset = null;
        public StepIndicatorComponentArea01(string preset = "C_StepIndicator_01_ComponentArea") : base(preset)
        {
            Initialize();
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
                return;
            base.Dispose(type);
            this.componentAreaPreset = null;
        }

        internal override void UpdatePageImages()
        {
            if (componentAreaPreset.Steps.Count == TotalStep)
                return;

            if (componentAreaPreset.Steps.Count < TotalStep)
            {
                // Calls CreateStep once per missing step. For example, 2 existing steps and
                // TotalStep 5 gives three calls.
                for (int i = componentAreaPreset.Steps.Count +1; i <= TotalStep; i++)
                {
                    componentAreaPreset.CreateStep();
                }
            }
            else
            {
                // Clamps CurrentStep before the trim so it never indexes a removed step.
                if (CurrentStep >= TotalStep)
                    CurrentStep = TotalStep - 1;
                // Detaches and disposes each extra view before RemoveRange drops them from the
                // list.
                for (int i = TotalStep; i < componentAreaPreset.Steps.Count; i++)
                {
                    componentAreaPreset.Steps[i].Unparent();
                    componentAreaPreset.Steps[i].Dispose();
                }
                componentAreaPreset.Steps.RemoveRange(TotalStep, (componentAreaPreset.Steps.Count - TotalStep));
            }

            UpdateLayout();
            UpdateStep();
        }

        internal override void UpdateStep()
        {
            if (previousStep == CurrentStep)
                return;

            if (CheckStepValue(CurrentStep))
                componentAreaPreset.SetFocused(componentAreaPreset.Steps[CurrentStep]);

            // Moving forward from 1 to 4 checks steps 1, 2 and 3. Step 4 has already been focused
            // above.
            if (previousStep < CurrentStep)
            {
                for (int i = previousStep; i < CurrentStep; i++)
                {
                    if (CheckStepValue(i))
                        componentAreaPreset.SetChecked(componentAreaPreset.Steps[i]);
                }
            }
            else
            { 
                // Moving back from 4 to 1 resets steps 4, 3 and 2 to normal. This also clears the
                // focus on the step being left.
                for (int i = previousStep; i > CurrentStep; i--)
                {
                    if (CheckStepValue(i))
                        componentAreaPreset.SetNormal(componentAreaPreset.Steps[i]);
                }
            }
            // Records the current step as the baseline for the next call, so a repeat call returns
            // early.
            previousStep = CurrentStep;
        }

        private void Initialize()
        {
            // Throws unless the preset resolves to the component-area type this class drives.
            componentAreaPreset = preset as CStepIndicator01ComponentArea;
            if (componentAreaPreset == null)
                throw new ArgumentNullException("preset was wrong : " + preset);
        }
    }
}
