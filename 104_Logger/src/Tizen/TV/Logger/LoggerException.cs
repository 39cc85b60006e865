using System;

namespace Tizen.TV.Logger
{
    /// <summary>
    /// It defines exceptions occurred while logging event for Tizen TV
    /// </summary>
    public class LoggerException : Exception
    {
        /// <summary>
        /// Defines errorCode of exception
        /// </summary>
        public LoggerError ErrorCode {get;}

        /// <summary>
        /// The constructor of LoggerException
        /// </summary>
        /// <param name="message">Message of exception</param>
        /// <param name="errorCode">ErrorCode of exception</param>
        public LoggerException(string message, LoggerError errorCode) : base(message)
        {
            // ErrorCode may carry a native result cast to LoggerError, so it can hold a value with
            // no named member.
            ErrorCode = errorCode;
        }
    }
}
