// Stand-in for the TV's IoT camera player RTSP transport (Tizen.TV.Service.IoTPlayer.IoTPlayerRtspLowerTransport).
namespace Tizen.TV.Service.IoTPlayer
{
    public enum IoTPlayerRtspLowerTransport
    {
        AUTO
    }
}
