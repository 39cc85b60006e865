/*
 * Lets managed code receive callbacks from the native content decryption module. A derived class
 * goes through the protected constructor, which creates a native listener that it owns. It then
 * registers delegates for whichever of onMessage, onKeyStatusesChange and onRemoveComplete the
 * subclass overrides. Native code calls those delegates, and they forward to the overrides.
 * Message text is first rebuilt into a string through code page 437. Dispose, or the finalizer,
 * deletes the owned native listener.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.DrmDecrypt.emeCDM {
	public class IEventListener : IDisposable {
		private HandleRef swigCPtr;
		protected internal bool swigCMemOwn;

		/// <summary>
		/// Kept in fields so the delegates handed to native code are not collected while this
		/// listener lives; callbacks that are not overridden leave their field null.
		/// </summary>
		private SwigDelegateIEventListener_0 swigDelegate0;
		private SwigDelegateIEventListener_1 swigDelegate1;
		private SwigDelegateIEventListener_2 swigDelegate2;

   internal IEventListener(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(IEventListener obj) {
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		/// <summary>
		/// Deletes the owned native listener when the wrapper is collected.
		/// </summary>
		~IEventListener() {
			Dispose();
		}

		public virtual void Dispose() {
			lock(this) {
				// A zero handle means the native listener was already deleted or detached, so
				// calling Dispose again does nothing.
				if(swigCPtr.Handle != IntPtr.Zero) {
					if (swigCMemOwn) {
						swigCMemOwn = false;
						CsapiCdmBasePINVOKE.delete_IEventListener(swigCPtr);
					}
					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}
				GC.SuppressFinalize(this);
			}
		}

		public delegate void SwigDelegateIEventListener_0(string session_id, int message_type, string message);
		public delegate void SwigDelegateIEventListener_1(string session_id);
		public delegate void SwigDelegateIEventListener_2(string session_id);

		public virtual void onMessage(string session_id, MessageType message_type, string message) {
			CsapiCdmBasePINVOKE.IEventListener_onMessage(swigCPtr, session_id, (int)message_type, message);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
		}

		public virtual void onKeyStatusesChange(string session_id) {
			CsapiCdmBasePINVOKE.IEventListener_onKeyStatusesChange(swigCPtr, session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
		}

		public virtual void onRemoveComplete(string session_id) {
			CsapiCdmBasePINVOKE.IEventListener_onRemoveComplete(swigCPtr, session_id);
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
		}

		/// <summary>
		/// Ownership is true here, so Dispose deletes this native listener. Pending exceptions are
		/// checked before the callbacks are connected.
		/// </summary>
		protected IEventListener() : this(CsapiCdmBasePINVOKE.new_IEventListener(), true) {
			if (CsapiCdmBasePINVOKE.SWIGPendingException.Pending) throw CsapiCdmBasePINVOKE.SWIGPendingException.Retrieve();
			SwigDirectorConnect();
		}

		private void SwigDirectorConnect() {
			// Only overridden callbacks get a delegate; the others reach native code as null.
			if (SwigDerivedClassHasMethod("onMessage", swigMethodTypes0))
				swigDelegate0 = new SwigDelegateIEventListener_0(SwigDirectoronMessage);
			if (SwigDerivedClassHasMethod("onKeyStatusesChange", swigMethodTypes1))
				swigDelegate1 = new SwigDelegateIEventListener_1(SwigDirectoronKeyStatusesChange);
			if (SwigDerivedClassHasMethod("onRemoveComplete", swigMethodTypes2))
				swigDelegate2 = new SwigDelegateIEventListener_2(SwigDirectoronRemoveComplete);
			CsapiCdmBasePINVOKE.IEventListener_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2);
		}

		private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
			// Looks up the method on the runtime type by exact parameter types, public or not. It
			// reports true when the declaring type is a subclass, meaning the method is
			// overridden. Example: a subclass that overrides only onRemoveComplete yields true for
			// that name and false for the other two, whose declaring type is IEventListener
			// itself.
			System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
			bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(IEventListener));
			return hasDerivedMethod;
		}

    private void SwigDirectoronMessage(string session_id, int message_type, string message) {
      // The message is turned into bytes first. Code page 437 is single-byte, so each byte maps to
      // exactly one character and the string length equals the byte count; byte 0x41 becomes 'A'.
      byte[] hexToByteArr = CsapiCdmBasePINVOKE.HexToByteArray(message);
      // https://learn.microsoft.com/en-us/dotnet/api/system.text.codepagesencodingprovider?view=net-8.0
      System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
      // Code page 437 is available only once the provider is registered, which is why registration
      // comes first; the registration repeats on every message.
      string strIntput = System.Text.Encoding.GetEncoding(437).GetString(hexToByteArr);
      onMessage(session_id, (MessageType)message_type, strIntput);
    }
		private void SwigDirectoronKeyStatusesChange(string session_id) {
			onKeyStatusesChange(session_id);
		}

		private void SwigDirectoronRemoveComplete(string session_id) {
			onRemoveComplete(session_id);
		}

		/// <summary>
		/// Parameter signatures used to find the overrides. onMessage is matched with MessageType,
		/// and SwigDirectoronMessage casts the native int to it.
		/// </summary>
		private static Type[] swigMethodTypes0 = new Type[] { typeof(string), typeof(MessageType), typeof(string) };
		private static Type[] swigMethodTypes1 = new Type[] { typeof(string) };
		private static Type[] swigMethodTypes2 = new Type[] { typeof(string) };
	}
}
