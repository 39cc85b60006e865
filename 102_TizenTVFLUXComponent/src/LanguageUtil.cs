using System.Globalization;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The culture of a Tizen locale ("en_US", "en_US.UTF-8" -> en-US) for the text boxes'
    /// translated texts; the invariant culture when .NET does not know it.
    /// </summary>
    internal static class LanguageUtil
    {
        internal static CultureInfo ConvertTizenLocaleToCultureInfo(string locale)
        {
            if (string.IsNullOrEmpty(locale))
            {
                return CultureInfo.InvariantCulture;
            }
            int dot = locale.IndexOf('.');
            if (dot >= 0)
            {
                locale = locale.Substring(0, dot);
            }
            try
            {
                return new CultureInfo(locale.Replace('_', '-'));
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }
    }
}
