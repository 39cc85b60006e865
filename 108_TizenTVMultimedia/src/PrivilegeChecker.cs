/*
 * Asks Cynara whether the running process holds a privilege and reports Allowed, Denied or
 * NotDecidedYet. The check opens a Cynara session and reads the process security label and the
 * user id. It then runs one query with an empty client session and closes the session in a finally
 * block. ResultExtensions.DoAction calls it and turns Denied into an exception.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Multimedia
{
    internal class PrivilegeChecker
    {
        internal static readonly string LogTag = "Tizen.Multimedia.ESPlayer";

        internal const string esprivilege = "http://developer.quavilor.com/privilege/esplay";

        internal static ResultOfPrivilegeCheck IsAllowdPrivilege(string privilege = esprivilege)
        {
            string uid = null;
            string client_session = string.Empty;
            string user = string.Empty;

            string smackLabel = string.Empty;

            Cynara.CynaraInitialize(false); //loggin enable : true, false

            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled

            uid = Cynara.GetUid();
            client_session = string.Empty;
            user = uid;
            Log.Debug(LogTag, "smackLabel : " + smackLabel + ", uid : " + uid + ", privilege : " + privilege);
            ResultOfPrivilegeCheck result = ResultOfPrivilegeCheck.NotDecidedYet;
            try
            {
                try
                {
                    var retValue = Cynara.CynaraCheck(smackLabel, client_session, user, privilege);
                    // Only a return of exactly 2 counts as allowed; every other return value is
                    // treated as Denied.
                    if (retValue == 2)
                    {
                        result = ResultOfPrivilegeCheck.Allowed;
                        Log.Debug(LogTag, privilege + " is allowed.");
                    }
                    else
                    {
                        result = ResultOfPrivilegeCheck.Denied;
                        Log.Error(LogTag, privilege + " is not allowed.");
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged at debug level and swallowed, so the result stays
                    // NotDecidedYet and the caller sees no error.
                    Log.Debug(LogTag, "Exception is occurred. ex : " + e.Message);
                }
            }
            finally
            {
                // Runs whether the query succeeded or threw, ending the session opened by
                // CynaraInitialize.
                Cynara.CynaraFinish();
            }
            return result;
        }
    }
}
