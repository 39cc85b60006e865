using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// The ResourceSettingSoundOutputLayer class is to check resource for SoundOutputLayer.
    /// </summary>
    public sealed class ResourceSettingSoundOutputLayer
    {
        /// <summary>
        /// The Data function is to return json data for SoundOutputLayer
        /// </summary>
        /// <returns>A json string</returns>
        public static string Data()
        {
            // Unlike the tile previews, this builds a ResourceCommon of type "Layer" with a
            // separator after the item. It takes no input, so the output depends only on the
            // current localized title.
            ResourceCommon data = new ResourceCommon();
            data.type = "Layer";
            data.item_separator = true;
            data.title = ResourceSettingHelper.Text("COM_BDP_SID_SOUND_MODE_TEXT");
            return JsonConvert.SerializeObject(data);
        }
    }
}
