/*
 * Shows a still image or a video clip on a display plane, letting an EngineController pick the
 * image engine and using its TransitionEngine overlay to hide the switch between engines. Both
 * constructors first run a Cynara privilege check for the calling process and throw if it fails,
 * then create the controller and take its transition engine. Show(url) either fades the overlay in
 * and lets FadeInFinished prepare and show the proper engine, or shows that engine directly;
 * OnShowFinished then records the current engine and fades the overlay out. OnStateChanged answers
 * controller state changes the same way, by fading the overlay in and letting FadeInFinished swap
 * engines. Most handlers are attached just before an asynchronous step and detach themselves when
 * they run.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Tizen.NUI;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.PAM
{
    /// <summary>
    /// Image displaying mechanism independent to process and UX
    /// </summary>
    public class PlaneAbstractionManager : IDisposable
    {
        /// <summary>
        /// Log lines cut this many characters off the front of an engine's ToString() text, to show
        /// a shorter engine name.
        /// </summary>
        private const string PKGPREFIX = "Tizen.TV.System.PAM.";
        /// <summary>
        /// Set only after CynaraInitialize succeeds; Dispose uses it to decide whether CynaraFinish
        /// must be called.
        /// </summary>
        private readonly Boolean cynaraInitialized;
        /// <summary>
        /// These three values are the client, user and session arguments given to CynaraCheck.
        /// </summary>
        readonly string smackLabel;
        readonly string uid;
        readonly string clientSession = "";
        /// <summary>
        /// Engine Controller instance
        /// </summary>
        EngineController engineController = null;

        /// <summary>
        /// Hide finished event
        /// </summary>
        public EventHandler HideFinished;

        /// <summary>
        /// determine whether to display or not
        /// </summary>
        bool needDisplay;
        /// <summary>
        /// Show finished event
        /// </summary>
        public EventHandler ShowFinished;
        /// <summary>
        /// Fading Engine
        /// </summary>
        readonly TransitionEngine transitionEngine = null;
        /// <summary>
        /// image URL
        /// </summary>
        string url = null;
        /// <summary>
        /// Only the attribute constructor sets this, so a manager built from a Window alone always
        /// shows new images directly, without a fade-in first.
        /// </summary>
        readonly bool useTransition = false;
        /// <summary>
        /// Video Engine
        /// </summary>
        VideoClipEngine videoClipEngine;

        #region IDisposable Support
        /// <summary>
        /// Guards Dispose(bool), so a second Dispose call releases nothing again.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Constructor with NUI Window instance
        /// </summary>
        /// <param name="window">instance created by NUI</param>
        public PlaneAbstractionManager(Window window)
        {
            Log.Info(Define.LogTag, "start");

            // The window is checked before Cynara is touched, so a null argument never opens a
            // Cynara session.
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            //Check Privilege
            string checkPrivilege = "http://tizen.org/privilege/internal/default/platform";

            // Cynara has to be initialised before CynaraCheck; if this fails the constructor
            // throws and cynaraInitialized stays false.
            int ret = Cynara.CynaraInitialize(false);
            if (ret != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                throw new Exception("Cynara Initialization Fail");
            }

            cynaraInitialized = true;

            // The process reads its own security label from procfs and uses it as the client
            // identity in the check below.
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Cynara.GetUid();

            ret = Cynara.CynaraCheck(smackLabel, clientSession, uid, checkPrivilege);
            // If access is denied, the session is closed here because the constructor throws and
            // the caller never gets an object to dispose.
            if (ret != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
            {
                Cynara.CynaraFinish();
                throw new MethodAccessException(checkPrivilege);
            }
            Log.Info(Define.LogTag, "priv check done");

            // Wraps the given window in a PAMAttribute with fixed values for its other settings.
            engineController = new EngineController(new PAMAttribute(null, true, window, false));
            // Controller state changes are routed to OnStateChanged, which may swap the displayed
            // engine later.
            engineController.OnStateChanged += OnStateChanged;
            transitionEngine = engineController.GetTransitionEngine();
            needDisplay = false;
            url = null;

            Log.Info(Define.LogTag, "Create PAManager");
        }

        /// <summary>
        /// Constructor with PlaneAbstractionAttribute instance
        /// </summary>
        /// <param name="attribute">Attribute</param>
        public PlaneAbstractionManager(PAMAttribute attribute)
        {
            if (attribute.window == null)
            {
                throw new ArgumentNullException(nameof(attribute.window));
            }

            //Check Privilege
            string checkPrivilege = "http://tizen.org/privilege/internal/default/platform";

            int ret = Cynara.CynaraInitialize(false);
            if (ret != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                throw new Exception("Cynara Initialization Fail");
            }

            cynaraInitialized = true;

            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Cynara.GetUid();

            ret = Cynara.CynaraCheck(smackLabel, clientSession, uid, checkPrivilege);
            if (ret != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
            {
                Cynara.CynaraFinish();
                throw new MethodAccessException(checkPrivilege);
            }
            Log.Info(Define.LogTag, "priv check done");

            // Only this constructor copies the transition choice from the caller.
            useTransition = attribute.UseTransition;
            engineController = new EngineController(attribute);
            engineController.OnStateChanged += OnStateChanged;
            transitionEngine = engineController.GetTransitionEngine();
            needDisplay = false;

            Log.Info(Define.LogTag, "Create PAManager");
        }

        /// <summary>
        /// Mute property
        /// </summary>
        public bool Muted
        {
            // Forwards the mute state to the engine controller; the manager stores nothing itself.
            get { return engineController.Muted; }
            set { engineController.Muted = value; }
        }

        /// <summary>
        /// Get current graphics resource priority
        /// </summary>
        /// <returns>a list of resource, the order is its priority</returns>
        public static List<PAMResource> GetPriorityList()
        {
            // Static, so it can be called without building a manager and without running the
            // privilege check.
            return ResourceChecker.GetResourceList();
        }

        /// <summary>
        /// Display image with fading effect
        /// </summary>
        /// <param name="url">Image URL</param>
        public void Show(string url)
        {
            Log.Info(Define.LogTag, "[start]");
            // File.Exists returns false for a null or missing path, so both cases end in
            // FileNotFoundException.
            if (!File.Exists(url))
            {
                throw new FileNotFoundException("File does not exist", url);
            }

            // Repeating the current url raises ShowFinished at once and leaves the engines alone;
            // Hide clears url, so the same file can be shown again after a Hide.
            if (url == this.url)
            {
                Log.Error(Define.LogTag, "skip same url : " + url);
                ShowFinished?.Invoke(this, new EventArgs());
                return;
            }

            // The overlay gets the new picture first, so any fade-in shows the new image.
            transitionEngine.SetImage(url);

            // With transition on and an engine already showing, the overlay fades in over 1000 ms
            // and FadeInFinished later switches engines; otherwise the proper engine is shown
            // directly.
            if (useTransition == true && engineController.GetCurrentImageEngine() != null)
            {
                transitionEngine.FadeInFinished += FadeInFinished;
                transitionEngine.FadeIn(1000);
            }
            else
            {
                ImageEngine properEngine = engineController.GetProperImageEngine();
                if (properEngine == null)
                {
                    Log.Error(Define.LogTag, "fail to find proper engine! force use grpahics engine");
                    properEngine = engineController.Graphics;
                }

                // If Prepare or Show throws InvalidOperationException, the overlay is shown at
                // once with FadeIn(0), and FadeInFinished later retries with the url stored below.
                try
                {
                    properEngine.Prepare(url);
                    properEngine.OnShowFinished += OnShowFinished;
                    properEngine.Show();
                }
                catch (InvalidOperationException e)
                {
                    Log.Error(Define.LogTag, e.Message);
                    transitionEngine.FadeInFinished += FadeInFinished;
                    transitionEngine.FadeIn(0);
                }
            }
            // needDisplay lets OnStateChanged act on state changes even while no engine is current
            // yet.
            this.url = url;
            needDisplay = true;
            Log.Info(Define.LogTag, "[finish]");
        }

        /// <summary>
        /// Display image with video clip
        /// </summary>
        /// <param name="imageUrl">URLOfImage</param>
        /// <param name="clipUrl">URLOgVideoClip</param>
        public void Show(string imageUrl, string clipUrl)
        {
            if (!File.Exists(imageUrl))
            {
                throw new FileNotFoundException("File does not exist", imageUrl);
            }

            // Only the image file is checked for existence; the clip path is checked for null
            // only.
            if (clipUrl == null)
            {
                throw new ArgumentNullException("url is null, [clip]" + clipUrl);
            }

            // Any clip that is still running is stopped before a new clip engine is chosen.
            videoClipEngine?.Stop();

            videoClipEngine = engineController.GetProperClipEngine();

            /* There is not proper engine for video clip */
            if (videoClipEngine == null)
            {
                // With no engine able to play the clip, the call falls back to showing the image
                // alone.
                Show(imageUrl);
            }
            else
            {
                // The clip is prepared while the overlay shows the still image immediately;
                // ClipPlay starts playback once the fade-in reports finished.
                videoClipEngine.Prepare(clipUrl);

                transitionEngine.SetImage(imageUrl);
                transitionEngine.FadeIn(0);
                transitionEngine.FadeInFinished += ClipPlay;
            }
        }


        /// <summary>
        /// be called when fade-in animation is finished while playing clip
        /// </summary>
        private void ClipPlay(object sender, EventArgs e)
        {
            Log.Info(Define.LogTag, "clip play start");

            // Detaches first, so a later fade-in does not restart the clip.
            transitionEngine.FadeInFinished -= ClipPlay;

            // The previous image engine is hidden and cleared, so nothing is treated as current
            // during the clip.
            engineController.GetCurrentImageEngine()?.Hide();
            engineController.SetCurrentImageEngine(null);

            videoClipEngine.Play();
            // The overlay is hidden after Play so the clip becomes visible.
            transitionEngine.Hide();

            videoClipEngine.PlayFinished += ClipPlayFinished;
        }

        /// <summary>
        /// Finish callback function while playing clip
        /// </summary>
        private void ClipPlayFinished(object sender, EventArgs e)
        {
            // After the clip ends, the overlay fades back in over 1000 ms to cover it; this method
            // attaches no FadeInFinished handler, so no engine switch follows.
            videoClipEngine.PlayFinished -= ClipPlayFinished;
            transitionEngine.FadeIn(1000);
            Log.Info(Define.LogTag, "fadein start!");
        }

        /// <summary>
        /// be called when new engines are showed finished
        /// </summary>
        private void OnShowFinished(object sender, EventArgs e)
        {
            // Senders that are not an ImageEngine are ignored without being unsubscribed.
            if (!(sender is ImageEngine engine))
            {
                return;
            }

            if (e is ShowEventArgs showE)
            {
                Log.Info(Define.LogTag, engine + " skipped : " + showE.skipped);
                // A skipped show neither raises ShowFinished nor records the engine; the handler
                // is still removed below either way.
                if (showE.skipped == false)
                {
                    // The engine is recorded as current before the overlay fades out over 500 ms,
                    // revealing the engine underneath it.
                    ShowFinished?.Invoke(this, e);
                    engineController?.SetCurrentImageEngine(engine);
                    transitionEngine.FadeOut(500);
                }
            }

            engine.OnShowFinished -= OnShowFinished;
        }

        /// <summary>
        ///  Hide current displaying content with fading effect
        /// </summary>
        public void Hide()
        {
            // Hiding an engine is asynchronous and HideFinished comes through OnHideFinished, so a
            // Hide with no current engine does not raise HideFinished from here.
            ImageEngine engine = engineController.GetCurrentImageEngine();

            Log.Info(Define.LogTag, "Hide : " + engine?.ToString().Substring(PKGPREFIX.Length));

            // Cleared first, so OnStateChanged does not bring content back while the hide is in
            // progress.
            needDisplay = false;

            if (engine != null)
            {
                engine.OnHideFinished += OnHideFinished;
                engine.Hide();
            }

            transitionEngine?.Hide();
            engineController.SetCurrentImageEngine(null);
            videoClipEngine?.Stop();
            videoClipEngine = null;
            // Clearing url means the next Show of the same file is not skipped, and a
            // FadeInFinished still pending stops early.
            url = null;
        }

        /// <summary>
        /// be called when hide animation is finished
        /// </summary>
        private void OnHideFinished(object sender, EventArgs e)
        {
            if (sender is ImageEngine engine)
            {
                Log.Info(Define.LogTag, engine + " hide finished");
                engine.OnHideFinished -= OnHideFinished;
            }

            HideFinished?.Invoke(this, e);
        }

        /// <summary>
        /// get current state
        /// </summary>
        public DisplayState GetCurrentState()
        {
            return engineController.GetCurrentState();
        }

        /// <summary>
        /// be called when fading animation is finished entirely
        /// </summary>
        private void FadeInFinished(object sender, EventArgs e)
        {
            // Detaching first keeps each fade-in completion from triggering more than one engine
            // switch.
            transitionEngine.FadeInFinished -= FadeInFinished;

            // A null url means Hide ran while the fade-in was in progress, so no engine is
            // started.
            if (url == null)
            {
                /* player state */
                Log.Error(Define.LogTag, "HideState!(url is null)");
                return;
            }

            ImageEngine properEngine = engineController.GetProperImageEngine();
            ImageEngine currEngine = engineController.GetCurrentImageEngine();

            if (properEngine == null)
            {
                Log.Error(Define.LogTag, "fail to find proper engine, force use graphics engine");
                properEngine = engineController.Graphics;
            }
            Log.Info(Define.LogTag, "proper=" + properEngine.ToString().Substring(PKGPREFIX.Length) + " current=" + currEngine?.ToString().Substring(PKGPREFIX.Length));
            /* Hide before engine */
            if (currEngine != null)
            {
                Log.Info(Define.LogTag, "wait end!");
                if (currEngine.Equals(engineController.MainScaler))
                {
                    // The expression is false when the scaler has no wait handle or the handle is
                    // closed; otherwise Set releases whatever is waiting on the scaler.
                    if (!engineController.MainScaler.waitHandle?.SafeWaitHandle.IsClosed ?? false)
                        engineController.MainScaler.waitHandle?.Set();
                }
                if (currEngine.Equals(engineController.SubScaler))
                {
                    if (!engineController.SubScaler.waitHandle?.SafeWaitHandle.IsClosed ?? false)
                        engineController.SubScaler.waitHandle?.Set();
                }
                // The current engine is hidden only when it differs from the proper one; the same
                // engine is prepared again without being hidden.
                if (!currEngine.Equals(properEngine))
                    currEngine.Hide();
            }

            try
            {
                properEngine.Prepare(url);
                properEngine.OnShowFinished += OnShowFinished;
                properEngine.Show();
                // Here the engine is recorded right after Show, unlike the direct Show path, which
                // records it in OnShowFinished.
                engineController.SetCurrentImageEngine(properEngine);
            }
            catch (InvalidOperationException ex)
            {
                // On failure the current engine is left unchanged and the overlay stays up.
                Log.Error(Define.LogTag, ex.Message);
            }
        }

        /// <summary>
        /// Reacts to controller state changes by covering the screen with the overlay and then
        /// letting FadeInFinished move the display to the engine that fits now.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs e)
        {
            DisplayEngine properEngine = engineController.GetProperImageEngine();
            DisplayEngine currEngine = engineController.GetCurrentImageEngine();

            // It returns early when nothing is showing and nothing was requested, or when the
            // proper engine is already current, for example both being null while needDisplay is
            // true.
            if (currEngine == null && needDisplay == false)
            {
                Log.Info(Define.LogTag, "state changed but do not need to display!");
                return;
            }
            else if (properEngine == currEngine)
            {
                Log.Error(Define.LogTag, "do not need to change engine : " + currEngine?.ToString().Substring(PKGPREFIX.Length));
                return;
            }

            // The stop flag is set first in both branches; with the graphics engine current the
            // overlay appears at once, and with any other engine it fades in over 500 ms.
            if (currEngine != null && currEngine.Equals(engineController.Graphics))
            {
                Log.Info(Define.LogTag, "set stop flag");
                transitionEngine.SetStopFlag(true);
                Log.Info(Define.LogTag, "fadein first, and change engine");
                transitionEngine.FadeIn(0);
                transitionEngine.FadeInFinished += FadeInFinished;
            }
            else
            {
                Log.Info(Define.LogTag, "set stop flag");
                transitionEngine.SetStopFlag(true);
                Log.Info(Define.LogTag, "fadein first, and change engine");
                transitionEngine.FadeIn(500);
                transitionEngine.FadeInFinished += FadeInFinished;
            }
        }

        /// <summary>
        /// Release resources
        /// </summary>
        /// <param name="disposing">whether to dispose or not</param>
        private protected virtual void Dispose(bool disposing)
        {
            Log.Info(Define.LogTag, "dispose :" + disposing);
            // Both the finalizer and Dispose() come here; the guard means the Cynara session and
            // the controller are released at most once.
            if (!disposedValue)
            {
                if (cynaraInitialized)
                    Cynara.CynaraFinish();
                if (engineController != null)
                {
                    // The handler is removed before disposing, so the controller does not call
                    // back into a manager that is being torn down.
                    engineController.OnStateChanged -= OnStateChanged;
                    engineController?.Dispose();
                    engineController = null;
                }
                url = null;

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        /// <summary>
        /// Finalizer
        /// </summary>
        ~PlaneAbstractionManager()
        {
            // This runs only if Dispose() was never called, because Dispose() suppresses
            // finalization.
            Dispose(false);
        }

        /// <summary>
        /// Dispose memebers in Engine
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after release stops the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
