/*
 * Common surface of the two channel manager layouts, letting ChannelManagerApp bind lists, buttons
 * and visibility without knowing which orientation is active.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.App.ChannelList.ChannelManager
{
    public interface IChannelManagerLayout
    {
        RootLayout RootLayout { get; }
        ListBase CategoryList { get; }
        ListBase FavoriteList { get; }
        ListBase ChannelList { get; }
        List<ButtonBasicText> ButtonList { get; }
        void SetVisibility(bool visible);
    }
}
