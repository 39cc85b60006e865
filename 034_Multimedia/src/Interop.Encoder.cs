/*
 * Declares the P/Invoke bindings to the native TV encoder library, along with the Cdecl delegate
 * shapes its callbacks expect. An encoder handle comes out of Create and is passed as the first
 * argument to every later call until it is given to Destroy. Each import returns an
 * EncoderErrorCodeInternal status instead of throwing, so callers must check the returned value
 * themselves. Callbacks are registered as raw function pointers, so managed code must convert its
 * delegates itself and keep them alive while they are registered.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeEncoder
    {
        /// <summary>
        /// On success the out parameter receives the native handle that every other import here
        /// takes. It is an untracked IntPtr, so the caller owns it and must pass it to Destroy.
        /// </summary>
        [DllImport(Libraries.Encoder, EntryPoint = "encoder_create")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal Create(out IntPtr encoder);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_destroy")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal Destroy(IntPtr encoder);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_start")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal Start(IntPtr encoder);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_stop")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal Stop(IntPtr encoder);

        /// <summary>
        /// Only the packet handle value crosses the boundary; the packet's memory is not
        /// marshalled, so ownership stays with whatever code created it.
        /// </summary>
        [DllImport(Libraries.Encoder, EntryPoint = "encoder_submit_packet")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SubmitPacket(IntPtr encoder_h, IntPtr media_packet_h);
        
        /// <summary>
        /// The out handle is written by native code, so it should be read only after the returned
        /// status has been checked.
        /// </summary>
        [DllImport(Libraries.Encoder, EntryPoint = "encoder_get_packet")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal GetPacket(IntPtr encoder_h, int stream_id, out IntPtr media_packet_h, int timeout_ms);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_type")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetType(IntPtr encoder_h, Tizen.TV.Multimedia.EncoderType type);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_input_type")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetInputType(IntPtr encoder_h, Tizen.TV.Multimedia.EncoderInputType type);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_resolution")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetResolution(IntPtr encoder_h, int stream_id, int width, int height);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_framerate")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetFramerate(IntPtr encoder_h, int stream_id, int framerate);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_bitrate_ex")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetBitrateEx(IntPtr encoder_h, int stream_id, int bitrate);

        /// <summary>
        /// Both list queries return a raw pointer rather than a marshalled struct, so the caller
        /// must read the list out of unmanaged memory itself.
        /// </summary>
        [DllImport(Libraries.Encoder, EntryPoint = "encoder_get_input_type_list")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal GetInputTypeList(IntPtr encoder_h, Tizen.TV.Multimedia.EncoderType type, out IntPtr list);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_get_type_list")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal GetTypeList(IntPtr encoder_h, out IntPtr list);

        /// <summary>
        /// encoder_param is a raw pointer, so the caller must marshal its parameter block into
        /// unmanaged memory and keep it valid for the whole call; min and max come back by value.
        /// </summary>
        [DllImport(Libraries.Encoder, EntryPoint = "encoder_get_param_range")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal GetParamRange(IntPtr encoder_h, IntPtr encoder_param, Tizen.TV.Multimedia.EncoderVideoParam param, out int min, out int max);

        /// <summary>
        /// The callback argument is a function pointer, such as one from
        /// Marshal.GetFunctionPointerForDelegate. The source delegate must stay referenced while it
        /// is registered, or the garbage collector may reclaim it and native code would then call
        /// into freed code.
        /// </summary>
        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_encoded_packet_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetEncodedPacketCallback(IntPtr encoder_h, IntPtr encodedPacketCallback, IntPtr userData);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_error_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetErrorCallback(IntPtr encoder_h, IntPtr errorCallback, IntPtr userData);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_eos_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetEosCallback(IntPtr encoder_h, IntPtr eosCallback, IntPtr userData);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_buffer_status_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetBufferStatusCallback(IntPtr encoder_h, IntPtr bufferStatusCallback, IntPtr userData);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_set_state_changed_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal SetStateChangedCallback(IntPtr encoder_h, IntPtr stateChangedCallback, IntPtr userData);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_unset_encoded_packet_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal UnsetEncodedPacketCallback(IntPtr encoder_h);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_unset_error_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal UnsetErrorCallback(IntPtr encoder_h);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_unset_eos_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal UnsetEosCallback(IntPtr encoder_h);

        [DllImport(Libraries.Encoder, EntryPoint = "encoder_unset_buffer_status_cb")]
        internal static extern Tizen.TV.Multimedia.EncoderErrorCodeInternal UnsetBufferStatusCallback(IntPtr encoder_h);

        /// <summary>
        /// Each delegate is declared Cdecl to match the native calling convention, and the enum
        /// parameters are marshalled as their underlying int values.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnInputStatus(Tizen.TV.Multimedia.EncoderInputStatus status, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnEncodedPacket(IntPtr mediaPacket, int streamId, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnStateChanged(int streamId, Tizen.TV.Multimedia.EncoderState state, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnError(Tizen.TV.Multimedia.EncoderErrorCodeInternal errCode, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnEos(IntPtr userData);
    }
}
