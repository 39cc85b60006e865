using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.ContentService.Privileage
{
    /// <summary>
    /// Provides utility to check the privilege.
    /// </summary>
    public class PrivileageUtil : IDisposable
    {
        /// <summary>
        /// The application smack label
        /// </summary>
        private string smackLabel;
        /// <summary>
        /// The application uid
        /// </summary>
        private string uid;
        /// <summary>
        /// The privilege client session ID
        /// </summary>
        private string clientSession;

        /// <summary>
        /// Constructor of the PrivilegeUtil class.
        /// Initialize the cynara for privilege checking
        /// </summary>
        public PrivileageUtil()
        {
            // Initialization must succeed before the label and uid are read. Any status other than
            // Success throws.
            if (Cynara.CynaraInitialize(false) != (int)CynaraStatus.Success)
                throw new Exception("Cynara Initialization Fail");
            // The Smack label of the current process, read from procfs, is the subject Cynara
            // checks.
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Cynara.GetUid();
            // Every check passes this empty client session.
            clientSession = "";
        }

        /// <summary>
        /// Check the privilege. If the caller doesn't have the privilege and throw the exception.
        /// </summary>
        /// <param name="privilege">The privilege name which the caller should has.</param>
        public void PrivilegeChecker(string privilege)
        {
            try
            {
                // Only AccessAllow passes. Any other status becomes a MethodAccessException
                // carrying the privilege name.
                if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege) == (int)CynaraStatus.AccessAllow)
                {
                    Log.Info(Constants.LOGTAG, "CynaraCheck success");
                }
                else
                    throw new MethodAccessException(privilege);
            }
            catch (ObjectDisposedException ex)
            {
                // An ObjectDisposedException from Cynara is reported as an initialization failure.
                throw new Exception("Cynara Initialization Fail", ex);
            }
        }

        /// <summary>
        /// Dispose the privilege checher object.
        /// Close the connection with cynara
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cynara is closed only on an explicit Dispose.
            if (disposing)
                Cynara.CynaraFinish();
        }
    }
}
