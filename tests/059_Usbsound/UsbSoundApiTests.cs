/*
 * Checks how the USB sound API decodes the device list into records. A semicolon-separated list of
 * colon-separated fields (type, status, volume, product, maker, selected flag) is placed in the
 * native environment, then compared field by field after decoding. With no variable set, the
 * result is a zero count and one blank entry.
 */
using System.Runtime.InteropServices;
using Tizen.TV.Accessory.Usbsound;
using Xunit;

namespace Tests.P059
{
    // The USB sound stand-in reads the connected devices from USBSOUND_DEVICES in the native environment.
    [Collection("Cynara grants")]
    public class UsbSoundApiTests
    {
        /// <summary>
        /// Environment.SetEnvironmentVariable changes only the runtime's managed copy, so libc's
        /// setenv is called to reach native code that reads the variable.
        /// </summary>
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        [Fact]
        public void DeviceListIsDecodedFromTheFixedWidthEntries()
        {
            try
            {
                // The third field becomes VolumeLevel, and the last field, 0 or 1, becomes
                // Selected.
                setenv("USBSOUND_DEVICES", "USB:Connected:12:Sound Bar X:Maker Y:0;Headset:Disconnected:3:Cans:Z:1", 1);
                var devices = UsbSoundApi.UsbSoundServiceGetDeviceListInfo(out int count);
                Assert.Equal(2, count);
                Assert.Equal("USB", devices[0].Type);
                Assert.Equal("Connected", devices[0].ConnectStatus);
                Assert.Equal(12, devices[0].VolumeLevel);
                Assert.Equal("Sound Bar X", devices[0].Product);
                Assert.Equal("Maker Y", devices[0].Manufacturer);
                Assert.False(devices[0].Selected);
                Assert.Equal("Disconnected", devices[1].ConnectStatus);
                Assert.Equal(3, devices[1].VolumeLevel);
                Assert.True(devices[1].Selected);
            }
            finally
            {
                // Unset in finally so the no-device test, which needs the variable absent, passes
                // whatever the test order.
                unsetenv("USBSOUND_DEVICES");
            }
        }

        [Fact]
        public void NoDeviceGivesOneEmptyEntry()
        {
            var devices = UsbSoundApi.UsbSoundServiceGetDeviceListInfo(out int count);
            Assert.Equal(0, count);
            // Even with a count of zero the array holds one entry, so callers must go by count
            // rather than by the array length.
            var only = Assert.Single(devices);
            Assert.Equal("", only.Product);
            Assert.False(only.Selected);
        }
    }
}
