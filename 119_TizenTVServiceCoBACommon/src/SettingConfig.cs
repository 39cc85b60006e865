/*
 * Reads integer system settings: the constructor builds a fixed table from IntKey to
 * SystemSettingsKey, and GetConfigInt passes the mapped key to SystemSettings.GetValueInt.
 * FSConfigAdapter routes here only IntKey values strictly between SystemSettingKeyStart and
 * SystemSettingKeyEnd, which leaves CountrySetting.
 */
using System.Collections.Generic;
using Tizen.TV.System.Information;

namespace Tizen.TV.Service.CoBA.Common
{
    sealed class SettingConfig
    {
        private Dictionary<FSConfigAdapter.IntKey, SystemSettingsKey> settingIntKey = null;
        public SettingConfig()
        {
            InitializeIntKey();
        }

        public bool GetConfigInt(FSConfigAdapter.IntKey key, out int value)
        {
            value = 0;
            // An unmapped key returns false with value 0, and SystemSettings is never called.
            if (!settingIntKey.ContainsKey(key))
            {
                FSLogger.DebugC("Can't find the settingIntKey: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(key));
                return false;
            }
            var ret = SystemSettings.GetValueInt(settingIntKey[key], out value);
            // Any nonzero result counts as failure, and false is returned.
            if (ret != 0)
            {
                FSLogger.DebugC("Settings.GetValueInt is failed: %d1", ret);
                return false;
            }
            FSLogger.DebugC("GetConfigInt key: %s1 / value: %d1", value, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(settingIntKey[key]));
            return true;
        }

        private void InitializeIntKey()
        {
            // The null check builds the table at most once, so the Add below cannot throw on a
            // duplicate key.
            if (settingIntKey == null)
            {
                settingIntKey = new Dictionary<FSConfigAdapter.IntKey, SystemSettingsKey>();
                settingIntKey.Add(FSConfigAdapter.IntKey.CountrySetting, SystemSettingsKey.SetMenuLanguage);
            }
        }
    }
}
