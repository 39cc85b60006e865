using System;

using Tizen;

namespace Tizen.TV.System.DisplayRotator
{
    /// <summary>
    /// OnRunningException is thrown when Display Orientation is proceeding rotate operation
    /// </summary>
    public class OnRunningException : Exception
    {
        /// <summary>
        /// Constructor for OnRunningException
        /// </summary>
        public OnRunningException() { }
        /// <summary>
        /// Constructor for OnRunningException
        /// </summary>
        /// <param name="message">Exception message</param>
        public OnRunningException(string message) : base(message) { }
    };

    /// <summary>
    /// NotReadyException is thrown when display rotator is not ready,go to Not Ready status
    /// </summary>
    public class NotReadyException : Exception
    {
        /// <summary>
        /// Constructor for NotReadyException
        /// </summary>
        public NotReadyException() { }
        /// <summary>
        /// Constructor for NotReadyException
        /// </summary>
        /// <param name="message">Exception message</param>
        public NotReadyException(string message) : base(message) { }
    };

    /// <summary>
    /// AbnormalException is thrown when display rotator is operated abnormally,go to Abnomal status
    /// </summary>
    public class AbnormalException : Exception
    {
        /// <summary>
        /// Constructor for AbnormalException
        /// </summary>
        public AbnormalException() { }
        /// <summary>
        /// Constructor for AbnormalException
        /// </summary>
        /// <param name="message">Exception message</param>
        public AbnormalException(string message) : base(message) { }
    };

    /// <summary>
    /// DevBreakDownException is thrown when display rotator is broken, go to BreakDown status
    /// </summary>
    public class DevBreakDownException : Exception
    {
        /// <summary>
        /// Constructor for DevBreakDownException
        /// </summary>
        public DevBreakDownException() { }
        /// <summary>
        /// Constructor for DevBreakDownException
        /// </summary>
        /// <param name="message">Exception message</param>
        public DevBreakDownException(string message) : base(message) { }
    };
}
