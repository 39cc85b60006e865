using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.Error"/> event data.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        private readonly ESPlayerErrorCodeInternal internalCode_;

        /// <summary>
        /// The error type.
        /// </summary>
        public ErrorType ErrorType
        {
            get
            {
                ErrorType errorType;
                // Maps by member name, not by value; a code with no ErrorType of the same name
                // yields default 0, which is ErrorType.None.
                Enum.TryParse(internalCode_.ToString(), out errorType);
                return errorType;
            }
        }

        internal ErrorEventArgs(ESPlayerErrorCodeInternal internalCode)
        {
            internalCode_ = internalCode;
        }
    }
}
