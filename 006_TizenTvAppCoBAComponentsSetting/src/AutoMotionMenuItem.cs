/*
 * Menu item that reports each selection against its parent element. It then opens the settings app
 * at the picture clarity mode page when enabled, or shows a disabled notice when not.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
namespace Tizen.Tv.App.CoBA.Components.Setting
{

    public sealed class AutoMotionMenuItem : CompSettingMenuBase
    {
        private Element parent;

        public AutoMotionMenuItem(Element parent, bool enable)
        {
            this.parent = parent;
            this.ID = "AutoMotionSetting";
            this.Enable = enable;
            this.SelectLoadingTime = 20;
        }

        public override void Update()
        {
            this.Title = ResourceAutoMotion.Text(ResourceAutoMotion.TextType.VOICE_RECEIVED);
        }

        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_PICTURE_PICTURE_CLARITY_SETTINGS";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            // The selection is reported whether or not the item is enabled, because it comes
            // before the branch.
            KPIManager.SendMenuSelect(this, parent);
            // A disabled item still responds to selection by explaining why it cannot open.
            if (this.Enable)
            {
                CompSettingCommon.LaunchSettingApp("picture-clarity-mode", CompSettingCommon.RelocateType.None, false);
            }
            else
            {
                AutoMotionCommon.ShowDisableInfomation();
            }
        }
    }
}
