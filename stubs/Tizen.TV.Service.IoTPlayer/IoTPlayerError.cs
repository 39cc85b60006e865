// Stand-in for the TV's IoT camera player error (Tizen.TV.Service.IoTPlayer.IoTPlayerError).
namespace Tizen.TV.Service.IoTPlayer
{
    public enum IoTPlayerError
    {
        NONE, CONNECTION_FAILED, INVALID_STATE
    }
}
