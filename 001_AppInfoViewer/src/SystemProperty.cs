using Tizen.TV.System.Information;

namespace AppInfoViewer
{
    /// <summary>
    /// Layout direction of the UI.
    /// </summary>
    public enum UIDirection
    {
        LTR,
        RTL
    }

    /// <summary>
    /// System-wide UI properties the viewer reads: the layout direction follows the locale
    /// language (Arabic, Persian, Hebrew and Urdu read right to left).
    /// </summary>
    public class SystemProperty
    {
        private static readonly string[] RTL_LANGUAGES = { "ar", "fa", "he", "iw", "ur" };

        public static SystemProperty Instance { get; } = new SystemProperty();

        public UIDirection UIDirection
        {
            get
            {
                SystemSettings.GetValueString(SystemSettingsKey.LocaleLanguage, out string language);
                string code = (language ?? "").Split('_', '.', '-')[0];
                return System.Array.IndexOf(RTL_LANGUAGES, code) >= 0 ? UIDirection.RTL : UIDirection.LTR;
            }
        }
    }
}
