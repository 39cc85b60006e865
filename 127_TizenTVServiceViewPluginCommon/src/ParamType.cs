/*
 * Collects string constants, each value spelled exactly as its identifier, grouped by prefix:
 * identifiers and child lists, timeout and service command, toast settings, message box settings,
 * and button entries.
 */
namespace Tizen.TV.Service.ViewPlugin.Common
{
    public static class ParamType
    {
        public const string UID = "UID";
        public const string DBBPITYPE = "DBBPITYPE";
        public const string CHILDLIST = "CHILDLIST";

        public const string TIMEOUT = "TIMEOUT";
        public const string SERVICE_COMMAND = "SERVICE_COMMAND";

        public const string TOASTMSG = "TOASTMSG";
        public const string TOASTIMG = "TOASTIMG";
        public const string TOASTBGIMG = "TOASTBGIMG";
        public const string TOASTTYPE = "TOASTTYPE";
        public const string TOASTPOS = "TOASTPOS";
        public const string TOASTTIME = "TOASTTIME";

        public const string MSGTITLE = "MSGTITLE";
        public const string MSGCONTENTS = "MSGCONTENTS";
        public const string MSGFOCUSINDEX = "MSGFOCUSINDEX";
        public const string MSGIMG = "MSGIMG";
        public const string MSGICON = "MSGICON";
        public const string MSGDIMTYPE = "MSGDIMTYPE";
        /// <summary>
        /// These four values keep mixed case, and ordinary C# string comparison is case-sensitive,
        /// so an all-caps spelling of any of them will not match.
        /// </summary>
        public const string MsgBoxId = "MsgBoxId";

        public const string MsgBoxType = "MsgBoxType";
        public const string MsgExtraNum = "MsgExtraNum";
        public const string MsgExtraContent = "MsgExtraContent";

        public const string MSGBUTTONNUM = "MSGBUTTONNUM";
        public const string BUTTON = "BUTTON";
    }
}
