using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    using EventArgs = System.EventArgs;

    /// <summary>
    /// ProgressBar is a progress status display component.
    ///
    /// A ProgressBar's length can be changed, but the thickness can't.
    /// A function of "CurrentValue"(int type) to set the location of indicator and "MinValue" and "MaxValue"(both int type) to set the Min and Max values.
    ///
    /// Basic Elements:
    ///  - ProgressBar
    ///    - Track (Bar)
    ///    - Indicator (Bar)
    /// </summary>
    internal class ProgressBar : Component
    {
        private int currentValue = 0;
        private int minValue = 0;
        private int maxValue = 0;

        /// <summary>
        /// To receive a base bar of the progress bar
        /// </summary>
        internal Bar track = null;

        /// <summary>
        /// To receive an indicator bar of the progress bar
        /// </summary>
        internal Bar indicator = null;

#region Constructs

        /// <summary>
        /// Create a ProgressBar Instatnce
        /// </summary>
        public ProgressBar()
        {
            Initialize();
        }


        /// <summary>
        /// Create a ProgressBar Instatnce
        /// </summary>
        public ProgressBar(string type)
        {
            Initialize();
        }

#endregion Constructs

#region Protected Methods

        protected override void OnUpdate()
        {
            // A zero range would divide by zero, so the width is left untouched until MaxValue
            // differs from MinValue. With Min 0, Max 200, current 50 and width 400, the indicator
            // becomes 400 * 50 / 200 = 100.
            if (indicator != null && !(MaxValue == MinValue))
            {
                // Integer arithmetic on the value range makes the fraction truncate toward zero
                // before the cast.
                indicator.SizeWidth = (int)(this.SizeWidth * (currentValue - MinValue) / (MaxValue - MinValue));
            }
        }

        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (disposed) {
                return;
            }

            // Child bars and the relayout hook are released only on explicit disposal; the base
            // call still runs for both kinds.
            if (type == DisposeTypes.Explicit)
            {
                Relayout -= OnRelayout;
                DestroyUtility.DestroyView(ref indicator);
                DestroyUtility.DestroyView(ref track);
            }

            base.Dispose(type);
        }

#endregion Protected Methods

#region Public Properties

        /// <summary>
        /// To receive min value of the progress bar
        /// </summary>
        public int MinValue
        {
            get
            {
                return minValue;
            }

            // No check against MaxValue or currentValue, so setting the bounds can leave
            // CurrentValue outside them until it is set again.
            set
            {
                minValue = value;
            }
        }

        /// <summary>
        /// To receive max value of the progress bar
        /// </summary>
        public int MaxValue
        {
            get
            {
                return maxValue;
            }

            set
            {
                maxValue = value;
            }
        }

        /// <summary>
        /// To receive current value of the progress bar
        /// </summary>
        public int CurrentValue
        {
            get
            {
                return currentValue;
            }

            set
            {
                // Out-of-range values are ignored silently and the previous value stays, so
                // MinValue and MaxValue must be set before CurrentValue.
                if (value < MinValue || value > MaxValue)
                {
                    return;
                }

                currentValue = value;

                // The value is stored even when the range is empty, and the width is applied on
                // the next relayout once the range is valid.
                if (MaxValue == MinValue)
                {
                    return;
                }

                if (indicator != null && track != null)
                {
                    // This path scales by the track width, while OnUpdate scales by the component
                    // width; the track fills its parent, so both normally agree.
                    indicator.SizeWidth = (int)(track.SizeWidth * (value - MinValue) / (MaxValue - MinValue));
                }
            }
        }
#endregion Public Properties

#region Private Methods
        private void Initialize()
        {
            InitializeBar();
            // Each relayout recomputes the indicator width, so a size change after CurrentValue
            // was set still keeps the fill proportional.
            Relayout += OnRelayout;
        }

        private void OnRelayout(object sender, EventArgs e)
        {
            OnUpdate();
        }

        private void InitializeBar()
        {
            // init bar
            track = new Bar("I_BarH_BG")
            {
                Name = "Track",
                ParentOrigin = ParentOrigin.CenterLeft,
                PivotPoint = PivotPoint.CenterLeft,
                PositionUsesPivotPoint = true,
                WidthResizePolicy = ResizePolicyType.FillToParent,
                UnitSizeHeight = 1,
            };
            // The indicator is a child of the track, so its left edge lines up with the start of
            // the track.
            Add(track);

            indicator = new Bar("I_BarH_Current")
            {
                Name = "Indicator",
                HeightResizePolicy = ResizePolicyType.FillToParent,
            };
            track.Add(indicator);
        }
#endregion Private Methods
    } // class ProgressBar
} // namespace Tizen.TV.FLUX.Component
