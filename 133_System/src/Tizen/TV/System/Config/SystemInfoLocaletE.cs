namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Localset info.
    /// </summary>
    public enum SystemInfoLocaletE : int
    {
        /// <summary>
        /// The underlying type is int rather than uint so that Unknown can be -1.
        /// </summary>
        SystemInfoLocalsetUnknown = -1,   /** <  unknown */
        SystemInfoLocalsetAtscNone = 0,   /** <  ATSC None */
        SystemInfoLocalsetUs = 1,   /** <   US */
        SystemInfoLocalsetKor = 2,   /** <   KR */
        SystemInfoLocalsetSdMexico = 3,   /** <   Mexico */
        SystemInfoLocalsetSdCanada = 4,   /** <   Canada */
        SystemInfoLocalsetCarribe = 5,   /** <   Carribe */
        /// <summary>
        /// The None entries (AtscNone 0, DvbNone 6, DvbIsdbNone 26, IsdbNone 73, JpNone 90) mark
        /// the start of groups; they are not regions.
        /// </summary>
        SystemInfoLocalsetDvbNone = 6,     /** <   DVB None */
        SystemInfoLocalsetEu = 7,   /** <   Euuropen Continent */
        SystemInfoLocalsetEuItaly = 8,   /** <   France regardless DVB-T </start> */
        SystemInfoLocalsetEuGermany = 9,   /** <   Germany regardless DVB-T </start> */
        SystemInfoLocalsetEuFrance = 10,  /** <   France regardless DVB-T </start> */
        SystemInfoLocalsetEuBenelux = 11,  /** <   Netherlands, Belgium, Luxemburg regardless DVB-T </start> */
        SystemInfoLocalsetEuSpain = 12,  /** <   Spain regardless DVB-T </start> */
        SystemInfoLocalsetEuUk = 13,  /** <   UK regardless DVB-T </start> */
        SystemInfoLocalsetCisCaMs = 14,  /** <   Czach, Slovakia regardless DVB-T </start> */
        SystemInfoLocalsetNordic = 15,  /** <   Sweden, Finland, Norway, Denmark regardless DVB-T </start> */
        SystemInfoLocalsetCisRusia = 16,  /** <   Russia regardless DVB-T </start> */
        SystemInfoLocalsetCisUkraina = 17,  /** <   Ukraina regardless DVB-T </start> */
        SystemInfoLocalsetEuTurkey = 18,  /** <   Turkey regardless DVB-T </start> */
        SystemInfoLocalsetEuAfrica = 19,  /** <   Africa regardless DVB-T </start> */
        SystemInfoLocalsetEuAlgeria = 20,  /** <   Algeria regardless DVB-T </start> */
        SystemInfoLocalsetEuSAfrica = 21,  /** <   South Africa regardless DVB-T </start> */
        SystemInfoLocalsetEuPoland = 22,  /** <   Poland regardless DVB-T </start> */
        SystemInfoLocalsetCisCaUz = 23,  /** <   UZBEKISTAN regardless DVB-T </start> */
        SystemInfoLocalsetChiDtv = 24,  /** <   CHINA DVB </start> */
        SystemInfoLocalsetHkgDtv = 25,  /** <   HongKong DVB </start> */
        SystemInfoLocalsetDvbIsdbNone = 26,  /** <   ISDB None */
        SystemInfoLocalsetAdAu = 27,  /** <   AUSTRALIA DVB-T </start> */
        SystemInfoLocalsetAdNz = 28,  /** <   New Zealand DVB-T </start> */
        SystemInfoLocalsetAdSingapol = 29,  /** <   SINGAPUR DVB-T </start> */
        SystemInfoLocalsetAdAu2 = 30,  /** <   AUSTRALIAN DVB-T </start> */
        SystemInfoLocalsetAdNz2 = 31,  /** <   NEWZEALAND DVB-T </start> */
        SystemInfoLocalsetAdSingapol2 = 32,  /** <   SINGAPUR DVB-T2 </start> */
        SystemInfoLocalsetEaVietnam = 33,  /** <   VIETNAM DVB-T2 </start> */
        SystemInfoLocalsetEaThailland = 34,  /** <   THAILAND DVB-T2 </start> */
        SystemInfoLocalsetEaIndonesia = 35,  /** <   INDONESIA DVB-T2 </start> */
        SystemInfoLocalsetEaChina = 36,  /** <   CHINA DVB-T2 </start> */
        SystemInfoLocalsetEaIndia = 37,  /** <   INDIA DVB-T2 </start> */
        SystemInfoLocalsetEaSrilanka = 38,  /** <   SriLanka DVB-T2 </start> */
        SystemInfoLocalsetEaNepal = 39,  /** <   NEPAL DVB-T2 </start> */
        SystemInfoLocalsetEaBangladesh = 40,  /** <   BANGLADESH DVB-T2 </start> */
        SystemInfoLocalsetEaIran = 41,  /** <   IRAN DVB-T2 </start> */
        SystemInfoLocalsetEaIsrael = 42,  /** <   ISRAEL DVB-T2 </start> */
        SystemInfoLocalsetEaEgypt = 43,  /** <   EGYPT DVB-T2 </start> */
        SystemInfoLocalsetEaLibya = 44,  /** <   LIBYA DVB-T2 </start> */
        SystemInfoLocalsetEaCis = 45,  /** <   CIS DVB-T2 </start> */
        SystemInfoLocalsetEaMiddleAsia = 46,  /** <   MiddleAsia DVB-T2 UZB </start> */
        SystemInfoLocalsetEaSaudi = 47,  /** <   Saudi DVB-T2 </start> */
        SystemInfoLocalsetEaPakistan = 48,  /** <   PAKISTAN DVB-T2 </start> */
        SystemInfoLocalsetEaEastAsia = 49,  /** <   HONGKONG DVB-T2  */
        SystemInfoLocalsetEaAfrica = 50,  /** <   AFRICA DVB-T2  */
        SystemInfoLocalsetEaSAfrica = 51,  /** <   SOUTH AFRICA DVB-T2 </start> */
        SystemInfoLocalsetEaMalaysia = 52,  /** <   MALAYSIA DVB-T2 </start> */
        SystemInfoLocalsetEaPhi = 53,  /** <   PHILLIPPINE DVB-T2 </start> */
        SystemInfoLocalsetEaUae = 54,  /** <   UAE_ARAB_EMIRATES DVB-T2 */
        SystemInfoLocalsetEdIran = 55,  /** <   IRAN DVB-T2 HEVC */
        SystemInfoLocalsetEdVietnam = 56,  /** <   VIETNAM DVB-T2 HEVC */
        SystemInfoLocalsetEdIna = 57,  /** <   MIDDLE_EAST_INDONESIA DVB-T2 HEVC */
        SystemInfoLocalsetEdIsrael = 58,  /** <   ISRAEL DVB-T2 HEVC */
        SystemInfoLocalsetEdIndia = 59,  /** <   INDIA DVB-T2 HEVC */
        SystemInfoLocalsetEdThai = 60,  /** <   THAILAND DVB-T2 HEVC */
        SystemInfoLocalsetEdPhi = 61,  /** <   PHILLIPPINE DVB-T2 HEVC */
        SystemInfoLocalsetEdEgypt = 62,  /** <   EGYPT DVB-T2 HEVC */
        SystemInfoLocalsetEdLibya = 63,  /** <   LIBYA DVB-T2 HEVC */
        SystemInfoLocalsetEdMAsia = 64,  /** <   MIDDLE_EAST_ASIA DVB-T2 HEVC */
        SystemInfoLocalsetEdSaudi = 65,  /** <   MIDEAST_SAUDI DVB-T2 HEVC */
        SystemInfoLocalsetEdPak = 66,  /** <   PAKISTAN DVB-T2 HEVC */
        SystemInfoLocalsetEdAfr = 67,  /** <   AFRICA DVB-T2 HEVC */
        SystemInfoLocalsetEdMyan = 68,  /** <   MYANMAR DVB-T2 HEVC */
        SystemInfoLocalsetEdMal = 69,  /** <   MALAYSIA DVB-T2 HEVC */
        SystemInfoLocalsetEdUae = 70,  /** <   UAE DVB-T2 HEVC */
        SystemInfoLocalsetColombia = 71,  /** <   COLOMBIA DVB-T2 */
        SystemInfoLocalsetTaiwan = 72,  /** <   TAIWAN DVB-T2 */
        SystemInfoLocalsetIsdbNone = 73,  /** <   ISDB NONE */
        SystemInfoLocalsetBrazilDtv = 74,  /** <   BRAZIL DVB-T */
        SystemInfoLocalsetChileDtv = 75,  /** <   CHILE DVB-T2 */
        SystemInfoLocalsetPeruDtv = 76,  /** <   PERU DVB-T2 */
        SystemInfoLocalsetArgDtv = 77,  /** <   ARGENTINA DVB-T2 */
        SystemInfoLocalsetUruguayDtv = 78,  /** <   URUGUAY DVB-T2 */
        SystemInfoLocalsetParaguayDtv = 79, /** <   PARAGUAY DVB-T2 */
        SystemInfoLocalsetSaAtv = 80, /** <   SA_ANALOG */
        SystemInfoLocalsetSela = 81, /** <   SELA ISDBT */
        SystemInfoLocalsetJapan = 82, /** <   Japan */
        SystemInfoLocalsetAdAuNz = 83, /** <   Oceanaia DVB-T including AU, NZ */
        SystemInfoLocalsetAdAuNz2 = 84, /** <   Oceanaia DVB-T2 including AU, NZ */
        SystemInfoLocalsetEuRsAfrica = 85, /** <   Eu South Africa, RS DVB-T2 */
        /// <summary>
        /// Max is 86, but values from 87 to 96 are defined after it, so Max is not the highest
        /// value in this enum.
        /// </summary>
        SystemInfoLocalsetMax = 86,   /** <   MAX */
        SystemInfoLocalsetSaBolivia = 87,  /** <   BolivaiDTV */
        SystemInfoLocalsetEcuadorDtv = 88, /** <   EcuadorDTV */
        SystemInfoLocalsetPanama = 89,    /** <   Panama */
        SystemInfoLocalsetJpNone = 90,    /** <   JpNone */
        SystemInfoLocalsetEaPhi2 = 91,    /** <   PhilippineCableQAM */
        SystemInfoLocalsetEdMAsia2 = 92,    /** <   ME ASIA_TWO DVBT2, DVBC */
        SystemInfoLocalsetEdAlgeria = 93,    /** <   ALGERIA DVB-T2, DVB-C */
        SystemInfoLocalsetCubaDtv = 94, /** <   CubaDTV */
        SystemInfoLocalsetEuIsrael = 95, /** <   EU ISRAEL DVB-T/C */
        SystemInfoLocalsetEuTotal = 96, /** <   EU TOTAL DVB-T/C */
    }
}
