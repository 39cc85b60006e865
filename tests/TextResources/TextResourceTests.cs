using System.Globalization;
using Xunit;

namespace Tests.P007
{
    public class TextResourceTests
    {
        /// <summary>
        /// Every text part answers a key its callers read with the key itself, through the class's own
        /// ResourceManager (so its table is embedded under the name the class asks for). No part ships
        /// a satellite, so a menu language such as ko-KR falls back to the neutral table.
        /// </summary>
        [Fact]
        public void LookupGivesTheKeyAndFallsBackToNeutralWithoutSatellite()
        {
            var saved = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("ko-KR");
            try
            {
                Assert.Equal("REP.DEVICE.TV", Tizen.TV.Service.Wizard.Text.TextResource.Resources.REP_DEVICE_TV);
                Assert.Equal("SID_UNKNOWN", Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource.Resources.SID_UNKNOWN);
                Assert.Equal("TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN", Tizen.TV.Service.CoBA.Core.Text.Resources.TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN);
                Assert.Equal("TV_SID_POPUP_INDEX_SIX", VirtualRemoteTextResources.Resources.TV_SID_POPUP_INDEX_SIX);
                Assert.Equal("COM_SID_ACCESSIBILITY_CAFEB_MENU", Tizen.Tv.App.CoBA.Text.Home.Resources.COM_SID_ACCESSIBILITY_CAFEB_MENU);
                Assert.Equal("UID_REMOVE", Tizen.TV.App.ChannelList.ChannelManagerTextResources.TextResources.Resources.UID_REMOVE);
                Assert.Equal("TV_SID_HOME_CBOCT_WELCOME_EVERYTHING_ORGANIZED_FOR_YOU", Tizen.Tv.App.CoBA.Text.CSFS.Resources.TV_SID_HOME_CBOCT_WELCOME_EVERYTHING_ORGANIZED_FOR_YOU);
                Assert.Equal("SID_GENRE", Tizen.TV.App.ChannelList.ChannelListTextResources.TextResources.Resources.SID_GENRE);
                Assert.Equal("TV_SID_BUTTON", NotificationAppTextResources.Resources.TV_SID_BUTTON);
                Assert.Equal("COM_SID_SECURITY_OFF", Tizen.Tv.App.CoBA.Text.Setting.Resources.COM_SID_SECURITY_OFF);
                Assert.Equal("TV_SID_UNIVERSAL_RECENT_KR_USE", Tizen.Tv.App.CoBA.Text.LiveTV.Resources.TV_SID_UNIVERSAL_RECENT_KR_USE);
                Assert.Equal("TV_SID_HOME_CBAUG_SIDE_BAR", Tizen.Tv.App.CoBA.Text.Edenview.Resources.TV_SID_HOME_CBAUG_SIDE_BAR);
                Assert.Equal("SID_NOT_AVAILABLE", PanelKeyAppTextResource.Resources.SID_NOT_AVAILABLE);
                Assert.Equal("UID_SOURCE_RVU", Tizen.Tv.App.CoBA.Text.Source.Resources.UID_SOURCE_RVU);
            }
            finally
            {
                CultureInfo.CurrentUICulture = saved;
            }

            // The loaders' path: a key by name with the menu language's culture; an unknown key gives null.
            var rm = Tizen.Tv.App.CoBA.Text.Source.Resources.ResourceManager;
            Assert.Equal("UID_SOURCE_NETWORK", rm.GetString("UID_SOURCE_NETWORK", CultureInfo.GetCultureInfo("de-DE")));
            Assert.Null(rm.GetString("NO_SUCH_SID", CultureInfo.GetCultureInfo("de-DE")));
        }
    }
}
