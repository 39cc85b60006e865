/*
 * Declares the native entry points of the shared keystore library that WalletKeystore forwards to.
 * InitKeystoreCtx returns a context pointer. That pointer is the first argument of every other
 * call and is released by DestroyKeystoreCtx. Every call returns an int status, which the wrapper
 * treats as success only when it is zero. Calls that produce data hand back a native buffer and
 * its length through pointer-to-pointer out parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.WalletKeystore.Interop
{
    internal static class Internal
    {
        /// <summary>
        /// Returns the native context handle for the given index; the wrapper passes it through
        /// without checking it against IntPtr.Zero.
        /// </summary>
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "InitKeystoreCtx")]
        internal static extern IntPtr InitKeystoreCtx([In] uint index);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DestroyKeystoreCtx")]
        internal static extern int DestroyKeystoreCtx([In] IntPtr context);
        /// <summary>
        /// The byte array is pinned and passed as a pointer to its first element, so seed_size must
        /// not exceed seed.Length.
        /// </summary>
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RestoreKeystoreSeed")]
        internal static extern int RestoreKeystoreSeed([In] IntPtr instance, [In] byte[] seed, [In] int seed_size);
        /// <summary>
        /// LPStr marshals the string as a null-terminated single-byte copy, and its length also
        /// travels separately in mnemonic_size.
        /// </summary>
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RestoreKeystoreMnemonic")]
        internal static extern int RestoreKeystoreMnemonic([In] IntPtr instance, [In, MarshalAs(UnmanagedType.LPStr)] string mnemonic, [In] int mnemonic_size);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GenerateKeystoreSeed")]
        internal static extern int GenerateKeystoreSeed([In] IntPtr context, [In] int seed_size);
        /// <summary>
        /// Native code writes a buffer pointer and its byte count through the two out pointers, and
        /// the wrapper reads them only after a zero status.
        /// </summary>
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMnemonicPhrase")]
        internal static extern unsafe int GetMnemonicPhrase([In] IntPtr context, [Out] byte **mnemonic, [Out] int *mnemonic_size);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetHDPath")]
        internal static extern int SetHDPath([In] IntPtr context, [In] uint account, [In] uint chain, [In] uint address);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetHDAddress")]
        internal static extern unsafe int GetHDAddress([In] IntPtr context, [In] uint coin, [Out] byte **address, [Out] int *address_size);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SignTransaction")]
        internal static extern unsafe int SignTransaction([In] IntPtr context, [In] uint coin, [In] byte[] trx, [In] int trx_size ,[Out] byte **sign, [Out] int *sign_size);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IsCorrectMnemonicPhrase")]
        internal static extern int IsCorrectMnemonicPhrase([In] IntPtr context, [In, MarshalAs(UnmanagedType.LPStr)] string mnemonic, [In] int mnemonic_size);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SavePinNumber")]
        internal static extern int SavePinNumber([In] IntPtr context, [In, MarshalAs(UnmanagedType.LPStr)] string pin, [In] int pin_size);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IsCorrectPinNumber")]
        internal static extern int IsCorrectPinNumber([In] IntPtr context, [In, MarshalAs(UnmanagedType.LPStr)] string pin, [In] int pin_size);
        /// <summary>
        /// Releases a buffer handed out through one of the byte** out parameters; the wrapper calls
        /// it after copying the mnemonic.
        /// </summary>
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl, EntryPoint = "MemoryFree")]
        internal static extern unsafe int MemoryFree([In] byte *buffer);
    }
    internal static class Library
    {
        /// <summary>
        /// The path is absolute, so the loader opens this exact file instead of searching the
        /// library directories.
        /// </summary>
        internal const string Name = "/opt/usr/apps/Ddrm/wallet-keystore/lib/libwallet-keystore.so";
    }
}
