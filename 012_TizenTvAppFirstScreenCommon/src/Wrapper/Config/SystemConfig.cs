/*
 * Reads platform information for keys that ConfigAdapter routes to its SystemInfo ranges. Four
 * tables, built once in the constructor, translate adapter keys: the bool, int and string tables
 * map to SystemInfoKeye values read through system_info, and a separate int table maps to string
 * feature keys read through the custom getters of system_info. A key missing from the relevant
 * table gives false with a default value, while a found key is read, logged and reported as true.
 * Nothing here catches exceptions from system_info, so any exception propagates through
 * ConfigAdapter to its caller.
 */
using System.Collections.Generic;
using Tizen.TV.System.Config;


namespace Tizen.Tv.App.FirstScreen.Common.Wrapper.Config
{
    public sealed class SystemConfig
    {
        Dictionary<ConfigAdapter.EBoolKey, SystemInfoKeye> systemBoolKey = null;
        Dictionary<ConfigAdapter.EIntKey, SystemInfoKeye> systemIntKey = null;
        Dictionary<ConfigAdapter.EStrKey, SystemInfoKeye> systemStrKey = null;
        /// <summary>
        /// These int keys are looked up by string name through GetCustomInt or GetCustomBoolean
        /// instead of by a SystemInfoKeye value.
        /// </summary>
        Dictionary<ConfigAdapter.EIntKey, string> fmsIntKey = null;

        public SystemConfig()
        {
            InitializeBoolKey();
            InitializeIntKey();
            InitializeStrKey();
            InitializeFMSIntKey();
        }

        public bool GetConfigBool(ConfigAdapter.EBoolKey key, out bool value)
        {
            value = false;
            if (!systemBoolKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the systemBoolKey: " + key.ToString());
                return false;
            }
            value = system_info.GetBoolean(systemBoolKey[key]);
            Logger.Debug("GetConfigBool key: " + systemBoolKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }


        public bool GetConfigInt(ConfigAdapter.EIntKey key, out int value)
        {
            value = 0;

            // The custom table is checked before systemIntKey, so a key present in both tables
            // would be read through the custom path; at present the two tables share no key.
            if (fmsIntKey.ContainsKey(key))
            {
                // VoiceRecognitionSupported is read as a custom boolean and reported as 1 for true
                // and 0 for false. Every other custom key, which here means only DdrMemorySize, is
                // read as an int.
                if ( key == ConfigAdapter.EIntKey.VoiceRecognitionSupported )
                {
                    bool voice = system_info.GetCustomBoolean(fmsIntKey[key]);
                    value = voice ? 1 : 0;
                }
                else
                {

                    value = system_info.GetCustomInt(fmsIntKey[key]);
                }
                Logger.Debug(string.Format("GetConfigInt key: {0} / value: {1}", fmsIntKey[key], value));
                return true;
            }

            // Example: NumberOfTuner (65) is in systemIntKey and is read with GetInt. A
            // SystemInfo-range value with no entry, such as 64, ends here with false and value 0.
            if (!systemIntKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the systemIntKey: " + key.ToString());
                return false;
            }

            value = system_info.GetInt(systemIntKey[key]);
            Logger.Debug("GetConfigInt  key: " + systemIntKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        public bool GetConfigStr(ConfigAdapter.EStrKey key, out string value)
        {
            value = "";
            if (!systemStrKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the systemStrKey: " + key.ToString());
                return false;
            }

            value = system_info.GetString(systemStrKey[key]);
            Logger.Debug("GetConfigStr   key: " + systemStrKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        #region Initialize configuration key
        /// <summary>
        /// The table maps all four bool members between SystemInfoKeyStart and SystemInfoKeyEnd, so
        /// every SystemInfo bool key that ConfigAdapter forwards is found.
        /// </summary>
        private void InitializeBoolKey()
        {
            if (systemBoolKey != null)
                return;

            systemBoolKey = new Dictionary<ConfigAdapter.EBoolKey, SystemInfoKeye>();
            systemBoolKey.Add(ConfigAdapter.EBoolKey.HotelDataReset, SystemInfoKeye.UseHtldataReset);
            systemBoolKey.Add(ConfigAdapter.EBoolKey.HotelMenuDisplay, SystemInfoKeye.UseHtldataMenuDisp);
            systemBoolKey.Add(ConfigAdapter.EBoolKey.AppsDownloadable, SystemInfoKeye.AppsDownloadable);
            systemBoolKey.Add(ConfigAdapter.EBoolKey.UsbEnable, SystemInfoKeye.UsbEnable);
        }

        /// <summary>
        /// VoiceRecognitionSupported and DdrMemorySize are absent because GetConfigInt serves them
        /// from fmsIntKey. Dictionary.Add throws if the same key is added twice to one table.
        /// </summary>
        private void InitializeIntKey()
        {
            if (systemIntKey != null)
                return;

            systemIntKey = new Dictionary<ConfigAdapter.EIntKey, SystemInfoKeye>();
            systemIntKey.Add(ConfigAdapter.EIntKey.InfoLinkServerType, SystemInfoKeye.InfolinkServerType);
            systemIntKey.Add(ConfigAdapter.EIntKey.NumberOfTuner, SystemInfoKeye.NumberOfTuner);
            systemIntKey.Add(ConfigAdapter.EIntKey.NumberOfDtv, SystemInfoKeye.NumberOfDtv);
            systemIntKey.Add(ConfigAdapter.EIntKey.NumberOfAtv, SystemInfoKeye.NumberOfAtv);
            systemIntKey.Add(ConfigAdapter.EIntKey.ErrorPopupOnOff, SystemInfoKeye.ErrorPopupOnOff);
            systemIntKey.Add(ConfigAdapter.EIntKey.RegionKindEnum, SystemInfoKeye.RegionKindEnum);
            systemIntKey.Add(ConfigAdapter.EIntKey.VirtualChannelSupport, SystemInfoKeye.VirtualChannelSupport);
            systemIntKey.Add(ConfigAdapter.EIntKey.NumberOfDisplay, SystemInfoKeye.NumberOfDisplay);
            systemIntKey.Add(ConfigAdapter.EIntKey.PlatformSmartType, SystemInfoKeye.PlatformSmartType);
            systemIntKey.Add(ConfigAdapter.EIntKey.GameMode, SystemInfoKeye.GameMode);
        }


        private void InitializeFMSIntKey()
        {
            if (fmsIntKey != null)
                return;

            fmsIntKey = new Dictionary<ConfigAdapter.EIntKey, string>();
            fmsIntKey.Add(ConfigAdapter.EIntKey.VoiceRecognitionSupported, "com.quavilor/featureconf/voice.voice_recognition_support");
            fmsIntKey.Add(ConfigAdapter.EIntKey.DdrMemorySize, "com.quavilor/featureconf/ddr_memory_size");
        }

        /// <summary>
        /// PluginPath maps to UsbPluginpath, and the other three string keys map to values of the
        /// same name.
        /// </summary>
        private void InitializeStrKey()
        {
            if (systemStrKey != null)
                return;

            systemStrKey = new Dictionary<ConfigAdapter.EStrKey, SystemInfoKeye>();
            systemStrKey.Add(ConfigAdapter.EStrKey.SwVersion, SystemInfoKeye.SwVersion);
            systemStrKey.Add(ConfigAdapter.EStrKey.SwVersionModel, SystemInfoKeye.SwVersionModel);
            systemStrKey.Add(ConfigAdapter.EStrKey.BuildString, SystemInfoKeye.BuildString);
            systemStrKey.Add(ConfigAdapter.EStrKey.PluginPath, SystemInfoKeye.UsbPluginpath);
        }
        #endregion Initialize configuration key
    }
}
