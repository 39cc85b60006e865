/*
 * Declares P/Invoke bindings into the native home data control library named by Library.TermssAPI.
 * Each method maps to the exported function of the same name.
 */
using System.Runtime.InteropServices;


namespace Tizen.TV.HomeDataControl.API
{
    public class HomeDataControlCTypeAPI
    {
        [DllImport(Tizen.TV.HomeDataControl.API.Library.Library.TermssAPI, EntryPoint = "CSharpGetInstance")]
        internal static extern void CSharpGetInstance();

        [DllImport(Tizen.TV.HomeDataControl.API.Library.Library.TermssAPI, EntryPoint = "CSharpDestroy")]
        internal static extern void CSharpDestroy();

        /// <summary>
        /// isagreed is passed by reference so the native function can write the agreement value
        /// back.
        /// </summary>
        [DllImport(Tizen.TV.HomeDataControl.API.Library.Library.TermssAPI, EntryPoint = "CSharpGetDisclaimerItemAgreement")]
        internal static extern int CSharpGetDisclaimerItemAgreement(string ItemId, ref int isagreed);

        [DllImport(Tizen.TV.HomeDataControl.API.Library.Library.TermssAPI, EntryPoint = "CSharpSetDisclaimerItemAgreement")]
        internal static extern int CSharpSetDisclaimerItemAgreement(string ItemId, int isagreed, string modeName);

        /// <summary>
        /// With default marshalling, the bool comes back as a 4-byte native value where nonzero
        /// means true.
        /// </summary>
        [DllImport(Tizen.TV.HomeDataControl.API.Library.Library.TermssAPI, EntryPoint = "CSharpIsServiceAvailable")]
        internal static extern bool CSharpIsServiceAvailable();
    }
}
