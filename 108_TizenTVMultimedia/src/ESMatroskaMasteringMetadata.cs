namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The color information of color metadata.
    /// </summary>
    public struct ESMatroskaMasteringMetadata
    {
        /// <summary>
        /// primary_R_ChromaticityX information.
        /// </summary>
        public double primary_R_ChromaticityX;

        /// <summary>
        /// primary_R_ChromaticityY information.
        /// </summary>
        public double primary_R_ChromaticityY;

        /// <summary>
        /// primary_G_ChromaticityX information.
        /// </summary>
        public double primary_G_ChromaticityX;

        /// <summary>
        /// primary_G_ChromaticityY information.
        /// </summary>
        public double primary_G_ChromaticityY;

        /// <summary>
        /// primary_B_ChromaticityX information.
        /// </summary>
        public double primary_B_ChromaticityX;

        /// <summary>
        /// primary_B_ChromaticityY information.
        /// </summary>
        public double primary_B_ChromaticityY;

        /// <summary>
        /// white_PointChromaticityX information.
        /// </summary>
        public double whitePointChromaticityX;

        /// <summary>
        /// white_PointChromaticityY information.
        /// </summary>
        public double whitePointChromaticityY;

        /// <summary>
        /// luminanceMax information.
        /// </summary>
        public double luminanceMax;

        /// <summary>
        /// luminanceMin information.
        /// </summary>
        public double luminanceMin;
    }
}
