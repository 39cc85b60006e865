// Stand-in for the Tizen platform's system settings (Tizen.System.SystemSettings): the menu language
// (from LANG, "en_US" if unset) and the font size, kept here; setting one raises its change event
// (a new locale language also the running application's LocaleChanged, as the platform does).
using System;

namespace Tizen.System
{
    public static class SystemSettings
    {
        private static string localeLanguage;
        private static SystemSettingsFontSize fontSize = SystemSettingsFontSize.Normal;

        public static event EventHandler<LocaleLanguageChangedEventArgs> LocaleLanguageChanged;

        public static event EventHandler<FontSizeChangedEventArgs> FontSizeChanged;

        public static string LocaleLanguage
        {
            get
            {
                if (localeLanguage == null)
                {
                    string lang = Environment.GetEnvironmentVariable("LANG");
                    localeLanguage = string.IsNullOrEmpty(lang) || lang == "C" || lang == "POSIX" ? "en_US" : lang.Split('.')[0];
                }
                return localeLanguage;
            }
            set
            {
                localeLanguage = value;
                LocaleLanguageChanged?.Invoke(null, new LocaleLanguageChangedEventArgs(value));
                Tizen.Applications.CoreApplication.SystemLocaleChanged(value);
            }
        }

        public static SystemSettingsFontSize FontSize
        {
            get => fontSize;
            set
            {
                fontSize = value;
                FontSizeChanged?.Invoke(null, new FontSizeChangedEventArgs(value));
            }
        }
    }
}
