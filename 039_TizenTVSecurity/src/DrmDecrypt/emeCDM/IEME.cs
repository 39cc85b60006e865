/*
 * Wraps a native EME content decryption module instance behind a handle. It exposes sessions, the
 * server certificate, decryptor lookup, key status queries and web operations. The static entry
 * points (create, destroy, isKeySystemSupported, enumerateMediaKeySystems) and the handle-taking
 * constructor first run a Cynara privilege check through a private static instance. Instance
 * methods skip that check and call the native export directly with the stored handle. The native
 * object is handed back only through destroy, not through Dispose. After every native call, an
 * exception left pending during that call is rethrown before the result is returned.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.DrmDecrypt.emeCDM {
	public class IEME : IDisposable {
		/// <summary>
		/// Pointer to the native object paired with this wrapper; Dispose sets it to a zero handle.
		/// </summary>
		private HandleRef swigCPtr;
		/// <summary>
		/// True when the wrapper owns the native object; every create overload passes false.
		/// </summary>
		protected internal bool swigCMemOwn;
    /// <summary>
    /// Instance without a handle, used to call PrivilegeChecker from the static methods and the
    /// constructor.
    /// </summary>
    private static IEME privIEMECheck = new IEME();
		const string LogTag = "Tizen.TV.Security.DrmDecrypt";

		/// <summary>
		/// Leaves swigCPtr at its default zero handle; privIEMECheck is built this way.
		/// </summary>
		internal IEME() {
		}

		/// <summary>
		/// Runs a self-contained check on each call: it initializes Cynara, queries it, and calls
		/// CynaraFinish before examining the result. A failed initialization, any result other than
		/// CYNARA_API_ACCESS_ALLOWED, or an ObjectDisposedException during the check each ends in
		/// an exception. On success it simply returns.
		/// </summary>
		internal void PrivilegeChecker()
		{
			if (Privilege.Cynara.CynaraInitialize(false) != 0)
			{
				Log.Fatal(LogTag, "Cynara Initialization Fail.");
				throw new Exception("Cynara Initialization Fail");
			}

			string clientSession = "";
			string privilegeName = "http://developer.quavilor.com/privilege/drminfo";
			string smackLabel; try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
			string uid = Privilege.Cynara.GetUid();

			try
			{
				int res = Privilege.Cynara.CynaraCheck(smackLabel,
															clientSession,
															uid,
															privilegeName);
				Log.Info(LogTag, "CynaraCheck return value : " + res);
				// Finishing before the result test releases Cynara on both the allowed path and
				// the denied path.
				Privilege.Cynara.CynaraFinish();

				if (res != (int)Privilege.Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
				{
					Log.Error(LogTag, "CynaraCheck Failed. Access Denied (return value : " + res + " /smackLabel : " + smackLabel +
														" /privilege name : " + privilegeName + " )");
					throw new System.MethodAccessException("CynaraCheck Failed. Access Denied. Only Supported for Applications which have Partner Level Certificate.");
				}
			}
			catch (ObjectDisposedException ode)
			{
				Log.Fatal(LogTag, "Not Initialize Cynara : " + ode.Message);
				throw new Exception(ode.Message + " :: Cynara Initialization Fail");
			}
		}

		/// <summary>
		/// The privilege is checked before the handle is stored, so a denied caller gets an
		/// exception rather than a wrapper. The HandleRef ties this wrapper to the pointer, which
		/// keeps the wrapper reachable while a native call uses it.
		/// </summary>
		internal IEME(IntPtr cPtr, bool cMemoryOwn) {
      privIEMECheck.PrivilegeChecker();
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		/// <summary>
		/// Null maps to a zero handle, so destroy(null) passes a zero pointer to native code.
		/// </summary>
		internal static HandleRef getCPtr(IEME obj) {
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}


		/// <summary>
		/// For wrappers made by create, whose ownership flag is false, this only zeroes the handle
		/// and leaves the native object alive; destroy releases it. When the flag is true, the flag
		/// is cleared and MethodAccessException is thrown while the handle stays set.
		/// </summary>
		public virtual void Dispose() {
			lock(this) {
				if(swigCPtr.Handle != IntPtr.Zero) {
					if (swigCMemOwn) {
						swigCMemOwn = false;
						throw new MethodAccessException("C++ destructor does not have public access");
					}
					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}
				GC.SuppressFinalize(this);
			}
		}

		public virtual string version() {
			// Instance methods do not repeat the privilege check; it already ran when the wrapper
			// was constructed.
			string ret = CsapiCdmBasePINVOKE.IEME_version(swigCPtr);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual ulong getDecryptor(string session_id) {
			ulong ret = CsapiCdmBasePINVOKE.IEME_getDecryptor__SWIG_0(swigCPtr, session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual ulong getDecryptor() {
			ulong ret = CsapiCdmBasePINVOKE.IEME_getDecryptor__SWIG_1(swigCPtr);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status setServerCertificate(string certificate) {
			// The length passed is certificate.Length, a count of UTF-16 characters. A null
			// certificate throws NullReferenceException before the native call, and the same holds
			// for init_data and response in the methods below.
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_setServerCertificate(swigCPtr, certificate, certificate.Length);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_create(SessionType session_type, ref string session_id) {
			// session_id is passed by ref so the native call can return the new session's id
			// through it.
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_create(swigCPtr, (int)session_type, ref session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_generateRequest(string session_id, InitDataType init_data_type, string init_data) {
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_generateRequest(swigCPtr, session_id, (int)init_data_type, init_data, init_data.Length);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_load(string session_id) {
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_load(swigCPtr, session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_update(string session_id, string response) {
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_update(swigCPtr, session_id, response, response.Length);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_getExpiration(string session_id, ref long expiration) {
			// expiration receives the native value through the ref parameter.
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_getExpiration(swigCPtr, session_id, ref expiration);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_getKeyStatuses(string session_id, KeyStatusMap key_statuses) {
			// key_statuses is passed as its native handle, so the native call works on that map's
			// own native object.
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_getKeyStatuses(swigCPtr, session_id, KeyStatusMap.getCPtr(key_statuses));
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_close(string session_id) {
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_close(swigCPtr, session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status session_remove(string session_id) {
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_session_remove(swigCPtr, session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status web_operation(string msgType, string message, ref string outJSON, string session_id) {
			// Both web_operation overloads pass message.Length and return output through outJSON;
			// this one also passes a session id.
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_web_operation__SWIG_0(swigCPtr, msgType, message, message.Length, ref outJSON, session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public virtual Status web_operation(string msgType, string message, ref string outJSON) {
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_web_operation__SWIG_1(swigCPtr, msgType, message, message.Length, ref outJSON);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static Status isKeySystemSupported(string keySystem) {
      // Static queries have no wrapper instance, so the privilege check runs here directly.
      privIEMECheck.PrivilegeChecker();
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_isKeySystemSupported(keySystem);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static IEME create(IEventListener listener, string keySystem, bool privacy_mode) {
      privIEMECheck.PrivilegeChecker();
			// The listener is passed as its native handle. Its finalizer deletes that native
			// listener, so the managed listener must stay reachable while the module may call back
			// into it.
			IntPtr cPtr = CsapiCdmBasePINVOKE.IEME_create__SWIG_0(IEventListener.getCPtr(listener), keySystem, privacy_mode);
			// A zero pointer from native creation yields null instead of a wrapper. A non-zero
			// pointer is wrapped as not owned, and the constructor then runs the privilege check a
			// second time.
			IEME ret = (cPtr == IntPtr.Zero) ? null : new IEME(cPtr, false);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static IEME create(IEventListener listener, string keySystem, bool privacy_mode, CDM_MODEL eModel) {
      privIEMECheck.PrivilegeChecker();
			IntPtr cPtr = CsapiCdmBasePINVOKE.IEME_create__SWIG_1(IEventListener.getCPtr(listener), keySystem, privacy_mode, (int)eModel);
			IEME ret = (cPtr == IntPtr.Zero) ? null : new IEME(cPtr, false);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static IEME create(IEventListener listener, string keySystem, ref string pDRMData) {
      privIEMECheck.PrivilegeChecker();
			IntPtr cPtr = CsapiCdmBasePINVOKE.IEME_create__SWIG_2(IEventListener.getCPtr(listener), keySystem, ref pDRMData);
			IEME ret = (cPtr == IntPtr.Zero) ? null : new IEME(cPtr, false);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static IEME create(IEventListener listener, string keySystem) {
      privIEMECheck.PrivilegeChecker();
			IntPtr cPtr = CsapiCdmBasePINVOKE.IEME_create__SWIG_3(IEventListener.getCPtr(listener), keySystem);
			IEME ret = (cPtr == IntPtr.Zero) ? null : new IEME(cPtr, false);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static Status destroy(IEME pEMEInstance) {
      privIEMECheck.PrivilegeChecker();
			// Releases the native object through its handle but leaves the wrapper's swigCPtr
			// unchanged. Instance methods called afterwards would still pass that same pointer.
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_destroy(IEME.getCPtr(pEMEInstance));
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static Status enumerateMediaKeySystems(supportedCDMList supportedKeySystems) {
      privIEMECheck.PrivilegeChecker();
			// supportedKeySystems is passed as its native handle and filled through it.
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_enumerateMediaKeySystems__SWIG_0(supportedCDMList.getCPtr(supportedKeySystems));
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static Status enumerateMediaKeySystems(supportedCDMList supportedKeySystems, string keySystem, ref string pDRMData) {
      privIEMECheck.PrivilegeChecker();
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_enumerateMediaKeySystems__SWIG_1(supportedCDMList.getCPtr(supportedKeySystems), keySystem, ref pDRMData);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static Status enumerateMediaKeySystems(supportedCDMList supportedKeySystems, string keySystem) {
      privIEMECheck.PrivilegeChecker();
			Status ret = (Status)CsapiCdmBasePINVOKE.IEME_enumerateMediaKeySystems__SWIG_2(supportedCDMList.getCPtr(supportedKeySystems), keySystem);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}
	}
}
