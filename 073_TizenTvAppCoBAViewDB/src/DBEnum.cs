/*
 * Holds the entity change states and the fixed function-name strings used when a function is
 * called by name.
 */
namespace Tizen.Tv.App.CoBA.ViewDB {
    /// <summary>
    /// None is the default value, the one an unset EntityStatus field holds.
    /// </summary>
    public enum EntityStatus { None, New, Remove, Update, Move, Done }

    /// <summary>
    /// Function 호출 시 이용하는 함수 이름
    /// </summary>
    static class FunctionName {
        public const string OnShow = "OnShow";
        public const string OnHide = "OnHide";
        public const string OnFocused = "OnFocused";
        public const string OnUnfocused = "OnUnfocused";
        public const string OnSelected = "OnSelected";
        public const string OnMenuSelected = "OnMenuSelected";
        public const string OnMove = "OnMove";
        public const string OnBPIEvent = "OnBPIEvent";

        /// <summary>
        /// These two names refer to reply and message-box button callbacks rather than to show,
        /// focus or selection events.
        /// </summary>
        public const string InvokeReplyCB = "InvokeReplyCB";
        public const string InvokeMsgBoxButtonCB = "InvokeMsgBoxButtonCB";

        public const string StoredCompEvents = "StoredCompEvents";
        public const string CommonEvent = "CommonEvent";
    }
}
