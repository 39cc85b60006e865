/*
 * Menu entry offered for recognized multiroom speaker models. Selecting it reports the selection
 * against its parent element and hands off to SoundOutputCommon.LaunchNetworkSpeaker, the same
 * launch path the setup entry uses.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class EditSurroundMenuItem : CompSettingMenuBase
    {
        Element parent;

        public EditSurroundMenuItem(Element parent)
        {
            this.parent = parent;
            this.ID = "EditSurround";
            this.SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.EDIT_SURROUND_TEXT);
        }

        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_EDIT_SURROUDN";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);

            SoundOutputCommon.LaunchNetworkSpeaker();
        }
    }
}
