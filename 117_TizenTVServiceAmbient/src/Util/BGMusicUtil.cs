/*
 * Plays one background audio file through a single static TV player and raises an event when
 * playback starts and when it ends. RequestAudioPlay and PlayWithVolumeIncrease each dispose any
 * current player and build a new one on a thread-pool task. Both use the path and looping flag
 * that RequestAudioPlay stored last. Fade-in and fade-out are driven by repeating timers that move
 * the volume in steps of 0.1. DisposePlayer is the one teardown path, and it raises BG_MUSIC_END
 * every time it runs.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Timers;
using System.Threading.Tasks;
using Tizen.Multimedia;

namespace Tizen.TV.Service.Ambient.Util
{
    internal class BGMusicUtil
    {
        /// <summary>
        /// Static, so it is shared by every instance along with the player. It is replaced each
        /// time a new player is built.
        /// </summary>
        private static Tizen.Multimedia.MediaUriSource uriSoruce;
        private static readonly object lockObj = new object();
        static private TV.Multimedia.Player player = null;
        private Timer startPlayTimer;
        private Timer endPlayTimer;

        /// <summary>
        /// Set to true as soon as a player object is constructed, before it is prepared.
        /// DisposePlayer relies on this flag to decide whether there is anything to release.
        /// </summary>
        private static bool isPlayerCreated = false;
        private string audioPath = null;
        private bool isLooping = false;

        public delegate void MusicPlaybackCompleteHandler();
        public event MusicPlaybackCompleteHandler MusicPlaybackCompleted;

        public event EventHandler<ContentAppEventArgs> UtilEventHandler;
        /// <summary>
        /// Checked only by RequestAudioPlay. PlayWithVolumeIncrease does not consult it.
        /// </summary>
        public bool MusicFeasibility { set; get; } = false;
        /// <summary>
        /// Fade-in starts at 0.1 and rises by 0.1 every 100 ms. Full volume is reached after about
        /// nine ticks, or about 0.9 s, and the last step is clamped to 1.
        /// </summary>
        private const float startVolume = 0.1f;  // 초기 볼륨 0.1
        private const int timeInterval = 100; // 0.1 초마다 볼륨 증가 혹은 감소
        private const float volumeInterval = 0.1f;
        /// <summary>
        /// Recorded at the start of a fade-in and used only in log lines.
        /// </summary>
        float currentVolume = 0f;

        public enum E_BG_MUSIC_STATUS
        {
            E_BG_MUSIC_STOP                     = 0,
            E_BG_MUSIC_PLAY                     = 1,
            E_BG_MUSIC_REQUEST_STOP             = 2,
            E_BG_MUSIC_REQUEST_PLAY             = 3
        }

        /// <summary>
        /// Returns at once, and the player work runs on the thread pool. On any failure the error
        /// is logged and DisposePlayer runs, which raises BG_MUSIC_END.
        /// </summary>
        internal void RequestAudioPlay(
            [MarshalAs(UnmanagedType.LPStr)] string bgMusicPath,
            bool isLooping)
        {
            // Stored before the feasibility check, so a later PlayWithVolumeIncrease can still use
            // this path when playback was refused here.
            audioPath = bgMusicPath;
            if (MusicFeasibility == false)
            {
                SerialLog.E("MusicFeasibility == false");
                return;
            }
            //createPlayer for BGMusic

            _ = Task.Run(async () =>
            //run
            {
                try
                {
                    SerialLog.E("audioPath : " + audioPath + " , looping : " + isLooping);
                    //check path & example
                    if (File.Exists(audioPath) == false)
                    {
                        throw new Exception("Invalid Sound file Path (" + audioPath + ")");
                    }

                    // Kept in the field so PlayWithVolumeIncrease reuses the same looping choice.
                    this.isLooping = isLooping;

                    if (null != player)
                    {
                        // DisposePlayer raises BG_MUSIC_END, so subscribers see END for the old
                        // player before START for the new one.
                        DisposePlayer();
                    }

                    uriSoruce = new Tizen.Multimedia.MediaUriSource(audioPath);
                    player = await CreatePreparedPlayerAsync(uriSoruce);
                    player.IsLooping = this.isLooping;
                    player.PlaybackCompleted += OnPlaybackCompleted;
                    player.Start();
                    SendBGMusicPlaybackStatus(true);
                }
                catch (global::System.Exception err)
                {
                    SerialLog.E(err.ToString());
                    // If the path check failed before any player existed, the flag is still false
                    // and this call only raises BG_MUSIC_END.
                    DisposePlayer();
                }
            });
        }

        internal void RequestAudioStop()
        {
            // Clearing the path makes a later PlayWithVolumeIncrease fail its File.Exists check,
            // because File.Exists returns false for null. That call then only disposes and raises
            // END.
            audioPath = null;
            DisposePlayer();
        }

        /// <summary>
        /// Replays the path and looping flag that RequestAudioPlay stored, with a fade-in. The
        /// player starts at its default volume and is set to 0.1 right after Start.
        /// </summary>
        internal void PlayWithVolumeIncrease()
        {
            _ = Task.Run(async () =>
            //run
            {
                try
                {
                    if (File.Exists(audioPath) == false)
                    {
                        throw new Exception(" audio Path is Invalid !!! return !!! ");
                    }

                    SerialLog.E(" Audio Path : " + audioPath);

                    if (null != player)
                    {
                        DisposePlayer();
                    }

                    uriSoruce = new Tizen.Multimedia.MediaUriSource(audioPath);
                    player = await CreatePreparedPlayerAsync(uriSoruce);
                    player.IsLooping = isLooping;
                    player.PlaybackCompleted += OnPlaybackCompleted;
                    player.Start();

                    SendBGMusicPlaybackStatus(true);


                    player.Volume = startVolume;
                    currentVolume = player.Volume;
                    // System.Timers.Timer repeats by default and raises Elapsed on a thread-pool
                    // thread, so OnPlayBgMusic keeps firing until CancelStartPlayTimer stops it.
                    startPlayTimer = new Timer(timeInterval);
                    startPlayTimer.Elapsed += OnPlayBgMusic;
                    startPlayTimer.Start();
                }
                catch (global::System.Exception err)
                {
                    SerialLog.E(err.ToString());
                    DisposePlayer();
                }
            });
        }

        /// <summary>
        /// Only starts the fade-out timer. The actual stop and dispose happen later in
        /// OnStopBgMusic. From full volume it takes about ten ticks of 100 ms.
        /// </summary>
        internal void StopWithVolumeDecrease()
        {
            try
            {
                endPlayTimer = new Timer(timeInterval);
                endPlayTimer.Elapsed += OnStopBgMusic;
                endPlayTimer.Start();
            }
            catch (Exception e)
            {
                SerialLog.E(e.StackTrace);
                DisposePlayer();
            }
        }

        /// <summary>
        /// Captures any ErrorOccurred raised while PrepareAsync runs. When PrepareAsync throws and
        /// such an error was seen, it is rethrown as a message naming that error. Otherwise the
        /// original exception propagates unchanged.
        /// </summary>
        private static async Task PreparePlayerAsync(TV.Multimedia.Player player) // player는 prepare할수 있음
        {
            PlayerError? error = null;

            EventHandler<PlayerErrorOccurredEventArgs> errorHandler = (s, e) =>
            {
                error = e.Error;
            };

            player.ErrorOccurred += errorHandler;

            try
            {
                await player.PrepareAsync();
            }
            catch
            {
                // This error has higher priority than errors thrown from PrepareAsync().
                if (error != null)
                {
                    string msg = string.Format("Failed to prepare the player. Error : {0}.", error);
                    throw new Exception(msg);
                }

                throw;
            }
            finally
            {
                // Unsubscribed in finally, so the handler only lives as long as this call, whether
                // it succeeds or fails.
                player.ErrorOccurred -= errorHandler;
            }
        }

        /// <summary>
        /// Creates the player, sets the flag, sets the source, then prepares. The caller receives a
        /// player that is ready for Start.
        /// </summary>
        private static async Task<TV.Multimedia.Player> CreatePreparedPlayerAsync(Tizen.Multimedia.MediaSource source)
        {
            SerialLog.E("start preparing");

            TV.Multimedia.Player player = new TV.Multimedia.Player();
            SerialLog.E("player creation done");

            lock (lockObj)
            {
                isPlayerCreated = true;
            }

            player.SetSource(source);
            SerialLog.E("set source done");

            await PreparePlayerAsync(player);
            SerialLog.E("player prepare done");
            return player;
        }

        /// <summary>
        /// Does nothing when no player was created, yet still raises BG_MUSIC_END. The player is
        /// stopped when it is Playing, then released in any state and the flag is cleared.
        /// </summary>
        private void DisposePlayer()
        {
            // The lock covers only the flag. The player field itself is read and changed outside
            // it.
            lock (lockObj)
            {
                if (isPlayerCreated == false)
                {
                    SerialLog.E("Player is already disposed");
                    SendBGMusicPlaybackStatus(false);
                    return;
                }
            }
            SerialLog.E("Start dispose player");
            try
            {
                if (null != player)
                {
                    // Stop is only valid while Playing, and Unprepare is skipped when the player
                    // is already Idle. Dispose then runs in every state.
                    if (player.State == Tizen.Multimedia.PlayerState.Playing)
                    {
                        player.Stop();
                    }
                    player.PlaybackCompleted -= OnPlaybackCompleted;
                    if (player.State != Tizen.Multimedia.PlayerState.Idle)
                    {
                        player.Unprepare();
                    }
                    player.Dispose();
                    player = null;
                    lock (lockObj)
                    {
                        isPlayerCreated = false;
                    }
                }
            }
            catch (Exception excep)
            {
                SerialLog.E(excep.Message);
            }
            SerialLog.E("End dispose player");
            // Reached even after an exception in the block above, so every dispose attempt ends
            // with BG_MUSIC_END.
            SendBGMusicPlaybackStatus(false);
        }

        /// <summary>
        /// Fade-in tick handler. For example, at a volume of 0.9, adding 0.1 gives 1.0, which is
        /// allowed when it is not above 1. At the next tick the step would exceed 1, so the timer
        /// is cancelled and the volume is pinned to 1.
        /// </summary>
        private void OnPlayBgMusic(Object source, ElapsedEventArgs e)
        {
            try
            {
                if (player == null)
                {
                    SerialLog.E(" Player is null !!! Stop timer !!! ");
                    CancelStartPlayTimer();
                    return;
                }

                SerialLog.E(" start volume : " + currentVolume.ToString() + " volume : " + player.Volume.ToString());

                if (player.Volume + volumeInterval <= 1)
                {
                    player.Volume = player.Volume + volumeInterval;
                }
                else
                {
                    CancelStartPlayTimer();
                    player.Volume = 1;
                }
            }
            catch (Exception event_exception)
            {
                SerialLog.E(event_exception.ToString());
            }
        }

        private void CancelStartPlayTimer()
        {
            SerialLog.E("Remove Start Play Timer");
            if (startPlayTimer != null)
            {
                startPlayTimer.Stop();
                startPlayTimer.Dispose();
                startPlayTimer = null;
            }
        }

        /// <summary>
        /// Fade-out tick handler. It ends the fade and disposes the player when the player is gone,
        /// is no longer Playing, or would reach zero.
        /// </summary>
        private void OnStopBgMusic(Object source, ElapsedEventArgs e)
        {
            try
            {
                if (player == null)
                {
                    SerialLog.E(" Player is null !!! Stop timer !!! ");
                    CancelEndPlayTimer();
                    DisposePlayer();
                    return;
                }

                SerialLog.E(" Start volume : " + currentVolume.ToString() + " volume : " + player.Volume.ToString());

                if (player.State != Tizen.Multimedia.PlayerState.Playing)
                {
                    SerialLog.E(" bg is not playing state");
                    CancelEndPlayTimer();
                    DisposePlayer();
                    return;
                }

                // For example, the volume goes 0.3, then 0.2, then 0.1. At the next tick 0.1 - 0.1
                // is not above 0, so the timer stops and the player is disposed instead of being
                // set to zero.
                if (player.Volume - volumeInterval > 0)
                {
                    player.Volume = player.Volume - volumeInterval;
                }
                else
                {
                    SerialLog.E(" Stop Timer");
                    CancelEndPlayTimer();
                    DisposePlayer();
                }
            }
            catch (Exception event_exception)
            {
                SerialLog.E(event_exception.ToString());
            }
        }

        private void CancelEndPlayTimer()
        {
            SerialLog.E("Remove End Play Timer");
            if (endPlayTimer != null)
            {
                endPlayTimer.Stop();
                endPlayTimer.Dispose();
                endPlayTimer = null;
            }
        }

        /// <summary>
        /// Forwards the player's completion to MusicPlaybackCompleted. It is detached in
        /// DisposePlayer, so a released player no longer reports completion.
        /// </summary>
        private void OnPlaybackCompleted(object sender, EventArgs e)
        {
            MusicPlaybackCompleted?.Invoke();
        }

        /// <summary>
        /// Maps true to BG_MUSIC_START and false to BG_MUSIC_END, then raises UtilEventHandler on
        /// the calling thread. That thread may be a task or timer thread.
        /// </summary>
        private void SendBGMusicPlaybackStatus(bool playbackStatus)
        {
            EContentAppEvent eventType = playbackStatus ? EContentAppEvent.E_EVENT_BG_MUSIC_START : EContentAppEvent.E_EVENT_BG_MUSIC_END;
            ContentAppEventArgs args = new ContentAppEventArgs();
            args.eventType = eventType;
            UtilEventHandler?.Invoke(this, args);
            SerialLog.E(string.Format("Send [{0}] done", eventType));
        }
    } // end of BGMusicUtil
}
