/*
 * Gates the loading app launch and the loading-finish flag on the wizard type held in
 * WizardContext. Both methods proceed only for OOBE, Initial and Sample_Hybrid2; for any other
 * type they log an error and return without acting.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core.Utils;

namespace Tizen.TV.Service.Wizard.Core
{
    sealed class WizardLoadingManager : Singleton<WizardLoadingManager>
    {
        public void LaunchLoading()
        {
            FSLogger.Info(string.Format("GetWizardType:{0}", Singleton<WizardContext>.GetInstance().WizardType));
            // Any other type returns here before launching. Otherwise the loading app is launched
            // with no extra data.
            if (Singleton<WizardContext>.GetInstance().WizardType != SetupTypes.OOBE &&
                SetupTypes.Initial != Singleton<WizardContext>.GetInstance().WizardType &&
                SetupTypes.Sample_Hybrid2 != Singleton<WizardContext>.GetInstance().WizardType)
            {
                FSLogger.Error("WIZARD PNP scenario only support making WizardFluxLoading");
                return;
            }
            WizardLauncherUtil.LaunchApp("org.tizen.wizard-loading", null);
        }

        public void FinishLoading()
        {
            FSLogger.Info(string.Format("GetWizardType:{0}", Singleton<WizardContext>.GetInstance().WizardType));
            // This is the same type check as LaunchLoading, so the flag is written only in the
            // scenarios where loading was launched.
            if (Singleton<WizardContext>.GetInstance().WizardType != SetupTypes.OOBE &&
                SetupTypes.Initial != Singleton<WizardContext>.GetInstance().WizardType &&
                SetupTypes.Sample_Hybrid2 != Singleton<WizardContext>.GetInstance().WizardType)
            {
                FSLogger.Error("WIZARD PNP scenario only support making loading finish flag");
                return;
            }
            WizardFileUtil.MakeLoadingFinishFlag();
        }
    }
}
