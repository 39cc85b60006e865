/*
 * Shows a horizontal, looping row of banner views whose data comes from a BannerBridge, with at
 * most 20 views for any number of data items. UpdateLayout builds the views when the count or
 * width changes, lays them out so the focused one is centred, and applies any pending focus
 * request. MoveFocus starts an unfocus animation. Its Finished handler shifts every view by an
 * offset and recycles views that leave one end to the other end with new data. The move's Finished
 * handler then plays the focus animation and fades the ad text back in. The moving flag, focused
 * and previous indexes, move order and edge positions are shared across these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A touch on an item does not move focus here. It only raises MoveDirectionHandler, so whoever
    /// listens decides whether to call MoveFocus.
    /// </summary>
    internal class BannerView : Component
    {
        /// Private variables

        // BannerView General information
        internal bool ItemChanged { get; set; } = false; // If item is changed

        // Counter
        private int itemCount = 0;               // ItemCount

        // Position
        private int itemUnitWidth = 0;           // Item width
        /// <summary>
        /// Used with itemUnitWidth by BannerUtil.ItemRealHeight.
        /// </summary>
        internal float ItemAspectRatio { get; set;} = 0;     // item height/width
        /// <summary>
        /// Space added before every item except the first in SetItemPosition, and between an anchor
        /// and a recycled item in ReplaceItem. Example: widths 300 and gap 1 give positions 0, 301
        /// and 602.
        /// </summary>
        internal int ItemGap { get; set; } = 1;              // Item Gap

        // Resource
        private readonly AlphaFunction BANNER_MOVE_CURVE = new AlphaFunction(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2);
        private readonly Vector3 BANNER_UNFOCUSED_SCALE = new Vector3(Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL);
        /// <summary>
        /// Returned by BannerUtil.CreateLoopingModeItem. Non-focused items and the ad text shift by
        /// this amount when focus is gained or lost.
        /// </summary>
        private int focusedScaleOffset = 0;                 // ViewItem scale offset between focused view item and unfocused viewitem

        /// <summary>
        /// Provides the data item count and binds or unbinds data to a view by index.
        /// </summary>
        private BannerBridge bannerViewbridge = null;       // Bridge for ViewItem

        // Data
        private LinkedList<BannerItem> itemList = new LinkedList<BannerItem>(); // Data list change left and right by user input

        // States
        private bool moveFocusState = false;        // Focus moving state
        /// <summary>
        /// Holds "Left", "Right" or "SETINDEX" from MoveFocus. UnFocusAnimatorFinished consumes it
        /// and sets it back to null.
        /// </summary>
        private string moveOrder;                   // Requested move order

        // Position
        private int leftSideItemPositionX = 0; // Left side itemX position in scrren
        /// <summary>
        /// Left edge of the first view and right edge of the last one, recorded by
        /// UpdateItemOffset. NeedReplace compares shifted positions against these to pick views to
        /// recycle.
        /// </summary>
        private int rightSideItemPositionX= 0; // Right side itemX position in screen

        // Moving and Focus animation
        private const int MAX_ITEM_BUFFER = 20;    // Max buffer size
        private bool bannerViewFocused = false; // Focused state for banner view
        private int prevFocusedIndex = 0;       // Previous focused index
        private int focusedIndex = 0;           // Focused index
        /// <summary>
        /// -1 means no request. The FocusedIndex setter writes it, and MoveFocus("SETINDEX") or
        /// UpdateLayout resets it.
        /// </summary>
        private int requestFocusedIndex = -1;    // Focus requested index

        private const int MOVE_DURATION_TIME = 833;
        private const int FOCUS_DURATION_TIME = 100;
        private const int UNFOCUS_DURATION_TIME = 100;

        // AD Text
        private ComponentBase adText = null;                // Ad Text component
        private readonly float defaultFocusInScaleFactor = 1.03f;
        /// <summary>
        /// Built in Initialize with X and Y at 1.03 and Z at the original scale. The focused item
        /// animates to this value.
        /// </summary>
        private Vector3 focusedItemScaleFactor = null;      // Default focused scale factor
        private FluxAnimation adTextAnimator = new FluxAnimation(FOCUS_DURATION_TIME); //Animator for ad text

        // Animator.
        private FluxAnimation moveAnimator = new FluxAnimation(MOVE_DURATION_TIME); //Animator for moving.
        /// <summary>
        /// The Finished handlers chain these animators: unfocus finishing starts the move, and the
        /// move finishing starts the focus.
        /// </summary>
        private FluxAnimation focusAnimator = new FluxAnimation(FOCUS_DURATION_TIME); //Animator for focus in
        private FluxAnimation unFocusAnimator = new FluxAnimation(UNFOCUS_DURATION_TIME); //Animator for focus out

        /// <summary>
        /// Does nothing when the view has no size or NeedUpdate finds no change in count, width or
        /// focus request.
        /// </summary>
        public override void UpdateLayout()
        {
            if ((SizeWidth <= 0 || SizeHeight <= 0) || !NeedUpdate()) {
                return;
            }

            if (NeedCreate()) {
                CreateItems();
                ItemChanged = false;
            }

            // The items are positioned first, so a pending focus request moves from laid-out
            // positions and edges.
            ItemUpdate();
            // Runs after ItemUpdate, so the move starts from laid-out positions and edges. The
            // reset below still clears the request when MoveFocus returns early because an
            // animation is playing or there is at most one item.
            if (requestFocusedIndex > -1)
            {
                MoveFocus("SETINDEX");
                requestFocusedIndex = -1;
            }
            // While a SETINDEX move is in progress, moveFocusState makes this a no-op. The focus
            // animation is then added by MoveAnimatorFinished instead.
            AddFocusedAnimation(focusedIndex, bannerViewFocused);
            PlayFocusedAnimation();
        }

        /// Public and internal properties, methods
        /// Property
        internal float FocusedItemScaleFactor
        {
            get => focusedItemScaleFactor.X;
            // Only X and Y change, so depth scale stays at the original value.
            set
            {
                focusedItemScaleFactor.X = value;
                focusedItemScaleFactor.Y = value;
            }
        }

        internal int BannerItemWidth
        {
            get => itemUnitWidth;
            set
            {
                // Only a real change marks ItemChanged, because that flag makes the next layout
                // destroy and rebuild every view.
                if (itemUnitWidth == value) return;
                itemUnitWidth = value;
                ItemChanged = true;
            }
        }

        /// <summary>
        /// Forwards to the private delegate that ItemTouched invokes.
        /// </summary>
        internal event EventHandler<BannerDirectionEventArgs> MoveDirectionHandler
        {
            add
            {
                moveDirectionHandler += value;
            }
            remove
            {
                moveDirectionHandler -= value;
            }
        }
        private EventHandler<BannerDirectionEventArgs> moveDirectionHandler;

        /// <summary>
        /// The setter only records a request, which the next UpdateLayout applies. Reading the
        /// property right after setting it therefore still returns the old index.
        /// </summary>
        internal int FocusedIndex { get => focusedIndex; set => requestFocusedIndex = value; }


        // Constructor
        internal BannerView()
        {
            Initialize(null);
        }

        internal BannerView(BannerBridge bridge)
        {
            Initialize(bridge);
        }

        /// <summary>
        /// The ad text is attached after Initialize. RegisterItemToScaleAniamtor and
        /// PlayAdTextAnimator move and fade it.
        /// </summary>
        internal BannerView(BannerBridge bridge, ComponentBase ad)
        {
            Initialize(bridge);
            adText = ad;
        }

        // Methods
        internal void RemoveItem(int index)
        {
            // Renumbers every later view down by one so indexes stay contiguous. Example: removing
            // 2 from views 0 to 4 turns 3 and 4 into 2 and 3.
            BannerItem deleteItem = null;
            foreach (var item in itemList)
            {
                if (item.ItemIndex == index)
                {
                    deleteItem = item;
                }
                else if (item.ItemIndex > index)
                {
                    item.ItemIndex -= 1;
                }
            }

            // If no view carries that index, only the renumbering happens and itemCount is left
            // unchanged.
            if (deleteItem != null)
            {
                itemList.Remove(deleteItem);
                DestroyUtility.DestroyView(ref deleteItem);
                itemCount--;
            }
        }

        internal void MoveFocus(string order)
        {
            // Input arriving while any of the three animators plays is dropped, not queued.
            if (IsPlaying()) return;

            if (itemCount <= 1) return;

            prevFocusedIndex = focusedIndex;
            moveFocusState = true;

            // Indexes wrap around the full data count. Example: itemCount 5, focused 0 and "Left"
            // give 4, while focused 4 and "Right" give 0.
            if (order == "Left")
            {
                focusedIndex--;
                if (focusedIndex < 0)
                {
                    focusedIndex = itemCount - 1;
                }
            }
            else if (order == "Right")
            {
                focusedIndex++;
                if (focusedIndex >= itemCount)
                {
                    focusedIndex = 0;
                }
            }
            else if (order == "SETINDEX")
            {
                focusedIndex = requestFocusedIndex;
                requestFocusedIndex = -1;
            }

            // moveFocusState was just set, so this returns false only when an animator is null.
            // The focused flags are then cleared directly.
            if (!AddUnFocusedAnimation(prevFocusedIndex, bannerViewFocused))
            {
                foreach (var item in itemList)
                {
                    if (item.focusedState)
                    {
                        item.focusedState = false;
                    }
                }
            }
            moveOrder = order;
            // Plays even when nothing was registered. Its Finished handler carries out the actual
            // move.
            unFocusAnimator?.Play();
        }

        internal void AddFocusedAnimation(int focusedIndex, bool focused)
        {
            // Skipped during a move so scaling does not run mid-slide. Both animators are cleared
            // so earlier targets are not replayed.
            if (focusAnimator == null || unFocusAnimator == null || moveFocusState) return;

            BannerUtil.ClearAnimator(unFocusAnimator);
            BannerUtil.ClearAnimator(focusAnimator);

            bannerViewFocused = focused;
            // When focused is false, only the state is recorded and nothing is registered.
            if (bannerViewFocused)
            {
                RegisterItemToFocusAnimator(focusAnimator, focusedIndex, true);
            }
        }

        internal void PlayFocusedAnimation()
        {
            focusAnimator?.Play();
        }

        internal bool AddUnFocusedAnimation(int index, bool focused)
        {
            if (focusAnimator == null || unFocusAnimator == null)
            {
                return false;
            }

            // Refuses to unfocus while the view stays focused and no move is running. A caller
            // then gets false and no animation is set up.
            if (bannerViewFocused && focused != false && !moveFocusState)
            {
                return false;
            }

            BannerUtil.ClearAnimator(focusAnimator);
            BannerUtil.ClearAnimator(unFocusAnimator);

            bannerViewFocused = focused;
            RegisterItemToFocusAnimator(unFocusAnimator, index, false);
            return true;
        }

        internal void PlayUnFocusedAnimation()
        {
            unFocusAnimator?.Play();
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Only explicit disposal unhooks touch and Finished handlers, unbinds data and
            // destroys the views and animators. The base dispose runs in both cases.
            if(type == DisposeTypes.Explicit)
            {
                foreach (var item in itemList)
                {
                    item.Touch -= new EventHandler<EventArgs>(ItemTouched);
                    bannerViewbridge.UnbindBannerItem(item.ItemIndex, item);
                    var deleteItem = item;
                    DestroyUtility.DestroyView(ref deleteItem);
                }
                itemList.Clear();
                itemList = null;

                moveAnimator.Finished -= new EventHandler(MoveAnimatorFinished);
                unFocusAnimator.Finished -= new EventHandler(UnFocusAnimatorFinished);
                focusAnimator.Finished -= new EventHandler(FocusAnimatorFinished);

                DestroyUtility.DestroyAnimation(ref moveAnimator);
                DestroyUtility.DestroyAnimation(ref focusAnimator);
                DestroyUtility.DestroyAnimation(ref unFocusAnimator);

                DestroyUtility.DestroyAnimation(ref adTextAnimator);
                bannerViewbridge = null;
                adText = null;
            }
            base.Dispose(type);
        }

        internal int ItemRealHeight()
        {
            return BannerUtil.ItemRealHeight(ItemAspectRatio, itemUnitWidth);
        }

        /// <summary>
        /// Items already in the target state are skipped, so repeated calls do not animate twice.
        /// The item at the index scales. Every other item slides by focusedScaleOffset, +offset
        /// when the helper reports Left and -offset otherwise, to make room for the scale.
        /// </summary>
        internal virtual void RegisterItemToFocusAnimator(FluxAnimation animator, int index, bool state)
        {
            foreach(var item in itemList)
            {
                if(item.focusedState == state)
                {
                    continue;
                }

                if(item.ItemIndex == index)
                {
                    RegisterItemToScaleAniamtor(animator, item, state);
                }
                else
                {
                    DirectionType direction = BannerUtil.GetItemDirection(itemList, item, index, state);
                    SetFocusAnimatorInfo(animator, item, direction, focusedScaleOffset, state);
                }
            }
        }

        /// <summary>
        /// Finished handlers are attached once here and detached in Dispose.
        /// </summary>
        private void Initialize(BannerBridge bridge)
        {
            if(bridge == null) {
                throw new ArgumentNullException(" Banner bridge is NULL !!!");
            }

            bannerViewbridge = bridge;
            focusedIndex = 0;

            unFocusAnimator.Finished += new EventHandler(UnFocusAnimatorFinished);
            moveAnimator.Finished += new EventHandler(MoveAnimatorFinished);
            focusAnimator.Finished += new EventHandler(FocusAnimatorFinished);
            focusedItemScaleFactor = new Vector3(defaultFocusInScaleFactor, defaultFocusInScaleFactor, Constant.SCALE_ORIGINAL);
        }

        private bool IsPlaying()
        {
            bool isPlaying = false;
            // A null animator counts as not playing.
            isPlaying |= unFocusAnimator?.State == Animation.States.Playing;
            isPlaying |= moveAnimator?.State == Animation.States.Playing;
            isPlaying |= focusAnimator?.State == Animation.States.Playing;
            return isPlaying;
        }

        private bool NeedUpdate()
        {
            // Returns false only when the cached and bridge counts are equal and nonzero, no focus
            // request is pending and no width change occurred. Example: 5 and 5 with no request
            // skips the layout.
            if ((itemCount != 0)
                && (bannerViewbridge.GetItemCount() != 0)
                && (itemCount == bannerViewbridge.GetItemCount()))
            {
                if ((requestFocusedIndex < 0) && (!ItemChanged))
                {
                    return false;
                }
            }
            return true;
        }

        private bool NeedCreate()
        {
            if ((itemCount == 0)
                || (itemCount != bannerViewbridge.GetItemCount())
                || (itemCount != itemList.Count)
                || ItemChanged)
            {
                return true;
            }
            return false;
        }

        private void CreateItems()
        {
            // The number of views is capped at MAX_ITEM_BUFFER. The local shadows the field that
            // is set below.
            int itemCount = (bannerViewbridge.GetItemCount() > MAX_ITEM_BUFFER) ? MAX_ITEM_BUFFER : bannerViewbridge.GetItemCount();

            // Existing views are destroyed when data exceeds the buffer or the width changed.
            // Otherwise CreateLoopingModeItem receives the current list.
            if ((bannerViewbridge.GetItemCount() != itemCount) || ItemChanged)
            {
                foreach (var item in itemList)
                {
                    item.Touch -= new EventHandler<EventArgs>(ItemTouched);
                    bannerViewbridge.UnbindBannerItem(item.ItemIndex, item);
                    var deleteItem = item;
                    DestroyUtility.DestroyView(ref deleteItem);
                }
                itemList.Clear();
            }

            // focusedIndex is passed by ref, so the helper may change which index is focused.
            focusedScaleOffset = BannerUtil.CreateLoopingModeItem(this, bannerViewbridge, itemList, itemCount, ref focusedIndex, focusedItemScaleFactor.X);
            foreach (var item in itemList)
            {
                item.Touch += new EventHandler<EventArgs>(ItemTouched);
            }

            // Stores the full bridge count, not the capped one. Focus wrapping and binding indexes
            // then span all data while at most 20 views exist. Example: 30 data items give 20
            // views and itemCount 30.
            this.itemCount = bannerViewbridge.GetItemCount();
        }

        private void ItemTouched(object sender, EventArgs e)
        {
            BannerItem item = sender as BannerItem;
            if (item == null) return;
            var args = new BannerDirectionEventArgs();
            // Touching the focused item reports Return. An item the helper places on the left
            // reports LEFT_TO_RIGHT, and any other reports RIGHT_TO_LEFT.
            if (item.ItemIndex == focusedIndex)
            {
                args.Type = BannerDirectionType.Return;
            }
            else
            {
                var direction = BannerUtil.GetDirectionByPosition(itemList, item, focusedIndex);
                if (direction == DirectionType.Left)
                {
                    args.Type = BannerDirectionType.LEFT_TO_RIGHT;
                }
                else
                {
                    args.Type = BannerDirectionType.RIGHT_TO_LEFT;
                }
            }
            moveDirectionHandler?.Invoke(this, args);
        } 

        private void ItemUpdate()
        {
            // Lays items out from 0, then shifts them all so the focused item is centred.
            int baseOffset = SetItemPosition();
            UpdateItemOffset(baseOffset);
        }

        private int SetItemPosition()
        {
            int width = 0, focusedOffset = 0;
            foreach (var item in itemList)
            {
                if (width == 0)
                {
                    item.UnitPositionX = width;
                }
                else
                {
                    item.UnitPositionX = width + ItemGap;
                }

                // Each item gets the view's height and runs its own layout before its width is
                // read to find the next position.
                item.UnitSizeHeight = UnitSizeHeight;
                item.UpdateLayout();

                width = item.UnitPositionX + item.UnitSizeWidth;
                if (IsFocusedIndex(item.ItemIndex))
                {
                    // Distance that centres this item in the view. Example: view width 1000 and
                    // item at 301 with width 300 give 500 − 451 = 49.
                    focusedOffset = (UnitSizeWidth / 2) - (item.UnitPositionX + (item.UnitSizeWidth / 2));
                }
            }
            return focusedOffset;
        }

        private bool IsFocusedIndex(int index)
        {
            if (index == focusedIndex)
            {
                return true;
            }
            return false;
        }

        private void UpdateItemOffset(int baseOffset)
        {
            bool firstChk = true;
            foreach (var item in itemList)
            {
                item.UnitPositionX += baseOffset;
                // After the loop this holds the right edge of the last view, and the first view
                // sets the left edge.
                rightSideItemPositionX = item.UnitPositionX + item.UnitSizeWidth;
                if (firstChk)
                {
                    leftSideItemPositionX = item.UnitPositionX;
                    firstChk = false;
                }
            }

            // With exactly two views the left edge mirrors the right one. Example: a right edge of
            // 700 gives -700.
            if (itemList.Count == 2)
            {
                leftSideItemPositionX = rightSideItemPositionX * -1;
            }
        }

        /// <summary>
        /// Called once a move finishes, so ReplaceItem in the next move sees only that move's
        /// animated views.
        /// </summary>
        private void ClearMoveState()
        {
            foreach (var item in itemList)
            {
                if (item.moveState)
                {
                    item.moveState = false;
                }
            }
        }

        private void RegisterItemToScaleAniamtor(FluxAnimation animator, BannerItem item, bool focused)
        {
            item.focusedState = focused;
            if (focused)
            {
                animator.AnimateTo(item, "Scale", focusedItemScaleFactor);
            }
            else
            {
                animator.AnimateTo(item, "Scale", BANNER_UNFOCUSED_SCALE);
            }
            // The ad text uses the same animator, so it slides and rises or falls together with
            // the focused item's scale.
            SetADTextAnimatorInfo(animator, adText, focusedScaleOffset, focused);
        }

        private void SetFocusAnimatorInfo(FluxAnimation animator, BannerItem item, DirectionType direction, int offset, bool foucsedState)
        {
            if (direction == DirectionType.Left)
            {
                // Left-direction items move by +offset and all others by -offset. The focused
                // state is recorded so later registrations skip this item.
                animator.AnimateBy(item, "UnitPositionX", offset, BANNER_MOVE_CURVE);
            }
            else
            {
                animator.AnimateBy(item, "UnitPositionX", -1 * offset, BANNER_MOVE_CURVE);
            }
            item.focusedState = foucsedState;
        }

        private void SetADTextAnimatorInfo(FluxAnimation animator, ComponentBase adText, int offset, bool foucsedState)
        {
            // The horizontal shift is negated for left-to-right layouts. Focus and unfocus apply
            // opposite Y and X deltas, so a pair returns the text to its start. Example: offset 20
            // in LTR moves X by -20 on focus and +20 on unfocus.
            int adjustmentValue = 1;
            if(UIDirection == UIDirection.LTR)
            {
                adjustmentValue = -1;
            }
            else
            {
                adjustmentValue = 1;
            }

            if (foucsedState)
            {
                animator.AnimateBy(adText, "UnitPositionY", 1, BANNER_MOVE_CURVE);
                animator.AnimateBy(adText, "UnitPositionX", adjustmentValue * offset, BANNER_MOVE_CURVE);
            }
            else
            {
                animator.AnimateBy(adText, "UnitPositionY", -1, BANNER_MOVE_CURVE);
                animator.AnimateBy(adText, "UnitPositionX", adjustmentValue * -1 * offset, BANNER_MOVE_CURVE);
            }
        }

        private void PlayAdTextAnimator(float opacity)
        {
            // Clears earlier targets first. Callers fade to 0 when a move starts and to 1 after it
            // ends.
            if(adTextAnimator != null && adText != null)
            {
                BannerUtil.ClearAnimator(adTextAnimator);
                adTextAnimator.AnimateTo(adText, "Opacity", opacity, BANNER_MOVE_CURVE);
                adTextAnimator.Play();
            }
        }

        private void FocusAnimatorFinished(object sender, EventArgs e)
        {

        }

        private void MoveAnimatorFinished(object sender, EventArgs e)
        {
            // The moving flag is cleared first, because AddFocusedAnimation is a no-op while it is
            // set.
            moveFocusState = false;
            ClearMoveState();
            AddFocusedAnimation(focusedIndex, bannerViewFocused);
            PlayAdTextAnimator(1f);
            focusAnimator?.Play();
        }

        private void UnFocusAnimatorFinished(object sender, EventArgs e)
        {
            // A plain unfocus with no move pending stops here.
            if (!moveFocusState)
            {
                return;
            }
            // Moving to the index already focused skips the slide and refocuses at once.
            if (prevFocusedIndex == focusedIndex)
            {
                moveFocusState = false;
                AddFocusedAnimation(focusedIndex, bannerViewFocused);
                focusAnimator?.Play();
                return;
            }

            int offset = BannerUtil.GetMoveOffset(itemList, focusedIndex, UnitSizeWidth);
            // A SETINDEX request becomes a direction from the offset's sign: positive is "Left"
            // and negative is "Right". A zero offset keeps SETINDEX, for which NeedReplace and
            // AbleRegisterToAnimator both return false.
            if (moveOrder == "SETINDEX")
            {
                if (offset > 0)
                {
                    moveOrder = "Left";
                }
                else if(offset < 0)
                {
                    moveOrder = "Right";
                }
            }

            if (moveOrder != null)
            {
                MoveItem(offset, moveOrder);
                moveOrder = null;
                PlayAdTextAnimator(0f);
                moveAnimator?.Play();
            }
        }

        /// <summary>
        /// Views to recycle are collected first, because ReplaceItem edits itemList, which cannot
        /// change while it is being enumerated. Kept views are registered in the first pass and
        /// recycled ones after they are placed.
        /// </summary>
        private void MoveItem(int offset, string direction)
        {
            if(moveAnimator == null)
            {
                return;
            }

            BannerUtil.ClearAnimator(moveAnimator);
            LinkedList<BannerItem> removedItemList = new LinkedList<BannerItem>();

            foreach (var item in itemList)
            {
                if(NeedReplace(direction, item, offset))
                {
                    removedItemList.AddLast(item);
                }
                else
                {
                    SetMoveAnimatorInfo(direction, item, offset);
                }
            }

            foreach(var item in removedItemList)
            {
                ReplaceItem(direction, item, offset);
                SetMoveAnimatorInfo(direction, item, offset);
            }
            removedItemList.Clear();
            removedItemList = null;
        }

        private void SetMoveAnimatorInfo(string direction, BannerItem item, int offset)
        {
            if (AbleRegisterToAnimator(direction, item, offset))
            {
                // Views on screen along the path are animated and marked with moveState. Others
                // jump straight to their new position.
                moveAnimator.AnimateTo(item, "UnitPositionX", item.UnitPositionX + offset, BANNER_MOVE_CURVE);
                item.moveState = true;
            }
            else
            {
                item.UnitPositionX += offset;
            }
        }

        private bool NeedReplace(string direction, BannerItem item, int offset)
        {
            if (direction == "Left")
            {
                // Example: right edge 1300, width 300 and offset 310 move an item at 1000 to 1310,
                // which is past 1150, so it is recycled to the left end.
                return ((item.UnitPositionX + offset) > (rightSideItemPositionX - (item.UnitSizeWidth / 2)));
            }
            else if (direction == "Right")
            {
                return ((item.UnitPositionX + offset) < (leftSideItemPositionX - (item.UnitSizeWidth / 2)));
            }
            return false;
        }

        private bool AbleRegisterToAnimator(string direction, BannerItem item, int offset)
        {
            if (direction == "Left")
            {
                // For Left, a view is animated if its shifted right edge is past 0 or it falls
                // within the half-width bounds. For Right, the same bounds are used with the
                // offset subtracted, and a shifted right edge left of the view's width also
                // qualifies.
                return (((item.UnitPositionX + item.UnitSizeWidth + offset) >= (item.UnitSizeWidth / 2)) && (item.UnitPositionX <= UnitSizeWidth + item.UnitSizeWidth + offset + (item.UnitSizeWidth / 2)))
                    || ((item.UnitPositionX + item.UnitSizeWidth + offset) > 0);
            }

            if (direction == "Right")
            {
                return (((item.UnitPositionX + item.UnitSizeWidth - offset) >= -(item.UnitSizeWidth / 2)) && (item.UnitPositionX <= UnitSizeWidth + item.UnitSizeWidth - offset + (item.UnitSizeWidth / 2)))
                    || ((item.UnitPositionX + item.UnitSizeWidth - offset) < UnitSizeWidth);
            }
            return false;
        }

        private void ReplaceItem(string direction, BannerItem bindItem, int offset)
        {
            // The view at the end chosen by the helper serves as the anchor. The recycled view
            // takes the neighbouring data index, which the helper wraps over itemCount.
            var item = BannerUtil.GetSideItem(itemList, direction);
            if (item == null)
            {
                return;
            }

            UnBindingItem(bindItem);
            BindingItem(BannerUtil.GetBindingItemIndex(direction, item.ItemIndex, itemCount), bindItem);

            int itemPosX = item.UnitPositionX;
            // A non-animated anchor already had the offset added by SetMoveAnimatorInfo, so
            // subtracting it gives its pre-move position. The recycled view is placed there and
            // shifted by SetMoveAnimatorInfo afterwards.
            if (!item.moveState)
            {
                itemPosX -= offset;
            }

            if (direction == "Left")
            {
                // Placed one gap before the anchor's left edge and added at the front of the list.
                bindItem.UnitPositionX = (itemPosX - bindItem.UnitSizeWidth) - ItemGap;
                itemList.AddFirst(bindItem);
            }
            else if (direction == "Right")
            {
                bindItem.UnitPositionX = itemPosX + item.UnitSizeWidth + ItemGap;
                itemList.AddLast(bindItem);
            }
        }

        private void BindingItem(int index, BannerItem item)
        {
            // Data is bound and the layout is run before ItemIndex changes, so the view is sized
            // for the new data.
            bannerViewbridge.BindBannerItem(index, item);
            item.UnitSizeHeight = UnitSizeHeight;
            item.UpdateLayout();
            item.ItemIndex = index;
        }

        private void UnBindingItem(BannerItem item)
        {
            // Removed from the list first, so BindingItem and the re-add in ReplaceItem work on a
            // view outside the list.
            itemList.Remove(item);
            bannerViewbridge.UnbindBannerItem(item.ItemIndex, item);
        }
    }
}
