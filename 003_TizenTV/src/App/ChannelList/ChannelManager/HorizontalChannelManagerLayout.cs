/*
 * Adapts the portrait channel manager layout from MainPortraitCHManager to IChannelManagerLayout,
 * which ChannelManagerApp selects when Config reports portrait. The constructor builds the base
 * layout on the given layer and picks out its root, the category, favorite and channel lists, and
 * six buttons. SetVisibility shows or hides the whole layout through the root.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.Prism.CH_Manager;

namespace Tizen.TV.App.ChannelList.ChannelManager
{
    public class HorizontalChannelManagerLayout : MainPortraitCHManager, IChannelManagerLayout
    {
        public RootLayout RootLayout { get; }
        public ListBase CategoryList { get; }
        public ListBase FavoriteList { get; }
        public ListBase ChannelList { get; }

        public List<ButtonBasicText> ButtonList { get; }

        public HorizontalChannelManagerLayout(Layer layer) : base(layer, LayoutTypes.Frame, true)
        {
            // Each 'as' cast yields null if the base member is not of the expected type, so a
            // mismatch surfaces later as a null property rather than here.
            RootLayout = mMainPortraitCHManager as RootLayout;
            CategoryList = _componentP_ListV_01_6E745AF7 as ListBase;
            FavoriteList = _componentP_ListV_01_FA6015E8 as ListBase;
            ChannelList = Layout_12._componentP_ListV_01_6FD0AC9B as ListBase;

            // Six buttons, added in this order, which is the order ButtonManager receives them in.
            ButtonList = new List<ButtonBasicText>();
            ButtonList.Add(_componentC_ButtonBasicText_01_3A9BE330 as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_2B8DE9CF as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_CDFDCDCB as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_6B7E4E81 as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_416FF53A as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_F0965D8E as ButtonBasicText);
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
    }
}
