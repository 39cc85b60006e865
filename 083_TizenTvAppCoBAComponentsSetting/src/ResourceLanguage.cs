/*
 * Maps each language enum value to a display string. Text logs the requested value, then switches
 * on it. It returns ResourceSettingHelper.Text for a fixed resource ID, a fixed literal for two
 * members, or the undefined-language text from the default branch. The enum holds two sets of
 * names. The sequential members run from Korean = 0 to Cnr = 98, with Slovakian pinned at 86, and
 * the switch handles them. The LANGUAGE_ aliases either reuse a member's value or take a fixed
 * number from 99 to 134. Only aliases that reuse a member's value reach a named case; every
 * numeric alias falls through to default.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @brief ResourceLanguage(리소스 언어)
     */
    public sealed class ResourceLanguage
    {

        /**
         * @brief ID Type(ID 유형)
         */
        public enum TextType
        {
            /**
             * @brief 한국어
             */
            Korean,

            /**
             * @brief 독일어
             */
            German,

            /**
             * @brief 영어
             */
            English,

            /**
             * @brief 스페인어
             */
            Spanish,

            /**
             * @brief 프랑스어
             */
            French,

            /**
             * @brief 일본어
             */
            Japanese,

            /**
             * @brief 번체 중국어
             */
            TChinese,

            /**
             * @brief 중국어
             */
            Chinese,

            /**
             * @brief 간체 중국어
             */
            SChinese,

            /**
             * @brief 미정의
             */
            Undefined,

            /**
             * @brief 이태리어
             */
            Italian,

            /**
             * @brief 러시아어
             */
            Russian,

            /**
             * @brief 네덜란드어
             */
            Dutch,

            /**
             * @brief 포르투갈어
             */
            Portuguese,

            /**
             * @brief 스웨덴어
             */
            Swedish,

            /**
             * @brief 불가리아어
             */
            Bulgarian,

            /**
             * @brief 크로아티아어
             */
            Croatian,

            /**
             * @brief 체코어
             */
            Czech,

            /**
             * @brief 그리스어
             */
            Greek,

            /**
             * @brief 헝가리어
             */
            Hungarian,

            /**
             * @brief 폴란드어
             */
            Polish,

            /**
             * @brief 루마니아어
             */
            Romanian,

            /**
             * @brief 터키어
             */
            Turkish,

            /**
             * @brief 덴마크어
             */
            Danish,

            /**
             * @brief 핀란드어
             */
            Finnish,

            /**
             * @brief 노르웨이어
             */
            Norwegian,

            /**
             * @brief 세르보크로아티아어
             */
            Serbian,

            /**
             * @brief 웨일스어
             */
            Welsh,

            /**
             * @brief Gaelic: 스코틀랜드식 게일어
             */
            Gaelic,

            /**
             * @brief 아이리시어
             */
            Irish,

            /**
             * @brief 슬로바키아어
             */
            Slovakia,

            /**
             * @brief 마오리어
             */
            Maori,

            /**
             * @brief 맨다린어(中國, 대만, 싱가포르 등 중국어圈 국가)
             */
            Mandarin,

            /**
             * @brief 광동어
             */
            Cantonese,

            /**
             * @brief 힌디어
             */
            Hindi,

            /**
             * @brief Qaa(unknown language): 언어를 알수 없을때.
             */
            Qaa,

            /**
             * @brief Qab(bilingual): 언어가 두개 있음(복수).
             */
            Qab,

            /**
             * @brief Qac(multilingual): 언어가 세개 있음(복수).
             */
            Qac,

            /**
             * @brief 오디오 디스크립션(음성 해설) 프리믹싱: Premix of primary and mixed AD audio
             */
            Ad,

            /**
             * @brief 카탈루냐어(ISO 639-3 : CA,CAT)
             */
            Catalan,

            /**
             * @brief 발렌시아어
             */
            Valenciano,

            /**
             * @brief 갈리시아어
             */
            Galician,

            /**
             * @brief 바스크어
             */
            Basque,

            /**
             * @brief 타밀어
             */
            Tamil,

            /**
             * @brief 오디오 트랙 자동(선호언어 설정) 선택
             */
            Auto,

            /**
             * @brief 에스토니아어
             */
            Estonian,

            /**
             * @brief 아랍어
             */
            Arabic,

            /**
             * @brief 태국어
             */
            Thai,

            /**
             * @brief 히브리어
             */
            Hebrew,

            /**
             * @brief 인도네시아어
             */
            Indonesian,

            /**
             * @brief 베트남어
             */
            Vietnamese,

            /**
             * @brief 아프리칸스어
             */
            Afrikaans,

            /**
             * @brief 줄루어
             */
            Zulu,

            /**
             * @brief 코사족의 말
             */
            Xhosa,

            /**
             * @brief 요루바어
             */
            Yoruba,

            /**
             * @brief 이그보어
             */
            Igbo,

            /**
             * @brief 하우사어
             */
            Hausa,

            /**
             * @brief 스와힐리어
             */
            Swahili,

            /**
             * @brief 암하릭어
             */
            Amharic,

            /**
             * @brief 리투아니아어
             */
            Lithuanian,

            /**
             * @brief 라트비아어
             */
            Latvian,

            /**
             * @brief 말레이시아어
             */
            Malay,

            /**
             * @brief Ndebele
             */
            Ndebele,

            /**
             * @brief 북부 소소토어
             */
            SohoNorthern,

            /**
             * @brief 남부 소소토어
             */
            SohoSouthern,

            /**
             * @brief Swati
             */
            Swati,

            /**
             * @brief Tsonga
             */
            Tsonga,

            /**
             * @brief Tswana
             */
            Tswana,

            /**
             * @brief Venda
             */
            Venda,

            /**
             * @brief Multiple
             */
            Multiple,

            /**
             * @brief 우크라이나
             */
            Ukraine,

            /**
             * @brief 페르시아 또는 이란
             */
            Persian,

            /**
             * @brief 가나의 아크라, 테마 지역에서 주로 사용된 가나 언어
             */
            Gaa,

            /**
             * @brief 가나의 수도에서 주로 사용되는 언어
             */
            Nzema,

            /**
             * @brief 서아프리카에서 사용하는 언어
             */
            Dagbani,

            /**
             * @brief Bengali
             */
            Bengali,

            /**
             * @brief 텔루구어(남동부 인도에 주로 사용되는 인도 사람들에 의해 사용되는)
             */
            Telugu,

            /**
             * @brief Marathi(인도 서부에 사는 사회 집단에 의해 말하는 인도 - 아프리카 언어)
             */
            Marathi,

            /**
             * @brief 인도 서부 해안에서 사용되는 인도 - 유럽 언어
             */
            Konkani,

            /**
             * @brief 구자라트어(Gujarati)
             */
            Gujarati,

            /**
             * @brief 인도 남서부(Southwestern India)에서 사용되는 카나라 언어
             */
            Kannada,

            /**
             * @brief 말라얄(주로 인도 남서부 해안의 케랄라 주에서 말해지는 드라비다어족)
             */
            Malaylam,

            /**
             * @brief 벵골만 북중부 해안 인도의 오리사주 공식 언어
             */
            Oriya,

            /**
             * @brief 편자브어(주로 파키스탄 편자브 지방과 인도 동부 편자브 지방에 사는 편자브 인의 언어)
             */
            Punjabi,

            /**
             * @brief 아삼어(주로 아삼에서 말해지며, 인도 동북부 지역에서 수백만명이 말하는 인도 인어의 언어)
             */
            Assmese,

            /**
             * @brief 슬로베니아어
             */
            Slovenian,

            /**
             * @brief 슬로바키아어
             */
            Slovakian = 86,

            /**
             * @brief 아칸족 언어들
             */
            Akan,

            /**
             * @brief 가나 사람들이 사용하는 아칸-트웨이어
             */
            Twi,

            /**
             * @brief 에웨족이 사용하는 에웨어
             */
            Ewe,

            /**
             * @brief 카셈(Kasem)
             */
            Kasem,

            /**
             * @brief 888
             */
            Valsalin888,

            /**
             * @brief Gos
             */
            Gos,

            /**
             * @brief 알바니아
             */
            Albanian,

            /**
             * @brief 마케도니아 공화국
             */
            Macedonian,

            /**
             * @brief 보스니아
             */
            Bosnian,

            /**
             * @brief 카자흐스탄
             */
            Kazakhstan,

            /**
             * @brief 사모아어 (ISO 639-3 : SM, SMO)
             */
            Smo,

            /**
             * @brief 몬테네그로어 (ISO 639-3 : CNR)
             */
            Cnr,
            // Names the Setting package (006) uses.
            LANGUAGE_KOREAN = Korean,
            /// <summary>
            /// LANGUAGE_DEUTSCH is 99, not German (1). Text(LANGUAGE_DEUTSCH) therefore matches no
            /// case and returns the default SID_UNDEFINED_MALEID text rather than
            /// SID_LANGUAGE_GERMAN. Numeric aliases like this keep their number when members are
            /// added or moved, while member-based aliases such as LANGUAGE_KOREAN follow their
            /// member.
            /// </summary>
            LANGUAGE_DEUTSCH = 99,
            /// <summary>
            /// An alias set to a member shares that member's value. C# rejects two case labels with
            /// the same constant value, so the switch can list only one name per value and uses the
            /// original member name.
            /// </summary>
            LANGUAGE_ENGLISH = English,
            /// <summary>
            /// 100 is not Spanish (3), so this alias resolves through the default branch.
            /// </summary>
            LANGUAGE_ESPANOL = 100,
            LANGUAGE_FRANCAIS = 101,
            LANGUAGE_JAPANESE = Japanese,
            LANGUAGE_TRADITIONAL_CHINESE = 102,
            LANGUAGE_CHINESE = Chinese,
            LANGUAGE_SIMPLIFIED_CHINESE = 103,
            /// <summary>
            /// LANGUAGE_UNKNOWN is 104, not Undefined (9). Both still end with the
            /// SID_UNDEFINED_MALEID text: 9 through its own case, and 104 through default with an
            /// extra "Wrong type" log.
            /// </summary>
            LANGUAGE_UNKNOWN = 104,
            LANGUAGE_ITALIANO = 105,
            LANGUAGE_RUSSIAN = Russian,
            LANGUAGE_NEDERLANDS = 106,
            LANGUAGE_PORTUGUESE = Portuguese,
            LANGUAGE_SVENSKA = 107,
            LANGUAGE_BULGARIAN = Bulgarian,
            LANGUAGE_CROATIAN = Croatian,
            LANGUAGE_CESTINA = 108,
            LANGUAGE_ELLINIKA = 109,
            LANGUAGE_MAGYAR = 110,
            LANGUAGE_POLISH = Polish,
            LANGUAGE_ROMANIAN = Romanian,
            LANGUAGE_TURKISH = Turkish,
            LANGUAGE_DANE = 111,
            LANGUAGE_SUOMI = 112,
            LANGUAGE_NORSK = 113,
            LANGUAGE_CYRILLIC = 114,
            LANGUAGE_WELSH = Welsh,
            LANGUAGE_GAELIC = Gaelic,
            LANGUAGE_IRISH = Irish,
            /// <summary>
            /// 115 matches neither Slovakia (30) nor Slovakian (86), so Text returns the undefined
            /// text for it.
            /// </summary>
            LANGUAGE_SLOVAK = 115,
            LANGUAGE_MAORI = Maori,
            LANGUAGE_MANDARIN = Mandarin,
            LANGUAGE_CANTONESE = Cantonese,
            LANGUAGE_HINDI = Hindi,
            LANGUAGE_QAA = Qaa,
            LANGUAGE_QAB = Qab,
            LANGUAGE_QAC = Qac,
            LANGUAGE_AUDIO_DESCRIPTION = 116,
            LANGUAGE_CATALA = 117,
            LANGUAGE_VALENCIANO = Valenciano,
            LANGUAGE_GALICIAN = Galician,
            LANGUAGE_EUSKARA = 118,
            LANGUAGE_TAMIL = Tamil,
            /// <summary>
            /// Numeric like the other unmatched aliases, so Text gives it the default text.
            /// </summary>
            LANGUAGE_YYY = 119,
            LANGUAGE_ESTONIAN = Estonian,
            LANGUAGE_ARABIC = Arabic,
            LANGUAGE_THAI = Thai,
            LANGUAGE_HEBREW = Hebrew,
            LANGUAGE_BAHASA_INDONESIA4 = 120,
            LANGUAGE_VIET = 121,
            LANGUAGE_AFRIKAANS = Afrikaans,
            LANGUAGE_ZULU = Zulu,
            LANGUAGE_XHOSA = Xhosa,
            LANGUAGE_YORUBA = Yoruba,
            LANGUAGE_IGBO = Igbo,
            LANGUAGE_HAUSA = Hausa,
            LANGUAGE_SWAHILI = Swahili,
            LANGUAGE_AMHARIC = Amharic,
            LANGUAGE_LITHUANIAN = Lithuanian,
            LANGUAGE_LATVIAN = Latvian,
            LANGUAGE_NDEBELE = Ndebele,
            LANGUAGE_NORTHERN_SOTHO = 122,
            LANGUAGE_SOTHO = 123,
            LANGUAGE_SWATI = Swati,
            LANGUAGE_TSONGA = Tsonga,
            LANGUAGE_TSWANA = Tswana,
            LANGUAGE_VENDA = Venda,
            LANGUAGE_MULTIPLE = Multiple,
            LANGUAGE_UKRAINIAN = 124,
            LANGUAGE_PERSIAN = Persian,
            LANGUAGE_GA = 125,
            LANGUAGE_NZIMA = 126,
            LANGUAGE_DAGBANI = Dagbani,
            LANGUAGE_BENGALI = Bengali,
            LANGUAGE_TELUGU = Telugu,
            LANGUAGE_MARATHI = Marathi,
            LANGUAGE_KONKANI = Konkani,
            LANGUAGE_GUJARATI = Gujarati,
            LANGUAGE_KANNADA = Kannada,
            LANGUAGE_MALAYALAM = 127,
            LANGUAGE_ORIYA = Oriya,
            LANGUAGE_PUNJABI = Punjabi,
            LANGUAGE_ASSAMESE = 128,
            /// <summary>
            /// Shares 85 with Slovenian, so it reaches the COM_TV_SID_SLOVENIAN case.
            /// </summary>
            LANGUAGE_SLOVENIAN = Slovenian,
            LANGUAGE_AKAN = Akan,
            LANGUAGE_TWI = Twi,
            LANGUAGE_EWE = Ewe,
            LANGUAGE_KASEM = Kasem,
            LANGUAGE_BAHASA_MELAYU = 129,
            /// <summary>
            /// 130 differs from Valsalin888 (91). Text returns "888" only for 91 and returns the
            /// undefined text for 130.
            /// </summary>
            LANGUAGE_888 = 130,
            /// <summary>
            /// 131 differs from Gos (92), so only 92 yields the literal "GOS".
            /// </summary>
            LANGUAGE_GRONINGS = 131,
            LANGUAGE_ALBANIAN = Albanian,
            LANGUAGE_MACEDONIAN = Macedonian,
            LANGUAGE_BOSNIAN = Bosnian,
            LANGUAGE_KAZAKH = 132,
            LANGUAGE_SAMOAN = 133,
            /// <summary>
            /// 134 is the largest value. Cnr is 98, so a member appended after Cnr would take 99,
            /// the value of LANGUAGE_DEUTSCH, and that alias would then reach the new member's
            /// case.
            /// </summary>
            LANGUAGE_MONTENEGRIN = 134,
        }

        /**
         * @brief Get method(간략설명)
         * @return string
         * @param type(설정할 type)
         */
        public static string Text(TextType type)
        {
            // Logged on every call before the switch, so a value that hits default is logged
            // twice: once here and once as "Wrong type".
            FSLogger.DebugC("ETextType : %s1", FSLogger.GetEnumName(type));
            // Only sequential member names appear as labels. An alias name for the same value
            // would duplicate a label and fail to compile.
            switch (type)
            {
                // Korean is 0, the default value of the enum. An unset TextType field or
                // default(TextType) therefore yields the Korean text, as does LANGUAGE_KOREAN.
                case TextType.Korean:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_KOREAN");

                // Only value 1 lands here; LANGUAGE_DEUTSCH (99) does not.
                case TextType.German:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_GERMAN");

                case TextType.English:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_ENGLISH");

                // Only 3 lands here; LANGUAGE_ESPANOL (100) goes to default.
                case TextType.Spanish:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_SPANISH");

                // Only 4 lands here; LANGUAGE_FRANCAIS (101) goes to default.
                case TextType.French:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_FRENCH");

                case TextType.Japanese:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_JAPANESE");

                // TChinese is 6. LANGUAGE_TRADITIONAL_CHINESE (102) does not reach this case.
                case TextType.TChinese:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_T_CHINESE");

                case TextType.Chinese:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_CHINESE");

                // SChinese is 8. LANGUAGE_SIMPLIFIED_CHINESE (103) does not reach this case.
                case TextType.SChinese:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_S_CHINESE");

                // Uses the same ID as the default branch, so value 9 and any unmatched value
                // produce the same text; only the logging differs.
                case TextType.Undefined:
                    return ResourceSettingHelper.Text("SID_UNDEFINED_MALEID");

                // Only 10 lands here; LANGUAGE_ITALIANO (105) goes to default.
                case TextType.Italian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_ITALIAN");

                case TextType.Russian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_RUSSIAN");

                // Dutch is 12. LANGUAGE_NEDERLANDS (106) goes to default.
                case TextType.Dutch:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_DUTCH");

                case TextType.Portuguese:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_PORTUGUESE");

                // Swedish is 14. LANGUAGE_SVENSKA (107) goes to default.
                case TextType.Swedish:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_SWEDISH");

                case TextType.Bulgarian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_BULGARIAN");

                case TextType.Croatian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_CROATIAN");

                // Czech is 17. LANGUAGE_CESTINA (108) goes to default.
                case TextType.Czech:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_CZECH");

                // Greek is 18. LANGUAGE_ELLINIKA (109) goes to default.
                case TextType.Greek:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_GREEK");

                // Hungarian is 19. LANGUAGE_MAGYAR (110) goes to default.
                case TextType.Hungarian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_HUNGARIAN");

                case TextType.Polish:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_POLISH");

                case TextType.Romanian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_ROMANIAN");

                case TextType.Turkish:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_TURKISH");

                // Danish is 23. LANGUAGE_DANE (111) goes to default.
                case TextType.Danish:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_DANISH");

                // Finnish is 24. LANGUAGE_SUOMI (112) goes to default.
                case TextType.Finnish:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_FINNISH");

                // Norwegian is 25. LANGUAGE_NORSK (113) goes to default.
                case TextType.Norwegian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_NORWEGIAN");

                // Serbian is 26. LANGUAGE_CYRILLIC (114) does not reach this case.
                case TextType.Serbian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_SERBIAN");

                case TextType.Welsh:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_WELSH");

                case TextType.Gaelic:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_GAELIC");

                case TextType.Irish:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_IRISH");

                // Slovenian (85) is listed here, out of declaration order. The order of case
                // labels does not change which one matches.
                case TextType.Slovenian:
                    return ResourceSettingHelper.Text("COM_TV_SID_SLOVENIAN");

                // Slovakia (30) and Slovakian (86) are separate members with different resource
                // IDs. Inserting a member before Slovenian would push Slovenian to 86, duplicating
                // Slovakian's pinned value, and the switch would fail to compile.
                case TextType.Slovakia:
                    return ResourceSettingHelper.Text("COM_SID_LANGUAGE_SLOVAKIAN");

                case TextType.Maori:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_MAORI");

                case TextType.Mandarin:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_MANDARIN");

                case TextType.Cantonese:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_CANTONESE");

                case TextType.Hindi:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_HINDI");

                // Qaa, Qab and Qac (35 to 37) map to SID_VO_1ST, SID_VO_2ND and SID_VO_3TH, and
                // each is also reached by its LANGUAGE_QA alias.
                case TextType.Qaa:
                    return ResourceSettingHelper.Text("SID_VO_1ST");

                case TextType.Qab:
                    return ResourceSettingHelper.Text("SID_VO_2ND");

                case TextType.Qac:
                    return ResourceSettingHelper.Text("SID_VO_3TH");

                // Ad is 38. LANGUAGE_AUDIO_DESCRIPTION (116) goes to default, not here.
                case TextType.Ad:
                    return ResourceSettingHelper.Text("SID_AD_PREMIX");

                // Catalan is 39. LANGUAGE_CATALA (117) goes to default.
                case TextType.Catalan:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_CATALAN");

                case TextType.Valenciano:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_VALENCIANO");

                case TextType.Galician:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_GALICIAN");

                // Basque is 42. LANGUAGE_EUSKARA (118) goes to default.
                case TextType.Basque:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_BASQUE");

                case TextType.Tamil:
                    return ResourceSettingHelper.Text("TV_SID_TAMIL");

                // Auto (44) has no LANGUAGE_ alias, so only the member name reaches this case.
                case TextType.Auto:
                    return ResourceSettingHelper.Text("SID_PREFERRED");

                case TextType.Estonian:
                    return ResourceSettingHelper.Text("SID_ESTONIAN");

                case TextType.Arabic:
                    return ResourceSettingHelper.Text("SID_ARABIC");

                case TextType.Thai:
                    return ResourceSettingHelper.Text("SID_THAI");

                case TextType.Hebrew:
                    return ResourceSettingHelper.Text("SID_HEBREW");

                // Indonesian is 49. LANGUAGE_BAHASA_INDONESIA4 (120) goes to default.
                case TextType.Indonesian:
                    return ResourceSettingHelper.Text("SID_INDONESIAN");

                // Vietnamese is 50. LANGUAGE_VIET (121) goes to default.
                case TextType.Vietnamese:
                    return ResourceSettingHelper.Text("SID_VIETNAMESE");

                case TextType.Afrikaans:
                    return ResourceSettingHelper.Text("SID_AFRIKAANS");

                case TextType.Zulu:
                    return ResourceSettingHelper.Text("SID_ZULU");

                case TextType.Xhosa:
                    return ResourceSettingHelper.Text("SID_XHOSA");

                case TextType.Yoruba:
                    return ResourceSettingHelper.Text("SID_YORUBA");

                case TextType.Igbo:
                    return ResourceSettingHelper.Text("SID_IGBO");

                case TextType.Hausa:
                    return ResourceSettingHelper.Text("SID_HAUSA");

                case TextType.Swahili:
                    return ResourceSettingHelper.Text("SID_SWAHILI");

                case TextType.Amharic:
                    return ResourceSettingHelper.Text("SID_AMHARIC");

                case TextType.Lithuanian:
                    return ResourceSettingHelper.Text("SID_LITHUANIAN");

                case TextType.Latvian:
                    return ResourceSettingHelper.Text("SID_LATVIAN");

                // Malay is 61. LANGUAGE_BAHASA_MELAYU (129) goes to default.
                case TextType.Malay:
                    return ResourceSettingHelper.Text("COM_BDP_SID_LANGUAGE_MALAY");

                case TextType.Ndebele:
                    return ResourceSettingHelper.Text("TV_SID_NDEBELE");

                // SohoNorthern is 63. LANGUAGE_NORTHERN_SOTHO (122) goes to default.
                case TextType.SohoNorthern:
                    return ResourceSettingHelper.Text("TV_SID_SOTHO_NORTHERN");

                // SohoSouthern is 64. LANGUAGE_SOTHO (123) goes to default.
                case TextType.SohoSouthern:
                    return ResourceSettingHelper.Text("TV_SID_SOTHO_SOUTHERN");

                case TextType.Swati:
                    return ResourceSettingHelper.Text("TV_SID_SWATI");

                case TextType.Tsonga:
                    return ResourceSettingHelper.Text("TV_SID_TSONGA");

                case TextType.Tswana:
                    return ResourceSettingHelper.Text("TV_SID_TSWANA");

                case TextType.Venda:
                    return ResourceSettingHelper.Text("TV_SID_VENDA");

                case TextType.Multiple:
                    return ResourceSettingHelper.Text("TV_SID_MULTIPLE_LANGUAGE");

                // Ukraine is 70. LANGUAGE_UKRAINIAN (124) goes to default.
                case TextType.Ukraine:
                    return ResourceSettingHelper.Text("SID_COUNTRY_UKRAINE");

                case TextType.Persian:
                    return ResourceSettingHelper.Text("COM_BDP_SID_LANGUAGE_PERSIAN");

                // Gaa is 72. LANGUAGE_GA (125) goes to default.
                case TextType.Gaa:
                    return ResourceSettingHelper.Text("TV_SID_LANGUAGE_GAA");

                // Nzema is 73. LANGUAGE_NZIMA (126) goes to default.
                case TextType.Nzema:
                    return ResourceSettingHelper.Text("TV_SID_LANGUAGE_NZEMA");

                case TextType.Dagbani:
                    return ResourceSettingHelper.Text("TV_SID_LANGUAGE_DAGBANI");

                case TextType.Bengali:
                    return ResourceSettingHelper.Text("TV_SID_LAN_BENGALI");

                case TextType.Telugu:
                    return ResourceSettingHelper.Text("TV_SID_LAN_TELUGU");

                case TextType.Marathi:
                    return ResourceSettingHelper.Text("TV_SID_LAN_MARATHI");

                case TextType.Konkani:
                    return ResourceSettingHelper.Text("TV_SID_LAN_KONKANI");

                case TextType.Gujarati:
                    return ResourceSettingHelper.Text("TV_SID_LAN_GUJARATI");

                case TextType.Kannada:
                    return ResourceSettingHelper.Text("TV_SID_LAN_KANNADA");

                // Malaylam is 81. LANGUAGE_MALAYALAM (127) goes to default, even though its name
                // matches the resource ID.
                case TextType.Malaylam:
                    return ResourceSettingHelper.Text("TV_SID_LAN_MALAYALAM");

                case TextType.Oriya:
                    return ResourceSettingHelper.Text("TV_SID_LAN_ORIYA");

                case TextType.Punjabi:
                    return ResourceSettingHelper.Text("TV_SID_LAN_PUNJABI");

                // Assmese is 84. LANGUAGE_ASSAMESE (128) goes to default.
                case TextType.Assmese:
                    return ResourceSettingHelper.Text("TV_SID_LAN_ASSMESE");

                // Reached only by the explicit value 86. LANGUAGE_SLOVAK (115) and Slovakia (30)
                // do not land here.
                case TextType.Slovakian:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_SLOVAKIAN");

                case TextType.Akan:
                    return ResourceSettingHelper.Text("TV_SID_LANGUAGE_AKAN");

                case TextType.Twi:
                    return ResourceSettingHelper.Text("TV_SID_LANGUAGE_TWI");

                case TextType.Ewe:
                    return ResourceSettingHelper.Text("TV_SID_LANGUAGE_EWE");

                case TextType.Kasem:
                    return ResourceSettingHelper.Text("TV_SID_LANGUAGE_KASEM");

                // Valsalin888 and Gos return fixed literals instead of resource IDs. These two
                // names are never translated, whatever the menu language.
                case TextType.Valsalin888:
                    // Only 91 returns this literal; LANGUAGE_888 (130) falls to default.
                    return "888";

                case TextType.Gos:
                    // Only 92 returns this literal; LANGUAGE_GRONINGS (131) falls to default.
                    return "GOS";

                case TextType.Albanian:
                    return ResourceSettingHelper.Text("COM_TV_SID_ALBANIAN");

                case TextType.Macedonian:
                    return ResourceSettingHelper.Text("COM_TV_SID_MACEDONIAN");

                case TextType.Bosnian:
                    return ResourceSettingHelper.Text("TV_SID_HOTEL_LANGUAGE_BOSNIAN");

                // Kazakhstan is 96. LANGUAGE_KAZAKH (132) goes to default.
                case TextType.Kazakhstan:
                    return ResourceSettingHelper.Text("TV_SID_HOTEL_LANGUAGE_KAZAKH");

                // Smo is 97. LANGUAGE_SAMOAN (133) goes to default.
                case TextType.Smo:
                    return ResourceSettingHelper.Text("SID_LANGUAGE_SAMOAN");

                // Cnr is 98. LANGUAGE_MONTENEGRIN (134) goes to default.
                case TextType.Cnr:
                    return ResourceSettingHelper.Text("TV_SID_CBNOV_LANGUAGE_MONTENEGRIN");

                // Reached by every numeric alias from 99 to 134 and by any cast integer outside
                // the declared values. Unlike the preview builders, which return "", it returns
                // the undefined-language text.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
                    return ResourceSettingHelper.Text("SID_UNDEFINED_MALEID");
            }
        }

        /**
         * @brief Constructor
         */
        public ResourceLanguage()
        {
        }
    }
}
