/*
 * Shows a one-way control menu guidance hint, speaks the model's TTS text and passes a center key
 * release to the view model's command. No other key does anything, and the page quits the app when
 * its 3000 ms timeout fires.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.TizenTV.Views;
using PanelKeyApp.Core.ViewModels;
using PanelKeyApp.Core.Shared;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.ContentPages
{
    public class OneWayGuidanceContentPage : ContentPage
    {
        private const uint LIFECYCLE_DURATION_IN_MS = 3000;
        private OneWayGuidanceViewModel _model;
        private GuidanceToControlMenuEx _view;

        public OneWayGuidanceContentPage(ILogger logger, ISystemInfoManager sysMgr, ITtsService tts, INavigation navi)
            : base(logger, sysMgr, tts, navi, LIFECYCLE_DURATION_IN_MS)
        {
        }

        protected override void OnCreate()
        {
            _model = new OneWayGuidanceViewModel(_logger, _navi);
            _view = new GuidanceToControlMenuEx();
        }

        protected override void OnDestroy() 
        {
            _view.Dispose();
        }

        protected override void OnShow()
        {
            _view.HintText = _model.HintText;
            _tts.Read(_model.TTSText);
        }

        protected override void OnHide()
        {
            _tts.Stop();
        }

        protected override void OnKeyReleased(PanelKeyId keyId)
        {
            // The command runs on release, not on press; this page does not override OnKeyPressed.
            if (keyId == PanelKeyId.GAMEPAD_CENTER)
            {
                _model.OnCommand();
            }
        }

        public override object GetLayout()
        {
            return _view;
        }

        protected override void OnDurationTimeOut()
        {
            _sysMgr.QuitApp();
        }
    }
}
