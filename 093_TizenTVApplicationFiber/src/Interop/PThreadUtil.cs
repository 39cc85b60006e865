/*
 * Reads and sets the name of the calling OS thread through the Linux prctl call. FiberScheduler
 * uses these to rename pool threads while they drain its queue, then restores the old name.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Tizen.TV.Application.Fiber.Interop
{
    internal static class PThreadUtil
    {
        // prctl(int option, const char *name, unsigned long arg1, unsigned long arg2, unsigned long arg3)
        [DllImport("libc", EntryPoint = "prctl")]
        public static extern int PrGetName(int option, StringBuilder name, int arg1, int arg2, int arg3);

        [DllImport("libc", EntryPoint = "prctl")]
        public static extern int PrSetName(int option, string name, int arg1, int arg2, int arg3);
        // option
        public const int PR_SET_NAME = 15;
        public const int PR_GET_NAME = 16;

        public static void SetThreadName(string name)
        {
            PrSetName(PR_SET_NAME, name, 0, 0, 0);
        }

        public static string GetThreadName()
        {
            // The kernel keeps a thread name in at most 16 bytes including the terminator, so a
            // 20-character buffer holds any result.
            StringBuilder str = new StringBuilder(20);
            PrGetName(PR_GET_NAME, str, 0, 0, 0);

            return str.ToString();
        }

    }
}
