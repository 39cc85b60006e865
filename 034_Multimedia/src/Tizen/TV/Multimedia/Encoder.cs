using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Native = Interop.NativeEncoder;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Multimedia Encoder.
    /// </summary>
    public class Encoder : IDisposable
    {
        /// <summary>
        /// The same tag is declared in EncoderUtility, so log lines from both classes are grouped
        /// together.
        /// </summary>
        internal static readonly string LogTag = "Tizen.TV.Multimedia.Encoder";

        /// <summary>
        /// Zero means "not created" or "already disposed". Every public call except Create and
        /// GetHandle throws ObjectDisposedException while it is zero.
        /// </summary>
        private nint encoder_h = IntPtr.Zero;
        private bool disposed_ = false;

        /// <summary>
        /// Creates a new instance of the Encoder class.
        /// </summary>
        public Encoder() {}

        private void Initialize()
        {
            CallbackInitialize();
        }

        /// <summary>
        /// Creates an Encoder handle.
        /// </summary>
        public void Create()
        {
            // The native call writes the handle before VerifyOperation checks its result. On a
            // failure code this throws, and no callbacks are registered.
            EncoderUtility.VerifyOperation(Native.Create(out encoder_h), "Encoder create is failed.");

            // Registration needs encoder_h, so it must come after the native create. The error,
            // end of stream, buffer status and state change callbacks are wired up here. The
            // encoded-packet callback is not, and needs a separate InitEncodedPacketCallback call.
            Initialize();

            // A success code paired with a zero handle still ends in InvalidOperationException.
            EncoderUtility.VerifyHandle(encoder_h, "Encoder handle isn't created ok.");
        }

        /// <summary>
        /// Gets an Encoder handle.
        /// </summary>
        /// <returns>Encoder handle</returns>
        public nint GetHandle()
        {
            // Unlike the other members, a missing handle here raises InvalidOperationException
            // rather than ObjectDisposedException. After Dispose the handle is zero, so this also
            // throws then.
            EncoderUtility.VerifyHandle(encoder_h, "handle is null");
            Log.Info(LogTag, "GetHandle");

            return encoder_h;
        }

        /// <summary>
        /// Destroys an Encoder handle
        /// </summary>
        public void Destroy()
        {
            // Throws ObjectDisposedException if the handle was never created or the object is
            // disposed.
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "destroy");

            // encoder_h is left as it is. Dispose calls this and then zeroes the field itself.
            EncoderUtility.VerifyOperation(Native.Destroy(encoder_h), "Encoder destroy is failed.");
        }

        /// <summary>
        /// Sets an encoder output type.
        /// The default type is H264.
        /// </summary>
        /// <remarks>
        /// This function should be called before preparing the encoder.
        /// </remarks>
        /// <param name="type">The encoder output type to be used in Encoder object</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void SetType(EncoderType type)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "start");

            // The managed side checks neither the value nor the encoder state. Rejections come
            // from the native layer and surface through VerifyOperation as
            // InvalidOperationException or OutOfMemoryException.
            EncoderUtility.VerifyOperation(Native.SetType(encoder_h, type), "Encoder SetType is failed.");

        }

        /// <summary>
        /// Sets an encoder input type.
        /// The default input type is MEDIA_PACKET_VIDEO_ES.
        /// </summary>
        /// <remarks>
        /// This function should be called before preparing the encoder.
        /// </remarks>
        /// <param name="type">The encoder input type to be used in Encoder object</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void SetInputType(EncoderInputType type)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "start");

            EncoderUtility.VerifyOperation(Native.SetInputType(encoder_h, type), "Encoder SetInputType is failed.");
        }

        /// <summary>
        /// Sets an encoding resolution for the video encoding track.
        /// The resolution supported by the encoder can be checked by calling GetParamRange API.
        /// </summary>
        /// <remarks>
        /// This function should be called before preparing the encoder.
        /// </remarks>
        /// <param name="stream_id">The id of the stream</param>
        /// <param name="width">The desired resolution, width (in pixels)</param>
        /// <param name="height">The desired resolution, height (in pixels)</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void SetResolution(int stream_id, int width, int height)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "start");

            // Width and height are passed through unchecked. GetParamRange can report the
            // supported range, and an out-of-range value fails in the native call.
            EncoderUtility.VerifyOperation(Native.SetResolution(encoder_h, stream_id, width, height), "Encoder SetResolution is failed.");
        }

        /// <summary>
        /// Sets an encoding framerate for the video encoding track.
        /// </summary>
        /// <remarks>
        /// This function should be called before preparing the encoder.
        /// </remarks>
        /// <param name="stream_id">The id of the stream</param>
        /// <param name="rate">The desired framerate (in fps)</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void SetFramerate(int stream_id, int rate)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "start");

            EncoderUtility.VerifyOperation(Native.SetFramerate(encoder_h, stream_id, rate), "Encoder SetFramerate is failed.");
        }

        /// <summary>
        /// Sets an encoding bitrate.
        /// </summary>
        /// <remarks>
        /// This function should be called before starting the encoder.
        /// If not set, the default value is used which depends on the resolution
        /// Setting wrong bitrate value could lead to failure of SetBitrate function.
        /// </remarks>
        /// <param name="stream_id">The id of the stream</param>
        /// <param name="bitrate">The desired bitrate (in bps)</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void SetBitrateEx(int stream_id, int bitrate)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "start");

            // An unsupported bitrate is rejected by the native call and rethrown as
            // InvalidOperationException.
            EncoderUtility.VerifyOperation(Native.SetBitrateEx(encoder_h, stream_id, bitrate), "Encoder SetBitrateEx is failed.");
        }

        /// <summary>
        /// Submit a packet with a raw video data.
        /// After submit operation, packet should be freed via mediapacket_destory().
        /// </summary>
        /// <param name="media_packet_h">MediaPacket containing raw video data</param>
        /// \exception System.InvalidOperationException           Encoder not in valid state or invalid argument input
        public void SubmitPacket(nint media_packet_h)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "Submit packet");

            // The packet handle is passed as given, and the caller keeps ownership as described
            // above.
            EncoderUtility.VerifyOperation(Native.SubmitPacket(encoder_h, media_packet_h), "Encoder submit packet failed.");
        }

        /// <summary>
        /// Get a packet with a raw video data.
        /// After getting operation, packet should be freed via mediapacket_destory().
        /// </summary>
        /// <param name="id">The id of the stream</param>
        /// <param name="media_packet_h">MediaPacket received</param>
        /// <param name="timeout">The maximum expiration time (in miliseconds)</param>
        /// \exception System.InvalidOperationException           Encoder not in valid state or invalid argument input
        public void GetPacket(int id, out nint media_packet_h, int timeout)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "Submit packet");

            // media_packet_h is assigned by the native call. When the result is an error code,
            // VerifyOperation throws and the caller never receives the value.
            EncoderUtility.VerifyOperation(Native.GetPacket(encoder_h, id, out media_packet_h, timeout), "Encoder get packet failed.");
        }
                         
        /// <summary>
        /// Get possible input types that can be used in Encoder object.
        /// The lists for input is all MediaFormatVideoMimeType.
        /// </summary>
        /// <remarks>
        /// This function can be called after preparing the encoder.
        /// </remarks>
        /// <param name="type">The encoder output type</param>
        /// <param name="list">the handle of the encoder list for input type</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void GetInputTypeList(EncoderType type, out nint list)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "GetInputTypeList");

            EncoderUtility.VerifyOperation(Native.GetInputTypeList(encoder_h, type, out list), "GetInputTypeList failed.");
        }
                         
        /// <summary>
        /// Get possible encoding types that can be used in Encoder object.
        /// The lists for output is all MediaFormatVideoMimeType.
        /// </summary>
        /// <remarks>
        /// This function can be called after preparing the encoder.
        /// </remarks>
        /// <param name="type">The encoder output type</param>
        /// <param name="list">the handle of the encoder list for output type</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void GetTypeList(EncoderType type, out nint list)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "GetTypeList");

            // Only the handle is passed to the native call.
            EncoderUtility.VerifyOperation(Native.GetTypeList(encoder_h, out list), "GetTypeList failed.");
        }

        /// <summary>
        /// Gets the supported range of encoder parameters.
        /// </summary>
        /// <remarks>
        /// This function can be used to get the minimum or maximum value supported by the encoder.
        /// This function has to be called after preparing the encoder.
        /// </remarks>
        /// <param name="encoder_param">The encoder parameter. The available encoder parameter depends on codec type.</param>
        /// <param name="video_param">The video param. </param>
        /// <param name="min">The minimum value of specific encoder parameter</param>
        /// <param name="max">The maximum value of specific encoder parameter</param>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void GetParamRange(nint encoder_param, EncoderVideoParam video_param, out int min, out int max)
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "GetParamRange");

            // min and max are filled by the native call. They are meaningful only when no
            // exception is thrown.
            EncoderUtility.VerifyOperation(Native.GetParamRange(encoder_h, encoder_param, video_param, out min, out max), "GetParamRange failed.");
        }

        /// <summary>
        /// Start encoding.
        /// </summary>
        /// <remarks>
        /// This function should be called after preparing the encoder.
        /// </remarks>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void Start()
        {
            // No managed state check is made. An invalid native state comes back as InvalidState
            // and is raised as InvalidOperationException.
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "start");

            EncoderUtility.VerifyOperation(Native.Start(encoder_h), "Encoder start is failed.");
        }

        /// <summary>
        /// Stop encoding.
        /// </summary>
        /// <remarks>
        /// This function should be called after starting the encoder.
        /// </remarks>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public void Stop()
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "stop");

            EncoderUtility.VerifyOperation(Native.Stop(encoder_h), "Encoder stop is failed.");
        }

        /// <summary>
        /// Initialize Encoded Packet Callback.
        /// </summary>
        public void InitEncodedPacketCallback()
        {
            EncoderUtility.ValidateEncoderObject(ref encoder_h, disposed_);
            Log.Info(LogTag, "InitEncodedPacketCallback");

            // Calling this again builds a new delegate and registers it again, replacing the
            // previous one.
            InitializeEncodedPacketCb();
        }

        /// <summary>
        /// Represents the delegate used for the EOSEmitted event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<EOSEventArgs> EOSEmitted
        {
            add
            {
                // Each event holds at most one handler. A second add throws until the existing one
                // is removed, and removing it sets the field back to null.
                if(EOSEmitted_ !=null)
                    throw new InvalidOperationException("EOSEmitted is already added.");

                EOSEmitted_ += value;
            }
            remove
            {
                EOSEmitted_ -= value;

            }
        }

        /// <summary>
        /// Represents the delegate used for the ErrorOccurred event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<ErrorEventArgs> ErrorOccurred
        {
            add
            {
                // Same single-handler rule as EOSEmitted.
                if(ErrorOccurred_ !=null)
                    throw new InvalidOperationException("ErrorOccurred is already added.");

                ErrorOccurred_ += value;
            }
            remove
            {
                ErrorOccurred_ -= value;
            }
        }

        /// <summary>
        /// Represents the delegate used for the EncodedPacket event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<EncodedPacketEventArgs> EncodedPacket
        {
            add
            {
                // Same single-handler rule as EOSEmitted.
                if(EncodedPacket_ !=null)
                    throw new InvalidOperationException("EncodedPacket_ is already added.");

                EncodedPacket_ += value;
            }
            remove
            {
                EncodedPacket_ -= value;
            }
        }

        /// <summary>
        /// Represents the delegate used for the InputBUfferStatus event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<InputStatusEventArgs> BufferStatus
        {
            add
            {
                // Same single-handler rule as EOSEmitted.
                if(InputStaus_ != null)
                    throw new InvalidOperationException("InputStaus_ is already added.");

                InputStaus_ += value;
            }
            remove
            {
                InputStaus_ -= value;
            }
        }

        /// <summary>
        /// Represents the delegate used for the StateChanged event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<StateChangedEventArgs> StateChanged
        {
            add
            {
                // Same single-handler rule as EOSEmitted.
                if(StateChanged_ !=null)
                    throw new InvalidOperationException("StateChanged_ is already added.");

                StateChanged_ += value;
            }
            remove
            {
                StateChanged_ -= value;
            }
        }

        /// <summary>
        /// Handlers of the public events.
        /// </summary>
        private EventHandler<ErrorEventArgs>        ErrorOccurred_;
        private EventHandler<EncodedPacketEventArgs>    EncodedPacket_;
        private EventHandler<EOSEventArgs>              EOSEmitted_;
        private EventHandler<InputStatusEventArgs>      InputStaus_;
        private EventHandler<StateChangedEventArgs>     StateChanged_;

        /// <summary>
        /// Callback type variables.
        /// </summary>
        private Native.OnError             onError;
        private Native.OnEncodedPacket     onEncodedPacket;
        private Native.OnEos               onEos;
        private Native.OnInputStatus       onInputStatus;
        private Native.OnStateChanged      OnStateChanged;

        /// <summary>
        /// Disposes the Encoder instance.
        /// </summary>
        public void Dispose()
        {
            Log.Info(LogTag, "Dispose() is called.");
            // Native cleanup runs first. Finalization is suppressed only after that, so a later
            // finalizer has nothing left to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizes an instance of Encoder class.
        /// </summary>
        ~Encoder()
        {
            // false tells Dispose it is running on the finalizer thread, where other managed
            // objects may already be finalized.
            Dispose(false);
        }

        /// <summary>
        /// Disposes an instance of Encoder class.
        /// </summary>
        /// <param name="disposing">
        /// If true, called by Dispose() method, otherwise called by finalizer.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose, explicit or from the finalizer, returns here without touching the
            // native handle.
            if (disposed_)
            {
                Log.Debug(LogTag, "Already disposed");
                return;
            }

            if (disposing)
            {
            }

            // free unmanaged objects
            try
            {
                // Destroy is skipped when Create never ran or failed, because it would throw on a
                // zero handle.
                if (encoder_h != IntPtr.Zero)
                {
                    Destroy();
                }

                Log.Info(LogTag, "this.Close() is called.");
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed, so Dispose never throws, including when
                // it runs from the finalizer.
                Log.Error(LogTag, "ex : " + e.Message);
            }
            finally
            {
                // This runs even if Destroy failed. The handle is therefore never destroyed twice,
                // and every later call throws ObjectDisposedException.
                encoder_h = IntPtr.Zero;
                disposed_ = true;
            }
        }

        /// <summary>
        /// Creates the native callbacks for error, end of stream, input status and state change
        /// and registers them with the encoder handle.
        /// </summary>
        private void CallbackInitialize()
        {
            // Each delegate is kept in a field because native code holds only the pointer from
            // GetFunctionPointerForDelegate. A delegate held only by a local could be collected
            // while native code can still call it.
            onError = (code, userData) =>
            {
                Log.Info(LogTag, "onError");
                // With no subscriber attached, the native notification is only logged and then
                // dropped.
                ErrorOccurred_?.Invoke(this, new ErrorEventArgs(code));
            };

            onEos = (userData) =>
            {
                Log.Info(LogTag, "onEos");
                EOSEmitted_?.Invoke(this, new EOSEventArgs());
            };

            onInputStatus = (status, userData) =>
            {
                Log.Info(LogTag, "onInputStatus");
                InputStaus_?.Invoke(this, new InputStatusEventArgs(status));
            };

            OnStateChanged = (streamId, state, userData) =>
            {
                Log.Info(LogTag, "OnStateChanged");
                StateChanged_?.Invoke(this, new StateChangedEventArgs(streamId, state));
            };

            // userData is zero because the lambdas capture this and need no context pointer from
            // native code.
            Native.SetErrorCallback(encoder_h, Marshal.GetFunctionPointerForDelegate(onError), IntPtr.Zero);
            Native.SetEosCallback(encoder_h, Marshal.GetFunctionPointerForDelegate(onEos), IntPtr.Zero);
            Native.SetBufferStatusCallback(encoder_h, Marshal.GetFunctionPointerForDelegate(onInputStatus), IntPtr.Zero);
            Native.SetStateChangedCallback(encoder_h, Marshal.GetFunctionPointerForDelegate(OnStateChanged), IntPtr.Zero);
        }

        /// <summary>
        /// Creates the native callback for encoded packets and registers it with the encoder handle.
        /// </summary>
        private void InitializeEncodedPacketCb()
        {
            // Until this runs, the EncodedPacket event never fires, even if a handler is attached.
            onEncodedPacket = (mediaPacket, streamId, userData) =>
            {
                Log.Info(LogTag, "OnEncodedPacket");
                EncodedPacket_?.Invoke(this, new EncodedPacketEventArgs(mediaPacket, streamId));
            };

            // The stored delegate must outlive the registration for the same reason as the
            // callbacks in CallbackInitialize.
            Native.SetEncodedPacketCallback(encoder_h, Marshal.GetFunctionPointerForDelegate(onEncodedPacket), IntPtr.Zero);
        }
    }
}
