/*
 * Abstract base for settings menu items. It adds a voice-command hook that returns an empty string
 * unless overridden, and an enable setter that logs before it assigns the new value.
 */
using Tizen.TV.Multimedia;
using Tizen.TV.Service;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;
using Tizen.TV.System.Boost;
using Tizen.Applications;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public abstract class CompSettingMenuBase : CommonMenuItem
    {
        public virtual string VoiceMenuCommandSid()
        {
            return "";
        }

        public virtual void SetMenuEnable(bool enable)
        {
            // The log shows the previous Enable value, because it runs before the assignment.
            FSLogger.DebugC("ID:%s1, Enable: %s2", ID, Enable?"T":"F");
            Enable = enable;
        }
    }

}
