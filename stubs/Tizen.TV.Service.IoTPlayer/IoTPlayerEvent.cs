// Stand-in for the TV's IoT camera player event (Tizen.TV.Service.IoTPlayer.IoTPlayerEvent).
namespace Tizen.TV.Service.IoTPlayer
{
    public enum IoTPlayerEvent
    {
        None
    }
}
