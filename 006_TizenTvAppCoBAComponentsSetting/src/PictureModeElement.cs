/*
 * One selectable picture-mode entry: it stores its UI type, mode and dim state, and rebuilds its
 * UI data from the static HdrType and calibration cache in PictureModeCommon.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Avoc;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class PictureModeElement : SettingAcceleratorElementBase
    {
        private bool flagDim = false;
        private ResourcePictureMode.UIType uiType = 0;
        private PictureModeCommon.PictureMode pictureMode = 0;

        public PictureModeElement(Component parent, ResourcePictureMode.UIType type, bool enable, PictureModeCommon.PictureMode pictureMode) : base(parent)
        {
            this.uiType = type;
            this.flagDim = !enable;
            this.pictureMode = pictureMode;
        }

        public override void Update()
        {
            ResourcePictureMode.HdrType hdrType = PictureModeCommon.HdrType;
            // Uses whatever UpdateHdrType and UpdateCallibrate last stored, so those must run
            // first for current values.
            this.UIJson = ResourcePictureMode.Data(uiType, hdrType, flagDim, PictureModeCommon.FlagCallibrate(pictureMode));
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            if (this.Menu != null)
            {
                foreach (MenuItem menu in this.Menu)
                {
                    menu.Update();
                }
            }
            // The new dim state is only stored here and reaches UIJson on the next Update.
            flagDim = !enable;
        }
    }
}
