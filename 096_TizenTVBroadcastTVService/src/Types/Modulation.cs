/*
 * Tuner modulation schemes. Unknown is -1, so QAM16 takes 0 and each later member counts up by
 * one.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Modulation
    /// </summary>
    public enum Modulation
    {
        Unknown = -1,
        QAM16,
        QAM64,
        QAM128,
        QAM256,
        VSB8,
        VSB16,
        NTSC,
        QPSK,
        PAL,
        DMBT,
        OFDM,
        ISDB_T,
        ISDB_S,
        GB_S,
        GB_M,
        QAM32,
        M8PSK,
        M16APSK,
        M32APSK,
        OFDMT2,
        ATSC3,
        AutoQAM,
        /// <summary>
        /// Max is a second name for OFDMT2 (19), not a new value; ATSC3 (20) and AutoQAM (21) lie
        /// above it.
        /// </summary>
        Max = OFDMT2,
    }
}
