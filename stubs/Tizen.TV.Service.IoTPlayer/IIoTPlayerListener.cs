// Stand-in for the TV's IoT camera player listener (Tizen.TV.Service.IoTPlayer.IIoTPlayerListener).
namespace Tizen.TV.Service.IoTPlayer
{
    public interface IIoTPlayerListener
    {
        void ProcessEvent(IIoTPlayer player, IoTPlayerEvent ev);

        void ProcessStateEvent(IIoTPlayer player, IoTPlayerState state, IoTPlayerError error);
    }
}
