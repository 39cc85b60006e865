namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Holds the app type of ESPlayer information.
    /// </summary>
    public struct ESAppInfo
    {
        /// <summary>
        /// Id of Playback App.
        /// </summary>
        public string id;

        /// <summary>
        /// Version of Playback App.
        /// </summary>
        public string version;

        /// <summary>
        /// Type of Playback Application.
        /// </summary>
        public string type;
    }
}
