using System;
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// This class represents the event arguments for <see cref="SmartThingsClient.ActivateSHPMigration"/>
    /// </summary>
    public class ActivateSHPMigrationEventArgs : EventArgs
    {
        /// <summary>
        /// Only the library creates these arguments, and it fills Result before raising the event.
        /// </summary>
        internal ActivateSHPMigrationEventArgs() { }

        /// <summary>
        /// Gets result of activating SHP migration task.
        /// </summary>
        public bool Result { get; internal set; }

    }
}
