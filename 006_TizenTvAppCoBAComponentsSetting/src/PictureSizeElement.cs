/*
 * Holds one Picture Size accelerator entry with a single menu item; it keeps its UI type and a dim
 * flag, and builds its UI JSON from them when updated.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    sealed class PictureSizeElement : SettingAcceleratorElementBase
    {
        ResourcePictureSize.UIType uiType;
        bool flagDim = false;

        public PictureSizeElement(Component parent, ResourcePictureSize.UIType type, bool enable)
            : base(parent)
        {
            FSLogger.DebugC("UIType: %s1, enable: %s2", FSLogger.GetEnumName(type), enable ? "T" : "F");
            Menu = new List<MenuItem> { new PictureSizeMenuItem(this, enable) };

            uiType = type;
            // Dim is the inverse of enable; a disabled entry is drawn dimmed.
            flagDim = !enable;
        }

        public override void Update()
        {
            UIJson = ResourcePictureSize.Data(uiType, flagDim);
            FSLogger.DebugC("UIJson: %s1", UIJson);

            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            UpdateMenu(enable);
            // Only the flag changes here; UIJson picks it up on the next Update.
            flagDim = !enable;
        }
    }
}
