/*
 * Binds channel tiles in a list view and lets callers search channel data by service id.
 * ChannelItemBridge has the base bridge bind each item first, then casts the view to a text tile
 * and resets its progress bar to hidden with a 0 to 100 range. Destroyed views are disposed.
 * ChannelItemDataSearch holds one service id and offers a predicate that matches items with that
 * id.
 */
using System;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW;

namespace Tizen.TV.App.ChannelList.Common
{
    class ChannelItemBridge : BindableBridge
    {
        public ChannelItemBridge() : base()
        {
            Logger.Debug("");
        }

        public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
        {
            Logger.Debug($"OnBindItemView... groupIndex: {groupIndex}, itemIndex: {itemIndex} - START");

            // The base binding runs first, so the progress-bar values set below override anything
            // it applied.
            base.OnBindItemView(itemView, groupIndex, itemIndex);
            Logger.Debug("after base.OnBindItemView");
            // The direct cast throws InvalidCastException if the bound view is not a TextTileBase.
            var tile = (TextTileBase)itemView;

            Logger.Debug($"tile.ProgressBarVisibility='{tile.ProgressBarVisibility}'");
            tile.ProgressBarVisibility = false;
            tile.ProgressBarMinValue = 0;
            tile.ProgressBarMaxValue = 100;

            Logger.Debug($"OnBindItemView... groupIndex: {groupIndex}, itemIndex: {itemIndex} - END");
        }

        public override void OnDestroyItemView(Component tile)
        {
            Logger.Debug($"OnDestroyViewHolder... viewID: {tile?.ID}");
            if (tile != null)
            {
                tile.Dispose();
                tile = null;
            }
        }
    }

    public class ChannelItemDataSearch
    {
        private UInt64 serviceId;

        public ChannelItemDataSearch(UInt64 _serviceId)
        {
            serviceId = _serviceId;
        }

        /// <summary>
        /// Compares against the id captured at construction. A null item throws when its ServiceId
        /// is read.
        /// </summary>
        public Boolean ByServiceId(ChannelItemData channelItemData)
        {
            return (serviceId == channelItemData.ServiceId);
        }
    }
}
