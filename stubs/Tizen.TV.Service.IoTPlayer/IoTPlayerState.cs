// Stand-in for the TV's IoT camera player state (Tizen.TV.Service.IoTPlayer.IoTPlayerState).
namespace Tizen.TV.Service.IoTPlayer
{
    public enum IoTPlayerState
    {
        Null, Init, Prepared, Connected, Started, Stopped, Error
    }
}
