/*
 * Keeps the list of On Now section components and decides when the setup layer component is shown.
 * OnNow rebuilds onNowSections from disclaimer agreement, country code, RF channel count and TV
 * Plus preview data. Its listeners call Rebuild, which restarts one timer so that a burst of
 * changes leads to a single OnTimer. OnTimer rebinds on a background task and then hands the
 * update reason to the owner's callback through FSEventManager. CompOnNowSetupLayer recomputes its
 * visibility from channel and source counts on a parallel thread and refreshes its view only when
 * visibility flips.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;


namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// numOfLiveTV and numOfTvPlus hold the previous counts, so listeners can rebuild only when a
    /// count crosses zero; BindLayer refreshes both counts.
    /// </summary>
    public class OnNow : IContentStatusListener, ITimer, IConfigIntListener, IConfigStrListener, IServiceListChangedListener, IDisclaimerChangedListener
    {
        private const string COUNTRY_CODE_NORWAY = "NO";

        /// <summary>
        /// PreviewUpdate is set by OnUpdate, passed to the callback once, and then reset to None.
        /// </summary>
        public enum OnNowUpdateReason 
        {
            None,
            PreviewUpdate
        }

        public delegate void UpdateCallback(object obj);

        /// <summary>
        /// Binds once synchronously at the end, so GetComponents has sections before any timer has
        /// fired.
        /// </summary>
        public OnNow(UpdateCallback callback)
        {
            this.callback = callback;

            Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
            PreviewManager.GetInstance().RegisterContentStatusListener(this, "tvplus");
            PreviewManager.GetInstance().Update("tvplus");

            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.TVPlusChNum, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.CountryCode, this);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CountryCode, out string countryCode);
            // True only for country code "NO"; set here so SetPartialDefaultSection does not need
            // to read the config again.
            isPartialDefaultLayerSupported = (countryCode == COUNTRY_CODE_NORWAY);

            Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);

            BindLayer();
        }

        /// <summary>
        /// Unregisters from the same five sources the constructor registered with.
        /// </summary>
        ~OnNow()
        {
            Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);

            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.CountryCode, this);
            PreviewManager.GetInstance().UnregisterContentStatusListener(this, "tvplus");
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.TVPlusChNum, this);
            Singleton<Disclaimer>.GetInstance().UnregisterEventHandler(this);
        }

        public List<string> GetComponents()
        {
            List<string> ret = new List<string>();
            ret.Add(Component.ComponentID("s/livetv.pig_layer", "Recent"));
            ret.AddRange(onNowSections);

            foreach (var component in ret)
            {
                FSLogger.Debug($"   [Add] {component}");
            }
            return ret;
        }

        public void OnUpdate(string id)
        {
            FSLogger.Info($"id: {id}");
            // Recorded before rebuilding so the next callback reports that preview content caused
            // it.
            updateReason = OnNowUpdateReason.PreviewUpdate;
            Rebuild();
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.Debug($"OnChange : {FSLogger.GetEnumName(key)}/{changedValue}");
            switch (key)
            {
                case FSConfigAdapter.IntKey.TVPlusChNum:
                    // Rebuilds only on a zero boundary: 0→5 or 5→0 rebuilds, while 3→5 only stores
                    // the new count.
                    if ((numOfTvPlus > 0 && changedValue == 0) || (numOfTvPlus == 0 && changedValue > 0))
                    {
                        Rebuild();
                    }
                    numOfTvPlus = changedValue;
                    break;
            }
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs args)
        {
            FSLogger.Debug($"[{(isPartialDefaultLayerSupported.GetValueOrDefault() ? "T" : "F")}] OnServiceListChanged : numOfLiveTV({numOfLiveTV}), LiveTVServiceCount({args.LiveTVServiceCount})");

            // Only these two cases add a default layer that depends on the channel count; the
            // nullable compare treats an unknown flag as false.
            if (isPartialDefaultLayerSupported == true || !Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                if ((numOfLiveTV > 0 && args.LiveTVServiceCount == 0) || (numOfLiveTV == 0 && args.LiveTVServiceCount > 0))
                {
                    Rebuild();
                }
                numOfLiveTV = args.LiveTVServiceCount;
            }
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.CountryCode:
                    var bNorway = (changedValue == COUNTRY_CODE_NORWAY);
                    FSLogger.Info($"IsDefaultChannelSupported [{(isPartialDefaultLayerSupported.GetValueOrDefault() ? "T" : "F")} -> {(bNorway ? "T" : "F")}] changedValue[{changedValue}]");
                    // Rebuilds only when the Norway flag flips, since other country changes leave
                    // the sections the same.
                    if (isPartialDefaultLayerSupported != bNorway)
                    {
                        isPartialDefaultLayerSupported = bNorway;
                        Rebuild();
                    }
                    break;
            }
        }

        public void OnDisclaimerChanged(object arg)
        {
            FSLogger.Error("OnDisclaimerChanged. Reload On Now");
            // Any change rebuilds, because BindLayer branches on whether the disclaimer is agreed.
            Rebuild();
        }

        public bool OnTimer()
        {
            // Binding runs on a pool task; the callback and the reset of updateReason run together
            // inside the FSEventManager delegate, so the reason is reset only after the callback
            // has read it.
            Task.Run(() =>
            {
                BindLayer();

                FSEventManager.Send(delegate (FSEventManager.Object obj)
                {
                    callback.Invoke(updateReason);
                    updateReason = OnNowUpdateReason.None;
                });
            });
            return false;
        }

        /// <summary>
        /// Clears and refills the list: without agreement it adds only a default layer of up to 10
        /// channels; with agreement it adds the Norway-only default layer of 3 and then the TV Plus
        /// sections.
        /// </summary>
        private void BindLayer()
        {
            onNowSections.Clear();

            if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                SetDefaultSection();
            }
            else
            {
                SetPartialDefaultSection();
                SetTVPlusSections();
            }
        }

        private void SetDefaultSection()
        {
            AddDefaultLayer(10);
        }

        private void SetPartialDefaultSection()
        {
            // Fallback for a flag that was never set; it reads the country code the same way the
            // constructor does.
            if(!isPartialDefaultLayerSupported.HasValue)
            {
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CountryCode, out string countryCode);
                isPartialDefaultLayerSupported = (countryCode == COUNTRY_CODE_NORWAY);
            }

            if(isPartialDefaultLayerSupported.Value)
            {
                AddDefaultLayer(3);
            }
        }

        private void AddDefaultLayer(int maxChNum)
        {
            // Also updates numOfLiveTV, which OnServiceListChanged uses as the previous count; no
            // layer is added when there are no RF channels.
            numOfLiveTV = Singleton<TVServiceManager>.GetInstance().GetRFChannelCount();
            if (numOfLiveTV > 0)
            {
                onNowSections.Add(Component.ComponentID("s/livetv.pig_layer", $"Default.{SourceType.TV}.{maxChNum}"));
            }
        }

        private void SetTVPlusSections()
        {
            List<string> tvplusList = new List<string>();

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TVPlusChNum, out int nums);

            // Stored so that OnChange compares new values against the count this bind used.
            numOfTvPlus = nums;
            if (numOfTvPlus > 0)
            {
                AddPreviewDBSections("tvplus", ref tvplusList);
            }

            onNowSections.AddRange(tvplusList);
        }

        /// <summary>
        /// Appends one "Recommended.&lt;child&gt;" id per preview child of packageName; it adds
        /// nothing when there are no children.
        /// </summary>
        private void AddPreviewDBSections(string packageName, ref List<string> idList)
        {
            PreviewManager preview = new PreviewManager();
            string[] childs = preview.Childs(packageName);
            if (childs == null || childs.Length == 0)
            {
                FSLogger.Error($"[Sections] {packageName} Count 0");
            }
            else
            {
                FSLogger.Error($"[Sections] {packageName} Count {childs.Length}");
                // With a single child there is nothing to order, so its data and position are
                // never read.
                if (childs.Length == 1)
                {
                    var id = Component.ComponentID("s/livetv.pig_layer", $"Recommended.{childs[0]}");
                    idList.Add(id);
                    FSLogger.Error($"[Add Section] Position : 0, ID: {id}");
                }
                else
                {
                    // Keys are the position zero-padded to five digits plus the child name, so
                    // string order follows numeric order, and equal positions are ordered by name:
                    // position 3 "b" → "00003,b" sorts before position 12 "a" → "00012,a".
                    SortedDictionary<string, string> sorting = new SortedDictionary<string, string>();

                    foreach (var child in childs)
                    {
                        try
                        {
                            string data = preview.Data(child);
                            FSLogger.Debug($"[{child}] {data}");

                            // A missing or unparsable position leaves position at 0, which puts
                            // that child first.
                            int.TryParse(LiveTVUtil.GetJsonValue(data, "position"), global::System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out int position);
                            string key = string.Format("{0:D5}", position) + "," + child;
                            sorting.Add(key, child);
                        }
                        catch (Exception e)
                        {
                            // A child whose data read or key insertion throws is logged and left
                            // out; the others are still added.
                            FSLogger.Error("Can't add preview section. " + e.Message);
                        }
                    }

                    foreach (KeyValuePair<string, string> item in sorting)
                    {
                        var id = Component.ComponentID("s/livetv.pig_layer", $"Recommended.{item.Value}");
                        idList.Add(id);
                        FSLogger.Error($"[Add Section] PositionKey : {item.Key}, ID: {id}");
                    }
                }
            }
        }

        /// <summary>
        /// Debounces: the first call creates the timer with this object as handler, and later calls
        /// stop and restart it, so several changes within the delay lead to one OnTimer. If the
        /// timer cannot be created, the error is logged and no rebuild happens.
        /// </summary>
        private void Rebuild()
        {
            try
            {
                if (rebuildTimer == null)
                {
                    rebuildTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(rebuildTimerDelay);
                    rebuildTimer.SetHandler(this);
                }
                else
                {
                    rebuildTimer.Stop(true);
                }
                rebuildTimer.Start("Rebuild");
            }
            catch (Exception e)
            {
                FSLogger.Error($"Can't create timer {e.Message}");
            }
        }

        /// <summary>
        /// Delay passed to GetTimer for the Rebuild debounce.
        /// </summary>
        private static readonly uint rebuildTimerDelay = 500;

        private UpdateCallback callback = null;

        private CSTimer rebuildTimer = null;

        private int numOfLiveTV = 0;
        private int numOfTvPlus = 0;

        /// <summary>
        /// Null until the country code is read; code that tests it with == true counts null as
        /// false.
        /// </summary>
        private bool? isPartialDefaultLayerSupported = null;

        /// <summary>
        /// Shared by BindLayer, which runs on a pool task, and GetComponents.
        /// </summary>
        private List<string> onNowSections = new List<string>();

        private OnNowUpdateReason updateReason = OnNowUpdateReason.None;
    }

    /// <summary>
    /// Visible only with no TV Plus channels, at least one cable box or RF channel, and an
    /// Undefined provider source type.
    /// </summary>
    public class CompOnNowSetupLayer : Component, IServiceListChangedListener, IConfigIntListener, IConfigStrListener
    {
        public const string CLASS_ID = "s/livetv.setup_layer";

        /// <summary>
        /// Kept so that OnExit can unregister the same delegate instance.
        /// </summary>
        private Tizen.TV.Service.CoBA.Core.Manager.SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;

        public CompOnNowSetupLayer(Component parent, string instacneID)
            : base(parent, CLASS_ID, instacneID)
        {
            Elements = new Element[]
            {
                new CompOnNowSetupLayerElement(this)
            };
            CurrentElement = Elements[0];
            m_control = new ComponentControl(this, new CompCacheOnNowSetupLayer());

            Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.TVPlusChNum, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.RFCHNum, this);

            delegateSourceListChangedEvent = new Tizen.TV.Service.CoBA.Core.Manager.SourceManager.SourceListChangedEvent(OnSourceListChangedEvent);
            Tizen.TV.Service.CoBA.Core.Manager.SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent, false);

            // Sets the starting visibility without refreshing the view.
            UpdateVisible();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompOnNowSetupLayer(parent, instanceId);
        }

        public override void OnExit()
        {
            base.OnExit();
            Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.TVPlusChNum, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.RFCHNum, this);
            Tizen.TV.Service.CoBA.Core.Manager.SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
            delegateSourceListChangedEvent = null;
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            if (key == FSConfigAdapter.IntKey.TVPlusChNum)
            {
                // Skips the recheck when the new count already agrees with the visibility: a count
                // of 0 while visible, or more than 0 while hidden.
                if (((changedValue == 0) && Visible == true) || ((changedValue > 0) && Visible == false))
                {
                    FSLogger.Debug("No need to update. changedValue: " + changedValue + ", Visible: " + (Visible ? "T" : "F"));
                }
                else
                {
                    CheckVisibleAndUpdateView();
                }
            }

        }
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            if (key == FSConfigAdapter.StrKey.RFCHNum)
            {
                // Any change to the RF channel number triggers a recheck.
                CheckVisibleAndUpdateView();
            }
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs args)
        {
            // Visible with services, or hidden with none, already agrees, so no recheck is needed.
            if ((Visible == true && args.LiveTVServiceCount > 0) || (Visible == false && args.LiveTVServiceCount == 0))
            {
                FSLogger.Debug("No need to update. LiveTVServiceCount: " + args.LiveTVServiceCount + ", Visible: " + (Visible ? "T" : "F"));
            }
            else
            {
                CheckVisibleAndUpdateView();
            }
        }

        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            CheckVisibleAndUpdateView();
        }
        private bool UpdateVisible()
        {
            bool oldVisible = Visible;

            int tvplusCount = LiveTVUtil.GetTVPlusChannelCount();
            int cableBoxCount = LiveTVUtil.GetCableBoxCount();
            int rfCount = Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVServiceManager>.GetInstance().GetRFChannelCount();

            Tizen.TV.Service.CoBA.Core.Manager.SourceManager.GetInstance().GetProviderSourceType(out Tizen.TV.Service.CoBA.Core.Manager.SourceType bDTVType);

            // Example: TV Plus 0, cable boxes 0, RF 12, source Undefined → visible; one TV Plus
            // channel → hidden.
            if (tvplusCount == 0 && (cableBoxCount > 0 || rfCount > 0) && bDTVType == Tizen.TV.Service.CoBA.Core.Manager.SourceType.Undefined)
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }

            FSLogger.Info("" +
                $"tvplusCount[{tvplusCount}] " +
                $"stbCount[{cableBoxCount}] " +
                $"liveChCount[{rfCount}] " +
                $"providerSource[{FSLogger.GetEnumName(bDTVType)}] " +
                $"Visible[{(oldVisible ? "T" : "F")} -> {(Visible ? "T" : "F")}]");

            // Returns true only when visibility flipped, so the caller refreshes the view only on
            // a change.
            return Visible != oldVisible;
        }

        private void CheckVisibleAndUpdateView()
        {
            // Counting runs on FSParallelThread, and UpdateElements and UpdateItem are sent
            // through FSEventManager only when visibility flipped.
            FSParallelThread.Task(delegate (object args)
            {
                FSLogger.Debug("CheckVisibleAndUpdateView");

                if (UpdateVisible())
                {
                    FSLogger.Debug("Update Setup Layer " + (Visible ? "T" : "F"));
                    FSEventManager.Send(delegate (FSEventManager.Object obj)
                    {
                        UpdateElements();
                        UpdateItem();
                    }, new FSEventManager.Object(null));
                }

                return null;
            }, null, false, 5000);
        }
    }
}
