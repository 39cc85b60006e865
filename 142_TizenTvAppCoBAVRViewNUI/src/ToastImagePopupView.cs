/*
 * Shows a full-window image toast on its own top layer and gives it key focus. Show builds the
 * layer, the image and a 15-second timer when they are absent, sets the image from the toast's URL
 * and starts the timer. The popup closes on the timer tick or on a Return, Back or Home key press.
 * Both paths destroy the image and layer but keep the timer for the next Show.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.NUI.Constants;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ToastImagePopupView : IDisposable
    {
        private static ToastImagePopupView instance;

        public static ToastImagePopupView Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ToastImagePopupView();
                }
                return instance;
            }
        }

        private Timer timer = null;
        private Layer layer = null;
        private ImageBox image = null;

        public void Show(Tizen.TV.Service.CoBA.BPI.ToastPopup toastPopup)
        {
            CreateImagePopup();
            image.ResourceUrl = toastPopup.ImageUrl();
            Window.Instance.AddLayer(layer);
            layer.RaiseToTop();
            // The image is focusable, and focusing it routes key presses to m_KeyEventHandler.
            FocusManager.Instance.SetCurrentFocusView(image);
            timer?.Start();
        }

        public void Hide()
        {
            timer.Stop();
            DestroyImagePopup();
        }

        /// <summary>
        /// Acts only on key-down. For Return, XF86Back and XF86Home it hides the popup and returns
        /// true to consume the key; other keys, key-up and null arguments return false so the key
        /// passes on.
        /// </summary>
        private bool m_KeyEventHandler(object source, View.KeyEventArgs e)
        {
            if (null == e || null == e.Key)
            {
                return false;
            }
            if (e.Key.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case "Return":
                    case "XF86Back":
                    case "XF86Home":
                        Hide();
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// After Dispose, a later Show rebuilds the layer, image and timer through
        /// CreateImagePopup.
        /// </summary>
        public void Dispose()
        {
            DestroyImagePopup();
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= OnToastPopupTimerTick;
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// The key handler is detached before the image is disposed, and the layer is removed from
        /// the window last.
        /// </summary>
        private void DestroyImagePopup()
        {
            if (image != null)
            {
                layer?.Remove(image);
                image.KeyEvent -= m_KeyEventHandler;
                image.Dispose();
                image = null;
            }
            if (layer != null)
            {
                Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
        }

        /// <summary>
        /// The image is sized to the full window from ResourceDef, and UpdateLayout resolves that
        /// size at once. The timer is created on first use and, unlike the views, survives
        /// DestroyImagePopup.
        /// </summary>
        private void CreateImagePopup()
        {
            if (layer == null)
            {
                layer = new Layer();
            }
            if (image == null)
            {
                image = new ImageBox()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                    PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
                    UnitSize = new UnitSize(ResourceDef.WINDOW_WIDTH, ResourceDef.WINDOW_HEIGHT),
                };
                image.KeyEvent += m_KeyEventHandler;
                image.Focusable = true;
                layer.Add(image);
                image.UpdateLayout();
            }
            if (timer == null)
            {
                timer = new Timer(15000);
                timer.Tick += OnToastPopupTimerTick;
            }
        }

        /// <summary>
        /// Returning false stops the timer after a single tick.
        /// </summary>
        private bool OnToastPopupTimerTick(object o, Timer.TickEventArgs args)
        {
            DestroyImagePopup();
            return false;
        }
    }
}
