/*
 * Accelerator element for sound mode that holds one SoundModeMenuItem and turns the dimmed state
 * and the AI flag into UI JSON. UpdateEnable only records the dim state, so the JSON reflects it
 * after the next Update.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Multimedia;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class SoundModeElement : SettingAcceleratorElementBase
    {
        public SoundModeElement(Component parent, ResourceSoundMode.UIType type, bool enable) : base(parent)
        {
            FSLogger.Debug(string.Format("enable: {0}", enable ? "T" : "F"));
            Menu = new List<MenuItem>();
            // The item receives AIStatus as it is now and keeps that value; later changes reach
            // only this element's JSON through Update.
            Menu.Add(new SoundModeMenuItem(this, SoundModeCommon.AIStatus));

            uiType = type;
            flagDim = !enable;
        }

        public override void Update()
        {
            bool aiStatus = SoundModeCommon.AIStatus;
            UIJson = ResourceSoundMode.Data(uiType, flagDim, aiStatus);

            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            FSLogger.Debug(string.Format("enable: {0}, flagDim: {1}", enable ? "T" : "F", flagDim ? "T" : "F"));
            flagDim = !enable;
        }

        private ResourceSoundMode.UIType uiType;
        private bool flagDim = false;
    }
}
