/*
 * Abstracts a channel list screen: its root layout, three lists and three buttons, plus calls that
 * show or hide it or its favorites, or show an empty view.
 */
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.App.ChannelList.ChannelList
{
    public interface IChannelListLayout
    {
        RootLayout RootLayout { get; }
        ListBase CategoryList { get; }
        ListBase FavoriteList { get; }
        ListBase ChannelList { get; }
        ButtonBasicText EditButton { get; }
        ButtonDropDown AntennaButton { get; }
        ButtonBasicIcon SortButton { get; }

        void SetFavoritesVisibility(bool visible);
        void SetVisibility(bool visible);
        void SetNoChannelsView();
    }
}
