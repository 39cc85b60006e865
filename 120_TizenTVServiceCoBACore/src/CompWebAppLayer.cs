/*
 * Builds a layer component whose children are web app tiles listed by a PreviewManager for this
 * layer's instance id, keeping only tiles whose time window covers the current UTC time. The
 * nested cache's GetItems turns those child ids into component ids, caps the list at
 * AppListManager.MAX_TILE and, in partial mode, stops at three entries; OnShow switches partial
 * mode off and sends an event that calls LoadAndUpdateAsync to load the full list.
 * ResetProgressTimer replaces the layer's UpdateTimer, whose ticks send OnUpdateTiles through
 * FSEventManager. OnUpdateTiles reloads all children when any tile's progress bar has timed out,
 * and otherwise refreshes tiles when any has a progress bar. The constructor hides the layer when
 * its data marks the universalguide section as not visible.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class CompWebAppLayer : Component, ITimer
    {
        public static readonly string CLASS_ID = "d/webapp.layer";
        private PreviewManager pm = new PreviewManager();

        /// <summary>
        /// Starts its CSTimer in the constructor with itself as handler; the owning layer must call
        /// Destroy to stop it, since the finalizer only logs.
        /// </summary>
        private class UpdateTimer : ITimer
        {
            /// <summary>
            /// 60 * 1000 = 60000, passed to GetTimer as a UInt32 interval.
            /// </summary>
            public const int CHANNEL_UPDATE_INTERVAL = 60 * 1000;
            private CSTimer updateTimer = null;
            private CompWebAppLayer parent = null;

            public UpdateTimer(CompWebAppLayer parentComp)
            {
                this.parent = parentComp;
                FSLogger.InfoC("Starting webapptile update timer [%s1] Inverval: %d1", parent?.ID, UpdateTimer.CHANNEL_UPDATE_INTERVAL);
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer((UInt32)UpdateTimer.CHANNEL_UPDATE_INTERVAL);
                updateTimer.SetHandler(this);
                updateTimer.Start();
            }

            ~UpdateTimer()
            {
                FSLogger.InfoC("Stop webapptile update timer [%s1]", parent?.ID);
            }

            /// <summary>
            /// Stopping and then nulling the field turns later Destroy calls into no-ops through
            /// the null-conditional call.
            /// </summary>
            public void Destroy()
            {
                updateTimer?.Stop(true);
                updateTimer = null;
            }

            public bool OnTimer()
            {
                FSLogger.InfoC("Send Event to update the progress bar on the preivew channel [%s1].", parent?.ID);
                // The tile refresh is not run inside the timer callback but sent through
                // FSEventManager with an empty payload object, so OnUpdateTiles runs as an event
                // handler.
                FSEventManager.Send(parent.OnUpdateTiles, new FSEventManager.Object(null));
                return true;
            }
        }

        protected class ComponentCacheWebAppLayer : ComponentCache
        {
            private Component parent = null;
            private PreviewManager pm = new PreviewManager();
            private bool partialMode = false;
            /// <summary>
            /// In partial mode GetItems stops once this many tile ids have been collected.
            /// </summary>
            private int partialCount = 3;
            /// <summary>
            /// Flipped between 1 and 0 by the outer OnTimer; no code in this cache reads it.
            /// </summary>
            public int value = 1;

            public ComponentCacheWebAppLayer(Component parent)
            {
                this.parent = parent;
            }

            public void SetPartialMode(bool mode)
            {
                FSLogger.DebugC("SetPartialMode : %s1 / %s2", mode ? "T" : "F", this.InstanceID);
                partialMode = mode;
            }

            public bool GetPartialMode()
            {
                return partialMode;
            }

            /// <summary>
            /// Returns false with null items only when PreviewManager gives no child list; an empty
            /// list still returns true with an empty array.
            /// </summary>
            public override bool GetItems(out string[] items)
            {
                FSLogger.DebugC("parent:%s1, InstanceID:%s2", parent?.Parent?.InstanceID, this.InstanceID);
                List<string> retList = new List<string>();
                int childCount = 0;
                string logMsgOfAddedChild = "";

                long curTime = FSLogger.CurrentUTCLong();

                string[] compList = pm.Childs(InstanceID);

                if (compList == null)
                {
                    FSLogger.DebugC("item null");
                    items = null;
                    return false;
                }

                FSLogger.ErrorC("CompWebAppLayer CompList Count: %d1", compList.Length);

                for (int i = 0; i < compList.Length; i++)
                {
                    long from = 0;
                    long until = 0;
                    bool progressBar = false;

                    // Fills the tile's time window and progress-bar flag from its preview data;
                    // only from and until decide inclusion here.
                    CompWebAppTile.GetExtension(pm.Data(compList[i]), ref from, ref until, ref progressBar);

                    FSLogger.DebugC("cur:%d1, from:%d2, until:%d3", curTime, from, until);

                    // An until of 0 means no end, so the tile is kept whatever from is. With cur
                    // 500: from 100 and until 400 drops the tile, while from 100 and until 0 keeps
                    // it.
                    if ((from <= curTime && curTime <= until) || until == 0)
                    {
                        FSLogger.DebugC("Add Item, CompWebAppTile ID: %s1", compList[i]);

                        // In-window tiles past the cap are still counted in childCount and the log
                        // text, so the warning below can report the real total.
                        if (retList.Count < AppListManager.MAX_TILE)
                        {
                            retList.Add(Component.ComponentID(CompWebAppTile.CLASS_ID, compList[i]));
                        }

                        childCount++;

                        logMsgOfAddedChild += compList[i] + " ";
                    }
                    else
                    {
                        FSLogger.DebugC("Delete Item, CompWebAppTile ID: %s1", compList[i]);
                    }

                    // Only kept tiles count toward the limit, so out-of-window children never use
                    // up one of the three slots.
                    if (partialMode && retList.Count == partialCount)
                    {
                        break;
                    }
                }

                items = retList.ToArray();

                // Runs only when more in-window children exist than MAX_TILE; in develop mode a
                // toast shows the total.
                if (childCount > AppListManager.MAX_TILE)
                {
                    FSLogger.ErrorC("Added ChildList : %d1, %s1", childCount, logMsgOfAddedChild);

                    if (FSSystemProperty.IsDevelopMode)
                    {
                        BPIFactory.GetInstance().ShowToastPopup(new ToastPopup($"{parent?.Parent?.InstanceID} has {childCount} of child"));
                    }
                }

                return true;
            }

            public string InstanceID { get; set; }
        }

        class WebAppLayerElement : Element
        {
            public WebAppLayerElement(Entity parent, string json = null) : base(parent, json)
            {
            }

            public override void Update()
            {
            }
        }

        UpdateTimer tileUpdateTimer = null;
        ComponentCacheWebAppLayer layerList = null;
        private CSTimer testTimer = null;

        /// <summary>
        /// The cache gets this layer's instance id before the control is built, because GetItems
        /// looks up children with that id; partial mode starts off.
        /// </summary>
        public CompWebAppLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            layerList = new ComponentCacheWebAppLayer(this);

            layerList.InstanceID = instanceId;
            m_control = new ComponentControl(this, layerList);
            layerList.SetPartialMode(false);

            var data = pm.Data(instanceId);

            Elements = new Element[]
            {
                new WebAppLayerElement(this, data)
            };

            CurrentElement = Elements[0];

            if (!string.IsNullOrEmpty(data))
            {
                // A plain substring test avoids JSON parsing for data that cannot contain the
                // visibility rule.
                if (data.Contains("target_service"))
                {
                    try
                    {
                        // check whether section is required to be hidden
                        JObject json = JObject.Parse(data);
                        // section_property is read as text and parsed again as a JSON array of
                        // section rows.
                        string properties = json["section_property"]?.ToString();
                        if (!string.IsNullOrEmpty(properties))
                        {
                            JArray jarray = JArray.Parse(properties);
                            foreach (JToken row in jarray)
                            {
                                if (row["target_service"]?.ToString() == "universalguide")
                                {
                                    if (row["visibility"] != null)
                                    {
                                        // Hides the layer only when visibility is explicitly
                                        // false; a missing value leaves it visible, and a value
                                        // that cannot be cast to bool throws into the catch below,
                                        // which only logs.
                                        if (false == (bool)row["visibility"])
                                        {
                                            FSLogger.InfoC("Do not display %s1", ID);
                                            Visible = false;
                                        }
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                }
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompWebAppLayer(parent, instanceId);
        }

        /// <summary>
        /// A partial first load is widened here: the flag is cleared before the reload is sent, so
        /// the queued load goes through GetItems with no three-item limit.
        /// </summary>
        public override void OnShow()
        {
            try
            {
                FSLogger.DebugC("OnShow %s1", ID);
                base.OnShow();
                if (layerList.GetPartialMode())
                {
                    layerList.SetPartialMode(false);

                    FSEventManager.Send<FSEventManager.Object>((o) =>
                    {
                        m_control?.LoadAndUpdateAsync();
                    });
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Stops the progress timer when the layer exits; ResetProgressTimer must be called again
        /// to restart updates.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();

            if (tileUpdateTimer != null)
            {
                tileUpdateTimer.Destroy();
            }
            tileUpdateTimer = null;
        }

        public void ResetProgressTimer()
        {
            // Runs on the event manager; the old timer is destroyed before the new one is made, so
            // each layer keeps at most one running UpdateTimer.
            FSEventManager.Send((obj) => {
                if (tileUpdateTimer != null)
                {
                    tileUpdateTimer.Destroy();
                }

                tileUpdateTimer = new UpdateTimer(this);
            }, new FSEventManager.Object(null));
        }

        /// <summary>
        /// Children that are not CompWebAppTile are ignored. A timeout takes priority: with 2
        /// progress tiles and 1 timed-out tile, ReloadChild runs and no tile is refreshed one by
        /// one.
        /// </summary>
        private void OnUpdateTiles(FSEventManager.Object obj)
        {
            int progressTileCount = 0;
            int timeoutTileCount = 0;

            if (m_control == null)
            {
                FSLogger.DebugC("m_conitrol of %s1 is null", ID);
                return;
            }

            foreach (Component child in m_control.listComponent)
            {
                if (child is CompWebAppTile)
                {
                    CompWebAppTile comp = (CompWebAppTile)child;

                    if (comp.HasProgressBar())
                    {
                        progressTileCount++;
                    }

                    if (comp.IsProgressBarTimeOut())
                    {
                        timeoutTileCount++;
                    }
                }
            }

            FSLogger.DebugC("[%s1] ProgressTile %d1, TimeoutTile %d2", ID, progressTileCount, timeoutTileCount);

            if (timeoutTileCount > 0) /* progress bar time out */
            {
                FSLogger.DebugC("[%s1] Reload children tiles.", ID);
                ReloadChild();
            }
            else if (progressTileCount > 0) /* progress bar update */
            {
                FSLogger.DebugC("[%s1] Update children tiles.", ID);
                // Each tile refreshes its elements first and then its item, so the item is drawn
                // from updated element data.
                foreach (Component child in m_control.listComponent)
                {
                    if (child is CompWebAppTile)
                    {
                        child.UpdateElements();
                        child.UpdateItem();
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Each tick flips layerList.value between 1 and 0 and reloads all children; returning true
        /// is the value the timer handler hands back after every tick.
        /// </summary>
        public bool OnTimer()
        {
            FSLogger.InfoC("%d1", layerList?.value ?? -1);

            layerList.value = layerList.value == 1 ? 0 : 1;
            this.ReloadChild();

            return true;
        }
    }
}
