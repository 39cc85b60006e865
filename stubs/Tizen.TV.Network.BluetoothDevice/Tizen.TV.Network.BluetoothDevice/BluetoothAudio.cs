// Stand-in for the TV's Bluetooth audio manager (Tizen.TV.Network.BluetoothDevice.BluetoothAudio): no radio, so
// no speaker was ever connected; connecting finds none and disconnecting leaves none.
using System;
using System.Collections.Generic;

namespace Tizen.TV.Network.BluetoothDevice
{
    public class BluetoothAudio
    {
        private static readonly List<LastBluetoothSpeaker> lastSpeakers = new List<LastBluetoothSpeaker>();

        public event EventHandler<LastBtSpkConnectingStatusChangedEventArgs> LastBluetoothSpeakerConnectingStatusChangedEventHandler;
        public event EventHandler<LastBtSpkInfoChangedEventArgs> LastBluetoothSpeakerInfoChangedEventHandler;
        public event EventHandler<BtSpkInfoChangedEventArgs> BluetoothSpeakerInfoChangedEventHandler;

        public List<LastBluetoothSpeaker> GetLastConnectedSpeakerInfo()
        {
            return new List<LastBluetoothSpeaker>(lastSpeakers);
        }

        public void ConnectLastBluetoothSpeakers(bool showPopup)
        {
            if (lastSpeakers.Count == 0)
            {
                LastBluetoothSpeakerConnectingStatusChangedEventHandler?.Invoke(this, new LastBtSpkConnectingStatusChangedEventArgs(ConnectingStatus.disconnected));
            }
        }

        public void DisconnectLastBluetoothSpeakers()
        {
            lastSpeakers.Clear();
        }
    }
}
