/*
 * Declares P/Invoke entry points into the ICU common library that canonicalize a locale ID and
 * extract its language, script, country and variant parts. Each call writes into a caller-supplied
 * StringBuilder and reports an ICU status code through err.
 */
using System.Runtime.InteropServices;
using System.Text;

internal static partial class Interop
{
    internal static partial class Icu
    {
        /// <summary>
        /// The marshaller passes a native buffer sized from the StringBuilder, so nameCapacity must
        /// not exceed the builder's capacity; the return value is the length ICU needs.
        /// </summary>
        [DllImport(Libraries.Icuuc, CallingConvention = CallingConvention.Cdecl, EntryPoint = "uloc_canonicalize")]
        public static extern int Canonicalize(string localeID,
            [Out] StringBuilder name, int nameCapacity, out int err);

        [DllImport(Libraries.Icuuc, CallingConvention = CallingConvention.Cdecl, EntryPoint = "uloc_getLanguage")]
        public static extern int GetLanguage(string localeID,
            [Out] StringBuilder language, int languageCapacity, out int err);

        [DllImport(Libraries.Icuuc, CallingConvention = CallingConvention.Cdecl, EntryPoint = "uloc_getScript")]
        public static extern int GetScript(string localeID,
            [Out] StringBuilder script, int scriptCapacity, out int err);

        /// <summary>
        /// Same buffer and capacity rule as Canonicalize.
        /// </summary>
        [DllImport(Libraries.Icuuc, CallingConvention = CallingConvention.Cdecl, EntryPoint = "uloc_getCountry")]
        public static extern int GetCountry(string localeID,
            [Out] StringBuilder country, int countryCapacity, out int err);

        [DllImport(Libraries.Icuuc, CallingConvention = CallingConvention.Cdecl, EntryPoint = "uloc_getVariant")]
        public static extern int GetVariant(string localeID,
            [Out] StringBuilder variant, int variantCapacity, out int err);
    }
}
