/*
 * Entry point for a transparent-window TV app that shows its panel when launched through an app
 * control. OnCreate builds a hidden root view. Each app control that arrives either exits in debug
 * mode, or shows the root view and creates the panel the first time.
 */
using System;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Tizen;
using Tizen.Applications;
using Tizen.System;
using Tizen.TV.NUI;
using Tizen.TV.NUI.Components;
using Tizen.TV.NUI.GraphicsProcessingUnit;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.DownloadableApplications;

namespace AppInfoViewer
{
    class Program : TVUIApplication
    {
        Tizen.NUI.BaseComponents.View rootView;
        internal PanelView panelView;

        public Program() : base(WindowMode.Transparent) { }

        protected override void OnCreate()
        {
            base.OnCreate();
            SetWindowConfig();
        }

        bool IsLaunchedWithDebugMode(AppControlReceivedEventArgs e)
        {
            // Any missing link in the chain means there is no debug flag.
            if (e == null || e.ReceivedAppControl == null || e.ReceivedAppControl.ExtraData == null)
            {
                return false;
            }

            // Matches only the exact lowercase "on".
            if (e.ReceivedAppControl.ExtraData.TryGet("vs_debug", out string key)
                && !string.IsNullOrEmpty(key)
                && key.Equals("on"))
            {
                return true;
            }
            return false;
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            if (IsLaunchedWithDebugMode(e))
            {
                Log.Info(ComDef.LOGTAG, "vs_debug is ON. Application will be terminated");
                Tizen.Applications.Application.Current.Exit();
            }
            else
            {
                rootView.Show();
                // Repeated app controls show the root view again, but CreatePanel adds the panel
                // only once.
                CreatePanel();
            }
            base.OnAppControlReceived(e);
        }

        void SetWindowConfig()
        {
            Tizen.NUI.Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "0");
            Tizen.NUI.Window.Instance.BackgroundColor = Color.Transparent;

            rootView = new Tizen.NUI.BaseComponents.View
            {
                Name = "RootView",
                BackgroundColor = new Tizen.NUI.Color(0.9f, 0.9f, 0.9f, 0.9f),
                Position2D = new Tizen.NUI.Position2D(40, 20),
                Size2D = new Tizen.NUI.Size2D(ComData.SCREEN_W, ComData.SCREEN_H),
            };
            // Stays hidden until an app control arrives.
            rootView.Hide();

            // In right-to-left layouts the view is anchored at the layer's top-right corner
            // instead of the top-left; PositionUsesPivotPoint makes Position2D place that pivot
            // corner.
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                rootView.PivotPoint = PivotPoint.TopRight;
                rootView.ParentOrigin = ParentOrigin.TopRight;
            }
            else
            {
                rootView.PivotPoint = PivotPoint.TopLeft;
                rootView.ParentOrigin = ParentOrigin.TopLeft;
            }
            rootView.PositionUsesPivotPoint = true;

            Tizen.NUI.Window.Instance.GetDefaultLayer().Add(rootView);
        }

        private void CreatePanel()
        {
            if (panelView == null)
            {
                panelView = new PanelView();
                rootView.Add(panelView);
                panelView.PlayAppearAni();
                // Focus goes to the panel, whose focus handler passes it on to the title area.
                FocusManager.Instance.SetCurrentFocusView(panelView);
            }
        }

        static void Main(string[] args)
        {
            var app = new Program();
            // Run blocks until the app exits, and Dispose then releases the application.
            app.Run(args);
            app.Dispose();
        }
    }
}
