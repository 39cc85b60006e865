/*
 * Answers three yes/no questions about an application id through the Tizen application APIs:
 * whether it is in the foreground, whether it is running, and whether it is installed. Each method
 * catches every exception, logs it and reports false, so a caller cannot tell a failed query from
 * a negative answer.
 */
using System;


namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public sealed class CommonApp
    {
        public static bool IsForeground(string appId)
        {
            try
            {
                // The using block disposes the running context on both return paths. An exception
                // here, which the log message treats as the app not running, lands in the catch
                // and yields false.
                using (Tizen.Applications.ApplicationRunningContext context = new Tizen.Applications.ApplicationRunningContext(appId))
                {
                    Logger.Debug(String.Format("##IsForeground : {0} {1}", appId, context.State));

                    if (context.State == Tizen.Applications.ApplicationRunningContext.AppState.Foreground)
                    {
                        return true;
                    }
                }
            }
            catch( Exception e )
            {
                Logger.Debug("##IsForeground : " + appId + " is not running : " + e.Message);
            }
            return false;
        }

        public static bool IsRunning(string appId)
        {
            try
            {
                Logger.Debug("appId: " + appId);
                if( Tizen.Applications.ApplicationManager.IsRunning(appId))
                {
                    Logger.Debug("[" + appId + "] is already running!");
                    return true;
                }
            }
            catch (ArgumentException ae)
            {
                Logger.Debug("ArgumentException: " + ae);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            return false;
        }

        public static bool IsInstalled(string appId)
        {
            bool isInstalled = false;
            try
            {
                Tizen.Applications.ApplicationInfo info = Tizen.Applications.ApplicationManager.GetInstalledApplication(appId);
                if (info != null)
                {
                    isInstalled = true;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(string.Format("Exception: {0}", exception));
            }
            // The result is logged at info level whether the lookup found the app, returned null
            // or threw.
            Logger.Info(string.Format("  [{0}] - Installed:{1}", appId, isInstalled));
            return isInstalled;
        }
    }
}
