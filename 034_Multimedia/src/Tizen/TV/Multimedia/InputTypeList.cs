using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Structure for list of supported input types.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct InputTypeList
    {
        /// <summary>
        /// Count of the list
        /// </summary>
        public int count;
        /// <summary>
        /// Marshaled as a sequential struct; count gives how many entries of type are valid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public EncoderInputType[] type;
    }
}
