// Stand-in for the Tizen platform's package progress event data (Tizen.Applications.PackageManagerEventArgs).
using System;

namespace Tizen.Applications
{
    public class PackageManagerEventArgs : EventArgs
    {
        internal PackageManagerEventArgs(PackageType type, string packageId, double progress, PackageEventState state)
        {
            PackageType = type;
            PackageId = packageId;
            Progress = progress;
            State = state;
        }

        public PackageType PackageType { get; }

        public string PackageId { get; }

        public double Progress { get; }

        public PackageEventState State { get; }
    }
}
