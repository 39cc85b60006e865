namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Holds the audio type of source with header and raw information.
    /// </summary>
    public struct AudioStreamInfo
    {
        /// <summary>
        /// Extra header data. for hardware decoder use only.
        /// </summary>
        public byte[] codecData;

        /// <summary>
        /// The type of audio mime. If NONE, is set, the player will not decide the actual codec type.
        /// </summary>
        public AudioMimeType mimeType;

        /// <summary>
        /// The sample bits per second (bps) [Byte size field. You must to set codec and bit-rate value propercly.]
        /// </summary>
        public int bitrate;

        /// <summary>
        /// The channel count per frame
        /// </summary>
        public int channels;

        /// <summary>
        /// The sample rate in a second (Hz).
        /// </summary>
        public int sampleRate;
    }
}
