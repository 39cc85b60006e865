using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Network.Bluetooth;
using Xunit;

namespace Tests.P020
{
    // The product classes check their privileges once, through Cynara: kept away from the tests
    // that change the grants.
    [Collection("Cynara grants")]
    public class BluetoothTests
    {
        private const string Lib = "libcapi-network-bluetooth-tv.so.0";

        [DllImport(Lib, EntryPoint = "tvnative_bt_emit_max_device_connected")]
        private static extern int EmitMaxDeviceConnected(int result, string remoteAddress);

        [DllImport(Lib, EntryPoint = "tvnative_bt_emit_avrcp_ct_volume_changed")]
        private static extern int EmitAvrcpCtVolumeChanged(ushort volume);

        [DllImport(Lib, EntryPoint = "tvnative_bt_emit_avrcp_mute_state_changed")]
        private static extern int EmitAvrcpMuteStateChanged(bool muted);

        [DllImport(Lib, EntryPoint = "tvnative_bt_emit_avrcp_remote_features")]
        private static extern int EmitAvrcpRemoteFeatures(int version, uint features);

        [DllImport(Lib, EntryPoint = "tvnative_bt_emit_hid_battery_status")]
        private static extern int EmitHidBatteryStatus(string remoteAddress, int batteryLevel);

        /// <summary>
        /// Each native code becomes its documented exception; an unknown one is a fatal error.
        /// </summary>
        [Theory]
        [InlineData(BluetoothError.NotEnabled, typeof(BluetoothNotEnabledException))]
        [InlineData(BluetoothError.InvalidParameter, typeof(BluetoothInvalidParameterException))]
        [InlineData(BluetoothError.NowInProgress, typeof(BluetoothInProgressException))]
        [InlineData(BluetoothError.RemoteDeviceNotFound, typeof(BluetoothConnectionNoDeviceException))]
        [InlineData(BluetoothError.NotInitialized, typeof(BluetoothNotAvailableException))]
        [InlineData((BluetoothError)(-7), typeof(BluetoothFatalErrorException))]
        public void ErrorCodeThrowsItsException(BluetoothError error, Type expected)
        {
            Exception e = Record.Exception(() => BluetoothErrorFactory.ThrowBluetoothException((int)error));
            Assert.IsType(expected, e);
        }

        /// <summary>
        /// The adapter is enabled on first use; a value set is read back, and an address the
        /// native side refuses surfaces as an invalid-parameter error.
        /// </summary>
        [Fact]
        public void AdapterStoresSettingAndRefusesEmptyAddress()
        {
            Assert.True(BluetoothProductAdapter.IsBluetoothEnabled);
            BluetoothProductAdapter.BtAdapterSetLpmMbrMode(true);
            BluetoothProductAdapter.BtAdapterGetLpmMbrMode(out bool enabled);
            Assert.True(enabled);

            BluetoothProductAdapter.BtAdapterStartDeviceDiscoveryWithAddress("00:11:22:33:44:55");
            Assert.Throws<BluetoothInvalidParameterException>(() => BluetoothProductAdapter.BtAdapterStartDeviceDiscoveryWithAddress(""));
        }

        /// <summary>
        /// A native callback reaches the handler with its values in the right event args (the
        /// address read out of native memory); the last handler removed unsets the callback.
        /// </summary>
        [Fact]
        public void NativeCallbacksReachHandlers()
        {
            var addresses = new List<string>();
            EventHandler<BtMaxDeviceConnectedArgs> onMax = (s, e) => addresses.Add(e.remote_address);
            BluetoothProductAdapter.BtMaxDeviceConnected += onMax;
            Assert.Equal(1, EmitMaxDeviceConnected(0, "AA:BB:CC:DD:EE:FF"));
            BluetoothProductAdapter.BtMaxDeviceConnected -= onMax;
            Assert.Equal(0, EmitMaxDeviceConnected(0, "00:00:00:00:00:00"));
            Assert.Equal("AA:BB:CC:DD:EE:FF", Assert.Single(addresses));

            var volumes = new List<ushort>();
            EventHandler<BtAvrcpCtVolumeChangedEventArgs> onVolume = (s, e) => volumes.Add(e.volume);
            BluetoothProductAvrcp.BtAvrcpCtVolumeChangedEvent += onVolume;
            EmitAvrcpCtVolumeChanged(42);
            BluetoothProductAvrcp.BtAvrcpCtVolumeChangedEvent -= onVolume;
            Assert.Equal((ushort)42, Assert.Single(volumes));

            var levels = new List<(string, int)>();
            EventHandler<BtHidNotifyBatteryStatusReceivedEventArgs> onBattery =
                (s, e) => levels.Add((Marshal.PtrToStringAnsi(e.battery_status.remote_address), e.battery_status.battery_level));
            BluetoothProductHid._BtHidNotifyBatteryStatusReceivedRequest += onBattery;
            EmitHidBatteryStatus("11:22:33:44:55:66", 80);
            BluetoothProductHid._BtHidNotifyBatteryStatusReceivedRequest -= onBattery;
            Assert.Equal(("11:22:33:44:55:66", 80), Assert.Single(levels));
        }

        /// <summary>
        /// Leaving the remote-features event unsets its own callback, not the mute one.
        /// </summary>
        [Fact]
        public void RemoteFeaturesUnsubscribeKeepsMuteCallback()
        {
            var muted = new List<bool>();
            EventHandler<BtAvrcpMuteStatusChangedEventArgs> onMute = (s, e) => muted.Add(e.mute_status);
            EventHandler<BtAvrcpRemoteFeaturesEventArgs> onFeatures = (s, e) => { };
            BluetoothProductAvrcp.BtAvrcpMuteStatusChanged += onMute;
            BluetoothProductAvrcp.BtAvrcpRemoteFeatures += onFeatures;
            BluetoothProductAvrcp.BtAvrcpRemoteFeatures -= onFeatures;

            Assert.Equal(0, EmitAvrcpRemoteFeatures(0x0106, 1));
            Assert.Equal(1, EmitAvrcpMuteStateChanged(true));
            BluetoothProductAvrcp.BtAvrcpMuteStatusChanged -= onMute;
            Assert.True(Assert.Single(muted));
        }
    }
}
