/*
 * Copies a MenuItem's title, enable and visible flags into a page-side record and exposes its
 * select, show and hide callbacks as parameterless delegates. The second constructor wraps each
 * callback so it logs first, and on select it also reports the element UID, bp id, component id
 * and index over IPC before running the item's own handler.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
	public class MenuItemData
	{
		public string Title { get; set; }

		public bool Enable { get; set; }

		public bool Visible { get; set; }

		public bool IsShowLoading { get; set; }

		public delegate void DelegateMenuNoParam();

		public DelegateMenuNoParam Selected = null;

		public DelegateMenuNoParam Show = null;

		public DelegateMenuNoParam Hide = null;

		// An item without context data (no UID or bp_id): the host service is not told.
		public MenuItemData(MenuItem item)
		{
			Title = item.Title;
			Enable = item.Enable;
			Visible = item.Visible;
			// A SelectLoadingTime of -1 means no loading indicator; any other value, including 0,
			// turns it on.
			IsShowLoading = (item.SelectLoadingTime != -1);
			Selected = item.OnSelected;
			Show = item.OnShow;
			Hide = item.OnHide;
		}

		public MenuItemData(MenuItem item, string componentId, string elementUID, string bpId, int index)
		{
			Title = item.Title;
			Enable = item.Enable;
			Visible = item.Visible;
			IsShowLoading = (item.SelectLoadingTime != -1);
			// The IPC notification is sent before item.OnSelected runs, and the index goes out as
			// its decimal string, so 3 becomes "3".
			Selected = (() =>
			{
				FSLogger.Debug("MenuItem.Select Title: %s1 elementUID: %s2 bpId: %s3 componentId: %s4 index: %d1",
					item.Title, elementUID, bpId, componentId, index);
				Singleton<IPCManager>.GetInstance().SendOnMenuSelected(elementUID, bpId, componentId, index.ToString());
				item.OnSelected();
			});

			Show = (() =>
			{
				FSLogger.Debug("MenuItem.Show %s1", item.Title);
				item.OnShow();
			});
			Hide = (() =>
			{
				FSLogger.Debug("MenuItem.Hide %s1", item.Title);
				item.OnHide();
			});
		}

	}
}
