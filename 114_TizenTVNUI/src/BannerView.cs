/*
 * Shows a row of items supplied by a BannerBridge inside an inner group view, moves focus between
 * them with a sliding group animation, and reports focus and selection through BannerEvent. Layout
 * needs both a bridge and BannerView.Attributes. Whichever of SetBridge and OnUpdate runs second
 * calls ResetItemsPosX and then Load. focusedItemIndex is the item currently shown as focused, and
 * toFocusItemIndex is the target of the latest SetFocus call, which MoveFocus steps from. Timers
 * drive auto scrolling and a breathing reminder animation on the focused item, and an explicit
 * Dispose detaches and releases all of them.
 */
#define TV_NUI_INFO
#define TV_NUI_DEBUG
#define TV_NUI_WARNING

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    ///  Do not use
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Please do not use! This will be deprecated! Please use Banner instead!")]
    public partial class BannerView : Tizen.TV.NUI.Control
    {
        /// <summary>
        /// Container that SetFocus slides horizontally; every item view is a child of it and is
        /// positioned relative to it.
        /// </summary>
        View itemGroup; //The public API must give share the carousel item content.
        Vector4 margin = Vector4.Zero;
        int spacing = 0;
        /// <summary>
        /// X holds the logical group offset before RTL mirroring; each directional move shifts it
        /// by one item width plus spacing.
        /// </summary>
        Rect itemGroupRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f); //All the item's position will get from item group.

        BannerBridge bridge = null;

        List<BannerItem> itemList = new List<BannerItem>();
        int focusedItemIndex = 0; //Current foucsed item.
        /// <summary>
        /// Target of the most recent SetFocus call; MoveFocus computes the next index from this
        /// value, not from focusedItemIndex.
        /// </summary>
        int toFocusItemIndex = 0;

        int itemGroupScrollDuration = 500;
        AnimationPlayer itemGroupScrollAni = null;

        // Event
        public class BannerEventArgs : EventArgs
        {
            public BannerEventType EventType { get;set; }

            /// <summary>
            /// FocusChange fills [0] with the previous index and [1] with the new one; ItemSelected
            /// fills only [0].
            /// </summary>
            public int[] param = new int[4];
        }

        public enum BannerEventType
        {
            FocusChange,
            ItemSelected, //param[0]: Selected index
        }
        /// <summary>
        /// Backing delegate for the BannerEvent accessors below.
        /// </summary>
        EventHandler<BannerEventArgs> bannerEventHandlers;

        AnimationPlayer selectedAni;	// for selected animation
        Timer scrollTimer = null;		// to scroll automatically
        bool flagLoop = true;			// Makr for infinite scroll
        bool flagAutoScroll = true;		// Mark for enable the auto-scroll
        /// <summary>
        /// One-shot, because OnReminderTimer returns false; loopRemindTimer keeps repeating because
        /// its handler returns true.
        /// </summary>
        Timer remindTimer;			// The trigger timer to show the remind animation.
        Timer loopRemindTimer;		// The timer to show the remind animation
        AnimationPlayer remindAni;		// The animation for remind

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attrs">Attributes list</param>
        public BannerView(BannerView.Attributes attrs = null) : base(attrs, "BannerView")
        {
            Initialize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="style">The name of the theme item</param>
        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public BannerView(string style) : base(style, "BannerView")
        {
            Initialize();
        }

        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public int FocusItemIndex
        {
            get
            {
                return focusedItemIndex;
            }
            set
            {
                // Out-of-range values are ignored. When focused, SetFocus runs with no direction,
                // so the layout snaps around the new item without sliding; otherwise only the
                // index is stored and OnFocusGained applies it later.
                TNLog.I($"[{Name}] Set focus from {focusedItemIndex} to {value}");
                if (!IsValidItemIndex(value))
                {
                    return;
                }
                if (IsFocused)
                {
                    SetFocus(value);
                }
                else
                {
                    focusedItemIndex = value;
                }
            }
        }

        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public void Select()
        {
            TNLog.I($"[{Name}] itemIndex: {focusedItemIndex}");
            // Selection requires focus, a valid index and no press animation already running; each
            // failed check only logs.
            if (!IsFocused)
            {
                TNLog.W("The BannerView is not current focused view.");
                return;
            }
            if (!IsValidItemIndex(focusedItemIndex))
            {
                TNLog.W("Current focused index is invalid!");
                return;
            }
            if (selectedAni != null && selectedAni.State == AnimationPlayer.States.Playing)
            {
                TNLog.W("Already selected");
                return;
            }

            /* Animation for selected */
            BannerItem item = itemList.ElementAt(focusedItemIndex);
            if (item.itemView != null)
            {
                item.StopScaleAni();
                AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);

                // Falls back to 1.0 when the attributes are not BannerView.Attributes, so the
                // press animation then works around the unscaled size.
                float factor = 1.0f;
                if (attrs is BannerView.Attributes attributes)
                {
                    factor = attributes.FocusInScaleFactor;
                }
                // The focus scale animation was just stopped, so the item is set straight to its
                // focused size for the press effect to start from.
                item.itemView.Scale = new Vector3(factor, factor, 1.0f);
                if (selectedAni == null)
                {
                    selectedAni = new AnimationPlayer(581, AnimatorType.NUIAnimator)
                    {
                        DefaultAnimationCurve = AnimationCurve.Basic,
                    };
                }
                selectedAni.Clear();

                // From 0 to 167 ms the item fades to 0.8 opacity and shrinks to 93% of the focus
                // factor, then until 581 ms it returns; with factor 1.2 the scale goes 1.2 to
                // 1.116 and back to 1.2.
                selectedAni.AnimateTo(item.itemView, "Opacity", 0.8f, 0, 167);
                selectedAni.AnimateTo(item.itemView, "Scale", new Vector3(factor * 0.93f, factor * 0.93f, 1.0f), 0, 167);
                selectedAni.AnimateTo(item.itemView, "Opacity", 1.0f, 167, 581);
                selectedAni.AnimateTo(item.itemView, "Scale", new Vector3(factor, factor, 1.0f), 167, 581);
                selectedAni.Play();

                BannerEventArgs e = new BannerEventArgs
                {
                    EventType = BannerEventType.ItemSelected
                };
                e.param[0] = focusedItemIndex;
                // Raised as soon as the animation starts, not when it finishes, and only when the
                // focused item has a loaded view.
                bannerEventHandlers?.Invoke(this, e);
            }
        }

        public int NumOfItem => itemList.Count;

        /// <summary>
        /// Asks the bridge to refresh an item's view; items whose view is not loaded yet are
        /// skipped.
        /// </summary>
        public void UpdateItem(int itemIndex)
        {
            TNLog.I($"Update {itemIndex}");
            if (!IsValidItemIndex(itemIndex))
            {
                TNLog.W($"Index {itemIndex} out of range, item count: {itemList.Count}");
                return;
            }
            BannerItem item = itemList[itemIndex];
            if (item.itemView != null)
            {
                bridge.UpdateItem(itemIndex, item.itemView);
            }
        }

        public event EventHandler<BannerEventArgs> BannerEvent
        {
            add
            {
                bannerEventHandlers += value;
            }
            remove
            {
                bannerEventHandlers -= value;
            }
        }

        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public void SetBridge(BannerBridge bridge)
        {
            // A null bridge is ignored and any earlier bridge stays in place.
            if (bridge == null)
                return;

            this.bridge = bridge;
            int numOfItem = bridge.GetCount();
            BannerItem item = null;

            TNLog.I($"[{Name}] BannerItem Count: {numOfItem}");

            // Appends one entry per bridge item with its normal size; X positions stay 0 until
            // ResetItemsPosX runs.
            for (int i=0; i < numOfItem; i++)
            {
                item = new BannerItem();
                itemList.Add(item);

                item.index = i;
                item.rect.Y = 0.0f;

                /* Get each item's size */
                Size itemSize = bridge.GetNormalSize(i);

                item.rect.Width = itemSize.Width;
                item.rect.Height = itemSize.Height;
            }

            // Without attributes OnUpdate has not run yet; it performs this layout itself once it
            // sees the bridge.
            if (attrs != null)
            {
                // Reset the item' x positions
                ResetItemsPosX(focusedItemIndex);

                Load();
            }

            // Later additions, insertions and removals arrive through OnDataChange.
            bridge.DataChangeEvent += OnDataChange;
        }

        public BannerBridge GetBridge()
        {
            return bridge;
        }

        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public void MoveFocus(Direction direction)
        {
            // With zero or one item there is nothing to move to.
            if (NumOfItem <= 1)
            {
                return;
            }
            // In RTL the visual direction is mirrored, so the key direction is swapped to keep
            // index order matching what is on screen.
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                if (direction == Direction.Left)
                {
                    direction = Direction.Right;
                }
                else if (direction == Direction.Right)
                {
                    direction = Direction.Left;
                }
            }

            if (Direction.Left == direction)
            {
                // Example: with 5 items and toFocusItemIndex 0, Left is out of range, so looping
                // moves to item 4; without looping nothing happens.
                if (IsValidItemIndex(toFocusItemIndex - 1))
                {
                    SetFocus(toFocusItemIndex - 1, direction);
                }
                else if (flagLoop)
                {
                    SetFocus(itemList.Count - 1, direction);
                }
            }
            else if (Direction.Right == direction)
            {
                if (IsValidItemIndex(toFocusItemIndex + 1))
                {
                    SetFocus(toFocusItemIndex + 1, direction);
                }
                else if (flagLoop)
                {
                    SetFocus(0, direction);
                }
            }
        }

        /* The true or of false of the auto scroll */
        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public bool EnableAutoScroll
        {
            get
            {
                return flagAutoScroll;
            }

            set
            {
                // When no timer exists (ScrollTimeInterval 0 or attributes not applied yet) only
                // the flag changes; Load and SetFocus read it later.
                flagAutoScroll = value;
                TNLog.I($"[{Name}] value: {value}");
                if (scrollTimer != null)
                {
                    if (value)
                    {
                        scrollTimer.Start();
                    }
                    else
                    {
                        scrollTimer.Stop();
                    }
                }
            }
        }

        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public override void OnFocusGained()
        {
            TNLog.I($">>>>>>>>> [{Name}] focusItemIndex: {focusedItemIndex}");
            // Negative indices are clamped to 0. SetFocus without a direction snaps the layout so
            // the item is centered.
            int index = focusedItemIndex < 0 ? 0 : focusedItemIndex;
            SetFocus(index);
        }

        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        public override void OnFocusLost()
        {
            TNLog.I($"[{Name}] <<<<<<<<<");

            // Reminder timers and animations stop so they no longer act on a banner without focus.
            if (remindTimer != null) remindTimer.Stop();
            if (loopRemindTimer != null) loopRemindTimer.Stop();

            if (remindAni != null && remindAni.State == AnimationPlayer.States.Playing) remindAni.Stop();

            if (selectedAni != null && selectedAni.State == AnimationPlayer.States.Playing) selectedAni.Stop();

            // focusedItemIndex is kept, so regaining focus returns to the same item. The list only
            // has entries after a bridge was set, so bridge is non-null here.
            if (IsValidItemIndex(focusedItemIndex))
            {
                Attributes controlAttrs = attrs as BannerView.Attributes;
                BannerItem item = itemList[focusedItemIndex];
                item.ScaleItem(new Vector3(1.0f, 1.0f, 1.0f), controlAttrs?.FocusOutScaleAnimationAttrs);
                bridge.FocusChange(focusedItemIndex, item.itemView, false);
            }
        }

        /// <feature>http://tizen.org/feature/multimedia.partner</feature>
        protected override void Dispose(DisposeTypes type)
        {
            // Makes a repeated Dispose a no-op.
            if (disposed)
                return;

            // Handlers are detached before each timer or player is stopped and disposed, so no
            // tick or finish callback runs on a half-released control.
            if (type == DisposeTypes.Explicit)
            {
                if (bridge != null)
                {
                    bridge.DataChangeEvent -= OnDataChange;
                }

                UIDirectionChangedEvent -= OnUIDirectionChagned;

                if (loopRemindTimer != null)
                {
                    loopRemindTimer.Tick -= OnLoopReminderTimer;
                    loopRemindTimer.Stop();
                    loopRemindTimer.Dispose();
                    loopRemindTimer = null;
                }
                if (remindTimer != null)
                {
                    remindTimer.Tick -= OnReminderTimer;
                    remindTimer.Stop();
                    remindTimer.Dispose();
                    remindTimer = null;
                }
                if (remindAni != null)
                {
                    remindAni.Finished -= OnRemindAniFinished;
                    remindAni.Stop();
                    remindAni.Dispose();
                    remindAni = null;
                }
                if (scrollTimer != null)
                {
                    scrollTimer.Tick -= OnScrollTimerTick;
                    scrollTimer.Stop();
                    scrollTimer.Dispose();
                    scrollTimer = null;
                }
                if (itemGroupScrollAni != null)
                {
                    itemGroupScrollAni.Finished -= OnFocusMoveAniFinished;
                    itemGroupScrollAni.Stop();
                    itemGroupScrollAni.Dispose();
                    itemGroupScrollAni = null;
                }

                // UnloadItem needs itemGroup, so items are handed back to the bridge before the
                // group is removed and disposed.
                foreach (BannerItem item in itemList)
                {
                    UnloadItem(item);
                }

                if (itemGroup != null)
                {
                    this.Remove(itemGroup);
                    itemGroup.Dispose();
                    itemGroup = null;
                }
            }
            base.Dispose(type);
        }

        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.D($"[{Name}] Width: {SizeWidth} Height: {SizeHeight}");
            // Only the first attributes are applied; later updates are ignored because this.attrs
            // is already set.
            if (this.attrs == null)
            {
                this.attrs = attrs;

                BannerView.Attributes bannerViewAttrs = attrs as BannerView.Attributes;
                if (bannerViewAttrs != null)
                {
                    // Update the margin
                    if (bannerViewAttrs.Margin != null)
                    {
                        margin = bannerViewAttrs.Margin;
                        // Margin is read as left, top, right, bottom. Example: a 1920×400 banner
                        // with margin (40, 20, 40, 20) puts the group at (40, 20) with size
                        // 1840×360.
                        itemGroupRect = new Rect(margin[0], margin[1], SizeWidth - margin[0] - margin[2], SizeHeight - margin[1] - margin[3]);

                        itemGroup.PositionX = itemGroupRect.X;
                        itemGroup.PositionY = itemGroupRect.Y;
                        itemGroup.SizeWidth = itemGroupRect.Width;
                        itemGroup.SizeHeight = itemGroupRect.Height;
                    }
                    TNLog.D($"...margin:{margin[0]}, {margin[1]}, {margin[2]}, {margin[3]}");

                    // Update the item spacing
                    if (bannerViewAttrs.ItemSpacing.HasValue)
                    {
                        spacing = bannerViewAttrs.ItemSpacing.Value;
                    }

                    // Update the scroll timer interval.
                    if (scrollTimer == null)
                    {
                        // An interval of 0 means no auto-scroll timer. The timer is created here
                        // but started by Load or SetFocus.
                        if (bannerViewAttrs.ScrollTimeInterval != 0)
                        {
                            scrollTimer = new Timer(bannerViewAttrs.ScrollTimeInterval);
                            scrollTimer.Tick += OnScrollTimerTick;
                        }
                    }

                    // Update the duration of scrolling animation
                    if (bannerViewAttrs.ScrollAnimationAttrs != null)
                    {
                        itemGroupScrollDuration = bannerViewAttrs.ScrollAnimationAttrs.Duration;
                    }

                    // Update the loop flag
                    if (bannerViewAttrs.Loop.HasValue)
                    {
                        flagLoop = bannerViewAttrs.Loop.Value;
                    }

                    // The bridge arrived first, so layout happens now.
                    if (bridge != null)
                    {
                        // Reset the item' x positions
                        ResetItemsPosX(focusedItemIndex);

                        Load();
                    }
                }

            }
        }
    }
}
