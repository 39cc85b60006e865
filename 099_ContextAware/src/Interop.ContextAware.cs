/*
 * Declares the P/Invoke entry points into the native context-aware library named by
 * Libraries.Bridge. They cover service start and stop, source and model selection, channel-list
 * queries and removals, and channel-change callbacks. They also cover generic read, write,
 * request, subscribe and unsubscribe calls keyed by a subject string. Each extern binds one
 * exported function by its EntryPoint name, with enums passed as their underlying int. A managed
 * delegate passed to native code must stay referenced for as long as the native side may call it.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.ContextAware;

internal static partial class Interop
{
    internal static partial class BridgeAPI
    {
        /// <summary>
        /// A bool result uses the default marshaling, a four-byte integer where any nonzero value
        /// reads as true.
        /// </summary>
        [DllImport(Libraries.Bridge, EntryPoint = "CS_InitService")]
        internal static extern bool CS_InitService();

        [DllImport(Libraries.Bridge, EntryPoint = "CS_FiniService")]
        internal static extern bool CS_FiniService();

        [DllImport(Libraries.Bridge, EntryPoint = "CS_SetSourceAndModel")]
        internal static extern bool CS_SetSourceAndModel(ContextAwareSrcType SrcType, ContextAwareModelType ModelType);

        /// <summary>
        /// Both arguments are passed by reference so the native side can write the current source
        /// and model back into them.
        /// </summary>
        [DllImport(Libraries.Bridge, EntryPoint = "CS_GetSourceAndModel")]
        internal static extern bool CS_GetSourceAndModel(ref ContextAwareSrcType SrcType, ref ContextAwareModelType ModelType);

        /// <summary>
        /// Size is passed by reference, so the native call can report a count back alongside the
        /// returned text.
        /// </summary>
        [DllImport(Libraries.Bridge, EntryPoint = "CS_GetChannelList")]
        internal static extern string CS_GetChannelList(ref int Size);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_GetCurrentChannelInfo")]
        internal static extern string CS_GetCurrentChannelInfo();

        [DllImport(Libraries.Bridge, EntryPoint = "CS_RemoveChannelFromList")]
        internal static extern bool CS_RemoveChannelFromList(int Major, int Minor, ContextAwareSrcExtType SrcExtType);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_RemoveChannelFromListWithServiceID")]
        internal static extern bool CS_RemoveChannelFromListWithServiceID(int Major, int Minor, string ServiceID, ContextAwareSrcExtType SrcExtType);

        internal delegate void ChannelChangedCallback(ContextAwareEventType EventType, string EventData, int EventSize, IntPtr UserData);

        /// <summary>
        /// The delegate is turned into a native function pointer. If this argument is the only
        /// reference to it, the garbage collector may reclaim it while native code still holds the
        /// pointer.
        /// </summary>
        [DllImport(Libraries.Bridge, EntryPoint = "CS_RegisterChannelCallback")]
        internal static extern bool CS_RegisterChannelCallback(ChannelChangedCallback Callback, IntPtr UserData);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_UnRegisterChannelCallback")]
        internal static extern bool CS_UnRegisterChannelCallback();

        [DllImport(Libraries.Bridge, EntryPoint = "CS_SetFirstscreenAction")]
        internal static extern void CS_SetFirstscreenAction(string componentId, string jsonData);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_ContextAware_Read")]
        internal static extern string CS_ContextAware_Read(string subjectId, string inputJson);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_ContextAware_Write")]
        internal static extern void CS_ContextAware_Write(string subjectId, string inputJson);

        internal delegate void RequestCallback(string Subject, string EventData, IntPtr UserData);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_ContextAware_Request")]
        internal static extern bool CS_ContextAware_Request(string subjectId, string inputJson, RequestCallback Callback, IntPtr UserData);

        internal delegate void SubscribeCallback(string Subject, string EventData, IntPtr UserData);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_ContextAware_Subscribe")]
        internal static extern bool CS_ContextAware_Subscribe(string subjectId, SubscribeCallback Callback, IntPtr UserData);

        [DllImport(Libraries.Bridge, EntryPoint = "CS_ContextAware_Unsubscribe")]
        internal static extern bool CS_ContextAware_Unsubscribe(string subjectId, SubscribeCallback Callback, IntPtr UserData);
    }
}
