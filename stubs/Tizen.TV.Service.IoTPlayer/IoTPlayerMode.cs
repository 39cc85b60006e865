// Stand-in for the TV's IoT camera player mode (Tizen.TV.Service.IoTPlayer.IoTPlayerMode).
namespace Tizen.TV.Service.IoTPlayer
{
    public enum IoTPlayerMode
    {
        Video
    }
}
