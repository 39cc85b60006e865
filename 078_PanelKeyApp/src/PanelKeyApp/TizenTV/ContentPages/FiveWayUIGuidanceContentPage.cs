/*
 * Shows the five-way button guidance either as a visible view or as an invisible one; the
 * constructor's visible flag decides which and also sets the view model's mode. Every panel key
 * press and release is turned into a menu item and passed to the model, with true for a press and
 * false for a release. When the timeout fires, a visible page asks the model to switch to
 * invisible mode, while an invisible page quits the app.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.TizenTV.Views;
using PanelKeyApp.Core.ViewModels;
using PanelKeyApp.Core.Shared;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.ContentPages
{
    public class FiveWayUIGuidanceContentPage : ContentPage
    {
        private const uint LIFECYCLE_DURATION_IN_MS = 3000;
        private const uint LIFECYCLE_INVISIBLE_DURATION_IN_MS = 12000;
        private FiveWayUIGuidanceViewModel _model;
        private GuidanceForPanelButtonsUIEx _view;
        private FiveWayInvisibleView _invisibleView;
        private readonly bool _visible;

        public FiveWayUIGuidanceContentPage(ILogger logger, ISystemInfoManager sysMgr, ITtsService tts, INavigation navi, bool visible)
            : base(logger, sysMgr, tts, navi, LIFECYCLE_DURATION_IN_MS)
        {
            this._visible = visible;
            if (!this._visible)
            {
                // Runs after the base constructor has taken 3000 ms and replaces it with 12000 ms,
                // so the invisible page lasts four times as long.
                _lifecycleDurationInMS = LIFECYCLE_INVISIBLE_DURATION_IN_MS;
            }
        }

        protected override void OnCreate()
        {
            _model = new FiveWayUIGuidanceViewModel(_logger, _sysMgr, _navi, _visible);
            if (_visible)
            {
                _view = new GuidanceForPanelButtonsUIEx();
            }
            else
            {
                _invisibleView = new FiveWayInvisibleView();
            }
        }

        protected override void OnDestroy()
        {
            if (_visible)
            {
                _view.Dispose();
            }
            else
            {
                _invisibleView.Dispose();
            }
        }

        protected override void OnShow()
        {
            // Only the visible page sets hint text and speaks; the invisible page shows nothing
            // and stays silent.
            if (_visible)
            {
                _view.Hint1Text = _model.Hint1Text;
                _view.Hint2Text = _model.Hint2Text;
                _tts.Read(_model.AppearTTSText);
            }
        }

        protected override void OnHide()
        {
            if (_visible)
            {
                _tts.Stop();
            }
        }

        protected override void OnKeyPressed(PanelKeyId keyId)
        {
            // Keys are not filtered here. The model decides what each converted menu item does.
            var menuItemId = _model.ConvertPanelKeyIdToMenuItemId(keyId);
            _model.ExecuteMenuItemCommand(menuItemId, true);
        }

        protected override void OnKeyReleased(PanelKeyId keyId)
        {
            var menuItemId = _model.ConvertPanelKeyIdToMenuItemId(keyId);
            _model.ExecuteMenuItemCommand(menuItemId, false);
        }

        public override object GetLayout()
        {
            if (_visible)
            {
                return _view;
            }
            else
            {
                return _invisibleView;
            }
        }

        protected override void OnDurationTimeOut()
        {
            if (_visible)
            {
                _model.ExecuteSwitchToInvisibleCommand();
            }
            else
            {
                _sysMgr.QuitApp();
            }
        }
    }
}
