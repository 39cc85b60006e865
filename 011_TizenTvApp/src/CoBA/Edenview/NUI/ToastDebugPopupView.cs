/*
 * Shows a debug panel on a NUI layer over the window, listing recent toast messages, and a
 * 15-second timer takes it down. Show builds the layer and two labels if they are missing, adds
 * the message to a rolling list, sets the message colours from the theme and package, then adds
 * the layer to the window and starts the timer. The timer tick and Dispose both call DestoryPopup,
 * which disposes the labels and the layer, so the next Show builds them again. Dispose also stops
 * and releases the timer.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class ToastDebugPopupView : IDisposable
    {
        private static ToastDebugPopupView instance;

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

        /// <summary>
        /// The list holds at most 30 entries. index counts the messages dropped from the front, so
        /// the shown numbers keep rising instead of restarting at zero.
        /// </summary>
        List<string> debugMsg = new List<string>();
        int index = 0;

        Tizen.NUI.Timer timer = null;
        Tizen.NUI.Layer layer = null;
        Tizen.NUI.BaseComponents.TextLabel headline = null;
        Tizen.NUI.BaseComponents.TextLabel message = null;

        private ToastDebugPopupView()
        {
            // The interval is 15000 ms. The tick handler returns false, so the panel is removed
            // once and the timer doesn't repeat until Show starts it again.
            timer = new Tizen.NUI.Timer(15000);
            timer.Tick += OnToastPopupTimerTick;
        }

        public void Show(ToastPopup toastPopup)
        {
            CreatePopup();

            debugMsg.Add(toastPopup.Message());
            // For example, the 31st message raises index to 1 and drops entry 0, so the lines read
            // [1] through [30].
            if (debugMsg.Count > 30)
            {
                index++;
                debugMsg.RemoveAt(0);
            }
            string msg = "";
            int count = 0;
            foreach (string m in debugMsg)
            {
                msg += "[" + (count + index).ToString() + "] " + m + "\n";
                count++;
            }
            message.Text = msg;

            // RED color & alpha 75%
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DEPRECATED_THEME_NUMBER, out int number);
            if (number == 0)
            {
                message.TextColor = new Tizen.NUI.Color(0.067f,0.067f,0.067f,1.0f);
                message.BackgroundColor = new Tizen.NUI.Color(1.0f,0f,0f,0.75f);
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.SETTING_PACKAGE_NAME, out string settingPackageName);
                // Every package other than the settings package gets a colour taken from a hash of
                // its package name and owner contact. The same string always gives the same
                // colour.
                if (FSLogger.PackageName() != settingPackageName)
                {
                    // Other package & alpha 75%
                    string str = FSLogger.PackageName() + FSLogger.OwnerEmail();
                    Int64 val = 0;
                    for (int i = 0; i < str.Length; i++)
                    {
                        // * binds tighter than ^, so each term is the character times 31, XORed
                        // with its distance from the end of the string; the terms add up in a
                        // 64-bit value.
                        val += str[i] * 31 ^ (str.Length - i - 1);
                    }
                    // The low three bytes of the hash become r, g and b. Dividing by 256 gives
                    // values from 0 to 255/256, and the text uses the complement so it stands out
                    // from the background. For example, 0x123456 gives r≈0.070, g≈0.203 and
                    // b≈0.336.
                    float r = (val & 0x00FF0000) >> 16;
                    float g = (val & 0x0000FF00) >> 8;
                    float b = (val & 0x000000FF) >> 0;
                    r = r / 256;
                    g = g / 256;
                    b = b / 256;
                    message.TextColor = new Tizen.NUI.Color(1 - r,1 - g,1 - b,1);
                    message.BackgroundColor = new Tizen.NUI.Color(r,g,b,0.75f);
                }
            }
            else
            {
                // black & alpha 90%
                message.TextColor = new Tizen.NUI.Color(1,1,1,1);
                message.BackgroundColor = new Tizen.NUI.Color(0.063f,0.063f,0.063f,0.9f);
            }

            FSLogger.DebugC("1");
            Tizen.NUI.Window.Instance.AddLayer(layer);
            FSLogger.DebugC("2");

            // Raising the layer keeps the panel above any layers added after it.
            layer.RaiseToTop();
            FSLogger.DebugC("3");

            timer.Start();
            FSLogger.DebugC("4");
        }

        public void Dispose()
        {
            FSLogger.DebugC("Dispose");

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
        /// Each part is built only when it is null, so repeated Show calls reuse the same labels
        /// until DestoryPopup clears them. The headline text is set once, when the headline is
        /// created.
        /// </summary>
        private void CreatePopup()
        {
            if (layer == null)
            {
                layer = new Tizen.NUI.Layer();
            }

            if (headline == null)
            {
                headline = new Tizen.NUI.BaseComponents.TextLabel()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                    PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
                    Position = new Tizen.NUI.Position(160f, 150f, 0.0f),
                    Size2D = new Tizen.NUI.Size2D(1600, 60),
                    FontFamily = "QuavilorOneUI_400",
                    MultiLine = true,
                    PointSize = 16,
                    VerticalAlignment = Tizen.NUI.VerticalAlignment.Top,
                    HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                };
                layer.Add(headline);
                headline.TextColor = new Tizen.NUI.Color(0.067f,0.067f,0.067f,1.0f);
                headline.BackgroundColor = new Tizen.NUI.Color(1.0f,0.75f,0f,0.75f);
                headline.Text = "DOTNET_EXCEPTION (PackageName:" + FSLogger.PackageName() + ")\n";
                headline.Text += "Please share '/opt/media/USBDriveA1/Exception*' or '/home/share/owner/def/Exception*' files with " + FSLogger.OwnerEmail();
            }

            if (message == null)
            {
                message = new Tizen.NUI.BaseComponents.TextLabel()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                    PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
                    Position = new Tizen.NUI.Position(160f, 210f, 0.0f),
                    Size2D = new Tizen.NUI.Size2D(1600, 660),
                    FontFamily = "QuavilorOneUI_400",
                    MultiLine = true,
                    PointSize = 16,
                    VerticalAlignment = Tizen.NUI.VerticalAlignment.Top,
                    HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                };
                layer.Add(message);
            }
        }

        /// <summary>
        /// The labels come off the layer before they are disposed, and the layer comes off the
        /// window before it is disposed. The null checks let this run a second time, for example a
        /// tick followed by Dispose.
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
                Tizen.NUI.Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
        }

        /// <summary>
        /// Returning false tells the NUI timer not to fire again.
        /// </summary>
        private bool OnToastPopupTimerTick(object o, Tizen.NUI.Timer.TickEventArgs args)
        {
            FSLogger.DebugC("OnToastPopupTimerTick");
            DestoryPopup();
            return false;
        }
    }
}
