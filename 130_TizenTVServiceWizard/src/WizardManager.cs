/*
 * Drives the wizard app's lifecycle. The constructor sets up events, logging, debugging, the
 * database and an eight-worker thread pool. OnCreate registers components and the key handler, and
 * the first app control that carries extra data configures the shared WizardContext and
 * initializes the managers. A firstAppControl flag gates the other callbacks: Resume, Pause,
 * Terminate and app control forwarding reach WizardAppManager only after that setup has run.
 * OnTerminate sets the flag back to true, so the next app control repeats the setup.
 */
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core;

namespace Tizen.TV.Service.Wizard
{
    public sealed class WizardManager
    {
        private const string LOG_TAG = "Wizard";
        private const string LOG_FILEPATH = "/run/user/5001/Wizard.log";

        /// <summary>
        /// Stays true until the first app control with extra data has finished setup; while it is
        /// true, lifecycle calls are not passed on to WizardAppManager.
        /// </summary>
        private bool firstAppControl = true;

        public WizardManager(string packageId)
        {
            FSEventManager.Initialize();
            FSLogger.Initialize(packageId, LOG_TAG, LOG_FILEPATH, "");
            FSDebug.Initialize();
            DB.Initialize(packageId);
            FSParallelThread.Initialize(8);

            // Called only to obtain the WizardContext instance before any callback uses it; the
            // return value is discarded.
            Singleton<WizardContext>.GetInstance();
        }

        public void OnCreate()
        {
            FSLogger.Info("OnCreate Start");
            ComponentEntry.Initialize();
            Initialize();
            FSLogger.Info("OnCreate End");
        }

        public void OnPreCreate()
        {
        }

        public void OnResume()
        {
            if (!firstAppControl)
            {
                Singleton<WizardAppManager>.GetInstance().Resume();
            }
        }

        public void OnPause()
        {
            if (!firstAppControl)
            {
                Singleton<WizardAppManager>.GetInstance().Pause();
            }
        }

        public void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            // Setup needs both a received app control and extra data. If the first one has no
            // extra data, the flag stays true, so that app control is neither used for setup nor
            // forwarded.
            if ((e.ReceivedAppControl != null) &&
                (e.ReceivedAppControl.ExtraData != null) &&
                firstAppControl)
            {
                string type;
                if (e.ReceivedAppControl.ExtraData.TryGet("type", out type))
                {
                    FSLogger.Info("type: " + type);
                    Singleton<WizardContext>.GetInstance().WizardTypeStr = type;
                }
                else
                {
                    FSLogger.Error("There is no type");
                    // A missing type falls back to PNP_SETUP, and that value also launches the
                    // loading screen further down.
                    Singleton<WizardContext>.GetInstance().WizardTypeStr = "PNP_SETUP";
                }

                string uri;
                if (e.ReceivedAppControl.ExtraData.TryGet("uri", out uri))
                {
                    FSLogger.Info("uri: " + uri);
                    Singleton<WizardContext>.GetInstance().JsonUri = uri;
                }

                string startPage;
                if (e.ReceivedAppControl.ExtraData.TryGet("start_page", out startPage))
                {
                    FSLogger.Info("page: " + startPage);
                    Singleton<WizardContext>.GetInstance().StartPageParam = startPage;
                }

                // The parser is initialized before its LibData list is read; that list decides
                // whether a native wizard is launched.
                Singleton<WizardDataParser>.GetInstance().Initialize();
                List<LibData> list = Singleton<WizardDataParser>.GetInstance().GetLibDataList();

                foreach (LibData activity in list)
                {
                    FSLogger.Info("activity.name:" + activity.name + ", activity.style:" + activity.style);

                    if (activity.style == "native")
                    {
                        FSLogger.Info($"It has native page. Launch native wizard. Type: {Singleton<WizardContext>.GetInstance().WizardType}");
                        Singleton<WizardInteractionManager>.GetInstance().RequestLaunch(Singleton<WizardContext>.GetInstance().WizardType, string.Empty);
                        // Only the first entry styled native triggers a launch; the loop stops
                        // there, so later entries are not checked.
                        break;
                    }
                }

                // These managers start after the optional native launch. The command manager is
                // given the app manager instance before the app manager's own Initialize runs.
                Singleton<WizardActivityManager>.GetInstance().Init();
                Singleton<WizardViewManager>.GetInstance().Initialize();
                Singleton<WizardCommandManager>.GetInstance().Initialize(Singleton<WizardAppManager>.GetInstance());
                Singleton<WizardAppManager>.GetInstance().Initialize();

                if (Singleton<WizardContext>.GetInstance().WizardTypeStr == "PNP_SETUP")
                {
                    Singleton<WizardLoadingManager>.GetInstance().LaunchLoading();
                }

                // Clearing the flag here lets the block below forward this same app control. The
                // first app control is therefore used for setup and then passed to
                // AppControlReceived.
                firstAppControl = false;
            }

            if (!firstAppControl)
            {
                Singleton<WizardAppManager>.GetInstance().AppControlReceived(e);
            }
        }

        public void OnTerminate()
        {
            if (!firstAppControl)
            {
                Singleton<WizardAppManager>.GetInstance().Terminate();
            }

            // Reset so that a later app control runs the full setup again.
            firstAppControl = true;
        }

        public void Initialize()
        {
            FSLogger.Info("Initialize");
            Window.Instance.KeyEvent += OnKey;
        }

        private void OnKey(object source, Window.KeyEventArgs e)
        {
            FSLogger.Info("OnKey : " + e.Key.KeyPressedName);
            if (e.Key.State == Key.StateType.Down)
            {
                // The exit key ends the app only on key-down and only when the wizard type is
                // nonzero; with type 0 the key is just logged.
                if ((e.Key.KeyPressedName == "XF86Exit") && ((int)Singleton<WizardContext>.GetInstance().WizardType != 0))
                {
                    Singleton<WizardAppManager>.GetInstance().ExitApp();
                }
            }
        }
    }
}
