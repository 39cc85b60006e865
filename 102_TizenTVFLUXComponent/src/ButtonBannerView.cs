/*
 * Shows a horizontal strip of banner items whose content comes from a BannerBridge, keeps the
 * focused item centred, and moves the strip one item per Left or Right request, wrapping at both
 * ends. At most MAX_ITEM_BUFFER item views exist. They are created around index 0. As the strip
 * moves, views that leave it are unbound, rebound to the next data index on the opposite end and
 * placed there. A focus move runs as a chain: MoveFocus stores the offset and direction and plays
 * UnFocusAnimator, whose Finished handler calls MoveItem and plays MoveAnimator, whose Finished
 * handler gives the new focused button the NormalFocused state. SetItemPosition, run from
 * UpdateLayout, lays the list out from scratch and records the strip edges that MoveItem uses as
 * recycling limits.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Items are kept in bannerViewitemList in on-screen order, left to right, and each item's
    /// ItemIndex is its data index in the bridge.
    /// </summary>
    internal class ButtonBannerView : Component
    {
        /// <summary>
        /// Upper bound on item views created, however many entries the bridge reports; with more
        /// entries the same views are rebound while moving.
        /// </summary>
        private const int MAX_ITEM_BUFFER = 20;
        private const int MOVE_DURATION_TIME = 833;
        private const int FOCUS_DURATION_TIME = 100;
        private const int UNFOCUS_DURATION_TIME = 10;
        private const float SCALE_FOCUS_IN = 1.045f;
        private const int FOCUSED_OFFSET = 5;
        /// <summary>
        /// Margin, in units, around the visible area; inside it MoveItem animates an item, outside
        /// it the item jumps to its new position.
        /// </summary>
        private const int BUFFER_UNIT_SIZE_WIDTH = 11;
        /// <summary>
        /// Name of the BannerItem property that MoveAnimator animates; it must match UnitPositionX.
        /// </summary>
        private const string PROPERTY_NAME_POSITION = "UnitPositionX";

        /// <summary>
        /// Gap in units between neighbouring items, added to an item's left position unless that
        /// item is laid out at position zero.
        /// </summary>
        internal int itemGap = 1;

        private readonly AlphaFunction BANNER_MOVE_CURVE = new AlphaFunction(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2);
        private readonly Vector3 BANNER_FOCUSED_SCALE = new Vector3(SCALE_FOCUS_IN, SCALE_FOCUS_IN, Constant.SCALE_ORIGINAL);
        private readonly Vector3 BANNER_UNFOCUSED_SCALE = new Vector3(Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL);
        /// <summary>
        /// Item views in left-to-right order; MoveItem reorders it by moving recycled items between
        /// its ends.
        /// </summary>
        private LinkedList<BannerItem> bannerViewitemList = new LinkedList<BannerItem>();
        private BannerBridge bannerViewbridge;

        /// <summary>
        /// moveOffset and moveDirection carry a request from MoveFocus to UnFocusAnimator_Finished,
        /// which runs after UnFocusAnimator ends.
        /// </summary>
        private int moveOffset = 0;
        /// <summary>
        /// Data index of the focused item, from 0 to totalItemCount - 1, wrapping at both ends.
        /// </summary>
        private int focusedIndex = 0;
        private int totalItemCount = 0;
        /// <summary>
        /// Left edge of the first item and right edge of the last item as of the latest
        /// SetItemPosition; MoveItem reads them as the limits past which an item is recycled.
        /// </summary>
        private int firstItemPositionX = 0;
        private int lastItemPositionX = 0;
        private string moveDirection;
        private FluxAnimation MoveAnimator = new FluxAnimation(MOVE_DURATION_TIME);
        private FluxAnimation FocusAnimator = new FluxAnimation(FOCUS_DURATION_TIME);
        private FluxAnimation UnFocusAnimator = new FluxAnimation(UNFOCUS_DURATION_TIME);

        public ButtonBannerView()
            : base()
        {
            Initialize(null);
        }

        public ButtonBannerView(BannerBridge bridge)
            : base()
        {
            Initialize(bridge);
        }

        /// <summary>
        /// Data index of the item that SetItemPosition centres, as changed by MoveFocus.
        /// </summary>
        public int FocusedIndex
        {
            get
            {
                return focusedIndex;
            }
        }

        public override void UpdateLayout()
        {
            // A zero count means no items were made yet, so the bridge is asked again; if it is
            // still empty, nothing is created.
            if (totalItemCount == 0)
            {
                InitializeItemPosition();
            }

            // Lays every item out again and centres the focused one.
            SetItemPosition(focusedIndex);

            Component buttonImageView = null;
            foreach (BannerItem item in bannerViewitemList)
            {
                // Only the focused item's button is set to Normal here; MoveAnimator_Finished is
                // what sets NormalFocused.
                if (item.ItemIndex == focusedIndex)
                {
                    buttonImageView = item.GetButton();
                    if(buttonImageView != null)
                    {
                        buttonImageView.PropagateState(StateUtility.Normal);
                    }
                }
            }
        }

        public void MoveFocus(string direction)
        {
            // Requests that arrive while any of the three animators is playing are dropped, so a
            // move never starts on top of another.
            if (IsPlaying())
            {
                return;
            }
            // Dispose passes this field by reference to DestroyUtility; a null field ends the
            // request here.
            if (UnFocusAnimator == null)
            {
                return;
            }

            int lastFocusedIndex = focusedIndex;
            int offset = 0;
            UnFocusAnimator?.Clear();
            // With zero or one item there is nowhere to move, so focus stays where it is.
            if (totalItemCount > 1)
            {
                // Left wraps from 0 to the last index and Right from the last index to 0; with 5
                // items, Left at 0 gives 4. Any other string leaves the index unchanged, so
                // nothing moves.
                if (direction == "Left")
                {
                    focusedIndex--;
                    if (focusedIndex < 0)
                    {
                        focusedIndex = totalItemCount - 1;
                    }
                }
                else if (direction == "Right")
                {
                    focusedIndex++;
                    if (focusedIndex >= totalItemCount)
                    {
                        focusedIndex = 0;
                    }
                }

                if (lastFocusedIndex != focusedIndex)
                {
                    Component buttonImageView = null;
                    foreach (BannerItem item in bannerViewitemList)
                    {
                        if (item.ItemIndex == focusedIndex)
                        {

                            // The offset is how far the strip must shift so the new focused item's
                            // centre sits at half the view width. Example: view width 100 and a
                            // new item at 71 with width 40 give 50 - 91 = -41, so a Right request
                            // moves the items 41 units to the left.
                            offset += base.UnitSizeWidth / 2 - (item.UnitPositionX + item.UnitSizeWidth / 2);

                        }

                        // The item losing focus goes back to Normal before the move starts.
                        if (item.ItemIndex == lastFocusedIndex)
                        {
                            buttonImageView = item.GetButton();
                            if (buttonImageView != null)
                            {
                                buttonImageView.PropagateState(StateUtility.Normal);
                            }
                        }
                    }

                    moveOffset = offset;
                    moveDirection = direction;
                    // Starts the chain: the Finished handler of this animator moves the items, and
                    // the Finished handler of MoveAnimator focuses the new button.
                    UnFocusAnimator.Play();
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Only an explicit dispose releases the items, detaches the handlers before their
            // animators are destroyed, and drops the bridge; in every case the base class is
            // disposed.
            if (type == DisposeTypes.Explicit)
            {
                DestroyUtility.DestroyViewLinkedList<BannerItem> (ref bannerViewitemList);

                MoveAnimator.Finished -= MoveAnimator_Finished;
                UnFocusAnimator.Finished -= UnFocusAnimator_Finished;
                DestroyUtility.DestroyAnimation<FluxAnimation>(ref MoveAnimator);
                DestroyUtility.DestroyAnimation<FluxAnimation>(ref FocusAnimator);
                DestroyUtility.DestroyAnimation<FluxAnimation>(ref UnFocusAnimator);


                bannerViewbridge = null;
            }

            base.Dispose(type);
        }

        private void Initialize(BannerBridge bridge)
        {
            if (bridge == null)
            {
                // A bridge is required because every item is created and bound through it.
                throw new ArgumentNullException(" Banner bridge is NULL !!!");
            }

            bannerViewbridge = bridge;
            focusedIndex = 0;

            // FocusAnimator gets no Finished handler; only UnFocusAnimator and MoveAnimator drive
            // the focus-move chain.
            UnFocusAnimator.Finished += UnFocusAnimator_Finished;
            MoveAnimator.Finished += MoveAnimator_Finished;
            InitializeItemPosition();
        }

        private bool IsPlaying()
        {
            bool isPlaying = false;

            // A null animator compares unequal to Playing, so it counts as idle.
            isPlaying |= MoveAnimator?.State == Animation.States.Playing;
            isPlaying |= FocusAnimator?.State == Animation.States.Playing;
            isPlaying |= UnFocusAnimator?.State == Animation.States.Playing;

            return isPlaying;
        }

        private void InitializeItemPosition()
        {
            totalItemCount = bannerViewbridge.GetItemCount();
            // Views are capped at MAX_ITEM_BUFFER even when the bridge has more entries.
            int count = totalItemCount > MAX_ITEM_BUFFER ? MAX_ITEM_BUFFER : totalItemCount;
            // Items are added outward from index 0. i = 0 creates index 0, then each step appends
            // index i on the right and prepends index totalItemCount - i on the left, until count
            // views exist. Example: 5 entries give the order 3, 4, 0, 1, 2; 25 entries give 16 to
            // 24, then 0 to 10.
            for (int i = 0, cached = 0; i < count; i++)
            {
                if (i == Constant.INT_ZERO)
                {
                    bannerViewitemList.AddLast(CreateItem(Constant.INT_ZERO, Constant.INT_ZERO));
                    cached++;
                }
                else
                {
                    if (cached < count)
                    {
                        bannerViewitemList.AddLast(CreateItem(Constant.INT_ZERO, i));
                        cached++;

                        if (cached < count)
                        {
                            // The bound index is totalItemCount - i, the i-th entry counting back
                            // from the end.
                            bannerViewitemList.AddFirst(CreateItem((totalItemCount), (i * Constant.INT_NEGATIVE_ONE)));
                            cached++;
                        }
                    }
                }

                if (cached >= count)
                {
                    break;
                }
            }
        }

        private BannerItem CreateItem(int maxItemCount, int index)
        {
            // Position and size start at zero; SetItemPosition places the item later.
            BannerItem item = new BannerItem()
            {
                UnitPositionX = Constant.INT_ZERO,
                UnitPositionY = Constant.INT_ZERO,
                UnitSizeWidth = Constant.INT_ZERO,
                UnitSizeHeight = Constant.INT_ZERO
            };


            // Binding fills the item from the bridge entry at maxItemCount + index, and that sum
            // is also stored as its ItemIndex.
            bannerViewbridge.BindBannerItem((maxItemCount + index), item);
            item.ItemIndex = (maxItemCount + index);
            // Adds the item as a child of this view.
            Add(item);

            return item;
        }

        /// <summary>
        /// lastIndex is the data index of the item to centre; UpdateLayout passes focusedIndex.
        /// </summary>
        private void SetItemPosition(int lastIndex)
        {
            int posX = Constant.INT_ZERO;
            int offset = Constant.INT_ZERO;

            FocusAnimator?.Clear();
            UnFocusAnimator?.Clear();

            foreach (BannerItem item in bannerViewitemList)
            {
                item.UnitPositionX = posX;
                // The gap goes before every item except one that starts at zero, so the first item
                // sits at 0.
                item.UnitPositionX += posX == Constant.INT_ZERO ? Constant.INT_ZERO : itemGap;

                item.UnitSizeHeight = DisplayMetrics.Instance.PixelToUnit((int)SizeHeight);
                posX = item.UnitPositionX + item.UnitSizeWidth;
                // The offset moves the centre of the chosen item onto half the view width, plus
                // one.
                if (item.ItemIndex == lastIndex)
                    offset = base.UnitSizeWidth / 2 - (item.UnitPositionX + item.UnitSizeWidth / 2) + Constant.INT_ONE;

                item.UnitSize.Height = UnitSize.Height;
                item.UpdateLayout();
            }

            bool first = true;
            foreach (BannerItem item in bannerViewitemList)
            {
                // Every item shifts by offset + 1, so the centred item ends two units right of the
                // exact centre. Example: view width 100 and items of width 30 at 0, 31 and 62;
                // centring the middle one gives offset 50 - 46 + 1 = 5 and positions 6, 37 and 68.
                item.UnitPositionX += offset + Constant.INT_ONE;

                // After the loop these hold the strip's right edge and left edge.
                lastItemPositionX = item.UnitPositionX + item.UnitSizeWidth;

                if (first)
                {
                    firstItemPositionX = item.UnitPositionX;
                    first = false;
                }
            }

            FocusAnimator?.Play();

        }

        /// <summary>
        /// Runs the move stored by MoveFocus, then plays the animations that MoveItem registered.
        /// </summary>
        private void UnFocusAnimator_Finished(object sender, EventArgs e)
        {
            MoveItem(moveOffset, moveDirection);
            MoveAnimator?.Play();
        }

        private void MoveAnimator_Finished(object sender, EventArgs e)
        {
            // Gives the new focused item's button the NormalFocused state once the strip has
            // stopped moving.
            FocusAnimator?.Clear();
            Component buttonImageView = null;
            foreach (BannerItem item in bannerViewitemList)
            {
                if (item.ItemIndex == focusedIndex)
                {
                    buttonImageView = item.GetButton();
                    if (buttonImageView != null)
                    {
                        buttonImageView.PropagateState(StateUtility.NormalFocused);
                    }
                }
            }
            FocusAnimator?.Play();
        }

        private void MoveItem(int offset, string direction)
        {
            // Items that would leave the strip are collected here and recycled after the pass,
            // because bannerViewitemList cannot be changed while it is being enumerated.
            LinkedList<BannerItem> outOfRangeItems = new LinkedList<BannerItem>();

            MoveAnimator?.Clear();

            foreach (BannerItem item in bannerViewitemList)
            {
                int posX = item.UnitPositionX + offset;
                // For Left the offset is positive and items move right; an item whose new left
                // edge passes the strip's recorded right edge is recycled to the left end.
                if (direction == "Left")
                {
                    if (posX > lastItemPositionX)
                    {
                        outOfRangeItems.AddLast(item);
                    }
                    else
                    {
                        // Items near the view, within BUFFER_UNIT_SIZE_WIDTH of either side, are
                        // animated; the rest jump straight to their new position.
                        if ((item.UnitPositionX + item.UnitSizeWidth + offset) >= -BUFFER_UNIT_SIZE_WIDTH && (item.UnitPositionX <= (base.UnitSizeWidth + item.UnitSizeWidth + offset + BUFFER_UNIT_SIZE_WIDTH)))
                        {
                            MoveAnimator?.AnimateTo(item, PROPERTY_NAME_POSITION, item.UnitPositionX + offset, BANNER_MOVE_CURVE);
                        }
                        else
                        {
                            item.UnitPositionX += offset;
                        }
                    }
                }
                else if (direction == "Right")
                {
                    // For Right the offset is negative and items move left; an item whose new left
                    // edge lies more than one item width left of the strip's recorded start is
                    // recycled to the right end.
                    if (posX < firstItemPositionX - item.UnitSizeWidth)
                    {
                        outOfRangeItems.AddLast(item);
                    }
                    else
                    {

                        if ((item.UnitPositionX + item.UnitSizeWidth) >= -BUFFER_UNIT_SIZE_WIDTH && (item.UnitPositionX <= (base.UnitSizeWidth + item.UnitSizeWidth - offset + BUFFER_UNIT_SIZE_WIDTH)))
                        {
                            MoveAnimator?.AnimateTo(item, PROPERTY_NAME_POSITION, item.UnitPositionX + offset, BANNER_MOVE_CURVE);
                        }
                        else
                        {
                            item.UnitPositionX += offset;
                        }
                    }
                }
            }

            // posX1 stays zero until the first recycled item is placed; later items in this loop
            // chain from the edge of the item placed before them.
            int posX1 = Constant.INT_ZERO;
            foreach (BannerItem item in outOfRangeItems)
            {
                // The view is unbound from its old entry and, below, rebound to the entry beyond
                // the opposite end.
                bannerViewitemList.Remove(item);
                bannerViewbridge.UnbindBannerItem(item.ItemIndex, item);
                item.UpdateLayout();
                LinkedListNode<BannerItem> last = bannerViewitemList.Last;
                BannerItem lastItem = last.Value;
                LinkedListNode<BannerItem> first = bannerViewitemList.First;
                BannerItem firstItem = first.Value;
                int itemIndex = Constant.INT_ZERO;

                if (direction == "Left")
                {
                    // A Left move prepends the entry before the current first one, wrapping below
                    // 0 to the last entry.
                    itemIndex = firstItem.ItemIndex - Constant.INT_ONE;
                    if (itemIndex < Constant.INT_ZERO)
                    {
                        itemIndex = totalItemCount - Constant.INT_ONE;
                    }


                    bannerViewbridge.BindBannerItem(itemIndex, item);
                    item.UnitSize.Height = UnitSize.Height;
                    item.UpdateLayout();
                    item.ItemIndex = itemIndex;
                    item.UnitSize.Height = DisplayMetrics.Instance.PixelToUnit((int)SizeHeight);
                    bannerViewitemList.AddFirst(item);

                    // The first prepended item is placed against the item that holds the next
                    // index, which is its neighbour on the right, at that item's position moved by
                    // offset.
                    if (posX1 == Constant.INT_ZERO)
                    {
                        int index1 = Constant.INT_ZERO;
                        if (itemIndex + 1 > totalItemCount - 1)
                        {
                            index1 = 0;
                        }
                        else
                        {
                            index1 = itemIndex + 1;
                        }
                        posX1 = GetItemPositionX(index1) + offset;
                    }

                    // Each prepended item ends one gap to the left of the item placed before it;
                    // it is animated only if its target left edge is right of 0.
                    item.UnitPositionX = (posX1 - item.UnitSizeWidth);
                    item.UnitPositionX -= itemGap;
                    posX1 = item.UnitPositionX;
                    if (item.UnitPositionX + offset > Constant.INT_ZERO)
                    {
                        MoveAnimator?.AnimateTo(item, PROPERTY_NAME_POSITION, item.UnitPositionX + offset, BANNER_MOVE_CURVE);
                    }

                    

                }
                else if (direction == "Right")
                {
                    // A Right move appends the entry after the current last one, wrapping to 0.
                    itemIndex = lastItem.ItemIndex + Constant.INT_ONE;
                    if (itemIndex >= totalItemCount)
                    {
                        itemIndex = Constant.INT_ZERO;
                    }

                    bannerViewbridge.BindBannerItem(itemIndex, item);
                    item.UnitSize.Height = UnitSize.Height;
                    item.UpdateLayout();
                    item.ItemIndex = itemIndex;
                    item.UnitSize.Height = DisplayMetrics.Instance.PixelToUnit((int)SizeHeight);
                    bannerViewitemList.AddLast(item);
                    // The first appended item is placed one gap after the right edge of the item
                    // that holds the previous index.
                    if (posX1 == Constant.INT_ZERO)
                    {
                        int index1 = Constant.INT_ZERO;
                        if (itemIndex - Constant.INT_ONE < Constant.INT_ZERO)
                        {
                            index1 = totalItemCount - Constant.INT_ONE;
                        }
                        else
                        {
                            index1 = itemIndex - Constant.INT_ONE;
                        }
                        posX1 = GetItemPositionXAddSizeWidth(index1);
                    }

                    item.UnitPositionX = (posX1);
                    item.UnitPositionX = item.UnitPositionX + itemGap;

                    posX1 = item.UnitPositionX + item.UnitSizeWidth;
                    // Appended items that will start inside the view are animated; those beyond
                    // its right side jump there.
                    if (item.UnitPositionX + offset < base.UnitSizeWidth)
                    {
                        MoveAnimator?.AnimateTo(item, PROPERTY_NAME_POSITION, item.UnitPositionX + offset, BANNER_MOVE_CURVE);
                    }
                    else
                    {
                        item.UnitPositionX += offset;
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan in which the last match wins; returns the right edge of the item with the
        /// given data index, or 0 if no item in the list holds it.
        /// </summary>
        private int GetItemPositionXAddSizeWidth(int index)
        {
            int posX = Constant.INT_ZERO;
            foreach (BannerItem item in bannerViewitemList)
            {
                if (item.ItemIndex == index)
                {
                    posX = item.UnitPositionX + item.UnitSizeWidth;
                }
            }

            return posX;
        }

        /// <summary>
        /// Same scan as GetItemPositionXAddSizeWidth, returning the item's left edge instead.
        /// </summary>
        private int GetItemPositionX(int index)
        {
            int posX = Constant.INT_ZERO;
            foreach (BannerItem item in bannerViewitemList)
            {
                if (item.ItemIndex == index)
                {
                    posX = item.UnitPositionX;
                }
            }

            return posX;
        }
    }
}
