using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Tizen.NUI.Binding;
using FluxView = Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Represents ButtonBanner.<br />
    /// The ButtonBanner is almost the same as Banner. But, haveing a different item of Container Type and receiving the key input Flow, the UI is set differently.
    /// </summary>
    public class ButtonBanner : BannerBase
    {
        /// <summary>
        /// Sets the key for AD Item.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ADTextProperty =
            BindableProperty.Create(
                "ADText", typeof(string), typeof(ButtonBanner), default(string),
                propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    var ButtonBanner = bindable as ButtonBanner;
                    ButtonBanner.privateADText = (string)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    // Returns the text of the "ADText" element, or null if the style has no such
                    // TextBox.
                    var ButtonBanner = bindable as ButtonBanner;
                    return ButtonBanner.privateADText;
                });
        /// <summary>
        /// Sets the list of Item added.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonBannerItemListProperty = BindableProperty.Create("ButtonBannerItemList", typeof(List<ComponentBase>), typeof(ButtonBanner), default(List<ComponentBase>), propertyChanged: (bindable, oldValue, newValue) => { (bindable as ButtonBanner).privateButtonBannerItemList = (List<ComponentBase>)newValue; });

        /// <summary>
        /// Sets the Gap between Item value.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonBannerViewItemGapProperty = BindableProperty.Create("ButtonBannerViewItemGap", typeof(int), typeof(ButtonBanner), default(int), propertyChanged: (bindable, oldValue, newValue) => { (bindable as ButtonBanner).privateButtonBannerViewItemGap = (int)newValue; }, defaultValueCreator: (bindable) => { return (bindable as ButtonBanner).privateButtonBannerViewItemGap; });

        /// <summary>
        /// Sets the Property Map for AD Item
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ADTextPropertyMapProperty = BindableProperty.Create("ADTextPropertyMap", typeof(Dictionary<string, object>), typeof(ButtonBanner), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) => { (bindable as ButtonBanner).privateADTextPropertyMap = (Dictionary<string, object>)newValue; });

        /// <summary>
        /// Holds the item list that the view reads; it is created together with the view and set to
        /// null on explicit disposal.
        /// </summary>
        private ButtonBannerBridge buttonBannerBridge = null;
        private ButtonBannerView buttonBannerView = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonBanner"/> class.<br />
        /// ButtonBanner is arranged in 1 row and ItemView button is viewed.<br />(ButtonBanner is always Focus-able.)
        /// </summary>
        /// <param name="preset">Set ButtonBanner-specific StyleData.<br />Swapping the StyleSet depends on preset.</param>
        public ButtonBanner(string preset = "P_ButtonBanner_01") : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Add BannerItem.<br />
        /// BannerItem can be added over IBannerItem.
        /// </summary>
        /// <param name="item"> A BannerItem to add(IBannerItem supported BannerItem).</param>
        /// <exception cref= "ArgumentException"> item is not valid </exception>
        public override void AddItem(ComponentBase item)
        {
            // Items that do not implement IBannerItem are not added, and pagination stays as it
            // was.
            if (item is IBannerItem)
            {
                var componentItem = item as IBannerItem;
                componentItem.GetButton();
                buttonBannerBridge.AddItem(item);

                var pagination = GetElement("Pagination") as Pagination;
                if (null != pagination)
                {
                    // For example, adding a third item sets TotalStep to 3.
                    pagination.TotalStep = buttonBannerBridge.GetItemCount();
                    pagination.CurrentStep = buttonBannerView.FocusedIndex;
                }
            }
        }

        /// <summary>
        /// Remove BannerItem.
        /// </summary>
        /// <param name="item"> A BannerItem to remove(IBannerItem supported BannerItem).</param>
        public override void RemoveItem(ComponentBase item)
        {
            // No type check is made here. Removing an item that is not in the list leaves the
            // count, and so TotalStep, unchanged.
            buttonBannerBridge.RemoveItem(item);

            var pagination = GetElement("Pagination") as Pagination;
            if (null != pagination)
            {
                pagination.TotalStep = buttonBannerBridge.GetItemCount();
                pagination.CurrentStep = buttonBannerView.FocusedIndex;
            }
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Dispose Component.
        /// </summary>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                DestroyUtility.DestroyView(ref buttonBannerView);
                buttonBannerBridge = null;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Update Layout to Child.
        /// </summary>
        public override void UpdateLayout()
        {
            // For example, if SizeWidth is 1920 and Margin.X is 60, each item becomes 1800 wide
            // and UnitSize.Height tall. The size is set on the bridge before the view lays out, so
            // bindings made during that layout use the new size.
            var width = SizeWidth - (PolicyManager.Instance.Margin.X * 2);
            buttonBannerBridge.ItemSize = new Tizen.NUI.Size2D((int)width, UnitSize.Height);
            buttonBannerView.UnitSize = UnitSize;
            buttonBannerView.UpdateLayout();
            base.UpdateLayout();
        }

        internal override bool OnKeyEvent(object sender, KeyEventArgs e)
        {
            bool consumed = false;

            // Only the Down press of Left or Right is consumed, and it is consumed even when there
            // is no view. Releases and all other keys return false.
            if (e.Key.State == Tizen.NUI.Key.StateType.Down && (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right"))
            {
                // Uses the view's boolean conversion, so focus and pagination are skipped once the
                // view is gone.
                if (buttonBannerView)
                {
                    buttonBannerView.MoveFocus(e.Key.KeyPressedName);
                    var pagination = GetElement("Pagination") as Pagination;
                    if (pagination != null)
                    {
                        pagination.CurrentStep = buttonBannerView.FocusedIndex;
                    }
                }
                consumed = true;
            }

            return consumed;
        }

        /// <summary>
        /// Sets the text of ADText-area.
        /// </summary>
        public string ADText
        {
            get
            {
                return (string)GetValue(ADTextProperty);
            }
            set
            {
                SetValue(ADTextProperty, value);
            }
        }

        /// <summary>
        /// Write-only. Each listed item goes through AddItem, so the items are appended to those
        /// already present instead of replacing them.
        /// </summary>
        public List<ComponentBase> ButtonBannerItemList
        {
            set
            {
                SetValue(ButtonBannerItemListProperty, value);
            }
        }

        /// <summary>
        /// Sets the Gap between Items value.
        /// </summary>
        public int ButtonBannerViewItemGap
        {
            get
            {
                return (int)GetValue(ButtonBannerViewItemGapProperty);
            }
            set
            {
                SetValue(ButtonBannerViewItemGapProperty, value);
            }
        }

        /// <summary>
        /// Property Map for AD Item
        /// </summary>
        public Dictionary<string, object> ADTextPropertyMap
        {
            set
            {
                SetValue(ADTextPropertyMapProperty, value);
            }
        }

        private string privateADText
        {
            get
            {
                return (GetElement("ADText") as TextBox)?.Text;
            }
            set
            {
                var textBox = GetElement("ADText") as TextBox;
                if (null != textBox)
                {
                    textBox.Text = value;
                }
            }
        }

        private List<ComponentBase> privateButtonBannerItemList
        {
            set
            {
                if (null == value)
                {
                    return;
                }

                foreach (var item in value)
                {
                    AddItem(item);
                }
            }
        }

        private int privateButtonBannerViewItemGap
        {
            get
            {
                // Returns 0 when there is no view. Otherwise it returns the gap stored on the
                // view.
                if (!buttonBannerView)
                {
                    return 0;
                }
                return buttonBannerView.itemGap;
            }
            set
            {
                if (buttonBannerView != null)
                {
                    buttonBannerView.itemGap = value;
                }
            }
        }

        private Dictionary<string, object> privateADTextPropertyMap
        {
            set
            {
                var textBox = GetElement("ADText") as TextBox;
                if (null != textBox && null != value)
                {
                    // Loops over a copy because the loop removes entries from the dictionary it
                    // walks. Keys the text box refuses are deleted from the caller's own map. For
                    // example, {a, b} with b refused leaves {a}, and only a is applied.
                    foreach (var env in new List<KeyValuePair<string, object>>(value))
                    {
                        if (textBox.CanBeChanged(env.Key) == false)
                        {
                            value.Remove(env.Key);
                        }
                    }
                    textBox.SetProperty(value);
                }
            }
        }

        private void Initialize()
        {
            Focusable = true;
            buttonBannerBridge = new ButtonBannerBridge();
            // A unit size of 1x1 plus MatchParent on both axes makes the view fill the
            // "BannerView" layout.
            buttonBannerView = new ButtonBannerView(buttonBannerBridge) { Name = "ButtonBannerView", UnitSizeWidth = 1, UnitSizeHeight = 1 };
            buttonBannerView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            buttonBannerView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;

            var BannerViewLayout = GetElement("BannerView") as Layout;
            if (null != BannerViewLayout)
            {
                BannerViewLayout.Add(buttonBannerView);
            }
            else
            {
                // Thrown from the constructor, so no ButtonBanner is created with a preset that
                // lacks "BannerView".
                throw new ArgumentNullException(" BannerViewLayout is null. please check banner style ...");
            }
        }

        /// <summary>
        /// Serves items to the view by index from itemList. Binding names the cell, scales it and
        /// attaches the item to the cell's ItemArea; unbinding detaches it again. The focus
        /// callbacks do nothing.
        /// </summary>
        private class ButtonBannerBridge : BannerBridge
        {
            public ButtonBannerBridge()
            {
            }

            public Tizen.NUI.Size2D ItemSize
            {
                get
                {
                    return itemSize;
                }
                set
                {
                    itemSize = value;
                }
            }

            public override void BindBannerItem(int index, BannerItem BannerItem)
            {
                // Index 2 gives the name " [ 2 ]".
                BannerItem.Name = " [ " + index.ToString() + " ]";
                // For example, a width of 1800 with a ScaleFactor of 1.5 gives 2700.
                BannerItem.SizeWidth = itemSize.Width * DisplayMetrics.Instance.ScaleFactor;
                BannerItem.SizeHeight = itemSize.Height * DisplayMetrics.Instance.ScaleFactor;

                BannerItem.ItemArea.Attach(itemList[index], true);
            }

            public override int GetItemCount()
            {
                return itemList.Count;
            }

            public override void UnbindBannerItem(int index, BannerItem BannerItem)
            {
                // Detaches the child from ItemArea, where BindBannerItem attached it.
                BannerItem.ItemArea.Detach(itemList[index]);
            }

            public void AddItem(ComponentBase item)
            {
                itemList.Add(item);
            }

            public void RemoveItem(ComponentBase item)
            {
                itemList.Remove(item);
            }

            /// <summary>
            /// Stays 0x0 until ButtonBanner.UpdateLayout sets it, so cells bound before that are
            /// sized 0.
            /// </summary>
            private Tizen.NUI.Size2D itemSize = new Tizen.NUI.Size2D(0, 0);
            private readonly List<ComponentBase> itemList = new List<ComponentBase>();

            public override void FocusGainedBannerItem(int index, BannerItem bannerItem)
            {
                return;
            }

            public override void FocusLostBannerItem(int index, BannerItem bannerItem)
            {
                return;
            }
        }
    }
}
