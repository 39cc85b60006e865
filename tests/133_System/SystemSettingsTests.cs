/*
 * Checks that two SystemSettingsKey names reach the same setting: a callback on
 * SYSTEM_SETTINGS_KEY_COMSS_ATOKEN fires once and reads back a value set through
 * AccountAccessToken. It also checks that ResetNotiAnyUserDataReset and ResetNotiOldNotiExist are
 * separate settings.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.System.Information;
using Xunit;

namespace Tests.P133
{
    public class SystemSettingsTests
    {
        [Fact]
        public void AppKeyNamesReachTheSettingsTheyName()
        {
            var changed = new List<SystemSettingsKey>();
            system_settings_changed_cb callback = (key, userData) => changed.Add(key);

            // The check on changed runs right after SetValueString with no wait, so the callback
            // must have run by then.
            Assert.Equal(0, SystemSettings.SetChangedCb(SystemSettingsKey.SYSTEM_SETTINGS_KEY_COMSS_ATOKEN, callback, IntPtr.Zero));
            Assert.Equal(0, SystemSettings.SetValueString(SystemSettingsKey.AccountAccessToken, "token-1"));
            Assert.Equal(0, SystemSettings.GetValueString(SystemSettingsKey.SYSTEM_SETTINGS_KEY_COMSS_ATOKEN, out string token));
            Assert.Equal("token-1", token);
            Assert.Equal(new[] { SystemSettingsKey.SYSTEM_SETTINGS_KEY_COMSS_ATOKEN }, changed);
            SystemSettings.UnsetChangedCb(SystemSettingsKey.SYSTEM_SETTINGS_KEY_COMSS_ATOKEN);

            // Keys the list lacked are keys of their own, not another setting.
            SystemSettings.GetValueInt(SystemSettingsKey.ResetNotiOldNotiExist, out int before);
            // Writing before + 1 to the other key would show up in the second read if both names
            // reached one setting.
            Assert.Equal(0, SystemSettings.SetValueInt(SystemSettingsKey.ResetNotiAnyUserDataReset, before + 1));
            SystemSettings.GetValueInt(SystemSettingsKey.ResetNotiOldNotiExist, out int after);
            Assert.Equal(before, after);
        }
    }
}
