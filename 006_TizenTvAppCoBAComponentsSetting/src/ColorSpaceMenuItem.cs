using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ColorSpaceMenuItem : CompSettingMenuBase
    {
        Tizen.TV.Service.CoBA.BPI.Element parent;

        public ColorSpaceMenuItem(Tizen.TV.Service.CoBA.BPI.Element parent, bool enable)
        {
            // parent is used when the selection is reported.
            this.parent = parent;
            ID = "ColorSpaceSetting";
            Enable = enable;
            SelectLoadingTime = 20;
        }

        /// <summary>
        /// Update item with ColorSpace title
        /// </summary>
        public override void Update()
        {
            Title = ResourceColorSpace.Text(ResourceColorSpace.TextType.COLOR_SPACE_MENU_ITEM_BASIC);
        }

        /// <summary>
        /// This function sets the command needed to identify the voice to move directly to the color space settings.
        /// </summary>
        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_PICTURE_COLOR_SPACE_SETTINGS";
        }

        /// <summary>
        /// OnSelected launches the ColorSpace view, or shows the disabled information when the item is disabled
        /// </summary>
        public override void OnSelected()
        {
            base.OnSelected();
            // This is sent before the Enable check, so selecting a disabled item is recorded too.
            Tizen.TV.Service.CoBA.Core.KPIManager.SendMenuSelect(this, parent);
            // When Enable is false, the settings page is not opened and a notice is shown instead.
            if (Enable)
            {
                CompSettingCommon.LaunchSettingApp("colorspace-mode", CompSettingCommon.RelocateType.None, false);
            }
            else
            {
                ColorSpaceCommon.ShowDisableInfomation();
            }
        }
    }
}
