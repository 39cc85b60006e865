/*
 * Plays one video clip URL through a TV multimedia player shown on a NUI window, reporting
 * completion, interruption and errors through PlayFinished on the synchronization context captured
 * at construction. Play creates the player lazily and reuses it across clips. InitPlayer reads the
 * window and scaler only when it creates a player, so SetWindowController and SetScaler must come
 * before the first Play. Prepare only stores the URL that Play then loads, prepares and starts,
 * while Stop keeps the player for reuse and Destroy releases it.
 */
using System;
using System.Threading;
using Tizen.Multimedia;
using Tizen.NUI;

namespace Tizen.TV.System.PAM
{
    internal class VideoClipEngine
    {
        private TV.Multimedia.Player player;
        private Window window;
        private PAMResource scalerType;

        public EventHandler PlayFinished;
        /// <summary>
        /// Captured from the constructing thread; it is null where that thread has no context, so
        /// the engine must be constructed on the GUI thread.
        /// </summary>
        private SynchronizationContext guiCtx;
        private string url;
        private bool muted;
        /// <summary>
        /// The value is kept even when there is no player, and InitPlayer applies it to each new
        /// one.
        /// </summary>
        public bool Muted
        {
            get => muted;
            set
            {
                muted = value;
                if(player != null)
                {
                    player.Muted = value;
                }
            }
        }

        public VideoClipEngine()
        {
            guiCtx = SynchronizationContext.Current;
        }
        /// <summary>
        /// Post queues the action and returns, so PlayFinished runs later on the GUI thread rather
        /// than inside the player callback.
        /// </summary>
        private void DoGUIAction(Action act)
        {
            guiCtx.Post((obj) => { act(); }, null);
        }
        private void InitPlayer()
        {
            if(player == null)
            {
                player = new TV.Multimedia.Player();
                player.PlaybackCompleted += OnPlaybackCompleted;
                player.PlaybackInterrupted += OnPlaybackInterrupted;
                player.ErrorOccurred += OnErrorOccurred;
                player.Display = new Display(window);
                // Only SubScaler1 switches the player to the alternative video resource; any other
                // scaler uses the default one.
                if (scalerType == PAMResource.SubScaler1)
                {
                    player.StreamControl.Video.UseAlternativeResource();
                }
                player.Muted = muted;
            }
        }

        /// <summary>
        /// Disposes the player and detaches the handlers without stopping or unpreparing it first,
        /// for cases where the player is rebuilt from scratch.
        /// </summary>
        private void DestroyPlayer()
        {
            if (player != null)
            {
                player?.Dispose();
                player.PlaybackCompleted -= OnPlaybackCompleted;
                player.PlaybackInterrupted -= OnPlaybackInterrupted;
                player.ErrorOccurred -= OnErrorOccurred;
                player = null;
            }
        }

        private void OnErrorOccurred(object sender, PlayerErrorOccurredEventArgs e)
        {
            Log.Error(Define.LogTag, "" + player.State);
            DoGUIAction(() =>
            {
                PlayFinished?.Invoke(this, e);
            });
        }

        /// <summary>
        /// Unlike completion and errors, an interruption discards the player, so the next Play
        /// builds a new one.
        /// </summary>
        private void OnPlaybackInterrupted(object sender, PlaybackInterruptedEventArgs e)
        {
            Log.Error(Define.LogTag, "" + player.State);
            DestroyPlayer();
            DoGUIAction(()=> {
                PlayFinished?.Invoke(this, e);
            });
        }

        private void OnPlaybackCompleted(object sender, EventArgs e)
        {
            Log.Info(Define.LogTag, "" + player.State);
            DoGUIAction(() =>
            {
                PlayFinished?.Invoke(this, e);
            });
        }

        public void SetScaler(PAMResource scalerType)
        {
            this.scalerType = scalerType;
        }

        /// <summary>
        /// Stops, unprepares and disposes in that order, skipping the steps the current state does
        /// not need, and does nothing when there is no player.
        /// </summary>
        public void Destroy()
        {
            if (player?.State == PlayerState.Playing || player?.State == PlayerState.Paused)
            {
                player.Stop();
            }
            if (player != null && player.State != PlayerState.Idle)
            {
                player.Unprepare();
            }
            player?.Dispose();

            player = null;
        }

        /// <summary>
        /// Brings a playing or paused player back to idle but keeps it; a ready or idle player is
        /// left as it is.
        /// </summary>
        public void Stop()
        {
            if (player == null)
                return;

            if (player.State == PlayerState.Playing || player.State == PlayerState.Paused)
            {
                player.Stop();
                player.Unprepare();

            }
            Log.Info(Define.LogTag, "[" + player.State + "]stop done");
        }

        /// <summary>
        /// Requires a player created by an earlier Play.
        /// </summary>
        public void Pause()
        {
            player.Pause();
        }

        /// <summary>
        /// A ready player is unprepared so a new source can be set. If SetSource still throws
        /// InvalidOperationException because a source is already set, the player is rebuilt and the
        /// source is set again.
        /// </summary>
        public void Play()
        {
            if (player == null)
            {
                InitPlayer();
            }
            if (player.State == PlayerState.Ready)
            {
                player.Unprepare();
            }
            try
            {
                player.SetSource(new MediaUriSource(url));
            }
            catch (InvalidOperationException e)
            {
                // There's already filled source, destroy and re-create player to clean up
                Log.Error(Define.LogTag, "[" + player.State + "]" + e.Message);
                DestroyPlayer();
                InitPlayer();
                player.SetSource(new MediaUriSource(url));
            }

            // Wait blocks the caller until preparation ends, and a failure surfaces as an
            // AggregateException from Wait.
            player.PrepareAsync().Wait();
            Log.Info(Define.LogTag, "prepare done");
            player.Start();

        }
        public void SetWindowController(WindowController windowController)
        {
            window = windowController.GetWindow();
        }

        /// <summary>
        /// Only stores the URL; Play reads it when it sets the source.
        /// </summary>
        internal void Prepare(string clipUrl)
        {
            url = clipUrl;
        }
    }
}
