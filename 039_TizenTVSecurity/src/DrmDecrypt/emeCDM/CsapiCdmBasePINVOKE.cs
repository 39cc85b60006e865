/*
 * Declares the P/Invoke entry points of the native CsapiCdmBase library for the IEME,
 * IEventListener and KeyStatusMap wrappers, and keeps a per-thread slot for an exception raised
 * during a native call. Each wrapper passes its own HandleRef as the first argument, which keeps
 * the managed object alive for the length of the call. Native objects come back as IntPtr for the
 * callers to wrap, and most operations return an int status. Set stores an exception for the
 * current thread, and Retrieve hands it back once and clears the slot.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.DrmDecrypt.emeCDM {
	/// <summary>
	/// Native calls of the EME CDM library behind IEME, IEventListener and KeyStatusMap, and the
	/// exception a native call leaves pending for the managed caller.
	/// </summary>
	internal class CsapiCdmBasePINVOKE {
		/// <summary>
		/// Only the base name is given; the runtime's usual library probing resolves it to the
		/// platform's file name.
		/// </summary>
		private const string DllName = "CsapiCdmBase";

		/// <summary>
		/// Holds at most one exception per thread; a second Set before Retrieve replaces the first.
		/// </summary>
		internal class SWIGPendingException {
			/// <summary>
			/// ThreadStatic gives each thread its own slot, so an exception pending on one thread
			/// is never seen by another; the null initializer runs only for the first thread, but
			/// the default is null for every other thread as well.
			/// </summary>
			[ThreadStatic]
			private static Exception pendingException = null;

			public static bool Pending {
				get { return pendingException != null; }
			}

			public static void Set(Exception e) {
				pendingException = e;
			}

			/// <summary>
			/// Reads and clears in one step, so an exception is returned once; a second call gives
			/// null until Set runs again.
			/// </summary>
			public static Exception Retrieve() {
				Exception e = pendingException;
				pendingException = null;
				return e;
			}
		}

		/// <summary>
		/// "0AFF" gives the bytes 0x0A 0xFF.
		/// </summary>
		internal static byte[] HexToByteArray(string hex) {
			// Length / 2 truncates, so an odd trailing digit is dropped: "ABC" gives the single
			// byte 0xAB.
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++) {
				// Each pair is parsed in base 16; a pair with a non-hex character makes
				// Convert.ToByte throw FormatException, and an empty string gives an empty array.
				bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
			}
			return bytes;
		}

		[DllImport(DllName, EntryPoint="CSharp_IEME_version")]
		public static extern string IEME_version(HandleRef jarg1);

		/// <summary>
		/// The suffixes __SWIG_0, __SWIG_1 and so on name separate native entry points for
		/// overloads of one member, told apart by their parameter lists.
		/// </summary>
		[DllImport(DllName, EntryPoint="CSharp_IEME_getDecryptor__SWIG_0")]
		public static extern ulong IEME_getDecryptor__SWIG_0(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_IEME_getDecryptor__SWIG_1")]
		public static extern ulong IEME_getDecryptor__SWIG_1(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_IEME_setServerCertificate")]
		public static extern int IEME_setServerCertificate(HandleRef jarg1, string jarg2, int jarg3);

		/// <summary>
		/// ref string arguments are marshalled both ways, so the native side can return a string
		/// through them alongside the int status.
		/// </summary>
		[DllImport(DllName, EntryPoint="CSharp_IEME_session_create")]
		public static extern int IEME_session_create(HandleRef jarg1, int jarg2, ref string jarg3);

		[DllImport(DllName, EntryPoint="CSharp_IEME_session_generateRequest")]
		public static extern int IEME_session_generateRequest(HandleRef jarg1, string jarg2, int jarg3, string jarg4, int jarg5);

		[DllImport(DllName, EntryPoint="CSharp_IEME_session_load")]
		public static extern int IEME_session_load(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_IEME_session_update")]
		public static extern int IEME_session_update(HandleRef jarg1, string jarg2, string jarg3, int jarg4);

		[DllImport(DllName, EntryPoint="CSharp_IEME_session_getExpiration")]
		public static extern int IEME_session_getExpiration(HandleRef jarg1, string jarg2, ref long jarg3);

		[DllImport(DllName, EntryPoint="CSharp_IEME_session_getKeyStatuses")]
		public static extern int IEME_session_getKeyStatuses(HandleRef jarg1, string jarg2, HandleRef jarg3);

		[DllImport(DllName, EntryPoint="CSharp_IEME_session_close")]
		public static extern int IEME_session_close(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_IEME_session_remove")]
		public static extern int IEME_session_remove(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_IEME_web_operation__SWIG_0")]
		public static extern int IEME_web_operation__SWIG_0(HandleRef jarg1, string jarg2, string jarg3, int jarg4, ref string jarg5, string jarg6);

		[DllImport(DllName, EntryPoint="CSharp_IEME_web_operation__SWIG_1")]
		public static extern int IEME_web_operation__SWIG_1(HandleRef jarg1, string jarg2, string jarg3, int jarg4, ref string jarg5);

		[DllImport(DllName, EntryPoint="CSharp_IEME_isKeySystemSupported")]
		public static extern int IEME_isKeySystemSupported(string jarg1);

		/// <summary>
		/// The create calls return a raw native pointer for the caller to wrap; IEME_destroy later
		/// takes the same object back through its HandleRef.
		/// </summary>
		[DllImport(DllName, EntryPoint="CSharp_IEME_create__SWIG_0")]
		public static extern IntPtr IEME_create__SWIG_0(HandleRef jarg1, string jarg2, bool jarg3);

		[DllImport(DllName, EntryPoint="CSharp_IEME_create__SWIG_1")]
		public static extern IntPtr IEME_create__SWIG_1(HandleRef jarg1, string jarg2, bool jarg3, int jarg4);

		[DllImport(DllName, EntryPoint="CSharp_IEME_create__SWIG_2")]
		public static extern IntPtr IEME_create__SWIG_2(HandleRef jarg1, string jarg2, ref string jarg3);

		[DllImport(DllName, EntryPoint="CSharp_IEME_create__SWIG_3")]
		public static extern IntPtr IEME_create__SWIG_3(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_IEME_destroy")]
		public static extern int IEME_destroy(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_IEME_enumerateMediaKeySystems__SWIG_0")]
		public static extern int IEME_enumerateMediaKeySystems__SWIG_0(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_IEME_enumerateMediaKeySystems__SWIG_1")]
		public static extern int IEME_enumerateMediaKeySystems__SWIG_1(HandleRef jarg1, string jarg2, ref string jarg3);

		[DllImport(DllName, EntryPoint="CSharp_IEME_enumerateMediaKeySystems__SWIG_2")]
		public static extern int IEME_enumerateMediaKeySystems__SWIG_2(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_new_IEventListener")]
		public static extern IntPtr new_IEventListener();

		[DllImport(DllName, EntryPoint="CSharp_delete_IEventListener")]
		public static extern void delete_IEventListener(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_IEventListener_onMessage")]
		public static extern void IEventListener_onMessage(HandleRef jarg1, string jarg2, int jarg3, string jarg4);

		[DllImport(DllName, EntryPoint="CSharp_IEventListener_onKeyStatusesChange")]
		public static extern void IEventListener_onKeyStatusesChange(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_IEventListener_onRemoveComplete")]
		public static extern void IEventListener_onRemoveComplete(HandleRef jarg1, string jarg2);

		/// <summary>
		/// The three delegates are the managed callbacks the native listener calls. The managed
		/// side must keep them referenced for as long as the native object can call them, because
		/// the marshalled function pointers do not keep them alive.
		/// </summary>
		[DllImport(DllName, EntryPoint="CSharp_IEventListener_director_connect")]
		public static extern void IEventListener_director_connect(HandleRef jarg1, IEventListener.SwigDelegateIEventListener_0 delegate0, IEventListener.SwigDelegateIEventListener_1 delegate1, IEventListener.SwigDelegateIEventListener_2 delegate2);

		[DllImport(DllName, EntryPoint="CSharp_new_KeyStatusMap__SWIG_0")]
		public static extern IntPtr new_KeyStatusMap__SWIG_0();

		[DllImport(DllName, EntryPoint="CSharp_new_KeyStatusMap__SWIG_1")]
		public static extern IntPtr new_KeyStatusMap__SWIG_1(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_delete_KeyStatusMap")]
		public static extern void delete_KeyStatusMap(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_size")]
		public static extern uint KeyStatusMap_size(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_empty")]
		public static extern bool KeyStatusMap_empty(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_Clear")]
		public static extern void KeyStatusMap_Clear(HandleRef jarg1);

		/// <summary>
		/// Key statuses travel as ints keyed by string; getitem and setitem index the map, while
		/// Add, ContainsKey and Remove mirror the dictionary calls.
		/// </summary>
		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_getitem")]
		public static extern int KeyStatusMap_getitem(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_setitem")]
		public static extern void KeyStatusMap_setitem(HandleRef jarg1, string jarg2, int jarg3);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_ContainsKey")]
		public static extern bool KeyStatusMap_ContainsKey(HandleRef jarg1, string jarg2);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_Add")]
		public static extern void KeyStatusMap_Add(HandleRef jarg1, string jarg2, int jarg3);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_Remove")]
		public static extern bool KeyStatusMap_Remove(HandleRef jarg1, string jarg2);

		/// <summary>
		/// Iteration uses a native cursor: the IntPtr from create_iterator_begin goes to
		/// get_next_key for each key and then to destroy_iterator, always with the same map handle.
		/// </summary>
		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_create_iterator_begin")]
		public static extern IntPtr KeyStatusMap_create_iterator_begin(HandleRef jarg1);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_get_next_key")]
		public static extern string KeyStatusMap_get_next_key(HandleRef jarg1, IntPtr jarg2);

		[DllImport(DllName, EntryPoint="CSharp_KeyStatusMap_destroy_iterator")]
		public static extern void KeyStatusMap_destroy_iterator(HandleRef jarg1, IntPtr jarg2);
	}
}
