using System.Threading;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.TV.Application;
using Tizen.System;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.FLUX.Component;

using Tizen.TV.Service.Wizard.Text;
using Tizen.TV.Logger;

namespace Tizen.TV.Service.Wizard
{
    /// <summary>
    /// The application management factory pattern method for generating a WizardActivity derived class's instance
    /// </summary>
    public delegate WizardActivity DelegateFork();

    /// <summary>
    /// Set option for module behavior
    /// </summary>
    public enum PauseTerminationTypes
    {
        /// <summary>
        /// Use default defined by module (OOBE = NotTerminated, others = TerminatedImmediately, default means only supporting for OOBE module)
        /// </summary>
        Default,
        /// <summary>
        /// Application Terminated by Home Key after returning Pause
        /// - Manage the activity with the LifeCycle of main UI thread's loop
        /// - Main Thread's terminating process won't stop
        /// </summary>
        NotTerminated,
        /// <summary>
        /// Application is forcibly terminated after returning Pause
        /// - Terminated to its own thread as soon as an event is returned, without having to wait for the lifecycle of the activity
        /// - When an event occurs, the event code is forced to terminate.
        /// - Immediately can cause a process to kill while performing some work
        /// </summary>
        TerminatedImmediately
    }
    /// <summary>
    /// Setup type
    /// </summary>
    public enum SetupTypes
    {
        /// <summary>
        /// INVALID setup type. It can't be used for running WIZARD framework.
        /// </summary>
        None = -1,
        /// <summary>
        /// OOBE setup type. Provide the setup by OOBE use case.
        /// </summary>
        OOBE = 0,
        /// <summary>
        /// Initial setup type. Provide the setup by Initial use case.
        /// </summary>
        Initial,
        /// <summary>
        /// Terms setup type. Provide the setup by Terms use case.
        /// </summary>
        Terms,
        /// <summary>
        /// SmartHub setup type. Provide the setup by SmartHub use case.
        /// </summary>
        SmartHub,
        /// <summary>
        /// Hotplug setup type. Provide the setup by Hotplug use case.
        /// </summary>
        Hotplug,
        /// <summary>
        /// Sso setup type. Provide the setup by Sso use case.
        /// </summary>
        Sso,
        /// <summary>
        /// SsoAlone setup type. Provide the setup by SsoAlone use case. It is only for the unity game account.
        /// </summary>
        SsoAlone,
        /// <summary>
        /// FullSso setup type. Provide the setup by FullSso use case.
        /// </summary>
        FullSso,
        /// <summary>
        /// UniversalRemote setup type. Provide the setup by UniversalRemote use case.
        /// </summary>
        UniversalRemote,
        /// <summary>
        /// Network setup type. Provide the setup by Network use case.
        /// </summary>
        Network,
        /// <summary>
        /// Channel setup type. Provide the setup by Channel use case.
        /// </summary>
        Channel,
        /// <summary>
        /// TV setup type. Provide the setup by TV use case.
        /// </summary>
        TV,
        /// <summary>
        /// Provider setup type. Provide the setup by Provider use case.
        /// </summary>
        Provider,
        /// <summary>
        /// ArtPromotion setup type. Provide the setup by ARt Promotion use case.
        /// </summary>
        ArtPromotion,
        /// <summary>
        /// LiteMVPD setup type. Provide the setup by LiteMVPD use case.
        /// </summary>
        LiteMvpd,
        /// <summary>
        /// MobileInitial setup type. Provide the setup by Mobile Initial use case.
        /// </summary>
        MobileInitial,
        /// <summary>
        /// DirectAccess setup type. Provide the setup by DirectAccess use case.
        /// </summary>
        DirectAccess,
        /// <summary>
        /// EasyConnect setup type. Provide the setup by EasyConnect use case.
        /// </summary>
        EasyConnect,
        /// <summary>
        /// Video TroubleShootting setup type. Provide the setup by Video TroubleShootting use case.
        /// </summary>
        VideoTroubleShooting,
        /// <summary>
        /// Audio TroubleShootting setup type. Provide the setup by Audio TroubleShootting use case.
        /// </summary>
        AudioTroubleShooting,
        /// <summary>
        /// NetworkTerms setup type. Provide the setup by Network Terms use case.
        /// </summary>
        NetworkTerms,
        /// <summary>
        /// AiSpeaker setup type. Provide the setup by AiSpeaker use case.
        /// </summary>
        AiSpeaker,
        /// <summary>
        /// AiSpeakerMenu setup type. Provide the setup by AiSpeakerMenu use case.
        /// </summary>
        AiSpeakerMenu,
        /// <summary>
        /// AiSpeakerError setup type. Provide the setup by AiSpeakerError use case.
        /// </summary>
        AiSpeakerError,
        /// <summary>
        /// EnterpriseEnrollment setup type. Provide the setup by EnterpriseEnrollment use case.
        /// </summary>
        EnterpriseEnrollment,
        /// <summary>
        /// VoiceOnboarding setup type. Provide the setup by VoiceOnboarding use case.
        /// </summary>
        VoiceOnboarding,
        /// <summary>
        /// VoiceOnboardingVoiceId setup type. Provide the setup by VoiceOnboardingVoiceId use case.
        /// </summary>
        VoiceOnboardingVoiceId,
        /// <summary>
        /// OsuTerms setup type. Provide the setup by OsuTerms use case.
        /// </summary>
        OsuTerms,
        /// <summary>
        /// PrivacychoiceTerms setup type. Provide the setup by PrivacychoiceTerms use case.
        /// </summary>
        PrivacychoiceTerms,
        /// <summary>
        /// ProviderRecommend setup type. Provide the setup by ProviderRecommend use case.
        /// </summary>
        ProviderRecommend,
        /// <summary>
        /// Etc setup type. Provide the setup by Etc use case.
        /// </summary>
        Etc,
        /// <summary>
        /// ZeroConfiguration setup type. Provide the setup by ZeroConfiguration use case.
        /// </summary>
        ZeroConfiguration,
        /// <summary>
        /// Wizard Sample setup type. Provide the Wizard Sample use case.
        /// </summary>
        Sample,
        /// <summary>
        /// Wizard Sample setup type. Provide the Wizard Sample use case with Hybrid option 1.
        /// </summary>
        Sample_Hybrid1,
        /// <summary>
        /// Wizard Sample setup type. Provide the Wizard Sample use case with Hybrid option 2.
        /// </summary>
        Sample_Hybrid2
    }
}

namespace Tizen.TV.Service.Wizard.Core
{
    /// <summary>
    /// Calls a page can make back into the wizard to move between pages, drive shared UI and BGM,
    /// and send messages or logs.
    /// </summary>
    internal interface IWizardPageControlListener
    {
        void GotoNextPage();
        void GotoPrevPage();

        void GotoSpecificPage(string targetPageName);
        void GotoStartPage();
        void ExitApp();

        void RestructOrderedPage();

        /// <summary>
        /// The custom text defaults to empty, so calls for controls that take no text can leave it
        /// out.
        /// </summary>
        void ControlObject(Components obj, ComponentControls control, string custom = "");
        void ControlBGM(BGMControls control);

        void SendKPILog(string message);
        /// <summary>
        /// The reply callback is optional; a null default means the sender gets no reply.
        /// </summary>
        void SendPageMessage(string from, string dest, string message, ServiceManager.ReplyCallback callback = null);
        void SendMessageToMobile(string message);
        /// <summary>
        /// Sets how a pause is handled for the running module, using the PauseTerminationTypes
        /// choices.
        /// </summary>
        void SetPauseExitStatus(PauseTerminationTypes status);
    }
}
