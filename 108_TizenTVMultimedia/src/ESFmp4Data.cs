namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The sbtitle information only CbcsCassandra.
    /// </summary>
    public struct ESFmp4Data
    {
        /// <summary>
        /// Subsample count
        /// </summary>
        public uint subsampleCount;

        /// <summary>
        /// Subsample info( bytes of clear data &amp; bytes of encrpyted data )
        /// </summary>
        public ESSubsampleInfo subsampleInfos;
    }
}
