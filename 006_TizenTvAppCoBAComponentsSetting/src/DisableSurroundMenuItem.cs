/*
 * Menu entry that, when chosen, reports the selection to KPIManager and launches the
 * org.tizen.NetworkSpeaker app on its DisableSurround window. It passes this process's name under
 * a relocation key and a force-boost flag. The title is reread from the sound output resources on
 * each Update.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class DisableSurroundMenuItem : CompSettingMenuBase
    {
        Element parent;

        public DisableSurroundMenuItem (Element parent)
        {
            this.parent = parent;
            this.ID = "DisableSurround";
            // Same loading time value as the other surround entries that SoundOutputElement
            // builds.
            this.SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISABLE_SURROUND_TEXT);
        }

        public override string VoiceMenuCommandSid()
        {
            return "COM_SID_DIABLE_SURROUND";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);

            Dictionary<string, string> launchArgs = new Dictionary<string, string>();
            launchArgs.Add("window", "DisableSurround");
            launchArgs.Add("__K_EX_FORCE_BOOST", "enable");
            launchArgs.Add("__K_RELOCATE_BELOW", CompSettingCommon.GetProcessName());
            AppLauncher.LaunchApp("org.tizen.NetworkSpeaker", launchArgs, false);
        }
    }
}
