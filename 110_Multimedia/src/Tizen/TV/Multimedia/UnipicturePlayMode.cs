using System.ComponentModel;
namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Defines enumerations to specify playing mode.
    /// </summary>
    public enum UnipicturePlayMode
    {
        /// <summary>
        /// 4K mode
        /// </summary>
        MODE_4K = 0,
        /// <summary>
        /// 8K mode
        /// </summary>
        MODE_8K = 1,
    }

    /// <summary>
    /// Provide the geometry type of the MAIN and SUB scaler
    /// </summary>
    public enum UnipictureScalerType
    {
        /// <summary>
        /// MAIN scaler
        /// </summary>
        ScalerMain,
        /// <summary>
        /// SUB scaler
        /// </summary>
        ScalerSub,
        /// <summary>
        /// SUB2 scaler
        /// </summary>
        ScalerSub2,
        /// <summary>
        /// SUB3 scaler
        /// </summary>
        ScalerSub3,
        Main = ScalerMain, Sub1 = ScalerSub, Sub2 = ScalerSub2, Sub3 = ScalerSub3
    }

    /// <summary>
    /// Provide the geometry mode
    /// </summary>
    public enum UnipictureGeometryMode
    {
        /// <summary>
        /// set geometry to horizontal180, vertical160 with letterbox and normal sidebar video
        /// </summary>
        GEOMETRY_16X9,
        /// <summary>
        /// set geometry to horizontal120, vertical160
        /// </summary>
        GEOMETRY_4X3,
        /// <summary>
        /// set geometry to horizontal180, vertical160 without sidebar video
        /// </summary>
        GEOMETRY_21X9,
        /// <summary>
        /// set geometry to horizontal180, vertical160. kind of zoom depending on hwc
        /// </summary>
        GEOMETRY_ZOOM,
        /// <summary>
        /// set geometry to horizontal180, vertical160 full screen
        /// </summary>
        GEOMETRY_FIT_SCREEN,
        /// <summary>
        /// set geometry target support custom value.
        /// </summary>
        GEOMETRY_CUSTOM,
        Hd = GEOMETRY_16X9
    }

    /// <summary>
    /// Provide the pixel format .
    /// </summary>
    public enum UnipicturePixelFormat
    {
        /// <summary>
        /// RGB type
        /// </summary>
        MD_COLOR_FORMAT_RGB,
        /// <summary>
        /// YCbCR420 type
        /// </summary>
        MD_COLOR_FORMAT_YCbCr420,
        /// <summary>
        /// YCbCR411 type
        /// </summary>
        MD_COLOR_FORMAT_YCbCr411,
        /// <summary>
        /// YCbCR422 type
        /// </summary>
        MD_COLOR_FORMAT_YCbCr422,
        /// <summary>
        /// YCbCR444 type
        /// </summary>
        MD_COLOR_FORMAT_YCbCr444,
        /// <summary>
        /// Y-CbCR444 type
        /// </summary>
        MD_COLOR_FORMAT_Y_CbCr444,
        /// <summary>
        /// Y-CbCR420 type
        /// </summary>
        MD_COLOR_FORMAT_Y_CbCr420,
        /// <summary>
        /// 10bit xvYCC type
        /// </summary>
        MD_COLOR_FORMAT_XVYCC,
        /// <summary>
        /// grayscale
        /// </summary>
        MD_COLOR_FORMAT_GRAY,
        /// <summary>
        /// generic ARGB in 32bit
        /// </summary>
        MD_COLOR_FORMAT_ARGB,
        /// <summary>
        /// generic BGRA in 32bit
        /// </summary>
        MD_COLOR_FORMAT_BGRA,
        /// <summary>
        /// unknown type
        /// </summary>
        MD_COLOR_FORMAT_UNKNOWN,
        /// <summary>
        /// default type
        /// </summary>
        MD_COLOR_FORMAT_DEFAULT,
    }

    /// <summary>
    /// The picture types supported by Unipicture.Enumeration of cut coordinate's picture types
    /// </summary>
    public enum UnipicturePictureType
    {
        /// <summary>
        /// BMP Format
        /// </summary>
        BMP_TYPE = 0,
        /// <summary>
        /// JPEG Format
        /// </summary>
        JPEG_TYPE = 1,
        /// <summary>
        /// PNG Format
        /// </summary>
        PNG_TYPE = 2,
        /// <summary>
        /// GIF Format
        /// </summary>
        GIF_TYPE = 3,
        /// <summary>
        /// MPO Format
        /// </summary>
        MPO_TYPE = 4,
        /// <summary>
        /// Not set
        /// </summary>
        NONE_TYPE = 5
    }

    /// <summary>
    /// @So : libunipicture.so.0@Function : get_size_of_rect_s
    /// </summary>
    [Description("@So : libunipicture.so.0@Function : get_size_of_rect_s")]
    public struct UnipictureZoomRect
    {
        /// <summary>
        /// left-top x
        /// </summary>
        public int X;
        /// <summary>
        /// left-top y
        /// </summary>
        public int Y;
        /// <summary>
        /// horizontal width
        /// </summary>
        public int Width;
        /// <summary>
        /// vertical height
        /// </summary>
        public int Height;
    }
}
