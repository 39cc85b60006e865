// Stand-in for the TV's IoT camera player (Tizen.TV.Service.IoTPlayer): it keeps its settings and moves
// through its states, telling the listener each change; no camera stream is reachable here, so Connect
// ends in the Error state (CONNECTION_FAILED).
using System;
using Tizen.TV.NUI.VideoWindowControl;

namespace Tizen.TV.Service.IoTPlayer
{
    internal class IoTPlayer : IIoTPlayer, IVideoWindowControl
    {
        private IIoTPlayerListener listener;

        public IntPtr Handle => IntPtr.Zero;

        public IoTPlayerState State { get; private set; } = IoTPlayerState.Init;

        public bool AudioMute { get; private set; }

        public IoTPlayerRtspLowerTransport Transport { get; private set; }

        public IoTPlayerDisplayRotationAngle Rotation { get; private set; }

        public (int X, int Y, int Width, int Height) DisplayArea { get; private set; }

        public IntPtr WindowHandle { get; private set; }

        public void SetListener(IIoTPlayerListener listener) => this.listener = listener;

        public void UnsetListener() => listener = null;

        public void SetRtspLowerTransport(IoTPlayerRtspLowerTransport transport) => Transport = transport;

        public void SetAudioMute(bool mute) => AudioMute = mute;

        public void SetDisplayRotation(IoTPlayerDisplayRotationAngle angle) => Rotation = angle;

        public IVideoWindowControl GetVideoWindowControl() => this;

        public void SetDisplayArea(int x, int y, int width, int height) => DisplayArea = (x, y, width, height);

        public void SetEcoreWindowHandle(IntPtr handle) => WindowHandle = handle;

        public void Prepare(IoTPlayerMode mode) => MoveTo(IoTPlayerState.Prepared, IoTPlayerError.NONE);

        public void Unprepare() => MoveTo(IoTPlayerState.Init, IoTPlayerError.NONE);

        public void Connect(string uri) => MoveTo(IoTPlayerState.Error, IoTPlayerError.CONNECTION_FAILED);

        public void Disconnect() => MoveTo(IoTPlayerState.Prepared, IoTPlayerError.NONE);

        public void Start()
        {
            if (State != IoTPlayerState.Connected)
            {
                throw new InvalidOperationException("Not connected: " + State);
            }
            MoveTo(IoTPlayerState.Started, IoTPlayerError.NONE);
        }

        public void Dispose() => State = IoTPlayerState.Null;

        private void MoveTo(IoTPlayerState state, IoTPlayerError error)
        {
            State = state;
            listener?.ProcessStateEvent(this, state, error);
        }
    }
}
