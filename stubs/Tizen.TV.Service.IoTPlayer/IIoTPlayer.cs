// Stand-in for the TV's IoT camera player (Tizen.TV.Service.IoTPlayer.IIoTPlayer).
using System;
using Tizen.TV.NUI.VideoWindowControl;

namespace Tizen.TV.Service.IoTPlayer
{
    public interface IIoTPlayer : IDisposable
    {
        IntPtr Handle { get; }

        void SetListener(IIoTPlayerListener listener);

        void UnsetListener();

        void SetRtspLowerTransport(IoTPlayerRtspLowerTransport transport);

        void SetAudioMute(bool mute);

        void SetDisplayRotation(IoTPlayerDisplayRotationAngle angle);

        IVideoWindowControl GetVideoWindowControl();

        void Prepare(IoTPlayerMode mode);

        void Unprepare();

        void Connect(string uri);

        void Disconnect();

        void Start();
    }
}
