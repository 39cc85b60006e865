namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration containing video codec types.
    /// </summary>
    public enum VideoCodecType
    {
        /// <summary>
        /// Hardware codec.
        /// </summary>
        Hw = 0,

        /// <summary>
        /// Software codec.
        /// </summary>
        Sw,

        /// <summary>
        /// Hardware N-decoding codec.
        /// </summary>
        HwNDecoing
    }
}
