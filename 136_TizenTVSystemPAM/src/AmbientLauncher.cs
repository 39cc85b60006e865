/*
 * Launches and terminates one application whose id is set with SetAppId before LaunchApp.
 * LaunchApp sends a default-operation launch request in group mode, and TerminateApp ends the
 * running instance through its running context. Both methods log failures instead of throwing
 * them.
 */
using Tizen.Applications;

namespace Tizen.TV.System.PAM
{
    internal class AmbientLauncher
    {
        private string appID;
        public void SetAppId(string appID) => this.appID = appID;

        public void LaunchApp()
        {
            var appControl = new AppControl()
            {
                ApplicationId = appID,
                Operation = AppControlOperations.Default,
                LaunchMode = AppControlLaunchMode.Group
            };
            try
            {
                AppControl.SendLaunchRequest(appControl);
            }
            catch(global::System.Exception e)
            {
                Tizen.Log.Error(Define.LogTag, "Fail to Launch App err = " + e.Message);
            }
            Tizen.Log.Info(Define.LogTag, "App Launch : " + appID);
        }

        public void TerminateApp()
        {
            // A null id means no id was set or the app was already terminated, so a repeated call
            // does nothing.
            if (appID == null)
                return;

            ApplicationRunningContext ctx = null;
            try
            {
                ctx = new ApplicationRunningContext(appID);
                ctx.Terminate();
            }
            catch (global::System.Exception e)
            {
                Tizen.Log.Error(Define.LogTag, "Fail to Terminate App err = " + e.Message);
            }
            finally
            {
                ctx?.Dispose();
            }
               

            Tizen.Log.Info(Define.LogTag, "App Terminated : " + appID);
            // The id is cleared even when termination failed, so TerminateApp returns early until
            // SetAppId is called again.
            appID = null;
        }
    }
}
