namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Language info.
    /// </summary>
    public enum SystemInfoLanguageE : uint
    {
        /// <summary>
        /// Min and Kor share the value 0, so 0 has two names and ToString may return either one.
        /// </summary>
        SystemInfoLanguageMin = 0, /**< minimum */
        SystemInfoLanguageKor = 0, /**< KOR */
        SystemInfoLanguageEngUs = 1, /**< EngUS */
        SystemInfoLanguageSpaUs = 2, /**< SpaUS */
        SystemInfoLanguageFraUs = 3, /**< FraUS */
        SystemInfoLanguagePorUs = 4, /**< PorUS */
        SystemInfoLanguageBul = 5, /**< BUL */
        SystemInfoLanguageCro = 6, /**< CRO */
        SystemInfoLanguageCze = 7, /**<  CZE */
        SystemInfoLanguageDan = 8, /**< DAN */
        SystemInfoLanguageDut = 9, /**< DUT */
        SystemInfoLanguageFin = 10, /**< FIN */
        SystemInfoLanguageFra = 11, /**< FRA */
        SystemInfoLanguageDeu = 12, /**<  DEU */
        SystemInfoLanguageGre = 13, /**< GRE */
        SystemInfoLanguageHun = 14, /**< HUN */
        SystemInfoLanguageIta = 15, /**< ITA */
        SystemInfoLanguageNor = 16, /**< NOR */
        SystemInfoLanguageEng = 17, /**< ENG */
        SystemInfoLanguagePol = 18, /**< POL */
        SystemInfoLanguagePor = 19, /**< POR */
        SystemInfoLanguageRom = 20, /**< ROM */
        SystemInfoLanguageRus = 21, /**< RUS */
        SystemInfoLanguageSer = 22, /**<  SER */
        SystemInfoLanguageSlk = 23, /**<  SLK */
        SystemInfoLanguageSpa = 24, /**< SPA */
        SystemInfoLanguageSwe = 25, /**< SWE */
        SystemInfoLanguageTur = 26, /**< TUR */
        SystemInfoLanguageChi = 27, /**< CHN */
        SystemInfoLanguageHkg = 28, /**< HKG */
        SystemInfoLanguageTpe = 29, /**< TPE */
        SystemInfoLanguageJpn = 30, /**< JPN */
        SystemInfoLanguageMao = 31, /**< MAO */
        /// <summary>
        /// Cmn and Yue sit beside Chi (27) and Hkg (28) so that the standard code and the broadcast
        /// code can be told apart for the same spoken language.
        /// </summary>
        SystemInfoLanguageCmn = 32, /**< Mandarin with a code other than ChiHt
             *  and ChiS. e.g. Mandarin in China is indicated by
             *  the standard CMN, whereas the corresponding
             *  DVB code is ChiS
             */
        SystemInfoLanguageYue = 33, /**< Cantonese with a code other than ChiHt
             *  and ChiS to differentiate Cantonese from other Chinese languages. e.g.
             *  Cantonese in Hong Kong is indicated by the standard YUE,
             *  whereas the corresponding DVB code is ChiHt
             */
        SystemInfoLanguageHin = 34, /**< HIN */
        SystemInfoLanguageEst = 35, /**< EST */
        SystemInfoLanguageLat = 36, /**< LAT */
        SystemInfoLanguageLtu = 37, /**< Lithuanian LTU */
        SystemInfoLanguageAra = 38, /**< ARA */
        SystemInfoLanguagePer = 39, /**< PER */
        /// <summary>
        /// Qaa, Ad and Other are not ordinary languages: Qaa is for private use, Ad marks an audio
        /// description track, and Other covers codes with no entry of their own.
        /// </summary>
        SystemInfoLanguageQaa = 40, /**< QAA Private use extensions */
        SystemInfoLanguageAd = 41, /**<  AD - Audio Descriptor */
        SystemInfoLanguageCat = 42, /**< CAT - Catalan  */
        SystemInfoLanguageVal = 43, /**< VAL - Valencian */
        SystemInfoLanguageTha = 44, /**< 'THA' */
        SystemInfoLanguageHeb = 45, /**< HEB */
        SystemInfoLanguageInd = 46, /**< 'IND' */
        SystemInfoLanguageVie = 47, /**< 'VIE' */
        SystemInfoLanguageUrd = 48, /**< 'URD' */
        SystemInfoLanguageAfr = 49, /**< 'AFR' */
        SystemInfoLanguageZul = 50, /**< 'ZUL' Zulu */
        SystemInfoLanguageXho = 51, /**< 'XHO' Xhosa */
        SystemInfoLanguageYor = 52, /**< 'YOR' Yoruba */
        SystemInfoLanguageIgb = 53, /**< 'IGB' Igbo */
        SystemInfoLanguageHau = 54, /**< 'HAU' Hausa */
        SystemInfoLanguageSwa = 55, /**< 'SWA' Swahili */
        SystemInfoLanguageAmh = 56, /**< 'AMH' Amharic */
        SystemInfoLanguageTam = 57, /**< 'TAM' Tamil */
        SystemInfoLanguageIra = 58, /**< 'IRA' Irish, Gaelic */
        SystemInfoLanguageFil = 59, /**< 'FIL' Phillipino */
        /// <summary>
        /// Lit here is a separate entry from Ltu (37) and Lat (36), even though the comments name
        /// Lithuanian for both 37 and 60; each number is its own value.
        /// </summary>
        SystemInfoLanguageLit = 60, /**< 'LIT' lithuanian */
        SystemInfoLanguageLav = 61, /**< 'LAV' latvian */
        SystemInfoLanguageSlv = 62, /**< 'SLV' Slovenian */
        SystemInfoLanguageAlb = 63, /**< 'ALB' Albanian  */
        SystemInfoLanguageUkr = 64, /**< 'UKR' Ukranian */
        SystemInfoLanguageKaz = 65, /**< 'KAZ' Kazakh */
        SystemInfoLanguageMkd = 66, /**< 'MKD' Macedonian */
        SystemInfoLanguageMay = 67, /**< 'MAY' Malay */
        SystemInfoLanguageWel = 68, /**< 'WEL' Welsh */
        SystemInfoLanguageGla = 69, /**< 'GLA' Gaelic */
        SystemInfoLanguageIri = 70, /**< 'IRI' Irish */
        SystemInfoLanguageAka = 71, /**< 'AKA' Akan */
        SystemInfoLanguageTwi = 72, /**< 'TWI' Twi */
        SystemInfoLanguageEwe = 73, /**< 'EWE' Ewe */
        SystemInfoLanguageGaa = 74, /**< 'GAA' Ga */
        SystemInfoLanguageNzi = 75, /**< 'NZI' Nzima */
        SystemInfoLanguageNbl = 76, /**< 'NBL' nblbele */
        SystemInfoLanguageNso = 77, /**< 'NSO' Northern Sotho */
        SystemInfoLanguageSot = 78, /**< 'SOT' Southern Sotho */
        SystemInfoLanguageSsw = 79, /**< 'SSW' Swazi */
        SystemInfoLanguageTso = 80, /**< 'TSO' Tsonga */
        SystemInfoLanguageTsn = 81, /**< 'TSN' Tswana*/
        SystemInfoLanguageVen = 82, /**< 'VEN' Venda*/
        SystemInfoLanguageOther = 83, /**< 'OTHER' Added for Nigeria, Egypt. Nigeria: Uses others codes (ibo:defined, yor:defined, hau:defined, too many users(70+), unable to constrain maintaining consistency)**** */
        SystemInfoLanguageUzb = 84, /**<Uzbek*/
        SystemInfoLanguageAze = 85, /**<Azerbaijani*/
        SystemInfoLanguageMon = 86, /**<Mongolian*/
        SystemInfoLanguageBos = 87, /**<Bosnian*/
        SystemInfoLanguageBen = 88, /**< Begali, Bengali, Bangali */
        SystemInfoLanguageTel = 89, /**< Telegu, Telugu  */
        SystemInfoLanguageMar = 90, /**< Marathi, Marathi Nepali Marathi */
        SystemInfoLanguageKok = 91, /**< Konkani*/
        SystemInfoLanguageGuj = 92, /**< Gujarati*/
        SystemInfoLanguageKan = 93, /**< Kannada*/
        SystemInfoLanguageMal = 94, /**< The Malayalam*/
        SystemInfoLanguageOri = 95, /**< Oriya*/
        SystemInfoLanguagePan = 96, /**< Panjabi*/
        SystemInfoLanguageAsm = 97, /**< Asamese*/
        SystemInfoLanguageMya = 98, /**< Burmese*/
        SystemInfoLanguageCam = 99, /**< Cambodian*/
        SystemInfoLanguageSor = 100, /**< Sorani, Sanandaji and some etc. called SoraniKurdish(ckb) */
        SystemInfoLanguageKur = 101, /**< Kurdish then SorKu[sor means 'zone', ku means Zazaki]*/
        SystemInfoLanguageMai = 102, /**< Maithili*/
        SystemInfoLanguageSan = 103, /**< Sanskrit*/
        SystemInfoLanguageKas = 104, /**< Kashmiri*/
        SystemInfoLanguageNep = 105, /**< Nepali*/
        SystemInfoLanguageSin = 106, /**< Sinhala, Sinhalese*/
        SystemInfoLanguageMan = 107, /**< Mongolian, Mongol*/
                                     // For 2012 Model
        SystemInfoLanguageSkr = 108, /**<Saraiki*/
        /// <summary>
        /// Values from 108 on follow the "For 2012 Model" marker above Skr.
        /// </summary>
        SystemInfoLanguageBhi = 109, /**<Bhili*/
        SystemInfoLanguageTul = 110, /**<Tulu*/
        SystemInfoLanguageGeo = 111, /**<Georgian, kat*/
        SystemInfoLanguageArm = 112, /**<Armenian, hye*/
        SystemInfoLanguageArb = 113, /**<Arabic, not usually used, but have other menus classified*/
        SystemInfoLanguageFsi = 114, /**<South African sign language, sfs*/
        SystemInfoLanguageTgl = 115, /**<Tagalog, tgl*/
        /// <summary>
        /// New languages must go below Max, and Max must be raised to match, because range checks
        /// use it as the bound.
        /// </summary>
        SystemInfoLanguageMax = 116, /**<maximum 4bit(0xF) if exceeded, you should make multiple language model.**/
    }
}
