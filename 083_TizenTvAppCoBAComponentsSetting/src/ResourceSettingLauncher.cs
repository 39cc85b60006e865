/*
 * Builds the JSON for the settings launcher tile and exposes the raw string id of its label. The
 * tile uses the "SystemTileView" type with a localized title and one icon for both focus states.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceSettingLauncher
    {
        public static string VoiceName()
        {
            // Returns the unlocalized id, the same one Data passes to Text for the title.
            return "COM_TV_SID_SETTINGS";
        }
        
        public static string Data(int highContrast) 
        {
            // On Tizen lite the icon is a webp file, and otherwise it is an svg, for example
            // "home_i_icon_system_settings.svg".
            var tileIconId = "home_i_icon_system_settings."+ (FSSystemProperty.IsTizenLite ? "webp" : "svg");
            
            var settingView = "SystemTileView";
            
            var data = new ResourceCommon();

            data.type = settingView;
                        
            data.title = ResourceSettingHelper.Text("COM_TV_SID_SETTINGS");
            data.focused_icon = ResourceSettingHelper.GetResourcePath(tileIconId);            
            data.unfocused_icon = ResourceSettingHelper.GetResourcePath(tileIconId);            
            return JsonConvert.SerializeObject(data);                
        }
    }
        
}
