/*
 * Builds the row of column headers above the app list and turns a header press into a list sort.
 * Each TitleItem carries an ascending and a descending comparer, and when it gains focus it
 * reports itself to its parent TitleAreaView as the focused header. Pressing Return makes that
 * header the selected one, flips its direction, marks it with an arrow and passes the matching
 * comparer to the parent PanelView's ListArea. Focus that enters the view is passed on to the
 * remembered header, or to an open popup in the info area.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;

namespace AppInfoViewer
{
	internal class TitleItem : TextLabel
	{
		public string Title { get; set; }
		public System.Collections.Generic.IComparer<DotNetApp> ComparerAscending { get; set; }
		public System.Collections.Generic.IComparer<DotNetApp> ComparerDescending { get; set; }
		/// <summary>
		/// Starts true, so the first Return on a header flips it to false and sorts descending.
		/// </summary>
		public bool IsSortedAscending { get; set; }

		public TitleItem(string title, System.Collections.Generic.IComparer<DotNetApp> comparerAscending, System.Collections.Generic.IComparer<DotNetApp> comparerDescending)
		{
			this.Title = title;
			this.ComparerAscending = comparerAscending;
			this.ComparerDescending = comparerDescending;
			this.Text = title;
			this.VerticalAlignment = VerticalAlignment.Bottom;
			// SetFontStyle runs later and resets PointSize to 25, so this value does not last.
			this.PointSize = 40;
			this.SizeHeight = 40;
			this.UnderlineEnabled = true;
			this.Focusable = true;
			this.IsSortedAscending = true;
			this.SetFontStyle(FontStyle.R_BLACKTEXT_TITLEITEM);

			FocusGained += ItemFocusGained;
			FocusLost += ItemFocusLost;
		}

		/// <summary>
		/// Acts only while the item's parent is a TitleAreaView; otherwise neither the background
		/// nor the parent's focused item changes.
		/// </summary>
		private void ItemFocusGained(object sender, EventArgs e)
		{
			TitleItem sItem = sender as TitleItem;
			TitleAreaView sParent = GetParent() as TitleAreaView;
			if (sItem == null || sParent == null)
			{
				return;
			}

			sItem.BackgroundColor = Color.White;
			sParent.SetCurrentFocusedItem(sItem);
		}

		private void ItemFocusLost(object sender, EventArgs e)
		{
			TitleItem sItem = sender as TitleItem;
			if (sItem == null)
			{
				return;
			}

			sItem.BackgroundColor = Color.Transparent;
		}
	}

	internal class TitleAreaView : View
	{
		/// <summary>
		/// Must match the lengths of itemTitle and xOffset, since all three are indexed by the same
		/// position.
		/// </summary>
		static readonly int NUM_TITLE_ITEM = 11;
		static readonly string[] itemTitle = { "Package ID", "Title", "RunTitle", "Version", "InfoLink", "C# FWK", "State", "Area", "Type", "AOT", "Description" };
		/// <summary>
		/// Column pitch in pixels: each header is drawn 10 narrower than its entry, and the next
		/// header starts after the full entry.
		/// </summary>
		static readonly int[] xOffset = { 310, 170, 170, 150, 220, 120, 110, 80, 120, 110, 200 };
		/// <summary>
		/// Selected is the header the list is sorted by, focused is the header that last gained
		/// focus, and previous is the header that was selected before the latest sort, whose arrow
		/// gets cleared.
		/// </summary>
		TitleItem currentSelectedItem;
		TitleItem previousSelectedItem;
		TitleItem currentFocusedItem;

		/// <summary>
		/// Returns the header the list is sorted by, which can differ from the focused header.
		/// </summary>
		public TitleItem CurrentSelectedItem
		{
			get { return this.currentSelectedItem; }
		}

		public TitleAreaView()
		{
			this.Name = "TitleArea View";
			this.BackgroundColor = Color.Transparent;
			this.Position2D = new Position2D(0, 0);
			this.Size2D = new Size2D(ComData.TITLEAREA_W, ComData.TITLEAREA_H);
			Focusable = true;

			FocusGained += ViewFocusGained;
			KeyEvent += ViewKeyEvent;

			CreateTitleItem();
		}

		private void CreateTitleItem()
		{
			TitleItem[] item = new TitleItem[NUM_TITLE_ITEM];
			item[0] = new TitleItem(itemTitle[0], new AppComparerAppIDAscending(), new AppComparerAppIDDescending());
			item[1] = new TitleItem(itemTitle[1], new AppComparerTitleAscending(), new AppComparerTitleDescending());
			item[2] = new TitleItem(itemTitle[2], new AppComparerRunTitleAscending(), new AppComparerRunTitleDescending());
			item[3] = new TitleItem(itemTitle[3], new AppComparerAppVersionAscending(), new AppComparerAppVersionDescending());
			item[4] = new TitleItem(itemTitle[4], new AppComparerInfoLinkVersionAscending(), new AppComparerInfoLinkVersionDescending());
			item[5] = new TitleItem(itemTitle[5], new AppComparerApiVersionAscending(), new AppComparerApiVersionDescending());
			item[6] = new TitleItem(itemTitle[6], new AppComparerInstallStateAscending(), new AppComparerInstallStateDescending());
			item[7] = new TitleItem(itemTitle[7], new AppComparerInstallAreaAscending(), new AppComparerInstallAreaDescending());
			item[8] = new TitleItem(itemTitle[8], new AppComparerAppTypeAscending(), new AppComparerAppTypeDescending());
			item[9] = new TitleItem(itemTitle[9], new AppComparerAOTTypeAscending(), new AppComparerAOTTypeDescending());
			item[10] = new TitleItem(itemTitle[10], new AppComparerInfoAscending(), new AppComparerInfoDescending());

			// Headers start at x 20 and move right by each pitch: Package ID sits at 20 with width
			// 300, Title at 330 with width 160, and RunTitle at 500.
			int itemPosX = 20;
			int itemPosY = 5;

			for (int idx = 0; idx < NUM_TITLE_ITEM; idx++)
			{
				item[idx].SizeWidth = xOffset[idx] - 10;
				item[idx].Position2D = new Position2D(itemPosX, itemPosY);
				Add(item[idx]);

				// The end headers point left or right to themselves, so focus stops at the edges
				// of the row instead of leaving it.
				if (idx == 0)
				{
					item[idx].LeftFocusableView = item[idx];
					item[idx].RightFocusableView = item[idx + 1];
				}
				else if (idx == NUM_TITLE_ITEM - 1)
				{
					item[idx].LeftFocusableView = item[idx - 1];
					item[idx].RightFocusableView = item[idx];
				}
				else
				{
					item[idx].LeftFocusableView = item[idx - 1];
					item[idx].RightFocusableView = item[idx + 1];
				}

				itemPosX += xOffset[idx];
			}

			// Package ID starts as both selected and focused, coloured blue but with no arrow.
			currentSelectedItem = item[0];
			previousSelectedItem = item[0];
			currentFocusedItem = item[0];
			item[0].Text = item[0].Title;
			item[0].TextColor = new Color(0.04f, 0.27f, 0.48f, 0.9f);
		}

		/// <summary>
		/// Does nothing unless the parent is a PanelView. If the focused header is already the
		/// selected one, previous and current are the same item, so its text is reset and then
		/// given the new arrow. Example: the first Return on Title flips IsSortedAscending from
		/// true to false, shows "Title ↓" and sorts with the descending comparer; a second Return
		/// shows "Title ↑".
		/// </summary>
		private void SortAppList()
		{
			PanelView parent = GetParent() as PanelView;
			if (parent == null)
			{
				return;
			}

			previousSelectedItem = currentSelectedItem;
			currentSelectedItem = currentFocusedItem;
			previousSelectedItem.Text = previousSelectedItem.Title;
			previousSelectedItem.TextColor = new Color(0, 0, 0, 0.9f);
			currentSelectedItem.TextColor = new Color(0.04f, 0.27f, 0.48f, 0.9f);
			currentSelectedItem.IsSortedAscending = !currentSelectedItem.IsSortedAscending;

			if (true == currentSelectedItem.IsSortedAscending)
			{
				currentSelectedItem.Text = currentSelectedItem.Title + " ↑";
				parent.ListArea.SortList(currentSelectedItem.ComparerAscending);
			}
			else
			{
				currentSelectedItem.Text = currentSelectedItem.Title + " ↓";
				parent.ListArea.SortList(currentSelectedItem.ComparerDescending);
			}
		}

		/// <summary>
		/// Focus entering the area lands on the last focused header; if the info area's popup flag
		/// is set, focus moves on to the popup control instead.
		/// </summary>
		private void ViewFocusGained(object sender, EventArgs e)
		{
			Tizen.Log.Info("AppInfoViewer", "TitleArea FocusGained");
			FocusManager.Instance.SetCurrentFocusView(currentFocusedItem);
			PanelView infoView = (PanelView)this.GetParent();
			if (infoView != null && infoView.InfoArea != null && infoView.InfoArea.bPopup == true)
			{
				Tizen.Log.Info("AppInfoViewer", "set popup focus");
				FocusManager.Instance.SetCurrentFocusView(infoView.InfoArea.popupCtr);
			}
		}

		/// <summary>
		/// Only key-down events act. Down moves focus and consumes the event; Return sorts but
		/// returns false, leaving the event unconsumed.
		/// </summary>
		private bool ViewKeyEvent(object source, View.KeyEventArgs e)
		{
			Tizen.Log.Info("AppInfoViewer", e.Key.State.ToString() + " " + e.Key.KeyPressedName);
			if (e.Key.State == Key.StateType.Down)
			{
				switch (e.Key.KeyPressedName)
				{
					case "Down":
						Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(DownFocusableView);
						return true;
					case "Return":
						SortAppList();
						break;
				}
			}

			return false;
		}

		/// <summary>
		/// TitleItem calls this when it gains focus, and SortAppList reads the value to decide
		/// which header to sort by.
		/// </summary>
		public void SetCurrentFocusedItem(TitleItem item)
		{
			currentFocusedItem = item;
		}
	}
}
