namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class EntryParameters
    {
        public static string type;
        public static string cmd;
        public static string context;
        public static string tts;
        public static string skipdone;
        public static string pretype;
        public static string appID;
        public static string force_exit;
        public static string launch_mode;
        public static string preAppId;
        /// <summary>
        /// preType and pretype are separate fields, because C# names are case-sensitive.
        /// </summary>
        public static string preType;
        public static string preCmd;
        public static string preContext;

        /// <summary>
        /// Strings here start null and these floats start at 0 until something assigns them.
        /// </summary>
        public static float x;
        public static float y;


    }
}
