using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// ListView shows the rows its ListBridge gives, one under another, and moves the focus
    /// between them with the Up and Down keys: the bridge is told which row gains and loses the
    /// focus, the focused row grows by FocusInScaleFactor and is scrolled into view, and Return
    /// selects it. Leaving the first or last row raises FocusMoveOut.
    /// It is inherited from Control.
    /// </summary>
    public class ListView : Control
    {
        private ListView.Attributes listAttrs = null;
        private ListBridge bridge = null;
        private View itemGroup = null;
        private ImageView topShadow = null;
        private ImageView bottomShadow = null;
        private readonly List<View> itemViews = new List<View>();
        private int focusItemIndex = -1;
        private EventHandler<ListEventArgs> listEventHandlers;

        /// <summary>
        /// The kinds of list event.
        /// </summary>
        public enum ListEventType
        {
            /// <summary>
            /// The list gained (param[0] 1) or lost (param[0] 0) the focus.
            /// </summary>
            FocusChange,
            /// <summary>
            /// The focus left the list past its first or last row; param[0] is the Direction.
            /// </summary>
            FocusMoveOut,
            /// <summary>
            /// The focused row changed from param[0] to param[1].
            /// </summary>
            ItemFocusChanged,
            /// <summary>
            /// The row param[0] was selected (Return).
            /// </summary>
            ItemSelected,
        }

        /// <summary>
        /// A list event: its type and its parameters.
        /// </summary>
        public class ListEventArgs : EventArgs
        {
            public ListEventType EventType;
            public int[] param = new int[4];
        }

        /// <summary>
        /// Create an instance of ListView.
        /// </summary>
        public ListView() : this((Attributes)null)
        {
        }

        /// <summary>
        /// Create an instance of ListView with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public ListView(string style) : base(style, "ListView")
        {
            Initialize();
        }

        /// <summary>
        /// Create an instance of ListView with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public ListView(Attributes attrs) : base(attrs, "ListView")
        {
            listAttrs = attrs?.Clone() as Attributes;
            Initialize();
        }

        public event EventHandler<ListEventArgs> ListEvent
        {
            add
            {
                listEventHandlers += value;
            }
            remove
            {
                listEventHandlers -= value;
            }
        }

        /// <summary>
        /// Whether the focused row keeps its focus look while the list itself has no focus.
        /// </summary>
        public bool FakeFocusEnable { get; set; } = true;

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int NumOfItem => bridge?.GetCount() ?? 0;

        /// <summary>
        /// The focused row, -1 for none. Setting a row outside the list is ignored.
        /// </summary>
        public int FocusItemIndex
        {
            get => focusItemIndex;
            set
            {
                if (value < 0 || value >= NumOfItem || value == focusItemIndex)
                {
                    return;
                }
                int oldIndex = focusItemIndex;
                focusItemIndex = value;
                ShowFocus(oldIndex, false);
                ShowFocus(focusItemIndex, true);
                ScrollTo(focusItemIndex);
                SendListEvent(ListEventType.ItemFocusChanged, oldIndex, focusItemIndex);
            }
        }

        public void SetBridge(ListBridge bridge)
        {
            if (this.bridge != null)
            {
                this.bridge.DataChanged -= OnDataChanged;
            }
            this.bridge = bridge;
            if (bridge != null)
            {
                bridge.DataChanged += OnDataChanged;
            }
            LoadItems();
        }

        public ListBridge GetBridge()
        {
            return bridge;
        }

        /// <summary>
        /// Lets the bridge refresh the view of this row.
        /// </summary>
        public void UpdateItem(int index)
        {
            if (bridge != null && index >= 0 && index < itemViews.Count)
            {
                bridge.UpdateItem(index, itemViews[index]);
            }
        }

        /// <summary>
        /// Moves the focus one row up or down; past the first or last row the focus stays and
        /// FocusMoveOut is raised. Returns whether the focus moved.
        /// </summary>
        public bool MoveFocus(Direction direction)
        {
            int next = focusItemIndex;
            if (direction == Direction.Up)
            {
                next--;
            }
            else if (direction == Direction.Down)
            {
                next++;
            }
            if (next == focusItemIndex)
            {
                return false;
            }
            if (next < 0 || next >= NumOfItem)
            {
                SendListEvent(ListEventType.FocusMoveOut, (int)direction);
                return false;
            }
            FocusItemIndex = next;
            return true;
        }

        public override bool OnKey(Key key)
        {
            if (key == null || key.State != Key.StateType.Down)
            {
                return false;
            }
            switch (key.KeyPressedNameInVerticalDirection())
            {
                case "Up":
                    MoveFocus(Direction.Up);
                    return true;
                case "Down":
                    MoveFocus(Direction.Down);
                    return true;
                case "Return":
                    if (focusItemIndex >= 0)
                    {
                        SendListEvent(ListEventType.ItemSelected, focusItemIndex);
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        public override void OnFocusGained()
        {
            base.OnFocusGained();
            if (focusItemIndex < 0 && NumOfItem > 0)
            {
                FocusItemIndex = 0;
            }
            else if (!FakeFocusEnable)
            {
                ShowFocus(focusItemIndex, true);
            }
            SendListEvent(ListEventType.FocusChange, 1);
        }

        public override void OnFocusLost()
        {
            base.OnFocusLost();
            if (!FakeFocusEnable)
            {
                ShowFocus(focusItemIndex, false);
            }
            SendListEvent(ListEventType.FocusChange, 0);
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            if (attributes is Attributes attrs)
            {
                listAttrs = attrs.Clone() as Attributes;
                ApplyAttributes(this, listAttrs);
                if (listAttrs.TopShadowImageAttrs != null)
                {
                    topShadow = topShadow ?? AddShadow();
                    ApplyAttributes(topShadow, listAttrs.TopShadowImageAttrs);
                }
                if (listAttrs.BottomShadowImageAttrs != null)
                {
                    bottomShadow = bottomShadow ?? AddShadow();
                    ApplyAttributes(bottomShadow, listAttrs.BottomShadowImageAttrs);
                }
                LayoutItems();
            }
        }

        private void Initialize()
        {
            itemGroup = new View();
            Add(itemGroup);
        }

        private ImageView AddShadow()
        {
            ImageView shadow = new ImageView();
            Add(shadow);
            return shadow;
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            LoadItems();
        }

        /// <summary>
        /// Hands the old rows back to the bridge and asks it for every row again; the focus
        /// stays on its row while that row exists.
        /// </summary>
        private void LoadItems()
        {
            UnloadItems();
            int count = NumOfItem;
            for (int i = 0; i < count; i++)
            {
                View view = bridge.GetItemView(i) ?? new View();
                itemViews.Add(view);
                itemGroup.Add(view);
                bridge.UpdateItem(i, view);
            }
            if (focusItemIndex >= count)
            {
                focusItemIndex = count - 1;
            }
            LayoutItems();
            if (focusItemIndex >= 0 && (IsFocused || FakeFocusEnable))
            {
                ShowFocus(focusItemIndex, true);
            }
        }

        /// <summary>
        /// Takes every row out of the list and hands its view back to the bridge.
        /// </summary>
        private void UnloadItems()
        {
            for (int i = 0; i < itemViews.Count; i++)
            {
                itemGroup.Remove(itemViews[i]);
                bridge?.UnloadItem(i, itemViews[i]);
            }
            itemViews.Clear();
        }

        private void LayoutItems()
        {
            Vector4 margin = listAttrs?.Margin;
            float x = margin?.X ?? 0;
            float y = margin?.Y ?? 0;
            float width = SizeWidth - x - (margin?.Z ?? 0);
            for (int i = 0; i < itemViews.Count; i++)
            {
                float height = bridge.GetItemHeight(i);
                itemViews[i].Position = new Position(x, y, 0);
                itemViews[i].Size = new Size(width, height, 0);
                y += height;
            }
            itemGroup.Size = new Size(SizeWidth, y + (margin?.W ?? 0), 0);
            ScrollTo(focusItemIndex);
        }

        /// <summary>
        /// Scrolls the rows so the given one is inside the list.
        /// </summary>
        private void ScrollTo(int index)
        {
            if (index < 0 || index >= itemViews.Count || SizeHeight <= 0)
            {
                return;
            }
            View view = itemViews[index];
            float top = view.PositionY + itemGroup.PositionY;
            if (top < 0)
            {
                itemGroup.PositionY -= top;
            }
            else if (top + view.SizeHeight > SizeHeight)
            {
                itemGroup.PositionY -= top + view.SizeHeight - SizeHeight;
            }
        }

        private void ShowFocus(int index, bool focused)
        {
            if (bridge == null || index < 0 || index >= itemViews.Count)
            {
                return;
            }
            View view = itemViews[index];
            float scale = focused ? (listAttrs?.FocusInScaleFactor ?? 1.0f) : 1.0f;
            view.Scale = new Vector3(scale, scale, 1.0f);
            bridge.FocusChange(index, view, focused);
        }

        private void SendListEvent(ListEventType type, int param0, int param1 = 0)
        {
            ListEventArgs e = new ListEventArgs() { EventType = type };
            e.param[0] = param0;
            e.param[1] = param1;
            listEventHandlers?.Invoke(this, e);
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (type == DisposeTypes.Explicit)
            {
                if (bridge != null)
                {
                    bridge.DataChanged -= OnDataChanged;
                }
                UnloadItems();
                topShadow?.Dispose();
                bottomShadow?.Dispose();
                itemGroup?.Dispose();
                topShadow = bottomShadow = null;
                itemGroup = null;
            }
            base.Dispose(type);
        }

        /// <summary>
        /// The attributes of ListView.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            public AnimationAttributes ScrollAnimationAttrs = null;
            public ImageAttributes TopShadowImageAttrs = null;
            public ImageAttributes BottomShadowImageAttrs = null;
            /// <summary>
            /// Space left, top, right and bottom of the rows.
            /// </summary>
            public Vector4 Margin = null;
            public float? FocusInScaleFactor = null;
            public AnimationAttributes FocusInScaleAnimationAttrs = null;
            public AnimationAttributes FocusOutScaleAnimationAttrs = null;
            public int? PreloadFrontItemSize = null;
            public int? PreloadBackItemSize = null;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                ScrollAnimationAttrs = attrs.ScrollAnimationAttrs;
                TopShadowImageAttrs = attrs.TopShadowImageAttrs?.Clone() as ImageAttributes;
                BottomShadowImageAttrs = attrs.BottomShadowImageAttrs?.Clone() as ImageAttributes;
                Margin = attrs.Margin;
                FocusInScaleFactor = attrs.FocusInScaleFactor;
                FocusInScaleAnimationAttrs = attrs.FocusInScaleAnimationAttrs;
                FocusOutScaleAnimationAttrs = attrs.FocusOutScaleAnimationAttrs;
                PreloadFrontItemSize = attrs.PreloadFrontItemSize;
                PreloadBackItemSize = attrs.PreloadBackItemSize;
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
