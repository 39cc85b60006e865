/*
 * Binds the display-rotator library: support check, status read, orientation change and event
 * callback registration, plus a managed copy of the native status record.
 */
using Tizen.TV.System;
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

internal static partial class Interop
{
    internal static partial class DisplayRotator
    {
        [DllImport(Libraries.DisplayRotator, EntryPoint = "display_rotator_is_supported")]
        internal static extern bool IsSupported();

        /// <summary>
        /// status is a raw pointer to memory the caller provides; IntPtrToEventStruct reads the
        /// status layout from such a pointer.
        /// </summary>
        [DllImport(Libraries.DisplayRotator, EntryPoint = "display_rotator_get_status")]
        internal static extern int GetStatus(IntPtr status);

        [DllImport(Libraries.DisplayRotator, EntryPoint = "display_rotator_set_orientation")]
        internal static extern int SetOrientation(int orientation);

        [DllImport(Libraries.DisplayRotator, EntryPoint = "display_rotator_add_cb")]
        internal static extern int RegisterCallback(DisplayRotatorEventCallback callback, IntPtr data);

        [DllImport(Libraries.DisplayRotator, EntryPoint = "display_rotator_remove_cb")]
        internal static extern int UnRegisterCallback(DisplayRotatorEventCallback callback);

        /// <summary>
        /// The delegate must stay referenced while registered, and UnRegisterCallback needs the
        /// same delegate.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate bool DisplayRotatorEventCallback(IntPtr eventData, IntPtr data);
    }

    /// <summary>
    /// Field order and types must match the native status record, because the marshaller copies the
    /// fields sequentially.
    /// </summary>
    [Description("@So : libcapi-system-display-rotator.so.0@Function : get_size_of_display_rotator_status_t")]
    internal struct DisplayRotatorStatusStruct
    {
        internal Tizen.TV.System.DisplayRotator.DisplayRotatorStatus status;
        internal Tizen.TV.System.DisplayRotator.DisplayRotatorOrientation orientation;
        internal float angle;
    }

    internal static DisplayRotatorStatusStruct IntPtrToEventStruct(IntPtr unmanagedVariable)
    {
        // Copies the native bytes into a new managed value, so later native changes are not seen.
        DisplayRotatorStatusStruct result = Marshal.PtrToStructure<DisplayRotatorStatusStruct>(unmanagedVariable);
        return result;
    }
}
