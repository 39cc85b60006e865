/*
 * Supplies localized labels for audio codec types and builds the audio-language quick-setting
 * preview as JSON. Text maps a TextType either to a string looked up through
 * ResourceSettingHelper.Text or to a fixed literal, and logs and returns an empty string for any
 * value it has no case for. Data takes an InputData record describing the current track, joins its
 * language, descriptor and format name into the subtitle, picks an icon from the track index, and
 * serializes the ResourcePreview with Json.NET.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public sealed class ResourceAudioLang
	{
        /// <summary>
        /// Input for Data: the three strings form the subtitle and languageIndex selects the icon.
        /// Data reads its members without a null check, so a null instance makes Data throw.
        /// </summary>
        public sealed class InputData
        {
            /*
             * Primary - Persian (MPEG-2 MPA)
             * English (Dolby Digital 5.1)
             * Secondary Language 1 - English (Dolby Digital 5.1)
             */
            public string languageName { get; set; }
            public string descriptor { get; set; }
            public string formatName { get; set; }
            /// <summary>
            /// 0 selects the primary icon, 1 and 2 the first and second secondary icons.
            /// </summary>
            public int languageIndex { get; set; }
        }
        /// <summary>
        /// Members from AudioOption to Unknown are numbered 0 to 29 in order. The explicitly
        /// numbered members 30 to 48 are distinct values with no case in Text, so Text returns an
        /// empty string for them. Aliases such as DTS_HD, MPEG_H and UNKNOWN share their targets'
        /// values and get the same text.
        /// </summary>
        public enum TextType {
			AudioOption,AC3,MPEG2,AAC,HE_AAC,EnhancedAC3
                ,AC3_5_1,EnhancedAC3_5_1,MPEG4_AAC,DTS,HE_AAC5_1,DRA
                ,DTSHD_LBR, DTSHD,HE_AAC_V2,HE_AAC_V2_5_1
                ,DRA_1_0,DRA_2_0,DRA_2_1,DRA_3_0,DRA_3_1
                ,DRA_4_0,DRA_4_1,DRA_5_0,DRA_5_1,
                MPEGH, TRUEHD,HE_ACC_INDICATOR_ACC, AC4,
                Unknown,
                // Names the Setting package (006) uses.
                MPEG = 30,
                E_AC3 = 31,
                DTS_HD = DTSHD,
                DTS_EXPRESS = 32,
                MPEG_H = MPEGH,
                MP3 = 33,
                WMA = 34,
                WMA_PRO = 35,
                WMA_LOSSLESS = 36,
                OGG_VORBIS = 37,
                FLAC = 38,
                ALAC = 39,
                AMR_NB = 40,
                AMR_WB = 41,
                G711 = 42,
                G723 = 43,
                G726 = 44,
                G729 = 45,
                ADPCM = 46,
                OPUS = 47,
                PCM = 48,
                UNKNOWN = Unknown,
		};
		public enum UIType {
			Normal
		};

		/// <summary>
		/// Codecs with a string id go through ResourceSettingHelper.Text, while MPEG4 AAC, DTS,
		/// DRA, DTSHD LBR, DTSHD, MPEGH and TrueHD come back as fixed literals and are not
		/// localized. HE_ACC_INDICATOR_ACC reuses the AAC string id.
		/// </summary>
		public static string Text(TextType type)  {
			 switch (type) {
                case TextType.AudioOption: return ResourceSettingHelper.Text ("TV_SID_EDEN_GO_TO_AUDIO_OPTIONS");
                case TextType.AC3: return ResourceSettingHelper.Text ("SID_DOLBY_DIGITAL_20");
                case TextType.MPEG2: return ResourceSettingHelper.Text ("SID_MPEG");
                case TextType.AAC: return ResourceSettingHelper.Text ("SID_AAC");
                case TextType.HE_AAC: return ResourceSettingHelper.Text ("TV_SID_HE_AAC_V_1_2_0");
                case TextType.EnhancedAC3: return ResourceSettingHelper.Text ("SID_DOLBY_DIGITAL_PLUS");
                case TextType.AC3_5_1: return ResourceSettingHelper.Text ("SID_DOLBY_DIGITAL_51");
                case TextType.EnhancedAC3_5_1: return ResourceSettingHelper.Text ("SID_DOLBY_DIGITAL_PLUS_51");
                case TextType.MPEG4_AAC: return "MPEG4 AAC";
                case TextType.DTS: return "DTS";
                case TextType.HE_AAC5_1: return ResourceSettingHelper.Text ("TV_SID_HE_AAC_V_1_5_1");
                case TextType.DRA: return "DRA";
                case TextType.DTSHD_LBR: return "DTSHD LBR";
                case TextType.DTSHD: return "DTSHD";
                case TextType.HE_AAC_V2: return ResourceSettingHelper.Text("TV_SID_HE_AAC_V_2_2_0");
                case TextType.HE_AAC_V2_5_1:return ResourceSettingHelper.Text("TV_SID_HE_AAC_V_2_5_1");
                case TextType.DRA_1_0: return ResourceSettingHelper.Text("TV_SID_DRA_MONO");
                case TextType.DRA_2_0: return ResourceSettingHelper.Text("TV_SID_DRA_STEREO");
                case TextType.DRA_2_1: return ResourceSettingHelper.Text("TV_SID_DRA_2_1");
                case TextType.DRA_3_0: return ResourceSettingHelper.Text("TV_SID_DRA_3_0");
                case TextType.DRA_3_1: return ResourceSettingHelper.Text("TV_SID_DRA_3_1");
                case TextType.DRA_4_0: return ResourceSettingHelper.Text("TV_SID_DRA_4_0");
                case TextType.DRA_4_1: return ResourceSettingHelper.Text("TV_SID_DRA_4_1");
                case TextType.DRA_5_0: return ResourceSettingHelper.Text("TV_SID_DRA_5_0");
                case TextType.DRA_5_1: return ResourceSettingHelper.Text("TV_SID_DRA_5_1");
                case TextType.MPEGH: return "MPEGH";
                case TextType.TRUEHD: return "TrueHD";
                case TextType.HE_ACC_INDICATOR_ACC: return ResourceSettingHelper.Text("SID_AAC");
                case TextType.AC4: return ResourceSettingHelper.Text("TV_SID_NON_DOLBY_AUDIO_AC_4_ABBR");
                case TextType.Unknown: return ResourceSettingHelper.Text("SID_UNKNOWN");  // Unknown
                // Reached for values 30 to 48 and for any out-of-range cast. The enum name is
                // logged and the caller gets an empty string instead of a label.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
                    return "";
                };
        }
        public static string Data (InputData inputData, bool flagDim)  {

	        ResourcePreview data = new ResourcePreview();
			// The title is fixed; only the subtitle and icons depend on the input.
			data.title = ResourceSettingHelper.Text ("COM_SID_AUDIO_LANGUAGE");
            //Primary - Persian (MPEG-2 MPA)
            data.subtitle = inputData.languageName;
            // Each suffix is added only when its field is non-empty. For example, languageName
            // "English", descriptor "Commentary" and formatName "AAC" give "English - Commentary
            // (AAC)", and an empty descriptor gives "English (AAC)". A null languageName joins as
            // empty, giving " - Commentary".
            if (!string.IsNullOrEmpty(inputData.descriptor))
            {
                data.subtitle = data.subtitle + " - " + inputData.descriptor;
            }
            if (!string.IsNullOrEmpty(inputData.formatName))
            {
                data.subtitle = data.subtitle + " (" + inputData.formatName + ")";
            }

            data.extension.dim = flagDim;
			 switch (inputData.languageIndex) {
				 case 0:
	                data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/47_audio language_Primary.json");
	                data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/47_audio language_Primary.json");
	                break;
				 case 1:
	                data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/45_audio language_Secondary1.json");
	                data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/45_audio language_Secondary1.json");
	                break;
				 case 2:
	                data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/46_audio language_Secondary2.json");
	                data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/46_audio language_Secondary2.json");
	                break;
				 // Indices outside 0 to 2, including negatives, reuse the primary icon rather than
				 // failing. Unlike Text, Data has no empty-string path.
				 default:
					data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/47_audio language_Primary.json");
					data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/47_audio language_Primary.json");
			 		break;
			 };
			 return JsonConvert.SerializeObject (data);
		}
	}
}
