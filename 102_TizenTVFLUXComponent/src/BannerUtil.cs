/*
 * Helpers for a banner of BannerItem views kept in a LinkedList ordered left to right. They build
 * that list around a focused index, either wrapping at both ends or in plain order, and they
 * destroy it, find side items and wrap neighbouring indices. They also compute centring offsets,
 * move directions and pixel sizes. Every item is created through a BannerBridge, which binds it to
 * a data index before its layout is updated and it is added to the banner view. No state is kept
 * here: callers pass in the list, counts and focus index, and the create methods write a corrected
 * focus index back through ref.
 */
using System.Collections.Generic;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    internal static class BannerUtil
    {
        /// <summary>
        /// Stopping at the final values before clearing leaves the animator settled and empty,
        /// ready to be filled again.
        /// </summary>
        internal static void ClearAnimator(FluxAnimation animator)
        {
            if (animator.State == FluxAnimation.States.Playing)
            {
                animator.Stop(FluxAnimation.EndActions.StopFinal);
            }
            animator.Clear();
        }

        /// <summary>
        /// A null button is ignored; otherwise Focused simply takes the given flag.
        /// </summary>
        internal static void PrepareButtonMotion(Component button, bool focused)
        {
            if (button == null)
            {
                return;
            }

            if (focused)
            {
                button.Focused = true;
            }
            else
            {
                button.Focused = false;
            }
        }

        /// <summary>
        /// Each item is copied to a local because DestroyView takes a ref argument and a foreach
        /// variable cannot be passed by ref; the list is emptied only after every view is
        /// destroyed.
        /// </summary>
        internal static void ClearItems(LinkedList<BannerItem> itemList)
        {
            BannerItem tempBannerItem;
            foreach (BannerItem bannerItem in itemList)
            {
                tempBannerItem = bannerItem;
                DestroyUtility.DestroyView<BannerItem>(ref tempBannerItem);
            }
            itemList.Clear();
        }

        /// <summary>
        /// Wraps around itemCount: with 5 items, Left from 0 gives 4 and Right from 4 gives 0. Any
        /// other direction string yields 0.
        /// </summary>
        internal static int GetBindingItemIndex(string direction, int sideItemIndex, int itemCount)
        {
            int bindingItemIndex = 0;

            if (direction == "Left")
            {
                bindingItemIndex = sideItemIndex - 1;
                if (bindingItemIndex < 0)
                {
                    bindingItemIndex = itemCount - 1;
                }
            }
            else if (direction == "Right")
            {
                bindingItemIndex = sideItemIndex + 1;
                if (bindingItemIndex >= itemCount)
                {
                    bindingItemIndex = 0;
                }
            }

            return bindingItemIndex;
        }

        /// <summary>
        /// With exactly two items the direction comes from screen positions, otherwise from
        /// indices. When focused is false the result is inverted, and because the inversion turns
        /// every non-Left value into Left, anything other than Left becomes Left.
        /// </summary>
        internal static DirectionType GetItemDirection(LinkedList<BannerItem> itemList, BannerItem item, int index, bool focused)
        {
            DirectionType retdir = DirectionType.Right;

            if (itemList.Count == 2)
            {
                retdir = GetDirectionByPosition(itemList, item, index);
            }
            else
            {
                retdir = GetDirectionByIndex(itemList, item, index);
            }

            if (!focused)
            {
                if (retdir == DirectionType.Left)
                {
                    retdir = DirectionType.Right;
                }
                else
                {
                    retdir = DirectionType.Left;
                }
            }

            return retdir;
        }

        /// <summary>
        /// An empty list or any string other than "Left" or "Right" gives null.
        /// </summary>
        internal static BannerItem GetSideItem(LinkedList<BannerItem> itemList, string direction)
        {
            BannerItem retSideItem = null;

            if (direction == "Left")
            {
                LinkedListNode<BannerItem> node = itemList.First;
                retSideItem = node?.Value;
            }
            else if (direction == "Right")
            {
                LinkedListNode<BannerItem> node = itemList.Last;
                retSideItem = node?.Value;
            }

            return retSideItem;
        }

        /// <summary>
        /// Offset that centres the focused item in a view UnitSizeWidth wide, using integer
        /// division: view 1920, item at 100 with width 400 gives 960 - (100 + 200) = 660. Returns 0
        /// when no item has that index.
        /// </summary>
        internal static int GetMoveOffset(LinkedList<BannerItem> itemList, int focusedIndex, int UnitSizeWidth)
        {
            int moveOffset = 0;

            foreach (BannerItem bannerItem in itemList)
            {
                if (bannerItem.ItemIndex == focusedIndex)
                {
                    moveOffset = UnitSizeWidth / 2 - (bannerItem.UnitPositionX + bannerItem.UnitSizeWidth / 2);
                    break;
                }
            }

            return moveOffset;
        }

        /// <summary>
        /// Height is the real width divided by the ratio, truncated: 800 pixels at ratio 1.6 gives
        /// 500. Ratios at or below 1e-05 return 0, so there is never a division by zero or a
        /// near-zero value.
        /// </summary>
        internal static int ItemRealHeight(float ItemAspectRatio, int itemUnitWidth)
        {
            if (ItemAspectRatio > 1e-05f)
            {
                int adjustedItemRealWidth = ItemRealWidth(itemUnitWidth);
                return (int)(adjustedItemRealWidth / ItemAspectRatio);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A non-positive unit width falls back to the whole UI area width in pixels minus the left
        /// and right policy margins.
        /// </summary>
        internal static int ItemRealWidth(int itemUnitWidth)
        {
            if (itemUnitWidth > 0)
            {
                return DisplayMetrics.Instance.UnitToPixel(itemUnitWidth);
            }
            else
            {
                int UIAreaFrontWidth = PolicyManager.Instance.UIAreaUnitSize.Width;
                int marginLeft = (int)PolicyManager.Instance.Margin[(uint)Edge.LEFT];
                int marginRight = (int)PolicyManager.Instance.Margin[(uint)Edge.RIGHT];
                return DisplayMetrics.Instance.UnitToPixel(UIAreaFrontWidth) - marginLeft - marginRight;
            }
        }

        /// <summary>
        /// The focused item comes first, then items are alternately appended on the right and
        /// prepended on the left, wrapping at both ends of the bridge's count. With 5 items, focus
        /// 3 and createItemCount 5, the list becomes 1, 2, 3, 4, 0. The return value is how far the
        /// scaled focused item grows on each side: width 400 at scale 1.5 gives 100.
        /// </summary>
        internal static int CreateLoopingModeItem(Component bannerView, BannerBridge bridge, LinkedList<BannerItem> itemList, int createItemCount, ref int focusedIndex, float scaleFactor)
        {
            int focusMoveOffset = 0;
            int offset_right = 0;
            int sideIndex_right = 1;
            int offset_left = 0;
            int sideIndex_left = -1;
            bool isright = true;

            if (focusedIndex > (bridge.GetItemCount() - 1))
            {
                focusedIndex = 0;
            }

            for (int fromIndex = focusedIndex; fromIndex < createItemCount + focusedIndex; fromIndex++)
            {
                if (fromIndex == focusedIndex)
                {
                    BannerItem focusedItem = CreateItem(bannerView, bridge, 0, fromIndex);
                    itemList.AddLast(focusedItem);
                    focusMoveOffset = (int)((focusedItem.UnitSize.Width * (scaleFactor - 1)) / 2);
                    offset_left = offset_right = focusedIndex;
                    continue;
                }

                if (isright)
                {
                    // Right wrap: offset 0 with side index 0 makes the next index 0, and the side
                    // index counts up from there.
                    if (offset_right + sideIndex_right > bridge.GetItemCount() - 1)
                    {
                        offset_right = 0;
                        sideIndex_right = 0;
                    }
                    BannerItem rightItem = CreateItem(bannerView, bridge, offset_right, sideIndex_right);
                    itemList.AddLast(rightItem);
                    sideIndex_right++;
                }
                else
                {
                    // Left wrap: an offset equal to the item count with side index -1 makes the
                    // next index count - 1.
                    if (offset_left + sideIndex_left < 0)
                    {
                        offset_left = bridge.GetItemCount();
                        sideIndex_left = -1;
                    }
                    BannerItem leftItem = CreateItem(bannerView, bridge, offset_left, sideIndex_left);
                    itemList.AddFirst(leftItem);
                    sideIndex_left--;
                }

                isright = !isright;
            }

            return focusMoveOffset;
        }

        /// <summary>
        /// Creates items 0 to createItemCount - 1 in order. The focused index differs only in
        /// setting the returned offset, which stays 0 when the focus lies outside that range.
        /// </summary>
        internal static int CreateFixedModeItem(Component bannerView, BannerBridge bridge, LinkedList<BannerItem> itemList, int createItemCount, ref int focusedIndex, float scaleFactor)
        {
            int focusMoveOffset = 0;

            if (focusedIndex > (bridge.GetItemCount() - 1))
            {
                focusedIndex = 0;
            }

            for (int fromIndex = 0; fromIndex < createItemCount; fromIndex++)
            {
                if (fromIndex == focusedIndex)
                {
                    BannerItem focusedItem = CreateItem(bannerView, bridge, 0, fromIndex);
                    itemList.AddLast(focusedItem);
                    focusMoveOffset = (int)((focusedItem.UnitSize.Width * (scaleFactor - 1)) / 2);
                    continue;
                }

                BannerItem newItem = CreateItem(bannerView, bridge, 0, fromIndex);
                itemList.AddLast(newItem);
            }

            return focusMoveOffset;
        }

        /// <summary>
        /// An item lying left of the focused item gets Right; if the focused index is missing, its
        /// position counts as 0.
        /// </summary>
        internal static DirectionType GetDirectionByPosition(LinkedList<BannerItem> itemList, BannerItem item, int focusedIndex)
        {
            DirectionType retdir = DirectionType.Right;

            if (GetItemPositionX(itemList, focusedIndex) > item.Position2D.X)
            {
                retdir = DirectionType.Right;
            }
            else
            {
                retdir = DirectionType.Left;
            }

            return retdir;
        }

        /// <summary>
        /// The absolute index is lastItemCount + index. Binding happens before UpdateLayout, and
        /// ItemIndex is recorded before the item joins the banner view.
        /// </summary>
        private static BannerItem CreateItem(Component bannerView, BannerBridge bridge, int lastItemCount, int index)
        {
            BannerItem item = new BannerItem();
            bridge.BindBannerItem(lastItemCount + index, item);
            item.UpdateLayout();
            item.ItemIndex = lastItemCount + index;
            bannerView.Add(item);

            return item;
        }

        /// <summary>
        /// Left for the item just after the focus, and for item 0 when the focus is the last index,
        /// using the list size as the total. Right for the item just before the focus, for the last
        /// index when the focus is 0, and for every other case.
        /// </summary>
        private static DirectionType GetDirectionByIndex(LinkedList<BannerItem> itemList, BannerItem item, int focusedIndex)
        {
            DirectionType retdir = DirectionType.Right;

            if (item.ItemIndex == (focusedIndex + 1))
            {
                retdir = DirectionType.Left;
            }
            else if ((item.ItemIndex == 0) && (focusedIndex == (itemList.Count - 1)))
            {
                retdir = DirectionType.Left;
            }
            else if ((focusedIndex == 0) && (item.ItemIndex == (itemList.Count - 1)))
            {
                retdir = DirectionType.Right;
            }
            else if (item.ItemIndex == (focusedIndex - 1))
            {
                retdir = DirectionType.Right;
            }

            return retdir;
        }

        /// <summary>
        /// Returns the first match, or 0 when no item has the index.
        /// </summary>
        private static int GetItemPositionX(LinkedList<BannerItem> itemList, int index)
        {
            int retposX = 0;
            foreach (BannerItem bannerItem in itemList)
            {
                if (bannerItem.ItemIndex == index)
                {
                    retposX = bannerItem.Position2D.X;
                    break;
                }
            }

            return retposX;
        }
    }
}
