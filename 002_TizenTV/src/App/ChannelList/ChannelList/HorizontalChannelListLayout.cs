/*
 * Adapts the MainCHList landscape channel list screen to IChannelListLayout so that ChannelListApp
 * can bind to it. The constructor maps inherited members to named properties: the root layout, the
 * category, favorite and channel lists, and the edit, antenna and sort buttons. The remaining
 * methods show or hide the root or the favorites list, and swap the channel list for a no-channels
 * view.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.Prism.CH_List;
using ListBase = Tizen.TV.FLUX.Component.ListBase;

namespace Tizen.TV.App.ChannelList.ChannelList
{
    public class HorizontalChannelListLayout : MainCHList, IChannelListLayout
    {
        public RootLayout RootLayout { get; }

        public ListBase CategoryList { get; }
        public ListBase FavoriteList { get; }
        public ListBase ChannelList { get; }
        public ButtonBasicText EditButton { get; }
        public ButtonDropDown AntennaButton { get; }
        public ButtonBasicIcon SortButton { get; }

        public HorizontalChannelListLayout(Layer layer) : base(layer, LayoutTypes.Frame, false)
        {
            // The inherited members are read after the base constructor has run, so these
            // properties keep whatever objects the base constructor left in them.
            RootLayout = mMainCHList;

            CategoryList = _componentP_ListV_01_1872EEAB;
            FavoriteList = _componentP_ListV_01_084DAFDE;
            ChannelList = ListV_1;
            EditButton = _componentC_ButtonBasicText_01_8BE3F6B0;
            AntennaButton = _componentC_ButtonDropdown_01_400B9194;
            SortButton = _componentC_ButtonBasicIcon_01_4985D61E;
            Logger.Debug($"RootLayout={RootLayout}");
            Logger.Debug($"CategoryList={CategoryList}");
            Logger.Debug($"FavoriteList={FavoriteList}");
            Logger.Debug($"ChannelList={ChannelList}");
            Logger.Debug($"EditButton={EditButton}");
            Logger.Debug($"AntennaButton={AntennaButton}");
            Logger.Debug($"SortButton={SortButton}");
        }


        /// <summary>
        /// Shows or hides only the favorites list; the rest of the layout stays as it is.
        /// </summary>
        public void SetFavoritesVisibility(bool visible)
        {
            Logger.Debug($"visible={visible}");
            if (!visible)
            {
                FavoriteList.Hide();
            }
            else
            {
                FavoriteList.Show();
            }
        }

        /// <summary>
        /// ChannelListApp calls this to hide the outgoing layout and show the incoming one whenever
        /// orientation switches layouts.
        /// </summary>
        public void SetVisibility(bool visible)
        {
            Logger.Debug($"visible={visible}");
            if (!visible)
            {
                RootLayout.Hide();
            }
            else
            {
                RootLayout.Show();
            }
        }

        /// <summary>
        /// The ChannelList property still refers to the removed list, and each call adds another
        /// new no-channel view to the root.
        /// </summary>
        public void SetNoChannelsView()
        {
            Logger.Debug($"-- start");
            RootLayout.Children.Remove((View)ChannelList);
            RootLayout.Children.Add(new no_channel_L_FlexV_7714C5F6());
            Logger.Debug($"-- end");
        }

    }
}
