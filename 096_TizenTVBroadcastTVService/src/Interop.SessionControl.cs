/*
 * Wraps four native session-control entry points from the TV service library. Open and Close
 * bracket a session, and OpenDebugTrace and CloseDebugTrace bracket a trace keyed by a
 * caller-supplied trace id. Each managed method forwards its call, writes the native return code
 * to the debug log and hands that code back unchanged, so callers decide what a nonzero value
 * means.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Broadcast.TVService
{
    internal class SessionControlBridge
    {
        [DllImport("libtvs-api-lite.so", EntryPoint = "SessionControl__Open")]
        static extern int SessionControl__Open();

        [DllImport("libtvs-api-lite.so", EntryPoint = "SessionControl__Close")]
        static extern int SessionControl__Close();

        [DllImport("libtvs-api-lite.so", EntryPoint = "SessionControl__OpenDebugTrace")]
        static extern int SessionControl__OpenDebugTrace(long traceId, ref SessionControlDebugInfo f);

        [DllImport("libtvs-api-lite.so", EntryPoint = "SessionControl__CloseDebugTrace")]
        static extern int SessionControl__CloseDebugTrace(long traceId);


        /// <summary>
        /// Values follow declaration order: INVALID is 0, C is 1 and CS is 2; OpenDebugTrace always
        /// sends CS.
        /// </summary>
        internal enum ESessionControl_ProgLang
        {
            SESSION_CONTROL_PROG_LANG_INVALID,
            SESSION_CONTROL_PROG_LANG_C,
            SESSION_CONTROL_PROG_LANG_CS
        }

        /// <summary>
        /// Passed by reference to the native call; under the default sequential layout the fields
        /// marshal in declared order, with the string as a pointer.
        /// </summary>
        internal struct SessionControlDebugInfo
        {
            internal int mySize;
            internal String stackTraceStr;
            internal ESessionControl_ProgLang progLang;
        }

        internal SessionControlBridge() { }

        internal int Open()
        {
            int rtn = SessionControl__Open();
            Logger.Debug(String.Format("SessionControl__Open() returned: rtn={0}", rtn));
            return rtn;
        }

        internal int Close()
        {
            int rtn = SessionControl__Close();
            Logger.Debug(String.Format("SessionControl__Close() returned: rtn={0}", rtn));
            return rtn;
        }

        internal int OpenDebugTrace(long traceId, String processName, String processId, String stackTrace)
        {
            SessionControlDebugInfo sessionControlDebugInfo = new SessionControlDebugInfo();

            // Marshal.SizeOf gives the unmanaged size of the struct as the marshaller lays it out,
            // not its managed size.
            sessionControlDebugInfo.mySize = Marshal.SizeOf(typeof(SessionControlDebugInfo));
            sessionControlDebugInfo.stackTraceStr = stackTrace;
            sessionControlDebugInfo.progLang = ESessionControl_ProgLang.SESSION_CONTROL_PROG_LANG_CS;

            int rtn = SessionControl__OpenDebugTrace(traceId, ref sessionControlDebugInfo);
            Logger.Debug(String.Format("SessionControl__OpenDebugTrace() returned: rtn={0}", rtn));
            return rtn;
        }

        internal int CloseDebugTrace(long traceId)
        {
            int rtn = SessionControl__CloseDebugTrace(traceId);
            Logger.Debug(String.Format("SessionControl__CloseDebugTrace() returned: rtn={0}", rtn));
            return rtn;
        }
    }

}
