/*
 * Builds the JSON preview tile for the screen-fit setting. It has a localized subtitle, one icon
 * path for both focus states and a loading time of 20, and it is serialized with Json.NET.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class PremireScreenfit
    {
        public static string Data()
        {
            var data = new ResourcePreview();
            data.select_loading_time = 20;
            data.subtitle = ResourceSettingHelper.Text("COM_SID_SCREEN_FIT");
            data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Projector_Icon_01.json");
            data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Projector_Icon_01.json");    
            return JsonConvert.SerializeObject(data);
        }
    }
}
