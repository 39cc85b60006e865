// Stand-in for the Tizen platform's resource manager API (Tizen.System.Resource): a CPU-priority
// inheritance request succeeds; nothing is scheduled here.
namespace Tizen.System
{
    public static class Resource
    {
        public static int ResourceSetCpuInheritance(int sourceTid, string destProcess, int timeoutMs)
        {
            return 0;
        }

        /// <summary>
        /// Registers a destination that others may hand CPU priority to: kept until unregistered.
        /// </summary>
        public static int ResourceRegisterCpuInheritanceDestination(string appId, ResourcePidInfo pidInfo)
        {
            lock (destinations)
            {
                destinations[appId] = pidInfo;
            }
            return 0;
        }

        public static int ResourceUnregisterCpuInheritanceDestination(string appId)
        {
            lock (destinations)
            {
                return destinations.Remove(appId) ? 0 : -1;
            }
        }

        private static readonly global::System.Collections.Generic.Dictionary<string, ResourcePidInfo> destinations =
            new global::System.Collections.Generic.Dictionary<string, ResourcePidInfo>();
    }
}
