using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Structure for the parameter of the encoder.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct EncoderParam
    {
        /// <summary>
        /// Type of the encoder
        /// </summary>
        public EncoderType type;        //encoder codec type - h264, ...

        /// <summary>
        /// Input buffer allocation mode
        /// </summary>
        public EncoderInputType input_type; 
    }
}
