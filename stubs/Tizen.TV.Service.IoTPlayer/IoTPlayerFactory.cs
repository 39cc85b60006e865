// Stand-in for the TV's IoT camera player factory (Tizen.TV.Service.IoTPlayer.IoTPlayerFactory).
namespace Tizen.TV.Service.IoTPlayer
{
    public static class IoTPlayerFactory
    {
        public static IIoTPlayer Create() => new IoTPlayer();
    }
}
