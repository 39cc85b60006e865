/*
 * Adapts a FLUX ListBase to the voice list interface. An ordinal focus request is turned into a
 * normalized group and item position, then focused and scrolled to, and page moves are passed
 * straight to the list.
 */
using niui=Tizen.NUI;
using NUI=Tizen.NUI.BaseComponents;
using flux = Tizen.TV.FLUX;
using fcomponent = Tizen.TV.FLUX.Component;
using fextension = Tizen.TV.FLUX.Component.Extension;
using application = Tizen.TV.Application.Window;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class FluxTypeUIList : VoiceInteractionList
    {
        fcomponent.ListBase list = null;
        public FluxTypeUIList(fcomponent.ListBase view)
        {
            if (view is not null)
                Tizen.Log.Info(logTag, "FluxTypeUIList ID[" + view.ID + "]");
            list = view;
        }
        /// <summary>
        /// A positive index counts from the first fully visible item, so 1 is that item. A negative
        /// index counts back from the last visible item, so -1 is that item. The raw item number
        /// may fall outside its group and is normalized against the bridge's per-group counts
        /// below.
        /// </summary>
        public override bool SetFocusOrdinalIndexItem(int index)
        {
            int targetGroup;
            int targetItem;
            int totalGroup;
            int totalItem;
            fcomponent.Bridge bridge;

            if (index < 0)
            {
                int firstGroup;
                int firstIndex;
                fcomponent.Component item;
                list.GetLastVisibleItem(out firstGroup, out firstIndex, out item);
                Tizen.Log.Info(logTag, "Get Last Visible G[" + firstGroup + "]I[" + firstIndex + "]");
                // Example: if the last visible item is G2 I7 and the index is -3, the target is 7
                // - 3 + 1 = 5 in group 2.
                targetItem = firstIndex + index + 1; //Last Item
                targetGroup = firstGroup;
            }
            else
            {
                int firstGroup;
                int firstIndex;
                fcomponent.Component item;
                list.GetFirstCompleteVisibleItem(out firstGroup, out firstIndex, out item);
                Tizen.Log.Info(logTag, "Get First Visible G[" + firstGroup + "]I[" + firstIndex + "]");
                targetItem = firstIndex + index - 1; //First Item
                targetGroup = firstGroup;
            }


            bridge = list.GetBridge();
            if (bridge is null)
                return false;

            totalGroup = bridge.GetGroupCount();
            totalItem = bridge.GetItemCount(targetGroup);

            // Carries overflow into later groups. With 5 items in group 0, target item 6 becomes
            // item 1 of group 1. Running past the last group returns false without moving focus.
            while (targetItem >= totalItem)
            {
                targetItem -= totalItem;
                targetGroup++;
                if (targetGroup >= totalGroup)
                    return false;

                totalItem = bridge.GetItemCount(targetGroup);
            };

            // Borrows from earlier groups for negative targets, so item -1 in group 1 becomes the
            // last item of group 0. Stepping before group 0 returns false.
            while (targetItem < 0)
            {
                targetGroup--;
                if (targetGroup < 0)
                    return false;

                totalItem = bridge.GetItemCount(targetGroup);
                targetItem += totalItem;
            }
            Tizen.Log.Info(logTag, "Target Group[" + targetGroup + "] Item[" + targetItem + "]");
            list.SetFocusTo(targetGroup, targetItem);
            list.ScrollTo(targetGroup, targetItem);
            return true;
        }

        /// <summary>
        /// Returns true whatever the list's page move does; the previous-page method below behaves
        /// the same way.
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
