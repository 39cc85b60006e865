/*
 * Plays a notification video muted and in a loop on the main window through the TV media player.
 * Start runs Prepare, which sets the source and awaits PrepareAsync, then Play, which checks that
 * the player is Ready and starts it; Prepared, Started and Playing are raised along that path. A
 * prepare failure is reported through ErrorOccured and rethrown as cancellation, which Start
 * swallows. Errors raised by the player itself, and the Stopped event, are posted to the UI
 * synchronization context. Dispose stops playback before releasing the player, and the members
 * that check for a null player then fail or return early.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Com.Quavilor.TV.NotificationApp;
using Com.Quavilor.TV.NotificationApp.Interfaces;
using Com.Quavilor.TV.NotificationApp.Models;
using Tizen.Multimedia;
using Tizen.TV.FLUX;
using Tizen.TV.Multimedia;
using Tizen.TV.NUI.VideoWindowControl;
using Player = Tizen.TV.Multimedia.Player;
using Rotation = Tizen.TV.FLUX.RotationType;
using TZMultiMediaRotation = Tizen.Multimedia.Rotation;
using Window = Tizen.NUI.Window;

namespace Com.Quavilor.TV.NotificationApp.Video
{
    public class MMVideoPlayer : IVideoPlayer, IDisposable
	{
		public event Action Started;
		public event Action Stopped;
		public event Action<string> ErrorOccured;
		public event Action Prepared;
		public event Action Playing;

		private Player mmPlayer = null;
        private NotificationInfo.Video videoInfo = null;

        /// <summary>
        /// Holds the running prepare only while Prepare is awaiting it; the finally block clears it
        /// again.
        /// </summary>
        private Task prepareTask = null;

		public MMVideoPlayer(NotificationInfo.Video videoInfo)
        {
            if(videoInfo == null)
                throw new ArgumentNullException("videoInfo is null");

            this.videoInfo = videoInfo;

			mmPlayer = new Player();
			mmPlayer.Display = new Display(Window.Instance);
			mmPlayer.IsLooping = true;
			mmPlayer.Muted = true;


			mmPlayer.ErrorOccurred += OnPlayerErrorOccurred;
		}

		public void Dispose()
		{
			Stop();

            this.videoInfo = null;

			if(mmPlayer != null)
			{
				mmPlayer.Dispose();
				mmPlayer.ErrorOccurred -= OnPlayerErrorOccurred;
				mmPlayer = null;
			}
		}

        public void UpdatePosition(Rotation rotationType, UnitPosition unitPosition, UnitSize unitSize)
        {
            var rotation = TZMultiMediaRotation.Rotate0;

            //ioTPlayerDisplayRotation
            switch (rotationType)
            {
                case Rotation.None: rotation = TZMultiMediaRotation.Rotate0; break;
                // The rotation directions are swapped: ClockWise90 maps to Rotate270 and
                // ClockWise270 to Rotate90, and any value not listed keeps Rotate0.
                case Rotation.ClockWise90: rotation = TZMultiMediaRotation.Rotate270; break;
                case Rotation.ClockWise270: rotation = TZMultiMediaRotation.Rotate90; break;
                case Rotation.Flip: rotation = TZMultiMediaRotation.Rotate180; break;
            }
            mmPlayer.DisplaySettings.Rotation = rotation;

            NotiLogger.Error($"ioTPlayer.SetDisplayRotation : {rotation}");
        }

		//<<IVideoPlayer
		public async Task Start(CancellationToken ct)
		{
			try
			{
				NotiLogger.Info($"########### Start Prepare");

                // This plain Exception is not an OperationCanceledException, so it reaches the
                // caller instead of being swallowed below.
                if(mmPlayer == null)
					throw new Exception("mmplayer is null");

				await Prepare(ct);

				await Play(ct);
			}
			catch(OperationCanceledException e)
			{
				// Prepare failures come back as OperationCanceledException after ErrorOccured has
				// been raised, so they end here.
				NotiLogger.Info($"canceled");
			}
		}

		public IntPtr Handle
		{
			get
			{
				if(mmPlayer == null)
					throw new Exception("mmPlayer is not created");

				return mmPlayer.Handle;
			}

		}

		public Type Type
		{
			get
			{
				if(mmPlayer == null)
					throw new Exception("mmPlayer is not created");

				return mmPlayer.GetType();
			}

		}

		//>>IVideoPlayer

		private async Task Prepare(CancellationToken ct)
		{
			// Returning here leaves the player unprepared, so Play later finds it not Ready and
			// reports an invalid state.
			if(mmPlayer == null || videoInfo == null)
			{
				NotiLogger.Error($"Failed to prepare MMPlayer");
				return;
			}

			try
			{
				prepareTask = RunPrepareTask();
				await prepareTask;
				// The token is checked only after preparation finishes, because PrepareAsync
				// itself is not given the token.
				ct.ThrowIfCancellationRequested();
			}
			finally
			{
				prepareTask = null;
			}
		}

		private async Task RunPrepareTask()
		{
			try
			{
				// The stream controls are set before SetSource: the video uses the alternative
				// resource and audio is deactivated.
				mmPlayer.StreamControl.Video.UseAlternativeResource();
				mmPlayer.StreamControl.Audio.Deactivate();
				mmPlayer.SetSource(new MediaUriSource(videoInfo.Uri));

				NotiLogger.Debug($"########### await PrepareAsync");
				await mmPlayer.PrepareAsync();
				Prepared?.Invoke();
			}
			catch(Exception e)
			{
				string str = "Prepare Failed. ";
				NotiLogger.Error($"{str}{e}");
				ErrorOccured?.Invoke($"{str}{e.Message}");
				// Every prepare error is reported through ErrorOccured and then rethrown as
				// cancellation, which lets Start treat it like a cancelled run.
				throw new OperationCanceledException(str, e);
			}
		}

		private async Task Play(CancellationToken ct)
		{
			try
			{
				if(mmPlayer == null)
				{
					NotiLogger.Error("invalid state");
					return;
				}

				await AWaitPrepare();
				ct.ThrowIfCancellationRequested();

				// Play raises ErrorOccured and returns without Started when the player is in any
				// state other than Ready.
				if(mmPlayer.State != PlayerState.Ready)
				{
					ErrorOccured?.Invoke($"Invalid state {mmPlayer.State}");
					return;
				}

				// Started fires before the player starts and Playing after it.
				Started?.Invoke();

				mmPlayer.Start();
				Playing?.Invoke();



			}
			catch(Exception e)
			{
				throw ;
			}

		}

		private async Task AWaitPrepare()
		{
			if(prepareTask != null)
				try
				{
					await prepareTask;
				}
				catch(OperationCanceledException ie)
				{
					prepareTask = null;
				}
		}

		public void Stop()
		{
			if(mmPlayer == null)
				return;

			// Only Playing or Paused leads to a stop; in any other state nothing happens and
			// Stopped is not raised.
			switch(mmPlayer.State)
			{
				case PlayerState.Playing:
				case PlayerState.Paused:
				{
					mmPlayer.Stop();
					// Stopped is posted, so handlers run later on the UI context, not inside Stop.
					AppMain.UISynchronizationContext.Post(_ => {Stopped?.Invoke();}, null);
					break;
				}
			}
		}

		public IVideoWindowControl GetVideoWindowControl()
		{
			// Returns null once the player has been disposed.
			return mmPlayer?.DisplaySettings.GetVideoWindowControl();
		}

		private void OnPlayerErrorOccurred(object sender, PlayerErrorOccurredEventArgs e)
		{
			var reason = e.Error.ToString();

			NotiLogger.Error($"########### error " + reason);

			// Unlike prepare failures, which raise ErrorOccured on the thread that runs the catch,
			// player errors always reach handlers through the UI context.
			AppMain.UISynchronizationContext.Post(_ => {ErrorOccured?.Invoke(reason);}, null);
		}


	}

}
