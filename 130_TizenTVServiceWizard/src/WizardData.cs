using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core;
using Tizen.TV.Service.Wizard.Core.Utils;
using System.Collections.Generic;

namespace Tizen.TV.Service.Wizard
{
    /// <summary>
    /// It provides commonly used information in wizard.
    /// </summary>
    /// <since_tizen> 4.0 </since_tizen>
    public class WizardData
    {

        /// <summary>
        /// It returns page list for current step.
        /// </summary>
        /// <returns>Page list</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static bool GetPageList(out Dictionary<string, IWizardProdPage> data)
        {
            // Always returns true. The dictionary is whatever the page manager returns and may be
            // null.
            data = Singleton<WizardPageManager>.GetInstance().GetPageList();
            return true;
        }

        /// <summary>
        /// It returns wizard type.
        /// </summary>
        /// <returns>Wizard type</returns>
        /// <see cref="WizardType"/>
        /// <since_tizen> 4.0 </since_tizen>
        public static int GetWizardType()
        {
            // The enum is returned as a plain int, so callers compare against its numeric values.
            return (int)Singleton<WizardContext>.GetInstance().WizardType;
        }

        /// <summary>
        /// It returns Current PageName.
        /// </summary>
        /// <returns>CurrentPageName</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetCurrentPageName()
        {
            // The value comes straight from the shared context and may be null before the first
            // page is shown.
            return Singleton<WizardContext>.GetInstance().CurrentPageName;
        }

        /// <summary>
        /// It returns Before PageName.
        /// </summary>
        /// <returns>BeforePageName</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetBeforePageName()
        {
            return Singleton<WizardContext>.GetInstance().BeforePageName;
        }

        /// <summary>
        /// It returns the current step's number.
        /// </summary>
        /// <returns>Current step number</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static int GetCurrentStepNum()
        {
            return 1;
        }

        /// <summary>
        /// It returns the total number of step.
        /// </summary>
        /// <returns>Total Step Count</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static int GetTotalStepCount()
        {
            return 1;
        }

        /// <summary>
        /// It returns start page parameter.
        /// </summary>
        /// <returns>Start page parameter</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetStartPageParameter()
        {
            // Null unless the launch request carried start_page.
            return Singleton<WizardContext>.GetInstance().StartPageParam;
        }

        /// <summary>
        /// It returns the App name of the application that launched the wizard.
        /// </summary>
        /// <returns>Home app name</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetLauncherApp()
        {
            return Singleton<WizardContext>.GetInstance().Launcher;
        }

        /// <summary>
        /// It returns the App data of the application that launched the wizard.
        /// </summary>
        /// <returns>The Bundle data of launcher</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static Bundle GetLauncherBundle()
        {
            // Each call returns a new, empty bundle.
            return new Bundle();
        }

        /// <summary>
        /// It returns name of start page.
        /// </summary>
        /// <returns>First page name</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetFirstPageName()
        {
            return Singleton<WizardContext>.GetInstance().FirstPageName;
        }

        /// <summary>
        /// It returns whether or not to display a progress bar.
        /// </summary>
        /// <returns>Visible of step</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static bool IsStepVisible()
        {
            // In 4.0, it always returns false.
            return false;
        }

        /// <summary>
        /// It returns whether or not to reverse.
        /// </summary>
        /// <returns>Reverse flag</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static bool IsReversed()
        {
            // Decided by the config utility, not by the setup state in the context.
            return WizardConfigUtil.IsReversed();
        }

        /// <summary>
        /// It returns whether or not to restart after OOBE mode.
        /// </summary>
        /// <returns>OOBE restarted flag</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static bool IsOOBERestarted()
        {
            return Singleton<WizardContext>.GetInstance().OOBERestarted;
        }

        /// <summary>
        /// It returns whether or not to mobile OOBE status.
        /// </summary>
        /// <returns>Mobile OOBE flag</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static bool IsMobileOOBEStaus()
        {
            return false;
        }

        /// <summary>
        /// It returns Mobile OOBE version.
        /// </summary>
        /// <returns>Mobile OOBE version</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetMobileOOBEVersion()
        {
            return "";
        }

        /// <summary>
        /// It returns wizard background image name.
        /// </summary>
        /// <returns>Wizard background image name</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetWizardBGImgName()
        {
            return "";
        }

        /// <summary>
        /// It returns wizard bgm path.
        /// </summary>
        /// <returns>BGM path</returns>
        /// <since_tizen> 4.0 </since_tizen>
        public static string GetBGMPath()
        {
            // Read from the shared context on every call.
            return Singleton<WizardContext>.GetInstance().BGMPath;
        }
    }
}
