/*
 * Defines the enums and structs exchanged with the native video-enhancement library. Each enum has
 * an int underlying type, so it crosses the boundary as its numeric value. The two structs mirror
 * native records that are filled through a pointer or an out parameter. Several enums rely on
 * implicit numbering, so inserting or reordering a member shifts every later value the library
 * receives.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.System.Videoenhancer.VideoenhancerEnum
{
    /// <summary>
    /// Aging test panel pattern Type
    /// </summary>
    public enum VEPPIPanelAgingPattern_k
    {
        /// <summary>
        /// Numbering starts at 0, and the later members follow implicitly as 1 through 5.
        /// </summary>
        VE_AGING_PATTERN_NONE = 0,			/**< none */
        VE_AGING_PATTERN_RED,				/**< red */
        VE_AGING_PATTERN_GREEN,				/**< green */
        VE_AGING_PATTERN_BLUE,				/**< blue */
        VE_AGING_PATTERN_WHITE,				/**< white */
        VE_AGING_PATTERN_SCROLLING,			/**< scrolling */
    };

    /// <summary>
    /// Panel Option Type
    /// </summary>
    public enum VEPPIOptionType_k
    {
        VE_OPTION_TYPE_PANEL = 0,
        VE_OPTION_TYPE_VFREQ = 1,
        VE_OPTION_TYPE_PANEL_SYNC = 2,
        VE_OPTION_TYPE_ASPECT_RATIO = 3,
        VE_OPTION_TYPE_PIXEL_RATIO = 4,
        VE_OPTION_TYPE_FRC = 5,
        VE_OPTION_TYPE_SUPPORT_3D_EFFECT = 6,
    };

    /// <summary>
    /// Panel FRC pattern Type
    /// </summary>
    public enum VEPPIFRCPatternType_k
    {
        /// <summary>
        /// The implicit numbering yields PRE = 0, POST = 1 and STOP = 2.
        /// </summary>
        VE_FRC_PRE_PATTERN = 0,	//PRE_IN Pattern                   
        VE_FRC_POST_PATTERN,	//Post FRC pattern                 
        VE_FRC_STOP_PATTERN,	//Pattern Disable                 
    };

    /// <summary>
    /// Light Contents type
    /// </summary>
    public enum VEPPILifeStyleType_k
    {
        /// <summary>
        /// With no explicit values, OFF = 0, AMBIENT = 1 and FRAME = 2.
        /// </summary>
        VE_LIFESTYLE_OFF,
        VE_LIFESTYLE_AMBIENT,
        VE_LIFESTYLE_FRAME,
    };
    /// <summary>
    /// Lighting Contents Lux index
    /// </summary>
    public enum VEPPILifeStyleLux_k
    {
        /// <summary>
        /// UNDEFINE is -1, so the next member, LEVEL_0, restarts at 0.
        /// </summary>
        VE_LIFESTYLE_LUX_LEVEL_UNDEFINE = -1,
        VE_LIFESTYLE_LUX_LEVEL_0,
        VE_LIFESTYLE_LUX_LEVEL_1,
        VE_LIFESTYLE_LUX_LEVEL_2,
        VE_LIFESTYLE_LUX_LEVEL_3,
        VE_LIFESTYLE_LUX_LEVEL_4,
        VE_LIFESTYLE_LUX_LEVEL_5,
        VE_LIFESTYLE_LUX_LEVEL_6,
        VE_LIFESTYLE_LUX_LEVEL_7,
        VE_LIFESTYLE_LUX_LEVEL_8,
        VE_LIFESTYLE_LUX_LEVEL_9,
        VE_LIFESTYLE_LUX_LEVEL_10,
        VE_LIFESTYLE_LUX_LEVEL_11,
        VE_LIFESTYLE_LUX_LEVEL_12,
        /// <summary>
        /// MAX follows LEVEL_12 and therefore equals 13.
        /// </summary>
        VE_LIFESTYLE_LUX_LEVEL_MAX,
        /// <summary>
        /// This alias shares the value 13 with MAX, so LEVEL_14 continues from it at 14.
        /// </summary>
        VE_LIFESTYLE_LUX_LEVEL_13 = VE_LIFESTYLE_LUX_LEVEL_MAX,
        VE_LIFESTYLE_LUX_LEVEL_14,
        VE_LIFESTYLE_LUX_LEVEL_15,
        VE_LIFESTYLE_LUX_LEVEL_16,
        VE_LIFESTYLE_LUX_LEVEL_17,
        VE_LIFESTYLE_LUX_LEVEL_18,
        VE_LIFESTYLE_LUX_LEVEL_19,
        VE_LIFESTYLE_LUX_LEVEL_20,
        /// <summary>
        /// Follows LEVEL_20, giving the value 21.
        /// </summary>
        VE_LIFESTYLE_LUX_LEVEL_FRAME_MAX,     /**< For frame mode lux max*/
    };
    /// <summary>
    /// Weight parameter to calucate backlight level structure
    /// </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Description("@So : /usr/lib/libvideoenhance.so@Function : cs_ve_get_size_of_VE_PPI_Frame_User_Backlight_Param")]
    public struct VEPPIFrameUserBacklightParam_t
    {
        /// <summary>
        /// Pack = 1 with two 4-byte ints gives 8 bytes and no padding, which is the stride the
        /// wrapper uses to step through native records.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int osd_level;
        [MarshalAs(UnmanagedType.I4)] 
        public int user_controled;
    };
	
    
    /// <summary>
    /// Ambient structure
    /// </summary>
    public struct VEPPIColorSensorInfo_t
    {
        /// <summary>
        /// No StructLayout attribute is given, but C# structs default to sequential layout, so
        /// these eight ints fill 32 bytes in declared order, and reordering them changes which
        /// field receives each native value.
        /// </summary>
        public int iRedADC;
        public int iGreenADC;
        public int iBlueADC;
        public int iWhiteADC;
        public int iIRADC;
        public int iLux;
        public int iCCT;
        public int iDetectIC;
    };
}
