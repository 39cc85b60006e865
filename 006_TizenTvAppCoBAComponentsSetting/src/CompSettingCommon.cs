/*
 * Shared static helpers for the setting components: they read device config and TV service state,
 * launch the settings menu app, map language codes to display text, and keep a disk cache of UI
 * JSON per id. The cache is lazily loaded under cacheLock on first get or set. Each set that adds
 * an id or changes its element count signals a single background thread through a semaphore, and
 * that thread writes a snapshot of the cache to CacheFile. Dispose empties the cache and stops
 * that thread. The feature flags read system info once and keep the result in nullable fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using System.Runtime.Loader;
using System.Collections.Generic;
using Tizen.TV.System.Boost;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
  public sealed class CompSettingCommon
	{
		/// <summary>
		/// Package name compared against DB.PACKAGE_NAME by several helpers; when they match, the
		/// UI JSON cache is turned off and the virtual remote check reports false.
		/// </summary>
		public static readonly string PROCESS_NAME = "com.quavilor.tv.home.sidebar";

		/// <summary>
		/// Public mutable flag that QuickSettingShowState returns; this class only reads it.
		/// </summary>
		public static bool ShowState = false;

		public static readonly string VCONF_HOME_SETTING_CHANGED = "memory/eden/home_setting_changed";

		private static System.Nullable<bool> isEnergyRegulation = null;
		
		private static Tizen.TV.System.Boost.Boost boost = null;

		/// <summary>
		/// Yields the value sent as "__K_RELOCATE_BELOW" by both LaunchSettingApp overloads: a
		/// fixed id under the Eden profile, otherwise this package's own name.
		/// </summary>
		public static string GetProcessName()
		{
			if (FSSystemProperty.IsEdenProfile)
			{
				return "com.quavilor.tv.csfs";
			}
			return DB.PACKAGE_NAME;
		}

		/// <summary>
		/// True only when the configured CSFS mode is nonzero and this process is PROCESS_NAME; a
		/// mode of 0 gives false whatever the package.
		/// </summary>
		public static bool IsCSFSOnScreen()
		{
			int csfsMode;
			FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_CSFS_MODE, out csfsMode);
			return csfsMode != 0 && DB.PACKAGE_NAME == PROCESS_NAME;
		}

		/// <summary>
		/// A nonzero return from Vconf.GetInt is treated as a failed read, and the result is false
		/// without looking at state.
		/// </summary>
		public static bool IsVirtualRemoteOn()
		{
			int state;
			if (Vconf.GetInt("memory/function-osd/number_pad_show", out state) != 0)
			{
				return false;
			}

			FSLogger.DebugC("state: %d, DB.PACKAGE_NAME: %s", state, DB.PACKAGE_NAME);
			// Only a state of exactly 1 counts as on, and never while running as PROCESS_NAME.
			return state == 1 && DB.PACKAGE_NAME != PROCESS_NAME;
		}

		public static bool QuickSettingShowState()
		{
			return ShowState;
		}

		/// <summary>
		/// Returns SOURCE_MAX as a sentinel in three cases: the TV service reports it has
		/// terminated, any exception is thrown (logged, not rethrown), or GetCurrentSourceInfo
		/// leaves the initial value unchanged.
		/// </summary>
		public static Source CurrentSource()
		{
			try
			{
				using (new CheckDeadlock("Check Current Source"))
				{
					bool isTvsTerminated = false;
					TVServiceAPI.Instance().CreateServiceUtility().IsTvsTerminated(ref isTvsTerminated);
					// Checked first so the source control is not created against a service that is
					// gone.
					if (isTvsTerminated)
					{
						return Source.SOURCE_MAX;
					}

					Source currentSource = Source.SOURCE_MAX;
					// The control is created for Profile.TV_AV, main index 0, and disposed once
					// the single query is done.
					using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.TV_AV, 0))
					{
						sourceControl.GetCurrentSourceInfo(ref currentSource);
					}

					FSLogger.InfoC("currentSource: %s", FSLogger.GetEnumName(currentSource));
					return currentSource;
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
			return Source.SOURCE_MAX;
		}

		/// <summary>
		/// Quick setting is offered unless the multi-channel audio role is "ON" or the multiscreen
		/// JSON has "mode" equal to "on"; a missing or empty multiscreen value counts as available.
		/// </summary>
		public static bool IsQuickSetting()
		{
			string audioMultiChannelRole;
			FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.KEY_EMP_AUDIO_MULTI_CHANNEL_ROLE, out audioMultiChannelRole);
			if (audioMultiChannelRole == "ON")
			{
				return false;
			}

			string ret;
			FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.KEY_MEDIA_DEVICEINFO_JSON_MULTISCREEN, out ret);
			if (String.IsNullOrEmpty(ret))
			{
				return true;
			}

			FSLogger.DebugC("multiscreenInfo: %s", ret);
			// JObject.Parse is outside any try, so a malformed multiscreen string throws to the
			// caller. Example: {"mode":"on"} gives false, {"mode":"off"} or {} gives true.
			JObject jObject = JObject.Parse(ret);
			if (jObject["mode"] != null && jObject["mode"].ToString() == "on")
			{
				FSLogger.InfoC("multiscreen type is on");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns TV_AV unless the sound mode value is exactly 1 and the service's master audio is
		/// DTV_EXTERNAL_AUDIO; any other master audio profile, and any other mode value, keep
		/// TV_AV.
		/// </summary>
		public static Profile CurrentSoundProfie()
		{
			int value;
			FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_SOUND_MODE_VAL, out value);
			Profile soundProfile = Profile.TV_AV;
			if (value == 1)
			{
				Profile masterAudioProfile = Profile.TV_AV;
				using (IUtil servcieUtil = TVServiceAPI.Instance().CreateUtil())
				{
					int volumeVal = -1;
					servcieUtil.GetMasterAudio(ref masterAudioProfile, ref volumeVal);
					FSLogger.DebugC("masterAudioProfile: %s", FSLogger.GetEnumName(masterAudioProfile));
					if (masterAudioProfile == Profile.DTV_EXTERNAL_AUDIO)
					{
						soundProfile = Profile.DTV_EXTERNAL_AUDIO;
					}
				}
			}
			FSLogger.DebugC("soundProfile: %s", FSLogger.GetEnumName(soundProfile));
			return soundProfile;
		}

		/// <summary>
		/// Returns 0 when the service data cannot be fetched; the exception is logged with its
		/// message and not rethrown, so callers must treat 0 as no service.
		/// </summary>
		public static UInt64 CurrentServiceId(Profile profile)
		{
			FSLogger.DebugC("profile: %s", FSLogger.GetEnumName(profile));
			UInt64 currentServiceId = 0;
			try
			{
				using (ServiceData serviceData = Singleton<TVServiceManager>.GetInstance().GetCurrentServiceData(profile))
				{
					currentServiceId = serviceData.GetServiceId();
				}
			}
			catch (Exception e)
			{
				FSLogger.ErrorC("Can't get service ID from TVService %s", e.Message);
			}
			FSLogger.DebugC("currentServiceId: %d", currentServiceId);
			return currentServiceId;
		}

		/// <summary>
		/// Shows a toast with the broadcasting-playback unavailable text; it does not block or
		/// return a result.
		/// </summary>
		public static void ShowDisableMessage()
		{
			BPIFactory.GetInstance().ShowToastPopup(new ToastPopup(ResourceMessage.Text(ResourceMessage.TextType.UNAVAILABLE_WHEN_BROADCASTING_PLAYBACK)));
		}

		/// <summary>
		/// This overload goes through the private LaunchApp, which also asks for a launch boost and
		/// adds the "Entry" extra; the overload with a value calls AppLauncher directly instead.
		/// </summary>
		public static void LaunchSettingApp()
		{
			bool volumeTriggerMenu;
			FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.KEY_VOLUME_TRIGGER_MENU, out volumeTriggerMenu);
			// When volume-triggered menus are configured, the custom key "wait_pause" is set
			// before the launch request is sent.
			if (volumeTriggerMenu)
			{
				Singleton<Vdb>.GetInstance().SetCustomKey("wait_pause", true);
			}

			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("__K_RELOCATE_BELOW", GetProcessName());
			dictionary.Add("__K_EX_FORCE_BOOST", "enable");
			LaunchApp("org.tizen.menu", dictionary);
		}

		/// <summary>
		/// Read once from system info and kept in isEnergyRegulation. If the read throws, the field
		/// stays null, false is returned, and the next access tries the read again.
		/// </summary>
		public static bool FlagEnergyRegulation
		{
			get
			{
				try
				{
					if (!isEnergyRegulation.HasValue)
					{
						isEnergyRegulation = system_info.GetCustomBoolean("com.quavilor/featureconf/setting.eu_energy_regulation");
						FSLogger.DebugC("EnergyRegulation? : %s", isEnergyRegulation.GetValueOrDefault() ? "T" : "F");
					}
					return isEnergyRegulation.Value;
				}
				catch (Exception e)
				{
					FSLogger.Exception(e);
				}
				return false;
			}
		}

		/// <summary>
		/// Casts the raw config int straight to the enum, so a value outside the enum still comes
		/// back and logs as a plain number.
		/// </summary>
		internal static SystemInfoRegionE GetSystemRegion()
		{
			int systemInfoValue;
			FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_REGION_KIND, out systemInfoValue);
			SystemInfoRegionE systemInfoRegion = (SystemInfoRegionE)systemInfoValue;
			FSLogger.DebugC("KEY_REGION_KIND: %d /systemInfoRegion: %s", systemInfoValue, FSLogger.GetEnumName(systemInfoRegion));
			return systemInfoRegion;
		}

		/// <summary>
		/// Returns true for the eight regions in the first group only; the second group and every
		/// unlisted region give false.
		/// </summary>
		internal static bool FlagIsdbRegion(SystemInfoRegionE systemInfoRegion)
		{
			switch (systemInfoRegion)
			{
				case SystemInfoRegionE.BRAZIL:
				case SystemInfoRegionE.JAPAN:
				case SystemInfoRegionE.LATAM:
				case SystemInfoRegionE.NICARAGUA:
				case SystemInfoRegionE.PARAGUAY:
				case SystemInfoRegionE.PERU:
				case SystemInfoRegionE.PHILIPPINES:
				case SystemInfoRegionE.VIETNAM:
					return true;

				case SystemInfoRegionE.GUATEMALA:
				case SystemInfoRegionE.MALAYSIA:
				case SystemInfoRegionE.MEXICO:
				case SystemInfoRegionE.THAILAND:
					return false;
			}
			return false;
		}

		/// <summary>
		/// Reads the region again instead of calling GetSystemRegion; true only for USA, CANADA and
		/// US_CABLE.
		/// </summary>
		internal static bool FlagATSC()
		{
			int systemInfoValue;
			FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_REGION_KIND, out systemInfoValue);
			SystemInfoRegionE systemInfoRegion = (SystemInfoRegionE)systemInfoValue;
			FSLogger.DebugC("KEY_REGION_KIND: %d /systemInfoRegion: %s", systemInfoValue, FSLogger.GetEnumName(systemInfoRegion));
			if (new List<SystemInfoRegionE>
			{
				SystemInfoRegionE.USA,
				SystemInfoRegionE.CANADA,
				SystemInfoRegionE.US_CABLE
			}.Contains(systemInfoRegion))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The RelocateType chooses the extra key for value: Below sends it as "type", None sends
		/// it as "menuitem". Example: ("picture", Below, true) sends type=picture,
		/// launchoption=pressed, the boost flag and the relocate target.
		/// </summary>
		public static void LaunchSettingApp(string value, RelocateType relocateType, bool pressed = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (relocateType == RelocateType.Below)
			{
				dictionary.Add("type", value);
			}
			else
			{
				dictionary.Add("menuitem", value);
			}

			if (pressed)
			{
				dictionary.Add("launchoption", "pressed");
			}

			dictionary.Add("__K_EX_FORCE_BOOST", "enable");
			dictionary.Add("__K_RELOCATE_BELOW", GetProcessName());
			AppLauncher.LaunchApp("org.tizen.menu", dictionary, false);
		}

		/// <summary>
		/// Creates the shared Boost object the first time it is needed and reuses it. The current
		/// process id is passed as myTID, and any failure is logged and swallowed, so a failed
		/// boost never stops the launch that follows.
		/// </summary>
		private static void BoostRequestByAppId(string appId)
		{
			try
			{
				FSLogger.InfoC("BoostRequestByAppId: %s", appId);
				
				if(boost == null)
				{
					boost = new Boost();
				}
				using (Process process = Process.GetCurrentProcess())
				{
					int myTID = process.Id;
					// The struct is filled in as a CSFS launch event with a boosting time of 0 and
					// then handed over as an out argument, so the callee's output replaces these
					// values.
					BoostCsfsInfo boostCsfsInfo =default(BoostCsfsInfo);
					boostCsfsInfo.parent.frameworkType = BoostTypeFramework.CSFS;
					boostCsfsInfo.csfsEvent = BoostCsfsEvent.LAUNCH;
					boostCsfsInfo.boostingTimeMs = 0;
					boost.BoostRequestByAppId(appId, myTID, out boostCsfsInfo);
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// The boost request is made before the AppControl is built. Launch rejection, timeout and
		/// any other exception are logged and not rethrown, so callers get no signal that the
		/// launch failed.
		/// </summary>
		private static void LaunchApp(string appName, Dictionary<string, string> payLoad)
		{
			try
			{
				BoostRequestByAppId(appName);
				AppControl appControl = new AppControl();
				// A name that is a known operation string becomes the Operation; anything else is
				// taken as an application id.
				if (AppOperation.IsValidOperation(appName))
				{
					appControl.Operation = appName;
				}
				else
				{
					appControl.ApplicationId = appName;
				}

				if (payLoad != null)
				{
					foreach (KeyValuePair<string, string> item in payLoad)
					{
						FSLogger.DebugC("Extra Data key: %s data: %s", item.Key, item.Value);
						appControl.ExtraData.Add(item.Key, item.Value);
					}
				}

				// These two extras are added after the caller's payload.
				appControl.ExtraData.Add("Entry", "s/setting");
				appControl.ExtraData.Add("__K_EX_FORCE_BOOST", "enable");
				AppControl.SendLaunchRequestAsync(appControl, null);
				FSLogger.DebugC("%s launched!", appName);
			}
			catch (LaunchRejectedException ex)
			{
				FSLogger.InfoC("Launch rejected will be launched by AppControl!: %s", ex.Message);
			}
			catch (TimeoutException ex2)
			{
				FSLogger.InfoC("AppControl TimeoutException: %s", ex2.Message);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// The country setting is read on every call but is only used for the CHI and CHS cases.
		/// </summary>
		public static string LanguageCodeText(LanguageCode code)
		{
			FSLogger.DebugC("LanguageCode : %s", FSLogger.GetEnumName(code));
			int countryValue;
			FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_COUNTRY_SETTING, out countryValue);
			SystemInfoCountryE systemInfoCountry = (SystemInfoCountryE)countryValue;
			FSLogger.DebugC("KEY_COUNTRY_SETTING: %d /systemInfoCountry: %s", countryValue, FSLogger.GetEnumName(systemInfoCountry));
			switch (code)
			{
				case LanguageCode.KOR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_KOREAN);
				case LanguageCode.DEU:
				case LanguageCode.GER:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_DEUTSCH);
				case LanguageCode.ENG:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ENGLISH);
				case LanguageCode.SPA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ESPANOL);
				case LanguageCode.FRA:
				case LanguageCode.FRE:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_FRANCAIS);
				case LanguageCode.JPN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_JAPANESE);
				case LanguageCode.CHI:
					// With CHI, Italy shows traditional Chinese and every other country shows the
					// generic Chinese text.
					if (systemInfoCountry == SystemInfoCountryE.ITALY)
					{
						return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_TRADITIONAL_CHINESE);
					}
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CHINESE);
				case LanguageCode.CHS:
					// With CHS, Italy shows simplified Chinese, Slovakia shows the
					// unknown-language text, and every other country shows generic Chinese.
					if (systemInfoCountry == SystemInfoCountryE.ITALY)
					{
						return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SIMPLIFIED_CHINESE);
					}
					if (systemInfoCountry == SystemInfoCountryE.SLOVAKIA)
					{
						return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_UNKNOWN);
					}
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CHINESE);
				case LanguageCode.ITA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ITALIANO);
				case LanguageCode.RUS:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_RUSSIAN);
				case LanguageCode.DUT:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_NEDERLANDS);
				case LanguageCode.POR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_PORTUGUESE);
				case LanguageCode.SWE:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SVENSKA);
				case LanguageCode.BUL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_BULGARIAN);
				case LanguageCode.HRV:
				case LanguageCode.SCR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CROATIAN);
				case LanguageCode.CZE:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CESTINA);
				case LanguageCode.GRE:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ELLINIKA);
				case LanguageCode.HUN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MAGYAR);
				case LanguageCode.POL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_POLISH);
				case LanguageCode.RUM:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ROMANIAN);
				case LanguageCode.TUR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_TURKISH);
				case LanguageCode.DAN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_DANE);
				case LanguageCode.FIN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SUOMI);
				case LanguageCode.NOR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_NORSK);
				case LanguageCode.SRP:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CYRILLIC);
				case LanguageCode.CYM:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_WELSH);
				case LanguageCode.GDH:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_GAELIC);
				case LanguageCode.IRI:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_IRISH);
				case LanguageCode.SLK:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SLOVAK);
				case LanguageCode.MAO:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MAORI);
				case LanguageCode.CMN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MANDARIN);
				case LanguageCode.YUE:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CANTONESE);
				case LanguageCode.HIN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_HINDI);
				case LanguageCode.QAA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_QAA);
				case LanguageCode.QAB:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_QAB);
				case LanguageCode.QAC:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_QAC);
				case LanguageCode.AD:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_AUDIO_DESCRIPTION);
				case LanguageCode.CAT:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CATALA);
				case LanguageCode.VAL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_VALENCIANO);
				case LanguageCode.GLG:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_GALICIAN);
				case LanguageCode.EUS:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_EUSKARA);
				case LanguageCode.TAM:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_TAMIL);
				case LanguageCode.YYY:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_YYY);
				case LanguageCode.EST:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ESTONIAN);
				case LanguageCode.ARA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ARABIC);
				case LanguageCode.THA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_THAI);
				case LanguageCode.HEB:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_HEBREW);
				case LanguageCode.IND:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_BAHASA_INDONESIA4);
				case LanguageCode.VIE:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_VIET);
				case LanguageCode.AFR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_AFRIKAANS);
				case LanguageCode.ZUL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ZULU);
				case LanguageCode.XHO:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_XHOSA);
				case LanguageCode.YOR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_YORUBA);
				case LanguageCode.IGB:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_IGBO);
				case LanguageCode.HAU:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_HAUSA);
				case LanguageCode.SCA:
				case LanguageCode.SWH:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SWAHILI);
				case LanguageCode.AMH:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_AMHARIC);
				case LanguageCode.LIT:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_LITHUANIAN);
				case LanguageCode.LAV:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_LATVIAN);
				case LanguageCode.NBL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_NDEBELE);
				case LanguageCode.NSO:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_NORTHERN_SOTHO);
				case LanguageCode.SOT:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SOTHO);
				case LanguageCode.SSW:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SWATI);
				case LanguageCode.TSO:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_TSONGA);
				case LanguageCode.TSN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_TSWANA);
				case LanguageCode.VEN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_VENDA);
				case LanguageCode.MUL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MULTIPLE);
				case LanguageCode.UKR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_UKRAINIAN);
				case LanguageCode.PER:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_PERSIAN);
				case LanguageCode.GAA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_GA);
				case LanguageCode.NZI:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_NZIMA);
				case LanguageCode.DAG:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_DAGBANI);
				case LanguageCode.BEN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_BENGALI);
				case LanguageCode.TEL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_TELUGU);
				case LanguageCode.MAR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MARATHI);
				case LanguageCode.KOK:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_KONKANI);
				case LanguageCode.GUJ:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_GUJARATI);
				case LanguageCode.KAN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_KANNADA);
				case LanguageCode.MAL:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MALAYALAM);
				case LanguageCode.ORI:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ORIYA);
				case LanguageCode.PAN:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_PUNJABI);
				case LanguageCode.ASM:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ASSAMESE);
				case LanguageCode.SLV:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SLOVENIAN);
				case LanguageCode.AKA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_AKAN);
				case LanguageCode.TWI:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_TWI);
				case LanguageCode.EWE:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_EWE);
				case LanguageCode.XSM:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_KASEM);
				case LanguageCode.ZHO:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_CHINESE);
				case LanguageCode.MAY:
				case LanguageCode.MSA:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_BAHASA_MELAYU);
				case LanguageCode._888:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_888);
				case LanguageCode.GOS:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_GRONINGS);
				case LanguageCode.ALB:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_ALBANIAN);
				case LanguageCode.MKD:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MACEDONIAN);
				case LanguageCode.BOS:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_BOSNIAN);
				case LanguageCode.KAZ:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_KAZAKH);
				case LanguageCode.SMO:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_SAMOAN);
				case LanguageCode.CNR:
					return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_MONTENEGRIN);
			}
			// Any code not matched above, including values outside the enum, is logged and shown
			// as the unknown-language text rather than throwing.
			FSLogger.DebugC("Undefiend Code or Wrong type !!!: %s", FSLogger.GetEnumName(code));
			return ResourceLanguage.Text(ResourceLanguage.TextType.LANGUAGE_UNKNOWN);
		}


		/// <summary>
		/// Element subclass that passes null as the second base argument and whose Update does
		/// nothing.
		/// </summary>
		internal sealed class CacheElement : Element
		{
			public CacheElement(Entity parent)
				: base(parent, null)
			{
			}

			public override void Update()
			{
			}
		}

		/// <summary>
		/// Chooses which extra key the value overload of LaunchSettingApp uses.
		/// </summary>
		public enum RelocateType
		{
			Below,
			None
		}

		/// <summary>
		/// On-disk cache file: its first line is the menu language in effect when it was written,
		/// and the rest is the indented JSON of the whole dictionary.
		/// </summary>
		internal static string CacheFile = DB.PATH_DATA + "/.settingCache";

		/// <summary>
		/// Null means not yet loaded; GetUIJsonCache and SetUIJsonCache load it on demand, and
		/// ClearUIJsonCache and Dispose set it back to null.
		/// </summary>
		internal static Dictionary<string, CacheInfo> jsonCache = null;

		/// <summary>
		/// Guards jsonCache and needToSave across callers, the parallel set tasks and the save
		/// thread.
		/// </summary>
		internal static object cacheLock = new object();

		internal class CacheInfo
		{
			/// <summary>
			/// Element count stored with an id; SetUIJsonCache only schedules a save when this
			/// differs from the stored entry.
			/// </summary>
			public int numOfElement
			{
				get;
				set;
			}

			public string[] jsons
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Stop flag for the save loop, set by Dispose; the loop checks it only after waking from
		/// the semaphore.
		/// </summary>
		private static bool escape = false;

		/// <summary>
		/// Counts pending save requests for the save thread; it starts at 0 and is capped at 10.
		/// </summary>
		private static Semaphore sem = null;

		private static Thread saveTask = null;

		/// <summary>
		/// True while a save is signalled but not yet taken by the save thread, so repeated changes
		/// release the semaphore only once.
		/// </summary>
		private static bool needToSave = false;

		/// <summary>
		/// Called with cacheLock held. It starts the save thread once, then fills jsonCache from
		/// disk, or leaves it empty when the file is missing or was written under another language.
		/// </summary>
		private static void LoadCache()
		{
			if (saveTask == null)
			{
				sem = new Semaphore(0, 10);
				// Nothing calls Dispose, which ends this thread: it runs in the background, so that it does not hold the
				// process after the application has ended.
				saveTask = new Thread((unused) =>
					{
						SaveLater();
						return;
					}) { IsBackground = true };
				saveTask.Start();
			}

			// Set before the file check so that callers always find a dictionary, even when no
			// file exists.
			jsonCache = new Dictionary<string, CacheInfo>();
			if (!FSFile.Exists(CacheFile))
			{
				return;
			}

			using (FSStreamReader fsStreamReader = new FSStreamReader(CacheFile))
			{
				string text = fsStreamReader.ReadLine();
				// A cache written under a different menu language is dropped: its JSON is not
				// read, and an empty dictionary replaces it.
				if (!string.Equals(text, Vconf.GetString("db/menu_widget/language")))
				{
					// ClearUIJsonCache takes cacheLock again, which is allowed because the lock is
					// reentrant on the same thread; it also sets jsonCache to null, so the
					// dictionary is created again after it.
					ClearUIJsonCache();
					jsonCache = new Dictionary<string, CacheInfo>();
					return;
				}
				string s = fsStreamReader.ReadToEnd();
				// The file content after the first line is deserialized as a whole; an exception
				// here reaches GetUIJsonCache, which logs it and returns null.
				jsonCache = JsonConvert.DeserializeObject<Dictionary<string, CacheInfo>>(s);
			}
		}

		/// <summary>
		/// Gives back the stored CacheInfo object itself, not a copy, or null when the id is
		/// missing, when running as PROCESS_NAME, or when loading fails.
		/// </summary>
		internal static CacheInfo GetUIJsonCache(string id)
		{
			if (DB.PACKAGE_NAME == PROCESS_NAME)
			{
				return null;
			}

			try
			{
				lock (cacheLock)
				{
					if (jsonCache == null)
					{
						LoadCache();
					}

					if (jsonCache.ContainsKey(id))
					{
						return jsonCache[id];
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.Error(e);
			}
			return null;
		}

		/// <summary>
		/// The update runs as a parallel task, so it may land after this call returns and a get
		/// that follows right away may still see the old entry.
		/// </summary>
		internal static void SetUIJsonCache(string id, CacheInfo info)
		{
			FSParallelThread.Task(o =>
			{
				FSLogger.DebugC("SetUIJsonCache : %s", id);
				lock (cacheLock)
				{
					if (jsonCache == null)
					{
						LoadCache();
					}

					bool needToRefresh = false;
					// An existing entry is always replaced, but a save is scheduled only when the
					// element count changes. Example: stored count 3 and new count 3 updates
					// memory only; new count 4, or an id never seen before, also wakes the save
					// thread.
					if (jsonCache.ContainsKey(id))
					{
						CacheInfo cacheInfo = jsonCache[id];
						if (info.numOfElement != cacheInfo.numOfElement)
						{
							needToRefresh = true;
						}

						jsonCache[id] = info;
					}
					else
					{
						needToRefresh = true;
						jsonCache.Add(id, info);
					}

					// A save that is already pending will pick up this change too, because the
					// thread copies the dictionary only after it wakes.
					if (needToRefresh && !needToSave)
					{
						needToSave = true;
						sem.Release();
					}
				}
				return null;
			}, null, false, 5000);
		}

		/// <summary>
		/// Loop of the background save thread: wait for a signal, copy the dictionary under the
		/// lock, write the copy outside the lock, then pause.
		/// </summary>
		private static void SaveLater()
		{
			FSThread.SetName("STSave");
			while (!escape)
			{
				sem.WaitOne();
				Dictionary<string, CacheInfo> jsonCacheSave = null;
				lock (cacheLock)
				{
					// Cleared before the copy is taken, so a change made during the write signals
					// a new save instead of being lost.
					needToSave = false;
					if (jsonCache == null || jsonCache.Count == 0)
					{
						// An empty or unloaded cache is not written, so an existing file is left
						// as it is; this is also the path taken after Dispose nulls the cache.
						continue;
					}

					// Shallow copy: the dictionary is new, but it holds the same CacheInfo objects
					// that callers may still have.
					jsonCacheSave = new Dictionary<string, CacheInfo>(jsonCache);
				}

				try
				{
					using (FSStreamWriter fsStreamWriter = new FSStreamWriter(CacheFile))
					{
						// The language is read at write time, and it is what LoadCache compares
						// against the next time the cache is loaded.
						string language = Vconf.GetString("db/menu_widget/language");
						fsStreamWriter.WriteLine(language);
						string s = JsonConvert.SerializeObject(jsonCacheSave, Formatting.Indented);
						FSLogger.DebugC("SetUIJsonCache str : %s", s);
						fsStreamWriter.WriteLine(s);
					}
				}
				catch (Exception e)
				{
					FSLogger.Exception(e);
				}
				// The 500 ms pause lets a burst of changes pile up, so they go out in a single
				// write.
				Thread.Sleep(500);
			}
		}

		/// <summary>
		/// Empties and unloads the cache in memory and deletes the ".1" and ".2" files beside
		/// CacheFile if they exist.
		/// </summary>
		internal static void ClearUIJsonCache()
		{
			lock (cacheLock)
			{
				jsonCache?.Clear();
				jsonCache = null;

				if (File.Exists(CacheFile + ".1"))
					File.Delete(CacheFile + ".1");

				if (File.Exists(CacheFile + ".2"))
					File.Delete(CacheFile + ".2");

				return;
			}
		}

		/// <summary>
		/// Order matters. The cache is nulled first, so the woken thread finds it empty and skips
		/// the write. escape is then set before the release, so the loop ends when it next checks.
		/// Join then waits for the thread to exit.
		/// </summary>
		public static void Dispose()
		{
			lock (cacheLock)
			{
				jsonCache?.Clear();
				jsonCache = null;
			}
			escape = true;
			sem?.Release();
			if (saveTask != null)
			{
				saveTask.Join();
				saveTask = null;
			}
		}

		private static System.Nullable<bool> flagB2BSupport = null;

		/// <summary>
		/// Same read-once pattern as FlagEnergyRegulation: the system info value is cached on the
		/// first successful read, and an exception returns false without caching.
		/// </summary>
		public static bool FlagB2BSupport
		{
			get
			{
				try
				{
					if (!flagB2BSupport.HasValue)
					{
						flagB2BSupport = system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support");
						FSLogger.InfoC("flagSupportLineOut? : %s", flagB2BSupport.Value ? "T" : "F");
					}
					return flagB2BSupport.Value;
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
