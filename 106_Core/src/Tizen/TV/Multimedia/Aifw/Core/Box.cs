using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// Box structure used for face detection.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Box
    {
        /// <summary>
        /// Box x point
        /// </summary>
        public int x;
        /// <summary>
        /// Box y point
        /// </summary>
        public int y;
        /// <summary>
        /// Box width
        /// </summary>
        public int width;
        /// <summary>
        /// Box height
        /// </summary>
        public int height;
    }
}
