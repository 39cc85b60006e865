namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Holds the color information of video stream.
    /// </summary>
    public struct ESMatroskaColor
    {
        /// <summary>
        /// colorMatrix Coefficients information.
        /// </summary>
        public uint matrixCoefficients;

        /// <summary>
        /// Sample bit information.
        /// </summary>
        public uint bitsPerChannel;

        /// <summary>
        /// ChromaSubsa mplingHorz information.
        /// </summary>
        public uint chromaSubsamplingHorizontal;

        /// <summary>
        /// ChromaSubsa mplingVert information.
        /// </summary>
        public uint chromaSubsamplingVertical;

        /// <summary>
        /// CbSubsamplingHorz information.
        /// </summary>
        public uint cbSubsamplingHorizontal;

        /// <summary>
        /// CbSubsamplingVert information.
        /// </summary>
        public uint cbSubsamplingVertical;

        /// <summary>
        /// ChromaSitingHorz information.
        /// </summary>
        public uint chromaSitingHorizontal;

        /// <summary>
        /// ChromaSitingVert information.
        /// </summary>
        public uint chromaSitingVertical;

        /// <summary>
        /// color range information.
        /// </summary>
        public uint range;

        /// <summary>
        /// Color Transfer Characteristics information.
        /// </summary>
        public uint transferCharacteristics;

        /// <summary>
        /// color primaries information.
        /// </summary>
        public uint primaries;

        /// <summary>
        /// maxCll information.
        /// </summary>
        public uint maxCll;

        /// <summary>
        /// maxFall information.
        /// </summary>
        public uint maxFall;

        /// <summary>
        /// color metadata information.
        /// </summary>
        public ESMatroskaMasteringMetadata metadata;
    }
}
