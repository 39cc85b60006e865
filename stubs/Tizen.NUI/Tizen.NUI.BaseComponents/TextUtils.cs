// Stand-in for NUI's TextUtils (Tizen.NUI.BaseComponents): the text scale of each system font size.
extern alias TizenSystem;

namespace Tizen.NUI.BaseComponents
{
    public static class TextUtils
    {
        public static float GetFontSizeScale(TizenSystem::Tizen.System.SystemSettingsFontSize systemSettingsFontSize)
        {
            switch (systemSettingsFontSize)
            {
                case TizenSystem::Tizen.System.SystemSettingsFontSize.Small:
                    return 0.8f;
                case TizenSystem::Tizen.System.SystemSettingsFontSize.Large:
                    return 1.5f;
                case TizenSystem::Tizen.System.SystemSettingsFontSize.Huge:
                    return 1.9f;
                case TizenSystem::Tizen.System.SystemSettingsFontSize.Giant:
                    return 2.5f;
                default:
                    return 1.0f;
            }
        }
    }
}
