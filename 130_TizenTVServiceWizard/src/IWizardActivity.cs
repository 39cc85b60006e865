using System;
using System.Collections.Generic;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.Wizard
{
    /// <summary>
    /// Connection status of the mobile
    /// </summary>
    public enum MobileConnectionStatuses
    {
        /// <summary>
        /// Mobile is not connected to TV
        /// </summary>
        Unconnected,
        /// <summary>
        /// Easy Setup Agent service is connected to TV
        /// </summary>
        EasySetup,
        /// <summary>
        /// Mobile is connected to IoT.CloudServcie
        /// </summary>
        IoTCloud,
        /// <summary>
        /// Mobile is delaying the connection
        /// </summary>
        Delaying
    }
    /// <summary>
    /// Reason for disconnect
    /// </summary>
    public enum MobileUnConntionReasons
    {
        /// <summary>
        /// Mobile is not disconnected to TV
        /// </summary>
        None = 0,
        /// <summary>
        /// TV Back Key is pressed
        /// </summary>
        TVBackKey,
        /// <summary>
        /// Mobile Back Key is pressed
        /// </summary>
        MobileBackKey,
        /// <summary>
        /// Mobile failed to connect IoT cloud service.
        /// </summary>
        IoTCloudFailed,
        /// <summary>
        /// Mobile failed to match with TeamCode.
        /// </summary>
        EasySetupPINFailed,
        /// <summary>
        /// Network connection failed while Easy Setup between mobile and TV.
        /// </summary>
        EasySetupNetworkFailed,
        /// <summary>
        /// SSO failed while step "Account" of easy setup.
        /// </summary>
        EasySetupSSOFailed,
        /// <summary>
        /// Send Terms Result Failed of Easy Setup.
        /// </summary>
        EasySetupTermsFailed
    }
    /// <summary>
    /// The factory class to create the WIZARD Activity instance.
    /// If all components of Wizard are installed by package to device, then Wizard module is created by this WizardActivityFactory.
    /// This version is only implemented for Initial setup and needed by hosting the legacy codes.
    /// </summary>
    public interface IWizardActivityFactory {
        /// <summary>
        /// The method to create the Wizard Activity instance.
        /// If this method returned true, then wvm paramater has informations that is mapping between setup type and createdActivityFunctionName and 
        /// path of created Activity defined in the given package.
        /// This informations are used to build a Wizard Activity manager in Wizard framework.
        /// </summary>
        /// <param name="wvm">Output data. The instance of WVM that is applied informations about setup type and createdActivityFunctionName allowed in the given package.</param>
        /// <returns>Pass = true, Fail = false</returns>
        bool GetWizardActivity(ref WizardActivityVersionManager wvm);
    }
    /// <summary>
    /// Generic interface of Page that is handled on Wizard Activity legacy codes.
    /// All pages are implementing this interface that belongs each use case.
    /// And it is added by CreatedActivityFunctionName.
    /// </summary>
    public interface IWizardProdPage
    {
        /// <summary>
        /// The Activity ID that is informed by UC about Page
        /// </summary>
        string ActivityId { get; }
        /// <summary>
        /// Page name itself
        /// </summary>
        string PageName { get; }

        /// <summary>
        /// Page layout present by UI framework that is in legacy codes
        /// </summary>
        Tizen.TV.FLUX.Component.Layout PageLayout { get; }

        /// <summary>
        /// This callback occurs once when Wizard Activity View create
        /// </summary>
        void OnCreate();
        /// <summary>
        /// This callback occurs once when Wizard Activity View destroyed
        /// </summary>
        void OnDestroy();
        /// <summary>
        /// This callback occurs before appear to screen whenever void OnShow(PageMovingDirections  direction)
        /// Previous and next page can be differed by PageChanged and PagePassed callbacks
        /// </summary>
        /// <param name="direction">The page movement direction, next,previus and start page</param>
        void OnPrepare(PageMovingDirections direction);
        /// <summary>
        /// This callback occurs whenever the Wizard Activity View appeared on screen
        /// </summary>
        /// <param name="direction">The page movement direction, next,previus and start page</param>
        void OnShow(PageMovingDirections direction);
        /// <summary>
        /// This callback occurs whenever the Wizard Activity View disappeared from screen
        /// </summary>
        /// <param name="direction">The page movement direction, next,previus and start page</param>
        void OnHide(PageMovingDirections direction);
        /// <summary>
        /// This callback image occurs when Wizard Activitiy View is displayed and the Skip text of message is displayed.
        /// if Skip operation pressed,  whetherActivity function has to return false.
        /// </summary>
        /// <returns>Pass = true, Fail = false, if skiped, then return false</returns>
        bool WhetherActivity();
        /// <summary>
        /// This callback occurs when Wizard Activitiy View is displayed and the Skip text is. If this operation is crashed
        /// whether activity has to return false, regardless the step is skipped.
        /// </summary>
        /// <returns></returns>
        bool WhetherSkip();
        /// <summary>
        /// This callback occurs whenever the component belongs to Wizard framework interface clicked
        /// This information is used to control BGM behavior by UC
        /// </summary>
        /// <param name="obj">Component of Object</param>
        void OnWizardObjectClick(Components obj);
        /// <summary>
        /// This callback occurs to receive the message from other Wizard Activity.
        /// </summary>
        /// <param name="from">Page name that is caller.</param>
        /// <param name="message">Message</param>
        /// <param name="reply">Returned reply message</param>
        void OnPageMessage(string from, string message, ref string reply);
        /// <summary>
        /// This information is developer's reference for Wizard Framework component management.
        /// NOTE. This information is automatically distributed to the UC through the WM
        /// </summary>
        /// <param name="info">Info that is contained owner, maincomponent, subcomponent.</param>
        void DeveloperInfo(ref DeveloperInfos info);

        /// <summary>
        /// This callback is occured whenever change the current page
        /// </summary>
        /// <param name="curpage">Current Page</param>
        /// <param name="prevpage">Previous Pagre</param>
        void OnPageChanged(string curpage, string prevpage);

        /// <summary>
        /// This callback is occured whenerver pass the pages
        /// </summary>
        /// <param name="passedpage">Passed Page</param>
        /// <param name="direction">Page move direction</param>
        void OnPagePassed(List<string> passedpage, PageMovingDirections direction);
    }

    /// <summary>
    /// Generic Interface of Page that is handled on Wizard Activity legacy codes.For Mobile.
    /// All pages are implementing this interface that belongs each use case.
    /// </summary>
    public interface IWizardMobilePage
    {
        // Use the same interfaces as OOBE
        // OnCreate
        // OnDestroy
        // OnPrepare
        // OnShow
        // OnHide

        // Below interfaces should be overriden
        // WhetherActivity
        // WhetherSkip
        // OnWizardObjectClick (Except StepIndicator)
        // OnPageMessage
        // DeveloperInfo
        // OnPageChanged
        // OnPagePasssed

        // New
        string ActivityId { get; }
        /// <summary>
        /// Page name itself
        /// </summary>
        string PageName { get; }

        /// <summary>
        /// This callback occurs whenever mobile is arrived for other step.
        /// </summary>
        /// <param name="preStep">Step before</param>
        /// <param name="curStep">Current step</param>
        /// <param name="direction"></param>
        void OnStepChangedForMobile(string curStep, string preStep, PageMovingDirections direction);

        /// <summary>
        /// This callback occurs after established connetion with mobile. This paramater will be automatically changed.
        /// </summary>
        /// <param name="status">Mobile connection status.</param>
        void OnMobileConnected(MobileConnectionStatuses status);

        /// <summary>
        /// This callback occurs after mobile is diconnected.
        /// </summary>
        /// <param name="mobileName">The mobile name that is disconnected.</param>
        /// <param name="reason">Reason that discoonnected</param>
        void OnMobileUnConnected(string mobileName, MobileUnConntionReasons reason = MobileUnConntionReasons.None);

        /// <summary>
        /// This callback occurs when mobile is delaying the connection process.
        /// </summary>
        /// <param name="mobileName">Mobile name that is delaying.</param>
        void OnMobileDelaying(string mobileName);

        /// <summary>
        /// This callback occurs when Wizard Activitiy View is displayed and the Skip text of message is displayed.
        /// if Skip operation pressed,  whetherActivity function has to return false.
        /// </summary>
        /// <returns>Pass = true, Fail = false, if skiped, then return false</returns>
        bool WhetherActivityForMobile();
        /// <summary>
        /// /// This callback occurs when Wizard Activitiy View is displayed and the Skip text is. If this operation is crashed
        /// whether activity has to return false, regardless the step is skipped.
        /// </summary>
        /// <returns></returns>
        bool WhetherSkipForMobile(PageMovingDirections direction);

        /// <summary>
        /// This callback occurs whenever other message form from message history is received by mobile.
        /// If this callback is used  by TV, it returned message item whatever.
        /// </summary>
        /// <param name="message">Reply message as  serialized JSON format string.</param>
        void OnMessageFromMobile(string message);
    }
}
