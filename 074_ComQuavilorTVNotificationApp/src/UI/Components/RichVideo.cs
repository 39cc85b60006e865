/*
 * Shows a notification's video inside a layout: a loading circle first, then a live player view,
 * with a thumbnail image as the fallback when there is no video or playback fails. Start arms a
 * one-second timer whose tick creates an IoT or MM player, arms a 30-second watchdog and starts
 * playback asynchronously. The player's Started, Playing and ErrorOccured events then move
 * PlayerState forward, or back to Stopped. Video is drawn either as a texture in a VideoImageView
 * or through the TV window in a VideoCanvasView, chosen once in the constructor. RemovePlayer is
 * the shared teardown for stop, dispose, timeout and fallback.
 */
using System.Threading;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Com.Quavilor.TV.NotificationApp.Interfaces;
using Timer = Tizen.NUI.Timer;

namespace Com.Quavilor.TV.NotificationApp.UI.Components
{
    public class RichVideo : Layout
    {
        /// <summary>
        /// Start sets Preparing, the player's Started event sets Prepared and its Playing event
        /// sets Playing. RemovePlayer and the error path set Stopped.
        /// </summary>
        public enum State
        {
            Stopped,
            Preparing,
            Prepared,
            Playing
        }
        /// <summary>
        /// Watchdog period: if the player has not raised Playing within 30,000 ms of StartVideo,
        /// the player is torn down and the thumbnail is shown.
        /// </summary>
        private const int PLAYER_CONNECTION_TIMEOUT_MS = 30000;
        internal IVideoPlayer player;

        private Models.NotificationInfo.Video videoInfo = null;

        public State PlayerState { get; private set; } = State.Stopped;

        private VideoCanvasView videoCanvasView ;
        private VideoImageView videoImageView ;
        internal FluxView videoView = null;
        private Loading loadingCircle = null;

        private CancellationTokenSource playCts = null;
        private Timer prepareVideoTimer = null;
        private Timer stateCheckTimer = null;

        /// <summary>
        /// A null value is logged and stored as a single space, so ShowThumbnailImage never assigns
        /// null to the image's ResourceUrl.
        /// </summary>
        public string ThumbnailUrl
        {
            get
            {
                return thumnailUrl;
            }
            set
            {
                if (value is null)
                {
                    NotiLogger.Warn("Thumbnail is null!!");
                    thumnailUrl = " ";
                }
                else
                {
                    thumnailUrl = value;
                }
            }
        }

        /// <summary>
        /// True means video frames are rendered into a VideoImageView texture. False means the
        /// player draws into the TV window, and this layout only tells it where. The value is fixed
        /// for the lifetime of the object.
        /// </summary>
        private readonly bool bVideoImageMode = false;
        private ImageBox thumbnailView = null;
        private string thumnailUrl = " ";
            

        private Layout loadingCirclLayout = null;

        /// <summary>
        /// The videoTexturing flag only takes effect for IoT videos; every other type is forced
        /// into texture mode.
        /// </summary>
        public RichVideo(Models.NotificationInfo.Video videoInfo, bool videoTexturing = false)
            : base(LayoutTypes.ShortcutPrev)
        {
            this.videoInfo = videoInfo;
            BackgroundColor = new Color(0.0f,0.0f, 0.0f, 0.25f);

            if(videoInfo.Type == Models.NotificationInfo.Video.VideoType.IoT)
            {
                bVideoImageMode = videoTexturing;
            }
            else
            {
                //Video use texture mode all time.
                bVideoImageMode = true;
            }
        }

        /// <summary>
        /// Only window mode needs this. It passes the current rotation and this layout's unit
        /// position and size to the player, so its separate video window lines up with the layout.
        /// Texture mode returns early because its image view is a child of this layout.
        /// </summary>
        public void UpdateVideoPosition()
        {
            if (bVideoImageMode || player == null)
                return;

            NotiLogger.Error(
                $"rotationType:{RotateManager.Current.CurrentRotationType}, " +
                $"ScreenPosition:{ScreenPosition.X},{ScreenPosition.Y}, " +
                $"WorldPosition:{WorldPosition.X},{WorldPosition.Y}" +
                $"unitSize:{Size2D.Width},{Size2D.Height}");

            player.UpdatePosition(RotateManager.Current.CurrentRotationType, UnitPosition, UnitSize);
        }

        public void Start()
        {
            // With no video to play, only the thumbnail is shown and PlayerState stays Stopped.
            if (videoInfo is null)
            {
                ShowThumbnailImage();
                return;
            }

            NotiLogger.Info("Start");
            EnableProgressCircle();
            // Player creation is deferred by one second through the prepare timer. PlayerState
            // stays Preparing until the player reports Started or the flow fails.
            StartPrepareVideoTimer();
            PlayerState = State.Preparing;
        }

        /// <summary>
        /// Each state releases only what it holds. Preparing may already hold a player once the
        /// prepare timer has fired, so it is removed there.
        /// </summary>
        public void Stop()
        {
            switch (PlayerState)
            {
                case State.Stopped:
                    break;
                case State.Preparing:
                    DisableProgressCircle();
                    UnsetPrepareTimer();
                    RemovePlayer();
                    break;
                case State.Prepared:
                case State.Playing:
                    // The player is stopped but not disposed. Its views and event subscriptions
                    // stay in place, and PlayerState is left unchanged.
                    UnsetPrepareTimer();
                    player.Stop();
                    break;
            }
        }

        /// <summary>
        /// Releases the prepare timer and the player (which also clears the watchdog and cancels
        /// playback), then the thumbnail and loading circle. This detaches the timers and player
        /// events before the base view is disposed.
        /// </summary>
        protected override void Dispose(DisposeTypes types)
        {
            PlayerState = State.Stopped;
            UnsetPrepareTimer();
            RemovePlayer();
            RemoveThumbnailImage();
            videoInfo = null;

            if (loadingCircle != null)
            {
                loadingCircle.Hide();
                loadingCircle.UnparentAndDispose();
                loadingCircle = null;
            }

            base.Dispose(types);
        }

        /// <summary>
        /// OnPrepareTimer returns false, so this one-second timer fires once. UnsetPrepareTimer
        /// then detaches and disposes it.
        /// </summary>
        private void StartPrepareVideoTimer()
        {
            prepareVideoTimer = new Timer(1000);
            prepareVideoTimer.Tick += OnPrepareTimer;
            prepareVideoTimer.Start();
        }

        private void UnsetPrepareTimer()
        {
            if (prepareVideoTimer == null)
                return;

            prepareVideoTimer.Stop();
            prepareVideoTimer.Tick -= OnPrepareTimer;
            prepareVideoTimer.Dispose();
            prepareVideoTimer = null;
        }

        /// <summary>
        /// Returning false tells the NUI Timer not to repeat. UnsetPrepareTimer drops the timer, so
        /// Stop and Dispose find nothing left to release.
        /// </summary>
        private bool OnPrepareTimer(object source, Timer.TickEventArgs e)
        {
            StartVideo();
            UnsetPrepareTimer();
            return false;
        }

        /// <summary>
        /// The await on player.Start is not observed by any caller. Cancellation comes from
        /// RemovePlayer cancelling playCts, and results arrive through the player's events rather
        /// than through this method.
        /// </summary>
        private async void StartVideo()
        {
            NotiLogger.Info($"Uri : {videoInfo.Uri}");
            CreateVideoPlayer();
            StartPlayerStateCheckTimer();

            // A fresh token source is made for each start; RemovePlayer cancels and drops it.
            playCts = new CancellationTokenSource();
            // The window position is set before playback begins; in texture mode this call returns
            // at once.
            UpdateVideoPosition();          
            await player.Start(playCts.Token);            
        }

        /// <summary>
        /// Reuses an existing player; otherwise it picks the implementation from the video type and
        /// hooks its three events. It then prepares the output: either a texture view bound to the
        /// player's type and handle, or the native window handle given to the player's window
        /// control.
        /// </summary>
        private void CreateVideoPlayer()
        {
            if (player != null) return;

            switch (videoInfo.Type)
            {
                case Models.NotificationInfo.Video.VideoType.IoT:
                    player = new Video.IoTVideoPlayer(videoInfo);
                    break;

                case Models.NotificationInfo.Video.VideoType.MM:
                    player = new Video.MMVideoPlayer(videoInfo);
                    break;
            }

            // Any type other than IoT or MM leaves player null.
            if (player is null)
            {
                NotiLogger.Error("player is null ");
                return;
            }

            player.Started     += OnPlayerStarted;
            player.Playing     += OnPlayerPlaying;
            player.ErrorOccured  += OnPlayerErrorOccured;

            if(bVideoImageMode)
            {
                videoView = CreateVideoImageView();
                NotiLogger.Error($"videoView:{videoView}");
            }
            else
            {
                player.GetVideoWindowControl().SetEcoreWindowHandle(TVWindow.GetWindowHandle(Window.Instance));
            }
        }

        private void StartPlayerStateCheckTimer()
        {
            if (stateCheckTimer != null)
                return;

            stateCheckTimer = new Timer(PLAYER_CONNECTION_TIMEOUT_MS);
            stateCheckTimer.Tick += OnPlayerStateCheckTimerTick;
            stateCheckTimer.Start();
        }

        private void UnsetPlayerStateCheckTimer()
        {
            if (stateCheckTimer == null)
                return;

            stateCheckTimer.Stop();
            stateCheckTimer.Tick -= OnPlayerStateCheckTimerTick;
            stateCheckTimer.Dispose();
            stateCheckTimer = null;
        }

        /// <summary>
        /// Fires once, 30 s after StartVideo, unless Playing arrived first. The player is removed
        /// first so its late events are no longer handled, then the normal error path shows the
        /// thumbnail.
        /// </summary>
        private bool OnPlayerStateCheckTimerTick(object source, Timer.TickEventArgs e)
        {
            string reason = "The Connection timeout or the response is not valid";
            NotiLogger.Error(reason);
            UnsetPlayerStateCheckTimer();
            RemovePlayer();
            OnPlayerErrorOccured(reason);
            return false;
        }

        /// <summary>
        /// In window mode the canvas view is created only now that the player has started. In
        /// texture mode videoView was already made in CreateVideoPlayer.
        /// </summary>
        private void OnPlayerStarted()
        {
            PlayerState = State.Prepared;
            NotiLogger.Error("Start");
            if(!bVideoImageMode)
            {
                videoView = CreateVideoCanvasView();
            }

            NotiLogger.Error($"videoView:{videoView}");
            // The view is sized and added hidden. It becomes visible only in OnPlayerPlaying, so
            // the loading circle and thumbnail stay in front until playback begins.
            videoView.UnitSize = new UnitSize(44, 25);
            videoView.Hide();
            Add(videoView);
        }

        /// <summary>
        /// Playing ends the watchdog. If Playing is raised without a prior Started, the view may be
        /// missing or unparented, so it is created or added here. Only then are the loading circle
        /// and thumbnail removed and the view shown.
        /// </summary>
        private void OnPlayerPlaying()
        {
            PlayerState = State.Playing;
            UnsetPlayerStateCheckTimer();

            if (videoView is null)
            {
                videoView = CreateVideoCanvasView();
                videoView.UnitSize = new UnitSize(44, 25);
            }

            if (videoView.GetParent() is null)
            {
                Add(videoView);
            }

            DisableProgressCircle();
            RemoveThumbnailImage();
            videoView.Show();
        }

        /// <summary>
        /// ShowThumbnailImage calls RemovePlayer, so an error also tears down the player and its
        /// views; the next Start builds a new player.
        /// </summary>
        private void OnPlayerErrorOccured(string reason)
        {
            NotiLogger.Error(reason);

            PlayerState = State.Stopped;

            UnsetPlayerStateCheckTimer();
            DisableProgressCircle();
            ShowThumbnailImage();
        }

        private void OnThumbnailImageLoad(object sender, System.EventArgs e)
        {
            var image = sender as ImageBox;

            if (image is null)
            {
                NotiLogger.Error("imageView is null!");
                return;
            }

            NotiLogger.Info($"ThumbnailImageLoad Status : {image.LoadingStatus}");

            // The Defualt status is handled like Success. Only Failed, or any other status,
            // removes the image and calls DrawNotAvailableText.
            switch (image.LoadingStatus)
            {
                case ImageBox.LoadingStatusTypes.Success:
                case ImageBox.LoadingStatusTypes.Defualt:
                    OnThumbnailLoadSuccess(image.LoadingStatus);
                    break;
                case ImageBox.LoadingStatusTypes.Failed:
                default:
                    OnThumbnailLoadFail();
                    break;
            }
        }

        private void OnThumbnailLoadSuccess(ImageBox.LoadingStatusTypes ldStatus)
        {
            NotiLogger.Info($"ThumbNail load status : {ldStatus}");
        }

        private void OnThumbnailLoadFail()
        {
            RemoveThumbnailImage();
            DrawNotAvailableText();
        }

        //--------Image-----
        private void ShowThumbnailImage()
        {
            NotiLogger.Info($"(show image) path : {ThumbnailUrl}");
            // Showing the thumbnail discards the player first, so on this path the image and the
            // video are never shown together.
            RemovePlayer();
            RemoveNotAvailableVideoText();

            // The image view is created and subscribed once; later calls only swap its URL.
            // RemoveThumbnailImage resets the field, so the next call builds a new view.
            if (thumbnailView == null) //Initial Load
            {
                NotiLogger.Info("Create Image : ThumbnailUrl");
                thumbnailView = new ImageBox()
                {
                    ScaleType = ImageBox.ScaleTypes.FixedAspectRatio,
                };

                thumbnailView.ResourceReady += OnThumbnailImageLoad;

                thumbnailView.ResourceUrl = ThumbnailUrl;

                Add(thumbnailView);
            }
            else
            {
                thumbnailView.ResourceUrl = ThumbnailUrl;
                NotiLogger.Info($"{thumbnailView.ResourceUrl}");
            }

            UpdateLayout();
        }

        private void RemoveThumbnailImage()
        {
            if (thumbnailView == null) return;
            NotiLogger.Info("remove thumnail");

            thumbnailView.ResourceReady -= OnThumbnailImageLoad;
            thumbnailView.UnparentAndDispose();
            thumbnailView = null;
        }

        private void DrawNotAvailableText()
        {
        }

        private void RemoveNotAvailableVideoText()
        {

        }

        //Remove Video Player
        public void RemovePlayer()
        {
            // Each step tolerates nothing being held, so a repeated call only resets the state.
            // Events are unsubscribed before Stop and Dispose, so anything the player raises while
            // stopping is not handled here.
            PlayerState = State.Stopped;
            UnsetPlayerStateCheckTimer();

            playCts?.Cancel();
            playCts = null;

            videoView?.UnparentAndDispose();
            videoView = null;

            // videoView was always one of these cached views and has just been disposed. The
            // caches are cleared so the next player gets fresh views.
            videoCanvasView = null;
            videoImageView = null;

            if (player != null)
            {
                player.ErrorOccured -= OnPlayerErrorOccured;
                player.Started -= OnPlayerStarted;
                player.Playing -= OnPlayerPlaying;

                player.Stop();
                player.Dispose();
                player = null;
            }
        }

        /// <summary>
        /// Reuses the cached canvas view and binds it to the player's window control only when it
        /// is first made. The window handle is still passed to that control on every call.
        /// </summary>
        private FluxView CreateVideoCanvasView()
        {
            if (videoCanvasView == null)
            {
                NotiLogger.Error("VideoCanvasView");
                videoCanvasView = new VideoCanvasView();
                videoCanvasView.SetPlayer(player.GetVideoWindowControl());
            }

            player.GetVideoWindowControl().SetEcoreWindowHandle(TVWindow.GetWindowHandle(Window.Instance));

            return videoCanvasView;
        }

        /// <summary>
        /// Counterpart for texture mode: the view is bound by the player's type and handle once,
        /// then cached until RemovePlayer clears it.
        /// </summary>
        private FluxView CreateVideoImageView()
        {
            if(videoImageView == null)
            {
                NotiLogger.Error("VideoImageView");
                videoImageView = new VideoImageView();
                videoImageView.SetPlayerHandle(player.Type, player.Handle);
            }
            
            return videoImageView;
        }

        private void EnableProgressCircle()
        {
            NotiLogger.Info("Show loading circle");
            // Both fields are recreated together if either is missing. The circle is 10 by 10
            // units inside a centred child layout.
            if (loadingCircle == null || loadingCirclLayout == null)
            {
                loadingCirclLayout = new Layout();
                loadingCirclLayout.LayoutParam.Align = Aligns.Center;

                Add(loadingCirclLayout);

                loadingCircle = new Loading("C_Loading_01")
                {
                    UnitSize = new UnitSize(10, 10)
                };
                loadingCirclLayout.Add(loadingCircle);
            }

            loadingCircle.Show();
            // Raised so the circle sits above any thumbnail or video view already added.
            loadingCirclLayout.RaiseToTop();
        }

        private void DisableProgressCircle()
        {
            NotiLogger.Info("Remove loading circle");
            // Hides and disposes both the circle and its layout, so the next EnableProgressCircle
            // builds them again.
            if (loadingCircle == null || loadingCirclLayout == null) return;

            loadingCircle.Hide();
            loadingCircle.UnparentAndDispose();
            loadingCircle = null;

            loadingCirclLayout.UnparentAndDispose();
            loadingCirclLayout = null;
        }

        public void Update(string mainUri)
        {
        }
    }
}
