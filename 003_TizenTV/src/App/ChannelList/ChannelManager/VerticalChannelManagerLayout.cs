/*
 * Adapts the landscape channel manager layout from MainCHManager to IChannelManagerLayout, which
 * ChannelManagerApp selects when Config does not report portrait. The constructor builds the base
 * layout on the given layer and exposes its root, its category, favorite and channel lists, and
 * seven buttons. SetVisibility shows or hides everything through the root.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.Prism.CH_Manager;

namespace Tizen.TV.App.ChannelList.ChannelManager
{
    public class VerticalChannelManagerLayout : MainCHManager, IChannelManagerLayout
    {
        public RootLayout RootLayout { get; }
        public ListBase CategoryList { get; }
        public ListBase FavoriteList { get; }
        public ListBase ChannelList { get; }

        public List<ButtonBasicText> ButtonList { get; }

        public VerticalChannelManagerLayout(Layer layer) : base(layer, LayoutTypes.Frame, true)
        {
            // A failed 'as' cast leaves the property null instead of throwing, so a mismatched
            // base member shows up only when the property is used.
            RootLayout = mMainCHManager as RootLayout;
            CategoryList = _componentP_ListV_01_E140D21B as ListBase;
            FavoriteList = _componentP_ListV_01_EE220D77 as ListBase;
            ChannelList = ListV_1 as ListBase;

            // Seven buttons here against six in the portrait layout. ButtonManager receives them
            // in this order.
            ButtonList = new List<ButtonBasicText>();
            ButtonList.Add(_componentC_ButtonBasicText_01_CD4863F8 as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_CF5254BA as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_73278741 as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_77D40B75 as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_510834BD as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_6AA87111 as ButtonBasicText);
            ButtonList.Add(_componentC_ButtonBasicText_01_6A1083DC as ButtonBasicText);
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
