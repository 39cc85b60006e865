/*
 * Menu entry that opens the picture size settings page when enabled, and shows the disabled
 * message through PictureSizeCommon otherwise. Each selection is reported to KPIManager with its
 * parent element before either branch runs.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class PictureSizeMenuItem : CompSettingMenuBase
    {
        Element parent;

        public PictureSizeMenuItem(Element parent, bool enable)
        {
            this.parent = parent;

            ID = "PictureSizeSetting";
            Enable = enable;

            SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourcePictureSize.Text(ResourcePictureSize.TextType.TITLE);
        }
        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_GO_TO_PICTURE_SETUP";
        }
        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);

            if (Enable)
            {
                // Only reached when Enable is true; a disabled item never launches the setting
                // app.
                CompSettingCommon.LaunchSettingApp("picturesize-mode", CompSettingCommon.RelocateType.None);
            }
            else
            {
                // The return value is ignored; the item only needs the popup.
                PictureSizeCommon.ShowDisableInfomation();
            }
        }
    }
}
