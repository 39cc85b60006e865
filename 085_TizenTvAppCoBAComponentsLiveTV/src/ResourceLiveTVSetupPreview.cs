/*
 * Builds the setup prompt JSON of type OnNowSetupView and fills its title, subtitle and button
 * text with localized strings from ResourceLiveTV.Text. It takes no input.
 */
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class ExtSetupPreview
    {
        public string btn_text = null;
    }

    public static class ResourceSetupPreview
    {
        public static string GenerateSetupPreview()
        {
            var json = new UIJson<ExtSetupPreview>("OnNowSetupView");
            json.title = ResourceLiveTV.Text(ResourceLiveTV.TextType.TV_SID_HOME_CBAUG_SETUP_LIVE_TV);
            json.subtitle = ResourceLiveTV.Text(ResourceLiveTV.TextType.TV_SID_HOME_CBAUG_SETUP_BREADCAST_LIVE_CH_HOME_SCREEN);
            json.extension.btn_text = ResourceLiveTV.Text(ResourceLiveTV.TextType.COM_STR_SETUP);
            return json.ToJson();
        }
    }
}
