/*
 * Produces the JSON preview strings for sound output entries in a settings UI, and the localized
 * labels those entries use. Callers fill an InputData and call Data. Data builds a
 * ResourcePreview, picks icons by UIType and, for TV-plus-device types, rewrites the subtitle into
 * a combined label. Text maps a TextType to a localized string, and both Data and Text log and
 * return an empty string for any enum value they have no case for. The dual-device helpers read
 * two pieces of device state: the external Bluetooth speaker name from vconf, and the panel
 * symphony support value, which is cached in a static field after its first successful read.
 */
using Newtonsoft.Json;
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
	/// <summary>
	/// All members are static, and the only mutable state is the cached isSymphonyLite flag, which
	/// every caller shares.
	/// </summary>
	public sealed class ResourceSoundOutput
	{
		/// <summary>
		/// Absolute directory with a trailing slash. Data appends the file-name prefix
		/// loading_whites_ to it, so the value stored in loading_icon is a prefix, not a complete
		/// file name.
		/// </summary>
		static readonly string LOADING_UI_RES_PATH = "/usr/share/resources/image/component/c_loading/loading_whites/";
		/// <summary>
		/// Labels that Text resolves. The unnumbered members run 0 through 23 in order, so the
		/// explicitly numbered names start at 24 without colliding. Text has no case for any of the
		/// numbered ones, so passing one logs and returns an empty string.
		/// </summary>
		public enum TextType
		{
			BtDeviceList,
			DisableSurround,
			Disconnect,
			DisconnectContents,
			EditSurround,
			SetupSurround,
			TvSpeaker,
			BtAudioDevices,
			Optical,
			OpticalMixWithDeviceName,
			AudioOut,
			AudioOutOptical,
			GuideToTurnoffSoundMirroring,
			Ok,
			Cancel,
			DisconnectCompelete,
			Failed,
			AutoSetting,
			SetupGuide,
			PushDirectMessage,
			CenterModeOptical,
			CenterModeReceiver,
			LineOut,
			HeadPhone,
			// Names the Setting package (006) uses.
			DISABLE_SURROUND_TEXT = 24,
			OK_BUTTON = 25,
			DISCONNECT_HEADER = 26,
			DISCONNECT_REQUEST_SUCCESS = 27,
			DISCONNECT_REQUEST_FAIL = 28,
			CANCEL_BUTTON = 29,
			DISCONNECT_TITLE_DYNAMIC = 30,
			EDIT_SURROUND_TEXT = 31,
			SETUP_SURROUND_TEXT = 32,
			Step1 = 33,
			MultiRoomDirectPopupTitle = 34,
			MultiRoomDirectPopupText = 35,
			TvSpeakerSubtile = 36,
			WallCenterModeExternalSpeakerTitle = 37,
			BtHeadsetSubtile = 38,
			ExternalSpeakerTitle = 39,
			DualOpticalTitle = 40,
			DualGenAiTitle = 41,
		};

		/// <summary>
		/// Selects the icon set and subtitle handling in Data. The implicit members run 0 through
		/// 31 (HDMIBass), and every one of them has a case in Data. TvDualSoundFrame is an alias of
		/// TVDualSoundFrame (29) and shares its case. Every other explicitly numbered member has no
		/// case in Data and yields an empty string.
		/// </summary>
		public enum UIType
		{
			Tv,
			BtAudioDevice,
			BtAudioSpeaker,
			BtAudioDualSpeaker,
			BtBuds,
			BtBudsDual,
			OnlyOptical,
			AuidoOutOptical,
			Headphone,
			Receiver,
			Ambient360,
			Radient360,
			Surround,
			SoundBar,
			SurrondSoundBar,
			Speaker,
			VL,
			SoundFrame,
			SoundFrameStero,
			TvDualReceiver,
			TvDualOnlyOptical,
			TvDualAudioOutOptical,
			TvDualMultiRoom,
			WallCenterModeOptical,
			WallCenterModeReceiver,
			LineOut,
			HeadPhone,
			UsbSpeaker,
			UsbDualSpeaker,
			TVDualSoundFrame,
			OpticalBass,
			HDMIBass,
			// Names the Setting package (006) uses.
			TvDualETC = 32,
			TvDualHdmiAutoLowLatency = 33,
			TvDualOptical = 34,
			TvDualGenAI = 35,
			TvDualWallCenterMode = 36,
			TvDualSoundFrame = TVDualSoundFrame,
			TvDualOpticalBass = 37,
			TvDualHDMIBass = 38,
			BtHeadset = 39,
			BtHeadphone = 40,
			BtSoundShare = 41,
			Multiroom2ndGen = 42,
			BtSoundShareDual = 43,
			UsbSoundShare = 44,
			UsbSoundShareDual = 45,
			MultiRoom360 = 46,
			MultiRoom = 47,
			SoundBar2ndGen = 48,
			SoundBarVl = 49,
			SoundBarSoundFrame = 50,
			SoundFrame2 = 51,
			TvSpeaker = 52,
		};

		/// <summary>
		/// Caller input for Data. An unset uiType is Tv (value 0) and an unset subtitle is null.
		/// useTitle defaults to true, so the title is added unless it is turned off.
		/// </summary>
		public sealed class InputData
		{
			public string subtitle { get; set; }
			public UIType uiType { get; set; }
			public bool flagLoading { get; set; } = false;
			public bool useTitle { get; set; } = true;
			public bool currentSelect { get; set; } = false;
		}
		/// <summary>
		/// Passes deviceName1 and deviceName2 as format arguments 0 and 1 to the localized
		/// PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR template, the same template Data uses for combined
		/// TV-plus-device subtitles.
		/// </summary>
		public static string Combine2Speaker(string deviceName1, string deviceName2)
		{
			return String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"), deviceName1, deviceName2);
		}

		/// <summary>
		/// Most cases are a direct localized lookup, and a few fill a localized template with a
		/// second value. The TvSpeaker and PushDirectMessage cases go through
		/// ResourceMessage.CombineProductText with a null argument instead of a plain lookup.
		/// </summary>
		public static string Text(TextType type)
		{
			switch(type)
			{
			case TextType.BtDeviceList:
				// The Bluetooth label is looked up separately and becomes format argument 0 of the
				// list template.
				return String.Format(ResourceSettingHelper.Text("TV_SID_SPEAKER_MIX_SPEAKER_LIST"), ResourceSettingHelper.Text("COM_SID_BLUETOOTH_KR_BLUE"));
			case TextType.DisableSurround:
				return ResourceSettingHelper.Text("COM_SID_DIABLE_SURROUND");
			case TextType.Disconnect:
				return ResourceSettingHelper.Text("COM_TV_SID_DISCONNECT");
			case TextType.DisconnectContents:
				return ResourceSettingHelper.Text("COM_TV_SID_MIX_WANT_DISCONNECT");
			case TextType.EditSurround:
				return ResourceSettingHelper.Text("TV_SID_EDIT_SURROUDN");
			case TextType.SetupSurround:
				// The template receives a fixed single character, not a localized string, as
				// argument 0.
				return String.Format(ResourceSettingHelper.Text("TV_SID_SPEAKER_SURROND_SUTUP"), "\uF00A");
			case TextType.TvSpeaker:
				// Projectors use a different key, and both keys go through CombineProductText
				// rather than a plain lookup.
				if(FSSystemProperty.IsProjector)
				{
					return ResourceMessage.CombineProductText("PJT_SID_TV_SPEAKER", null);
				}
				else
				{
					return ResourceMessage.CombineProductText("TV_SID_MIX_CBJAN_SPEAKER", null);
				}
			case TextType.BtAudioDevices:
				return ResourceSettingHelper.Text("COM_TV_SID_BLUETOOTH_AUDIO_DEVICES_KR_LIST");
			case TextType.Optical:
					return String.Format(ResourceSettingHelper.Text("TV_SID_SOUND_MIX_CBAUG_RECEIVER_TIYPE"), ResourceSettingHelper.Text("TV_SID_OPTICAL_KR_EVK"));
			case TextType.OpticalMixWithDeviceName:
				return ResourceSettingHelper.Text("TV_SID_SOUND_MIX_OPTICAL");
			case TextType.AudioOut:
				return ResourceSettingHelper.Text("TV_SID_AUDIO_OUT");
			case TextType.AudioOutOptical:
				return ResourceSettingHelper.Text("TV_SID_AUDIO_OUT_OPTICAL");
			case TextType.GuideToTurnoffSoundMirroring:
				return ResourceSettingHelper.Text("TV_SID_BULETOOTH_AUDIO_DEVICE_TURN_OFF_SOUND_MIRRORING");
			case TextType.Ok:
				return ResourceSettingHelper.Text("COM_SID_OK");
			case TextType.Cancel:
				return ResourceSettingHelper.Text("COM_SID_CANCEL");
			case TextType.DisconnectCompelete:
				return ResourceSettingHelper.Text("TV_SID_MIX_IS_DISCONNECTED");
			case TextType.Failed:
				return ResourceSettingHelper.Text("COM_IDWS_MOIP_SKYPE_FAILED");
			case TextType.AutoSetting:
				return ResourceSettingHelper.Text("SID_AUTO_SETTING");
			case TextType.SetupGuide:
				return ResourceSettingHelper.Text("COM_SID_SETUP_GUIDE");
			case TextType.PushDirectMessage:
				return ResourceMessage.CombineProductText("PJT_SID_SOUND_WIRELESS_BANDWIDTH_MSG", null);
			case TextType.CenterModeOptical:
				return String.Format(ResourceSettingHelper.Text("TV_SID_MLED_MIX_CAOCT_DEVICE_OPTICAL"), 
						ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"));
			case TextType.CenterModeReceiver:
				return ResourceSettingHelper.Text("COM_SID_AV_RECEIVER");
			case TextType.LineOut:
				return ResourceSettingHelper.Text("COM_TV_SID_AUDIO_OUT");
			case TextType.HeadPhone:
				return ResourceSettingHelper.Text("SID_HEADPHONE");
			}
			// Reached only for values without a case, which are the explicitly numbered members.
			// Callers get an empty string rather than an exception.
			FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
			return "";
		}

		/// <summary>
		/// Builds the preview for the Bluetooth device list entry: animation off, a single-frame
		/// icon animation ending at index 0, the BtDeviceList label as subtitle and the Bluetooth
		/// speaker icons. It sets no title, dim flag or loading state.
		/// </summary>
		public static string SpeakerListData()
		{
			ResourcePreview uiData = new ResourcePreview();
			uiData.extension.animation_support = false;
			uiData.extension.focused_icon_animation_count = 1;
			uiData.extension.focused_icon_animation_end_index = 0;

			uiData.subtitle = Text(TextType.BtDeviceList);
			uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_bluetoothspeaker");
			uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_bluetoothspeaker");
			return JsonConvert.SerializeObject(uiData);
		}

		/// <summary>
		/// Builds and serializes one output entry's preview. Common fields come first (fixed
		/// animation values, dim, title and subtitle, loading and check icons), then the uiType
		/// switch sets the icons and, for combined types, replaces the subtitle. The switch must
		/// run after subtitle is copied, because those cases read it. Returns an empty string, not
		/// JSON, for a uiType with no case.
		/// </summary>
		public static string Data(InputData inputData, bool dim)
		{
			ResourcePreview uiData = new ResourcePreview();
			uiData.extension.animation_support = false;
			uiData.extension.focused_icon_animation_count = 1;
			uiData.extension.focused_icon_animation_end_index = 0;
			uiData.extension.dim = dim;
			// Subtitle is copied in both branches; useTitle only decides whether the localized
			// sound mode title is added.
			if (inputData.useTitle)
			{
				uiData.title = ResourceSettingHelper.Text("COM_BDP_SID_SOUND_MODE_TEXT");
				uiData.subtitle = inputData.subtitle;
			}
			else
			{
				uiData.subtitle = inputData.subtitle;
			}

            uiData.extension.flag_loading = inputData.flagLoading;
            uiData.extension.current_source = inputData.currentSelect;
            // The flags are copied first and then tested on uiData, so each icon is present
            // exactly when its matching flag is set in the output.
            if (uiData.extension.flag_loading)
            {
                // Example: the stored value is
                // /usr/share/resources/image/component/c_loading/loading_whites/loading_whites_
                // with nothing appended.
                uiData.extension.loading_icon = LOADING_UI_RES_PATH + "loading_whites_";
            }
            if (uiData.extension.current_source)
            {
                uiData.extension.check_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_thumbnailinfo_check");
            }


            switch (inputData.uiType)
			{
			case UIType.Tv:
				// Projectors choose between a light-home SVG pair under BASE_PATH and the
				// projector icon pair; every other device uses the TV icon pair.
				if(FSSystemProperty.IsProjector)
				{
					if(FSSystemProperty.IsLightHome)
					{
						uiData.focused_icon = ResourceSettingHelper.BASE_PATH + "quickset_soundoutput_luxo_f.svg";
						uiData.unfocused_icon = ResourceSettingHelper.BASE_PATH + "quickset_soundoutput_luxo_n.svg";
					}
					else
					{
						uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_projectortv");
						uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_projectortv");
					}
				}
				else
				{
					uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_tv");
					uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_tv");
				}
				break;
			case UIType.BtAudioDevice:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_bluetooth");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_bluetooth");
				break;
			case UIType.BtAudioSpeaker:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_bluetoothspeaker");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_bluetoothspeaker");
				break;
			case UIType.BtAudioDualSpeaker:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_2_bluetooth_speaker");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_2_bluetooth_speaker");
				break;
			case UIType.BtBuds:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_buds");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_buds");
				break;
			case UIType.BtBudsDual:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_2_buds");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_2_buds");
				break;
			case UIType.UsbSpeaker:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_usb_speaker");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_usb_speaker_n");
				break;
			case UIType.UsbDualSpeaker:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_2_usb_speaker");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_2_usb_speaker");
				break;
			case UIType.OnlyOptical:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_opticalaudio1");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_opticalaudio1");
				break;
			case UIType.AuidoOutOptical:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_opticalaudio");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_audioout");
				break;
			case UIType.Headphone:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_headphone");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_headphone");
				break;
			case UIType.Receiver:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_receiver");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_receiver");
				break;
			case UIType.Ambient360:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_ambient360");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_ambient360");
				break;
			case UIType.Radient360:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_radient360");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_radient360");
				break;
			case UIType.Surround:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_surround");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_surround");
				break;
			case UIType.SoundBar:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_soundbar");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_soundbar");
				break;
			case UIType.SurrondSoundBar:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_soundbar+surround");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_soundbar+surround");
				break;
			case UIType.Speaker:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_speaker");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_speaker");
				break;
			case UIType.VL:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_vlspeaker");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_vlspeaker");
				break;
			case UIType.SoundFrame:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_soundframe");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_soundframe");
				break;
			case UIType.SoundFrameStero:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_soundframe_stereo");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_soundframe_stereo");
				break;
			// Both types share one branch: support_marker is set, the caller's subtitle is turned
			// into a combined label, and SetDualIcon picks the icons.
			case UIType.TvDualReceiver:
			case UIType.TvDualMultiRoom:
				uiData.extension.support_marker = true;
				// With WallVersion above 0 the template is filled directly, with the non-micro-LED
				// text as argument 0 and the caller's subtitle as argument 1. Otherwise
				// CombineProductText builds the label from the template key and the subtitle.
				if(ResourceMessage.WallVersion > 0)
				{
				// subtitle_tts is built before subtitle is overwritten. The spoken text therefore
				// uses the plain name, while the displayed text wraps it in &#x200e; entities, the
				// HTML reference for the left-to-right mark. Swapping the two statements would
				// feed the already combined label into the speech text.
				uiData.extension.subtitle_tts = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"),
						ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), uiData.subtitle);
				uiData.subtitle = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"),
						ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), "&#x200e;" + uiData.subtitle + "&#x200e;");
				}
				else
				{
				uiData.extension.subtitle_tts = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", uiData.subtitle);
				uiData.subtitle = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", "&#x200e;" + uiData.subtitle + "&#x200e;");
				}
				SetDualIcon(ref uiData);
				break;
			// The caller's subtitle is discarded here: SetDualOpticalSubtitle overwrites it from
			// the stored speaker name or the given fallback key, and no subtitle_tts or marker is
			// set.
			case UIType.TvDualOnlyOptical:
				SetDualOpticalSubtitle(ref uiData, "TV_SID_OPTICAL_KR_EVK");
				SetDualIcon(ref uiData);
				break;
			case UIType.TvDualAudioOutOptical:
				SetDualOpticalSubtitle(ref uiData, "TV_SID_AUDIO_OUT_OPTICAL");
				SetDualIcon(ref uiData);
				break;
			// Wall center mode icons come from SVG files through GetResourcePath rather than
			// GetPrincipleFluxPath names. The optical variant keeps the caller's subtitle
			// unchanged.
			case UIType.WallCenterModeOptical:
				uiData.focused_icon = ResourceSettingHelper.GetResourcePath("quickset_soundoutput_centerspeaker_f.svg");
				uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("quickset_soundoutput_centerspeaker_n.svg");
				break;
			// Unlike TvDualReceiver, this always uses the direct String.Format form with the
			// non-micro-LED text, whatever WallVersion is.
			case UIType.WallCenterModeReceiver:
				uiData.extension.support_marker = true;
				uiData.extension.subtitle_tts = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"),
						ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), uiData.subtitle);
				uiData.subtitle = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"),
						ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), "&#x200e;" + uiData.subtitle + "&#x200e;");
				uiData.focused_icon = ResourceSettingHelper.GetResourcePath("quickset_soundoutput_centerspeaker_f.svg");
				uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("quickset_soundoutput_centerspeaker_n.svg");
				break;
			case UIType.LineOut:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_opticalaudio2");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_opticalaudio2");
				break;
			// Same icons as Headphone: the two members are separate values that map to one icon
			// pair.
			case UIType.HeadPhone:
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_headphone");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_l_headphone");
				break;
			// Builds the combined label through CombineProductText with no WallVersion check, and
			// shares the TV-plus-soundframe icon pair with OpticalBass and HDMIBass.
			case UIType.TVDualSoundFrame:
				FSLogger.DebugC(uiData.subtitle);
				uiData.extension.support_marker = true;
				uiData.extension.subtitle_tts = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", uiData.subtitle);
				uiData.subtitle = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", "&#x200e;" + uiData.subtitle + "&#x200e;");

				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_tv+soundframe");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_tv+soundframe");
				break;
			case UIType.OpticalBass:
				FSLogger.DebugC(uiData.subtitle);
				uiData.extension.support_marker = true;
				uiData.extension.subtitle_tts = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", uiData.subtitle);
				uiData.subtitle = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", "&#x200e;" + uiData.subtitle + "&#x200e;");

				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_tv+soundframe");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_tv+soundframe");
				break;
			case UIType.HDMIBass:
				FSLogger.DebugC(uiData.subtitle);
				uiData.extension.support_marker = true;
				// subtitle must be non-null for this type, because Replace is called on it. Every
				// occurrence is replaced, so HDMI 2 becomes HDMI Bass 2 before the combined label
				// is built around it.
				uiData.subtitle = uiData.subtitle.Replace("HDMI", "HDMI Bass");
				if(ResourceMessage.WallVersion > 0)
				{
				uiData.extension.subtitle_tts = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"),
						ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), uiData.subtitle);
				uiData.subtitle = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"),
						ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), "&#x200e;" + uiData.subtitle + "&#x200e;");
				}
				else
				{
				uiData.extension.subtitle_tts = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", uiData.subtitle);
				uiData.subtitle = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", "&#x200e;" + uiData.subtitle + "&#x200e;");
				}

				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_tv+soundframe");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_tv+soundframe");
				break;
			// Only explicitly numbered UIType members other than the alias reach this. The method
			// then skips serialization and returns an empty string.
			default:
				FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(inputData.uiType));
				return "";
			}
			return JsonConvert.SerializeObject(uiData);
		}

		/// <summary>
		/// Replaces subtitle with a combined TV-plus-device label for the dual optical types,
		/// ignoring what the caller passed. The vconf speaker name is used when it is non-empty,
		/// otherwise the localized text of defaultString, and a WallVersion above 0 picks the
		/// direct String.Format form. Example with no wall version and a stored name X: the result
		/// is CombineProductText of the template and X, followed by a space and the fallback text
		/// in parentheses.
		/// </summary>
		static void SetDualOpticalSubtitle(ref ResourcePreview uiData, string defaultString)
		{
			string speakerName = Vconf.GetString("memory/org.tizen.bt-settings-external-controller/ext_bt_spk_name");
			FSLogger.DebugC("speakerName: %s1", speakerName);
			// A null or empty name from vconf falls back to the localized defaultString.
			if (String.IsNullOrEmpty(speakerName))
			{
				if(ResourceMessage.WallVersion > 0)
				{
					uiData.subtitle = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"), 
							ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), ResourceSettingHelper.Text(defaultString));
				}
				else
				{
					uiData.subtitle = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", ResourceSettingHelper.Text(defaultString));
				}
			}
			else
			{
				if(ResourceMessage.WallVersion > 0)
				{
					uiData.subtitle = String.Format(ResourceSettingHelper.Text("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR"), 
							ResourceSettingHelper.Text("TV_SID_MLED_CAOCT_NON_MICRO_LED"), speakerName);
				}
				else
				{
					// Only this branch adds the fallback text in parentheses after the combined
					// label; the wall branch shows the speaker name alone.
					uiData.subtitle = ResourceMessage.CombineProductText("PJT_SID_SOUND_MIX_TV_PLUS_SOUNDBAR", 
							speakerName) + " (" + ResourceSettingHelper.Text(defaultString) + ")";
				}
			}
		}

		/// <summary>
		/// Sets both icons to the TV-plus-soundbar pair, using the _uhd variant when IsSymphonyLite
		/// is true. It reads no other uiData field.
		/// </summary>
		static void SetDualIcon(ref ResourcePreview uiData)
		{
			FSLogger.DebugC("IsSymphonyLite: %s1", IsSymphonyLite?"T":"F");
			if (IsSymphonyLite)
			{
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_tv+soundbar_uhd");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_tv+soundbar_uhd");
			}
			else
			{
				uiData.focused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_device_m_tv+soundbar");
				uiData.unfocused_icon = ResourceSettingHelper.GetPrincipleFluxPath("i_icon_convergence_s_tv+soundbar");
			}
		}

		/// <summary>
		/// null means the panel value has not yet been read successfully; once set, it is never
		/// reset.
		/// </summary>
		static bool? isSymphonyLite = null;
		/// <summary>
		/// Reads PANEL_SYMPHONY_SUPPORT once and caches whether it equals 2, so any other value
		/// caches false. If the read or the logging throws, the exception is logged and false is
		/// returned without caching, so the next access tries again.
		/// </summary>
		static bool IsSymphonyLite
		{
			get
			{
				try
				{
					if (!isSymphonyLite.HasValue)
					{
						int symphonySupport = system_info.GetInt(SystemInfoKeye.PANEL_SYMPHONY_SUPPORT);
						FSLogger.ErrorC("symphonySupport?: %d1", symphonySupport);
						if (symphonySupport == 2)
						{
							isSymphonyLite = true;
						}
						else
						{
							isSymphonyLite = false;
						}
					}

					return isSymphonyLite.Value;
				}
				catch (Exception e)
				{
					FSLogger.Exception(e);
				}
				return false;
			}
		}
	}
}
