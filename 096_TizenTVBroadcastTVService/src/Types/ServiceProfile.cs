/*
 * Service profiles by broadcast standard and operator, numbered implicitly from ATSC = 0 after
 * Unknown = -1.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Service Profile
    /// </summary>
    public enum ServiceProfile
    {
        Unknown = -1,
        /// <summary>
        /// ServiceMode puts DVB at 1 and ISDB at 2, while this enum has ISDB at 1 and DVB at 2.
        /// Casting an integer from one enum to the other therefore changes its meaning.
        /// </summary>
        ATSC = 0,
        ISDB,
        DVB,
        Freesat,
        CanalDigitalSat,
        Tivusat,
        CDTVVTelesat,
        Astra192e,
        DigitalPlus,
        DSmart,
        Digiturk,
        Fransat,
        FreeviewnzSat,
        NCPlus,
        NNK,
        Skylink,
        Airtel,
        HdAustria,
        OTAU,
        CIOP1,
        CIOP2,
        DVBNT,
        MAGYARORSZAG,
        STB,
        POLSAT,
        Tricolor,
        Telekarta,
        NTVPlus,
        SunDirect,
        DIGI,
        MTSSat,
        NagSamOp1,
        /// <summary>
        /// CIOP3 shares 31 with NagSamOp1, and NagSamOp2 continues at 32.
        /// </summary>
        CIOP3 = NagSamOp1,
        NagSamOp2,
        NagSamOp3,
        NagSamOp4,
        DishTV,
        KCCL,
        GTPL,
        IsdbPhi,
        Diveo,
        SimpliTV,
        ALMA_SAT,
        TKGS,
        BulgariaA1,
        JapanBS,
        JapanCS,
        FreeSatM7,
        UPCDirect,
        FocusSat,
        SlovakTelekom,
        /// <summary>
        /// DIGISK shares 49 with the member above, and the last member ends at 53.
        /// </summary>
        DIGISK = SlovakTelekom,
        DIGISlovakia,
        TMobileCZ,
        TellyCZ,
        Osterreichliste
    }
}
