/*
 * Reads integer system settings for keys that ConfigAdapter routes to the SystemSetting range.
 * Each adapter key is translated through a fixed table to a SystemSettingsKey; CountrySetting,
 * mapped to TizenLocale, is the only entry.
 */
using System.Collections.Generic;
using Tizen.TV.System.Information;


namespace Tizen.Tv.App.FirstScreen.Common.Wrapper.Config
{
    public sealed class SettingConfig
    {
        Dictionary<ConfigAdapter.EIntKey, SystemSettingsKey> settingIntKey = null;

        public SettingConfig()
        {
            InitializeIntKey();
        }

        public bool GetConfigInt(ConfigAdapter.EIntKey key, out int value)
        {
            value = 0;
            if (!settingIntKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the settingIntKey: " + key.ToString());
                return false;
            }

            // GetValueInt reports success as 0. Any other status is logged and gives false, and
            // value then holds whatever the call wrote rather than the 0 set above.
            int ret = SystemSettings.GetValueInt(settingIntKey[key], out value);
            if (ret != 0)
            {
                Logger.Debug("Settings.GetValueInt is failed: " + ret.ToString());
                return false;
            }
            Logger.Debug("GetConfigInt key: " + settingIntKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        #region Initialize configuration key
        private void InitializeIntKey()
        {
            // The null guard builds the table only once; the constructor is its only caller.
            if (settingIntKey != null)
                return;

            settingIntKey = new Dictionary<ConfigAdapter.EIntKey, SystemSettingsKey>();

            settingIntKey.Add(ConfigAdapter.EIntKey.CountrySetting, SystemSettingsKey.TizenLocale);
        }
        #endregion Initialize configuration key
    }
}
