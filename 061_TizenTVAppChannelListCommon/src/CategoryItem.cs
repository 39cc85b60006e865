/*
 * Wraps a Category for display in a category list. The constructor maps the category id to a
 * display text and an icon path relative to the resource folder. ResourceUrl1 resolves that path
 * through CLResourceUtility each time it is read. The Selected flag is set by the view model when
 * loading and is toggled by the list bridge when the selection changes.
 */
using System.Collections.Generic;
using TextResources = Tizen.TV.App.ChannelList.ChannelListTextResources.TextResources;
namespace Tizen.TV.App.ChannelList.Common
{
	public class CategoryItem
	{
		public Category category { get; }
		public bool hasSubcategories { get; }
		private string text1;
		private string resourceUrl1;
		internal bool Selected { get; set; } = false;
		private readonly List<Category> subCategories = new List<Category>();

		public CategoryItem(Category cat)
		{
			category = cat;
			Logger.Debug("start");
			// Ids without a case leave text1 and resourceUrl1 null, and ResourceUrl1 then passes
			// null to GetResourcePath.
			switch (category.id)
			{
				case Category.ID.All:
					text1 = TextResources.Resources.COM_SID_ALL_CHANNELS_ABBRVIATION;
					resourceUrl1 = "filter/i_chl_icon_filter_allchannels.svg";
					break;
				case Category.ID.TVPlus:
					text1 = TextResources.Resources.TV_SID_QUAVILOR_TV_PLUS;
					resourceUrl1 = "filter/i_chl_icon_filter_tvplus.svg"; 
					break;
				case Category.ID.ChannelType:
					text1 = TextResources.Resources.SID_CHANNEL_TYPE;
					resourceUrl1 = "filter/i_chl_icon_filter_channeltype.svg";
					break;
				case Category.ID.Genre:
					text1 = TextResources.Resources.SID_GENRE;
					resourceUrl1 = "filter/i_chl_icon_filter_genre.svg"; 
					break;
				// HotelGenre reuses the Genre text and icon, so the two look identical in the
				// list.
				case Category.ID.HotelGenre:
					text1 = TextResources.Resources.SID_GENRE;
					resourceUrl1 = "filter/i_chl_icon_filter_genre.svg"; 
					break;
				case Category.ID.HotelLanguage:
					text1 = TextResources.Resources.SID_LANGUAGE;
					resourceUrl1 = "filter/i_chl_icon_filter_language.svg"; 
					break;
				// A favorite shows its own categoryName rather than a fixed resource string, so
				// each favorite list appears under its given name.
				case Category.ID.Favorite:
					text1 = category.categoryName;
					resourceUrl1 = "filter/i_chl_icon_filter_favorites.svg";
					break;
			}
			Logger.Debug("text1=" + text1);
			Logger.Debug("resourceUrl1=" + resourceUrl1);
			Logger.Debug("end");
		}

		public string Text1 => text1;
		public string Text2 => "text2";
		/// <summary>
		/// The path is resolved on every read and is not cached.
		/// </summary>
		public string ResourceUrl1 => CLResourceUtility.GetResourcePath(resourceUrl1);
		

		/// <summary>
		/// Receives the entries after the first one in a category group from GetCategories (see
		/// LoadCategories).
		/// </summary>
		public void AddSubcategory(Category cat)
		{
			subCategories.Add(cat);
		}
	}
}
