using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// OptionList is the list of options a Dropdown opens: a ListView of TextItems (text and an
    /// optional icon each) over a background. The focus moves with Move or the Up/Down keys,
    /// Return selects the focused option, SelectItemIndex marks the chosen one, and the list's
    /// events come out as OptionListEvent. An attached ScrollBar follows the focus.
    /// It is inherited from Control.
    /// </summary>
    public class OptionList : Control
    {
        private OptionList.Attributes optionListAttrs = null;
        private readonly List<object> dataList = new List<object>();
        private readonly OptionListBridge bridge;
        private ImageView bgImage = null;
        private ImageView coverImage = null;
        private ListView list = null;
        private ScrollBar scrollBar = null;
        private int selectItemIndex = -1;
        private int itemHeight = 80;
        private bool enableItemTextMarkup = false;
        private EventHandler<ListView.ListEventArgs> optionListEventHandlers;

        /// <summary>
        /// Create an instance of OptionList.
        /// </summary>
        public OptionList() : this((Attributes)null)
        {
        }

        /// <summary>
        /// Create an instance of OptionList with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public OptionList(string style) : base(style, "OptionList")
        {
            bridge = new OptionListBridge(this);
            Initialize();
        }

        /// <summary>
        /// Create an instance of OptionList with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public OptionList(Attributes attrs) : base(attrs, "OptionList")
        {
            bridge = new OptionListBridge(this);
            Initialize();
        }

        /// <summary>
        /// The list's events (focus, focus leaving the list, option selected).
        /// </summary>
        public event EventHandler<ListView.ListEventArgs> OptionListEvent
        {
            add
            {
                optionListEventHandlers += value;
            }
            remove
            {
                optionListEventHandlers -= value;
            }
        }

        /// <summary>
        /// The number of options.
        /// </summary>
        public int NumOfItem => dataList.Count;

        /// <summary>
        /// The height of an option row.
        /// </summary>
        public int ItemHeight
        {
            get => itemHeight;
            set
            {
                itemHeight = value;
                bridge.NotifyDataChanged();
            }
        }

        /// <summary>
        /// Whether the option texts are read as markup.
        /// </summary>
        public bool EnableItemTextMarkup
        {
            get => enableItemTextMarkup;
            set
            {
                enableItemTextMarkup = value;
                bridge.NotifyDataChanged();
            }
        }

        /// <summary>
        /// The focused option, -1 for none.
        /// </summary>
        public int FocusItemIndex
        {
            get => list.FocusItemIndex;
            set => list.FocusItemIndex = value;
        }

        /// <summary>
        /// The chosen option, shown selected; -1 for none. A value outside the list chooses none.
        /// </summary>
        public int SelectItemIndex
        {
            get => selectItemIndex;
            set
            {
                int oldIndex = selectItemIndex;
                selectItemIndex = (value >= 0 && value < NumOfItem) ? value : -1;
                list.UpdateItem(oldIndex);
                list.UpdateItem(selectItemIndex);
            }
        }

        /// <summary>
        /// The text of the option, or null outside the list.
        /// </summary>
        public string TextString(int index)
        {
            return (bridge.GetData(index) as OptionData)?.Text;
        }

        public void AddData(string text, string iconUrl = null, Size2D iconSize = null)
        {
            bridge.Add(new OptionData() { Text = text, IconURL = iconUrl, IconSize = iconSize });
        }

        /// <summary>
        /// Removes removeNum options from fromIndex; the chosen option is kept while it stays.
        /// </summary>
        public void RemoveData(int fromIndex, int removeNum)
        {
            if (fromIndex < 0 || removeNum <= 0 || fromIndex + removeNum > dataList.Count)
            {
                return;
            }
            if (selectItemIndex >= fromIndex + removeNum)
            {
                selectItemIndex -= removeNum;
            }
            else if (selectItemIndex >= fromIndex)
            {
                selectItemIndex = -1;
            }
            bridge.Remove(fromIndex, removeNum);
        }

        public void UpdateData(int index, string newText)
        {
            if (bridge.GetData(index) is OptionData data)
            {
                data.Text = newText;
                list.UpdateItem(index);
            }
        }

        /// <summary>
        /// Moves the focus "Up" or "Down".
        /// </summary>
        public void Move(string direction)
        {
            if (direction == "Up")
            {
                list.MoveFocus(Direction.Up);
            }
            else if (direction == "Down")
            {
                list.MoveFocus(Direction.Down);
            }
        }

        public override bool OnKey(Key key)
        {
            return list.OnKey(key);
        }

        public void AttachScrollBar(ScrollBar scrollBar)
        {
            RemoveScrollBar(this.scrollBar);
            this.scrollBar = scrollBar;
            if (scrollBar != null)
            {
                Add(scrollBar);
                UpdateScrollBar();
            }
        }

        public void RemoveScrollBar(ScrollBar scrollBar)
        {
            if (scrollBar != null && scrollBar == this.scrollBar)
            {
                Remove(scrollBar);
                this.scrollBar = null;
            }
        }

        public override void OnFocusGained()
        {
            base.OnFocusGained();
            FocusedControl = list;
        }

        public override void OnFocusLost()
        {
            base.OnFocusLost();
            FocusedControl = null;
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            if (!(attributes is Attributes attrs))
            {
                return;
            }
            optionListAttrs = attrs.Clone() as Attributes;
            ApplyAttributes(this, optionListAttrs);
            ApplyAttributes(bgImage, optionListAttrs.BGImageAttrs);
            if (optionListAttrs.CoverImageAttrs != null)
            {
                if (coverImage == null)
                {
                    coverImage = new ImageView();
                    Add(coverImage);
                }
                ApplyAttributes(coverImage, optionListAttrs.CoverImageAttrs);
            }
            Vector4 margin = optionListAttrs.Margin;
            if (margin != null)
            {
                list.Position = new Position(margin.X, margin.Y, 0);
                list.Size = new Size(SizeWidth - margin.X - margin.Z, SizeHeight - margin.Y - margin.W, 0);
            }
            if (optionListAttrs.ListAttrs != null)
            {
                list.Update(optionListAttrs.ListAttrs);
            }
            if (optionListAttrs.ItemAttrs?.Size != null)
            {
                itemHeight = (int)optionListAttrs.ItemAttrs.Size.Height;
            }
            bridge.NotifyDataChanged();
        }

        private void Initialize()
        {
            bgImage = new ImageView() { WidthResizePolicy = ResizePolicyType.FillToParent, HeightResizePolicy = ResizePolicyType.FillToParent };
            Add(bgImage);
            list = new ListView() { WidthResizePolicy = ResizePolicyType.FillToParent, HeightResizePolicy = ResizePolicyType.FillToParent, FakeFocusEnable = false };
            Add(list);
            list.SetBridge(bridge);
            list.ListEvent += OnListEvent;
        }

        private void OnListEvent(object sender, ListView.ListEventArgs e)
        {
            if (e.EventType == ListView.ListEventType.ItemFocusChanged)
            {
                UpdateScrollBar();
            }
            optionListEventHandlers?.Invoke(this, e);
        }

        private void UpdateScrollBar()
        {
            if (scrollBar == null)
            {
                return;
            }
            scrollBar.MinValue = 0;
            scrollBar.MaxValue = (uint)Math.Max(0, NumOfItem - 1);
            scrollBar.CurrentValue = (uint)Math.Max(0, list.FocusItemIndex);
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (type == DisposeTypes.Explicit)
            {
                list.ListEvent -= OnListEvent;
                list.Dispose();
                bgImage.Dispose();
                coverImage?.Dispose();
            }
            base.Dispose(type);
        }

        private class OptionData
        {
            public string Text;
            public string IconURL;
            public Size2D IconSize;
        }

        /// <summary>
        /// Gives the list a TextItem per option, in the item attributes of the style, shown
        /// selected for the chosen option.
        /// </summary>
        private class OptionListBridge : ListBridge
        {
            private readonly OptionList owner;

            public OptionListBridge(OptionList owner) : base(owner.dataList)
            {
                this.owner = owner;
            }

            public override View GetItemView(int index)
            {
                TextItem.Attributes itemAttrs = owner.optionListAttrs?.ItemAttrs;
                return itemAttrs != null ? new TextItem(itemAttrs.Clone() as TextItem.Attributes) : new TextItem();
            }

            public override int GetItemHeight(int index)
            {
                return owner.itemHeight;
            }

            public override void UpdateItem(int index, View view)
            {
                if (view is TextItem item && GetData(index) is OptionData data)
                {
                    item.EnableMainTextMarkup = owner.enableItemTextMarkup;
                    item.MainText = data.Text;
                    if (data.IconURL != null)
                    {
                        item.MainIconURL = data.IconURL;
                        if (data.IconSize != null)
                        {
                            item.MainIconSize = new Size(data.IconSize.Width, data.IconSize.Height, 0);
                        }
                    }
                    item.StateSelected = index == owner.selectItemIndex;
                }
            }

            public override void FocusChange(int index, View view, bool flagFocused)
            {
                if (view is TextItem item)
                {
                    item.StateFocused = flagFocused;
                }
            }

            public override void UnloadItem(int index, View view)
            {
                view.Dispose();
            }
        }

        /// <summary>
        /// The attributes of OptionList.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            public ImageAttributes BGImageAttrs = null;
            public ImageAttributes CoverImageAttrs = null;
            /// <summary>
            /// Space left, top, right and bottom of the list.
            /// </summary>
            public Vector4 Margin = null;
            public ListView.Attributes ListAttrs = null;
            public TextItem.Attributes ItemAttrs = null;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                BGImageAttrs = attrs.BGImageAttrs?.Clone() as ImageAttributes;
                CoverImageAttrs = attrs.CoverImageAttrs?.Clone() as ImageAttributes;
                Margin = attrs.Margin;
                ListAttrs = attrs.ListAttrs?.Clone() as ListView.Attributes;
                ItemAttrs = attrs.ItemAttrs?.Clone() as TextItem.Attributes;
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
