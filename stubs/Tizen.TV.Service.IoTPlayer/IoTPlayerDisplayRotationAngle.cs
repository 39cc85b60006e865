// Stand-in for the TV's IoT camera player display rotation (Tizen.TV.Service.IoTPlayer.IoTPlayerDisplayRotationAngle).
namespace Tizen.TV.Service.IoTPlayer
{
    public enum IoTPlayerDisplayRotationAngle
    {
        Degree_0, Degree_90, Degree_180, Degree_270
    }
}
