/*
 * Builds a horizontally scrolling banner. Initialize creates the inner BannerView around a
 * BasicBannerBridge that stores the items, places it in the "BannerView" layout element, and hooks
 * key, focus and size events. Left/Right key presses and auto-scroll ticks move focus in the inner
 * view, then sync the "Pagination" element and raise FocusChangedEvent. Direction moves reported
 * by the inner view are turned into synthetic key presses fed to the window, so they take the same
 * path. UpdateLayout runs on each size change to size items, place the ad text and update
 * pagination, while GetHeightByWidth adds up the child heights.
 */
using System;
using Tizen.NUI;
using FluxView = Tizen.TV.FLUX.FluxView;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Banner.
    /// </summary>
    public partial class Banner : Component
    {
        /// <summary>
        /// Delegate behind FocusChangedEvent; its explicit add/remove accessors combine handlers
        /// into this field.
        /// </summary>
        private EventHandler<int> focusChangedEventHandler;

        /// <summary>
        /// Unit size recorded at the end of UpdateLayout. IsChange compares against it so that a
        /// unit-size change alone also forces an item resize.
        /// </summary>
        private readonly UnitSize prevUnitSize = new UnitSize(width: 0, height: 0);
        /// <summary>
        /// A value of -1 means no width was set through ItemWidth; UpdateLayout uses this value
        /// only when it is above 0.
        /// </summary>
        private int userDefineSize = -1;
        /// <summary>
        /// Item store shared with the inner view: the view is built around it, and AddItem,
        /// RemoveItem and the item size all go through it.
        /// </summary>
        private readonly BasicBannerBridge basicBannerBridge = new BasicBannerBridge();
        private BannerView basicBannerView = null;

        /// <summary>
        /// Created lazily by SetAutoScrollTimer and null until auto-scroll is first enabled.
        /// </summary>
        private Timer autoScrollTimer;

        /// <summary>
        /// Banner.
        /// </summary>
        public Banner(string preset = "P_Banner_01") : base(preset)
        {
            // This runs after the base constructor has built the preset's elements, since
            // Initialize looks them up by name. It throws when the preset has no "BannerView"
            // layout.
            Initialize();
        }

        /// <summary>
        /// Adds an object.
        /// </summary>
        /// <param name="item">The item to be added.</param>
        /// <since_tizen> 4 </since_tizen>
        public void AddItem(Component item)
        {
            this.AddItem((ComponentBase)item);
        }

        /// <summary>
        /// Adds an object.
        /// </summary>
        /// <param name="item">The item to be added.</param>
        /// <since_tizen> 4 </since_tizen>
        public void AddItem(ComponentBase item)
        {
            if (basicBannerView == null || basicBannerBridge == null)
            {
                return;
            }
            // Items are made non-focusable; the Banner is the focusable view and handles
            // Left/Right itself in OnKeyEvent.
            item.Focusable = false;
            basicBannerBridge.AddItem(item);
            basicBannerView.ItemChanged = true;
        }
        /// <summary>
        /// Removes the object.
        /// </summary>
        /// <param name="item">The item to be removed.</param>
        /// <since_tizen> 4 </since_tizen>
        public void RemoveItem(Component item)
        {
            this.RemoveItem((ComponentBase)item);
        }

        /// <summary>
        /// Removes the object.
        /// </summary>
        /// <param name="item">The item to be removed.</param>
        /// <since_tizen> 4 </since_tizen>
        public void RemoveItem(ComponentBase item)
        {
            if (basicBannerView == null || basicBannerBridge == null)
            {
                return;
            }
            // Removal expects the item to sit two levels under a BannerItem: item, then its parent
            // Component, then the BannerItem. If that chain does not match, nothing is removed.
            Component itemcomp = item.GetParent() as Component;

            BannerItem bannerItem = itemcomp?.GetParent() as BannerItem;
            if (bannerItem != null)
            {
                // The bridge drops the item first, then the view removes the slot at the
                // BannerItem's ItemIndex.
                basicBannerBridge.RemoveItem(item);
                basicBannerView.RemoveItem(bannerItem.ItemIndex);
                basicBannerView.ItemChanged = true;
            }
        }

        /// <summary>
        /// This function is not working.
        /// It is to support future usage.
        /// </summary>
        /// <param name="item">The item to be added.</param>
        /// <since_tizen> 4 </since_tizen>
        public void AddItemBuffer(Component item)
        {
        }

        /// <summary>
        /// This function is not working.
        /// It is to support future usage.
        /// </summary>
        /// <param name="item">The item to be removed.</param>
        /// <since_tizen> 4 </since_tizen>
        public void RemoveItemBuffer(Component item)
        {
        }

        /// <summary>
        /// Update Layout.
        /// </summary>
        public override void UpdateLayout()
        {
            if (basicBannerView == null)
            {
                return;
            }
            // Layout is skipped only when both dimensions are zero or negative; one positive
            // dimension is enough to continue.
            if (SizeWidth <= 0 && SizeHeight <= 0)
            {
                return;
            }
            base.UpdateLayout();

            int size = 0;
            // For example, with no user width, SizeWidth 1920 and a policy margin X of 60 give
            // 1920 - 120 = 1800 pixels.
            if (userDefineSize > 0)
            {
                size = DisplayMetrics.Instance.UnitToPixel(userDefineSize);
            }
            else
            {
                size = (int)SizeWidth - (int)(PolicyManager.Instance.Margin.X * 2);
            }

            // The item is never wider than the banner: a user width that converts to 2000 pixels
            // on a 1920-wide banner is cut to 1920.
            if (size > SizeWidth)
            {
                size = (int)SizeWidth;
            }
            // The bridge's item size is replaced only when the width, height or unit size changed,
            // and the inner view is flagged so it picks up the new size.
            if (IsChange(size))
            {
                basicBannerView.ItemChanged = true;
                basicBannerBridge.ItemSize2D = new Size2D(size, (int)SizeHeight);
            }
            // The banner's own EnableGetHeightByWidth setting is copied to the inner view before
            // its layout runs.
            basicBannerView.LayoutParam.EnableGetHeightByWidth = LayoutParam.EnableGetHeightByWidth;
            basicBannerView.UpdateLayout();

            Pagination pagination = GetElement("Pagination") as Pagination;
            if (pagination != null)
            {
                // Pagination gets the bridge's item count as its total and the inner view's
                // focused index as its step.
                pagination.TotalStep = this.basicBannerBridge.GetItemCount();
                pagination.CurrentStep = this.basicBannerView.FocusedIndex;
            }

            TextBox adText = GetElement("ADText") as TextBox;
            if (adText != null)
            {
                Layout adLayout = GetElement("ADLayout") as Layout;
                if (adLayout != null)
                {
                    // The ad layout is shown only when the ad text has non-whitespace content.
                    if (adText.Text == null || adText.Text.Trim().Length == 0)
                    {
                        adLayout.Hide();
                    }
                    else
                    {
                        adLayout.Show();
                    }
                }

                adText.Position2D.Y = 0;
                adText.PositionUsesPivotPoint = true;
                // Half the difference between the item width and the banner width. For example,
                // item 1800 on banner 1920 gives (1800 - 1920) / 2 = -60. Left-to-right anchors at
                // top right and shifts 60 left; right-to-left anchors at top left and uses +60.
                // Either way the text lines up with the item's edge.
                int adOffset = (basicBannerBridge.ItemSize2D.Width - (int)SizeWidth) / 2;
                if (UIDirection == UIDirection.RTL)
                {
                    adText.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                    adText.PivotPoint = Tizen.NUI.ParentOrigin.TopLeft;
                    adText.Position2D.X = adOffset * -1;
                }
                else
                {
                    adText.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                    adText.PivotPoint = Tizen.NUI.ParentOrigin.TopRight;
                    adText.Position2D.X = adOffset;
                }
            }
            // Recorded last, so the next IsChange compares against the unit size used in this
            // pass.
            prevUnitSize.Width = UnitSize.Width;
            prevUnitSize.Height = UnitSize.Height;
        }

        /// <summary>
        /// Called when the focus is changed.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<int> FocusChangedEvent
        {
            add
            {
                this.focusChangedEventHandler += value;
            }
            remove
            {
                this.focusChangedEventHandler -= value;
            }
        }

        /// \internal
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose does nothing.
            if (disposed)
            {
                return;
            }

            // Handlers, the timer and the inner view are released only on explicit disposal; other
            // dispose types go straight to the base.
            if (type == DisposeTypes.Explicit)
            {
                if (this.basicBannerView != null)
                {
                    basicBannerView.MoveDirectionHandler -= MoveDirectionHandler;
                }
                if (autoScrollTimer != null)
                {
                    autoScrollTimer.Tick -= OnAutoScrollTimerTick;
                    // The Tick handler is removed before the timer is destroyed.
                    DestroyUtility.DestroyTimer(ref autoScrollTimer);
                }
                base.KeyEvent -= OnKeyEvent;
                FocusGained -= OnFocusGained;
                FocusLost -= OnFocusLost;
                SizeChanged -= BannerSizeChanged;

                DestroyUtility.DestroyView(ref basicBannerView);

                // The bridge is cleared after the inner view that uses it has been destroyed.
                basicBannerBridge.Clear();
            }
            // Call base class Dispose()
            base.Dispose(type);
        }

        private void Initialize()
        {
            Name = "Banner";
            Focusable = true;
            // These four subscriptions are the ones Dispose removes.
            KeyEvent += OnKeyEvent;
            FocusGained += OnFocusGained;
            FocusLost += OnFocusLost;
            SizeChanged += BannerSizeChanged;
            this.enableAutoScroll = false;

            // When the preset has an ADText element, it is handed to the inner view's constructor
            // as well.
            TextBox adText = GetElement("ADText") as TextBox;
            if (adText == null)
            {
                this.basicBannerView = new BannerView(this.basicBannerBridge);
            }
            else
            {
                this.basicBannerView = new BannerView(this.basicBannerBridge, adText);
            }

            basicBannerView.MoveDirectionHandler += MoveDirectionHandler;

            // The preset must provide a "BannerView" layout. The inner view's unit sizes are
            // zeroed and set to MatchParent, so it fills that layout.
            Layout layout = GetElement("BannerView") as Layout;
            if (layout != null)
            {
                this.basicBannerView.Name = "buttonBannerView";
                this.basicBannerView.UnitSizeWidth = 0;
                this.basicBannerView.UnitSizeHeight = 0;
                this.basicBannerView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                this.basicBannerView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                layout.Add(this.basicBannerView);
            }
            else
            {
                // Without the layout there is nowhere to host the inner view, so construction
                // fails here.
                throw new ArgumentNullException(" BannerViewLayout is null. please check banner style ...");
            }
        }

        private void MoveDirectionHandler(object sender, BannerDirectionEventArgs e)
        {
            // When the banner is not focused, the first move only gives it focus and does not
            // scroll.
            if (!HasFocus())
            {
                FocusManager.Instance.SetCurrentFocusView(this);
                return;
            }

            Tizen.NUI.Key key = new Tizen.NUI.Key();

            // The direction is mapped to a key name: left-to-right becomes Right, right-to-left
            // becomes Left, and Return becomes Return.
            switch (e.Type)
            {
                case BannerDirectionType.LEFT_TO_RIGHT:
                    key.KeyPressedName = KeyName.Right;
                    break;
                case BannerDirectionType.RIGHT_TO_LEFT:
                    key.KeyPressedName = KeyName.Left;
                    break;
                case BannerDirectionType.Return:
                    key.KeyPressedName = KeyName.Return;
                    break;
                default:
                    break;
            }
            // A Down then an Up event are fed to the window. OnKeyEvent acts only on the Down
            // event.
            key.State = Tizen.NUI.Key.StateType.Down;
            Window.Instance.FeedKey(key);
            key.State = Tizen.NUI.Key.StateType.Up;
            Window.Instance.FeedKey(key);

        }

        private void BannerSizeChanged(object sender, FluxView.SizeChangedEventArgs e)
        {
            // Every size change reruns the full layout.
            UpdateLayout();
        }

        /// <summary>
        /// Any one of four differences counts as a change. For example, the same width with a
        /// height going from 400 to 420 returns true.
        /// </summary>
        private bool IsChange(int itemSize2DWidth)
        {
            bool isChange = false;

            isChange |= itemSize2DWidth != basicBannerBridge.ItemSize2D.Width;
            isChange |= SizeHeight != basicBannerBridge.ItemSize2D.Height;
            isChange |= prevUnitSize.Width != UnitSize.Width;
            isChange |= prevUnitSize.Height != UnitSize.Height;

            return isChange;
        }

        private bool OnKeyEvent(object sender, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            // Only Down presses of Left or Right are consumed. Up events and other keys return
            // false so they pass on.
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == KeyName.Left ||
                    e.Key.KeyPressedName == KeyName.Right)
                {
                    if (this.basicBannerView != null)
                    {
                        // FocusChangedEvent is raised after every handled press, even if the inner
                        // view's index did not move. The FocusedItemIndex setter, by contrast,
                        // checks for a change first.
                        this.basicBannerView.MoveFocus(e.Key.KeyPressedName);
                        Pagination pagination = GetElement("Pagination") as Pagination;
                        if (pagination != null)
                        {
                            pagination.CurrentStep = this.basicBannerView.FocusedIndex;
                        }
                        this.SendFocusChangedEvent();
                    }
                    // The key is consumed even when there is no inner view.
                    return true;
                }
            }
            return false;
        }

        private void OnFocusGained(object sender, EventArgs e)
        {
            if (this.basicBannerView != null)
            {
                // The timer is reapplied on focus gain and loss alike; SetAutoScrollTimer follows
                // only enableAutoScroll, so losing focus does not stop auto-scroll.
                this.SetAutoScrollTimer();
                this.basicBannerView.AddFocusedAnimation(this.basicBannerView.FocusedIndex, true);
                this.basicBannerView.PlayFocusedAnimation();
            }
        }

        private void OnFocusLost(object sender, EventArgs e)
        {
            if (this.basicBannerView != null)
            {
                this.SetAutoScrollTimer();
                this.basicBannerView.AddUnFocusedAnimation(this.basicBannerView.FocusedIndex, false);
                this.basicBannerView.PlayUnFocusedAnimation();
            }
        }

        /// <summary>
        /// One timer is created and reused. While auto-scroll is enabled each call starts it; while
        /// disabled an existing timer is stopped.
        /// </summary>
        private void SetAutoScrollTimer()
        {
            if (enableAutoScroll)
            {
                if (this.autoScrollTimer == null)
                {
                    this.autoScrollTimer = new Timer(this.autoScrollTimerInterval);
                    this.autoScrollTimer.Tick += OnAutoScrollTimerTick;
                }
                this.autoScrollTimer?.Start();
            }
            else
            {
                this.autoScrollTimer?.Stop();
            }
        }

        /// <summary>
        /// The return value tells the NUI timer whether to keep ticking: false without an inner
        /// view or when auto-scroll is off, true otherwise.
        /// </summary>
        private bool OnAutoScrollTimerTick(object source, EventArgs e)
        {
            if (this.basicBannerView == null)
            {
                return false;
            }

            if (this.enableAutoScroll)
            {
                // With one or no items the tick moves nothing but still returns true, so the timer
                // keeps running.
                if (this.basicBannerBridge.GetItemCount() > 1)
                {
                    this.basicBannerView.MoveFocus(KeyName.Right);
                    // The Pagination element is read through the elements and elementName
                    // collections here, instead of through GetElement.
                    Pagination pagination = this.elements[this.elementName["Pagination"]] as Pagination;
                    if (pagination != null)
                    {
                        pagination.CurrentStep = this.basicBannerView.FocusedIndex;
                    }
                    this.SendFocusChangedEvent();
                }
                return true;
            }
            return false;
        }

        private void SendFocusChangedEvent()
        {
            if (this.basicBannerView == null)
            {
                return;
            }
            if (this.focusChangedEventHandler != null)
            {
                // Subscribers receive the inner view's current focused index as the event
                // argument.
                this.focusChangedEventHandler(this, this.basicBannerView.FocusedIndex);
            }
        }

        internal override int GetHeightByWidth()
        {
            if (basicBannerView == null)
            {
                return 0;
            }

            // The item's real pixel height plus 4 pixels scaled by ScaleFactor is converted to
            // units.
            int bannerItemHeight = DisplayMetrics.Instance.PixelToUnit(this.basicBannerView.ItemRealHeight() + (int)(4 * DisplayMetrics.Instance.ScaleFactor));

            Layout bannerLayout = this.GetElement("BannerView") as Layout;
            if (bannerLayout != null)
            {
                // As a side effect, the banner layout is switched to a Reserved height policy and
                // given the item height.
                bannerLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                bannerLayout.UnitSizeHeight = bannerItemHeight;
            }

            int rootLayoutGap = 0;
            Layout rootLayout = GetElement("RootLayout") as Layout;
            if (rootLayout != null)
            {
                rootLayoutGap = rootLayout.LayoutParam.ItemGap;
            }

            int adLayoutHeight = 0;
            Component adLayout = GetElement("ADLayout") as Component;

            if (adLayout != null)
            {
                adLayoutHeight = adLayout.UnitSizeHeight;
            }

            int paginationHeight = 0;
            Pagination pagination = this.GetElement("Pagination") as Pagination;
            if (pagination != null)
            {
                paginationHeight = pagination.UnitSizeHeight;
            }

            // The total in units is the item height, plus the root gap, plus the ad layout height,
            // plus the root gap again, plus the pagination height. For example, 100 + 10 + 20 + 10
            // + 15 = 155 units, which is then converted to pixels. The ad layout height is counted
            // even when that layout is hidden.
            int height = DisplayMetrics.Instance.UnitToPixel(
                bannerItemHeight +
                rootLayoutGap +
                adLayoutHeight +
                rootLayoutGap +
                paginationHeight
                );

            return height;
        }
    }
}
