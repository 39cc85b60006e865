/*
 * Shows Multi View popups: a toast asking the user to turn the Multi View option on, and a
 * two-button message box for when Multi View isn't supported. The message-box path stores the
 * launch data in a field before showing the box, because the Launch button's callback runs later
 * and reads that field to force Multi View to start with it. Cancel only logs.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.ScreenOnScreen.MVLaunchData;
using Tizen.Tv.App.CoBA.Components.LiveTV;

namespace Tizen.Tv.App.CoBA.Components.LiveTV.MultiView{
    internal class MultiViewMessageBox {
        private string launchData;

        public MultiViewMessageBox() {
            // do nothing
        }

        public void ShowToastMultiviewNotAvailable(){
            // The toast text is a format string whose two placeholders are filled with the Multi
            // View name and then its On option name.
            string toastMessage = string.Format(ResourceLiveTV.Text(ResourceLiveTV.TextType.POPUP_MULTIVIEW_NEED_TO_ENABLE_VZ_PIP), 
                                                ResourceLiveTV.Text(ResourceLiveTV.TextType.MULTI_VIEW), 
                                                ResourceLiveTV.Text(ResourceLiveTV.TextType.MULTI_VIEW_OPTION_ON));
            new ToastPopup(toastMessage).Show();
        }

        public void ShowMsgMultiViewNotSupported(string launchData){
            FSLogger.Debug("[MVP] ShowMsgMultiViewNotSupported");
            // Stored before the box is shown so OnLaunch sees this call's data when the user
            // presses the first button; a later call overwrites it, even if an earlier box is
            // still open.
            SetLaunchData(launchData);
            List<MessageBox.Button> buttons = new List<MessageBox.Button> {new MessageBox.Button(ResourceLiveTV.Text(ResourceLiveTV.TextType.POPUP_MULTIVIEW_ANTENNA), OnLaunch),
                                                                           new MessageBox.Button(ResourceLiveTV.Text(ResourceLiveTV.TextType.STRING_CANCEL), OnCancel)};
            string multiView = ResourceLiveTV.Text(ResourceLiveTV.TextType.MULTI_VIEW);
            string title = ResourceLiveTV.Text(ResourceLiveTV.TextType.POPUP_MULTIVIEW_NOT_SUPPORTED);
            string message = string.Format(ResourceLiveTV.Text(ResourceLiveTV.TextType.POPUP_CHANGE_MV_MODE), multiView);
            MessageBox messageBox = new MessageBox(title, message, buttons, 0, DimType.AppBase);
            messageBox.Show();
        }

        private void OnLaunch() {
            FSLogger.Debug("[MVP] Launch ForceToLaunchMultiView");
            MVLauncher.ForceToLaunchMultiView(MVLaunchBy.ForceMultiViewInterface, launchData);
        }

        private void OnCancel() {
            FSLogger.Debug("[MVP] Cancel Multiview");
        }

        public void SetLaunchData(string launchData) {
            this.launchData = launchData;
        }
    }
}
