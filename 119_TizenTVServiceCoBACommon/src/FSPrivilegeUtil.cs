/*
 * Checks through a Cynara client session that the running process holds a fixed privilege, and
 * throws when it does not. PrivilegeChecker calls Initialize itself, so callers need no setup.
 * Initialize opens the session once, and Finish closes it so that the next check opens a new one.
 * The process label is read once and kept in static fields for later checks.
 */
using System;
using System.Diagnostics;
using System.Security;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
	/// <summary>
	/// FacSimulator privilege TV app.
	/// </summary>
	internal class FSPrivilegeUtil
	{
		private static bool initialized = false;
		/// <summary>
		/// Holds the session id passed to CynaraCheckSimple; it stays empty until Initialize
		/// succeeds.
		/// </summary>
		private static string clientSession = "";

		private static string smackLabel;
		private static string uid;

		/** Prepares the Cynara client. */
		public static void Initialize ()
		{
			try {
				if (!initialized) {
					string sessionId = Cynara.NewSessionId();
					string socketPath = "/var/run/cynara/cynara.socket";
					string cynaraName = "rc.privilege";
					// A negative result means the client was not created; the exception below is
					// caught and logged in this method, so initialized stays false and the next
					// call tries again.
					int cr =  Cynara.CynaraInitializeWithName(socketPath, cynaraName, sessionId);
					FSLogger.Info("Cynara initialization : {0}", cr);
					if (cr < 0) {
						string message = "Failed to create Cynara client instance.";
						FSLogger.Error(message);
						throw new Exception(message);
					}
					initialized = true;
					clientSession = sessionId;
				}
			} catch (Exception e) {
				FSLogger.Error (e, "PrivilegeChecker");
			}
		}
		
		/** Frees all the resources allocated by Cynara. */
		public static void Finish ()
		{
			if (initialized) {
				Cynara.CynaraFinish ();
			}
			// Reset even when nothing was open, so the next PrivilegeChecker call starts a new
			// session.
			initialized = false;
		}
		
		/**
		 * Checks that the current application has the privilege to control the TV.
		 * 
		 * @throws ObjectDisposedException on any error in the checking process except the PERMISSION_DENIED
		 * @throws SecurityException when the app doesn't have the privilege
		 */
		public static void PrivilegeChecker ()
		{
			try {
				Initialize ();
				// uid and smackLabel are both read from the current process id and kept for later
				// calls.
				if(uid == null)
				{
					System.UInt64 pid = (System.UInt64)Process.GetCurrentProcess ().Id;
					uid = Tizen.TV.Security.Privilege.Cynara.CynaraLabelFromPid(pid);
				}

				if (smackLabel == null)
				    smackLabel = Tizen.TV.Security.Privilege.Cynara.CynaraLabelFromPid ((System.UInt64)Process.GetCurrentProcess ().Id);

				const string priv = "http://developer.quavilor.com/tv/privilege/facsimulator";
				const string devicetype = "5";

				int cr = Cynara.CynaraCheckSimple(clientSession, uid, smackLabel, devicetype, priv);
			    
				FSLogger.Debug("{0} pid = {1}, uid = {2}, clientSeesion = {3}, cr = {4}", priv, Process.GetCurrentProcess().Id, uid, clientSession, cr);

				// A denied result becomes a SecurityException; any other result that is not
				// allowed becomes an ObjectDisposedException carrying the code.
				if (cr == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_DENIED) {
					FSLogger.Error ("PrivilegeChecker : {0} pid = {1}, uid = {2}, cr = {3}", priv, Process.GetCurrentProcess ().Id, uid, cr);
					throw new SecurityException ("Has no " + priv + " privilege. Please ask the authorization");
				} else if (cr != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED) {
					string message = "Cynara client check result : " + cr;
					FSLogger.Error (message);
					throw new ObjectDisposedException (message);
				}
			} catch (Exception e) {
				FSLogger.Error (e, "PrivilegeChecker");
				throw;
			}
		}
	}
}
