using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// GridView shows the items its GridBridge gives, each group as one row of items, and moves
    /// the focus with the arrow keys: Left and Right within a row, Up and Down to the nearest item
    /// of the row above or below. The bridge is told which item gains and loses the focus, and the
    /// focused item grows by FocusInScaleFactor.
    /// It is inherited from Control.
    /// </summary>
    public class GridView : Control
    {
        private GridView.Attributes gridAttrs = null;
        private GridBridge bridge = null;
        private readonly List<List<View>> itemViews = new List<List<View>>();
        private int focusGroupIndex = -1;
        private int focusItemIndex = -1;

        /// <summary>
        /// Create an instance of GridView.
        /// </summary>
        public GridView() : this((Attributes)null)
        {
        }

        /// <summary>
        /// Create an instance of GridView with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public GridView(string style) : base(style, "GridView")
        {
        }

        /// <summary>
        /// Create an instance of GridView with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public GridView(Attributes attrs) : base(attrs, "GridView")
        {
            gridAttrs = attrs?.Clone() as Attributes;
        }

        /// <summary>
        /// The row (group) of the focused item, -1 for none.
        /// </summary>
        public int FocusGroupIndex => focusGroupIndex;

        /// <summary>
        /// The focused item in its row, -1 for none.
        /// </summary>
        public int FocusItemIndex => focusItemIndex;

        public void SetBridge(GridBridge bridge)
        {
            if (this.bridge != null)
            {
                this.bridge.DataChangeEvent -= OnDataChange;
            }
            this.bridge = bridge;
            if (bridge != null)
            {
                bridge.DataChangeEvent += OnDataChange;
            }
            LoadItems();
        }

        /// <summary>
        /// Moves the focus to the item; an index outside the grid is ignored.
        /// </summary>
        public void SetFoucsItemIndex(int groupIndex, int itemIndex)
        {
            if (groupIndex < 0 || groupIndex >= itemViews.Count || itemIndex < 0 || itemIndex >= itemViews[groupIndex].Count)
            {
                return;
            }
            if (groupIndex == focusGroupIndex && itemIndex == focusItemIndex)
            {
                return;
            }
            ShowFocus(focusGroupIndex, focusItemIndex, false);
            focusGroupIndex = groupIndex;
            focusItemIndex = itemIndex;
            ShowFocus(focusGroupIndex, focusItemIndex, true);
        }

        public override bool OnKey(Key key)
        {
            if (key == null || key.State != Key.StateType.Down || focusGroupIndex < 0)
            {
                return false;
            }
            int group = focusGroupIndex;
            int item = focusItemIndex;
            switch (key.KeyPressedName)
            {
                case "Left":
                    item--;
                    break;
                case "Right":
                    item++;
                    break;
                case "Up":
                    group--;
                    break;
                case "Down":
                    group++;
                    break;
                default:
                    return false;
            }
            if (group < 0 || group >= itemViews.Count || item < 0)
            {
                return false;
            }
            if (group != focusGroupIndex)
            {
                item = Math.Min(item, itemViews[group].Count - 1);
            }
            if (item < 0 || item >= itemViews[group].Count)
            {
                return false;
            }
            SetFoucsItemIndex(group, item);
            return true;
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            if (attributes is Attributes attrs)
            {
                gridAttrs = attrs.Clone() as Attributes;
                ApplyAttributes(this, gridAttrs);
            }
        }

        private void OnDataChange(object sender, GridBridge.DataChangeEventArgs e)
        {
            LoadItems();
        }

        /// <summary>
        /// Hands the old items back to the bridge and lays out every item again, row by row; the
        /// focus stays on its item while it exists, else it goes to the first item.
        /// </summary>
        private void LoadItems()
        {
            for (int g = 0; g < itemViews.Count; g++)
            {
                for (int i = 0; i < itemViews[g].Count; i++)
                {
                    Remove(itemViews[g][i]);
                    bridge?.UnloadItem(g, i, itemViews[g][i]);
                }
            }
            itemViews.Clear();
            if (bridge == null)
            {
                focusGroupIndex = focusItemIndex = -1;
                return;
            }
            float y = 0;
            for (int g = 0; g < bridge.GetGroupCount(); g++)
            {
                List<View> row = new List<View>();
                float x = 0;
                float rowHeight = 0;
                for (int i = 0; i < bridge.GetItemCount(g); i++)
                {
                    View view = bridge.GetItemView(g, i) ?? new View();
                    Size size = bridge.GetNormalSize(g, i) ?? new Size(0, 0, 0);
                    view.Position = new Position(x, y, 0);
                    view.Size = size;
                    Add(view);
                    bridge.UpdateItem(g, i, view);
                    row.Add(view);
                    x += size.Width;
                    rowHeight = Math.Max(rowHeight, size.Height);
                }
                itemViews.Add(row);
                y += rowHeight;
            }
            int group = focusGroupIndex, item = focusItemIndex;
            focusGroupIndex = focusItemIndex = -1;
            if (group < 0 || group >= itemViews.Count || item >= itemViews[group].Count)
            {
                group = 0;
                item = 0;
            }
            SetFoucsItemIndex(group, item);
        }

        private void ShowFocus(int groupIndex, int itemIndex, bool focused)
        {
            if (bridge == null || groupIndex < 0 || groupIndex >= itemViews.Count || itemIndex < 0 || itemIndex >= itemViews[groupIndex].Count)
            {
                return;
            }
            View view = itemViews[groupIndex][itemIndex];
            float scale = (focused && bridge.IsNeedScale(groupIndex, itemIndex)) ? (gridAttrs?.FocusInScaleFactor ?? 1.0f) : 1.0f;
            view.Scale = new Vector3(scale, scale, 1.0f);
            bridge.FocusChange(groupIndex, itemIndex, view, focused);
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (type == DisposeTypes.Explicit && bridge != null)
            {
                bridge.DataChangeEvent -= OnDataChange;
            }
            base.Dispose(type);
        }

        /// <summary>
        /// The attributes of GridView.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            public float? FocusInScaleFactor = null;
            public AnimationAttributes FocusInScaleAnimationAttrs = null;
            public AnimationAttributes FocusOutScaleAnimationAttrs = null;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                FocusInScaleFactor = attrs.FocusInScaleFactor;
                FocusInScaleAnimationAttrs = attrs.FocusInScaleAnimationAttrs;
                FocusOutScaleAnimationAttrs = attrs.FocusOutScaleAnimationAttrs;
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
