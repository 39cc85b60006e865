using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
namespace Tizen.TV.Security.SecureIME
{
    internal class Library {
        internal const string Name = "/usr/lib/libsecureime.so";
    }

    /// <summary>
    /// @since_tizen 3.0
    /// <para>
    /// Class for SecureIME Client APIs </para>
    /// </summary>
    public class API
    {
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CsapiSIMEcreate([In] int iType,
            [In] int iMethod,
            [In] int uMinLen,
            [In] int uMaxLen,
            [In] byte[] publicKey,
            [In] int uNLen,
            [In] int uELen,
            [In] byte[] privateData,
            [In] int dataLen);

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CsapiSIMEevent([In, MarshalAs(UnmanagedType.LPStr)] string keycode,
            out int rawInputLen,
            out int isCloseNeeded);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern int CsapiSIMEgetdata(out byte* encryptedKey,
            out int encryptedKeyLen,
            out byte* ecryptedData,
            out int encryptedDataLen,
            out int rawInputLen);

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern int CsapiSIMEdecryptWithRSAKeyPair([In]byte[] pubKey,
            [In]int pubKeyLen,
            [In]byte[] privKey,
            [In]int privKeyLen,
            [In]int privDataLen,
            [In]byte[] encryptedKey,
            [In]int encryptedKeyLen,
            [In]byte[] encryptedData,
            [In]int encryptedDataLen,
            out byte* plainTxt,
            out int plainTxtLen);

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CsapiSIMEclose();

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern int CsapiSIMEfreemem([In]byte* buffer);

        static string privilegeName;
        static string smackLabel;
        static string uid;
        static string clientSession;
        /// <summary>
        /// As in the secure storage wrapper, this static instance fills the shared static fields
        /// that the privilege check reads.
        /// </summary>
        static private API privChecker = new API();

        /// <summary>
        /// Constructor for class
        /// </summary>
        public API()
        {
            privilegeName = "http://tizen.org/privilege/internal/default/platform";
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Privilege.Cynara.GetUid();
            clientSession = "";
            if (0 != Privilege.Cynara.CynaraInitialize(false))
                throw new Exception("Cynara Initialization Fail");
        }
        /// <summary>
        /// Destructor for class
        /// </summary>
        ~API()
        {
            Privilege.Cynara.CynaraFinish();
        }
        /// <summary>
        /// @brief Check the privilege for Class
        /// @since_tizen 3.0
        /// </summary>
        private void SecureIMECheckPrivilege()
        {
            int ret = Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
            // Unlike the other wrappers, a denial is not logged here before the throw.
            if (ret != 2) // 2 is API_ACCESS_ALLOWED
            {
                throw new System.MethodAccessException("Only allowed for platform level privileged app");
            }
        }
        /// <summary>
        /// @brief Create Secure Input Method Editor (SIME) object
        /// Before this call, SecureIME opener component have to provide a secure IME keymap.
        /// @since_tizen 3.0
        /// <para>
        /// This API can be used only by privileged applications.
        /// </para>
        /// </summary>
        /// <param name="iType">: Input type
        /// <para>         1. 1 for SIME_TYPE_QWERTY : normal keyboard as IM,
        /// </para>
        /// <para>         2. 2 for SIME_TYPE_NUMBER : similar to number keypad </para>
        /// </param>
        /// <param name="iMethod">: Operation Method
        /// 1. 1 for SIME_METHOD_WHITE : just drop non-whitelist character
        /// 2. 2 for METHOD_ASTERISK : insert asterisk (*), when any black character occurs</param>
        /// <param name="uMinLen">Minimum buffer length</param>
        /// <param name="uMaxLen">Maximum buffer length</param>
        /// <param name="publicKey">To encrypt buffer</param>
        /// <param name="ge">use shared key establishment schemes(ECDH)</param>
        /// <param name="privateData">Buffer to be encrypted</param>
        /// <returns>
        /// 1. 0 if OK, otherwise the error code of the native call.
        /// </returns>
        public static int CreateSIME(int iType, int iMethod, int uMinLen, int uMaxLen, byte[] publicKey, byte[] ge, byte[] privateData)
        {
            int ret = 0;
            privChecker.SecureIMECheckPrivilege();
            // The native create call takes one buffer holding the public key immediately followed
            // by ge, plus each part's length. For example, a 65-byte key and a 3-byte ge give a
            // 68-byte buffer, with ge starting at index 65.
            byte[] pubKeyWithGE = new byte[publicKey.Length + ge.Length];
            int count = 0;
            for (; count <= publicKey.Length - 1; count++)
            {
                pubKeyWithGE[count] = publicKey[count];
            }
            for (int i = 0; i <= ge.Length - 1; ++i, ++count)
            {
                pubKeyWithGE[count] = ge[i];
            }
            Log.Info("SIME", "pubKeyWithGE len = " + pubKeyWithGE.Length);
            // Logs ge[0] to ge[2] only when ge holds at least 3 bytes.
            if (ge.Length >= 3)
                Log.Info("SIME", "GE0" + ge[0] + "GE1" + ge[1] +"GE2" + ge[2]);
            ret = CsapiSIMEcreate(iType, iMethod, uMinLen, uMaxLen, pubKeyWithGE, publicKey.Length, ge.Length, privateData, privateData.Length);
            return ret;
        }

        /// <summary>
        /// @brief Process KeyEvent, like keyboard event.
        /// @since_tizen 3.0
        /// <para>
        /// This API can be used only by privileged applications.
        /// </para></summary>
        /// <param name="keyname">Keyname. In Tizen2.4, it means system event code like
        /// <para>         SDK EVENT_DIGIT_* or EVENT_CHAR_*. </para>
        ///  <para>        Application must not call this API with real key on remote controller.
        /// </para></param>
        /// <returns>
        /// 1. 0 on success, otherwise the error code of the native call. </returns>
        public static int ProcessKeyEvent(string keyname, out int closeNeeded)
        {
            int ret = 0;
            privChecker.SecureIMECheckPrivilege();
            ret = CsapiSIMEevent(keyname, out int rawInputLen, out int isCloseNeeded);
            // rawInputLen from the native call is only logged. Callers receive only the close
            // flag.
            closeNeeded = isCloseNeeded;
            Log.Info("SIME", "rawInputLen: " + rawInputLen + ", closeNeeded: " + closeNeeded);
            return ret;
        }
        /// <summary>
        /// @brief Extract key share and encrypted buffer
        /// <para>
        /// After calling this API, SIME instance should be deallocated.
        /// </para>
        /// <para>
        /// If it hasn't been, key information can be exposed simply using this interface.
        /// </para>
        /// @since_tizen 3.0
        /// <para>
        /// This API can be used only by privileged applications.
        /// </para></summary>
        /// <param name="bufferOfEncryptedKey">Encrypted key</param>
        /// <param name="bufferOfEncryptedData">Encrypted Data</param>
        /// <param name="rawInputLen">Raw InputLength</param>
        /// <returns>
        /// 1. 0 on success, otherwise the error code of the native call. </returns>
        public unsafe static int GetData(out byte[] bufferOfEncryptedKey, out byte[] bufferOfEncryptedData, out int rawInputLen)
        {
            int ret = 0;
            privChecker.SecureIMECheckPrivilege();
            byte* encryptedKey;
            int encryptedKeyLen;
            byte* encryptedData;
            int encryptedDataLen;
            // On a non-zero return code the outputs are empty. The copies below assume the native
            // side filled them in.
            ret = CsapiSIMEgetdata(out encryptedKey, out encryptedKeyLen, out encryptedData, out encryptedDataLen, out int simeRawInputLen);
            rawInputLen = simeRawInputLen;
            if (ret != 0)
            {
                bufferOfEncryptedKey = new byte[0];
                bufferOfEncryptedData = new byte[0];
                return ret;
            }
            bufferOfEncryptedKey = new byte[encryptedKeyLen];
            IntPtr encryptedKeyPtr = new IntPtr(encryptedKey);
            Marshal.Copy(encryptedKeyPtr, bufferOfEncryptedKey, 0, encryptedKeyLen);
            // Each native buffer is freed right after its copy with the library's free routine. If
            // a copy throws, that buffer and any later ones are not freed.
            CsapiSIMEfreemem(encryptedKey);
            bufferOfEncryptedData = new byte[encryptedDataLen];
            IntPtr encryptedDataPtr = new IntPtr(encryptedData);
            Marshal.Copy(encryptedDataPtr, bufferOfEncryptedData, 0, encryptedDataLen);
            CsapiSIMEfreemem(encryptedData);
            Log.Info("SIME", "encryptedKeyLen" + encryptedKeyLen + "encryptedDataLen" + encryptedDataLen + "rawInputLen" + simeRawInputLen);
            StringBuilder stringKey = new StringBuilder();

            // Both buffers are hex-encoded for the log, two uppercase digits per byte. For
            // example, bytes 0x0A 0xFF log as "0AFF".
            for (int i = 0; i < bufferOfEncryptedKey.Length; i++)
            {
                stringKey.Append(string.Format("{0:X2}", bufferOfEncryptedKey[i]));
            }
            Log.Info("SIME", "ENCRYPTEDKEY = " + stringKey.ToString());
            StringBuilder stringData = new StringBuilder();
            for (int i = 0; i < bufferOfEncryptedData.Length; i++)
            {
                stringData.Append(string.Format("{0:X2}", bufferOfEncryptedData[i]));
            }
            Log.Info("SIME", "bufferOfEncryptedData = " + stringData.ToString());
            return ret;
        }

        /// <summary>
        /// @brief Decrypt encryptedKey and encryptedData with Signature of tuner reference server and SIME key.
        /// @since_tizen 3.0
        /// <para>
        /// This API can be used only by privileged applications.
        /// </para></summary>
        /// <param name="pubKey">Public RSA key</param>
        /// <param name="privKey">Private RSA Key</param>
        /// <param name="privDataLen">Length of private data</param>
        /// <param name="encryptedKey">Encrypted Key</param>
        /// <param name="encryptedData">Encrypted Data</param>
        /// <param name="plainTxt">Result of decryption</param>
        /// <returns>
        /// 1. 0 on success, otherwise the error code of the native call. </returns>
        public unsafe static int DecryptWithRSAKeyPair(ref byte[] pubKey, ref byte[] privKey, int privDataLen, ref byte[] encryptedKey, ref byte[] encryptedData, out byte[] plainTxt)
        {
            int ret = 0;
            privChecker.SecureIMECheckPrivilege();

            // Lengths are taken from the arrays themselves. privDataLen is the only length the
            // caller supplies directly.
            ret = CsapiSIMEdecryptWithRSAKeyPair(pubKey, pubKey.Length, privKey, privKey.Length, privDataLen, encryptedKey, encryptedKey.Length,
                encryptedData, encryptedData.Length, out byte* decryptedData, out int decryptedDataLen);
            // As in GetData, the result is copied and freed only when ret is 0.
            if (ret != 0)
            {
                plainTxt = new byte[0];
                return ret;
            }
            plainTxt = new byte[decryptedDataLen];
            IntPtr decryptedPtr = new IntPtr(decryptedData);
            Marshal.Copy(decryptedPtr, plainTxt, 0, decryptedDataLen);
            CsapiSIMEfreemem(decryptedData);
            return ret;
        }

        /// <summary>
        /// @brief Delete Secure Input Method Editor (SIME) object, After using the SIME, you should delete it.
        /// @since_tizen 3.0
        /// <para>
        /// This API can be used only by privileged applications.
        /// </para>
        /// </summary>
        /// <returns>
        /// 1. 0 on success, otherwise the error code of the native call. </returns>
        public static int DeleteSIME()
        {
            // Closing goes through the privilege check like every other entry point.
            int ret = 0;
            privChecker.SecureIMECheckPrivilege();
            ret = CsapiSIMEclose();
            return ret;
        }
    }
}
