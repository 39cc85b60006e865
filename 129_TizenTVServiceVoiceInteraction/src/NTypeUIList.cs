/*
 * Wraps an NList so voice requests can focus and page through its grouped items. Lookup by id
 * searches the list's loaded items, and ordinal lookup counts from the visible edge of the list.
 * Ordinal targets that run past a group's end or start roll into the next or previous group, using
 * counts from the list's bridge.
 */
using System;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component.Extension;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class NTypeUIList : VoiceInteractionList
    {
        private NList list = null;

        public NTypeUIList(NList view)
        {
            if(view != null)
            {
                Log.Info(logTag, $"NList ID[{view.ID}]");
            }
            list = view;
        }

        /// <summary>
        /// Focuses the list itself first, then finds the loaded item that contains text box id
        /// Item3. It throws NotSupportedException when the list is null or no item matches.
        /// </summary>
        public override void SetFocusByViewId((uint, uint, uint) viewIDTuple)
        {

            if(list == null)
            {
                throw new NotSupportedException("Invalid List Item!");
            }

            SetCurrentFocus(list);
#pragma warning disable
            if(list.GetLoadedItemIncludeTextBoxID(viewIDTuple.Item3, out int groupIndex, out int itemIndex))
            {
                Log.Info(logTag, $"Target Index G[{groupIndex}]I[{itemIndex}] for ID[{viewIDTuple.Item1}]");
                list.SetFocusTo(groupIndex, itemIndex);
            }
            else
            {
                Log.Info(logTag, $"Failed to find ID[{viewIDTuple.Item1}] in NList[{list.ID}]");
                throw new NotSupportedException("Failed to find the item ID!");
            }
#pragma warning restore
        }

        /// <summary>
        /// A positive index counts 1-based from the first completely visible item, and a negative
        /// one counts back from the last visible item, with -1 meaning that item. For example,
        /// first visible G0 I3 with index 6 gives item 8. If group 0 holds 5 items, the target
        /// becomes G1 I3. It returns false when the bridge is null or the target falls outside
        /// every group.
        /// </summary>
        public override bool SetFocusOrdinalIndexItem(int index)
        {
            int groupIndex;
            int itemIndex;
            if(index < 0)
            {
                list.GetLastVisibleItemIndex(out int lastGroup, out int lastItem);
                Log.Info(logTag, $"Get Last Visible G[{lastGroup}]I[{lastItem}]");
                itemIndex = lastItem + index + 1;
                groupIndex = lastGroup;
            }
            else
            {
                list.GetFirstCompleteVisibleItemIndex(out int firstGroup, out int firstItem);
                Log.Info(logTag, $"Get First Visible G[{firstGroup}]I[{firstItem}]");
                itemIndex = firstItem + index - 1;
                groupIndex = firstGroup;
            }

            NListBridge listBridge = list.GetBridge();
            if(listBridge == null)
            {
                return false;
            }

            int totalGroup = listBridge.GetGroupCount();
            int totalItem = listBridge.GetItemCount(groupIndex);

            // If index goes over the end
            while(itemIndex >= totalItem)
            {
                itemIndex -= totalItem;
                ++groupIndex;
                if(groupIndex >= totalGroup)
                {
                return false;
                }

                totalItem = listBridge.GetItemCount(groupIndex);
            }

            // If index goes over the front
            while(itemIndex < 0)
            {
                --groupIndex;
                if(groupIndex < 0)
                {
                    return false;
                }

                totalItem = listBridge.GetItemCount(groupIndex);
                itemIndex += totalItem;
            }

            Log.Info(logTag, $"Target Group[{groupIndex}] Item[{itemIndex}]");
            list.SetFocusTo(groupIndex, itemIndex);
            return true;
        }

        /// <summary>
        /// Always reports success; the list's paging result is not checked.
        /// </summary>
        public override bool MoveNextPage()
        {
            list.MoveNextPage();
            return true;
        }

        public override bool MovePreviousPage()
        {
            list.MovePreviousPage();
            return true;
        }
    }
}
