/*
 * Wraps the native keystore calls behind an access check that is made once, at construction. The
 * constructor opens a Cynara session, reads the process's security label and user id, and throws
 * unless both required privileges are granted. After that, every public method forwards straight
 * to Interop.Internal and returns the native status widened to long, where zero means success.
 * Methods that return data copy the native buffer into managed memory before handing it back.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Tizen.TV.Security;
using Tizen.TV.Security.Privilege;
using Tizen.TV.Security.WalletKeystore.Interop;

namespace Tizen.TV.Security.WalletKeystore
{
    public class WalletKeystore
    {
        /// <summary>
        /// Holds the process's current security label, read once and passed to every access check.
        /// </summary>
        private string smackLabel;
        /// <summary>
        /// Stays empty; every check passes it as the client session.
        /// </summary>
        private string clientSession = "";
        private string uid;
        /// <summary>
        /// Set only after the Cynara session opens, so the finalizer closes a session only when one
        /// was opened.
        /// </summary>
        private bool cynaraInitialized = false;
        private const string platformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        private const string keystorePrivilege = "http://developer.quavilor.com/privilege/keystore";
        /// <summary>
        /// Any result other than access allowed, including an error code, ends in
        /// MethodAccessException carrying the privilege name.
        /// </summary>
        private void PrivilegeChecker(string privilege)
        {
            if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege) != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
            {
                throw new MethodAccessException(privilege);
            }
        }
        public WalletKeystore()
        {
            // Fails before any state is set; cynaraInitialized stays false, so the finalizer will
            // not close a session that never opened.
            if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                throw new Exception("Cynara Initialization Fail");
            }
            cynaraInitialized = true;
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            uid = Cynara.GetUid();
            // The platform privilege is checked first, and on denial the session is closed here
            // before throwing.
            if (Cynara.CynaraCheck(smackLabel, clientSession, uid, platformPrivilege) != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
            {
                Cynara.CynaraFinish();
                throw new MethodAccessException(platformPrivilege);
            }
            // The keystore privilege is checked last, and a denial throws out of the constructor.
            PrivilegeChecker(keystorePrivilege);
        }
        ~WalletKeystore()
        {
            if (cynaraInitialized)
            {
                Cynara.CynaraFinish();
            }
        }

        /// <summary>
        /// No method checks privileges per call; the constructor's checks are the only gate.
        /// </summary>
        public IntPtr InitKeystoreCtx(uint index)
        {
            return Internal.InitKeystoreCtx(index);
        }
        public void DestroyKeystoreCtx(IntPtr context)
        {
            Internal.DestroyKeystoreCtx(context);
        }
        public long RestoreKeystoreSeed(IntPtr context, byte[] seed, int seed_size)
        {
            return Internal.RestoreKeystoreSeed(context, seed, seed_size);
        }
        public long RestoreKeystoreMnemonic(IntPtr context, string mnemonic, int mnemonic_size)
        {
            return Internal.RestoreKeystoreMnemonic(context, mnemonic, mnemonic_size);
        }
        public long GenerateKeystoreSeed(IntPtr context, int seed_size)
        {
            return Internal.GenerateKeystoreSeed(context, seed_size);
        }
        public unsafe long GetMnemonicPhrase(IntPtr context, out string mnemonic, out int mnemonic_size)
        {
            int                 msize;
            byte*               m;
            // Passing the addresses of locals lets the native side fill m and msize; neither is
            // read unless the status is zero.
            long ret = Internal.GetMnemonicPhrase(context, &m, &msize);

            if (ret != 0)
            {
                mnemonic = "";
                mnemonic_size = 0;
                return ret;
            }

            // Copies exactly msize bytes into managed memory before the native buffer is freed
            // below; for example, msize 70 yields a 70-byte array. The text is then decoded with
            // Encoding.Default.
            byte[] buffer = new byte[msize];
            IntPtr destination = new IntPtr(m);
            Marshal.Copy(destination, buffer, 0, msize);

            mnemonic = Encoding.Default.GetString(buffer);
            // The buffer is freed only after the copy and decode, so nothing reads released native
            // memory.
            Internal.MemoryFree(m);
            mnemonic_size = msize;
            return ret;
        }
        public long SetHDPath(IntPtr context, uint account, uint chain, uint address)
        {
            return Internal.SetHDPath(context, account, chain, address);
        }
        public unsafe long GetHDAddress(IntPtr context, uint coin, ref byte[] address, out int address_size)
        {
            int                 msize;
            byte*               m;
            long ret = Internal.GetHDAddress(context, coin, &m, &msize);

            // On failure, address is left as the caller passed it in, and only the size is reset
            // to zero.
            if (ret != 0)
            {
                address_size = 0;
                return ret;
            }

            // Replaces the caller's array with a new one sized to the native result, so the length
            // of the array passed in does not matter.
            address = new byte[msize];
            IntPtr destination = new IntPtr(m);
            Marshal.Copy(destination, address, 0, msize);

            address_size = msize;
            return ret;
        }
        public unsafe long SignTransaction(IntPtr context, uint coin, byte[]trx, int trx_size, ref byte[] sign, out int sign_size)
        {
            int                 msize;
            byte*               m;
            // trx is pinned and read for trx_size bytes, and the signature comes back through m
            // and msize in the same way as the address above.
            long ret = Internal.SignTransaction(context, coin, trx, trx_size, &m, &msize);

            if (ret != 0)
            {
                sign_size = 0;
                return ret;
            }

            // As with the address, a fresh array of msize bytes replaces whatever the caller
            // passed in.
            sign = new byte[msize];
            IntPtr destination = new IntPtr(m);
            Marshal.Copy(destination, sign, 0, msize);

            sign_size = msize;
            return ret;
        }
        public long IsCorrectMnemonicPhrase(IntPtr context, string mnemonic, int mnemonic_size)
        {
            return Internal.IsCorrectMnemonicPhrase(context, mnemonic, mnemonic_size);
        }
        /// <summary>
        /// The PIN marshals like the mnemonic, as a single-byte null-terminated copy with its
        /// length passed alongside.
        /// </summary>
        public long SavePinNumber(IntPtr context, string pin, int pin_size)
        {
            return Internal.SavePinNumber(context, pin, pin_size);
        }
        /// <summary>
        /// The raw native status is returned unchanged, with no mapping to a boolean.
        /// </summary>
        public long IsCorrectPinNumber(IntPtr context, string pin, int pin_size)
        {
            return Internal.IsCorrectPinNumber(context, pin, pin_size);
        }
    }
}
