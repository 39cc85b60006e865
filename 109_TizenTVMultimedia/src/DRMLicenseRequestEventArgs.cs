using System;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// This class represents event information related to occurrence of license request event.
    /// </summary>
    public class DRMLicenseRequestEventArgs : EventArgs
    {
        /// <summary>
        /// The Constructor for <see cref="DRMLicenseRequestEventArgs"/>.
        /// </summary>
        internal DRMLicenseRequestEventArgs(DRMType type, string challengeData)
        {
            Type = type;
            ChallengeData = challengeData;
        }

        /// <summary>
        /// Gets DRMtype
        /// </summary>
        /// <value>DRM Type of DRM Manager</value>
        public DRMType Type { get; private set; }

        /// <summary>
        /// Data Challenge
        /// </summary>
        /// <value>The DataChallenge</value>
        public string ChallengeData { get; private set; }
    }
}
