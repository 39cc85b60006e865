using System;
using System.Runtime.InteropServices;
using static Interop.NativePlayer;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// Provides data for the <see cref="Player.SubtitleExtentionUpdated"/> event.
    /// </summary>
    public abstract class SubtitleExtentionUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Kept internal so derived classes can read the type-specific values without unmarshalling
        /// the array a second time.
        /// </summary>
        internal SubtitleAttribute[] _attributes;

        /// <summary>
        /// Provides information of subtitle display time
        /// </summary>
        public class SubtileTimestamp
        {
            /// <summary>
            /// Holds the text form of the time, which ToString returns in place of the numeric
            /// Time.
            /// </summary>
            internal string _time;
            /// <summary>
            /// Time of subtitle in mili second format
            /// </summary>
            public uint Time { get; }

            internal SubtileTimestamp(uint time, string stringTime)
            {
                Time = time;
                _time = stringTime;
            }

            public override string ToString() => _time;
        }

        /// <summary>
        /// Create instance of <see cref="SubtitleExtentionUpdatedEventArgs"/>.
        /// </summary>
        /// <param name="duration">Duration of one subtile event</param>
        /// <param name="attributeCount">The count of attribute</param>
        /// <param name="attributes">received subtitle</param>
        internal SubtitleExtentionUpdatedEventArgs(ulong duration, uint attributeCount, IntPtr attributes)
        {
            Duration = duration;
            // Types other than the three handled below throw inside the loop, and the throw is
            // only logged, so those entries are skipped.
            Log.Info(LogTag, "Duration " + Duration + "Attribute count " + attributeCount + ", unsupported type would be skipped.");
            _attributes = new SubtitleAttribute[attributeCount];

            // attributes points to an array of attributeCount pointers, each pointing to one
            // SubtitleAttribute struct.
            for (int i = 0; i < attributeCount; i++)
            {
                try
                {
                    // The pointer is read at offset IntPtr size times i, so with 8-byte pointers
                    // entry 3 comes from byte 24.
                    _attributes[i] = (SubtitleAttribute)Marshal.PtrToStructure(Marshal.ReadIntPtr(attributes, Marshal.SizeOf<IntPtr>() * i), typeof(SubtitleAttribute));
                    Log.Info(LogTag, "Attribute type " + _attributes[i].Type.ToString());
                    switch (_attributes[i].Type)
                    {
                        case PlayerSubtitleAttributeType.EXSUB_INDEX:
                            ExternalSubtitleIndex = _attributes[i].ExternalSubtitleIndex;
                            break;
                        case PlayerSubtitleAttributeType.TIMESTAMP:
                            Start = new SubtileTimestamp(_attributes[i].StartPosition, _attributes[i].StartTime);
                            Stop = new SubtileTimestamp(_attributes[i].StopPosition, _attributes[i].EndTime);
                            break;
                        case PlayerSubtitleAttributeType.RAW_SUBTITLE:
                            RawSubtitle = Marshal.PtrToStringAnsi(_attributes[i].UnionData._str);
                            break;
                        default:
                            throw new Exception(string.Format("Undefined type: {0}", _attributes[i].Type));
                    }
                }
                catch (Exception e)
                {
                    // If an entry fails, its slot stays default, yet derived classes still switch
                    // on that entry's Type.
                    Log.Error(LogTag, "exception " + e);
                }
            }
        }


        /// <summary>
        /// Duration of one subtitle event
        /// </summary>
        public UInt64 Duration { get; }

        /// <summary>
        /// A SubtileTimestamp object containing start time of subtitle and start time of subtitle in relatove format.
        /// </summary>
        public SubtileTimestamp Start { get; }

        /// <summary>
        /// A SubtileTimestamp object containing timestamp of end of subtitle and time when subtitle goes off relatove format.
        /// </summary>
        public SubtileTimestamp Stop { get; }

        /// <summary>
        /// Index of the external subtitle
        /// </summary>
        public int ExternalSubtitleIndex { get; }

        /// <summary>
        /// Subtitle in raw string type
        /// </summary>
        public string RawSubtitle { get; }

        /// <summary>
        /// Static rather than const, unlike the other event-args classes.
        /// </summary>
        internal static string LogTag = "Tizen.Multimedia.Player";
    }
}
