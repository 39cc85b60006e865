using System.Globalization;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Turns a Tizen locale ("en_US", "en_US.UTF-8", "zh_TW") into the .NET form ("en-US").
    /// </summary>
    public static class LanguageUtil
    {
        public static string ConvertTizenLocaleToDotnetLocale(string locale)
        {
            if (string.IsNullOrEmpty(locale))
            {
                return "";
            }
            int dot = locale.IndexOf('.');
            if (dot >= 0)
            {
                locale = locale.Substring(0, dot);
            }
            return locale.Replace('_', '-');
        }

        /// <summary>
        /// The culture of the locale; the invariant culture when .NET does not know it.
        /// </summary>
        public static CultureInfo ConvertTizenLocaleToCultureInfo(string locale)
        {
            try
            {
                return new CultureInfo(ConvertTizenLocaleToDotnetLocale(locale));
            }
            catch (CultureNotFoundException)
            {
                FSLogger.ErrorC("Unknown locale: %s1", s1: locale);
                return CultureInfo.InvariantCulture;
            }
        }
    }
}
