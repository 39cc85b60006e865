/*
 * Turns wizard requests into outgoing calls. RequestLaunch builds a string map from the wizard
 * type, the start page and the JSON URI held in WizardContext, then launches the wizard app with
 * that map. The other methods forward page moves, loading completion and exit as named messages
 * through the message connection stub. Only RequestLaunch reads the shared WizardContext
 * singleton; the rest pass their arguments straight through.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core.Utils;

namespace Tizen.TV.Service.Wizard.Core
{
    sealed class WizardInteractionManager : Singleton<WizardInteractionManager>
    {
        public void RequestLaunch(SetupTypes wizardType, string pageName)
        {
            Dictionary<string, string> extraData = new Dictionary<string, string>();
            // This is a reverse lookup: it finds the key whose value equals wizardType. If nothing
            // matches, FirstOrDefault yields a default pair whose Key is null, so no type entry is
            // added below.
            KeyValuePair<string, SetupTypes> setupType = Singleton<WizardContext>.GetInstance().SetupTypeList.Where(kvp => kvp.Value == wizardType).FirstOrDefault();
            string type = setupType.Key;

            FSLogger.Info("RequestLaunch type:"+ type + ", start pageName:"+pageName + ", uri:"+ Singleton<WizardContext>.GetInstance().JsonUri);
            if (!string.IsNullOrEmpty(type))
            {
                extraData.Add("type", type);
            }
            if (!string.IsNullOrEmpty(pageName))
            {
                extraData.Add("start_page", pageName);
            }
            if (!string.IsNullOrEmpty(Singleton<WizardContext>.GetInstance().JsonUri))
            {
                extraData.Add("uri", Singleton<WizardContext>.GetInstance().JsonUri);
            }
            // The launcher entry is added unconditionally, so the map is never empty even when
            // type, page and URI are all missing.
            extraData.Add("launcher", "wizard");
            WizardLauncherUtil.LaunchApp("org.tizen.wizard", extraData);
        }

        public void NotifyPageChange(string pageName, PageMovingDirections direction)
        {
            FSLogger.Info(string.Format("pagename:{0}, direction:{1}", pageName, direction));
            // Directions other than Next, Previous and Jump send no message; only the log line is
            // written.
            if (direction == PageMovingDirections.Next)
            {
                WizardMessageConnectionStub.GetInstance().SendMessage("notifyNextPage", pageName);
            }
            else if (direction == PageMovingDirections.Previous)
            {
                WizardMessageConnectionStub.GetInstance().SendMessage("notifyPrevPage", pageName);
            }
            else if (direction == PageMovingDirections.Jump)
            {
                WizardMessageConnectionStub.GetInstance().SendMessage("notifyJumpPage", pageName);
            }
        }

        public void NofityFinishLoading(string data)
        {
            FSLogger.Info("data:" + data);
            WizardMessageConnectionStub.GetInstance().SendMessage("finishLoading", data);
        }

        public void RequestExit()
        {
            // The exit message carries an empty payload string.
            WizardMessageConnectionStub.GetInstance().SendMessage("exitApp", "");
        }
    }
}
