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

        /// <summary>
        /// Whether the component takes the state its parent component passes down (PropagateState).
        /// </summary>
        public bool EnablePropagateState { get; set; } = true;

        public ComponentBase() : base()
        {
        }

        protected ComponentBase(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
        {
        }

        /// <summary>
        /// Raised after UpdateLayout has placed the children.
        /// </summary>
        public event EventHandler UpdateLayoutEventHandler;

        /// <summary>
        /// Raised when UIDirection changes.
        /// </summary>
        public event EventHandler<DirectionChangedEventArgs> UIDirectionChangedEvent;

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
                UIDirectionChangedEvent?.Invoke(this, new DirectionChangedEventArgs());
                UIDirectionChanged(this, new DirectionChangedEventArgs());
            }
        }

        /// <summary>
        /// Run after UIDirection changed, for the component to mirror what it shows.
        /// </summary>
        internal virtual void UIDirectionChanged(object sender, DirectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Adds a view that the component's layout leaves where it is put (it is not arranged).
        /// </summary>
        public void Attach(View view)
        {
            if (view == null)
            {
                return;
            }
            Attached.Add(view);
            Add(view);
        }

        /// <summary>
        /// Attach, then lays the component out again when layout is true.
        /// </summary>
        public void Attach(View view, bool layout)
        {
            Attach(view);
            if (layout)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// The component's place on the screen, in pixels.
        /// </summary>
        internal float WorldPositionX => ScreenPosition.X;

        internal float WorldPositionY => ScreenPosition.Y;

        public void Detach(View view)
        {
            if (view == null)
            {
                return;
            }
            Attached.Remove(view);
            Remove(view);
        }

        /// <summary>
        /// The views added by Attach that are still children.
        /// </summary>
        internal System.Collections.Generic.HashSet<View> Attached { get; } = new System.Collections.Generic.HashSet<View>();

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
            currentDirection = UIDirection;
            UpdateLayoutEventHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The direction the component was last laid out in (null before its first layout).
        /// </summary>
        internal UIDirection? currentDirection;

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
