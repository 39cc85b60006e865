/*
 * Checks that no Android app id is current while nothing is shown (an empty string). Also checks
 * that the APK package lookup refuses an empty path and is unimplemented for a real one.
 */
using System;
using Tizen.TV.Application.Android;
using Xunit;
using AppContext = Tizen.TV.Application.Android.AppContext;

namespace Tests.P092
{
    public class AndroidTests
    {
        [Fact]
        public void NoAndroidAppIsCurrentWhileTheLauncherIsNotShown()
        {
            Assert.Equal(string.Empty, AppContext.GetCurrentAndroidApplicationId());
        }

        [Fact]
        public void PackageServiceOnBoardWithoutAndroidIsNotSupported()
        {
            Assert.Throws<ArgumentException>(() => PackageService.GetApkPackageName(""));
            Assert.Throws<NotImplementedException>(() => PackageService.GetApkPackageName("/tmp/p092.apk"));
        }
    }
}
