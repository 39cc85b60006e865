/*
 * Shows a panel-key lock screen in a five-way or one-way layout, chosen by isFiveWay, and speaks
 * both hint texts. Holding the center key starts a 4500 ms unlock timer; if it fires, the panel
 * key is unlocked and the app quits. Releasing the key, hiding the page or destroying it tears the
 * timer down through DestroyUnlockTimer. Otherwise the page quits the app when its 3000 ms timeout
 * fires.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.TizenTV.Infrastructures;
using PanelKeyApp.TizenTV.Views;
using PanelKeyApp.Core.ViewModels;
using PanelKeyApp.Core.Shared;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.ContentPages
{
    public class LockContentPage : ContentPage
    {
        private const uint LIFECYCLE_DURATION_IN_MS = 3000;
        private const uint UNLOCK_DURATION_IN_MS = 4500;
        private LockViewModel _model;
        private ButtonLockOnEx _fivewayView;
        private ControlMenuLockEx _onewayView;
        private readonly bool _isFiveWay;
        /// <summary>
        /// Null whenever no unlock countdown is running. OnKeyPressed creates it, and
        /// OnUnlockTimeout and DestroyUnlockTimer set it back to null.
        /// </summary>
        private ITimer _unlockTimer;

        public LockContentPage(ILogger logger, ISystemInfoManager sysMgr, ITtsService tts, INavigation navi, bool isFiveWay)
            : base(logger, sysMgr, tts, navi, LIFECYCLE_DURATION_IN_MS)
        {
            _isFiveWay = isFiveWay;
        }

        protected override void OnCreate()
        {
            _model = new LockViewModel(_isFiveWay);
            if (_isFiveWay)
            {
                _fivewayView = new ButtonLockOnEx();
            }
            else
            {
                _onewayView = new ControlMenuLockEx();
            }
        }

        protected override void OnDestroy()
        {
            if (_isFiveWay)
            {
                _fivewayView.Dispose();
            }
            else
            {
                _onewayView.Dispose();
            }
            DestroyUnlockTimer();
        }
        
        protected override void OnShow()
        {
            if (_isFiveWay)
            {
                _fivewayView.Hint1Text = _model.Hint1Text;
                _fivewayView.Hint2Text = _model.Hint2Text;
            }
            else
            {
                _onewayView.Hint1Text = _model.Hint1Text;
                _onewayView.Hint2Text = _model.Hint2Text;
            }
            // Both hints are joined and passed to TTS in one call.
            _tts.Read(_model.Hint1Text + _model.Hint2Text);
        }
        
        protected override void OnHide()
        {
            _tts.Stop();
            DestroyUnlockTimer();
        }
        
        public override object GetLayout()
        {
            if (_isFiveWay) {
                return _fivewayView;
            }
            return _onewayView;
        }

        protected override void OnDurationTimeOut()
        {
            _sysMgr.QuitApp();
        }

        protected override void OnKeyPressed(PanelKeyId keyId)
        {
            if (keyId == PanelKeyId.GAMEPAD_CENTER_LONG_RELEASED)  // long pressed
            {
                _logger.Info("long pressed");
                // The null check stops repeated long-press events during one hold from restarting
                // the countdown. Each new hold builds a fresh timer.
                if (_unlockTimer == null)
                {
                    _logger.Info("start unlock timer");
                    _unlockTimer = new TizenTVTimer(_logger);
                    _unlockTimer.Create(UNLOCK_DURATION_IN_MS, OnUnlockTimeout);
                    _unlockTimer.Start();
                }
            }
        }

        protected override void OnKeyReleased(PanelKeyId keyId)
        {
            if (keyId == PanelKeyId.GAMEPAD_CENTER_LONG_RELEASED)
            {
                _logger.Info("long release, stop unlock timer");
                DestroyUnlockTimer();
            }
        }

        private void OnUnlockTimeout()
        {
            _logger.Info("unlock panel key! Exit app!");
            // The panel key is unlocked before the app quits. Setting the timer to null makes a
            // later DestroyUnlockTimer call do nothing.
            _sysMgr.UnlockPanelKey();
            _unlockTimer.Stop();
            _unlockTimer.Destroy();
            _unlockTimer = null;
            _sysMgr.QuitApp();
        }

        /// <summary>
        /// Does nothing when no timer exists, so OnHide, OnDestroy and OnKeyReleased can each call
        /// it in any order.
        /// </summary>
        private void DestroyUnlockTimer()
        {
            if (_unlockTimer != null)
            {
                _logger.Info("Disabled the unlock timer");
                _unlockTimer.Stop();
                _unlockTimer.Destroy();
                _unlockTimer = null;
            }
        }
    }
}
