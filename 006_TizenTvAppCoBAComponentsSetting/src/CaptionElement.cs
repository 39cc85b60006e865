/*
 * Keeps one caption menu item and a dim flag that is always the inverse of the last enable value.
 * Update builds UIJson from the UI type and that flag before the base update runs, so a change
 * from UpdateEnable shows only after the next Update.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Caption Element
    /// </summary>
    internal sealed class CaptionElement : SettingAcceleratorElementBase
    {
        private ResourceCaption.UIType uiType;
        private bool flagDim = false;

        public CaptionElement(Component parent, ResourceCaption.UIType type, bool enable)
            : base(parent)
        {
            Menu = new List<MenuItem>();
            Menu.Add(new CaptionMenuItem(this, enable));

            uiType = type;

            flagDim = !enable;
        }

        public override void Update()
        {
            UIJson = ResourceCaption.Data(uiType, flagDim);
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            // Logs the incoming value beside the old flag, before it is overwritten.
            FSLogger.DebugC("enable: " + (enable ? "T" : "F") + ", flagDim: " + (flagDim ? "T" : "F"));

            flagDim = !enable;
        }
    }
}
