/*
 * Declares the lifecycle callbacks that a registered app receives from the BPI, and a listener
 * that is told when a waited-on release completes.
 */
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using static Tizen.TV.Service.CoBA.Common.FSEventManager.Priority;

using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.BPI
{
    public interface BPIMain
    {
        string Title { get; }
        void OnCreate();
        void OnPause();
        void OnResume();
        void OnShow();
        void OnHide();
        void OnTerminate();
        void OnLowMemory();
        void OnAppControlReceived(AppControlEventArgs e);
        void OnLocaleChanged(string changedLocale);
    }

    public interface ReleaseListener
    {
        /// <summary>
        /// Receives the userdata passed to WaitRelease.SetListener, on the event queue after
        /// WaitRelease.Release is called.
        /// </summary>
        void OnRelease(object userdata);
    }
}
