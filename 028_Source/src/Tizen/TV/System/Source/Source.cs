/*
 * Exposes the native source calls as static methods that log each result and return the native
 * status, where zero counts as success. A static constructor runs once, before any of these
 * methods is first used, and asks Cynara whether the current process holds the platform privilege.
 * If Cynara fails to initialize or the check does not return 2, type initialization fails and
 * every later use of SourceAPI throws TypeInitializationException.
 */
using System;
using Tizen.TV.System.Source.EPSystemAPIEnum;
using Tizen.TV.Security.Privilege;
using System.IO;

namespace Tizen.TV.System.Source
{
    public class SourceAPIUtil
    {
        public static string LogTag = "ep-system-api-cs";
    }
    public class SourceAPI
    {
        static SourceAPI()
        {
            // This throw comes before the try block, so CynaraFinish is not called when
            // initialization fails.
            if (Cynara.CynaraInitialize(false) != 0)
            {
                throw new Exception("Cynara Initialization Fail");
            }
            const string privilege = "http://tizen.org/privilege/internal/default/platform";
            string session = string.Empty;
            try
            {
                string smackLabel;
                try
                {
                    // Reads the calling process's security label, which the check uses as the
                    // client identity.
                    smackLabel = File.ReadAllText("/proc/self/attr/current");
                }
                catch (IOException)
                {
                    // A host without a security module has no label to read: the check runs unlabelled.
                    smackLabel = "";
                }
                string uid = Cynara.GetUid();
                int check = Cynara.CynaraCheck(smackLabel, session, uid, privilege);
                if (check != 2)
                {
                    throw new MethodAccessException(privilege);
                }
            }
            finally
            {
                // Releases Cynara whether the check passes or throws.
                Cynara.CynaraFinish();
            }
        }
        ~SourceAPI()
        {
        }
        /// <summary>
        /// nSource is both input and output, and it holds the current source only when the return
        /// value is 0.
        /// </summary>
        public static int GetSource(ref int nSource, int nProfileType)
        {
            // The caller type is always passed as 0.
            int ret = Interop.SourceAPIs.ep_source_get_source(ref nSource, nProfileType, 0);
            if (ret != 0)
            {
                Log.Info(SourceAPIUtil.LogTag, "ep_source_get_source Failed : " + ret);
                return ret;
            }
            else
            {
                Log.Info(SourceAPIUtil.LogTag, "Get Source returns source as  : " + nSource );
                return ret;
            }
        }

        public static int SetSource(int nSource, int nProfileType)
        {
            string strServiceid = "NoAppId";
            // The banner and caller types are always 0, and the service id is always the same
            // fixed string.
            int ret = Interop.SourceAPIs.ep_source_set_source(nSource, nProfileType, 0, 0, strServiceid);
            if (ret != 0)
            {
                Log.Info(SourceAPIUtil.LogTag, "ep_source_set_source Failed : " + ret);
                return ret;
            }
            else
            {
                Log.Info(SourceAPIUtil.LogTag, "Set Source as  : " + nSource);
                return ret;
            }
        }

        public static int CheckSourceExisted(int nSource)
        {
            // Zero is logged as the source existing, and any other value is logged as a failure.
            int ret = Interop.SourceAPIs.ep_source_check_source_existed(nSource);
            if (ret != 0)
            {
                Log.Info(SourceAPIUtil.LogTag, "ep_source_check_source_existed Failed : " + ret);
                return ret;
            }
            else
            {
                Log.Info(SourceAPIUtil.LogTag, "Input Source exists : " + nSource);
                return ret;
            }
        }
    }
}
