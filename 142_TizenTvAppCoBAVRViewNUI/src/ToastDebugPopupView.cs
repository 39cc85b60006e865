/*
 * Shows a top-layer debug overlay that lists the most recent toast messages under a fixed
 * headline. Show appends the message to a rolling list of at most 30, rebuilds the numbered text,
 * picks colors from configuration and the package identity, adds the layer to the window and
 * restarts a 15-second timer. The timer is created once in the private constructor and tears the
 * labels and layer down on tick. The next Show recreates them through CreatePopup, while the
 * message list persists.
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
using System.Collections.Generic;
using Tizen.NUI.Constants;
using Tizen.NUI.Binding;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ToastDebugPopupView : IDisposable
    {
        private static ToastDebugPopupView instance;
        /// <summary>
        /// Holds at most 30 messages; index counts how many have been dropped, so the numbering
        /// keeps rising.
        /// </summary>
        private readonly List<string> debugMsg = new List<string>(30);
        private int index = 0;

        public static ToastDebugPopupView Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ToastDebugPopupView();
                }
                return instance;
            }
        }

        private Timer timer = null;
        private Layer layer = null;
        private TextLabel headline = null;
        private TextLabel message = null;

        /// <summary>
        /// Private, so the view is reached only through Instance; every Show reuses this 15000 ms
        /// timer.
        /// </summary>
        private ToastDebugPopupView()
        {
            timer = new Timer(15000);
            timer.Tick += OnToastPopupTimerTick;
        }

        public void Show(Tizen.TV.Service.CoBA.BPI.ToastPopup toastPopup)
        {
            CreatePopup();
            debugMsg.Add(toastPopup.Message());
            // Keeps the list at 30. For example, with 30 messages numbered [0]..[29], the 31st
            // removes the oldest and raises index to 1, so the lines read [1]..[30].
            if (debugMsg.Count > 30)
            {
                index++;
                debugMsg.RemoveAt(0);
            }
            var msg = "";
            var count = 0;
            foreach (var msgItem in debugMsg)
            {
                msg = msg + "[" + (count + index) + "] " + msgItem + "\n";
                count++;
            }
            message.Text = msg;
            int isTrs;
            // The color scheme depends on the BUILD_IS_VD integer from the config adapter: 0 gives
            // dark text on a translucent red background, and any other value gives white text on
            // near-black.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.BUILD_IS_VD, out isTrs);
            if (isTrs == 0)
            {
                message.TextColor = new Color(0.067f, 0.067f, 0.067f, 1);
                message.BackgroundColor = new Color(1.000f, 0.000f, 0.000f, 0.75f);
                string owner;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.COMMON_OWNER, out owner);
                // When the running package differs from the configured owner string, the red is
                // replaced by a color derived from the package name and owner email, so each
                // package keeps its own consistent hue.
                if (FSLogger.PackageName() != owner)
                {
                    var uniqID = FSLogger.PackageName() + FSLogger.OwnerEmail();
                    long color = 0;
                    for (int i = 0; i < uniqID.Length; i++)
                    {
                        // Because * binds tighter than ^, each term is the character code times
                        // 31, XORed with the number of characters after it. For example, 'a' (97)
                        // with 2 characters left adds 3007 ^ 2 = 3005.
                        color += uniqID[i] * 31 ^ (uniqID.Length - i - 1);
                    }
                    // The low three bytes of the sum become red, green and blue, each divided by
                    // 256 to give 0 to 255/256. For example, 0x012345 gives r = 1/256, g = 35/256
                    // and b = 69/256. The text uses each channel's complement for contrast.
                    float r = (((color & 0x00FF0000) >> 16) * 1.0f / 256);
                    float g = (((color & 0x0000FF00) >> 8) * 1.0f / 256);
                    float b = ((color & 0x000000FF) * 1.0f / 256);

                    message.TextColor = new Color(1.0f - r, 1.0f - g, 1.0f - b, 1);
                    message.BackgroundColor = new Color(r, g, b, 0.75f);
                }
            }
            else
            {
                message.TextColor = new Color(1, 1, 1, 1);
                message.BackgroundColor = new Color(0.063f, 0.063f, 0.063f, 0.9f);
            }

            // RaiseToTop keeps the overlay above other layers, and starting the timer again resets
            // the 15-second countdown.
            Window.Instance.AddLayer(layer);
            layer.RaiseToTop();
            timer.Start();
        }

        public void Dispose()
        {
            DestoryPopup();
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= OnToastPopupTimerTick;
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Creates only what is missing, so the same layer and labels are reused across Show calls
        /// until the timer or Dispose removes them. The headline text is set only once, when the
        /// headline is created.
        /// </summary>
        private void CreatePopup()
        {
            if (layer == null)
            {
                layer = new Layer();
            }
            if (headline == null)
            {
                headline = new TextLabel()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                    PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
                    Position = new Position(160, 150, 0),
                    Size2D = new Size2D(1600, 60),
                    FontFamily = "QuavilorOneUI_400",
                    MultiLine = true,
                    PointSize = 16,
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Begin
                };
                layer.Add(headline);
                headline.TextColor = new Color(0.067f, 0.067f, 0.067f, 1);
                headline.BackgroundColor = new Color(1.000f, 0.750f, 0.000f, 0.75f);
                headline.Text = "DOTNET_EXCEPTION (PackageName:" + FSLogger.PackageName() + ")\n";
                headline.Text += "Please share '/opt/media/USBDriveA1/Exception*' or '/home/share/owner/def/Exception*' files with " + FSLogger.OwnerEmail();
            }
            if (message == null)
            {
                message = new TextLabel()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                    PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
                    Position = new Position(160, 210, 0),
                    Size2D = new Size2D(1600, 660),
                    FontFamily = "QuavilorOneUI_400",
                    MultiLine = true,
                    PointSize = 16,
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Begin
                };
                layer.Add(message);
            }
        }

        /// <summary>
        /// Each label is removed from the layer before it is disposed, and the layer is removed
        /// from the window last.
        /// </summary>
        private void DestoryPopup()
        {
            if (headline != null)
            {
                layer?.Remove(headline);
                headline.Dispose();
                headline = null;
            }
            if (message != null)
            {
                layer?.Remove(message);
                message.Dispose();
                message = null;
            }
            if (layer != null)
            {
                Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
        }

        /// <summary>
        /// Returning false makes the timer fire once; the next Show starts it again.
        /// </summary>
        private bool OnToastPopupTimerTick(object o, Timer.TickEventArgs args)
        {
            DestoryPopup();
            return false;
        }
    }
}
