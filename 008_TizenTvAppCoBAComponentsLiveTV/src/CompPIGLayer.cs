/*
 * Runs one live TV preview layer whose kind (Recent, Recommended or Default) comes from the first
 * dot-separated token of its instance ID, and builds a matching component cache and control that
 * hold the child tiles. Run creates a reload timer that OnReloadLayers restarts; when it fires,
 * the children, elements and item are reloaded in that order. Recommended layers also run a nested
 * UpdateTimer that asks CheckTileUpdate whether a reload is due. UpdateChildListAndReloadChild
 * refreshes recommended data on a parallel task, then posts the reload through FSEventManager.
 * OnExit disposes the cache and stops both timers.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompPIGLayer : Component, ITimer
    {
        public const string CLASS_ID = "s/livetv.pig_layer";

        /// <summary>
        /// Delay passed to GetTimer for reloadTimer; each OnReloadLayers call starts this delay
        /// over before OnTimer reloads the children.
        /// </summary>
        private static readonly uint TIMER_DELAY = 500;

        /// <summary>
        /// Stays None unless ParseInstanceID recognises the first instance ID token, and
        /// CreateComponentCache throws for None.
        /// </summary>
        public PIGType Type { get; private set; } = PIGType.None;

        private string sectionID = "";
        private string sourceID = "";
        /// <summary>
        /// Kept as text; it is passed unparsed to the Default cache and stays "0" unless the
        /// instance ID has exactly three tokens.
        /// </summary>
        private string maxChNum = "0";
        private UpdateTimer tileUpdateTimer = null;
        private CSTimer reloadTimer = null;
        /// <summary>
        /// Created only for Recommended layers in CreateComponentCache and cleared in OnExit, so
        /// UpdateChildList and CheckTileUpdate do nothing for the other kinds.
        /// </summary>
        private RecommendedData recData = null;
        private ComponentCache compCache = null;

        public delegate void ReloadChildAction(FSEventManager.Priority priority, string ipControlType);

        /// <summary>
        /// Polls the parent layer on a fixed interval and reloads its children when CheckTileUpdate
        /// reports a timed-out or newly due tile.
        /// </summary>
        private class UpdateTimer : ITimer
        {
            public const int CHANNEL_UPDATE_INTERVAL = 60000;

            private CompPIGLayer parent = null;
            private CSTimer updateTimer = null;

            public UpdateTimer(CompPIGLayer parentComp)
            {
                parent = parentComp;
                StartTimer();
            }

            ~UpdateTimer()
            {
                FSLogger.Info("Stop channel update timer [%s1]", parent.ID);
            }

            /// <summary>
            /// Reuses an existing timer by stopping it first, so calling this again starts the
            /// interval over instead of adding a second timer.
            /// </summary>
            public void StartTimer()
            {
                try
                {
                    FSLogger.Info("Starting channel update timer [%s1] Interval: %d1", parent.ID, CHANNEL_UPDATE_INTERVAL);
                    if (updateTimer == null)
                    {
                        updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(CHANNEL_UPDATE_INTERVAL);
                        updateTimer.SetHandler(this);
                    }
                    else
                    {
                        updateTimer.Stop();
                    }

                    updateTimer.Start();
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }

            /// <summary>
            /// Drops the timer after stopping it, so a later StartTimer builds a new one.
            /// </summary>
            public void Destroy()
            {
                updateTimer?.Stop();
                updateTimer = null;
            }

            /// <summary>
            /// Returns true on each tick, unlike the layer's own OnTimer, which returns false.
            /// </summary>
            public bool OnTimer()
            {
                if (parent.CheckTileUpdate())
                {
                    FSLogger.Debug("[%s1] Reload child", parent.ID);
                    parent.ReloadChild();
                }
                return true;
            }
        }

        public CompPIGLayer(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            // Must run before CreateComponentCache, because the cache class and its arguments
            // depend on Type, sectionID, sourceID and maxChNum set here.
            ParseInstanceID();
            compCache = CreateComponentCache();
            m_control = new ComponentControl(this, compCache);
            Elements = new Element[] { new CompPIGLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompPIGLayer(parent, instanceId);
        }

        /// <summary>
        /// Disposes the cache through its concrete class for the current Type, then stops the
        /// timers; clearing recData makes later UpdateChildList calls return early.
        /// </summary>
        public override void OnExit()
        {
            FSLogger.Debug(ID);
            base.OnExit();
            if (Type == PIGType.Recent)
            {
                (compCache as CompCacheRecentPIGLayer)?.Dispose();
            }
            else if (Type == PIGType.Recommended)
            {
                tileUpdateTimer?.Destroy();
                tileUpdateTimer = null;
                recData = null;
                (compCache as CompCacheRecommendedPIGLayer)?.Dispose();
            }
            else if (Type == PIGType.Default)
            {
                (compCache as CompCacheDefaulPIGLayer)?.Dispose();
            }

            reloadTimer?.Stop();
            reloadTimer = null;
        }

        public override void Run(int syncCount = 0)
        {
            // Recent layers always run with syncCount 1, whatever the caller passed.
            if (Type == PIGType.Recent)
            {
                syncCount = 1;
            }

            FSLogger.Debug("Run Start %s1 (syncCount: %d1)", ID, syncCount);
            try
            {
                // The reload timer is only created and given its handler here; it is started by
                // OnReloadLayers.
                reloadTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                reloadTimer.SetHandler(this);
                if (Type == PIGType.Recommended)
                {
                    (compCache as CompCacheRecommendedPIGLayer)?.Run();
                    // The UpdateTimer constructor starts its own timer, so Recommended layers
                    // begin polling as soon as Run reaches this line.
                    tileUpdateTimer = new UpdateTimer(this);
                }
            }
            catch (Exception e)
            {
                // A failure here is only logged; base.Run still executes, and reloadTimer or
                // tileUpdateTimer may be left null.
                FSLogger.Error("Can't create timer %s1", e.Message);
            }

            base.Run(syncCount);
        }

        public bool OnTimer()
        {
            using (new CheckTime("Reload child layers:" + ID))
            {
                // An invalid component skips the reload entirely.
                if (!Valid)
                {
                    FSLogger.Error("%s1 is invalid component", ID);
                    return false;
                }

                ReloadChild();
                UpdateElements();
                UpdateItem();
            }
            return false;
        }

        /// <summary>
        /// Refreshes the recommended data cache, then calls action; for layers without recData
        /// nothing happens and action is not called.
        /// </summary>
        public void UpdateChildList(ReloadChildAction action = null, FSEventManager.Priority priority = FSEventManager.Priority.Normal, string ipControlType = null)
        {
            if (recData == null)
            {
                FSLogger.Error("recData is null!!!");
                return;
            }

            recData.UpdateCache(-1);
            action?.Invoke(priority, ipControlType);
        }

        /// <summary>
        /// Queues the child reload through FSEventManager.Send at the given priority, followed by
        /// the IP control type update when one is given.
        /// </summary>
        public void ReloadChildWithMainThread(FSEventManager.Priority priority, string ipControlType)
        {
            FSEventManager.Send<FSEventManager.Object>((obj) =>
            {
                ReloadChild();
                if (!string.IsNullOrEmpty(ipControlType))
                {
                    CheckAndUpdateIPControlType(ipControlType);
                }
            }, null, priority);
        }

        public void UpdateChildListAndReloadChild(FSEventManager.Priority priority = FSEventManager.Priority.Normal, string ipControlType = null)
        {
            // The data refresh runs on a parallel task, and the reload is then handed to
            // ReloadChildWithMainThread, which queues it as an event instead of running it on that
            // task.
            FSParallelThread.Task((o) =>
            {
                UpdateChildList(ReloadChildWithMainThread, priority, ipControlType);
                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Recent layers always get the Recent title; Recommended and Default layers get the LiveTV
        /// title only when they are the parent's first child, or the second when the first child's
        /// instance ID contains "Recent". Example: children [Recent, Recommended.a, Default.b] give
        /// Recommended.a the LiveTV title and Default.b null.
        /// </summary>
        public string GetTitle()
        {
            if (Type == PIGType.Recent)
            {
                return ResourcePIGLayer.Text(ResourcePIGLayer.TextType.Recent);
            }

            if (Type == PIGType.Recommended || Type == PIGType.Default)
            {
                List<Component> children = Parent.ChildAll();
                if (children == null)
                {
                    FSLogger.Error("Failed to get child list");
                    return null;
                }

                foreach (Component child in children)
                {
                    FSLogger.Debug("[%s2]   - %s1", child.ID, ID);
                }

                if ((children[0].InstanceID.Contains(PIGType.Recent.ToString()) && children[1].ID == ID) || children[0].ID == ID)
                {
                    FSLogger.Debug("%s1 is first child", ID);
                    return ResourcePIGLayer.Text(ResourcePIGLayer.TextType.LiveTV);
                }

                FSLogger.Debug("child num %d1", children?.Count ?? 0);
            }
            return null;
        }

        private void ParseInstanceID()
        {
            // Expected forms are "Recent", "Recommended.<section>" and "Default.<source>.<max>";
            // e.g. "Default.7.100" gives sourceID "7" and maxChNum "100".
            string[] tokens = InstanceID.Split('.');
            if (tokens == null)
            {
                return;
            }

            switch (tokens[0])
            {
                case "Recent":
                    Type = PIGType.Recent;
                    FSLogger.Debug("Type[%s1]", FSLogger.GetEnumName(Type));
                    break;
                case "Recommended":
                    Type = PIGType.Recommended;
                    // With any other token count, sectionID keeps its empty default.
                    if (tokens.Length == 2)
                    {
                        sectionID = tokens[1];
                    }
                    FSLogger.Debug("Type[%s1], sectionID[%s2]", FSLogger.GetEnumName(Type), sectionID);
                    break;
                case "Default":
                    Type = PIGType.Default;
                    // Both values are set only with exactly three tokens; otherwise sourceID stays
                    // empty and maxChNum stays "0".
                    if (tokens.Length == 3)
                    {
                        sourceID = tokens[1];
                        maxChNum = tokens[2];
                    }
                    FSLogger.Debug("Type[%s1], sourceID[%s2], maxChNum[%s3], ", FSLogger.GetEnumName(Type), sourceID, maxChNum);
                    break;
                default:
                    FSLogger.Error("Invalid Type[%s1]", FSLogger.GetEnumName(Type));
                    break;
            }
        }

        private ComponentCache CreateComponentCache()
        {
            switch (Type)
            {
                case PIGType.Recent:
                    return new CompCacheRecentPIGLayer(this, Type);
                case PIGType.Recommended:
                    // recData takes the parent's instance ID and is shared with the cache, so
                    // UpdateChildList and CheckTileUpdate see the same data the cache uses.
                    recData = new RecommendedData(sectionID, Parent.InstanceID);
                    return new CompCacheRecommendedPIGLayer(this, sectionID, recData);
                case PIGType.Default:
                    return new CompCacheDefaulPIGLayer(this, sourceID, maxChNum);
                default:
                    throw new Exception(string.Format("[{0}] Invalid PIG Type {1}", ID, Type));
            }
        }

        /// <summary>
        /// First looks for any CompPIGRecommended child whose progress bar has timed out at the
        /// current timestamp, then asks recData whether new tiles are due; other child classes are
        /// skipped.
        /// </summary>
        public bool CheckTileUpdate()
        {
            if (m_control == null)
            {
                FSLogger.Debug("m_conitrol of %s1 is null", ID);
                return false;
            }

            long now = LiveTVUtil.GetCurrentTimeStamp(true);
            foreach (Component component in m_control.listComponent)
            {
                CompPIGRecommended tile = component as CompPIGRecommended;
                // The signed timestamp is cast to ulong for the tile check.
                if (tile != null && tile.IsProgressBarTimeOut((ulong)now))
                {
                    FSLogger.Debug(" ...%s1 is timeout)", component.ID);
                    return true;
                }
            }

            FSLogger.Debug("No Timeout tiles");
            if (recData == null)
            {
                FSLogger.Debug("recData is null");
                return false;
            }

            // Reached only when no tile has timed out, so a single timed-out tile is enough for a
            // reload without checking recData.
            if (recData.CheckNewTiles(now))
            {
                FSLogger.Debug("Find new added tile");
                return true;
            }

            FSLogger.Debug("No to be added tiles");
            return false;
        }

        public void OnUpdateTileForLock(FSEventManager.Object obj)
        {
            if (m_control == null)
            {
                FSLogger.Debug("m_conitrol of %s1 is null", ID);
                return;
            }

            // Only CompPIGRecommended children update their rating lock; the others are passed
            // over by the as-cast.
            foreach (Component component in m_control.listComponent)
            {
                FSLogger.Debug("%s1 update lock state", component.ID);
                (component as CompPIGRecommended)?.UpdateRatingLock();
            }
        }

        public void OnReloadLayers(FSEventManager.Object obj)
        {
            // Stopping and restarting starts the delay over, so several reload events in quick
            // succession lead to one OnTimer reload; before Run has created the timer, the event
            // is ignored.
            if (reloadTimer != null)
            {
                reloadTimer.Stop();
                reloadTimer.Start();
            }
        }

        public void CheckAndUpdateIPControlType(string ipControlType)
        {
            if (m_control == null)
            {
                FSLogger.Debug("m_conitrol of %s1 is null", ID);
                return;
            }

            FSLogger.Debug("UpdateIPControlType (%s1)", ipControlType);
            // The type is pushed to CompPIGRecommended children only; other children are skipped.
            foreach (Component component in m_control.listComponent)
            {
                (component as CompPIGRecommended)?.UpdateIPControlType(ipControlType);
            }
        }
    }
}
