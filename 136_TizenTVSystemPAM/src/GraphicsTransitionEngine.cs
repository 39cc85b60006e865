using System;
using System.Threading;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.System.PAM
{
    /// <summary>
    /// Fading transition engine using graphics fading effect
    /// </summary>
    class GraphicsTransitionEngine : TransitionEngine
    {
        /// <summary>
        /// View for image fading
        /// </summary>
        View view  = null;
        /// <summary>
        /// Image view for image fading
        /// </summary>
        ImageView imageView = null;
        /// <summary>
        /// Fading animation
        /// </summary>
        Animation fadeAni = null;
        /// <summary>
        /// WindowController instance
        /// </summary>
        WindowController winController = null;
        /// <summary>
        /// Window as member
        /// </summary>
        Window window = null;
        /// <summary>
        /// FrameCallback callback function
        /// </summary>
        Window.FrameCallbackType presentedCb;
        /// <summary>
        /// SynchronizationContext for GUI Thread;
        /// </summary>
        SynchronizationContext guiCtx;
        /// <summary>
        /// Set PAM URL
        /// </summary>
        String url = null;
        /// <summary>
        /// A flag wheter to immediately stop transition engine or conitnue
        /// </summary>
        Boolean needStop = false;
        /// <summary>
        /// Last device orientation
        /// </summary>
        Window.WindowOrientation lastOrientation;
        /// <summary>
        /// Called when fade in done
        /// </summary>
        public event EventHandler FadeInFinished;
        /// <summary>
        /// Called when fade out doen
        /// </summary>
        public event EventHandler FadeOutFinished;

        /// <summary>
        /// constructor
        /// </summary>
        public GraphicsTransitionEngine() : base()
        {
            // Captured at construction, so the engine must be created on the GUI thread. FadeIn
            // and FadeOut compare against this context and post the animation back to it when
            // called from another thread.
            guiCtx = SynchronizationContext.Current;
            fadeAni = new Animation();
            fadeAni.Finished += FadeFinished;
            needStop = false;

            // One delegate instance is created here and reused for every frame-presented
            // registration.
            presentedCb = PresentedCallback;
        }

        /// <summary>
        /// Fade state Changed Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FadeFinished(object sender, EventArgs e)
        {
            int id;
            float opacity = imageView.Opacity;
            Log.Info(Define.LogTag, "opacity = " + opacity);

            // Exact comparison holds because Finished follows an AnimateTo whose target is exactly
            // 1 or 0. Any other value is treated as shown, and opacity is forced to 1.
            if (opacity == 1f)
            {
                id = (int)Define.FrameId.ShowFinished;
            }
            else if (opacity == 0f)
            {
                id = (int)Define.FrameId.HideFinished;
            }
            else
            {
                Log.Error(Define.LogTag, "Animation is not completed!");
                id = (int)Define.FrameId.ShowFinished;
                opacity = 1f;
            }

            // The callback is registered before the final opacity is set. FadeInFinished and
            // FadeOutFinished therefore fire once that frame is presented, not when the animation
            // ends.
            window.AddFramePresentedCallback(presentedCb, id);
            imageView.Opacity = opacity;
        }

        /// <summary>
        /// Presentation finished callback
        /// </summary>
        private void PresentedCallback(int id)
        {
            Log.Info(Define.LogTag, "PresentedCallback id: " + (Define.FrameId)id);
            // A missing controller is only logged. A finished show still raises FadeInFinished.
            if(winController == null)
            {
                Log.Error(Define.LogTag, "winController is null");
            }

            if (id == (int)Define.FrameId.ShowFinished)
            {
                FadeInFinished?.Invoke(this, new EventArgs());
            }
            else if (id == (int)Define.FrameId.HideFinished)
            {
                // Pairs with the SaveState call made in FadeIn or FadeOut.
                if (winController != null)
                    winController.RecoverState();
                FadeOutFinished?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// fade animation procedure
        /// </summary>
        /// <param name="durationMillisec">time effect(millisecond)</param>
        /// <param name="destOpacity">target opacity</param>
        private void FadeAnimation(int durationMillisec, float destOpacity)
        {
            Log.Info(Define.LogTag, "fade to " + destOpacity + " start!");

            /* Need to immediately stop */
            if (needStop && destOpacity == 0f)
            {
                Log.Info(Define.LogTag, "need to stop!");
                needStop = false;
                if (winController != null)
                    winController.RecoverState();
                return;
            }

            imageView?.RaiseToTop();
            if (fadeAni != null)
            {
                // Clear drops the previous AnimateTo target, so only the new opacity is animated.
                fadeAni?.Clear();
                fadeAni?.Stop();
                fadeAni?.AnimateTo(imageView, "Opacity", destOpacity);
                if (fadeAni != null)
                    fadeAni.Duration = durationMillisec;
                fadeAni?.Play();
            }
        }

        /// <summary>
        /// Fade in to default player
        /// </summary>
        /// <param name="durationMillisec">time effect(millisecond)</param>
        public void FadeIn(int durationMillisec)
        {
            Log.Info(Define.LogTag, "fade-in start " + durationMillisec);
            // Requires SetWindowController to have been called. SaveState comes before Show so the
            // hide-finished path can restore it.
            winController.SaveState();
            winController.Show();
            /* Different threads are not supported(Crash issue) */
            if (guiCtx != SynchronizationContext.Current)
            {
                Log.Info(Define.LogTag, "current thread is not guiCtx");
                DoGUIAction(() => FadeAnimation(durationMillisec, 1f));
            }
            else
            {
                FadeAnimation(durationMillisec, 1f);
            }
        }

        /// <summary>
        /// Fade out from default player
        /// </summary>
        /// <param name="durationMillisec">time effect(millisecond)</param>
        public void FadeOut(int durationMillisec)
        {
            Log.Info(Define.LogTag, "sleep here");
            // The flag is cleared, then the caller blocks for 500 ms. SetStopFlag(true) or Destroy
            // during that time cancels this fade-out.
            needStop = false;
            Thread.Sleep(500); // sleep until fadein show() finished
            if (needStop)
            {
                Log.Info(Define.LogTag, "need to stop!");
                needStop = false;
                return;
            }

            Log.Info(Define.LogTag, "fade-out start " + durationMillisec);
            winController?.SaveState();
            winController?.Show();

            /* Different threads are not supported(Crash issue) */
            if (guiCtx != SynchronizationContext.Current)
            {
                Log.Info(Define.LogTag, "current thread is not guictx");
                DoGUIAction(() => FadeAnimation(durationMillisec, 0f));
            }
            else
            {
                FadeAnimation(durationMillisec, 0f);
            }
        }

        private void WindowResized(object sender, Window.ResizedEventArgs e)
        {
            var curOrientation = Window.Instance.GetCurrentOrientation();
            Log.Error(Define.LogTag, "last orientation : " + lastOrientation + ", current orientation : " + curOrientation);

            // Orientation values are used as degrees. Adding 360 keeps the C# remainder
            // non-negative: values 0 and 270 give (0 - 270 + 360) % 360 = 90.
            var angle = new Degree((((int)lastOrientation - (int)curOrientation) + 360) % 360);
            Log.Error(Define.LogTag, "degree : " + angle.Value);
            // RotateBy is relative, so lastOrientation must always track the rotation already
            // applied.
            view.RotateBy(angle, new Vector3(0, 0, 1));

            lastOrientation = curOrientation;
        }

        /// <summary>
        /// Set Image URI
        /// </summary>
        /// <param name="url">ImageURI</param>
        public void SetImage(string url)
        {
            // Skips reassigning an unchanged URL, which would reload the image.
            if (url != imageView.ResourceUrl)
            {
                imageView.ResourceUrl = url;
            }
        }

        public void SetImage(byte[] buffers)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Set WindowController
        /// </summary>
        /// <param name="windowController">window controller</param>
        public void SetWindowController(WindowController windowController)
        {
            this.winController = windowController;
            // SetView subscribes to this window, so this method must be called first.
            this.window = windowController.GetWindow();
        }

        /// <summary>
        /// Set View
        /// </summary>
        /// <param name="view">parent view</param>
        public void SetView(View view)
        {
            this.view = view;

            /* Add fading image view */
            imageView = new ImageView()
            {
                Position = new Position(0f, 0f, 0f),
                Size2D = view.Size2D,
                ParentOrigin = ParentOrigin.Center,
                PositionUsesPivotPoint = true,
                PivotPoint = PivotPoint.Center,
                ResourceUrl = "nothing",
                Opacity = 0f
            };
            view.Add(imageView);
            imageView.RaiseToTop();
            window.Resized += WindowResized;
            // The rotation baseline is assumed to be landscape.
            lastOrientation = Window.WindowOrientation.Landscape;
        }

        /// <summary>
        /// Show functionality
        /// </summary>
        public void Show()
        {
            Log.Info(Define.LogTag, "show transitionEngine");
            // Sets opacity directly, so this method registers no frame callback and raises neither
            // fade event.
            fadeAni.Clear();
            fadeAni.Stop();
            winController.Show();
            imageView.Opacity = 1f;
        }

        /// <summary>
        /// Hide functionality
        /// </summary>
        public void Hide()
        {
            Log.Info(Define.LogTag, "hide transitionEngine");
            fadeAni.Clear();
            fadeAni.Stop();
            // The image is made transparent before the window is hidden.
            imageView.Opacity = 0f;
            winController.Hide();
        }

        /// <summary>
        /// Destory memebers whem engine is not used any more
        /// </summary>
        public void Destroy()
        {
            Log.Info(Define.LogTag, "destroy transitionEngine");
            
            if(imageView != null)
            {
                imageView.Dispose();
                imageView = null;
            }

            if(fadeAni != null)
            {
                // Unsubscribed before disposal so FadeFinished cannot run against the released
                // image view.
                fadeAni.Finished -= FadeFinished;
                fadeAni.Dispose();
                fadeAni = null;
            }

            window.Resized -= WindowResized;
            // Makes a FadeOut still sleeping, or a pending fade-out, return without animating.
            needStop = true;
            winController = null;
        }

        private void DoGUIAction(Action act)
        {
            // Post is asynchronous, so FadeIn and FadeOut return before the fade starts.
            guiCtx.Post((obj) =>
            {
                act();
            }, null);
        }

        /// <summary>
        /// When true, cancels the next fade-out, either after FadeOut's sleep or in FadeAnimation.
        /// </summary>
        public void SetStopFlag(bool value)
        {
            needStop = value;
        }

    }
}
