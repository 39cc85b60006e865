using System;
using Native = Interop.NativeEncoder;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Class for ErrorEventArgs.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        private readonly EncoderErrorCodeInternal internalCode_;
        /// <summary>
        /// Gets the error type that's forwarded from Encoder Interop Layer.
        /// </summary>
        /// <code>
        /// if(e.ErrorType == ErrorType ::NotSupported)
        /// {
        ///     // handling code
        /// }
        /// </code>
        // ErrorType in arguments, so compare the ErrorType with predefined ErrorType enum.
        /// <since_tizen> 4 </since_tizen>
        public EncoderErrorCodeInternal ErrorType
        {
            get
            {
                // The code is round-tripped through its string form. TryParse accepts both member
                // names and numeric strings, so a value outside the enum also comes back as its
                // raw number.
                Enum.TryParse<EncoderErrorCodeInternal>(internalCode_.ToString(), out EncoderErrorCodeInternal errorType);
                return errorType;
            }
        }

        internal ErrorEventArgs(EncoderErrorCodeInternal internalCode)
        {
            internalCode_ = internalCode;
        }
    }

    /// <summary>
    /// Class for EncodedPacketEventargs.
    /// </summary>
    public class EncodedPacketEventArgs: EventArgs
    {
        /// <summary>
        /// This is a raw native packet handle. The event args only carry it and never free it.
        /// </summary>
        public nint mediaPacket_;
        public int streamId_;

        internal EncodedPacketEventArgs(nint mediaPkt, int streamId)
        {
            mediaPacket_ = mediaPkt;
            streamId_ = streamId;
        }
    }

    /// <summary>
    /// Class for EOEventArgs.
    /// </summary>
    public class EOSEventArgs : EventArgs
    {
        internal EOSEventArgs()
        {
        }
    }

    /// <summary>
    /// Class for InputDoneEventArgs.
    /// </summary>
    public class InputDoneEventArgs : EventArgs
    {
        public nint mediaPacket_;

        internal InputDoneEventArgs(nint mediaPkt)
        {
            mediaPacket_ = mediaPkt;
        }
    }

    /// <summary>
    /// Class for InputStatusEventArgs.
    /// </summary>
    public class InputStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so handlers see the status exactly as native code reported
        /// it.
        /// </summary>
        public EncoderInputStatus status_ { get; private set; }

        internal InputStatusEventArgs(EncoderInputStatus status)
        {
            status_ = status;
        }
    }

    /// <summary>
    /// Class for OutputReadyEventArgs.
    /// </summary>
    public class OutputReadyEventArgs : EventArgs
    {
        public nint mediaPacket_;

        internal OutputReadyEventArgs(nint mediaPkt)
        {
            mediaPacket_ = mediaPkt;
        }
    }

    /// <summary>
    /// Class for StateChangedEventArgs.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Settable only inside this class. streamId_ is a public field, so handlers can overwrite
        /// it.
        /// </summary>
        public EncoderState state_ { get; private set; }
        public int streamId_;

        internal StateChangedEventArgs(int streamId, EncoderState state)
        {
            state_ = state;
            streamId_ = streamId;
        }
    }
}
