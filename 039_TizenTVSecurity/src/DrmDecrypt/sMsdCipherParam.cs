namespace Tizen.TV.Security.DrmDecrypt
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    /// <summary>
    /// Structure of ms cipher param.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Description("@So : libdrmdecrypt.so.0@Function : get_size_of_msd_cipher_param_s")]
    public struct sMsdCipherParam
    {
        /// <summary>
        /// MsdCipherAlgorithm
        /// </summary>
        public eMsdCipherAlgorithm algorithm; //enum

        /// <summary>
        /// MsdMediaFormat
        /// </summary>
        public eMsdMediaFormat format;  //enum

        /// <summary>
        /// MsdCipherPhase
        /// </summary>
        public eMsdCipherPhase phase;     //enum

        /// <summary>
        /// Indication flag whether to use output_buffer (TRUE) or overrwrite the source data for output (FALSE).
        /// If the output data type is SECURE mode, you need to make it TRUE.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool buseoutbuf;

        /// <summary>
        /// Key ID Pointer.
        /// </summary>
        public unsafe byte* pkid;

        /// <summary>
        /// Key ID Length.
        /// </summary>
        public uint ukidlen;

        /// <summary>
        /// Input source data pointer.
        /// </summary>
        public unsafe byte* pdata;

        /// <summary>
        /// Input source data length.
        /// </summary>
        public uint udatalen;

        /// <summary>
        /// Output source data pointer.
        /// </summary>
        public unsafe byte* poutbuf;

        /// <summary>
        /// Output source data length.
        /// </summary>
        public uint uoutbuflen;

        /// <summary>
        /// IV value pointer.
        /// </summary>
        public unsafe byte* piv;

        /// <summary>
        /// IV value length.
        /// </summary>
        public uint uivlen;

        /// <summary>
        /// Frame offsets Pointer.
        /// For Secure Mode, it is a pointer for offset between matadata and data.
        /// </summary>
        public IntPtr psubdata;

        /// <summary>
        /// Frame offsets Pointer.
        /// It is used for send multiple frame.
        /// </summary>
        public IntPtr psplitoffsets;

        /// <summary>
        /// Indication pattern use
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool busepattern;

        /// <summary>
        /// uCrypt byte block.
        /// </summary>
        public uint uCrypt_byte_block;

        /// <summary>
        /// uSkip byte block.
        /// </summary>
        public uint uSkip_byte_block;
    }
}
