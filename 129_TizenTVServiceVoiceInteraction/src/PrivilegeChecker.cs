/*
 * Checks with Cynara that the current process may use both voice control and the microphone. It
 * throws MethodAccessException naming the first privilege that is not granted. The Cynara session
 * is closed in the finally block whether the checks pass or throw.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class PrivilegeChecker
    {
        private const int CynaraApiSuccess = 0;
        private const int CynaraCheckAllowed = 2;

        public static void CheckVoiceInteractionPrivilege()
        {
            string empty = "";
            // If initialisation fails, the exception leaves before the try, so CynaraFinish is not
            // called.
            if(Cynara.CynaraInitialize(false) != CynaraApiSuccess)
            {
                throw new MethodAccessException("Cynara Initialization Fail");
            }

            try
            {
                string command; try { command = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { command = ""; } // no security module here: the check runs unlabelled
                string uId = Cynara.GetUid();

                // Check VoiceControl Privilege
                string privilege_voiceControl = "http://developer.quavilor.com/privilege/voicecontrol";
                // Voice control is checked before the microphone, so a caller lacking both gets
                // the voice control exception. Only result 2 counts as allowed.
                if(Cynara.CynaraCheck(command, empty, uId, privilege_voiceControl) != CynaraCheckAllowed)
                {
                    throw new MethodAccessException(privilege_voiceControl);
                }

                // Check Microphone Privilege
                string privilege_mic = "http://developer.quavilor.com/privilege/microphone";
                if(Cynara.CynaraCheck(command, empty, uId, privilege_mic) != CynaraCheckAllowed)
                {
                    throw new MethodAccessException(privilege_mic);
                }
            }
            finally
            {
                Cynara.CynaraFinish();
            }
        }
    }
}
