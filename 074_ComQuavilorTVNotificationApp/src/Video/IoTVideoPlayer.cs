/*
 * Plays a notification's video stream through the Tizen IoT player and reports its progress as
 * events. Creating the object builds the player, registers itself as the player's listener and
 * mutes audio. Start only runs Prepare on a background task. The player's state callbacks in
 * ProcessStateEvent then drive the rest: Prepared leads to Connect on the video's Uri, Connected
 * leads to player.Start, and most public events are posted to the UI synchronization context. The
 * last reported state is cached so that Stop can choose its teardown calls, and Dispose removes
 * the listener before releasing the player.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.FLUX;
using Tizen.TV.NUI.VideoWindowControl;
using Tizen.TV.Service.IoTPlayer;
using static Com.Quavilor.TV.NotificationApp.Models.NotificationInfo;

namespace Com.Quavilor.TV.NotificationApp.Video
{
    public class IoTVideoPlayer : Interfaces.IVideoPlayer, IDisposable, IIoTPlayerListener
    {
        public event Action Started;
        public event Action Stopped;
        public event Action<string> ErrorOccured;
        public event Action Prepared;
        public event Action Playing;

        IIoTPlayer ioTPlayer = null;
        Models.NotificationInfo.Video videoInfo = null;

        /// <summary>
        /// Written only by ProcessStateEvent, on whichever thread delivers the callback; it changes
        /// only when the player reports a new state, not when Stop runs.
        /// </summary>
        IoTPlayerState _playerState = IoTPlayerState.Null;

        /// <summary>
        /// The player exists from construction on, so GetVideoWindowControl, Handle and Type work
        /// before Start is called.
        /// </summary>
        public IoTVideoPlayer(Models.NotificationInfo.Video video)
        {
            videoInfo = video;
            CreatePlayer();
        }

        public void Dispose()
        {

            // The listener is unset before disposal so the player stops calling back into this
            // object.
            ioTPlayer?.UnsetListener();
            // A failing player Dispose is logged and swallowed, so both references below are still
            // cleared.
            try
            {
                ioTPlayer?.Dispose();
            }
            catch (Exception ex)
            {
                NotiLogger.Error("Already disposed");
            }
            videoInfo = null;
            ioTPlayer = null;
        }

        public IVideoWindowControl GetVideoWindowControl()
        {
            // Returns null once Dispose has cleared the player.
            return ioTPlayer?.GetVideoWindowControl();
        }

        public void UpdatePosition(RotationType rotationType, UnitPosition unitPosition, UnitSize unitSize)
        {
            // The 90 and 270 cases are swapped and the other two map directly, so RotationType._90
            // becomes Degree_270. Any other value keeps Degree_0.
            IoTPlayerDisplayRotationAngle rotation = IoTPlayerDisplayRotationAngle.Degree_0;

            switch (rotationType)
            {
                case RotationType._0:
                    rotation = IoTPlayerDisplayRotationAngle.Degree_0;
                    break;
                case RotationType._90:
                    rotation = IoTPlayerDisplayRotationAngle.Degree_270;
                    break;
                case RotationType._180:
                    rotation = IoTPlayerDisplayRotationAngle.Degree_180;
                    break;
                case RotationType._270:
                    rotation = IoTPlayerDisplayRotationAngle.Degree_90;
                    break;
                default: break;
            }
            // Requires a live player; after Dispose ioTPlayer is null here.
            ioTPlayer.SetDisplayRotation(rotation);
            NotiLogger.Error($"ioTPlayer.SetDisplayRotation : {rotation}");
        }

        public async Task Start(CancellationToken ct)
        {
            if ( ioTPlayer == null)
            {
                NotiLogger.Error("player is null");
                // After Dispose, a fresh player is built here with the same transport, listener
                // and mute settings.
                CreatePlayer();
            }
            try
            {
                // The returned task completes once Prepare returns, not when playback begins; the
                // rest arrives through ProcessStateEvent. ConfigureAwait(true) resumes on the
                // caller's captured context.
                await Task.Factory.StartNew(() =>
                {
                    if (ioTPlayer == null) return;

                    NotiLogger.Debug("Start Prepare");
                    ioTPlayer.Prepare(IoTPlayerMode.Video);

                    // Cancellation is checked only after Prepare has returned, so it does not undo
                    // a completed Prepare. A token cancelled before the task starts keeps the
                    // delegate from running at all. Either way the exception is caught below, and
                    // the caller sees normal completion.
                    ct.ThrowIfCancellationRequested();

                }, ct).ConfigureAwait(true);
            }
            catch (OperationCanceledException e)
            {
                NotiLogger.Info("Caceled");
            }
        }

        public void Stop()
        {
            if (ioTPlayer == null)
            {
                NotiLogger.Error("Failed to stop. player is null");
                return;
            }
            NotiLogger.Debug("Stop player");
            // Teardown depends on the last reported state. Prepared or Error needs only Unprepare,
            // while Connected, Started or Stopped needs Disconnect before Unprepare. Null or Init
            // needs nothing.
            switch (_playerState)
            {
                case IoTPlayerState.Null:
                case IoTPlayerState.Init:
                    break;
                case IoTPlayerState.Prepared:
                case IoTPlayerState.Error:
                    ioTPlayer.Unprepare();
                    break;
                case IoTPlayerState.Connected:
                case IoTPlayerState.Started:
                case IoTPlayerState.Stopped:
                    ioTPlayer.Disconnect();
                    ioTPlayer.Unprepare();
                    break;
            }
        }

        /// <summary>
        /// Throws when no player exists, for example after Dispose.
        /// </summary>
        public nint Handle
        {
            get
            {
                if (ioTPlayer == null)
                {
                    throw new Exception("ioTPlayer is not created");
                }

                return ioTPlayer.Handle;
            }
        }

        /// <summary>
        /// Gives the runtime type of the player implementation, not of this wrapper.
        /// </summary>
        public Type Type
        {
            get
            {
                if (ioTPlayer == null)
                {
                    throw new Exception("IotPlayer is not created");
                }

                return ioTPlayer.GetType();
            }
        }

        /// <summary>
        /// Non-state player events are only logged.
        /// </summary>
        public void ProcessEvent(IIoTPlayer player, IoTPlayerEvent ev)
        {
            NotiLogger.Debug("IoTPlayerEvent : " + ev.ToString());
        }

        public void ProcessStateEvent(IIoTPlayer player, IoTPlayerState state, IoTPlayerError error)
        {
            if (player == null || this == null)
            {
                NotiLogger.Error("player is null !!");
                return;
            }
            NotiLogger.Error($"state : {state.ToString()} error : {error.ToString()} (ThreadNum : {System.Threading.Thread.CurrentThread.ManagedThreadId})");
                // The state is stored before the error check, so Stop acts on the latest state
                // even when an error came with it.
                _playerState = state;
            // Any error skips the per-state handling below and raises ErrorOccured with the
            // error's name on the UI context.
            if (error != IoTPlayerError.NONE)
            {
                AppMain.UISynchronizationContext.Post(delegate
                {
                    if (this == null)
                    {
                        NotiLogger.Error("invalid state");
                        return;
                    }
                    ErrorOccured?.Invoke(error.ToString());
                }, null);
                return;
            }

            switch (state)
            {
                case IoTPlayerState.Null:
                case IoTPlayerState.Init:
                    {
                        NotiLogger.Info("None/Null");
                        break;
                    }
                case IoTPlayerState.Prepared:
                    {
                        // Unlike the other events, Prepared is raised directly on the callback
                        // thread.
                        Prepared?.Invoke();
                        NotiLogger.Debug("Prepare done. start Connect");
                        try
                        {
                            // If Connect throws, the player is unprepared and ErrorOccured is
                            // posted. error is NONE at this point, so the message carries that
                            // name rather than the exception text.
                            player.Connect(videoInfo.Uri);
                        }
                        catch (Exception ex)
                        {
                            NotiLogger.Error(ex.ToString());
                            player.Unprepare();
                            AppMain.UISynchronizationContext.Post(delegate
                            {
                                if (this == null)
                                {
                                    NotiLogger.Error("invalid state");
                                    return;
                                }
                                ErrorOccured?.Invoke(error.ToString());
                            }, null);
                        }
                        break;
                    }
                case IoTPlayerState.Connected:
                    {
                        // Both Started and player.Start run on the UI context. A failing Start is
                        // only logged and raises no ErrorOccured.
                        AppMain.UISynchronizationContext.Post(delegate
                        {
                            if (this == null)
                            {
                                NotiLogger.Error("invalid state");
                                return;
                            }
                            Started?.Invoke();
                            try
                            {
                                player.Start();
                            }
                            catch (Exception e)
                            {
                                NotiLogger.Error("Failed to start : " + e.ToString());
                            }
                        }, null);
                        break;
                    }
                case IoTPlayerState.Started:
                    {
                        // Playing is forwarded on the UI context.
                        AppMain.UISynchronizationContext.Post(delegate
                        {
                            if (this == null)
                            {
                                NotiLogger.Error("invalid state");
                                return;
                            }
                            Playing?.Invoke();
                        }, null);
                        break;
                    }
                case IoTPlayerState.Stopped:
                    {
                        // Stopped is forwarded on the UI context.
                        AppMain.UISynchronizationContext.Post(delegate
                        {
                            if (this == null)
                            {
                                NotiLogger.Error("invalid state");
                                return;
                            }
                            Stopped?.Invoke();
                        }, null);
                        break;
                    }
                case IoTPlayerState.Error:
                    {
                        // Reached only when the Error state comes with no error code; the player
                        // is unprepared without notifying listeners.
                        player?.Unprepare();
                        break;
                    }
            }
        }

        /// <summary>
        /// The listener is set here, before any Prepare, so the first state callback already
        /// reaches ProcessStateEvent.
        /// </summary>
        void CreatePlayer()
        {
            ioTPlayer = IoTPlayerFactory.Create();
            ioTPlayer.SetRtspLowerTransport(IoTPlayerRtspLowerTransport.AUTO);
            ioTPlayer.SetListener(this);
            ioTPlayer.SetAudioMute(true);
        }
    }
}
