/*
 * One selectable sleep-timer preset, with a single SleepTimerMenuItem as its menu. Its UIJson
 * shows either the preset's fixed label or a custom remaining time. The chosen mode survives later
 * Update calls, and a disabled state renders the element dimmed.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class SleepTimerElement : SettingAcceleratorElementBase
    {
        /// <summary>
        /// Marks that the fixed preset label is shown rather than a remaining time.
        /// </summary>
        private const int INVALID_TIME = -1;
        private ResourceSleepTimer.UIType defaultUiType;
        private int remainTime = INVALID_TIME;
        private bool flagDim = false;

        public SleepTimerElement(Entity parent, ResourceSleepTimer.UIType uiType) : base(parent)
        {
            defaultUiType = uiType;
            Menu = new List<MenuItem>();
            Menu.Add(new SleepTimerMenuItem(this));
        }

        public override void Update()
        {
            FSLogger.DebugC($"Update defaultUiType: {FSLogger.GetEnumName(defaultUiType)} remainTime: {remainTime}");
            // Re-renders the mode last chosen, so a refresh keeps a custom countdown in place.
            if (remainTime == INVALID_TIME)
            {
                SetDefaultData();
            }
            else
            {
                SetCustomData(remainTime);
            }
            base.Update();
        }

        public void SetDefaultData()
        {
            FSLogger.DebugC($"SetDefaultData defaultUiType: {FSLogger.GetEnumName(defaultUiType)}, remainTime: {remainTime}");
            remainTime = INVALID_TIME;
            UIJson = ResourceSleepTimer.Data(defaultUiType, flagDim);
        }

        public void SetCustomData(int remainTime)
        {
            FSLogger.DebugC($"SetCustomData defaultUiType: {FSLogger.GetEnumName(defaultUiType)}, remainTime: {remainTime}");
            this.remainTime = remainTime;
            UIJson = ResourceSleepTimer.Data(remainTime, flagDim);
        }

        public override void UpdateEnable(bool enable)
        {
            // Takes effect only the next time UIJson is rebuilt, for example by Update.
            flagDim = !enable;
        }
    }
}
