using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A component that places its shown children by its type (LayoutParam.Type): Frame and Box
    /// put each child in the padded area at the layout's Align; Linear and FlexH put them in a row (Linear
    /// in a column when a child fills its width), FlexV in a column, ItemGap units apart, the group placed at Align. Each child is sized by
    /// its own resize policies: Fixed and Reserved keep its unit size (bounded by its minimum and
    /// maximum; in a row or column too full, Reserved gives up the excess down to its minimum),
    /// MatchParent and FillToParent take the padded size, Wrap its children's extent, Shared a
    /// share (by Weight) of the space the others leave along the row or column, bounded by its
    /// minimum and maximum. A row is mirrored in right-to-left when LayoutParam.EnableRTL is set.
    /// </summary>
    public class Layout : ComponentBase
    {
        public Layout() : this(LayoutTypes.Frame)
        {
        }

        public Layout(LayoutTypes type) : base()
        {
            LayoutParam = new FluxLayoutParam(type);
        }

        protected Layout(LayoutTypes type, IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
        {
            LayoutParam = new FluxLayoutParam(type);
        }

        public LayoutTypes LayoutType
        {
            get => LayoutParam.Type;
            set => LayoutParam.Type = value;
        }

        private bool IsRow => LayoutType == LayoutTypes.Linear && !Stacked || LayoutType == LayoutTypes.FlexH;

        private bool IsColumn => LayoutType == LayoutTypes.FlexV || Stacked;

        // A Linear layout with a child that fills its width (a header above a body) stacks its children.
        private bool Stacked => LayoutType == LayoutTypes.Linear && ShownChildren().Exists(child => FillsAlong(child, true));

        public override void UpdateLayout()
        {
            // A layout sized by its content whose content changed is resized by its layouts first, as the
            // display relayouts the tree (a list added to an empty row is given its width): once, from the
            // nearest one whose size stays; the layouts laid out meanwhile (a component sized from its root
            // layout, a handler of the root's UpdateLayoutFinished) are not sent back up.
            if (!relaying && Parent is Layout && Resized())
            {
                Layout top = this;
                while (top.Parent is Layout && top.Resized())
                {
                    top = (Layout)top.Parent;
                }
                relaying = true;
                try
                {
                    top.UpdateLayout();
                }
                finally
                {
                    relaying = false;
                }
                return;
            }
            updating = true;
            try
            {
                Update();
            }
            finally
            {
                updating = false;
            }
        }

        private bool updating;

        [ThreadStatic]
        private static bool relaying;

        // A list's items are placed and sized by its layout manager, which lays them out from the list's own layout.
        private bool Resized() => !((Layout)Parent).updating && !(Parent is ScrollableBase) && (Resized(true) || Resized(false));

        private bool Resized(bool horizontal) => (horizontal ? LayoutParam.WidthResizePolicy : LayoutParam.HeightResizePolicy) is ResizePolicyTypes policy
            && (policy == ResizePolicyTypes.Wrap || policy == ResizePolicyTypes.Fixed && (horizontal ? AskedUnitWidth : AskedUnitHeight) == 0) && !FillsByContent(this, horizontal)
            && (horizontal ? MeasureUnitWidth() != UnitSizeWidth : MeasureUnitHeight() != UnitSizeHeight);

        private void Update()
        {
            if (LayoutParam.WidthResizePolicy == ResizePolicyTypes.Wrap && !(Parent is Layout))
            {
                UnitSizeWidth = MeasureUnitWidth();
            }
            if (LayoutParam.HeightResizePolicy == ResizePolicyTypes.Wrap && !(Parent is Layout))
            {
                UnitSizeHeight = MeasureUnitHeight();
            }
            // A size its owner set in pixels (ListOption's fitted height, a popup's root) is laid
            // out in units.
            if ((int)SizeWidth != DisplayMetrics.Instance.UnitToPixel(UnitSizeWidth))
            {
                UnitSizeWidth = DisplayMetrics.Instance.PixelToUnit(SizeWidth);
            }
            if ((int)SizeHeight != DisplayMetrics.Instance.UnitToPixel(UnitSizeHeight))
            {
                UnitSizeHeight = DisplayMetrics.Instance.PixelToUnit(SizeHeight);
            }
            ArrangeChildren();
            base.UpdateLayout();
        }

        // A fixed layout whose unit size was never set is sized by its content, as Wrap (a popup's
        // info area takes its title's and buttons' width).
        internal override int MeasureUnitWidth()
        {
            if (LayoutParam.WidthResizePolicy != ResizePolicyTypes.Wrap && (LayoutParam.WidthResizePolicy != ResizePolicyTypes.Fixed || AskedUnitWidth != 0))
            {
                return base.MeasureUnitWidth();
            }
            int extent = ContentExtent(true);
            return Clamp(extent + LayoutParam.Padding.Left + LayoutParam.Padding.Right, MinimumUnitSize?.Width, MaximumUnitSize?.Width);
        }

        internal override int MeasureUnitHeight()
        {
            if (LayoutParam.HeightResizePolicy != ResizePolicyTypes.Wrap && (LayoutParam.HeightResizePolicy != ResizePolicyTypes.Fixed || AskedUnitHeight != 0))
            {
                return base.MeasureUnitHeight();
            }
            int extent = ContentExtent(false);
            return Clamp(extent + LayoutParam.Padding.Top + LayoutParam.Padding.Bottom, MinimumUnitSize?.Height, MaximumUnitSize?.Height);
        }

        /// <summary>
        /// The children's extent along one axis: their sum and the gaps along a row or column,
        /// otherwise the largest.
        /// </summary>
        private int ContentExtent(bool horizontal)
        {
            List<View> shown = ShownChildren();
            bool along = horizontal ? IsRow : IsColumn;
            int extent = 0;
            foreach (View child in shown)
            {
                int size = horizontal ? ChildUnitWidth(child) : ChildUnitHeight(child);
                extent = along ? extent + size : Math.Max(extent, size);
            }
            if (along && shown.Count > 1)
            {
                extent += LayoutParam.ItemGap * (shown.Count - 1);
            }
            return extent;
        }

        // The order the layout places its children in: the order they were added (AddToFirst puts
        // one first). Raising or lowering a child (a focused button is raised to draw on top) only
        // changes the drawing order, so a row of buttons keeps its order when one takes focus.
        private readonly List<View> placeOrder = new List<View>();

        public override void Add(View child)
        {
            base.Add(child);
            if (child != null && child.GetParent() == this)
            {
                placeOrder.Remove(child);
                placeOrder.Add(child);
            }
        }

        private List<View> ShownChildren()
        {
            List<View> shown = new List<View>();
            placeOrder.RemoveAll(child => child.GetParent() != this);
            List<View> ordered = new List<View>(placeOrder);
            ordered.AddRange(Children.FindAll(child => !placeOrder.Contains(child)));
            foreach (View child in ordered)
            {
                if (child.Visibility && !Attached.Contains(child))
                {
                    shown.Add(child);
                }
            }
            return shown;
        }

        private static LayoutItemParam ParamOf(View child) => child is ComponentBase component ? component.LayoutParam : (child as FluxView)?.LayoutParam;

        private static int ChildUnitWidth(View child)
        {
            if (child is ComponentBase component)
            {
                return component.MeasureUnitWidth();
            }
            return child is FluxView flux ? flux.UnitSizeWidth : DisplayMetrics.Instance.PixelToUnit(child.SizeWidth);
        }

        private static int ChildUnitHeight(View child)
        {
            if (child is ComponentBase component)
            {
                return component.MeasureUnitHeight();
            }
            return child is FluxView flux ? flux.UnitSizeHeight : DisplayMetrics.Instance.PixelToUnit(child.SizeHeight);
        }

        private static bool Fills(ResizePolicyTypes policy) => policy == ResizePolicyTypes.MatchParent || policy == ResizePolicyTypes.FillToParent;

        /// <summary>
        /// A layout sized by its content (Fixed with no size set) whose content fills it along an axis takes
        /// the space it is given there: the padded size across a row or column, the space left along it.
        /// </summary>
        private static bool FillsByContent(View child, bool horizontal)
        {
            if (!(child is Layout layout) || (horizontal ? layout.LayoutParam.WidthResizePolicy : layout.LayoutParam.HeightResizePolicy) != ResizePolicyTypes.Fixed
                || (horizontal ? layout.AskedUnitWidth : layout.AskedUnitHeight) != 0)
            {
                return false;
            }
            return layout.ShownChildren().Exists(item => FillsAlong(item, horizontal));
        }

        private static bool FillsAlong(View child, bool horizontal) =>
            ParamOf(child) is LayoutItemParam param && Fills(horizontal ? param.WidthResizePolicy : param.HeightResizePolicy) || FillsByContent(child, horizontal);

        private Aligns ResolvedAlign
        {
            get
            {
                if (LayoutParam.Align == Aligns.BottomForward)
                {
                    return IsMirrored ? Aligns.BottomRight : Aligns.BottomLeft;
                }
                return LayoutParam.Align;
            }
        }

        private bool IsMirrored => UIDirection == UIDirection.RTL && LayoutParam.EnableRTL;

        /// <summary>
        /// 0 for the start, 1 for the middle and 2 for the end of each axis.
        /// </summary>
        private static int HorizontalPart(Aligns align) => (int)align % 3;

        private static int VerticalPart(Aligns align) => (int)align / 3;

        private static int Place(int part, int space, int size) => part == 0 ? 0 : part == 1 ? (space - size) / 2 : space - size;

        /// <summary>
        /// The child at index in the order the layout places them, or null.
        /// </summary>
        public FluxView GetChild(uint index) => index < ChildCount ? Children[(int)index] as FluxView : null;

        /// <summary>
        /// Where child stands in the order the layout places them; -1 when it is not a child.
        /// </summary>
        public int GetIndex(FluxView child) => child == null ? -1 : Children.IndexOf(child);

        /// <summary>
        /// Adds child as the first one the layout places.
        /// </summary>
        public void AddToFirst(View child)
        {
            Add(child);
            child.LowerToBottom();
            placeOrder.Remove(child);
            placeOrder.Insert(0, child);
        }

        /// <summary>
        /// Sizes and places the shown children in the padded area.
        /// </summary>
        internal void ArrangeChildren()
        {
            Padding padding = LayoutParam.Padding ?? new Padding();
            int width = Math.Max(0, UnitSizeWidth - padding.Left - padding.Right);
            int height = Math.Max(0, UnitSizeHeight - padding.Top - padding.Bottom);
            List<View> shown = ShownChildren();
            if (shown.Count == 0)
            {
                return;
            }
            Aligns align = ResolvedAlign;
            int count = shown.Count;
            int[] w = new int[count];
            int[] h = new int[count];
            bool row = IsRow;
            bool column = IsColumn;
            float sharedWeight = 0;
            int used = 0;
            bool[] sharedOf = new bool[count];
            for (int i = 0; i < count; i++)
            {
                LayoutItemParam param = ParamOf(shown[i]);
                ResizePolicyTypes wp = param?.WidthResizePolicy ?? ResizePolicyTypes.Fixed;
                ResizePolicyTypes hp = param?.HeightResizePolicy ?? ResizePolicyTypes.Fixed;
                bool contentW = FillsByContent(shown[i], true), contentH = FillsByContent(shown[i], false);
                w[i] = Fills(wp) || contentW || (wp == ResizePolicyTypes.Shared && !row) ? width : ChildUnitWidth(shown[i]);
                h[i] = Fills(hp) || contentH || (hp == ResizePolicyTypes.Shared && !column) ? height : hp == ResizePolicyTypes.SameWithWidth ? w[i] : ChildUnitHeight(shown[i]);
                bool shared = sharedOf[i] = row ? wp == ResizePolicyTypes.Shared || contentW : column && (hp == ResizePolicyTypes.Shared || contentH);
                if (shared)
                {
                    sharedWeight += Math.Max(0, param.Weight);
                }
                else if (row || column)
                {
                    used += row ? w[i] : h[i];
                }
            }
            if (row || column)
            {
                int gaps = LayoutParam.ItemGap * (count - 1);
                int overflow = used + gaps - (row ? width : height);
                for (int i = 0; i < count && overflow > 0; i++)
                {
                    // Reserved children give up what does not fit, down to their minimum.
                    LayoutItemParam param = ParamOf(shown[i]);
                    if ((row ? param?.WidthResizePolicy : param?.HeightResizePolicy) == ResizePolicyTypes.Reserved)
                    {
                        ComponentBase component = (ComponentBase)shown[i];
                        int size = row ? w[i] : h[i];
                        int cut = Math.Min(overflow, size - Math.Max(0, (row ? component.MinimumUnitSize?.Width : component.MinimumUnitSize?.Height) ?? 0));
                        if (cut > 0)
                        {
                            if (row)
                            {
                                w[i] -= cut;
                            }
                            else
                            {
                                h[i] -= cut;
                            }
                            overflow -= cut;
                            used -= cut;
                        }
                    }
                }
                int left = Math.Max(0, (row ? width : height) - used - gaps);
                int total = gaps;
                for (int i = 0; i < count; i++)
                {
                    LayoutItemParam param = ParamOf(shown[i]);
                    if (sharedOf[i])
                    {
                        int share = sharedWeight > 0 ? (int)(left * Math.Max(0, param.Weight) / sharedWeight) : 0;
                        if (shown[i] is ComponentBase component)
                        {
                            share = row ? Clamp(share, component.MinimumUnitSize?.Width, component.MaximumUnitSize?.Width)
                                        : Clamp(share, component.MinimumUnitSize?.Height, component.MaximumUnitSize?.Height);
                        }
                        if (row)
                        {
                            w[i] = share;
                        }
                        else
                        {
                            h[i] = share;
                        }
                    }
                    total += row ? w[i] : h[i];
                }
                int offset = row ? Place(HorizontalPart(align), width, total) : Place(VerticalPart(align), height, total);
                for (int i = 0; i < count; i++)
                {
                    int x = row ? offset : Place(HorizontalPart(align), width, w[i]);
                    int y = row ? Place(VerticalPart(align), height, h[i]) : offset;
                    offset += (row ? w[i] : h[i]) + LayoutParam.ItemGap;
                    SetChild(shown[i], x, y, w[i], h[i], width, padding);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    SetChild(shown[i], Place(HorizontalPart(align), width, w[i]), Place(VerticalPart(align), height, h[i]), w[i], h[i], width, padding);
                }
            }
        }

        private void SetChild(View child, int x, int y, int w, int h, int width, Padding padding)
        {
            if (IsMirrored)
            {
                x = width - x - w;
            }
            if (child is ComponentBase component)
            {
                component.TakeUnitSize(w, h);
            }
            if (child is FluxView flux)
            {
                if (!(child is ComponentBase))
                {
                    flux.UnitSizeWidth = w;
                    flux.UnitSizeHeight = h;
                }
                flux.UnitPositionX = padding.Left + x;
                flux.UnitPositionY = padding.Top + y;
            }
            else
            {
                child.SizeWidth = DisplayMetrics.Instance.UnitToPixel(w);
                child.SizeHeight = DisplayMetrics.Instance.UnitToPixel(h);
                child.PositionX = DisplayMetrics.Instance.UnitToPixel(padding.Left + x);
                child.PositionY = DisplayMetrics.Instance.UnitToPixel(padding.Top + y);
            }
        }
    }
}
