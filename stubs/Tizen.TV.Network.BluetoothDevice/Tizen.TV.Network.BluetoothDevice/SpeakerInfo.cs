// Stand-in for the TV's Bluetooth speaker description (Tizen.TV.Network.BluetoothDevice.SpeakerInfo).
namespace Tizen.TV.Network.BluetoothDevice
{
    public class SpeakerInfo
    {
        public string Name { get; set; }
        public string IconType { get; set; }
    }
}
