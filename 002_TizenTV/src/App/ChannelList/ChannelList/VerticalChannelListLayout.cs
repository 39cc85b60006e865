/*
 * Adapts a portrait channel list layout from its base class to IChannelListLayout. The constructor
 * copies the base class's components into get-only properties once. The methods then show, hide or
 * replace parts of the root layout through those properties.
 */
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.ChannelList.Common;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.App.ChannelList.ChannelList
{
    public class VerticalChannelListLayout : Tizen.TV.Prism.CH_List.MainCHListPortrait, IChannelListLayout
    {
        public RootLayout RootLayout { get; }
        public ListBase CategoryList { get; }
        public ListBase FavoriteList { get; }
        public ListBase ChannelList { get; }
        public ButtonBasicText EditButton { get; }
        public ButtonDropDown AntennaButton { get; }
        public ButtonBasicIcon SortButton { get; }

        /// <summary>
        /// The properties are fixed here and never reassigned, so they always refer to the base
        /// class's components captured at construction.
        /// </summary>
        public VerticalChannelListLayout(Layer layer) : base(layer, default(LayoutTypes), false)
        {
            RootLayout = mMainCHListPortrait;
            CategoryList = this._componentP_ListV_01_E13EF389;
            FavoriteList = this._componentP_ListV_01_FD61CBD6;
            ChannelList = this.ListV_2;
            EditButton = this._componentC_ButtonBasicText_01_76A206D2;
            AntennaButton = this._componentC_ButtonDropdown_01_7383BEB0;
            SortButton = this._componentC_ButtonBasicIcon_01_FEC00CF1;

            Logger.Debug($"RootLayout={RootLayout}");
            Logger.Debug($"CategoryList={CategoryList}");
            Logger.Debug($"FavoriteList={FavoriteList}");
            Logger.Debug($"ChannelList={ChannelList}");
            Logger.Debug($"EditButton={EditButton}");
            Logger.Debug($"AntennaButton={AntennaButton}");
            Logger.Debug($"SortButton={SortButton}");
        }

        /// <summary>
        /// Shows or hides only the favorites list; the other components keep their visibility.
        /// </summary>
        public void SetFavoritesVisibility(bool visible)
        {
            Logger.Debug($"visible={visible}");
            if (visible == false)
            {
                FavoriteList.Hide();
            }
            else
            {
                FavoriteList.Show();
            }
        }

        public void SetVisibility(bool visible)
        {
            Logger.Debug($"visible={visible}");

            if (visible == false)
            {
                RootLayout.Hide();
            }
            else
            {
                RootLayout.Show();
            }
        }

        /// <summary>
        /// Swaps the channel list for a new no-channel view appended to the root's children. The
        /// ChannelList property still refers to the removed list, and each call adds another new
        /// view.
        /// </summary>
        public void SetNoChannelsView()
        {
            RootLayout.Children.Remove(ChannelList);
            RootLayout.Children.Add(new Tizen.TV.Prism.CH_List.no_channel_L_FlexV_681B901D());
        }
    }
}
