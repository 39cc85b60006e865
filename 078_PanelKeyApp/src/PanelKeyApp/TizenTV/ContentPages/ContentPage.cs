/*
 * Provides the shared lifecycle for panel-key content pages and pairs each abstract hook with a
 * per-page duration timer. Callers run Create, then Show and Hide as the page appears, and finally
 * Destroy. Key presses pause the timer and releases restart it, so OnDurationTimeOut fires only
 * after the configured time passes with no key held. Derived classes supply the layout and hooks,
 * and they use the shared services held in the protected fields.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using PanelKeyApp.TizenTV.Infrastructures;

namespace PanelKeyApp.TizenTV.ContentPages
{
    public abstract class ContentPage
    {
        /// <summary>
        /// This field is not readonly so that a derived constructor can replace the duration. It is
        /// read only when Create builds the timer.
        /// </summary>
        protected uint _lifecycleDurationInMS;
        protected ILogger _logger;
        protected INavigation _navi;
        protected ISystemInfoManager _sysMgr;
        protected ITtsService _tts;

        protected readonly ITimer _durationTimer;

        public abstract object GetLayout();
        protected abstract void OnCreate();
        protected abstract void OnDestroy();
        protected abstract void OnShow();
        protected abstract void OnHide();
        protected abstract void OnDurationTimeOut();

        public ContentPage(ILogger logger, ISystemInfoManager sysMgr, ITtsService tts, INavigation navi, uint lifecycleDurationInMS)
        {
            _logger = logger;
            _sysMgr = sysMgr;
            _navi = navi;
            _tts = tts;
            _lifecycleDurationInMS = lifecycleDurationInMS;

            _durationTimer = new TizenTVTimer(_logger);
        }

        public void Create()
        {
            // The timer is built here rather than in the constructor, so it uses any duration a
            // subclass constructor set.
            _durationTimer.Create(_lifecycleDurationInMS, OnDurationTimeOut);

            OnCreate();
        }

        public void Destroy()
        {
            _durationTimer.Destroy();

            OnDestroy();
        }

        public void Show()
        {
            // The hook runs before the timer starts, so time spent in OnShow does not count toward
            // the timeout.
            OnShow();

            _durationTimer.Start();
        }

        public void Hide()
        {
            _durationTimer.Stop();

            OnHide();
        }

        public void ProcessKeyPressed(PanelKeyId keyId)
        {
            _durationTimer.Stop();

            OnKeyPressed(keyId);
        }

        public void ProcessKeyReleased(PanelKeyId keyId)
        {
            _durationTimer.Start();

            OnKeyReleased(keyId);
        }

        public void StartDurationTimer()
        {
            _durationTimer.Start();
        }

        public void StopDurationTimer()
        {
            _durationTimer.Stop();
        }

        public virtual void OnWindowRotated()
        {
        }

        protected virtual void OnKeyPressed(PanelKeyId keyId)
        {
        }

        protected virtual void OnKeyReleased(PanelKeyId keyId)
        {
        }
    }
}
