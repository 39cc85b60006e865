/*
 * Exposes deprecated static event calls that each first run a platform privilege check through the
 * Cynara security service, then either forward to a native library or return 0. CheckPrivilege
 * reads the process's security label from /proc, fetches the user id, and asks Cynara whether that
 * label and user hold the platform privilege. Only WaitEvent reaches native code, through the
 * Interop.Lwipc binding to the LwipcWaitEvent entry in liblwipc.so. SystemFW is an empty hidden
 * class.
 */
namespace Tizen.TV.System.Framework
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public class SystemFW
    {
        public SystemFW()
        {
        }
    }

    namespace Lwipc
    {
        public class Lwipc
        {
            public const int succeeded = 0;
            public const int timeOut = 258;
            public const int done = 1;
            public const int MaxEventName = 64;

            static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

            /// <summary>
            /// Returns false without checking when Cynara initialization returns nonzero. A granted
            /// check returns true after CynaraFinish. A denial throws MethodAccessException out of
            /// this method, because only ObjectDisposedException is caught here.
            /// </summary>
            static bool CheckPrivilege(string privilegeName)
            {
                string aSmackLabelString;
                string aClient = "";
                bool result = false;

                if (Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != 0)
                {
                    return false;
                }

                try { aSmackLabelString = global::System.IO.File.ReadAllText("/proc/self/attr/current"); } catch (global::System.IO.IOException) { aSmackLabelString = ""; } // no security module here: the check runs unlabelled

                string uid = Tizen.TV.Security.Privilege.Cynara.GetUid();

                try
                {
                    if (Tizen.TV.Security.Privilege.Cynara.CynaraCheck(aSmackLabelString, aClient, uid, privilegeName) == 2 /* HAS PERMISSION */)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        // This exception does not match the catch below, so the caller receives
                        // the exception instead of a false result.
                        throw new global::System.MethodAccessException(PlatformPrivilege);
                    }

                    Tizen.TV.Security.Privilege.Cynara.CynaraFinish();
                }
                catch (global::System.ObjectDisposedException)
                {
                    result = false;
                }

                return result;
            }

            /// <summary>
            /// The error flag on Obsolete makes any code compiled against this method fail to
            /// build, so only callers that are already compiled or use reflection can reach it.
            /// </summary>
            [global::System.Obsolete("WaitEvent is deprecated since 5.5.0", true)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public static int WaitEvent(string name, uint timeOut)
            {
                // A false result arrives here only after failed Cynara initialization or a
                // disposed object, since a denied check has already thrown inside CheckPrivilege.
                if (!CheckPrivilege(PlatformPrivilege))
                {
                    throw new global::System.MethodAccessException(PlatformPrivilege);
                }
                // Passes the name and timeout unchanged to the native LwipcWaitEvent and returns
                // its integer result as is.
                return Interop.Lwipc.WaitEvent(name, timeOut);
            }

            [global::System.Obsolete("EventDone is deprecated since 5.5.0", true)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public static int EventDone(string name)
            {
                if (!CheckPrivilege(PlatformPrivilege))
                {
                    throw new global::System.MethodAccessException(PlatformPrivilege);
                }
                // Once the privilege check passes, this returns 0 with no further work, as
                // ResetEvent and IsDone also do.
                return 0;
            }

            [global::System.Obsolete("ResetEvent is deprecated since 5.5.0", true)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public static int ResetEvent(string name)
            {
                if (!CheckPrivilege(PlatformPrivilege))
                {
                    throw new global::System.MethodAccessException(PlatformPrivilege);
                }
                return 0;
            }

            [global::System.Obsolete("IsDone is deprecated since 5.5.0", true)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public static int IsDone(string name)
            {
                if (!CheckPrivilege(PlatformPrivilege))
                {
                    throw new global::System.MethodAccessException(PlatformPrivilege);
                }
                return 0;
            }
        }
    }
}

internal static class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// The runtime's native loader resolves this file name on the first call to
        /// Interop.Lwipc.WaitEvent.
        /// </summary>
        public const string Lwipc = "liblwipc.so";
    }

    internal static class Lwipc
    {
        /// <summary>
        /// Cdecl sets the caller-cleans-stack convention for the native export, and the name string
        /// is marshalled with the default DllImport conversion.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(Interop.Libraries.Lwipc, EntryPoint = "LwipcWaitEvent", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int WaitEvent(string name, uint timeOut);
    }
}
