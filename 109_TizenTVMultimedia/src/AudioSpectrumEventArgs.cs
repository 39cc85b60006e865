using System;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// The class for event arguments when the audio spectrum is measured in pcm data during playback.
    /// </summary>
    public class AudioSpectrumEventArgs : EventArgs
    {
        internal const string LogTag = "Tizen.Multimedia.Player";

        /// <summary>
        /// The Constructor for <see cref="AudioSpectrumEventArgs"/>.
        /// </summary>
        internal AudioSpectrumEventArgs(ulong position, ulong duration, double startFrequency, uint bandSize, double frequencyStep, IntPtr magnitudes, IntPtr userData = default)
        {
            Position = position;
            Duration = duration;
            // bandSize gives the length of both the array and the copy; a value above int.MaxValue
            // makes the cast negative, and Marshal.Copy then throws.
            Magnitudes = new float[bandSize];
            System.Runtime.InteropServices.Marshal.Copy(magnitudes, Magnitudes, 0, (int)bandSize);
            StartFrequency = startFrequency;
            FrequencyStep = frequencyStep;
        }

        /// <summary>
        /// Gets raw audio spectrum magnitude array.
        /// </summary>
        public float[] Magnitudes { get; private set; }

        /// <summary>
        /// Gets frequency start value of the audio spectrum magnitude.
        /// </summary>
        public double StartFrequency { get; private set; }

        /// <summary>
        /// Gets the available song play position(msec).
        /// </summary>
        public ulong Position { get; private set; }

        /// <summary>
        /// Gets file running time(msec).
        /// </summary>
        public ulong Duration { get; private set; }

        /// <summary>
        /// Gets frequency step of audio spectrum magnitude.
        /// </summary>
        public double FrequencyStep { get; private set; }

        /// <summary>
        /// Never assigned, so GetBands always returns null.
        /// </summary>
        private readonly int[] _bands = null;

        /// <summary>
        /// Gets audio spectrum magnitude array. \n
        /// This function is deprecated. Please use AudioSpectrumEventArgs.Magnitudes.
        /// </summary>
        /// <returns>The audio spectrum magnitude array.</returns>
        [ObsoleteAttribute("deprecated. Please use AudioSpectrumEventArgs.Magnitudes")]
        public int[] GetBands()
        {
            Log.Warn(LogTag, "AudioSpectrumEventArgs.GetBands() is deprecated api. Please use AudioSpectrumEventArgs.Magnitudes.");
            return _bands;
        }
    }
}
