/*
 * Drives two category lists, a main one and a favorites one. Each list has its own CategoryItem
 * list and CategoryItemBridge. SetListView must run first, because LoadCategories refills both
 * lists from TVSUtil, marks the current category, and calls UpdateLayout on both views. A click or
 * a Right key press selects an item in one list, clears the selection in the other list through
 * its bridge, and raises the static CategorySelected event. Focus moves raise CategoryFocused.
 * Both events are static, so their handlers hear every instance.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.FLUX.Component;
using System.Collections.Generic;
using System;
using TextResources = Tizen.TV.App.ChannelList.ChannelListTextResources.TextResources;

namespace Tizen.TV.App.ChannelList.Common
{
	public class CategoryViewModel
	{
		public static event EventHandler<CategoryEventArgs> CategoryFocused;
		public static event EventHandler<CategoryEventArgs> CategorySelected;
		private ListBase categoryListView = null;
		private ListBase favoriteListView = null;
		private List<CategoryItem> categoryItems = new List<CategoryItem>();
		private List<CategoryItem> favoriteItems = new List<CategoryItem>();
		/// <summary>
		/// One bridge per list keeps a separate selected index for the main list and for favorites.
		/// </summary>
		private CategoryItemBridge categoryItemBridge = new CategoryItemBridge();
		private CategoryItemBridge favoriteItemBridge = new CategoryItemBridge();

		/// <summary>
		/// Starts with an All channels entry so the main list has an item before LoadCategories
		/// runs. LoadCategories clears that entry and rebuilds the list.
		/// </summary>
		public CategoryViewModel()
		{
			Category newCategory = new Category()
			{
				id = Category.ID.All,
				subID = 0,
				categoryName = TextResources.Resources.COM_SID_ALL_CHANNELS_ABBRVIATION
			};
			CategoryItem allChannelItem = new CategoryItem(newCategory);
			categoryItems.Add(allChannelItem);
		}

		/// <summary>
		/// LoadCategories fills these same list objects in place and calls UpdateLayout, so
		/// ItemsSource is assigned only here.
		/// </summary>
		public void SetListView(ListBase _categoryView, ListBase _favoriteView)
		{
			Logger.Debug("");
			categoryListView = _categoryView;
			favoriteListView = _favoriteView;

			// Assign bridge
			categoryListView.SetBridge(categoryItemBridge);
			categoryListView.ItemsSource = categoryItems;

			favoriteListView.SetBridge(favoriteItemBridge);
			favoriteListView.ItemsSource = favoriteItems;

			categoryListView.ItemClickEvent += OnCategoryClickEvent;
			favoriteListView.ItemClickEvent += OnFavoriteClickEvent;

			categoryListView.ListEvent += CategoryFocusedEvent;
			// Both lists share one focus handler and one key handler. The key handler tells them
			// apart by comparing source with favoriteListView.
			favoriteListView.ListEvent += CategoryFocusedEvent;

			categoryListView.KeyEvent += OnCategoryKeyEvent;
			favoriteListView.KeyEvent += OnCategoryKeyEvent;
		}

		public void LoadCategories()
		{
			Logger.Performance("[BEGIN] LoadCategories");
			Logger.Debug("------------- start");

			categoryItems.Clear();
			favoriteItems.Clear();
			Logger.Debug("Cleared");

			Category currentCategory = TVSUtil.GetCurrentCategory();
			Logger.Debug($"currentCategory = {currentCategory.id}, {currentCategory.subID}");

			// Parse & Add Category Item
			foreach (var categoryList in TVSUtil.GetCategories())
			{

				// Each group from GetCategories is identified by its first entry. A Favorite group
				// becomes one favorite item per entry, selected when the entry equals the current
				// category by ==. Any other group becomes a single main item whose remaining
				// entries are stored as subcategories.
				Logger.Debug($"cat.id = {categoryList[0].id}");

				// Favorite categories go to the favorite list
				if (categoryList[0].id == Category.ID.Favorite)
				{
					Logger.Debug($"cat={categoryList}");
					Logger.Debug($"cat.Count={categoryList.Count}");
					foreach (Category category in categoryList)
					{
						Logger.Debug($"category.id={category.id}, {category.subID}");
						CategoryItem categoryItem = new CategoryItem(category);

						// Check if the category is selected
						categoryItem.Selected = (category == currentCategory);
						Logger.Debug($"categoryItem.Selected = {categoryItem.Selected}, category={category.id}, {category.subID}");

						favoriteItems.Add(categoryItem);
					}
				}
				else
				{
					CategoryItem categoryItem = new CategoryItem(categoryList[0]);

					// Add subcategory if any
					if (categoryList.Count > 1)
					{

						for (int i = 1; i < categoryList.Count; i++)
						{
							Logger.Debug($"add subcategory: {categoryList[i]}");
							categoryItem.AddSubcategory(categoryList[i]);
						}
					}
					// Only the id is compared. For example, a current category of Genre with any
					// subID marks the Genre entry as selected.
					categoryItem.Selected = currentCategory.id == categoryList[0].id;
					Logger.Debug($"categoryItem.Selected = {categoryItem.Selected}, cat[0].id={categoryList[0].id}");

					categoryItems.Add(categoryItem);
				}
			}

			Logger.Debug("categoryListView.UpdateLayout();");
			// Both views are laid out again so they pick up the lists rebuilt above.
			categoryListView.UpdateLayout();
			Logger.Debug("favoriteListView.UpdateLayout();");
			favoriteListView.UpdateLayout();

			Logger.Debug("favoriteListView.UpdateLayout(); end");

			Logger.Debug("------------- end");
			Logger.Performance("[END] LoadCategories");
		}

		private void CategoryFocusedEvent(object sender, ListBase.ListEventArgs e)
		{
			Logger.Debug($"e.EventType={e.EventType}");
			if (e.EventType == ListBase.ListEventType.FocusChange)
			{
				Logger.Debug($"e.param={e.param}");

				// For a focus change, e.data holds an object array with the tile losing focus at 0
				// and the tile gaining focus at 1; either may be null.
				TextTileBase focusFrom = (TextTileBase)(((object[])e.data)[0]);
				TextTileBase focusTo = (TextTileBase)(((object[])e.data)[1]);

				Logger.Debug($"focusFrom={focusFrom}\t focusTo={focusTo}");	// not equal
				if (focusFrom != null)
				{
					focusFrom.ProgressBarVisibility = false;
				}

				if (focusTo != null)
				{
					// A tile whose BindingContext is not a CategoryItem ends the handling without
					// raising CategoryFocused.
					CategoryItem item = focusTo.BindingContext as CategoryItem;
					if (item == null)
					{
						Logger.Error("Not CategoryItem");
						return;
					}
					Logger.Error($"data={item.category.id}, {item.category.subID}, selected={item.Selected}");

					CategoryFocused?.Invoke(this, new CategoryEventArgs(item.category));
				}
			}
		}

		private void OnCategoryClickEvent(object sender, ListBase.ItemClickEventArgs arg)
		{
			Logger.Debug($"arg.ItemIndex = {arg.ItemIndex}, arg.Type={arg.Type}");

			// Only the Execute and Click types act; any other type is ignored.
			if (arg.Type == "Execute" || arg.Type == "Click")
			{
				Logger.Debug("");
				if (arg.ItemIndex >= 0 && arg.ItemIndex < categoryItems.Count)
				{
					Category itemData = categoryItems[arg.ItemIndex].category;
					Logger.Debug($"selected category={itemData.id}, {itemData.subID}");
					// Genre and ChannelType items are neither selected nor reported with
					// CategorySelected on a click.
					if (itemData.id == Category.ID.Genre || itemData.id == Category.ID.ChannelType)
					{
						// it could be done in category main page
					}
					else
					{
						// Update newly selected item
						Logger.Debug("Set category");
						// Selecting in the main list clears the favorites selection, so the
						// favorites list no longer shows a selected tile.
						categoryItemBridge.UpdateSelectedItem(arg.ItemIndex);
						favoriteItemBridge.UnselectCurrentItem();

						CategorySelected.Invoke(this, new CategoryEventArgs(itemData));
					}
				}
			}
			Logger.Debug("");
		}

		/// <summary>
		/// Mirrors OnCategoryClickEvent for favorites, but applies no Genre or ChannelType
		/// exclusion.
		/// </summary>
		private void OnFavoriteClickEvent(object sender, ListBase.ItemClickEventArgs arg)
		{
			Logger.Debug($"arg.ItemIndex = {arg.ItemIndex}, arg.Type={arg.Type}");

			if (arg.Type == "Execute" || arg.Type == "Click")
			{
				Logger.Debug("");
				if (arg.ItemIndex >= 0 && arg.ItemIndex < favoriteItems.Count)
				{
					Logger.Debug("selected category=" + favoriteItems[arg.ItemIndex].category.categoryName);
					Category itemData = favoriteItems[arg.ItemIndex].category;

					// Update newly selected item
					favoriteItemBridge.UpdateSelectedItem(arg.ItemIndex);

					// Unselected category item
					categoryItemBridge.UnselectCurrentItem();

					CategorySelected.Invoke(this, new CategoryEventArgs(favoriteItems[arg.ItemIndex].category));
				}
			}
			Logger.Debug("");
		}
		private bool OnCategoryKeyEvent(object source, View.KeyEventArgs e)
		{
			Logger.Debug($"event={e}");
			Logger.Debug("event.Key.KeyPressedName=" + e.Key.KeyPressedName);
			Logger.Debug($"source={source}");
			if (e.Key.State == Key.StateType.Down)
			{
				// On key down, Right selects the focused item like a click and returns true to
				// consume the key. Unlike a click, it also selects Genre and ChannelType items,
				// and it raises CategorySelected before the bridges update. Other keys and key-up
				// return false.
				if (e.Key.KeyPressedName == "Right")
				{
					Logger.Debug("Right");
					// Only the item index is used, since each list has a single group.
					int dummy1, itemIndex;
					((ListBase)source).GetFocusedItemIndex(out dummy1, out itemIndex);

					Category category = (ListBase)source == favoriteListView ?
											favoriteItems[itemIndex].category:
											categoryItems[itemIndex].category;
					Logger.Debug($"category={category.id}, {category.subID}");
					CategorySelected.Invoke(this, new CategoryEventArgs(category));

					if ((ListBase)source == favoriteListView)
					{
						Logger.Debug("Favorite");
						favoriteItemBridge.UpdateSelectedItem(itemIndex);
						categoryItemBridge.UnselectCurrentItem();
					}
					else
					{
						Logger.Debug("Category");
						categoryItemBridge.UpdateSelectedItem(itemIndex);
						favoriteItemBridge.UnselectCurrentItem();
					}
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Carries the category that was focused or selected to CategoryFocused and CategorySelected
	/// handlers.
	/// </summary>
	public class CategoryEventArgs : EventArgs
	{
		public CategoryEventArgs(Category _category)
		{
			category = _category;
		}

		public Category category { get; set; }
	}
}
