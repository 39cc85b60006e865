// Stand-in for the Tizen platform's resource manager process info (Tizen.System.ResourcePidInfo): the process
// and threads a CPU-inheritance destination names.
using System;

namespace Tizen.System
{
    public struct ResourcePidInfo
    {
        public int Pid;
        public IntPtr Tid;
        public int TidCount;
    }
}
