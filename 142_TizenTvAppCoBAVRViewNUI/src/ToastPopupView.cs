/*
 * Shows a centered text toast whose style depends on how many lines the message needs. Show
 * measures the text, creates the layer and toast when absent, fills and shows the toast and starts
 * the timer, and the timer tick calls DestroyPupup. Separately, a TTS read-complete event
 * subscribed in CreatePopup starts the application exit timer. IsShow tracks whether a toast is on
 * screen.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ToastPopupView : IDisposable
    {
        /// <summary>
        /// Set true by Show and false by DestroyPupup.
        /// </summary>
        public bool IsShow { get; set; } = false;

        private static ToastPopupView instance;

        public static ToastPopupView Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ToastPopupView();
                }
                return instance;
            }
        }

        private Timer timer = null;
        private Layer layer = null;
        private PopupToast toast = null;

        public void Show(Tizen.TV.Service.CoBA.BPI.ToastPopup toastPopup)
        {
            int numLine = GetLineCount(toastPopup.Message());
            CreatePopup(numLine);
            Window.Instance.AddLayer(layer);

            toast.MessageText = toastPopup.Message();
            toast.UpdateLayout();
            toast.Show();
            layer.RaiseToTop();

            IsShow = true;
            timer?.Start();
        }

        /// <summary>
        /// Measures with a temporary multi-line text box 104x10 units wide at size T28 and the same
        /// font weight; the toast itself is 110 units wide. The box is disposed right after
        /// LineCount is read.
        /// </summary>
        private int GetLineCount(string message)
        {
            var textBox = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new UnitSize(104, 10),
                MultiLine = true,
                PointSize = Constant.T28,
                HorizontalAlign = HorizontalAlignment.Begin,
                Text = message,
                TextWeight = "QuavilorOneUI_500"
            };
            int numLine = textBox.LineCount;
            textBox.Dispose();
            return numLine;
        }

        private void CreatePopup(int lineCount)
        {
            if (layer == null)
            {
                layer = new Layer();
            }
            if (toast == null)
            {
                // The style is chosen only when the toast is created, so an existing toast keeps
                // its style whatever the new line count. More than one line selects
                // P_PopupToast_03, and otherwise P_PopupToast_01.
                if (lineCount > 1)
                {
                    toast = new PopupToast("P_PopupToast_03");
                }
                else
                {
                    toast = new PopupToast("P_PopupToast_01");
                }
                toast.Name = "EdenToast";
                toast.UnitSize = new UnitSize(110, 10);
                toast.Focusable = false;
                toast.PositionUsesPivotPoint = true;
                toast.ParentOrigin = Tizen.NUI.ParentOrigin.Center;
                toast.PivotPoint = Tizen.NUI.PivotPoint.Center;
                layer.Add(toast);
                toast.UpdateLayout();
            }
            // The duration is fixed when the timer is first created, from the TTS state at that
            // moment; later TTS changes do not alter it.
            if (timer == null)
            {
                if (EnviromentCheck.IsTtsOn() == false)
                {
                    //Default tts off reading time: 5S
                    timer = new Timer(5000);
                }
                else
                {
                    //default tts on reading time: 15S
                    timer = new Timer(15000);
                }
                timer.Tick += OnToastPopupTimerTick;
            }
            // Subscribed on every Show, since DestroyPupup unsubscribes; removing first keeps
            // a single subscription.
            EventMgr.Instance.TtsReadCompleteEvent -= OnTtsReadComplete;
            EventMgr.Instance.TtsReadCompleteEvent += OnTtsReadComplete;
        }

        /// <summary>
        /// Unsubscribing itself means one read-complete event starts the exit timer only once per
        /// Show; the exit uses ResourceDef.ExitSeconds with NORMAL_EXIT.
        /// </summary>
        public void OnTtsReadComplete()
        {
            CommLogger.Error("Tts reading complete, Play exit!!");
            EventMgr.Instance.TtsReadCompleteEvent -= OnTtsReadComplete;
            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
        }

        /// <summary>
        /// Clears IsShow, removes the toast from the layer and the layer from the window, and drops
        /// the TTS subscription, so a toast that closed on timeout no longer starts the exit timer.
        /// </summary>
        private void DestroyPupup()
        {
            IsShow = false;
            if (toast != null)
            {
                layer?.Remove(toast);
                toast.Dispose();
                toast = null;
            }
            if (layer != null)
            {
                Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
            EventMgr.Instance.TtsReadCompleteEvent -= OnTtsReadComplete;
        }

        /// <summary>
        /// After Dispose, a later Show rebuilds the layer, toast and timer through CreatePopup.
        /// </summary>
        public void Dispose()
        {
            DestroyPupup();
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= OnToastPopupTimerTick;
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Returning true keeps the timer running, so it fires again each interval. Later ticks
        /// find no toast or layer and only clear IsShow and the subscription again.
        /// </summary>
        private bool OnToastPopupTimerTick(object o, Timer.TickEventArgs args)
        {
            DestroyPupup();
            return true;
        }
    }
}
