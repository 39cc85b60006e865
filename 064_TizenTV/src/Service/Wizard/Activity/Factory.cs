/*
 * Registers one wizard activity with the caller's version manager at version 10, using a delegate
 * built from WizardActivityTest.Alloc. AddWizardActivity wraps the delegate and version in a
 * WizardActivityAgent and logs an error if Add reports failure.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard;

namespace Tizen.TV.Service.Wizard.Activity
{
    public sealed class Factory : IWizardActivityFactory
    {
        public bool GetWizardActivity(ref WizardActivityVersionManager wvm)
        {
            FSLogger.Info("Add DEVGRU GetWizardActivity");
            AddWizardActivity(ref wvm, "com.quavilor.tv.wizard.hotplug", "com.quavilor.tv.wizard.hotplug", 10, new DelegateFork(WizardActivityTest.Alloc));
            // Returns true whether or not the registration succeeded.
            return true;
        }
        private void AddWizardActivity(ref WizardActivityVersionManager wvm, string activityID, string doxygen, int version, DelegateFork function)
        {
            if (!wvm.Add(activityID, new WizardActivityAgent(function, version), doxygen))
                FSLogger.Error("Add " + activityID + " failed");
            FSLogger.Error(string.Format("Add :{0}, version :{1} Pass", activityID, version));
        }
    }
}
