using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Structure for a list of supported encoder types.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TypeList
    {
        /// <summary>
        /// Count of the list
        /// </summary>
        public int count;
        /// <summary>
        /// count gives how many entries of type are valid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public EncoderType[] type;
    }
}
