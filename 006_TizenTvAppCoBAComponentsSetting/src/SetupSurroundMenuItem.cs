/*
 * Menu entry shown for multiroom link outputs whose model name is not in SoundOutputElement's
 * recognized list. Selecting it reports the selection and calls
 * SoundOutputCommon.LaunchNetworkSpeaker exactly as the edit entry does, so only its ID, title and
 * voice command differ.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class SetupSurroundMenuItem : CompSettingMenuBase
    {
        Element parent;

        public SetupSurroundMenuItem(Element parent)
        {
            this.parent = parent;
            this.ID = "SetupSurround";
            this.SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.SETUP_SURROUND_TEXT);
        }

        public override string VoiceMenuCommandSid()
        {
            return "COM_TV_SID_SURROUND_SETUP";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);

            SoundOutputCommon.LaunchNetworkSpeaker();
        }
    }
}
