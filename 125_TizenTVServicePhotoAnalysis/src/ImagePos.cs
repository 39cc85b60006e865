using System.Runtime.InteropServices;

namespace Tizen.TV.Service.PhotoAnalysis
{
    /// <summary>
    /// Base data structure to store Image Position.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    [StructLayout(LayoutKind.Sequential)]
    public struct ImagePos
    {
        /// <summary>
        /// Starting X position [-1.0 ~ +1.0]
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public float StartX;

        /// <summary>
        /// Starting Y position [-1.0 ~ +1.0]
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public float StartY;

        /// <summary>
        /// Ending X position [-1.0 ~ +1.0]
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public float EndX;

        /// <summary>
        /// ENding Y position [-1.0 ~ +1.0]
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public float EndY;
    } ;
}
