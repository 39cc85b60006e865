/*
 * Manages the two arrow views attached to a focused item while it is being moved, and turns a tap
 * on either into one ArrowExecute event named "Left" or "Right". SetArrowView, which the
 * constructor also runs, takes ownership of both views, styles them and hooks their Execute
 * events, and DisposeArrows undoes that. UpdatePosition parents the arrows to the focused item's
 * view and places them on either side. UpdateMovingArrows then shows or hides each arrow, using
 * the range stored by SetEditableRange. Reset detaches the arrows and sets every edit index back
 * to -1.
 */
using System;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component.ScrollableBaseInternal
{
    internal class ArrowManager : IDisposable
    {
        internal Component arrowPrev;
        internal Component arrowNext;

        /// <summary>
        /// -1 means no editable range is set. editItemIndex1 and editItemIndex2 are the lower and
        /// upper bounds that ArrowEnableCheckPart3 and ArrowEnableCheckPart4 test against.
        /// </summary>
        internal int editGroupIndex = -1;
        internal int editItemIndex1 = -1;
        internal int editItemIndex2 = -1;
        internal int editFromItemIndex = -1;
        internal int editToItemIndex = -1;
        public class ArrowExecuteEventArgs: EventArgs
        {
            public string ArrowName;
        }

        /// <summary>
        /// Backing delegate for ArrowExecute that both arrow handlers raise through; it stays null
        /// until someone subscribes, hence the null-conditional invoke.
        /// </summary>
        EventHandler<ArrowExecuteEventArgs> arrowExecuteEventHandlers;

        public event EventHandler<ArrowExecuteEventArgs> ArrowExecute
        {
            add
            {
                arrowExecuteEventHandlers += value;
            }
            remove
            {
                arrowExecuteEventHandlers -= value;
            }
        }

        /// <summary>
        /// The constructor rejects a missing arrow with ArgumentNullException, whereas SetArrowView
        /// silently ignores one, so a new manager always starts with both views.
        /// </summary>
        internal ArrowManager(Component arrowPrev, Component arrowNext)
        {
            if (arrowPrev == null || arrowNext == null)
            {
                throw new ArgumentNullException(string.Format("arrowPrev:{0},  arrowNext:{1}", arrowPrev, arrowNext));
            }

            SetArrowView(arrowPrev, arrowNext);
        }

        internal void SetArrowView(Component arrowPrev, Component arrowNext)
        {
            FluxLogger.Info("arrowPrev: {0}, arrowNext: {1}", arrowPrev?.GetTypeName(), arrowNext?.GetTypeName());
            if (arrowPrev == null || arrowNext == null)
            {
                return;
            }

            // Arrows owned before are unhooked and destroyed before the new ones are stored, so
            // handlers never stay attached to a replaced pair.
            DisposeArrows();

            this.arrowPrev = arrowPrev;
            this.arrowNext = arrowNext;

            // Both arrows get the same transparent pressed-background preset and pressed-state
            // feedback, and touch and tap input are switched on; DisposeArrows switches the same
            // inputs off.
            arrowPrev.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
            arrowPrev.PressedStateEnabled = true;

            arrowNext.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
            arrowNext.PressedStateEnabled = true;

            arrowPrev.InputEnabler["Touch"] = true;
            arrowPrev.InputEnabler["Tap"] = true;
            arrowNext.InputEnabler["Touch"] = true;
            arrowNext.InputEnabler["Tap"] = true;

            arrowPrev.Execute += OnArrowPrevExecute;
            arrowNext.Execute += OnArrowNextExecute;
        }

        /// <summary>
        /// The previous arrow always reports "Left" and the next arrow "Right", whatever the
        /// orientation; layoutRTL in UpdateMovingArrows changes only which arrow is enabled.
        /// </summary>
        void OnArrowPrevExecute(object sender, Component.ExecuteEventArgs e)
        {
            ArrowExecuteEventArgs args = new ArrowExecuteEventArgs()
            {
                ArrowName = "Left"
            };
            arrowExecuteEventHandlers?.Invoke(this, args);
        }

        void OnArrowNextExecute(object sender, Component.ExecuteEventArgs e)
        {
            ArrowExecuteEventArgs args = new ArrowExecuteEventArgs()
            {
                ArrowName = "Right"
            };
            arrowExecuteEventHandlers?.Invoke(this, args);
        }

        internal void SetEditableRange(int groupIndex, int itemIndex1, int itemIndex2)
        {
            editGroupIndex = groupIndex;
            editItemIndex1 = itemIndex1;
            editItemIndex2 = itemIndex2;
        }

        public void Dispose()
        {
            DisposeArrows();
        }

        /// <summary>
        /// For each arrow, turns off the inputs SetArrowView enabled, unhooks its Execute handler
        /// and passes the field by reference to DestroyUtility.DestroyView; each arrow is handled
        /// on its own, so a null one is skipped.
        /// </summary>
        private void DisposeArrows()
        {
            if (arrowPrev != null)
            {
                arrowPrev.InputEnabler["Touch"] = false;
                arrowPrev.InputEnabler["Tap"] = false;
                arrowPrev.Execute -= OnArrowPrevExecute;
                DestroyUtility.DestroyView<Component>(ref arrowPrev);
            }
            if (arrowNext != null)
            {
                arrowNext.InputEnabler["Touch"] = false;
                arrowNext.InputEnabler["Tap"] = false;
                arrowNext.Execute -= OnArrowNextExecute;
                DestroyUtility.DestroyView<Component>(ref arrowNext);
            }
        }

        /// <summary>
        /// Clears the arrow flags on the given item if there is one, detaches both views from their
        /// parent and sets every edit index to -1; the views stay in their fields.
        /// </summary>
        internal void Reset(ScrollableItem focusedImem)
        {
            if (focusedImem != null)
            {
                focusedImem.ArrowPrevEnabled = false;
                focusedImem.ArrowNextEnabled = false;
            }
            arrowPrev.Unparent();
            arrowNext.Unparent();
            editGroupIndex = -1;
            editItemIndex1 = -1;
            editItemIndex2 = -1;
            editFromItemIndex = -1;
            editToItemIndex = -1;
        }

        internal void UpdatePosition(ScrollableItem focusedItem, int arrowGap, bool isHorizontal)
        {
            // The arrows become children of the item view, so their positions are relative to it.
            // Example, horizontal: an item of 200x100, arrows of 40x40 and a gap of 10 put prev at
            // (-50, 30) and next at (210, 30). In vertical layout the arrows are centred across
            // the item, one above and one below.
            focusedItem.ItemView.Add(arrowPrev);
            focusedItem.ItemView.Add(arrowNext);
            if (isHorizontal)
            {
                arrowPrev.PositionX = -arrowPrev.SizeWidth - arrowGap;
                arrowPrev.PositionY = (focusedItem.ItemView.SizeHeight - arrowPrev.SizeHeight) / 2.0f;
                arrowNext.PositionX = focusedItem.ItemView.SizeWidth + arrowGap;
                arrowNext.PositionY = (focusedItem.ItemView.SizeHeight - arrowNext.SizeHeight) / 2.0f;
            }
            else
            {
                arrowPrev.PositionX = (focusedItem.ItemView.SizeWidth - arrowPrev.SizeWidth)/ 2.0f;
                arrowPrev.PositionY = -arrowPrev.SizeHeight - arrowGap;
                arrowNext.PositionX = (focusedItem.ItemView.SizeWidth - arrowNext.SizeWidth)/ 2.0f;
                arrowNext.PositionY = focusedItem.ItemView.SizeHeight + arrowGap;
            }
        }

        /// <summary>
        /// Works out which arrows the moving item may use at destItemIndex, stores the result on
        /// the item's ArrowPrevEnabled and ArrowNextEnabled, then shows or hides the views to
        /// match. Outside the edit group the only limits are the ends of the group. Inside it the
        /// item is kept within editItemIndex1..editItemIndex2. With layoutRTL the two checks are
        /// swapped between the arrows.
        /// </summary>
        internal void UpdateMovingArrows(ScrollableItem movingItem, int destItemIndex, int groupItemCount, bool layoutRTL)
        {
            if (editGroupIndex != movingItem.GroupIndex) // In the different group
            {
                if (!layoutRTL)
                {
                    movingItem.ArrowPrevEnabled = ArrowEnableCheckPart1(destItemIndex);
                    movingItem.ArrowNextEnabled = ArrowEnableCheckPart2(destItemIndex, groupItemCount);
                }
                else
                {
                    movingItem.ArrowNextEnabled = ArrowEnableCheckPart1(destItemIndex);
                    movingItem.ArrowPrevEnabled = ArrowEnableCheckPart2(destItemIndex, groupItemCount);
                }
            }
            else
            {
                // Example with a range of 2..5: dest 2 gives prev off and next on, dest 4 gives
                // both on, dest 5 gives prev on and next off.
                if (!layoutRTL)
                {
                    movingItem.ArrowPrevEnabled = ArrowEnableCheckPart3(destItemIndex);
                    movingItem.ArrowNextEnabled = ArrowEnableCheckPart4(destItemIndex);
                }
                else
                {
                    movingItem.ArrowNextEnabled = ArrowEnableCheckPart3(destItemIndex);
                    movingItem.ArrowPrevEnabled = ArrowEnableCheckPart4(destItemIndex);
                }
            }

            if (movingItem.ArrowPrevEnabled)
            {
                arrowPrev.Show();
            }
            else
            {
                arrowPrev.Hide();
            }

            if (movingItem.ArrowNextEnabled)
            {
                arrowNext.Show();
            }
            else
            {
                arrowNext.Hide();
            }
        }

        /// <summary>
        /// True unless the destination is the first index of the group.
        /// </summary>
        bool ArrowEnableCheckPart1(int destItemIndex)
        {
            bool enabled = true;

            // If edit_min == 0
            if (destItemIndex == 0)
            {
                enabled = false;
            }
            return enabled;
        }

        /// <summary>
        /// True unless the destination is the last index, groupItemCount - 1.
        /// </summary>
        bool ArrowEnableCheckPart2(int destItemIndex, int groupItemCount)
        {
            bool enabled = true;

            // If edit_max == item_count -1
            if (destItemIndex == groupItemCount - 1)
            {
                enabled = false;
            }
            return enabled;
        }

        /// <summary>
        /// True only when editItemIndex1 &lt; destItemIndex &lt;= editItemIndex2; while both bounds
        /// are -1 this is never true.
        /// </summary>
        bool ArrowEnableCheckPart3(int destItemIndex)
        {
            bool enabled = false;

            // If edit_min < index <= edit_max
            if (destItemIndex > editItemIndex1 && destItemIndex <= editItemIndex2)
            {
                enabled = true;
            }
            return enabled;
        }

        /// <summary>
        /// True only when editItemIndex1 &lt;= destItemIndex &lt; editItemIndex2; like Part3, this
        /// is never true while no range is set.
        /// </summary>
        bool ArrowEnableCheckPart4(int destItemIndex)
        {
            bool enabled = false;

            // If edit_min <= index < edit_max
            if (destItemIndex < editItemIndex2 && destItemIndex >= editItemIndex1)
            {
                enabled = true;
            }
            return enabled;
        }
    }
}
