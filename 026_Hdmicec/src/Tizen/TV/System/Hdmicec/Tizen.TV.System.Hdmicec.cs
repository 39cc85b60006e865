using Tizen.TV.Security.Privilege;
using System;
using System.IO;

namespace Tizen.TV.System.Hdmicec
{
    /// <summary>
    /// The Cynara is used to check whether the given application is allowed to use specific API or not.
    /// </summary>
    /// <remarks>
    /// This class consists of methods that initialize and destroy Cynara.
    /// </remarks>
    internal class HdmicecPrivilegeCheckUtil
    {
        private string smackLabel;
        private string uid;
        private string clientSession;
        private string privilege;
        /// <summary>
        /// Built when the type is first used. If the constructor throws, every later call to
        /// IsAllowedStatic fails with TypeInitializationException instead of returning false.
        /// </summary>
        private static HdmicecPrivilegeCheckUtil privUtil = new HdmicecPrivilegeCheckUtil();

        internal HdmicecPrivilegeCheckUtil() {
            if (Cynara.CynaraInitialize(false) != 0) {
                Log.Info("cs_cec", "Cynara Initialiaze Fail");
                throw new global::System.Exception("Cynara Initialization Fail");
            }
            Log.Info("cs_cec", "Initialiaze Success");
            // The label and uid are read once, so every later check uses the identity this process
            // had at construction.
            try
            {
                smackLabel = File.ReadAllText("/proc/self/attr/current");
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
        ///  Finish the Cynara.
        /// </summary>
        ~HdmicecPrivilegeCheckUtil()
        {
            // Balances the CynaraInitialize call made by each constructed instance.
            Cynara.CynaraFinish();
        }

        /// <summary>
        ///  Starts checking Cynara.
        /// </summary>
        public bool IsAllowed()
        {
            // Only a result of 2 counts as allowed. Any other value, including an error code,
            // returns false.
            if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege) == 2)
            {
                Log.Info("cs_cec", "Cynara Check Success");
                return true;
            }
            else
            {
                Log.Info("cs_cec", "Cynara Check Fail");
                return false;
            }
        }

        /// <summary>
        ///  Starts checking Cynara.
        /// </summary>
        public static bool IsAllowedStatic()
        {
            return privUtil.IsAllowed();
        }
    }

}
