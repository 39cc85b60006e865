/*
 * Menu entry under a PIP element that reports its selection to KPIManager and opens the setting
 * app at "pip-shortcuts", the same target CompSettingPip checks in WantToMaintainLastFocus.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class PipMenuItem : CompSettingMenuBase
    {
        Element parent;

        public PipMenuItem(Element parent, bool enable)
        {
            this.parent = parent;

            ID = "PipSetting";
            Enable = true;
        }

        public override void Update()
        {
            Title = ResourcePip.Text(ResourcePip.TextType.TITLE);
        }
        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_PIP_SETUP";
        }
        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);

            // The relocate type Below differs from the None used by PictureSizeMenuItem.
            CompSettingCommon.LaunchSettingApp("pip-shortcuts", CompSettingCommon.RelocateType.Below);
        }
    }
}
