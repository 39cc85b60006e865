namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Service Mode
    /// </summary>
    public enum ServiceMode
    {
        Unknown=-1,
        /// <summary>
        /// DVB is 1 and ISDB is 2 here, the reverse of ServiceProfile, so convert between the two
        /// enums by name, not by number.
        /// </summary>
        ATSC=0,
        DVB,
        ISDB,
        Freesat,
        CanalDigitalSat,
        TIVUSAT,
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
        Polsat,
        NTVPlus,
        Telekarta,
        Tricolor,
        Sundirect,
        DIGI,
        MTSSat,
        NagSamOp1,
        /// <summary>
        /// CIOP3 aliases NagSamOp1, so NagSamOp2 is that shared value plus one. Enum.ToString on
        /// the shared value may return either name.
        /// </summary>
        CIOP3 = NagSamOp1,
        NagSamOp2,
        NagSamOp3,
        NagSamOp4,
        DishTV,
        KCCL,
        GTPL,
        Diveo,
        SimpliTV,
        ALMA_SAT,
        TKGS,
        MyChannel,
        Bulgaria_A1,
        Japan_BS,
        Japan_CS,
        Freesat_M7,
        UPCDirect,
        Focussat,
        Slovak_Telekom,
        DIGI_Slovakia,
        T_Mobile_CZ,
        Telly_CZ,
        Osterreichliste,
        /// <summary>
        /// Max takes the value after Osterreichliste; it is one past the last mode, not a count
        /// that includes Unknown.
        /// </summary>
        Max,
        /// <summary>
        /// The satellite DVB mode the CoBA channel numbering (119) checks for; it stands after Max
        /// so that no value above changes.
        /// </summary>
        DVBS,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        AirTv = 100,
        Radio = 101,
        RADIO = Radio,
        Dvb_c = 102,
        All = 103,
        DATA = 104,
        ISDB_TEST = 105,
        // Names the Live TV component (008) uses: the digital (ATSC) services its Korean antenna count asks for, and
        // the mode that formats any channel number.
        DIGITAL = ATSC, MAX = Max,
    }
}
