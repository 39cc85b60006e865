/*
 * Maps three projector-related labels to localized text. Any other value is logged and returns an
 * empty string.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceProjector
    {
        public enum TextType 
        {
            ProjectorSettings,
            ScreenAdjustment,
            Focus
        }
        
        /// <summary>
        /// A missing translation for a handled value throws from ResourceSettingHelper.Text rather
        /// than returning an empty string.
        /// </summary>
        public static string Text(TextType type)
        {
            switch(type)
            {
                case TextType.ProjectorSettings:
                    return ResourceSettingHelper.Text("PJT_SID_CAAPR_PJT_SETTINGS");
                case TextType.ScreenAdjustment:
                    return ResourceSettingHelper.Text("COM_SID_SCREEN_ADJUSTMENT");
                case TextType.Focus:
                    return ResourceSettingHelper.Text("PJT_SID_CAMAR_FOCUS");
            }
            FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
            return "";
        }
    }
}
