/*
 * Wraps the native hybrid info library: each method calls one exported C function and converts its
 * result to managed types. Program data is reached through an opaque handle obtained from
 * GetPresentProgram; the title, thumbnail, start time and duration getters read from that handle,
 * and ProgramDispose releases it. Strings come back as native buffers that are copied and then
 * freed through CMemoryFree. Subscribe and Unsubscribe pass a managed callback to the native
 * program change notification.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.ItvsHybridInfo.Library;

namespace Tizen.TV.Broadcast.ItvsHybridInfo
{
internal class ItvsHybridInfoConnection
{
    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "HCProgramAPIGetPresentProgram", CallingConvention = CallingConvention.Cdecl)]
    unsafe static extern int HCProgramAPIGetPresentProgram(UInt64 serviceID, IntPtr* program);

    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "HCProgramDispose", CallingConvention = CallingConvention.Cdecl)]
    static extern void HCProgramDispose(IntPtr program);

    /// <summary>
    /// Releases a buffer the library allocated; here it is used for the strings returned by the
    /// title and thumbnail calls.
    /// </summary>
    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "CMemoryFree", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr CMemoryFree(IntPtr inHandle);

    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "HCProgramTitle", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr HCProgramTitle(IntPtr inHandle);

    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "HCProgramGetThumbnailUrl", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr HCProgramGetThumbnailUrl(IntPtr inHandle, int imageType);

    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "HCProgramStartTime", CallingConvention = CallingConvention.Cdecl)]
    static extern UInt32 HCProgramStartTime(IntPtr inHandle);

    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "HCProgramDuration", CallingConvention = CallingConvention.Cdecl)]
    static extern UInt32 HCProgramDuration(IntPtr inHandle);

    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "SubscribeProgramChange", CallingConvention = CallingConvention.Cdecl)]
    static extern void SubscribeProgramChange(CallbackFunction cb);

    [DllImport(Library.Library.ItvsHybridInfoLibFile, EntryPoint = "UnSubscribeProgramChange", CallingConvention = CallingConvention.Cdecl)]
    static extern void UnSubscribeProgramChange();

    internal delegate void CallbackFunction();

    internal unsafe (bool, IntPtr) GetPresentProgram(UInt64 serviceID)
    {
        IntPtr program = IntPtr.Zero;

        // The native call writes the handle into program; the flag is true only when it returns
        // exactly 1, and the handle is returned whatever the result.
        int ret = HCProgramAPIGetPresentProgram(serviceID, &program);

        return(ret == 1, program);
    }

    internal void ProgramDispose(IntPtr ptr)
    {
        HCProgramDispose(ptr);
    }

    internal string ProgramTitle(IntPtr ptr)
    {
        IntPtr ptrString = HCProgramTitle(ptr);
        // The text is copied into managed memory before the native buffer is freed on the next
        // line; reversing the order would read freed memory. A zero pointer yields null.
        string title = Marshal.PtrToStringAnsi(ptrString);
        CMemoryFree(ptrString);

        return title;
    }

    internal string ProgramThumbnailUrl(IntPtr ptr, int imageType)
    {
        IntPtr ptrString = HCProgramGetThumbnailUrl(ptr, imageType);
        string title = Marshal.PtrToStringAnsi(ptrString);
        CMemoryFree(ptrString);

        return title;
    }

    internal UInt64 ProgramStartTime(IntPtr ptr)
    {
        // The native value is 32-bit and is widened to UInt64 unchanged, so 4294967295 stays
        // 4294967295.
        UInt32 startTime = HCProgramStartTime(ptr);
        Interop.Logger.Debug("ProgramStartTime dur=" + startTime.ToString());
        return startTime;
    }

    internal Int64 ProgramDuration(IntPtr ptr)
    {
        // Widening the unsigned 32-bit value to Int64 keeps it non-negative.
        Int64 duration = (long)HCProgramDuration(ptr);
        Interop.Logger.Debug("ProgramDuration dur=" + duration.ToString());
        return duration;
    }

    internal void Subscribe(CallbackFunction cb)
    {
       SubscribeProgramChange(cb);
    }

    internal void Unsubscribe()
    {
        UnSubscribeProgramChange();
    }
}
}
