/*
 * Holds a fixed set of string constants, each value spelled exactly as its identifier, kept in one
 * static class so all callers share one spelling.
 */
namespace Tizen.TV.Service.ViewPlugin.Common
{
    /// <summary>
    /// it has function name's list.
    /// </summary>
    public static class FunctionName
    {
        /// <summary>
        /// Being const, these values are copied into each consuming assembly at compile time, so
        /// changing one needs every caller rebuilt to see it.
        /// </summary>
        public const string DBChanged = "DBChanged";
        public const string RequestMove = "RequestMove";
        public const string RequestMenu = "RequestMenu";
        public const string RequestLoadPage = "RequestLoadPage";
        public const string IsServiceReady = "IsServiceReady";
        public const string InvokeService = "InvokeService";
        public const string UpdateAll = "UpdateAll";
        public const string ShowToastPopup = "ShowToastPopup";
        public const string ShowMessageBox = "ShowMessageBox";
        public const string Pause = "Pause";
        public const string SetFocus = "SetFocus";
        public const string OnSelectedDone = "OnSelectedDone";
    }
}
