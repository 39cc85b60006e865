using System;
using Tizen.Multimedia;
using static Interop;
using static Interop.NativePlayer;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// This class serves as a container for Adaptive Streaming related information and functionalities.
    /// It encapsulates an adaptive streaming media resource.
    /// </summary>
    public class AdaptiveStreamInfo
    {
        private const string LogTag = "Tizen.Multimedia.Player";
        private Player player;
        /// <summary>
        /// Only a source whose URI type is known and adaptive is accepted. A missing URI type and a
        /// non-adaptive stream are both reported as InvalidOperationException.
        /// </summary>
        internal AdaptiveStreamInfo(Player owner)
        {
            player = owner;

            if (player.UriType == null)
            {
                throw new InvalidOperationException("Source does not set or is not MediaUriSource");
            }

            if (!player.UriType.isAdaptiveStream())
            {
                throw new InvalidOperationException("MediaUriSource is not adaptive streaming");
            }
        }

        /// <summary>
        ///  Sets the resume time to an adaptive streaming with player.
        /// </summary>
        /// <param name="time"> Start point at the time of starting playback in streaming url.</param>
        /// <feature>http://tizen.org/feature/multimedia</feature>
        /// <exception cref="InvalidOperationException">The player is not in the proper state.</exception>
        public void SetResumeTime(uint time)
        {
            // Resume time can only be set while the player is Idle, before playback starts.
            player.ValidatePlayerState(PlayerState.Idle);
            Log.Info(LogTag, "Sets native AdaptiveStreamingInfo");
            // The unsigned time is widened into a native-sized integer because the native setter
            // takes its value by reference as a pointer-sized slot.
            nint t = new IntPtr(time);
            player.Handle.SetAdaptiveStreamingInfo(ref t, PlayerAdaptiveInfo.ResumeTime).ThrowIfFailed("Failed to set resume time");
        }
    }

    /// <summary>
    /// This class serves as a container for Audio Stream related information and functionality
    /// for the adaptive streaming media resources.
    /// </summary>
    public class AudioStreamInfo
    {
        /// <summary>
        /// The codec type, adaptation set ID and alternate index are not public. They are kept so
        /// that DASH track selection can address a track by adaptation set rather than by list
        /// position.
        /// </summary>
        internal int CodecType;
        internal int AdaptationsetId;
        internal int AlternateIndex;

        internal AudioStreamInfo(AdaptiveAudioInfo info)
        {
            TrackId = info.TrackId;
            Codec = info.FourCC;
            CodecType = info.CodecType;
            Language = info.Language;
            SampleRate = info.SampleRate;
            BitRate = info.BitRate;
            Channel = info.Channel;
            AdaptationsetId = info.AdaptationsetId;
            // The native per-track Index becomes the alternate index within its adaptation set. It
            // is not the position of this entry in Tracks.
            AlternateIndex = info.Index;
        }

        /// <summary>
        /// Gets the track ID value of audio stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        internal int TrackId { get; }

        /// <summary>
        /// Gets the codec information of audio stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string Codec { get; }

        /// <summary>
        /// Gets the language information of audio stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string Language { get; }

        /// <summary>
        /// Gets the sample rate value of audio stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int SampleRate { get; }

        /// <summary>
        /// Gets the bit rate value of audio stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int BitRate { get; }

        /// <summary>
        /// Gets the channel information of audio stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int Channel { get; }
    }

    /// <summary>
    /// This class serves as a container for Video Stream related information and functionality
    /// for the adaptive streaming media resources.
    /// </summary>
    public class VideoStreamInfo
    {
        /// <summary>
        /// Bit rate, width and height are cast to int here, so Size and BitRate always expose
        /// signed values.
        /// </summary>
        internal VideoStreamInfo(NativePlayer.AdaptiveVideoInfo info)
        {
            TrackId = info.TrackId;
            Codec = info.FourCC;
            BitRate = (int)info.BitRate;
            Size = new Size((int)info.Width, (int)info.Height);
        }

        /// <summary>
        /// Gets the track ID value of video stream.
        /// </summary>
        internal int TrackId { get; }

        /// <summary>
        /// Gets the codec information of video stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string Codec { get; }

        /// <summary>
        /// Gets the bit rate value of video stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int BitRate { get; }

        /// <summary>
        /// Gets the frame size of video stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Size Size { get; }
    }

    /// <summary>
    /// This class serves as a container for Subtitle Stream related information and functionality
    /// for the adaptive streaming media resources.
    /// </summary>
    public class SubtitleStreamInfo
    {
        internal SubtitleStreamInfo(AdaptiveSubtitleInfo info)
        {
            TrackId = info.TrackId;
            Codec = info.FourCC;
            Language = info.Language;
        }

        /// <summary>
        /// Gets the track ID value of subtitle stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        internal int TrackId { get; }
        /// <summary>
        /// Gets the codec information of subtitle stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string Codec { get; }
        /// <summary>
        /// Gets the language information of subtitle stream.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string Language { get; }
    }

    /// <summary>
    /// This abstract class serves as a container for Adaptive Track information and functionalities.
    /// It encapsulates all properties and methods required to handle the adaptive streaming track information and functionalities.
    /// </summary>
    public abstract class AdaptiveTrackInfo
    {
        internal const string LogTag = "Tizen.Multimedia.Player";
        internal Player player;
        private StreamType type;
        internal int trackCount;

        /// <summary>
        /// The track count is read once, here. RangeCheck, Selected and the Tracks arrays of
        /// derived classes all rely on this snapshot and do not refresh it.
        /// </summary>
        internal AdaptiveTrackInfo(Player owner, StreamType streamType)
        {
            player = owner;
            type = streamType;
            var ret = player.Handle.GetTrackCount(type, out trackCount);

            if (ret != PlayerErrorCode.None)
            {
                // A failed count query is reported as NotSupportedException rather than as the
                // player's usual failure exception.
                throw new NotSupportedException("Fails to get track count");
            }
            Log.Info(LogTag, $"Track count : {trackCount}");
        }

        /// <summary>
        /// The currently selected track index.
        /// If there is no track matching with given index, ArgumentOutOfRangeException occurs.
        /// </summary>
        public int Selected
        {
            get
            {
                return GetSelected();
            }

            set
            {
                RangeCheck(value);
                Select(value);
            }
        }

        /// <summary>
        /// Valid indexes are 0 to trackCount - 1. With three tracks the message reads "0 ~ 2". With
        /// zero tracks every value is rejected.
        /// </summary>
        internal void RangeCheck(int select)
        {
            if (select >= trackCount || select < 0)
            {
                throw new ArgumentOutOfRangeException($"Invalid selection. The value should be {0} ~ {trackCount - 1}");
            }
        }

        internal void Select(int track)
        {
            player.Handle.SelectTrack(type, track).ThrowIfFailed("Failed to select track");
        }

        internal int GetSelected()
        {
            int index;

            player.Handle.GetCurrentTrack(type, out index).ThrowIfFailed("Failed to get current track");

            return index;
        }
    }

    /// <summary>
    /// This class serves as a container for Audio Adaptive Track information and functionalities.
    /// It encapsulates all properties and methods required to handle the Audio Adaptive Track information and functionalities.
    /// </summary>
    public class AudioAdaptiveTrackInfo : AdaptiveTrackInfo
    {
        internal AudioAdaptiveTrackInfo(Player owner) : base(owner, StreamType.Audio)
        {
            try
            {
                // The caller allocates trackCount entries and the native call fills them, so the
                // array size must match the count read in the base constructor.
                AdaptiveAudioInfo[] info = new AdaptiveAudioInfo[trackCount];
                player.Handle.GetAdaptiveAudioInfo(info).ThrowIfFailed("Failed to get AdaptiveAudioInfo");
                Tracks = new AudioStreamInfo[trackCount];
                for (int i = 0; i < trackCount; i++)
                {
                    Log.Info(LogTag, $"Index {i}");
                    Log.Info(LogTag, $"ID : {info[i].TrackId}, Bitrate : {info[i].BitRate}, SampleRate : {info[i].SampleRate}");
                    Log.Info(LogTag, $"AdaptationsetId : {info[i].AdaptationsetId}, Index : {info[i].Index}, Channel : {info[i].Channel}");
                    Log.Info(LogTag, $"FourCC : {info[i].FourCC}, CodecType : {info[i].CodecType}, Language : {info[i].Language}");

                    Tracks[i] = new AudioStreamInfo(info[i]);
                }
            }
            catch (Exception e)
            {
                Log.Error(LogTag, "Exception : " + e);
                throw e;
            }
        }

        /// <summary>
        /// Selected tracks on player.
        /// </summary>
        public AudioStreamInfo[] Tracks { get; internal set; }

        /// <summary>
        /// The currently selected track index.
        /// If there is no track matching with given index, ArgumentOutOfRangeException occurs.
        /// </summary>
        public new int Selected
        {
            get
            {
                return GetSelected();
            }

            set
            {
                RangeCheck(value);
                // For DASH the native side addresses an audio track by its adaptation set ID plus
                // alternate index, so the stored pair is sent instead of the list position.
                if (player.UriType.isDashStreaming())
                {
                    int adaptationID = Tracks[value].AdaptationsetId;
                    int alternateIndex = Tracks[value].AlternateIndex;
                    Log.Info(LogTag, $"Dash Aduio Adaptation ID {adaptationID}, Alternate Index {alternateIndex}");
                    player.Handle.SelectTrack(StreamType.Audio, adaptationID, alternateIndex).ThrowIfFailed("Failed to select track");
                }
                else
                {
                    Select(value);
                }
            }
        }
    }

    /// <summary>
    /// This class serves as a container for Video Adaptive Track information and functionalities.
    /// It encapsulates all properties and methods required to handle the Video Adaptive Track information and functionalities.
    /// </summary>
    public class VideoAdaptiveTrackInfo : AdaptiveTrackInfo
    {
        internal VideoAdaptiveTrackInfo(Player owner) : base(owner, StreamType.Video)
        {
            try
            {
                AdaptiveVideoInfo[] info = new AdaptiveVideoInfo[trackCount];
                player.Handle.GetAdaptiveVideoInfo(info).ThrowIfFailed("Failed to get AdaptiveVideoInfo");
                Tracks = new VideoStreamInfo[trackCount];
                for (int i = 0; i < trackCount; i++)
                {
                    Log.Info(LogTag, $"Index {i}");
                    Log.Info(LogTag, $"ID : {info[i].TrackId}, Bitrate : {info[i].BitRate}, " +
                        $"Width : {info[i].Width}, Height : {info[i].Height}, FourCC : {info[i].FourCC}");
                    Tracks[i] = new VideoStreamInfo(info[i]);
                }
            }
            catch (Exception e)
            {
                Log.Error(LogTag, "Exception : " + e);
                throw e;
            }
        }

        /// <summary>
        /// Selected tracks on player.
        /// </summary>
        public VideoStreamInfo[] Tracks { get; internal set; }
    }

    /// <summary>
    /// This class serves as a container for Subtitle Adaptive Track information and functionalities.
    /// It encapsulates all properties and methods required to handle the Subtitle Adaptive Track information and functionalities.
    /// </summary>
    public class SubtitleAdaptiveTrackInfo : AdaptiveTrackInfo
    {
        internal SubtitleAdaptiveTrackInfo(Player owner) : base(owner, StreamType.Text)
        {
            try
            {
                AdaptiveSubtitleInfo[] info = new AdaptiveSubtitleInfo[trackCount];
                // Unlike the audio and video queries, the subtitle query also takes the array
                // length explicitly.
                player.Handle.GetAdaptiveSubtitleInfo(info, (uint)trackCount).ThrowIfFailed("Failed to get AdaptiveSubtitleInfo");
                Tracks = new SubtitleStreamInfo[trackCount];
                for (int i = 0; i < trackCount; i++)
                {
                    Log.Info(LogTag, $"Index {i}");
                    Log.Info(LogTag, $"ID : {info[i].TrackId}, FourCC : {info[i].FourCC}, " +
                        $"Language : " + info[i].Language);
                    Tracks[i] = new SubtitleStreamInfo(info[i]);
                }
            }
            catch (Exception e)
            {
                Log.Error(LogTag, "Exception : " + e);
                throw e;
            }
        }
        /// <summary>
        /// Selected tracks on player.
        /// </summary>
        public SubtitleStreamInfo[] Tracks { get; internal set; }
    }
}
