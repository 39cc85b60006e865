/*
 * Wraps a native supported-key-system list pointer in a HandleRef so it can be passed to native
 * calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.DrmDecrypt.emeCDM {
	/// <summary>
	/// Native list of the supported key systems, filled by IEME.enumerateMediaKeySystems.
	/// </summary>
	public class supportedCDMList : IDisposable {
		private HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal supportedCDMList(IntPtr cPtr, bool cMemoryOwn) {
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(supportedCDMList obj) {
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		/// <summary>
		/// Dispose swaps in a zero handle under the object's lock, so getCPtr afterwards gives
		/// IntPtr.Zero, just as it does for null.
		/// </summary>
		public virtual void Dispose() {
			lock(this) {
				swigCPtr = new HandleRef(null, IntPtr.Zero);
				GC.SuppressFinalize(this);
			}
		}
	}
}
