// Stand-in for the TV's record of a last connected Bluetooth speaker (Tizen.TV.Network.BluetoothDevice.LastBluetoothSpeaker).
namespace Tizen.TV.Network.BluetoothDevice
{
    public class LastBluetoothSpeaker
    {
        public SpeakerInfo Info { get; set; } = new SpeakerInfo();
    }
}
