using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    public partial class LinearView : Control
    {
        /// <summary>
        /// A span of items, from (startGroupIndex, startItemIndex) to (endGroupIndex, endItemIndex)
        /// both included; -1 marks an unset end.
        /// </summary>
        protected class Range
        {
            public int startGroupIndex;
            public int startItemIndex;
            public int endGroupIndex;
            public int endItemIndex;

            public Range() : this(-1, -1, -1, -1)
            {
            }

            public Range(int startGroupIndex, int startItemIndex, int endGroupIndex, int endItemIndex)
            {
                this.startGroupIndex = startGroupIndex;
                this.startItemIndex = startItemIndex;
                this.endGroupIndex = endGroupIndex;
                this.endItemIndex = endItemIndex;
            }
        }

        // The group's items, title and divider and how they move.
        protected partial class Group
        {
            public View Title
            {
                get { return title; }
                set { title = value; }
            }

            public int ItemCount
            {
                get { return itemList.Count; }
            }

            /// <summary>
            /// -1 for an empty group.
            /// </summary>
            public int LastItemIndex
            {
                get { return itemList.Count - 1; }
            }

            /// <summary>
            /// The group's right edge in the item group.
            /// </summary>
            public float EndPos
            {
                get { return rect.X + rect.W; }
            }

            /// <summary>
            /// The item at this index, or null outside the group.
            /// </summary>
            public Item GetItem(int itemIndex)
            {
                if (itemIndex < 0 || itemIndex >= itemList.Count)
                {
                    return null;
                }
                return itemList[itemIndex];
            }

            /// <summary>
            /// Whether the x position falls inside the group (its left edge included).
            /// </summary>
            public bool IsPosXCrossGroup(float posX)
            {
                return posX >= rect.X && posX < EndPos;
            }

            /// <summary>
            /// Moves the items after exceptItemIndex (all of them for -1) by the offset.
            /// </summary>
            public void ResetItemsPosition(float offset, bool bAni, int exceptItemIndex, bool bRTL = false, bool bCheckOffset = false)
            {
                for (int i = exceptItemIndex + 1; i < itemList.Count; i++)
                {
                    itemList[i]?.ResetItemPosition(offset, bAni, bRTL, bCheckOffset);
                }
            }

            /// <summary>
            /// Places the group divider at the group's right edge plus the offset (mirrored from
            /// the right edge in RTL). With bCheckOffset, an unchanged offset leaves it.
            /// </summary>
            public void ResetDividerPosition(float offset, bool bAni, bool bRTL = false, bool bCheckOffset = false)
            {
                if (divider == null)
                {
                    return;
                }
                if (bCheckOffset && Math.Abs(posOffset - offset) <= LinearView.EPSINON)
                {
                    return;
                }
                posOffset = offset;
                divider.ParentOrigin = bRTL ? Tizen.NUI.ParentOrigin.TopRight : Tizen.NUI.ParentOrigin.TopLeft;
                float posX = bRTL ? -divider.SizeWidth - (EndPos + offset) : EndPos + offset;
                LinearView.StopAnimation(dividerPosXAni);
                if (bAni && dividerPosXAni != null)
                {
                    dividerPosXAni.Clear();
                    dividerPosXAni.AnimateTo(divider, "PositionX", posX);
                    dividerPosXAni.Play();
                }
                else
                {
                    divider.PositionX = posX;
                }
            }

            /// <summary>
            /// Places the title at the group's left edge plus the offset (negated in RTL).
            /// </summary>
            public void ResetTitlePosition(float offset, bool bAni, bool bRTL = false)
            {
                if (title == null)
                {
                    return;
                }
                float posX = bRTL ? -(rect.X + offset) : rect.X + offset;
                LinearView.StopAnimation(titlePosXAni);
                if (bAni && titlePosXAni != null)
                {
                    titlePosXAni.Clear();
                    titlePosXAni.AnimateTo(title, "PositionX", posX);
                    titlePosXAni.Play();
                }
                else
                {
                    title.PositionX = posX;
                }
            }

            /// <summary>
            /// Lets the item at fromItemIndex trade places with the one at toItemIndex (moving
            /// mode): they swap their slots and indices, keeping the gap between them, and the
            /// moving indicator follows the moved item (offset from its left edge).
            /// </summary>
            public void MoveItem(int fromItemIndex, int toItemIndex, Animation ani, float offset, View movingIndicator, bool bRTL = false)
            {
                Item fromItem = GetItem(fromItemIndex);
                Item toItem = GetItem(toItemIndex);
                if (fromItem == null || toItem == null || fromItem == toItem)
                {
                    return;
                }
                Item left = fromItem.rect.X <= toItem.rect.X ? fromItem : toItem;
                Item right = left == fromItem ? toItem : fromItem;
                float gap = right.rect.X - (left.rect.X + left.rect.W);
                right.rect.X = left.rect.X;
                left.rect.X = right.rect.X + right.rect.W + gap;

                itemList[fromItemIndex] = toItem;
                itemList[toItemIndex] = fromItem;
                fromItem.index = toItemIndex;
                toItem.index = fromItemIndex;

                ani?.Clear();
                foreach (Item item in new Item[] { fromItem, toItem })
                {
                    if (item.itemView == null)
                    {
                        continue;
                    }
                    item.itemView.ParentOrigin = bRTL ? Tizen.NUI.ParentOrigin.TopRight : Tizen.NUI.ParentOrigin.TopLeft;
                    float posX = bRTL ? -item.rect.W - item.rect.X : item.rect.X;
                    MoveView(ani, item.itemView, posX);
                }
                if (movingIndicator != null)
                {
                    MoveView(ani, movingIndicator, bRTL ? -(fromItem.rect.X + offset) : fromItem.rect.X + offset);
                }
                ani?.Play();
            }

            private static void MoveView(Animation ani, View view, float posX)
            {
                if (ani != null)
                {
                    ani.AnimateTo(view, "PositionX", posX);
                }
                else
                {
                    view.PositionX = posX;
                }
            }

            public void StopAllAni(Animation.EndActions action = Animation.EndActions.Cancel)
            {
                dividerPosXAni?.Stop(action);
                titlePosXAni?.Stop(action);
                titleFocusAni?.Stop(action);
            }

            /// <summary>
            /// Animations, divider content and the divider are disposed and set to null; the
            /// title is only detached (the list removes it from its parent first). Items are
            /// disposed by the list.
            /// </summary>
            public void Dispose()
            {
                StopAllAni();
                foreach (Animation ani in new Animation[] { dividerPosXAni, titlePosXAni, titleFocusAni })
                {
                    if (ani != null)
                    {
                        ani.Clear();
                        ani.Dispose();
                    }
                }
                dividerPosXAni = titlePosXAni = titleFocusAni = null;
                if (dividerContent != null)
                {
                    dividerContent.GetParent()?.Remove(dividerContent);
                    dividerContent.Dispose();
                    dividerContent = null;
                }
                if (divider != null)
                {
                    divider.GetParent()?.Remove(divider);
                    divider.Dispose();
                    divider = null;
                }
                title = null;
            }
        }
    }
}
