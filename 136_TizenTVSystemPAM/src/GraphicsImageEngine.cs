/*
 * Displays a still image in an ImageView that SetView adds to the shared background view. SetView
 * must therefore run before Prepare, Show or Hide, and SetWindowController before Show or Hide.
 * Show and Hide switch the image's opacity and register a frame-presented callback tagged with a
 * Define.FrameId, so OnShowFinished and OnHideFinished fire only once the change reaches a
 * presented frame. When hiding completes, the window controller also hides the window.
 */
using System;

namespace Tizen.TV.System.PAM
{
    using NUI = global::Tizen.NUI; // Tizen.TV.NUI would hide an alias outside the namespace
    internal class GraphicsImageEngine : ImageEngine, DisplayEngine
    {
        private NUI.BaseComponents.ImageView imageView;
        /// <summary>
        /// Holding the delegate in a field keeps one instance referenced for this object's
        /// lifetime, and every registration reuses it.
        /// </summary>
        private readonly NUI.Window.FrameCallbackType presentedCb;
        private string url;

        private WindowController winController;
        private NUI.Window window;

        public GraphicsImageEngine()
        {
            presentedCb = PresentedCallback;
        }

        public event EventHandler OnStateChanged;
        public event EventHandler OnShowFinished;
        public event EventHandler OnHideFinished;

        public void SetWindowController(WindowController winController)
        {
            if (winController != null)
            {
                this.winController = winController;
                window = winController.GetWindow();
            }
        }

        public void Prepare(string url)
        {
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }
            Log.Info(Define.LogTag, url);

            // Assigning only on change avoids resetting the resource for an unchanged URL.
            if (url != imageView.ResourceUrl)
            {
                imageView.ResourceUrl = url;
            }
        }

        public void Show()
        {
            Log.Info(Define.LogTag, "Show");
            window.AddFramePresentedCallback(presentedCb, (int)Define.FrameId.ShowFinished);
            winController.Show();
            imageView.Opacity = 1.0f;
        }

        public void Hide()
        {
            Log.Info(Define.LogTag, "Hide");
            window.AddFramePresentedCallback(presentedCb, (int)Define.FrameId.HideFinished);
            imageView.Opacity = 0.0f;
        }

        public void Destroy()
        {
            Log.Info(Define.LogTag, "Destroy" + imageView?.ToString());
            imageView?.Dispose();
            imageView = null;
        }

        public void SetView(NUI.BaseComponents.View view)
        {
            if (view == null)
                throw new ArgumentNullException(nameof(view));

            // The view starts fully transparent, so nothing shows until Show raises the opacity.
            imageView = new NUI.BaseComponents.ImageView
            {
                Position = new NUI.Position(0.0f, 0.0f, 0.0f),
                Size2D = view.Size2D,
                ParentOrigin = NUI.ParentOrigin.Center,
                PositionUsesPivotPoint = true,
                PivotPoint = NUI.PivotPoint.Center,
                ResourceUrl = "nothing",
                Opacity = 0f
            };
            view.Add(imageView);
            view.LowerToBottom();
        }

        /// <summary>
        /// Any id other than the two FrameId values is only logged.
        /// </summary>
        private void PresentedCallback(int id)
        {
            if(id == (int)Define.FrameId.ShowFinished)
            {
                OnShowFinished?.Invoke(this, new ShowEventArgs(false));
            }
            else if(id == (int)Define.FrameId.HideFinished)
            {
                // The window is hidden only after the transparent frame has been presented.
                winController.Hide();
                OnHideFinished?.Invoke(this, new EventArgs());
            }
            Log.Info(Define.LogTag, "PresentedCallback id: " + id.ToString());
        }
    }
}
