using System;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// This class represents event information related to occurrence of error event.
    /// </summary>
    public class DRMOpenErrorEventArgs : EventArgs
    {
        /// <summary>
        /// The Constructor for <see cref="DRMOpenErrorEventArgs"/>.
        /// </summary>
        internal DRMOpenErrorEventArgs(DRMType type, string message)
        {
            Type = type;
            Message = message;
        }

        /// <summary>
        /// Gets DRMtype
        /// </summary>
        /// <value>DRM Type of DRM Manager</value>
        public DRMType Type { get; private set; }

        /// <summary>
        /// Error message
        /// </summary>
        /// <value>The error message</value>
        public string Message { get; private set; }
    }
}
