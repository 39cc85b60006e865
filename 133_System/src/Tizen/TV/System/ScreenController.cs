using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.System
{
    /// <summary>
    /// The screen's rotation as the display rotator reports it; an instance serves one query and is
    /// disposed after it.
    /// </summary>
    public class ScreenController : IDisposable
    {
        public static ScreenController Instance() => new ScreenController();

        /// <summary>
        /// The rotation angle in degrees, 0 when the rotator gives no status.
        /// </summary>
        public int GetCurrentAngle()
        {
            IntPtr statusPtr = Marshal.AllocHGlobal(Marshal.SizeOf<Interop.DisplayRotatorStatusStruct>());
            try
            {
                return Interop.DisplayRotator.GetStatus(statusPtr) == 0 ? (int)Interop.IntPtrToEventStruct(statusPtr).angle : 0;
            }
            finally
            {
                Marshal.FreeHGlobal(statusPtr);
            }
        }

        public void Dispose()
        {
        }
    }
}
