/*
 * Holds plain data for remote-control activities and virtual remote layouts, and gates access
 * behind a platform privilege check. MbrPrivilegeCheckUtil keeps one shared instance that opens a
 * Cynara session when the type is first used. That instance reads the process security label once
 * and reuses it, with the user ID and a fixed privilege, for every later IsAllowedStatic call.
 */
using System;
using System.IO;
using System.Text.Json;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Mbr
{
    public class ActivityInfoUnit
    {
        public MbrActivityIndex activityIndex { get; set; }
        public MbrActivityMode activityMode { get; set; }
        public int videoSource { get; set; }
        public string activityName { get; set; }
        public MbrDeviceType firstDeviceType { get; set; }
        public string firstBrand { get; set; }
        public MbrDeviceType secondDeviceType { get; set; }
        public string secondBrand { get; set; }
        public string codesetForFirst { get; set; }
        public string codesetForSecond { get; set; }
        public int firstMBRSettingMethod { get; set; }
        public int secondMBRSettingMethod { get; set; }

        /// <summary>
        /// Each map holds 80 flags, and every flag starts false until a caller sets it.
        /// </summary>
        public bool[] supportedKeyMapForFirst = new bool[80];
        public bool[] supportedKeyMapForSecond = new bool[80];
    }

    public class ActivityInfo
    {
        public int activityNumber { get; set; }
        /// <summary>
        /// The five slots start null; activityNumber is a separate value and is not tied to the
        /// array length here.
        /// </summary>
        public ActivityInfoUnit[] activityInfoUnit = new ActivityInfoUnit[5];
    }

    internal class MbrPrivilegeCheckUtil
    {
        /// <summary>
        /// Built once, on first use of the type; if the constructor throws, that use and every
        /// later one fail with TypeInitializationException.
        /// </summary>
        private static MbrPrivilegeCheckUtil privUtil = new MbrPrivilegeCheckUtil();

        internal MbrPrivilegeCheckUtil()
        {
            if(Cynara.CynaraInitialize(false) != 0)
            {
                Log.Info("cs_mbr", "Cynara Initialiaze Fail");
                throw new Exception("Cynara Initialization Fail");
            }

            Log.Info("cs_mbr", "Initialiaze Success");

            try
            {
                // The label is kept as raw file text and passed as the client in each check.
                smackLabel = global::System.IO.File.ReadAllText("/proc/self/attr/current");
            }
            catch (IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                smackLabel = "";
            }
            uid = Cynara.GetUid();
            clientSession = "";
            privilege = "http://tizen.org/privilege/internal/default/platform";

        }

        /// <summary>
        /// Closes the Cynara session that the constructor opened.
        /// </summary>
        ~MbrPrivilegeCheckUtil()
        {
            Cynara.CynaraFinish();
        }

        public bool IsAllowed()
        {
            // Only a result of 2 counts as allowed; any other value returns false.
            if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege) == 2)
            {
                Log.Info("cs_mbr", "Cynara Check Success");
                return true;
            }

            Log.Info("cs_mbr", "Cynara Check Fail");
            return false;
        }

        public static bool IsAllowedStatic()
        {
            return privUtil.IsAllowed();
        }

        private string smackLabel;
        private string uid;
        private string clientSession;
        private string privilege;
    }

    public class VirtualRemoteInfo
    {
        public string virtualRemoteInfoLayoutName { get; set; }
        public int virtualRemoteInfoSize { get; set; }
        public bool virtualRemoteInfoNeedUpdateLayout { get; set; }
        public bool virtualRemoteInfoNeedUpdateCodeset { get; set; }
        public string virtualRemoteInfoDefaultFocusUnitName { get; set; }
        /// <summary>
        /// The fifteen slots start null until filled.
        /// </summary>
        public VirtualRemoteInfoUnit[] virtualRemoteInfoUnit = new VirtualRemoteInfoUnit[15];
    }

    public class VirtualRemoteInfoUnit
    {
        public string name { get; set; }
        public string SID { get; set; }
        public string translated { get; set; }
        public int keyCode { get; set; }
    }
}
