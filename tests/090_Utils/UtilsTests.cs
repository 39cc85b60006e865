using System;
using Tizen.TV.Android.Utils;
using Xunit;

namespace Tests.P090
{
    public class AppMgtChannelTests
    {
        [Fact]
        public void ChannelInitOnBoardWithoutAndroidIsNotSupported()
        {
            // This machine's system info holds no android_on_tizen feature: it is no Android TV board.
            Assert.Throws<NotImplementedException>(() => AppMgtChannel.ChannelInit());
        }
    }

    public class ConfigManagerTests
    {
        [Fact]
        public void MultiViewAllowListIsEmptyWithoutAndroidApps()
        {
            Assert.Empty(ConfigManager.GetAllowList(ConfigManager.AllowListType.MultiView));
            Assert.False(ConfigManager.IsMultiviewSupportAndroidApp("com.example.android"));
        }
    }
}
