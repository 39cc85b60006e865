using System;
using System.Text;
using System.ComponentModel;
using Tizen.TV.Broadcast.TVService.Tizen.TV.Broadcast.TVService.Core;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    ///    Selectable Audio Types [Multi sound, MTSSI]
    /// </summary>
    public class AudioInformation
    {
        /// <summary>
        ///    Tag for audio information.
        /// </summary>
        public enum Tag
        {
            /// <summary>
            ///  @ref TVALanguageCode
            /// </summary>
            MultiSound = 0,

            /// <summary>
            ///  @ref TVAAudioEncodeType
            /// </summary>
            DecodeType,

            /// <summary>
            ///  It's used for TS demux's PID.
            /// </summary>
            PID,

            /// <summary>
            ///  @ref TVAMultiSoundMode
            /// </summary>
            AudioMode,

            /// <summary>
            ///  Component tag.
            /// </summary>
            ComponentTag,

            /// <summary>
            /// @ref AudioType
            /// </summary>
            AudioType,

            /// <summary>
            /// Track ID
            /// </summary>
            AudioName,

            /// <summary>
            /// APD Presentation Name
            /// </summary>
            APDPresentationName,

            /// <summary>
            /// AC-4 Preselection ID
            /// </summary>
            AC4PreselectionId,

            /// <summary>
            /// Source Type
            /// </summary>
            SourceType,

            /// <summary>
            /// Adaptation Set ID
            /// </summary>
            AdaptationId,

            /// <summary>
            ///@ref EditorialClass
            /// </summary>
            EditorialClass,
        }

        /// <summary>
        /// The Tag attribute on each field marks it with its Tag enum entry. Keep the attributes in
        /// step with the Tag values.
        /// </summary>
        [Tag(Tag.MultiSound)]
        private LanguageCode _multiSound;

        [Tag(Tag.DecodeType)]
        private AudioEncodeType _decodeType;

        [Tag(Tag.PID)]
        private uint _pid;

        [Tag(Tag.AudioMode)]
        private MultiSoundMode _audioMode;

        [Tag(Tag.ComponentTag)]
        private int _componentTag;

        [Tag(Tag.AudioType)]
        private AudioType _audioType;


        /// <summary>
        /// Four bytes hold two UTF-16 code units once encoded with Encoding.Unicode. The setter
        /// replaces the array with one of whatever length the string needs.
        /// </summary>
        [Tag(Tag.AudioName)]
        private byte[] _audioName = new byte[MAX_AUDIO_NAME_LENGTH];

        [Tag(Tag.APDPresentationName)]
        private byte[] _apdPresentationName = new byte[MAX_APD_PRESENTATION_NAME_LENGTH];

        [Tag(Tag.AC4PreselectionId)]
        private byte _ac4PreselectionId;


        [Tag(Tag.SourceType)]
        private ESSourceType _sourceType;

        [Tag(Tag.EditorialClass)]
        private uint _editorialClass;

        /// <summary>
        /// The defaults mark an empty track. PID 65535 lies outside the 13-bit transport stream PID
        /// range of 0-8191. A component tag of -1 means none. The editorial class is NoSa, 0.
        /// </summary>
        public AudioInformation()
        {
            _multiSound = LanguageCode.Undefined;
            _decodeType = AudioEncodeType.Unknown;
            _pid = 65535;
            _audioMode = MultiSoundMode.Unknown;
            _componentTag = (-1);
            _audioType = AudioType.Invalid;

            _audioName = new byte[MAX_AUDIO_NAME_LENGTH];
            _apdPresentationName = new byte[MAX_APD_PRESENTATION_NAME_LENGTH];
            _ac4PreselectionId = 0;
            _sourceType = ESSourceType.Invalid;
            _editorialClass = (uint)AudioEditorialClass.NoSa;
        }

        public AudioInformation(AudioInformation that)
        {
            _multiSound = that.multiSound;
            _decodeType = that.decodeType;
            _pid = that.pid;
            _audioMode = that.audioMode;
            _componentTag = that.componentTag;
            _audioType = that.audioType;

            // The names are copied by round-tripping through their string properties. This drops
            // everything from the first NUL onward, so the copied byte arrays can be shorter than
            // the originals.
            _audioName = System.Text.Encoding.Unicode.GetBytes(that.audioName);
            // The byte order must match the property: this name is big-endian UTF-16, while
            // audioName is little-endian.
            _apdPresentationName = System.Text.Encoding.BigEndianUnicode.GetBytes(that.apdPresentationName);
            _ac4PreselectionId = that.ac4PreselectionId;
            _sourceType = that.sourceType;
            _editorialClass = that.editorialClass;
        }
        /// <summary>
        /// Resets every field to the values the default constructor sets. It always returns true.
        /// </summary>
        public bool Initialize()
        {
            _multiSound = LanguageCode.Undefined;
            _decodeType = AudioEncodeType.Unknown;
            _pid = 65535;
            _audioMode = MultiSoundMode.Unknown;
            _componentTag = (-1);
            _audioType = AudioType.Invalid;

            _audioName = new byte[MAX_AUDIO_NAME_LENGTH];
            _apdPresentationName = new byte[MAX_APD_PRESENTATION_NAME_LENGTH];
            _ac4PreselectionId = 0;
            _sourceType = ESSourceType.Invalid;
            _editorialClass = (uint)AudioEditorialClass.NoSa;

            return true;
        }

        /// <value>
        /// Property of languageCode.
        /// </value>
        public LanguageCode multiSound
        {
            get { return _multiSound; }
            set { _multiSound = value; }
        }

        /// <value>
        /// Property of decodeType.
        /// </value>
        public AudioEncodeType decodeType
        {
            get { return _decodeType; }
            set { _decodeType = value; }
        }

        /// <value>
        /// Property of pid.
        /// </value>
        public uint pid
        {
            get { return _pid; }
            set { _pid = value; }
        }

        /// <value>
        /// Property of audioMode.
        /// </value>
        public MultiSoundMode audioMode
        {
            get { return _audioMode; }
            set { _audioMode = value; }
        }

        /// <value>
        /// Property of componentTag.
        /// </value>
        public int componentTag
        {
            get { return _componentTag; }
            set { _componentTag = value; }
        }
        /// <value>
        /// Property of audioType.
        /// </value>
        public AudioType audioType
        {
            get { return _audioType; }
            set { _audioType = value; }
        }

        /// <value>
        /// Property of Audio Track.
        /// </value>
        public string audioName
        {
            get
            {
                // The buffer may hold padding zeros. The name ends at the first NUL char, and an
                // all-zero buffer yields "".
                string strValue = System.Text.Encoding.Unicode.GetString(_audioName);
                int index = strValue.IndexOf('\0');
                return ((index != -1) ? strValue.Substring(0, index) : strValue);
            }
            // A null value makes GetBytes throw ArgumentNullException.
            set { _audioName = System.Text.Encoding.Unicode.GetBytes(value); }
        }

        /// <value>
        /// Property of APD Presentation Name.
        /// </value>
        public string apdPresentationName
        {
            get
            {
                // Big-endian UTF-16. Decoding with the wrong byte order would swap each pair of
                // bytes.
                string strValue = System.Text.Encoding.BigEndianUnicode.GetString(_apdPresentationName);
                int index = strValue.IndexOf('\0');
                return ((index != -1) ? strValue.Substring(0, index) : strValue);
            }
            set { _apdPresentationName = System.Text.Encoding.BigEndianUnicode.GetBytes(value); }
        }

        /// <value>
        /// Property of AC-4 Preselection ID.
        /// </value>
        public byte ac4PreselectionId
        {
            get { return _ac4PreselectionId; }
            set { _ac4PreselectionId = value; }
        }

        /// <value>
        /// Property of Audio Source Type.
        /// </value>
        public ESSourceType sourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }

        /// <value>
        /// Property of Editorial Class.
        /// </value>
        protected uint editorialClass
        {
            get { return _editorialClass; }
            set { _editorialClass = value; }
        }

        /// <summary>
        ///  This method is to check whether audio is visually impaired (VI) service or not.
        /// </summary>
        /// <returns> True if audio is VI(Visually Impaired) service or not.</returns>
        public bool IsAudioDescription()
        {
            Logger.Debug(String.Format("IsAudioDescription (_editorialClass={0},  audioType={1}) ",
                _editorialClass, audioType));

            if ((_editorialClass & (uint)AudioEditorialClass.AudioDescription) != 0)
            {
                return true;
            }
            else if ((_editorialClass == 0) && (audioType == AudioType.VisualImpaired))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This method is to check whether audio is hearing impaired (HI) service or not.
        /// </summary>
        /// <returns> True if audio is HI(hearing impaired) service.</returns>
        public bool IsDialogueEnhancement()
        {
            Logger.Debug(String.Format("IsDialogueEnhancement (_editorialClass={0},  audioType={1}) ",
                _editorialClass, audioType));

            if ((_editorialClass & (uint)AudioEditorialClass.DialogueEnhancement) != 0)
            {
                return true;
            }
            else if ((_editorialClass == 0) && (audioType == AudioType.HearingImpaired))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This method is to check whether audio is spoken subtitles service or not.
        /// </summary>
        /// <returns> True if audio is spoken subtitles service otherwise return false.</returns>
        public bool IsSpokenSubtitles()
        {
            Logger.Debug(String.Format("IsSpokenSubtitles (_editorialClass={0}) ",
                _editorialClass));

            if ((_editorialClass & (uint)AudioEditorialClass.SpokenSubtitles) != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares fields by value. The names are compared as strings up to the first NUL.
        /// audioType is not among the compared fields. Two null operands are equal, and a single
        /// null operand gives false.
        /// </summary>
        public static bool operator ==(AudioInformation lhs, AudioInformation rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
            {
                return false;
            }
            if ((lhs.multiSound == rhs.multiSound)
            && (lhs.decodeType == rhs.decodeType)
            && (lhs.pid == rhs.pid)
            && (lhs.audioMode == rhs.audioMode)
            && (lhs.componentTag == rhs.componentTag)
            && (lhs.audioName == rhs.audioName)
            && (lhs.apdPresentationName == rhs.apdPresentationName)
            && (lhs.ac4PreselectionId == rhs.ac4PreselectionId)
            && (lhs.sourceType == rhs.sourceType)
            && (lhs.editorialClass == rhs.editorialClass))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool operator !=(AudioInformation lhs, AudioInformation rhs)
        {
            // Defined as the negation of ==, so it has the same null behaviour.
            return !(lhs == rhs);
        }

        /// <summary>
        /// Returns a new instance made with the copy constructor.
        /// </summary>
        public object Clone()
        {
            AudioInformation tmp = new AudioInformation(this);
            return tmp;
        }

        public override bool Equals(object obj)
        {
            // A null or other-typed object gives false before the == operator is reached.
            if (!(obj is AudioInformation))
            {
                return false;
            }

            AudioInformation tmp = (AudioInformation)obj as AudioInformation;
            return this == tmp;
        }

        public override int GetHashCode()
        {
            // Uses the object-identity hash, so two instances that are equal under == can hash
            // differently.
            return base.GetHashCode();
        }

        const int MAX_AUDIO_NAME_LENGTH = 4;    ///< The maximum length of audio name.
        const int MAX_APD_PRESENTATION_NAME_LENGTH = 64;    ///< The maximum length of APD presentation name.

        /// <summary>
        /// The values are bit flags and may be combined. For example, 3 means both AudioDescription
        /// and DialogueEnhancement.
        /// </summary>
        enum AudioEditorialClass
        {
            NoSa = 0x00000000,
            AudioDescription = 0x00000001,
            DialogueEnhancement = 0x00000002,
            SpokenSubtitles = 0x00000004,
        }
    }

    /// <summary>
    ///   Video Information
    /// </summary>
    public class VideoInformation
    {
        /// <summary>
        /// Tag for video information.
        /// </summary>
        public enum Tag
        {
            /// <summary>
            /// The PID value of video.
            /// It's valid only in case of digital service.
            /// </summary>
            VideoPID = 0,

            /// <summary>
            /// @ref TVAVideoEncodeType
            /// </summary>
            VideoEncodeType,

            /// <summary>
            /// The PID value of an Program Clock Reference (PCR).
            /// </summary>
            PCR
        }

        [Tag(Tag.VideoPID)]
        private UInt16 _videoPid;

        [Tag(Tag.VideoEncodeType)]
        private VideoEncodeType _encodeType;

        [Tag(Tag.PCR)]
        private UInt16 _pcrPid;

        /// <value>
        /// Property of video PID.
        /// </value>
        public UInt16 videoPid
        {
            get { return _videoPid; }
            set { _videoPid = value; }
        }

        /// <value>
        /// Property of encode type.
        /// </value>
        public VideoEncodeType encodeType
        {
            get { return _encodeType; }
            set { _encodeType = value; }
        }

        /// <value>
        /// Property of PCR pid.
        /// </value>
        public UInt16 pcrPid
        {
            get { return _pcrPid; }
            set { _pcrPid = value; }
        }

        /// <summary>
        /// The constructor of TVAVideoInformation.
        ///
        /// This constructor creates TVAVideoInformation to make an invalid VideoInformation value.
        ///
        /// videoPid=65535, encodeType=TVA_VIDEO_ENCODE_TYPE_UNKNOWN, pcrPid=65535.
        /// </summary>
        public VideoInformation()
        {
            // 65535 marks both PIDs as invalid in the default state.
            videoPid = 65535;
            encodeType = VideoEncodeType.Unknown;
            pcrPid = 65535;
        }

        /// <summary>
        ///  The constructor of TVAVideoInformation.
        /// </summary>
        /// <param name="that">VideoInformation object.</param>
        public VideoInformation(VideoInformation that)
        {
            videoPid = that.videoPid;
            encodeType = that.encodeType;
            pcrPid = that.pcrPid;
        }
        public bool Initialize()
        {
            videoPid = 65535;
            encodeType = VideoEncodeType.Unknown;
            pcrPid = 65535;
            return true;
        }

        /// <summary>
        /// Compares the video PID, encode type and PCR PID by value. Two null operands are equal,
        /// and a single null operand gives false.
        /// </summary>
        public static bool operator ==(VideoInformation lhs, VideoInformation rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
            {
                return false;
            }
            if ((lhs.videoPid == rhs.videoPid)
            && (lhs.encodeType == rhs.encodeType)
            && (lhs.pcrPid == rhs.pcrPid))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool operator !=(VideoInformation lhs, VideoInformation rhs)
        {
            return !(lhs == rhs);
        }

        public object Clone()
        {
            VideoInformation tmp = new VideoInformation(this);
            return tmp;
        }

        public override bool Equals(object obj)
        {
            // A null or other-typed object gives false before the == operator is reached.
            if (!(obj is VideoInformation))
            {
                return false;
            }

            VideoInformation tmp = (VideoInformation)obj as VideoInformation;
            return this == tmp;
        }

        public override int GetHashCode()
        {
            // Uses the object-identity hash, so two instances that are equal under == can hash
            // differently.
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Holds timing and format values for a picture resolution. All numeric fields are 0 and the
    /// aspect ratio is Unknown until they are set.
    /// </summary>
    public class ResolutionInformation
    {
        public enum Tag
        {
            Horizontal = 0,
            Vertical,
            Frequency,
            HFrequency,
            Status,
            ScanType,
            AspectRatio,
            NearFreqency,
            HdcpType,
            HTotal,
            VTotal,
            HSyncPolarity,
            VSyncPolarity,
            ColorFormat
        }

        [Tag(Tag.Horizontal)]
        private UInt32 _horizontal;

        [Tag(Tag.Vertical)]
        private UInt32 _vertical;

        [Tag(Tag.Frequency)]
        private UInt32 _frequency;

        [Tag(Tag.HFrequency)]
        private UInt32 _hFrequency;

        [Tag(Tag.Status)]
        private UInt32 _status;

        [Tag(Tag.ScanType)]
        private UInt32 _scanType;           // The scanning type of TV programme.

        [Tag(Tag.AspectRatio)]
        private AspectRatioType _aspectRatio;

        [Tag(Tag.NearFreqency)]
        private bool _nearFreqency;

        [Tag(Tag.HdcpType)]
        private UInt32 _hdcpType;

        [Tag(Tag.HTotal)]
        private UInt32 _hTotal;

        [Tag(Tag.VTotal)]
        private UInt32 _vTotal;

        [Tag(Tag.HSyncPolarity)]
        private UInt32 _hSyncPolarity;

        [Tag(Tag.VSyncPolarity)]
        private UInt32 _vSyncPolarity;

        [Tag(Tag.ColorFormat)]
        private UInt32 _colorFormat;

        /// <summary>
        /// Zeros every field and sets the aspect ratio to Unknown. The constructor calls this, so
        /// both use the same defaults. It always returns true.
        /// </summary>
        public bool Initialize()
        {
            _horizontal = 0;
            _vertical = 0;
            _frequency = 0;
            _hFrequency = 0;
            _status = 0;
            _scanType = 0;
            _aspectRatio = AspectRatioType.Unknown;
            _nearFreqency = false;
            _hdcpType = 0;
            _hTotal = 0;
            _vTotal = 0;
            _hSyncPolarity = 0;
            _vSyncPolarity = 0;
            _colorFormat = 0;
            return true;
        }

        public ResolutionInformation()
        {
            Initialize();
        }

        public UInt32 horizontal
        {
            get { return _horizontal; }
            set { _horizontal = value; }
        }

        public UInt32 vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }

        public UInt32 frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        public UInt32 hFrequency
        {
            get { return _hFrequency; }
            set { _hFrequency = value; }
        }

        public UInt32 status
        {
            get { return _status; }
            set { _status = value; }
        }

        public UInt32 scanType
        {
            get { return _scanType; }
            set { _scanType = value; }
        }

        public AspectRatioType aspectRatio
        {
            get { return _aspectRatio; }
            set { _aspectRatio = value; }
        }

        public bool nearFreqency
        {
            get { return _nearFreqency; }
            set { _nearFreqency = value; }
        }

        public UInt32 hdcpType
        {
            get { return _hdcpType; }
            set { _hdcpType = value; }
        }

        public UInt32 hTotal
        {
            get { return _hTotal; }
            set { _hTotal = value; }
        }

        public UInt32 vTotal
        {
            get { return _vTotal; }
            set { _vTotal = value; }
        }

        public UInt32 hSyncPolarity
        {
            get { return _hSyncPolarity; }
            set { _hSyncPolarity = value; }
        }

        public UInt32 vSyncPolarity
        {
            get { return _vSyncPolarity; }
            set { _vSyncPolarity = value; }
        }

        public UInt32 colorFormat
        {
            get { return _colorFormat; }
            set { _colorFormat = value; }
        }

    }
}
