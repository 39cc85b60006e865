/*
 * Shows the five-way panel key guidance page in one of three forms and decides what happens when
 * its timer expires. The visible form picks a channel-capable or PC guidance view from the view
 * model at creation. On show it fills that view's hint texts and reads an announcement aloud, and
 * after three seconds it asks the model to switch to the invisible form. The invisible form shows
 * a FiveWayInvisibleView and quits the app after twelve seconds. Key presses and releases become
 * menu items and go to the model with a pressed flag.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using PanelKeyApp.Core.ViewModels;
using PanelKeyApp.TizenTV.Views;

namespace PanelKeyApp.TizenTV.ContentPages
{
    public class FiveWayGuidanceContentPage : ContentPage
    {
        private const uint LIFECYCLE_DURATION_IN_MS = 3 * 1000;
        private const uint LIFECYCLE_INVISIBLE_DURATION_IN_MS = 12 * 1000;

        private FiveWayGuidanceViewModel _model;
        private GuidanceForPanelButtonsSourceEx _view;
        private GuidanceForPanelButtonsSourcePCEx _pcView;
        private FiveWayInvisibleView _invisibleView;

        private readonly bool _visible;

        public FiveWayGuidanceContentPage(ILogger logger, ISystemInfoManager sysMgr, ITtsService tts, INavigation navi, bool visible)
            : base(logger, sysMgr, tts, navi, LIFECYCLE_DURATION_IN_MS)
        {
            _visible = visible;

            // This runs after the base constructor stored three seconds but before Create builds
            // the timer, so the invisible page's timer uses 12000 ms.
            if (!_visible)
            {
                _lifecycleDurationInMS = LIFECYCLE_INVISIBLE_DURATION_IN_MS;
            }
        }

        protected override void OnCreate()
        {
            _model = new FiveWayGuidanceViewModel(_logger, _sysMgr, _navi, _visible);
            // Only one of the three view fields is set. OnDestroy, OnShow and GetLayout repeat the
            // same _visible and CanChangeChannel tests, and they rely on getting the same answer
            // as here to reach that field.
            if (_visible)
            {
                if (_model.CanChangeChannel())
                {
                    _view = new GuidanceForPanelButtonsSourceEx();
                }
                else
                {
                    _pcView = new GuidanceForPanelButtonsSourcePCEx();
                }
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
                if (_model.CanChangeChannel())
                {
                    _view.Dispose();
                }
                else
                {
                    _pcView.Dispose();
                }
            }
            else
            {
                _invisibleView.Dispose();
            }
        }

        protected override void OnShow()
        {
            if (_visible)
            {
                if (_model.CanChangeChannel())
                {
                    _view.Hint1Text = _model.Hint1Text;
                    _view.Hint2Text = _model.Hint2Text;
                    _view.Hint3Text = _model.Hint3Text;
                    _view.UpdateLayout();
                }
                else
                {
                    // The PC view takes only the second and third hints.
                    _pcView.Hint2Text = _model.Hint2Text;
                    _pcView.Hint3Text = _model.Hint3Text;
                    _pcView.UpdateLayout();
                }

                // The announcement is spoken only in the visible form, and OnHide stops speech
                // under the same condition.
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

        public override object GetLayout()
        {
            if (_visible)
            {
                if (_model.CanChangeChannel())
                {
                    return _view;
                }
                else
                {
                    return _pcView;
                }
            }
            else
            {
                return _invisibleView;
            }
        }

        protected override void OnKeyPressed(PanelKeyId keyId)
        {
            MenuItemId menuItemId = _model.ConvertPanelKeyIdToMenuItemId(keyId);

            // The flag is true for a press and false for the matching release of the same key.
            _model.ExecuteMenuItemCommand(menuItemId, true);
        }

        protected override void OnKeyReleased(PanelKeyId keyId)
        {
            MenuItemId menuItemId = _model.ConvertPanelKeyIdToMenuItemId(keyId);

            _model.ExecuteMenuItemCommand(menuItemId, false);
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
