/*
 * Holds one PIP accelerator entry with a single PipMenuItem; it keeps its UI type and a dim flag
 * and renders them into UIJson on Update.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    sealed class PipElement : SettingAcceleratorElementBase
    {
        ResourcePip.UIType uiType;
        bool flagDim = false;

        public PipElement(Component parent, ResourcePip.UIType type, bool enable)
            : base(parent)
        {
            Menu = new List<MenuItem>();
            Menu.Add(new PipMenuItem(this, enable));

            uiType = type;
            // Dim is the inverse of enable, so a disabled entry draws dimmed.
            flagDim = !enable;
        }

        public override void Update()
        {
            UIJson = ResourcePip.Data(uiType, flagDim);

            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            UpdateMenu(enable);
            // Only stored here; UIJson reflects it after the next Update.
            flagDim = !enable;
        }
    }
}
