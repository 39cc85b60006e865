/*
 * A menu entry under each sleep-timer element that opens the "offtimer" setting page when enabled
 * and shows the disable message otherwise. Update sets the title right away and queues a refresh
 * of the owning component through a background task that posts a mid-priority event.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class SleepTimerMenuItem : CompSettingMenuBase
    {
        /// <summary>
        /// The owning element; its Parent is the component refreshed by Update.
        /// </summary>
        private Element parent;

        public SleepTimerMenuItem(Element parent)
        {
            this.parent = parent;
            ID = "TimerSetting";
            SelectLoadingTime = 20;
        }

        public override void Update()
        {
            // Any exception from the queued UpdateItem is logged and not rethrown.
            FSParallelThread.Task((e) =>
            {
                FSLogger.DebugC($"Enable: {(Enable ? "T" : "F")}");
                FSEventManager.Send<FSEventManager.Object>((o) =>
                {
                    try
                    {
                        //Event block for threads
                        (parent.Parent as Component).UpdateItem();
                    }
                    catch (System.Exception exception)
                    {
                        FSLogger.Exception(exception);
                    }
                }, null, FSEventManager.Priority.MID);
                return null;
            }, null, false, 5000);
            Title = ResourceSleepTimer.Text(ResourceSleepTimer.TextType.Title);
        }

        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_EDEN_SETUP_OFF_TIMER";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);
            // Disabled entries show the common disable message instead of launching the app.
            if (Enable)
            {
                CompSettingCommon.LaunchSettingApp("offtimer", CompSettingCommon.RelocateType.Below, false);
            }
            else
            {
                CompSettingCommon.ShowDisableMessage();
            }
        }
    }
}
