/*
 * Builds an auto motion setting element with a single menu item. The constructor stores the UI
 * type and a dim flag that is the inverse of enable. Update turns both into UI JSON before the
 * base update runs. UpdateEnable refreshes the menu and the dim flag.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class AutoMotionElement : SettingAcceleratorElementBase
    {
        ResourceAutoMotion.UIType uiType;
        bool flagDim = false;
        public AutoMotionElement(Component parent, ResourceAutoMotion.UIType type, bool enable) : base(parent)
        {
            FSLogger.DebugC("UIType: %s1, enable: %s2", FSLogger.GetEnumName(type), enable ? "T" : "F");
            this.Menu = new List<MenuItem>(1) {
                new AutoMotionMenuItem(this, enable)
                };
            this.uiType = type;
            this.flagDim = !enable;
        }
        public override void Update()
        {
            this.UIJson = ResourceAutoMotion.Data(this.uiType, flagDim);
            FSLogger.DebugC("UIJson: %s1", this.UIJson);
            base.Update();

        }
        public override void UpdateEnable(bool enable)
        {
            UpdateMenu(enable);
            // The new dim state only shows once Update next rebuilds UIJson.
            this.flagDim = !enable;
        }
    };
}
