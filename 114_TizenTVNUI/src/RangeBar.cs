using System;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// RangeBar holds what ProgressBar and ScrollBar share: a value kept between MinValue and
    /// MaxValue, and the direction of the bar. Each bar shows the value in its UpdateValue.
    /// It is inherited from Control.
    /// </summary>
    public abstract class RangeBar : Control
    {
        private uint minValue = 0;
        private uint maxValue = 100;
        private uint currentValue = 0;

        internal RangeBar(string style, string name) : base(style, name)
        {
        }

        internal RangeBar(Control.Attributes attrs, string style) : base(attrs, style)
        {
        }

        /// <summary>
        /// The direction of the bar.
        /// </summary>
        public enum DirectionType
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// The min value (the start of the bar); CurrentValue never goes below it.
        /// </summary>
        public uint MinValue
        {
            get => minValue;
            set
            {
                minValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// The max value (the end of the bar); CurrentValue never goes above it.
        /// </summary>
        public uint MaxValue
        {
            get => maxValue;
            set
            {
                maxValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// The current value, kept between MinValue and MaxValue.
        /// </summary>
        public uint CurrentValue
        {
            get => currentValue;
            set
            {
                currentValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// Shows the values; called whenever one of them changes.
        /// </summary>
        protected abstract void UpdateValue();

        /// <summary>
        /// The value kept between MinValue and MaxValue.
        /// </summary>
        protected uint Clamp(uint value)
        {
            return Math.Min(Math.Max(value, minValue), Math.Max(maxValue, minValue));
        }

        /// <summary>
        /// Where the value stands from MinValue (0) to MaxValue (1); 0 when the range is empty.
        /// </summary>
        protected float Ratio(uint value)
        {
            return maxValue > minValue ? (float)(value - minValue) / (maxValue - minValue) : 0f;
        }

        /// <summary>
        /// Keeps CurrentValue between MinValue and MaxValue and tells where it stands (see Ratio).
        /// </summary>
        protected float CurrentRatio()
        {
            currentValue = Clamp(currentValue);
            return Ratio(currentValue);
        }
    }
}
