/*
 * Binds a live-TV picture-in-graphics tile to one channel and keeps its channel data current.
 * Construction parses the instance ID into a DefaultPIGData, creates one element over that data
 * and registers for events. TV sources also get service-list and BPI notifications: service-list
 * changes re-read channel data and refresh the item, while BPI service-list events recheck the
 * manual lock on a worker thread. Exiting unregisters the same handlers, and KPI reporting runs
 * off the calling thread.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.TV.Service.CoBA.Core.KPIManager;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompPIGDefault : CompPIGBase, IServiceListChangedListener, OnBPIListener
    {
        public const string CLASS_ID = "s/livetv.default_pig";

        /// <summary>
        /// Order matters here: UpdateTileData parses the instance ID and sets SourceType, and
        /// RegisterEvent reads SourceType to decide whether to subscribe to TV events, so the data
        /// must be filled before registration.
        /// </summary>
        public CompPIGDefault(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            tileData = new DefaultPIGData();
            UpdateTileData();
            Elements = new Element[] { new DefaultPIGElement(this, tileData) };
            CurrentElement = Elements[0];
            RegisterEvent();
        }

        public override void OnExit()
        {
            base.OnExit();
            // Unregistration checks the same SourceType as RegisterEvent, so it removes exactly
            // the handlers that were added.
            UnregisterEvent();
        }

        public static new Component Alloc(Component parent, string instanceId)
        {
            return new CompPIGDefault(parent, instanceId);
        }

        public string GetActionData()
        {
            return (tileData as DefaultPIGData)?.ActionData;
        }

        public void UpdateTileData()
        {
            (tileData as DefaultPIGData)?.UpdateChannelData(InstanceID);
        }

        public void OnBPIEvent(BPIEvent e)
        {
            switch (e)
            {
                case BPIEvent.SERVICE_LIST_CHANGED:
                    // Runs on a worker thread, and the view is redrawn on the main thread at high
                    // priority only when UpdateManualLock returns true. If it returns false, no
                    // redraw is requested.
                    FSParallelThread.Task((o) =>
                    {
                        if (tileData.UpdateManualLock())
                        {
                            UpdateViewWithMainThread(FSEventManager.Priority.High);
                        }
                        return null;
                    }, null);
                    break;
                default:
                    break;
            }
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs eventArgs)
        {
            FSLogger.Debug("[{0}] ServiceCount: {1}", InstanceID, eventArgs.TotalServiceData);
            FSLogger.Info("update channel number. {0}", ID);
            UpdateTileData();
            CurrentElement?.Update();
            UpdateItem();
        }

        protected override void RegisterEvent()
        {
            base.RegisterEvent();
            // Handlers are added only for TV sources, so non-TV tiles never receive
            // OnServiceListChanged or OnBPIEvent.
            if (tileData.SourceType == SourceType.TV)
            {
                TVServiceManager.GetInstance().RegisterServiceListChangedHandler(this);
                BPIFactory.GetInstance().RegisterEvent(this);
            }
        }

        protected override void UnregisterEvent()
        {
            base.UnregisterEvent();
            if (tileData.SourceType == SourceType.TV)
            {
                TVServiceManager.GetInstance().UnregisterServiceListChangedHandler(this);
                BPIFactory.GetInstance().UnregisterEvent(this);
            }
        }

        protected override void SendSelectKPI(PIGInfo info)
        {
            FSParallelThread.Task((o) =>
            {
                // Any exception from the click report is caught and logged inside the background
                // task, so it goes no further than the log.
                try
                {
                    ContentKPIManager.GetInstance().SendClickContent(this, info);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e, "SendSelectKPI");
                }
                return null;
            }, null);
        }

        protected override void MakePIGInfoForKPI(ref PIGInfo info)
        {
            SetTitle(ref info);
            SetChannelInfo(ref info);
            SetActionInfo(ref info);
        }
    }
}
