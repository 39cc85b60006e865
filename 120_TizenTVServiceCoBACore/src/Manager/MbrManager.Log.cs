using System;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class MbrManager
    {
        /// <summary>
        /// The instance the static parts of the manager log through.
        /// </summary>
        private static MbrManager CLASS_INSTANCE => GetInstance();
    }

    /// <summary>
    /// The MBR manager's log calls: "{0}"-style messages at the manager's log levels.
    /// </summary>
    internal static class MbrManagerLog
    {
        internal static void DEBUG(this MbrManager manager, string format, params object[] args) => FSLogger.Debug(format, args);

        internal static void INFO(this MbrManager manager, string format, params object[] args) => FSLogger.Info(format, args);

        internal static void ERROR(this MbrManager manager, string format, params object[] args) => FSLogger.Error(format, args);

        internal static void ERROR(this MbrManager manager, Exception e) => FSLogger.Error(e);
    }
}
