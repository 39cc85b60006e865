/// <summary>
/// ServiceEncodingType namespace
/// </summary>
namespace ServiceEncodingType
{
    internal enum AudioEncoding
    {
        /// <summary>
        /// Starting at -1 gives MPEG 0, AC3 1, AAV 2 and HEAAV 3.
        /// </summary>
        ENCODING_NONE = -1,
        MPEG,
        AC3,
        AAV,
        HEAAV
    };

    internal enum SubtitleMode
    {
        Normal,
        HardOfHearing,
        Max
    };
}
