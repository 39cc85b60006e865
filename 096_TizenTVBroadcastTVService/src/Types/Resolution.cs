/*
 * Video timing codes in which bits 16–23 choose a family and the low 16 bits index within it: 0
 * holds signal states, 1 and 2 hold broadcast timings, 3 holds 3D, 4 holds 2160p, 5 holds PC, 6
 * holds high frame rate, 7 holds VRR, 8 holds 960x1080, 9 holds 8K and 0xA holds PC VRR. Start and
 * END members are extra names for a family's first and last codes, so ranges are inclusive. For
 * example, 0x0002000D & ResolutionMask gives the family base 0x00020000, and the index is 13.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Resolution
    /// </summary>
    public enum Resolution
    {
        /// <summary>
        /// Group 0 holds states, not timings. Min, NoSignal and None all equal 0, and NoVideo to
        /// Unstable take 1 to 4. Since these names share a value, a switch can list only one of
        /// them, and Enum.ToString on 0 may return any of the three.
        /// </summary>
        Min = 0x0000,
        NoSignal = Min,
        NoVideo = 0x0001,
        NotDefine = 0x0002,
        NotSupported = 0x0003,
        Unstable = 0x0004,
        /// <summary>
        /// Group 1 runs from 0x00010000 (65536) to Resolution2560X1440P60HZ at 0x00010010 with no
        /// END name, so a range check uses that member or the mask.
        /// </summary>
        ResolutionNT = 0x00010000,
        Resolution1080I = 0x00010001,
        Resolution1080P = 0x00010002,
        Resolution720P = 0x00010003,
        Resolution480P = 0x00010004,
        Resolution480I = 0x00010005,
        Resolution480P861B = 0x00010006,
        Resolution480PSMPTE = 0x00010007,
        Resolution1080P24HZ = 0x00010008,
        Resolution1080P30HZ = 0x00010009,
        Resolution640X480P = 0x0001000A,
        Resolution1440X480I = 0x0001000B,
        Resolution1440X240P = 0x0001000C,
        Resolution240P = 0x0001000D,
        Resolution540P = 0x0001000E,
        Resolution21X92560X108060HZ = 0x0001000F,
        Resolution2560X1440P60HZ = 0x00010010,
        /// <summary>
        /// Group 2 runs from 0x00020000 to Resolution288P at 0x00020010, again with no END name.
        /// </summary>
        ResolutionPAL = 0x00020000,
        ResolutionPALM = 0x00020001,
        ResolutionPALN = 0x00020002,
        ResolutionPAL60 = 0x00020003,
        ResolutionSecam = 0x00020004,
        ResolutionYCSecam = 0x00020005,
        ResolutionNT443 = 0x00020006,
        Resolution576P = 0x00020007,
        Resolution576I = 0x00020008,
        Resolution1440X576I = 0x00020009,
        Resolution1440X288P = 0x0002000A,
        Resolution1080I50HZ = 0x0002000B,
        Resolution1080P25HZ = 0x0002000C,
        Resolution1080P50HZ = 0x0002000D,
        Resolution720P50HZ = 0x0002000E,
        Resolution288I = 0x0002000F,
        Resolution288P = 0x00020010,
        Resolution720P3D = 0x00030000,
        Resolution720P50HZ3D = 0x00030001,
        Resolution1080I50HZ3D = 0x00030002,
        Resolution1080I60HZ3D = 0x00030003,
        Resolution1080P24HZ3D = 0x00030004,
        Resolution1080P25HZ3D = 0x00030005,
        Resolution1080P30HZ3D = 0x00030006,
        Resolution1080P48HZ3D = 0x00030007,
        Resolution1080P50HZ3D = 0x00030008,
        Resolution1080P60HZ3D = 0x00030009,
        /// <summary>
        /// Resolution2160PStart and Resolution2160P30HZ are one value. The family ends at
        /// Resolution2160PEND, which is the same code as Resolution2160PNotDefine (0x0004000E), so
        /// it spans 15 codes.
        /// </summary>
        Resolution2160PStart = 0x00040000,
        Resolution2160P30HZ = 0x00040000,
        Resolution2160P24HZ = 0x00040001,
        Resolution2160P25HZ = 0x00040002,
        Resolution2160P60HZHalf = 0x00040003,
        Resolution2160P60HZ = 0x00040004,
        Resolution2160P50HZHalf = 0x00040005,
        Resolution2160P50HZ = 0x00040006,
        /// <summary>
        /// The 4096x2160 sub-range sits inside the 2160p family, from 0x00040007 to 0x0004000D. A
        /// value in it therefore passes both range tests.
        /// </summary>
        Resolution4096X2160PStart = 0x00040007,
        Resolution4096X2160P24HZ = 0x00040007,
        Resolution4096X2160P25HZ = 0x00040008,
        Resolution4096X2160P30HZ = 0x00040009,
        Resolution4096X2160P60HZHalf = 0x0004000A,
        Resolution4096X2160P60HZ = 0x0004000B,
        Resolution4096X2160P50HZHalf = 0x0004000C,
        Resolution4096X2160P50HZ = 0x0004000D,
        Resolution4096X2160PEND = 0x0004000D,
        /// <summary>
        /// This code is inside the 2160p range but after the 4096 END, so it counts as 2160p only.
        /// </summary>
        Resolution2160PNotDefine = 0x0004000E,
        Resolution2160PEND = 0x0004000E,
        /// <summary>
        /// PC timings run from 0x00050000 to ResolutionPCEND at 0x00050066. Since 0x66 is 102, the
        /// family holds 103 consecutive codes.
        /// </summary>
        ResolutionPCStart = 0x00050000,
        Resolution640X24060HZ = 0x00050000,
        Resolution640X35070HZ = 0x00050001,
        Resolution640X35085HZ = 0x00050002,
        ResolutionVGA60HZ = 0x00050003,
        Resolution656X49660HZ = 0x00050004,
        ResolutionVGA67HZ = 0x00050005,
        ResolutionVGA70HZ = 0x00050006,
        ResolutionVGA72HZ = 0x00050007,
        Resolution656X49672HZ = 0x00050008,
        ResolutionVGA75HZ = 0x00050009,
        ResolutionVGA85HZ = 0x0005000A,
        Resolution720X40070HZ = 0x0005000B,
        Resolution720X40085HZ = 0x0005000C,
        Resolution720X480I60HZ = 0x0005000D,
        Resolution720X576I50HZ = 0x0005000E,
        Resolution720X57650HZ = 0x0005000F,
        Resolution720X57660HZ = 0x00050010,
        Resolution720X57675HZ = 0x00050011,
        Resolution720X57685HZ = 0x00050012,
        ResolutionSVGA56HZ = 0x00050013,
        ResolutionSVGA60HZ = 0x00050014,
        ResolutionSVGA70HZ = 0x00050015,
        ResolutionSVGA72HZ = 0x00050016,
        ResolutionSVGA75HZ = 0x00050017,
        ResolutionSVGA85HZ = 0x00050018,
        Resolution832X62475HZ = 0x00050019,
        ResolutionWVGA60HZ = 0x0005001A,
        Resolution1024X57656HZ = 0x0005001B,
        ResolutionXGA60HZ = 0x0005001C,
        ResolutionXGA70HZ = 0x0005001D,
        ResolutionXGA72HZ = 0x0005001E,
        ResolutionXGA75HZ = 0x0005001F,
        ResolutionXGA75HZMAC = 0x00050020,
        ResolutionXGA85HZ = 0x00050021,
        Resolution1152X86460HZ = 0x00050022,
        Resolution1152X86470HZ = 0x00050023,
        Resolution1152X86472HZ = 0x00050024,
        Resolution1152X86475HZ = 0x00050025,
        Resolution1152X87075HZ = 0x00050026,
        Resolution1152X90066HZ = 0x00050027,
        Resolution1152X90076HZ = 0x00050028,
        Resolution1280X72050HZ = 0x00050029,
        Resolution1280X72060HZ = 0x0005002A,
        Resolution1280X72060HZCVT = 0x0005002B,
        Resolution1280X72070HZ = 0x0005002C,
        Resolution1280X72072HZ = 0x0005002D,
        Resolution1280X72075HZ = 0x0005002E,
        Resolution1280X72085HZ = 0x0005002F,
        Resolution1280X76860HZ = 0x00050030,
        Resolution1280X76875HZ = 0x00050031,
        Resolution1280X80060HZ = 0x00050032,
        Resolution1280X80075HZ = 0x00050033,
        Resolution1280X96060HZ = 0x00050034,
        Resolution1280X96070HZ = 0x00050035,
        Resolution1280X96072HZ = 0x00050036,
        Resolution1280X96075HZ = 0x00050037,
        Resolution1280X96085HZ = 0x00050038,
        ResolutionSXGA60HZ = 0x00050039,
        ResolutionSXGA70HZ = 0x0005003A,
        ResolutionSXGA72HZ = 0x0005003B,
        ResolutionSXGA75HZ = 0x0005003C,
        ResolutionSXGA76HZ = 0x0005003D,
        ResolutionSXGA85HZ = 0x0005003E,
        ResolutionWXGA60HZ = 0x0005003F,
        Resolution1366X76860HZ = 0x00050040,
        Resolution1400X105060HZRB = 0x00050041,
        Resolution1400X105060HZ = 0x00050042,
        Resolution1400X105075HZ = 0x00050043,
        Resolution1440X90060HZ = 0x00050044,
        Resolution1440X90075HZ = 0x00050045,
        Resolution1600X90060HZRB = 0x00050046,
        ResolutionUXGA60HZ = 0x00050047,
        ResolutionUXGA65HZ = 0x00050048,
        ResolutionUXGA67HZ = 0x00050049,
        ResolutionUXGA70HZ = 0x0005004A,
        ResolutionUXGA75HZ = 0x0005004B,
        Resolution1680X105060HZRB = 0x0005004C,
        Resolution1680X105060HZ = 0x0005004D,
        Resolution1680X105075HZ = 0x0005004E,
        Resolution1920X108024HZ = 0x0005004F,
        Resolution1920X108025HZ = 0x00050050,
        Resolution1920X108030HZ = 0x00050051,
        Resolution1920X1080I50HZ = 0x00050052,
        Resolution1920X108050HZ = 0x00050053,
        Resolution1920X108060HZRB = 0x00050054,
        Resolution1920X108060HZCVT = 0x00050055,
        Resolution1920X1080I60HZ = 0x00050056,
        Resolution1920X108060HZ = 0x00050057,
        Resolution1920X120060HZRB = 0x00050058,
        Resolution1920X120060HZ = 0x00050059,
        Resolution2048X115260HZRB = 0x0005005A,
        Resolution2560X108024HZ = 0x0005005B,
        Resolution2560X108025HZ = 0x0005005C,
        Resolution2560X108030HZ = 0x0005005D,
        Resolution2560X108050HZ = 0x0005005E,
        Resolution2560X108060HZ = 0x0005005F,
        Resolution2560X1080100HZ = 0x00050060,
        Resolution2560X1080120HZ = 0x00050061,
        Resolution2560X160060HZRB = 0x00050062,
        Resolution3840X108060HZ = 0x00050063,
        Resolution3840X1080120HZ = 0x00050064,
        Resolution3840X160030HZ = 0x00050065,
        Resolution3840X160060HZ = 0x00050066,
        ResolutionPCEND = 0x00050066,
        /// <summary>
        /// ResolutionPC is one past ResolutionPCEND. An inclusive Start–END test leaves it out,
        /// while masking still gives the PC base 0x00050000.
        /// </summary>
        ResolutionPC = 0x00050067,
        /// <summary>
        /// High frame rate timings span 0x00060000 to 0x00060007, and Start and END alias the first
        /// and last codes.
        /// </summary>
        ResolutionHFRStart = 0x00060000,
        Resolution1280X720P120HZ = 0x00060000,
        Resolution1920X1080P100HZ = 0x00060001,
        Resolution1920X1080P120HZ = 0x00060002,
        Resolution2560X1440P120HZ = 0x00060003,
        Resolution3840X2160P100HZ = 0x00060004,
        Resolution3840X2160P120HZ = 0x00060005,
        Resolution4096X2160P100HZ = 0x00060006,
        Resolution4096X2160P120HZ = 0x00060007,
        ResolutionHFREND = 0x00060007,
        /* VRR Start */
        ResolutionVRRStart = 0x00070000,
        /// <summary>
        /// VRR codes are written as offsets from ResolutionVRRStart, so changing the base moves the
        /// whole family. ResolutionVRREND is +8, which is 0x00070008.
        /// </summary>
        Resolution1280X720PVRR = ResolutionVRRStart,
        Resolution1920X1080PVRR = ResolutionVRRStart + 1,
        Resolution2560X1080PVRR = ResolutionVRRStart + 2,
        Resolution2560X1440PVRR = ResolutionVRRStart + 3,
        Resolution3840X1080PVRR = ResolutionVRRStart + 4,
        Resolution3840X1600PVRR = ResolutionVRRStart + 5,
        Resolution3840X2160PVRR = ResolutionVRRStart + 6,
        Resolution4096X2160PVRR = ResolutionVRRStart + 7,
        Resolution7680X4320PVRR = ResolutionVRRStart + 8,
        ResolutionVRREND = Resolution7680X4320PVRR,
        /* VRR End */
        Resolution960X1080I = 0x00080000,
        /// <summary>
        /// The 960x1080 family at 0x00080000 has two codes and no Start or END names.
        /// </summary>
        Resolution960X1080I50HZ = 0x00080001,
        /// <summary>
        /// 8K timings fill 0x00090000 to 0x00090004, and Start and END alias the first and last
        /// codes.
        /// </summary>
        Resolution8KStart = 0x00090000,
        Resolution7680X4320P24HZ = 0x00090000,
        Resolution7680X4320P25HZ = 0x00090001,
        Resolution7680X4320P30HZ = 0x00090002,
        Resolution7680X4320P50HZ = 0x00090003,
        Resolution7680X4320P60HZ = 0x00090004,
        Resolution8KEND = 0x00090004,

        /* PC + VRR Start */
        ResolutionPCVRRSTART = 0x000A0000,
        /// <summary>
        /// PC VRR timings take 0x000A0000 and 0x000A0001, which are also ResolutionPCVRRSTART and
        /// ResolutionPCVRREND.
        /// </summary>
        Resolution3440X1440PVRR = 0x000A0000,
        Resolution5120X1440PVRR = 0x000A0001,
        ResolutionPCVRREND = 0x000A0001,
        /* PC + VRR End */
        ResolutionMask = 0x00FF0000,
        /// <summary>
        /// 0x00FFFFFF is the largest value whose top byte is zero, and every timing family lies
        /// below it.
        /// </summary>
        ResolutionMax = 0x00FFFFFF,
        // Named by the ViewPlugin Home tiles (139): no resolution yet, and audio-only signals.
        None = Min,
        /// <summary>
        /// Audio codes use bit 24, above ResolutionMax. Masking them gives 0 (0x01000001 &amp;
        /// 0x00FF0000 = 0), the same as group 0, so telling them apart needs the full value.
        /// </summary>
        Audio = 0x01000000,
        UnsupportedAudio = 0x01000001,
    }
}
