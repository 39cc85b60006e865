using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The base of every FLUX component and layout: a FluxView with layout settings (how its
    /// parent sizes it), minimum and maximum unit sizes, a UI direction and a theme background
    /// colour chip. UpdateLayout lays out its components below it.
    /// </summary>
    public class ComponentBase : FluxView
    {
        private FluxLayoutParam layoutParam = new FluxLayoutParam();
        private UIDirection uiDirection = UIDirection.LTR;
        private string themeBackgroundColorChip;

        public ComponentBase() : base()
        {
        }

        /// <summary>
        /// Raised after UpdateLayout has placed the children.
        /// </summary>
        public event EventHandler UpdateLayoutEventHandler;

        /// <summary>
        /// Raised when UIDirection changes.
        /// </summary>
        public event EventHandler UIDirectionChangedEvent;

        public FluxLayoutParam LayoutParam
        {
            get => layoutParam;
            set => layoutParam = value ?? new FluxLayoutParam();
        }

        /// <summary>
        /// The smallest unit size a Reserved or Wrap policy gives this component; null is none.
        /// </summary>
        public UnitSize MinimumUnitSize { get; set; }

        /// <summary>
        /// The largest unit size a Reserved or Wrap policy gives this component; null is none.
        /// </summary>
        public UnitSize MaximumUnitSize { get; set; }

        /// <summary>
        /// The UI direction; a change goes down to the components below and raises
        /// UIDirectionChangedEvent.
        /// </summary>
        public UIDirection UIDirection
        {
            get => uiDirection;
            set
            {
                if (uiDirection == value)
                {
                    return;
                }
                uiDirection = value;
                foreach (View child in Children.ToArray())
                {
                    if (child is ComponentBase component)
                    {
                        component.UIDirection = value;
                    }
                }
                UIDirectionChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The colour chip of the background; the chip's colour from the colour table is applied.
        /// </summary>
        public string ThemeBackgroundColorChip
        {
            get => themeBackgroundColorChip;
            set
            {
                themeBackgroundColorChip = value;
                if (value != null && ColorChipTable.Instance.ExistColorChip(value))
                {
                    BackgroundColor = ColorChipTable.Instance.GetColor(value);
                }
            }
        }

        /// <summary>
        /// Lays out the components below this one, then raises UpdateLayoutEventHandler.
        /// </summary>
        public virtual void UpdateLayout()
        {
            foreach (View child in Children.ToArray())
            {
                if (child is ComponentBase component)
                {
                    component.UpdateLayout();
                }
            }
            UpdateLayoutEventHandler?.Invoke(this, EventArgs.Empty);
        }

        private int? givenWidth;
        private int? givenHeight;
        private int askedWidth;
        private int askedHeight;

        /// <summary>
        /// The unit width the component asks for: the one last set on it, not the one its layout
        /// last gave it.
        /// </summary>
        internal int AskedUnitWidth => givenWidth == UnitSizeWidth ? askedWidth : UnitSizeWidth;

        internal int AskedUnitHeight => givenHeight == UnitSizeHeight ? askedHeight : UnitSizeHeight;

        /// <summary>
        /// Takes the unit size its layout gives it, keeping the size it asks for.
        /// </summary>
        internal void TakeUnitSize(int width, int height)
        {
            askedWidth = AskedUnitWidth;
            askedHeight = AskedUnitHeight;
            givenWidth = width;
            givenHeight = height;
            UnitSizeWidth = width;
            UnitSizeHeight = height;
        }

        /// <summary>
        /// The unit size asked for along one axis, bounded by the minimum and maximum unit sizes.
        /// </summary>
        internal virtual int MeasureUnitWidth() => Clamp(AskedUnitWidth, MinimumUnitSize?.Width, MaximumUnitSize?.Width);

        internal virtual int MeasureUnitHeight() => Clamp(AskedUnitHeight, MinimumUnitSize?.Height, MaximumUnitSize?.Height);

        internal static int Clamp(int value, int? min, int? max)
        {
            if (max.HasValue && max.Value > 0 && value > max.Value)
            {
                value = max.Value;
            }
            if (min.HasValue && value < min.Value)
            {
                value = min.Value;
            }
            return value;
        }
    }
}
