using System;

using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService
{
    /// <summary>
    /// SignalCallbackObject class to be passed to ITVService's Subscribe(), only for backward compatibility.
    /// SignalCallbackObject class will be removed in API3.4.
    /// </summary>
    public delegate int SignalCallbackObject(SignalType type, Profile profile, ushort screenid, SignalData signaldata, object userdata);

    /// <summary>
    /// Receives an IPC message id and a raw native pointer to its payload; the pointer is only
    /// meaningful for the message type the id names.
    /// </summary>
    internal delegate void IPCCallbackFunction(int messageid, IntPtr data);

    /// <summary>
    /// The members take the default values 0 upward in declaration order, so inserting or
    /// reordering one shifts every later value sent over IPC.
    /// </summary>
    internal enum EIPCMessageType : int
    {
        IPC_MESSAGE_SIGNAL,
        IPC_MESSAGE_PIPELINE_EVENT,
        IPC_MESSAGE_DATA,
        IPC_MESSAGE_PROGRAM,
        IPC_MESSAGE_SECTION,
        IPC_MESSAGE_TEXTDATA,
        IPC_MESSAGE_DSM,
        IPC_MESSAGE_COPY_PROTECTION,
        IPC_MESSAGE_PESDATA,
        IPC_MESSAGE_EXPESDATA,
        IPC_MESSAGE_HT,
        IPC_MESSAGE_ATSC3SIGNALLING,
        IPC_MESSAGE_ATSC3MPD,
        IPC_MESSAGE_ATSC3LINKAGE,
        /// <summary>
        /// Marks the end of the list and counts the message types before it; keep it last when
        /// adding a member.
        /// </summary>
        IPC_MESSAGE_MAX
    }
}
