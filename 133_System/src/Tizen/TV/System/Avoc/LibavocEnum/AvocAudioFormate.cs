using System;
using System.ComponentModel;

namespace Tizen.TV.System.Avoc
{
    public static partial class LibavocEnum
    {
    /// <summary>
    /// It has the cases of AvocAudioFormatOriginE.
    /// </summary>
    public enum AvocAudioFormate
    {
        /// <summary>
        /// // Neo:X DTS Format
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AvocAudioFormatNeoEsDTS is deprecated since Tizen 5.5.0 ")]
        AvocAudioFormatNeoEsDTS = 0,
        /// <summary>
        /// DTS Format
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AvocAudioFormatEsDTS is deprecated since Tizen 5.5.0 ")]
        AvocAudioFormatEsDTS = 1,
        /// <summary>
        /// // Digital
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AvocAudioFormatEsDolbyDigital is deprecated since Tizen 5.5.0 ")]
        AvocAudioFormatEsDolbyDigital = 2,
        /// <summary>
        /// // Analog, PCM, MPEG-1,2 Layer2 format
        /// </summary>
        AvocAudioFormatPCM = 3,
        /// <summary>
        /// // AAC-LC format
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AvocAudioFormatEsAAC is deprecated since Tizen 5.5.0 ")]
        AvocAudioFormatEsAAC = 4,
        /// <summary>
        /// // DD Plus, HE-AAC format
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AvocAudioFormatEsDolbyDigitalPlus is deprecated since Tizen 5.5.0 ")]
        AvocAudioFormatEsDolbyDigitalPlus = 5,
        /// <summary>
        /// // PCM
        /// </summary>
        AvocAudioFormatUnknown = 6,
        /// <summary>
        /// // Support Pass Through
        /// </summary>
        AvocAudioFormatPassThrough = 7,
        /// <summary>
        /// // Auto Format
        /// </summary>
        AvocAudioFormatAuto = 8,
        /// <summary>
        /// //MAX
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AvocAudioFormatMax is deprecated since Tizen 5.5.0 ")]
        AvocAudioFormatMax = 9,
    };
    }
}
