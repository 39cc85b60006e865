/*
 * Adapts a list of objects to the ListBridge item protocol so that each DotNetApp entry is shown
 * as a DotNetAppView row. The list calls GetItemView to build a new row and UpdateItem to refill
 * an existing row with the data at another index. It calls UnloadItem or UnloadItemByViewType to
 * dispose of rows it drops. An entry that is not a DotNetApp is logged and yields a null view or
 * no update.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Tizen.TV.NUI;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace AppInfoViewer
{
	public class DotnetAppListBridge : ListBridge
	{
		public DotnetAppListBridge(List<object> objects) : base(objects)
		{
		}

		public override void FocusChange(int index, View view, bool flagFocused)
		{
			// Focusing a row also makes it the FocusManager's current view, so key navigation
			// continues from that row.
			if (flagFocused == true)
			{
				view.State = View.States.Focused;
				FocusManager.Instance.SetCurrentFocusView(view);
			}
			else
			{
				view.State = View.States.Normal;
			}
		}

		public override int GetItemHeight(int index)
		{
			// Every row has the same fixed height, whatever the index.
			return ComData.LISTITEM_H;
		}

		public override View GetItemView(int index)
		{
			DotNetApp dotNetApp = GetData(index) as DotNetApp;
			if (dotNetApp == null)
			{
				Tizen.Log.Info("AppInfoViewer", "GetItemView - failed to get data");
				return null;
			}

			DotNetAppView dotNetAppView = new DotNetAppView(dotNetApp);
			return dotNetAppView;
		}

		public DotNetApp GetApp(int index)
		{
			DotNetApp dotNetApp = GetData(index) as DotNetApp;
			if (dotNetApp == null)
			{
				Tizen.Log.Info("AppInfoViewer", "GetItemView - failed to get data");
				return null;
			}

			return dotNetApp;
		}

		public override void UnloadItem(int index, View view)
		{
			Tizen.Log.Info("AppInfoViewer", "UnloadItem  " + index);
			view?.Dispose();
			view = null;
		}

		public override void UnloadItemByViewType(int viewType, View view)
		{
			view?.Dispose();
			view = null;
		}

		public override void UpdateItem(int index, View view)
		{
			Tizen.Log.Info("AppInfoViewer", "UpdateItem " + index);
			DotNetAppView dotNetAppView = view as DotNetAppView;
			if (dotNetAppView == null)
			{
				Tizen.Log.Info("AppInfoViewer", "UpdateItem - failed to get item view");
				return;
			}

			DotNetApp dotNetApp = GetData(index) as DotNetApp;
			if (dotNetApp == null)
			{
				Tizen.Log.Info("AppInfoViewer", "UpdateItem - failed to get item data");
				return;
			}

			// The existing view is refilled rather than replaced; if either the view or the data
			// has an unexpected type, the row is left as it was.
			dotNetAppView.UpdateInfo(dotNetApp);
		}
	}
}
