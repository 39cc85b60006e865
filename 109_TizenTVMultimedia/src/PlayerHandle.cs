/*
 * Wraps the native player pointer so player calls can be made as instance methods. Each wrapper
 * passes the struct by value to the matching Interop.NativePlayer import and returns its error
 * code unchanged.
 */
using System;
using Tizen.Multimedia;
using static Interop.NativePlayer;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The native player handle; passed to the native calls as the bare pointer it holds.
    /// </summary>
    internal struct PlayerHandle
    {
        /// <summary>
        /// Set only through the out parameter of the native create call; a default-constructed
        /// handle keeps zero.
        /// </summary>
        private IntPtr _ptr;

        /// <summary>
        /// True for a default handle that the native create call never filled.
        /// </summary>
        internal bool IsInvalid => _ptr == IntPtr.Zero;

        internal PlayerErrorCode GetTrackCount(StreamType type, out int count) => Interop.NativePlayer.GetTrackCount(this, type, out count);

        internal PlayerErrorCode SelectTrack(StreamType type, int index) => Interop.NativePlayer.SelectTrack(this, type, index);

        internal PlayerErrorCode SelectTrack(StreamType type, int adaptationSetId, int alternateIndex) => Interop.NativePlayer.SelectTrack(this, type, adaptationSetId, alternateIndex);

        internal PlayerErrorCode GetCurrentTrack(StreamType type, out int index) => Interop.NativePlayer.GetCurrentTrack(this, type, out index);

        internal PlayerErrorCode GetAdaptiveAudioInfo(AdaptiveAudioInfo[] info) => Interop.NativePlayer.GetAdaptiveAudioInfo(this, info);

        internal PlayerErrorCode GetAdaptiveVideoInfo(AdaptiveVideoInfo[] info) => Interop.NativePlayer.GetAdaptiveVideoInfo(this, info);

        internal PlayerErrorCode GetAdaptiveSubtitleInfo(AdaptiveSubtitleInfo[] info, uint count) => Interop.NativePlayer.GetAdaptiveSubtitleInfo(this, info, count);

        internal PlayerErrorCode SetAdaptiveStreamingInfo(ref nint value, PlayerAdaptiveInfo type) => Interop.NativePlayer.SetAdaptiveStreamingInfo(this, ref value, type);
    }
}
