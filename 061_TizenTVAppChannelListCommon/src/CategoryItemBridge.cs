/*
 * Binds CategoryItem data to single-line text tiles and remembers the index of the selected item
 * in selectedItemIndex. That index is learned when a selected item is bound, and it is changed by
 * UpdateSelectedItem and UnselectCurrentItem. A selection change flips the item's Selected flag
 * and then asks the base bridge to refresh just that item through NotifyDataChanged, which binds
 * the tile again. All lookups use a single group.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.App.ChannelList.Common
{
	internal class CategoryItemBridge : BindableBridge
	{
		/// <summary>
		/// Every list served by this bridge has one group, so all indexes refer to group 0.
		/// </summary>
		private const int GROUP_INDEX = 0;
		/// <summary>
		/// A value of -1 means no selected item is known; IsValidItemIndex rejects it.
		/// </summary>
		private int selectedItemIndex = -1;

		public CategoryItemBridge()
		{
			Logger.Debug("");
		}

		public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
		{
			Logger.Debug(string.Format("OnBindItemView... groupIndex: {0}, itemIndex: {1}", groupIndex, itemIndex));

			base.OnBindItemView(itemView, groupIndex, itemIndex);

			TextTileSingleLine tile = (TextTileSingleLine)itemView;
			tile.ProgressBarVisibility = false;
			// When a bound item is already marked selected, its index is recorded. This lets the
			// first draw of the list set selectedItemIndex before any click.
			CategoryItem itemData = (CategoryItem)GetItemSourceAt(groupIndex, itemIndex);
			Logger.Debug($"itemData='{itemData}'");

			if (itemData != null)
			{
				// Check selcted
				tile.Selected = itemData.Selected;

				// Save the current focused item
				if (itemData.Selected)
				{
					Logger.Debug("selected is " + itemData.Text1);
					selectedItemIndex = itemIndex;
				}
			}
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


		public void UnselectCurrentItem()
		{
			// With no valid recorded selection there is nothing to clear. Resetting to -1
			// afterwards makes a second call a no-op.
			if( ! IsValidItemIndex(selectedItemIndex)) {
				return;
			}
			CategoryItem itemData = (CategoryItem)GetItemSourceAt(GROUP_INDEX, selectedItemIndex);
			if (itemData != null)
			{
				itemData.Selected = false;
				this.UpdateItem(selectedItemIndex);
			}

			selectedItemIndex = -1;
		}

		public void UpdateSelectedItem(int itemIndex)
		{
			Logger.Info($"UpdateSelectedItem : item : {itemIndex} selected : {selectedItemIndex}");
			// Picking the same index again, or an index outside 0 to count-1, changes nothing.
			// Example: with item 2 selected, picking 5 clears and refreshes item 2, then sets and
			// refreshes item 5, and stores 5.
			if( selectedItemIndex == itemIndex || ! IsValidItemIndex(itemIndex) ) {
				Logger.Error($"Not azlid index: itemIndex={itemIndex}");
				return;	// no change
			}

			// Unselected current item
			CategoryItem itemData = (CategoryItem)GetItemSourceAt(GROUP_INDEX, selectedItemIndex);
			if (itemData != null)
			{
				itemData.Selected = false;
				Logger.Debug($"oldItemData={itemData.Text1} at index={selectedItemIndex} is deselected");
				this.UpdateItem(selectedItemIndex);
			}

			// Selected new item
			itemData = (CategoryItem)GetItemSourceAt(GROUP_INDEX, itemIndex);
			itemData.Selected = true;
			Logger.Debug($"itemData={itemData.Text1} at index={itemIndex} is selected");

			this.UpdateItem(itemIndex);
			selectedItemIndex = itemIndex;
		}

		internal bool IsValidItemIndex(int itemIndex) {
			// An index is valid when it is between 0 and GetItemCount(0)-1.
			if( itemIndex >= 0 && itemIndex < this.GetItemCount(GROUP_INDEX) ) {
				return true;
			}
			return false;
		}

		public void UpdateItem(int itemIndex)
		{
			if( ! IsValidItemIndex(itemIndex) ) {
				Logger.Error($"Invalid index {itemIndex}");
				return;
			}
			// A count of 1 limits the refresh to the single changed item.
			base.NotifyDataChanged(GROUP_INDEX, itemIndex, 1);
		}
	}
}
