/*
 * Builds the sidebar's entity tree from per-app SQLite database files and keeps it current as
 * those apps send change notifications. LoadViewPlugin and PreInitialize start background threads.
 * Initialize then joins the database thread, registers for IPC callbacks, and either reloads the
 * root through DBChanged or builds view models from entities already loaded by
 * DefaultFocusDBLoading. Every load goes through DBLoading, which switches the shared static
 * CCDB.PATH, so each later businessDB[CCDB.PATH] lookup reads whichever database was switched to
 * last. Received queues IPC bundles, and a NUI timer drains them into ProcessRecivedData, which
 * dispatches on the function name.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Formats.Nrbf;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Tizen.NUI;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Singleton that owns the loaded business databases, the root entity and the reset state. It
    /// implements IReceived so that Initialize can register it with IPC_Stub; from then on, IPC
    /// messages arrive through Received.
    /// </summary>
    public class PresentationData : Singleton<PresentationData>, IReceived
    {
        /// <summary>
        /// Holds one SQLiteBusinessDB per database file path. CreateDBControl adds an entry the
        /// first time a path is loaded, and later loads of the same path reuse it. Lookups index it
        /// with CCDB.PATH, so the entry for the current path must already exist; if it does not,
        /// the indexer throws KeyNotFoundException. EntityFromUID checks ContainsKey before
        /// switching the path for that reason.
        /// </summary>
        private readonly Dictionary<string, IBusinessData> businessDB = new Dictionary<string, IBusinessData>();

        /// <summary>
        /// Lists the processes that have sent UpdateAll while a reset is pending. Initialize and
        /// DBChanged check it for the sidebar process or for the default category's app, and
        /// ClearReset empties it. A process that reports twice is added twice, which does not
        /// change any Contains check.
        /// </summary>
        private readonly List<string> resetProcessList = new List<string>();
        /// <summary>
        /// Set by PreInitialize on its non-raw path or by DefaultFocusDBLoading. It stays null
        /// until one of them has run, so every method that calls entityManager depends on that
        /// order.
        /// </summary>
        private EntityManager entityManager = null;
        /// <summary>
        /// Starts as the media tile ID. UpdateSideBarDefaultFocus replaces it when the root
        /// entity's UI JSON carries a non-empty extension.default_focus. It is compared with entity
        /// ClassID and ID values to find the category shown first.
        /// </summary>
        private string sidebarDefaultFocus = GUIDef.MEDIA_TILE_ID;
        /// <summary>
        /// Assigned only in RequestCreateDBItems when the root component is loaded. Category loads
        /// refuse to build anything while it is null, so the root database must be loaded before
        /// any category database.
        /// </summary>
        private Entity rootEntity = null;

        /// <summary>
        /// Set by DBChanged when the root is reloaded during a reset before the default category's
        /// app has sent UpdateAll. UpdateAll later sends the pending LAUNCH_TILE when that app
        /// reports, and ClearReset sets it back to false.
        /// </summary>
        private bool skipSwitchPage = false;
        
        /// <summary>
        /// True from PreInitialize or DefaultFocusDBLoading until ClearReset. While it is true, the
        /// default tile is launched only after the processes listed in resetProcessList have
        /// reported.
        /// </summary>
        private bool isReset = false;
        /// <summary>
        /// True only when DefaultFocusDBLoading read a valid root database and built the root
        /// entity. Initialize uses it to choose between a full DBChanged reload and building view
        /// models from the entities already loaded.
        /// </summary>
        private bool hasEntityMap = false;
        /// <summary>
        /// Set to true when DefaultFocusDBLoading has already loaded the default category's
        /// database. The next non-root DBChanged then skips creating child view models if it is for
        /// that default category, and clears the flag whichever category it is for.
        /// </summary>
        private bool skipDefaultCategoryVM = false;
        /// <summary>
        /// The category entity most recently loaded by DBChanged. UpdateChild compares its app ID
        /// with the notifying process to decide whether view models should be synced.
        /// </summary>
        private Entity currentCategoryEntity = null;

        /// <summary>
        /// Initializes the tile view plugin; WaitLoadViewPlugin joins it and sets it back to null.
        /// </summary>
        Thread viewpluginLoadThread = null;
        /// <summary>
        /// Initializes the page view plugin; WaitLoadViewPlugin joins it and sets it back to null.
        /// </summary>
        Thread viewpluginPageLoadThread = null;
        /// <summary>
        /// The current background database load. Initialize, DBChanged and EntityFromUID join it
        /// before they touch CCDB.PATH or the entity map, because the thread also switches
        /// CCDB.PATH while it runs.
        /// </summary>
        Thread dbLoadingThread = null;

        /// <summary>
        /// One-shot flag shared by all three element converters. The first time the recent tile is
        /// converted with at least two elements, element 1 is marked current whatever the stored
        /// index says, and the flag is then cleared.
        /// </summary>
        private bool isColdBootRecent = true;

        /// <summary>
        /// Holds one IPC callback from Received until UnprocessedReceivedData takes it from the
        /// queue. The bundle is disposed right after ProcessRecivedData has handled it.
        /// </summary>
        private class ReceivedData
        {
            public ReceivedData(string process, string funcName, Bundle data)
            {
                Process = process;
                FuncName = funcName;
                Data = data;
            }
            public string Process { get; set; }
            public string FuncName { get; set; }
            public Bundle Data { get; set; }
        }
        /// <summary>
        /// First-in, first-out queue, so notifications are applied in arrival order. Received adds
        /// to it and UnprocessedReceivedData removes from it.
        /// </summary>
        private Queue<ReceivedData> ReceivedDataQueue = new Queue<ReceivedData>();
        /// <summary>
        /// Created on the first Received call with a 100 ms interval. Its Tick handler returns true
        /// to keep ticking while queued items are still being deferred, and false to stop once the
        /// queue is empty.
        /// </summary>
        private Tizen.NUI.Timer dequeueTimer = null;
        /// <summary>
        /// Counts how many times in a row queue processing has been deferred because a key event is
        /// still pending. It caps the deferral at 10 ticks, is reset to 0 before each item is
        /// processed, and is reset on each Received call that has to wait.
        /// </summary>
        int retryCount = 0;
        
        /// <summary>
        /// Starts the tile and page plugin initialization on two separate threads and returns at
        /// once. WaitLoadViewPlugin must be called before either plugin is relied on.
        /// </summary>
        internal void LoadViewPlugin()
        {
            FSLogger.ErrorC("LoadViewPlugin", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            viewpluginLoadThread = new Thread(LoadViewPluginTile);
            viewpluginLoadThread.Start();

            viewpluginPageLoadThread = new Thread(LoadViewPluginPage);
            viewpluginPageLoadThread.Start();
        }
        /// <summary>
        /// Points CCDB.PATH at the sidebar's database. If the raw database layer has finished
        /// initializing, it starts DefaultFocusDBLoading in the background to preload the root and
        /// the default category. Otherwise it reads the reset state and the entity manager here and
        /// leaves hasEntityMap false, so Initialize will take the DBChanged path. Returns false
        /// only if an exception is thrown.
        /// </summary>
        internal bool PreInitialize()
        {
            try
            {
                FSLogger.ErrorC("PreInitialize", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                CCDB.PATH = GetDBPath(GUIDef.SIDEBAR_PROCESS);
                FSLogger.ErrorC("Get CCDB.PATH", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                String path = CCDB.PATH;
                FSLogger.ErrorC("End Get CCDB.Path. Init [%s1]", 9999999, 9999999, 9999999, 9999999, 9999999, CCDB.RawInitCompleted ? "true" : "false", string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                // Preloading is started only once the database layer reports that raw init is
                // complete. In the other branch nothing is read from disk here.
                if (CCDB.RawInitCompleted)
                {
                    dbLoadingThread = new Thread(DefaultFocusDBLoading);
                    dbLoadingThread.Start();
                }
                else
                {
                    // These are the same assignments DefaultFocusDBLoading makes at its start, so
                    // Initialize finds isReset and entityManager set on either path.
                    isReset = Singleton<ResetManager>.GetInstance().IsReset();
                    entityManager = Singleton<EntityManager>.GetInstance();
                    hasEntityMap = false;
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception %s1", 9999999, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Must run after PreInitialize. It joins the preload thread so that hasEntityMap, isReset,
        /// rootEntity and skipDefaultCategoryVM hold their final values, then decides how the first
        /// screen is built. Exceptions are logged and not rethrown, so a failure here leaves the
        /// sidebar only partly built.
        /// </summary>
        internal void Initialize()
        {
            try
            {
                FSLogger.ErrorC("Initialize. hasEntityMap: %s1, isReset: %s2", 9999999, 9999999, 9999999, 9999999, 9999999, hasEntityMap ? "true" : "false", isReset ? "true" : "false", string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                // Waits for DefaultFocusDBLoading. The field is cleared so that later joins in
                // DBChanged and EntityFromUID do not wait on that finished thread; the field is
                // set again below when CateogryDBLoading starts.
                dbLoadingThread?.Join();
                dbLoadingThread = null;

                // From this point Received can be called, so notifications may start arriving
                // before the rest of Initialize has finished.
                Singleton<IPC_Stub>.GetInstance().RegisterListener(this);

                // Forwards the page-loading-completed state change as a BPI event. The handler is
                // added each time Initialize runs.
                CurrentState.pageLoadingCompleted += () =>
                {
                    GUIDef.SendBpiEvent(BPIEvent.PageLoadingCompleted);
                };

                // Runs the integrity check on the sidebar database before it is used. If the check
                // fails, the app's ready-marker file is deleted and the app is sent a DBError
                // launch request.
                String path = CheckDBPath(GUIDef.SIDEBAR_PROCESS);
                
                // FinishReset is reported to ResetManager, but the local isReset flag stays true
                // until ClearReset runs.
                if (isReset)
                {
                    Singleton<ResetManager>.GetInstance().FinishReset();
                }

                // During a reset, the sidebar is not built until the sidebar process has sent
                // UpdateAll. UpdateAll for that process then calls DBChanged for the root itself.
                // If the process has already reported, loading continues below.
                if (isReset && !resetProcessList.Contains(GUIDef.SIDEBAR_PROCESS))
                {
                    return;
                }

                // Without a preloaded map, the root database is loaded here, and DBChanged also
                // launches the default tile. With a preloaded map, view models are built from the
                // entities in memory and the other category databases load in the background.
                if (!hasEntityMap)
                {
                    DBChanged(GUIDef.SIDEBAR_PROCESS, GUIDef.ROOT_ID);
                }
                else
                {
                    CreateInitViewModel();

                    // Stored in dbLoadingThread so that DBChanged and EntityFromUID wait for it
                    // before they switch CCDB.PATH.
                    dbLoadingThread = new Thread(CateogryDBLoading);
                    dbLoadingThread.Start();
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
        /// <summary>
        /// Initializes the tile view plugin for the main app ID plus a list of extra app IDs. The
        /// first extra ID is added only when HOTEL_TV_FLAG is false; the second is always added.
        /// </summary>
        private void LoadViewPluginTile()
        {
            List<string> extraApps = new List<string>();
            if (!GUIDef.HOTEL_TV_FLAG)
            {
                extraApps.Add("com.quavilor.ep.hotelfs");
            }
            extraApps.Add("org.tizen.ambientapp");
            ViewPlugin.Initialize("com.quavilor.tv.csfs", extraApps, true);
        }
        /// <summary>
        /// Same app list as LoadViewPluginTile, applied to the page plugin. The two lists must stay
        /// in step so that tiles and pages cover the same apps.
        /// </summary>
        private void LoadViewPluginPage()
        {
            List<string> extraApps = new List<string>();
            if (!GUIDef.HOTEL_TV_FLAG)
            {
                extraApps.Add("com.quavilor.ep.hotelfs");
            }
            extraApps.Add("org.tizen.ambientapp");
            Tizen.TV.Service.ViewPlugin.Page.ViewPluginPage.Initialize("com.quavilor.tv.csfs", extraApps, true);
        }
        /// <summary>
        /// Runs on dbLoadingThread. It loads the root database and then the default category's
        /// database, so that the first screen can be built without waiting for the other
        /// categories. During a reset it loads nothing and leaves hasEntityMap false. hasEntityMap
        /// becomes true only after the root file passes CheckDBFile and both rootEntity and the
        /// returned entity are non-null.
        /// </summary>
        private void DefaultFocusDBLoading()
        {
            FSLogger.ErrorC("Start", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

            isReset = Singleton<ResetManager>.GetInstance().IsReset();
            entityManager = Singleton<EntityManager>.GetInstance();

            // A reset means the databases are being rebuilt, so nothing is preloaded; Initialize
            // will wait for the sidebar's UpdateAll instead.
            if (isReset)
            {
                hasEntityMap = false;
                return;
            }

            try
            {
                String dbpath = GetDBPath(GUIDef.SIDEBAR_PROCESS);
                if (!CheckDBFile(dbpath))
                {
                    FSLogger.ErrorC("fail to CheckDBFile", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    hasEntityMap = false;
                    return;
                }

                // DBLoading for the root sets rootEntity as a side effect through
                // RequestCreateDBItems, which is why both the return value and the field are
                // checked.
                Entity parentEntity = DBLoading(GetDBPath(GUIDef.SIDEBAR_PROCESS), GUIDef.ROOT_ID);
                if (rootEntity == null || parentEntity == null)
                {
                    FSLogger.ErrorC("parentEntity is null", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    hasEntityMap = false;
                    return;
                }

                FSLogger.ErrorC("LoadDB = {%s1}", 9999999, 9999999, 9999999, 9999999, 9999999, GUIDef.SIDEBAR_PROCESS, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                hasEntityMap = true;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception %s1", 9999999, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                hasEntityMap = false;
                return;
            }

            // Failures from here on are only logged. hasEntityMap is already true, so the root
            // stays usable even if the default category cannot be preloaded.
            try
            {                
                List<Entity> childList = entityManager.GetChildren(rootEntity);
                // The default category is found by matching ClassID against sidebarDefaultFocus,
                // which may have just been updated from the root's default_focus while the root
                // was loading.
                Entity defaultCategoryEntity = childList?.Find(x => x.ClassID == sidebarDefaultFocus);
                if (defaultCategoryEntity != null)
                {
                    FSLogger.ErrorC("LoadDB = {%s1}", 9999999, 9999999, 9999999, 9999999, 9999999, sidebarDefaultFocus, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    // appId here holds the database path of the app that owns the default
                    // category, not an app ID.
                    String appId = GetDBPath(GetAppID(defaultCategoryEntity));
                    if (CheckDBFile(appId))
                    {
                        // Loading the category's database switches CCDB.PATH to that app's file,
                        // and it stays there after this method returns.
                        Entity childEntity = DBLoading(appId, sidebarDefaultFocus);
                        if (childEntity == null)
                        {
                            // The flag is set from whether the default category's entity came
                            // back. If CheckDBFile fails or the category is not found, the flag
                            // keeps its previous value.
                            skipDefaultCategoryVM = false;
                        }
                        else
                        {
                            skipDefaultCategoryVM = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception %s1", 9999999, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            }
        }
        /// <summary>
        /// Loads every category database except the default one, which DefaultFocusDBLoading
        /// already read, on the background thread started by Initialize. Children whose app ID is
        /// blank or resolves to the sidebar process are skipped, because their data lives in the
        /// root database. The loop runs inside one try, so the first exception stops it and the
        /// remaining categories are left unloaded.
        /// </summary>
        private void CateogryDBLoading()
        {
            try
            {
                List<Entity> childList = entityManager.GetChildren(rootEntity);
                if (childList != null)
                {
                    for (int i = 0; i < childList.Count; i++)
                    {
                        if (sidebarDefaultFocus == childList[i].ClassID)
                        {
                            continue;
                        }

                        String appId = GetAppID(childList[i]);
                        // GetAppID falls back to SIDEBAR_PROCESS when it finds no bp_id and no
                        // known substring, so such tiles are skipped here rather than reloading
                        // the root database.
                        if (!String.IsNullOrWhiteSpace(appId) && appId != GUIDef.SIDEBAR_PROCESS)
                        {
                            String dbpath = GetDBPath(appId);
                            // Only files that exist and carry the expected header are loaded. A
                            // missing or malformed file leaves that category empty until a
                            // DBChanged notification arrives.
                            if (CheckDBFile(dbpath))
                            {
                                DBLoading(dbpath, childList[i].ClassID);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Fail CategoryDBLoading %s1", 9999999, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            }
        }

        /// <summary>
        /// Blocks until both plugin initialization threads have finished. Each field is set to null
        /// after its join, so a second call returns without waiting.
        /// </summary>
        public void WaitLoadViewPlugin()
        {
            FSLogger.ErrorC("Start", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            if (viewpluginLoadThread != null)
            {
                viewpluginLoadThread.Join();
                viewpluginLoadThread = null;
                FSLogger.InfoC("Load Completed - viewplugin", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            }
            if (viewpluginPageLoadThread != null)
            {
                viewpluginPageLoadThread.Join();
                viewpluginPageLoadThread = null;
                FSLogger.InfoC("Load Completed - viewpluginPage", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            }
            FSLogger.ErrorC("End", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
        }
        /// <summary>
        /// Builds the root's child view models from entities that were preloaded, then chooses how
        /// the first screen starts. If AUTO_START is 1, or the TV is a hotel TV, the default tile
        /// is launched; otherwise StartVMLoading is called. It does nothing beyond logging if
        /// rootEntity is null.
        /// </summary>
        private void CreateInitViewModel()
        {
            if (rootEntity == null)
            {
                FSLogger.Exception(new Exception("Root is Null"));
                return;
            }
            // Unlike DBChanged, this passes false as the third argument to
            // CreateChildrenViewModel. The root is marked with SetRoot before its child view
            // models are created.
            entityManager.SetRoot();
            entityManager.CreateChildrenViewModel(rootEntity, 0, false);
            entityManager.TryNotifyDataChanged(rootEntity);

            int auto_start = 0;
            // auto_start starts at 0; any value other than 1 afterwards takes the non-auto-start
            // branch.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AUTO_START, out auto_start);
            FSLogger.ErrorC("auto_start = %d1", auto_start, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            if (auto_start == 1)
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.LAUNCH_TILE, sidebarDefaultFocus);
            }
            else
            {
                if (GUIDef.HOTEL_TV_FLAG)
                {
                    FSLogger.InfoC("Launch DefaultBP[%s1]", 9999999, 9999999, 9999999, 9999999, 9999999, sidebarDefaultFocus, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.LAUNCH_TILE, sidebarDefaultFocus);
                }
                else
                {
                    entityManager.StartVMLoading();
                }
            }
        }
        /// <summary>
        /// After the sidebar database has been reloaded during a reset, sends a launch request to
        /// the app that owns each visible child of the root. Tiles that are missing, hidden or have
        /// an empty app ID are skipped. Each app gets at most two attempts: a rejected launch or a
        /// timeout is tried once more, and any other exception ends the attempts for that app.
        /// </summary>
        private void DoReset()
        {
            // The foreach below assumes GetChildren returns a list; a null result would throw
            // NullReferenceException, and nothing in this method catches it.
            List<Entity> childList = entityManager.GetChildren(GUIDef.ROOT_ID);
            foreach (Entity child in childList)
            {
                Tile childTile = entityManager.GetTile(child);
                if (childTile == null || !childTile.Visible)
                {
                    FSLogger.ErrorC("%s1, Visible : %s2", 9999999, 9999999, 9999999, 9999999, 9999999, childTile?.ID, childTile == null ? "-" : childTile.Visible ? "T" : "F", string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    continue;
                }

                String appId = GetAppID(childTile);
                FSLogger.ErrorC("%s1, appID: %s2", 9999999, 9999999, 9999999, 9999999, 9999999, childTile.ID, appId, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                if (String.IsNullOrEmpty(appId))
                {
                    continue;
                }

                // This local hides the retryCount field, so the queue's deferral counter is not
                // changed here. Trace: it starts at 2; the first attempt times out and leaves 1;
                // the second attempt leaves 0 whatever the result, so the loop ends.
                int retryCount = 2;
                while (retryCount > 0)
                {
                    retryCount--;
                    try
                    {
                        FSLogger.DebugC("%d1", retryCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        AppControl appControl = new AppControl()
                        {
                            ApplicationId = appId
                        };
                        // The same ICULoadDisable extra is sent with the DBError launch in
                        // DBErrorAppControl.
                        appControl.ExtraData.Add("ICULoadDisable", "ICULoadDisable");
                        AppControl.SendLaunchRequest(appControl);
                        // Setting the count to 0 after a successful send ends the loop without
                        // another attempt.
                        retryCount = 0;
                    }
                    catch (LaunchRejectedException)
                    {
                        FSLogger.ErrorC("%s1 is rejected", 9999999, 9999999, 9999999, 9999999, 9999999, appId, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    }
                    catch (TimeoutException ex)
                    {
                        FSLogger.InfoC("AppControl TimeoutException: %s1", 9999999, 9999999, 9999999, 9999999, 9999999, ex.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    }
                    catch (Exception ex)
                    {
                        FSLogger.Exception(ex);
                        retryCount = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Makes sure a business database object exists for the path, reusing one that already
        /// does, then has the entity manager create its entity map for that path. DBLoading calls
        /// it on every attempt, so retries never create a second SQLiteBusinessDB for the same
        /// path.
        /// </summary>
        private void CreateDBControl(string dbPath)
        {
            FSLogger.InfoC("CCDB.PATH: %s1", 9999999, 9999999, 9999999, 9999999, 9999999, dbPath, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            if (!businessDB.ContainsKey(dbPath))
            {
                businessDB[dbPath] = new SQLiteBusinessDB(false);
            }
            entityManager.CreateEntityMap(dbPath);
            FSLogger.InfoC("End CreateDBControl", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
        }
        /// <summary>
        /// Delegates to the entity manager's high-priority view model sync; this class does no
        /// other work here.
        /// </summary>
        public void SyncSystemViewModel()
        {
            FSLogger.InfoC("", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            entityManager.SyncHighPriorityViewModel();
        }
        /// <summary>
        /// Refreshes the sidebar entity with UID 1, the UID that RequestCreateDBItems maps to the
        /// root entity in each database's UID map.
        /// </summary>
        public void UpdateRoot()
        {
            UpdateItem(GUIDef.SIDEBAR_PROCESS, "1", 0);
        }
        /// <summary>
        /// Switches CCDB.PATH to dbPath and does not restore it, so later businessDB[CCDB.PATH]
        /// lookups read this file. It reads the rows for componentID and builds the entity tree
        /// through RequestCreateDBItems. A null result or an exception leads to a sleep and a
        /// recursive retry: attempts run with retryCount 0 to 5, and the call with 6 returns null.
        /// That makes six tries and six sleeps of GUIDef.RETRY_SLEEP_TIME.
        /// </summary>
        private Entity DBLoading(String dbPath, String componentID, int retryCount = 0)
        {
            using (new CheckTime("DBLoading = " + componentID + ", " + dbPath))
            {
                Entity parentEntity = null;
                try
                {
                    if (retryCount > 5)
                    {
                        FSLogger.ErrorC("Fail to Loading", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        return null;
                    }

                    // Must come before CreateDBControl and the businessDB[CCDB.PATH] lookup below,
                    // because both use this path.
                    CCDB.PATH = dbPath;
                    FSLogger.ErrorC("success. Set DB Path", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                    CreateDBControl(dbPath);
                    FSLogger.ErrorC("success. Create DB Control", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                    // The handler is disposed when the read and the entity build finish, on both
                    // success and failure.
                    using (var handler = new ControlDBHandler())
                    {
                        List<TableEntity> list = businessDB[CCDB.PATH].GetEntityList(handler, componentID);
                        FSLogger.ErrorC("success. read DB Data", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                        parentEntity = RequestCreateDBItems(list, handler, componentID);
                        FSLogger.ErrorC("success. Create AllEntity %s1", 9999999, 9999999, 9999999, 9999999, 9999999, parentEntity?.ID ?? "parent is null", string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    }

                    if (parentEntity == null && retryCount <= 5)
                    {
                        FSLogger.ErrorC("ErrorDB.RetryCount %d1", retryCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                        parentEntity = DBLoading(dbPath, componentID, ++retryCount);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("ErrorDB.RetryCount %d1, %s1", retryCount, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                    parentEntity = DBLoading(dbPath, componentID, ++retryCount);
                }
                return parentEntity;
            }
        }
        /// <summary>
        /// Public entry point that reloads one app's database for a component. It joins the
        /// background loader first, because that thread also sets CCDB.PATH. For the root it
        /// rebuilds the root view models, notifies the system tile and multiview launcher
        /// categories, and launches the default tile unless a reset is still waiting. For a
        /// category, a null result triggers an integrity check and a retry. Calls with retryCount 0
        /// to 3 retry and the call with 4 gives up, so there are five DBLoading rounds, each with
        /// its own internal retries.
        /// </summary>
        public void DBChanged(string appID, string componentID, int retryCount = 0)
        {
            using (new CheckTime("DBChanged = " + appID))
            {
                dbLoadingThread?.Join();

                string path = GetDBPath(appID);
                // The root branch below works from the rootEntity field set during loading, not
                // from this return value. The category branch checks the return value.
                Entity parentEntity = DBLoading(path, componentID);
                
                if (componentID == GUIDef.ROOT_ID)
                {
                    entityManager.SetRoot();
                    // Passes true as the third argument, where CreateInitViewModel passes false
                    // for the same root.
                    entityManager.CreateChildrenViewModel(rootEntity, 0, true);
                    entityManager.TryNotifyDataChanged(rootEntity);
                    
                    // These two categories are registered in the category map while the root loads
                    // (see RequestCreateDBItems), so they can be found here by their IDs.
                    Entity systemTileEntity = entityManager.GetCategoryEntity(GUIDef.SYSTEM_TILE_ID);
                    if (systemTileEntity != null)
                    {
                        entityManager.TryNotifyDataChanged(systemTileEntity);
                    }

                    Entity multiviewLauncherEntity = entityManager.GetCategoryEntity(GUIDef.MULTIVIEW_LAUNCHER_ID);
                    if (multiviewLauncherEntity != null)
                    {
                        entityManager.TryNotifyDataChanged(multiviewLauncherEntity);
                    }

                    // During a reset, the default tile is launched only if the app owning the
                    // default category has already sent UpdateAll. Otherwise skipSwitchPage is
                    // set, and UpdateAll for that app sends the launch later.
                    if (isReset)
                    {
                        Tile defaultCategoryTile = entityManager.GetCategoryTile(sidebarDefaultFocus);
                        // GetAppID resolves the tile to an app ID, which is compared with the
                        // process names collected in resetProcessList.
                        if (defaultCategoryTile != null && resetProcessList.Contains(GetAppID(defaultCategoryTile)))
                        {
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.LAUNCH_TILE, sidebarDefaultFocus);
                            ClearReset();
                        }
                        else
                        {
                            skipSwitchPage = true;
                            return;
                        }
                    }
                    else
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.LAUNCH_TILE, sidebarDefaultFocus);
                    }
                }
                else
                {
                    // A category whose entity could not be built is retried after CheckDBPath.
                    // CheckDBPath may delete the ready marker and send a DBError launch to the app
                    // before the next attempt.
                    if (parentEntity == null)
                    {
                        if (retryCount > 3)
                        {
                            FSLogger.Exception(new Exception(string.Format("Parent is null!!! {0}", retryCount)));
                            return;
                        }

                        CheckDBPath(appID);
                        DBChanged(appID, componentID, ++retryCount);
                        return;
                    }

                    // Recorded so that UpdateChild can tell whether notifications from this app
                    // concern the category now shown.
                    currentCategoryEntity = parentEntity;
                    // The preloaded default category already has its entities. If this call is for
                    // that category, child view models are not created a second time, and the flag
                    // is cleared on this first category call whichever category it is for.
                    if (skipDefaultCategoryVM)
                    {
                        if (currentCategoryEntity.ID != sidebarDefaultFocus)
                        {
                            entityManager.CreateChildrenViewModel(parentEntity, 1, false);
                        }
                        skipDefaultCategoryVM = false;
                    }
                    else
                    {
                        entityManager.CreateChildrenViewModel(parentEntity, 1, false);
                    }

                    // Once the default category has been loaded through this path, any pending
                    // reset is finished.
                    if (sidebarDefaultFocus == componentID)
                    {
                        ClearReset();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the current default-focus category ID. It may have been replaced from the root's
        /// UI JSON once the root was loaded.
        /// </summary>
        public String GetSidebarDefaultFocus()
        {
            return sidebarDefaultFocus;
        }
        /// <summary>
        /// Called when the integrity check fails. It removes the app's ready-marker file if it
        /// exists and then notifies the app with a DBError launch. The log line prints the database
        /// path, not the marker path.
        /// </summary>
        private void DeleteDBReadyFile(string appId)
        {
            string db_ready_path = GetDBReadyPath(appId);
            string db_path = GetDBPath(appId);
            FSLogger.ErrorC("Remove DB Ready File: %s1", 9999999, 9999999, 9999999, 9999999, 9999999, db_path, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

            if (File.Exists(db_ready_path))
            {
                File.Delete(db_ready_path);
            }
            DBErrorAppControl(appId);
        }
        /// <summary>
        /// Sends a launch request carrying DBError=1 to the app. On an exception it retries at
        /// once, without sleeping: calls with retryCount 0 to 4 try to send, and the fifth failure
        /// is logged and ends the retries.
        /// </summary>
        private void DBErrorAppControl(string appId, int retryCount = 0)
        {
            try
            {
                FSLogger.ErrorC("Send AppControl Event for DBError: %s1, %d1", retryCount, 9999999, 9999999, 9999999, 9999999, appId, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                AppControl appControl = new AppControl();
                appControl.ApplicationId = appId;
                appControl.ExtraData.Add("DBError", "1");
                appControl.ExtraData.Add("ICULoadDisable", "ICULoadDisable");
                AppControl.SendLaunchRequest(appControl);
            }
            catch (Exception e)
            {
                if (retryCount > 3)
                {
                    FSLogger.Exception(new Exception(e.Message));
                    return;
                }
                DBErrorAppControl(appId, ++retryCount);
            }
        }
        public string CheckDBPath(string appId)
        {
            FSLogger.InfoC("[Start] Check DB: %s1", 9999999, 9999999, 9999999, 9999999, 9999999, appId, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            Singleton<IPCManager>.GetInstance().ProxyInit(appId);
            string dbPath = GetDBPath(appId);
            // The previous path is saved because callers may be in the middle of working on
            // another database through CCDB.PATH.
            string prePath = CCDB.PATH;
            CCDB.PATH = dbPath;

            if (!File.Exists(dbPath))
            {
                FSLogger.InfoC("No DB File: Skip Integrity Check(%s1)", 9999999, 9999999, 9999999, 9999999, 9999999, dbPath, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            }
            else
            {
                IPragmaCommand command = new SQLitePragmaCommand();
                // A failed integrity check removes the ready marker and notifies the app. The file
                // itself is left in place, and CCDB.PATH is restored either way.
                if (!command.IsIntegrityCheckOK())
                {
                    DeleteDBReadyFile(appId);
                }
            }
            CCDB.PATH = prePath;
            FSLogger.InfoC("[End] Check DB: %s1", 9999999, 9999999, 9999999, 9999999, 9999999, appId, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            return Singleton<IPCManager>.GetInstance().DBPath();
        }
        /// <summary>
        /// Diagnostic only. The entity manager logs the category's children and returns the
        /// category entity, then this method logs the child component IDs stored in that app's
        /// database. It stops for sidebar-owned categories, sets CCDB.PATH without restoring it,
        /// and swallows any exception, including the KeyNotFoundException raised when that database
        /// was never loaded.
        /// </summary>
        public void PrintCategoryChildren(string categoryID)
        {
            try
            {
                Entity parentEntity = entityManager.PrintCategoryChildren(categoryID);
                if (parentEntity == null)
                {
                    return;
                }

                String appId = GetAppID(parentEntity);
                if (appId == GUIDef.SIDEBAR_PROCESS)
                {
                    return;
                }

                CCDB.PATH = GetDBPath(appId);
                using (var handler = new ControlDBHandler())
                {
                    List<TableEntity> categoryRootList = businessDB[CCDB.PATH].GetEntityList(handler, parentEntity.ID);
                    // Exactly one row is expected for the category's root. With zero or several
                    // rows, nothing is logged from the database.
                    if (categoryRootList != null && categoryRootList.Count == 1)
                    {
                        var childList = GetChildEntityListFromDB(handler, categoryRootList[0].UID);
                        for (int i = 0; i < (childList?.Count ?? 0); i++)
                        {
                            FSLogger.InfoC("DB ChildList[%d1] - %s1", i, 9999999, 9999999, 9999999, 9999999, childList[i]?.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        }
                    }
                }
            }
            catch 
            {
                FSLogger.ErrorC("Fail PrintchildrenList", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            }
        }
        /// <summary>
        /// Does nothing unless a reset is pending. Otherwise it ends the reset: skipSwitchPage is
        /// cleared, and so is the list of processes that have reported.
        /// </summary>
        private void ClearReset()
        {
            if (isReset)
            {
                isReset = false;
                FSLogger.DebugC("ClearReset", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                skipSwitchPage = false;
                resetProcessList.Clear();
            }
        }
        /// <summary>
        /// Delegates to the entity manager and removes every child view model of the given category
        /// tile.
        /// </summary>
        public void DestroyPreCateogryItems(Tile preCategoryParent)
        {
            entityManager.DestroyAllChildrenVM(preCategoryParent);
        }
        /// <summary>
        /// Builds the app's shared database path by string concatenation. The ID is not checked,
        /// and a null appID yields a path with an empty directory segment.
        /// </summary>
        public string GetDBPath(string appID)
        {
            return "/home/owner/apps_rw/" + appID + "/shared/trusted/sqlite.db";
        }
        /// <summary>
        /// Builds the path of the app's ready-marker file, which sits in the same directory as its
        /// database.
        /// </summary>
        public string GetDBReadyPath(string appID)
        {
            return "/home/owner/apps_rw/" + appID + "/shared/trusted/db_ready";
        }
        /// <summary>
        /// Converts the single row found for componentID into tile data and builds entities from
        /// it. For the root, it creates a parentless entity, reads default_focus, stores rootEntity
        /// and builds the whole tree. For a category, it looks up the category entity under the
        /// root in the sidebar database, maps this database's UIDs to the root and to the category,
        /// and builds the tree only if the category map update reports true. Any null return makes
        /// DBLoading retry.
        /// </summary>
        private Entity RequestCreateDBItems(List<TableEntity> list, ControlDBHandler handler, string componentID)
        {
            // Zero rows or several rows for a component are treated as failures; only a single
            // match is accepted.
            if (list == null || list.Count != 1)
            {
                FSLogger.ErrorC("RequestCreateDBItems fail [%s1][%d1]", list?.Count ?? -1, 9999999, 9999999, 9999999, 9999999, componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return null;
            }

            PresentationDataBase tileData = GetTileData(handler, list[0]);
            if (tileData == null)
            {
                FSLogger.Exception(new Exception("tileData is null"));
                return null;
            }

            Entity parentEntity = null;
            FSLogger.InfoC("[%s1]-[%s2]", 9999999, 9999999, 9999999, 9999999, 9999999, componentID, tileData.componentID, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

            // The root is created with a null parent and CCDB.PATH as its database, which
            // DBLoading has just set to the sidebar file.
            if (componentID == GUIDef.ROOT_ID)
            {
                parentEntity = entityManager.CreateEntity(CCDB.PATH, null, tileData, true);
                if (parentEntity == null)
                {
                    FSLogger.ErrorC("parentEntity is null", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return null;
                }
                // Runs before the tree is built, so sidebarDefaultFocus holds the root's
                // default_focus value by the time DefaultFocusDBLoading looks for the default
                // category.
                UpdateSideBarDefaultFocus(parentEntity);
                rootEntity = parentEntity;
                CreateAll(handler, parentEntity, tileData);
            }
            else
            {
                // Category entities always live in the sidebar database under the root, so the
                // root must have been loaded before any category database can be attached.
                parentEntity = entityManager.GetEntity(GetDBPath(GUIDef.SIDEBAR_PROCESS), componentID, GUIDef.ROOT_ID);
                if (parentEntity == null || rootEntity == null)
                {
                    FSLogger.Exception(new Exception("Please Create SideBarItem " + componentID));
                    return null;
                }
                if (tileData.componentID == null)
                {
                    return null;
                }
                // UID 1 of this category database is mapped to the shared root entity, the same
                // UID that UpdateRoot uses for the sidebar. The category's own row UID is mapped
                // to the category entity, so later notifications that carry those UIDs resolve to
                // entities.
                entityManager.UpdateUIDEntityMap(CCDB.PATH,1, rootEntity);
                entityManager.UpdateUIDEntityMap(CCDB.PATH, tileData.UID, parentEntity);
                if (entityManager.UpdateCategoryEntityMap(tileData.componentID, parentEntity))
                {
                    CreateAll(handler, parentEntity, tileData);
                }
            }

            // While the root loads, the system tile and the multiview launcher are also registered
            // in the category map, which lets DBChanged notify them by ID. Their rows are read
            // from the same root database through the same handler.
            if (componentID == GUIDef.ROOT_ID)
            {
                List<TableEntity> list_systemTile = businessDB[CCDB.PATH].GetEntityList(handler, GUIDef.SYSTEM_TILE_ID);
                
                if(list_systemTile?.Count > 0)
                {
                    PresentationDataBase tileData_A = GetTileData(handler, list_systemTile[0]);
                    if(tileData_A!=null)
                    {
                        FSLogger.InfoC("RequestCreateDBItems [%s1]", 9999999, 9999999, 9999999, 9999999, 9999999, tileData_A.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        // The entity lookup may return null; the result is passed to
                        // UpdateCategoryEntityMap without a check.
                        Entity parentEntity_A = entityManager.GetEntity(GetDBPath(GUIDef.SIDEBAR_PROCESS), GUIDef.SYSTEM_TILE_ID, GUIDef.ROOT_ID);
                        entityManager.UpdateCategoryEntityMap(tileData_A.componentID, parentEntity_A);
                    }
                }

                List<TableEntity> list_multiviewLauncher = businessDB[CCDB.PATH].GetEntityList(handler, GUIDef.MULTIVIEW_LAUNCHER_ID);

                if (list_multiviewLauncher?.Count > 0)
                {
                    PresentationDataBase tileData_B = GetTileData(handler, list_multiviewLauncher[0]);
                    if (tileData_B != null)
                    {
                        FSLogger.InfoC("RequestCreateDBItems [%s1]", 9999999, 9999999, 9999999, 9999999, 9999999, tileData_B.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        Entity parentEntity_B = entityManager.GetEntity(GetDBPath(GUIDef.SIDEBAR_PROCESS), GUIDef.MULTIVIEW_LAUNCHER_ID, GUIDef.ROOT_ID);
                        entityManager.UpdateCategoryEntityMap(tileData_B.componentID, parentEntity_B);
                    }
                }
            }
            FSLogger.InfoC("Done RequestCreateDBItems [%s1]", 9999999, 9999999, 9999999, 9999999, 9999999, componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            return parentEntity;
        }
        /// <summary>
        /// Prefers the bp_id in the tile's UI extension. Failing that, it checks the tile ID for
        /// the substrings media, game and art, in that order, and the first match wins. For
        /// example, an ID containing both smartgame and art resolves to the game app, because game
        /// is tested first. Anything else, including a null tile, maps to the sidebar process.
        /// </summary>
        public String GetAppID(Tile tile)
        {
            CategoryRootExtension categoryRootExtension = tile?.CurrentElement?.UiExtension?.ToObject<CategoryRootExtension>();
            if (!String.IsNullOrWhiteSpace(categoryRootExtension?.bp_id))
            {
                return categoryRootExtension.bp_id;
            }

            if (tile?.ID?.Contains("media") == true)
            {
                return "com.quavilor.tv.home.media";
            }
            if (tile?.ID?.Contains("game") == true)
            {
                return "com.quavilor.tv.home.game";
            }
            if (tile?.ID?.Contains("art") == true)
            {
                return "com.quavilor.tv.home.art";
            }
            return GUIDef.SIDEBAR_PROCESS;
        }
        /// <summary>
        /// Same rule as the Tile overload, but it parses the entity's UIJson with System.Text.Json,
        /// first as UIData and then parsing the extension's string form as CategoryRootExtension.
        /// Malformed JSON raises JsonException, which this method does not catch, so the exception
        /// reaches the caller.
        /// </summary>
        private string GetAppID(Entity entity)
        {
            CategoryRootExtension categoryRootExtension = null;
            if (!String.IsNullOrWhiteSpace(entity?.CurrentElement?.UIJson))
            {
                UIData uiData = JsonSerializer.Deserialize<UIData>(entity.CurrentElement.UIJson);
                if (!String.IsNullOrWhiteSpace(uiData?.@extension?.ToString()))
                {
                    categoryRootExtension = JsonSerializer.Deserialize<CategoryRootExtension>(uiData.@extension.ToString());
                }
            }

            if (!String.IsNullOrWhiteSpace(categoryRootExtension?.bp_id))
            {
                return categoryRootExtension.bp_id;
            }

            // Reaching here means there was no bp_id; the ID substring fallback below follows the
            // same order as the Tile overload.
            FSLogger.ErrorC("bp_id is null", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            if (entity?.ID?.Contains("media") == true)
            {
                return "com.quavilor.tv.home.media";
            }
            if (entity?.ID?.Contains("game") == true)
            {
                return "com.quavilor.tv.home.game";
            }
            if (entity?.ID?.Contains("art") == true)
            {
                return "com.quavilor.tv.home.art";
            }
            return GUIDef.SIDEBAR_PROCESS;
        }
        /// <summary>
        /// Prefers root_id from the tile's UI extension. Failing that, it maps the media, game and
        /// art substrings, in that order, to a fixed category ID. Otherwise it returns the tile's
        /// own ID, which is null for a null tile.
        /// </summary>
        public String GetRootID(Tile tile)
        {
            CategoryRootExtension categoryRootExtension = tile?.CurrentElement?.UiExtension?.ToObject<CategoryRootExtension>();
            if (!String.IsNullOrWhiteSpace(categoryRootExtension?.root_id))
            {
                return categoryRootExtension.root_id;
            }

            FSLogger.ErrorC("root_id is null", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            if (tile?.ID?.Contains("media") == true)
            {
                return "d/media.category";
            }
            if (tile?.ID?.Contains("game") == true)
            {
                return "d/game.category";
            }
            if (tile?.ID?.Contains("art") == true)
            {
                return "d/art.category";
            }
            return tile?.ID;
        }
        /// <summary>
        /// Resolves a process name and a UID string to an entity in that process's entity map. It
        /// returns null when either string is blank, when that database was never loaded into
        /// businessDB, or when the UID does not parse. When a database entry exists, it joins the
        /// background loader and leaves CCDB.PATH pointing at that process's database, and later
        /// businessDB[CCDB.PATH] calls in the callers rely on that.
        /// </summary>
        private Entity EntityFromUID(String process, String strUID, out int UID)
        {
            UID = 0;
            if (String.IsNullOrWhiteSpace(process) || String.IsNullOrWhiteSpace(strUID))
            {
                FSLogger.ErrorC("process = %s1, strUID = %s2", 9999999, 9999999, 9999999, 9999999, 9999999, process, strUID, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return null;
            }

            string dbPath = GetDBPath(process);

            // A process whose database was never loaded has no UID map to search, so its
            // notifications are dropped here.
            if (!businessDB.ContainsKey(dbPath))
            {
                FSLogger.ErrorC("DB does not exist. Path : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, dbPath, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return null;
            }
            dbLoadingThread?.Join();
            CCDB.PATH = dbPath;
            // NumberStyles.Any with the invariant culture also accepts surrounding spaces and
            // thousands separators; for example, " 1,024 " parses to 1024. UID stays 0 when
            // parsing fails.
            if (!Int32.TryParse(strUID, NumberStyles.Any, CultureInfo.InvariantCulture, out UID))
            {
                return null;
            }

            Entity entity = entityManager.GetEntity(CCDB.PATH, UID);
            if (entity != null)
            {
                return entity;
            }

            return null;
        }
        /// <summary>
        /// Rereads the entity row for UID from the current database and applies it to the existing
        /// entity. A database's own root row is ignored unless it comes from the sidebar process,
        /// because the root belongs to the sidebar. On an exception it retries at once, without
        /// sleeping; calls with retryCount 0 to 5 try, and the call with 6 gives up.
        /// </summary>
        private void UpdateItem(String process, String strUID, int retryCount = 0)
        {
            using (new CheckTime("UpdateItem, " + process + "'s " + strUID))
            {
                int UID = 0;
                // The as-cast also turns entities that are not CompCSFS into null, so those are
                // ignored.
                CompCSFS parent = EntityFromUID(process, strUID, out UID) as CompCSFS;
                if (parent != null)
                {
                    if (parent.ID == GUIDef.ROOT_ID && process != GUIDef.SIDEBAR_PROCESS)
                    {
                        return;
                    }

                    try
                    {
                        if (retryCount > 5)
                        {
                            FSLogger.ErrorC("Fail UpdateItem", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                            return;
                        }
                        using (var handler = new ControlDBHandler())
                        {
                            // businessDB[CCDB.PATH] works here because EntityFromUID has just
                            // switched CCDB.PATH to this process's database.
                            PresentationDataBase tileData = GetTileData(handler, businessDB[CCDB.PATH].GetEntity(handler, UID));
                            if (tileData != null)
                            {
                                entityManager.UpdateItem(parent, tileData, true, true, true);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("ErrorDB.retryCount = %d1 , %s1", retryCount, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        UpdateItem(process, strUID, ++retryCount);
                    }
                }
            }
        }
        /// <summary>
        /// Resolves the entity the same way as UpdateItem and calls the entity manager's UpdateItem
        /// with null data and flags (true, false, true). The root of a non-sidebar database is
        /// again ignored.
        /// </summary>
        private void SelectedDoneItem(String process, String strUID)
        {
            using (new CheckTime("SelectedDoneItem, " + process + "'s " + strUID))
            {
                int UID = 0;
                CompCSFS parent = EntityFromUID(process, strUID, out UID) as CompCSFS;
                if (parent != null)
                {
                    if (parent.ID == GUIDef.ROOT_ID && process != GUIDef.SIDEBAR_PROCESS)
                    {
                        return;
                    }
                    
                    entityManager.UpdateItem(parent, null, true, false, true);
                    return;
                }
            }
        }
        /// <summary>
        /// Applies notified entity data directly, without rereading the database, then notifies the
        /// entity found for parentUID. Items with a null row or a negative UID are logged and
        /// skipped. If an item turns out to be the root of a non-sidebar database, or if its update
        /// throws, the method returns at once: the remaining items and the parent notification are
        /// skipped.
        /// </summary>
        private void UpdateItem(String process, String parentUID, List<EntityData> entityDataList)
        {
            if (entityDataList == null)
            {
                return;
            }
            for (int i = 0; i < entityDataList.Count; i++)
            {
                // A null entityData makes the lifted comparison null >= 0, which is false, so such
                // items go to the else branch.
                if (entityDataList[i].entityData?.UID >= 0)
                {
                    using (new CheckTime(String.Format("UpdateItem, {0}'s {1}", process, entityDataList[i].entityData.UID)))
                    {
                        int UID = 0;
                        CompCSFS parent = EntityFromUID(process, entityDataList[i].entityData.UID.ToString(), out UID) as CompCSFS;

                        if (parent != null)
                        {
                            if (parent.ID == GUIDef.ROOT_ID && process != GUIDef.SIDEBAR_PROCESS)
                            {
                                return;
                            }

                            try
                            {
                                PresentationDataBase tileData = GetTileData(entityDataList[i]);
                                if (tileData != null)
                                {
                                    entityManager.UpdateItem(parent, tileData, true, true, false);
                                }
                            }
                            catch (Exception e)
                            {
                                FSLogger.ErrorC("ErrorDB.retryCount = %s1", 9999999, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    FSLogger.ErrorC("entityData.entityData is null or invalid UID", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                }
            }

            // Each EntityFromUID call above has already left CCDB.PATH on this process's database,
            // and this final lookup uses the same one.
            CompCSFS parentEntity = EntityFromUID(process, parentUID, out int UID_) as CompCSFS;
            if (parentEntity != null)
            {
                entityManager.TryNotifyDataChanged(parentEntity);
            }
        }
        /// <summary>
        /// Acts only while a reset is pending, and records each process that reports. For the
        /// sidebar it checks integrity, reloads the root and relaunches the visible category apps
        /// through DoReset. For the app that owns the default category, it sends a launch that was
        /// held back and ends the reset once the sidebar has also reported. Example: the sidebar
        /// reports first and DBChanged sets skipSwitchPage; when the default app reports,
        /// LAUNCH_TILE is sent and ClearReset runs.
        /// </summary>
        private void UpdateAll(String process, String strUID)
        {
            using (new CheckTime("UpdateAll, " + process + "'s " + strUID))
            {
                if (!isReset)
                {
                    return;
                }
                // The process is added before the branches below, so a DBChanged call made from
                // here already sees it in resetProcessList.
                resetProcessList.Add(process);

                if (process == GUIDef.SIDEBAR_PROCESS)
                {
                    FSLogger.DebugC("DBChanged - %s1", 9999999, 9999999, 9999999, 9999999, 9999999, process, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    string dbPath = CheckDBPath(GUIDef.SIDEBAR_PROCESS);
                    DBChanged(GUIDef.SIDEBAR_PROCESS, GUIDef.ROOT_ID);
                    DoReset();
                    return;
                }

                Tile defaultTile = entityManager.GetCategoryTile(sidebarDefaultFocus);
                if (defaultTile != null && process == GetAppID(defaultTile))
                {
                    if (skipSwitchPage)
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.LAUNCH_TILE, sidebarDefaultFocus);
                    }

                    if (resetProcessList.Contains(GUIDef.SIDEBAR_PROCESS))
                    {
                        ClearReset();
                    }
                }
            }
        }
        /// <summary>
        /// Handles a change to an entity's children. If the entity is the shared root and the
        /// notification comes from a category app, only the first notified child's UID is remapped
        /// to the matching category entity and the root is notified. Otherwise the children are
        /// replaced, and view models are synced only for the sidebar or for the category currently
        /// shown.
        /// </summary>
        private void UpdateChild(String process, String strUID, List<EntityData> childEntityDataList)
        {
            using (new CheckTime("UpdateChild, " + process + "'s " + strUID))
            {
                int UID = 0;
                Entity parent = EntityFromUID(process, strUID, out UID);
                if (parent != null)
                {
                    try
                    {
                        if (parent.ID == GUIDef.ROOT_ID && process != GUIDef.SIDEBAR_PROCESS)
                        {
                            if (childEntityDataList != null && childEntityDataList.Count > 0)
                            {
                                // The first child's component ID is looked up under the root in
                                // this app's database, since CCDB.PATH was switched by
                                // EntityFromUID. Its row UID is then mapped so that later
                                // notifications using that UID resolve.
                                Entity updateCategoryEntity = entityManager.GetEntity(CCDB.PATH, childEntityDataList[0].entityData.componentID, GUIDef.ROOT_ID);
                                if (updateCategoryEntity != null)
                                {
                                    entityManager.UpdateUIDEntityMap(CCDB.PATH, childEntityDataList[0].entityData.UID, updateCategoryEntity);                                    
                                    entityManager.TryNotifyDataChanged(rootEntity);
                                    FSLogger.DebugC("Updated Category of ParentUID(%d1) only: %s1", UID, 9999999, 9999999, 9999999, 9999999, process, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                                }
                            }

                            // Skip Root Entity Update
                            return;
                        }

                        bool createNextEntityVM = false;
                        // && binds tighter than ||, so this is true for the sidebar process, or
                        // for a non-null current category whose app ID equals the process.
                        if (process == GUIDef.SIDEBAR_PROCESS ||
                            currentCategoryEntity != null && GetAppID(currentCategoryEntity) == process)
                        {
                            createNextEntityVM = true;
                        }

                        AddandRemoveChild(parent, UID, createNextEntityVM, childEntityDataList);
                        entityManager.TryNotifyDataChanged(parent);
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("ErrorDB.retryCount = %s1", 9999999, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    }
                }
            }
        }

        /// <summary>
        /// Launches the resolved entity's tile, passing true in the ViewEventArgs. It returns
        /// without sending anything if the entity is not found or its ID is empty.
        /// </summary>
        private void RequestLoadPage(String process, String strUID)
        {
            int UID = 0;
            Entity entity = EntityFromUID(process, strUID, out UID);
            if (entity != null)
            {
                FSLogger.DebugC("target : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, entity.ID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                if (String.IsNullOrEmpty(entity.ID))
                {
                    FSLogger.ErrorC("EntityID is NUll", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return;
                }
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.LAUNCH_TILE, new ViewEventArgs(entity.ID, true));
            }
        }

        /// <summary>
        /// Asks the view controller to move the resolved entity. The timeout flag is true only for
        /// the exact string True; "true", "1" or a null value give false. Nothing happens if the
        /// entity or the controller cannot be resolved.
        /// </summary>
        private void RequestMove(String process, String strUID, String strTimeout)
        {
            int UID = 0;
            Entity entity = EntityFromUID(process, strUID, out UID);
            if (entity != null)
            {
                bool isTimeout = (strTimeout == "True") ? true : false;
                FSLogger.DebugC("target : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, entity.ID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Singleton.Resolve<ViewController>()?.RequestMove(entity, isTimeout);
            }
        }
        /// <summary>
        /// Forwards a menu request for the resolved entity to the view controller; it is a no-op if
        /// either one is missing.
        /// </summary>
        private void RequestMenu(String process, String strUID)
        {
            int UID = 0;
            Entity entity = EntityFromUID(process, strUID, out UID);
            if (entity != null)
            {
                FSLogger.DebugC("target : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, entity.ID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Singleton.Resolve<ViewController>()?.RequestMenu(entity);
            }
        }
        /// <summary>
        /// Moves focus to the tile that the entity manager holds for the resolved entity; it is a
        /// no-op if the controller is not registered.
        /// </summary>
        private void SetFocus(String process, String strUID)
        {
            int UID = 0;
            Entity entity = EntityFromUID(process, strUID, out UID);
            if (entity != null)
            {
                FSLogger.DebugC("target : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, entity.ID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Singleton.Resolve<ViewController>()?.SetFocus(entityManager.GetTile(entity));
            }
        }
        /// <summary>
        /// Reads every entity, element and menu-item row of the current database once, converts
        /// each entity row into tile data, and caches it in the entity manager under the row's UID.
        /// Returns the number cached: 0 when there are no entity rows or when an exception is
        /// thrown, in which case the exception is only logged.
        /// </summary>
        private int LoadAllDBData(ControlDBHandler handler)
        {
            try
            {
                List<TableEntity> entityDataList = GetAllEntityListFromDB(handler);
                if (entityDataList == null || entityDataList.Count == 0)
                {
                    FSLogger.ErrorC("Failed to load all db data: No TableEntity DB Datas", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return 0;
                }

                // The element and menu-item lists may come back null after their retries.
                // Conversions that need them then throw inside GetPresentationElements and yield
                // tile data without elements.
                List<TableElement> elementDataList = GetAllElementListFromDB(handler);
                List<TableMenuItem> menuitemDataList = GetAllMenuItemListFromDB(handler);

                int loadCount = 0;
                foreach (TableEntity entityData in entityDataList)
                {
                    PresentationDataBase tileData = GetTileData(entityData, elementDataList, menuitemDataList);
                    if (tileData != null)
                    {
                        entityManager.AddPresentationDataBase(entityData.UID, tileData);
                        loadCount++;
                    }
                }

                FSLogger.InfoC("%d1 PresentationDataBase datas are loaded", loadCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return loadCount;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return 0;
        }
        /// <summary>
        /// Fills the entity manager's tile-data cache from the whole database, asks it to build
        /// every entity under the parent's UID, and clears the cache before and after. It refuses
        /// to start when the parent has no childEntityList; for example, a category row whose list
        /// is empty builds nothing and is logged. A failed bulk load is only logged, and
        /// CreateAllEntity still runs.
        /// </summary>
        private void CreateAll(ControlDBHandler handler, Entity parentEntity, PresentationDataBase parentTileData)
        {
            CheckTime checkTime = new CheckTime(String.Format("[Load Data ({0})] CreateAllImpl: UID({1}) / EntityID({2})", CCDB.PATH, parentTileData?.UID, parentTileData?.componentID));
            try
            {
                if (parentTileData == null || string.IsNullOrEmpty(parentTileData.childEntityList))
                {
                    FSLogger.Exception(new Exception("Failed to create all: cateogryRoot is null"));
                    return;
                }
                // Clearing first makes sure that rows left from a database loaded earlier cannot
                // be found under the same UIDs.
                entityManager.ClearPresentationDataBase();

                using (new CheckTime("Load All DB Data"))
                {
                    int loadCount = LoadAllDBData(handler);
                    if (loadCount == 0)
                    {
                        FSLogger.ErrorC("Failed to load db datas: %d1(P:%d2), %s1", parentTileData.UID, parentTileData.parentUID, 9999999, 9999999, 9999999, parentTileData.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    }
                    else
                    {
                        FSLogger.InfoC("Loaded all PresentationDataBase datas: Count(%d1)", loadCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    }
                }

                using (new CheckTime("Create All Entity"))
                {
                    entityManager.CreateAllEntity(handler, parentEntity, parentTileData.UID);
                }
                entityManager.ClearPresentationDataBase();
            }
            finally
            {
                checkTime?.Dispose();
            }
        }

        /// <summary>
        /// Reads extension.default_focus from the root's UI JSON with Newtonsoft and keeps the
        /// current value when it is missing or empty. Malformed JSON makes JObject.Parse throw. The
        /// exception passes through RequestCreateDBItems to DBLoading's catch, which sleeps and
        /// retries the whole load.
        /// </summary>
        private void UpdateSideBarDefaultFocus(Entity entity)
        {
            if (entity.CurrentElement?.UIJson == null)
            {
                FSLogger.ErrorC("UIJson is null", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return;
            }

            JObject jO = JObject.Parse(entity.CurrentElement.UIJson);
            string set_default_focus = jO["extension"]?["default_focus"]?.ToString() ?? "";

            if (!string.IsNullOrEmpty(set_default_focus))
            {
                FSLogger.InfoC("Set defaultFocus: %s1", 9999999, 9999999, 9999999, 9999999, 9999999, set_default_focus, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                sidebarDefaultFocus = set_default_focus;
            }
        }
        /// <summary>
        /// Converts each notified child into tile data, skipping those that fail, and hands the
        /// list to the entity manager with the current CCDB.PATH, which EntityFromUID switched to
        /// the notifying process's database. A null or empty notification still passes an empty
        /// list on. Exceptions are logged and swallowed.
        /// </summary>
        private void AddandRemoveChild(Entity parentEntity, int parentUID, bool syncVM, List<EntityData> entityDataList)
        {
            try
            {
                if (parentEntity == null)
                {
                    FSLogger.ErrorC("[AddandRemoveChild Exception] parentEntity is null: ParentUID(%d1)", parentUID, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return;
                }
                FSLogger.InfoC("[AddandRemoveChild] ParentUID(%d1) / ParentEntityID(%s1)", parentUID, 9999999, 9999999, 9999999, 9999999, parentEntity.ID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                List<PresentationDataBase> tileDataList = new List<PresentationDataBase>();
                if (entityDataList == null || entityDataList.Count == 0)
                {
                    FSLogger.ErrorC("[AddandRemoveChild Info] No Child Entities of ParentUID(%d1)", parentUID, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                }
                else
                {
                    for (int i = 0; i < entityDataList.Count; i++)
                    {
                        FSLogger.InfoC("parent[%d3]'s ChildList[%d1] - [%d2][%s1]", i, entityDataList[i].entityData.UID, entityDataList[i].entityData.parentUID, 9999999, 9999999, entityDataList[i].entityData.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        PresentationDataBase tileData = GetTileData(entityDataList[i]);
                        if (tileData == null)
                        {
                            FSLogger.ErrorC("[AddandRemoveChild Exception] No Child Data: ParentUID(%d1)", parentUID, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                            continue;
                        }
                        tileDataList.Add(tileData);
                    }
                }
                // syncVM comes from UpdateChild and is true only for the sidebar or for the
                // category currently shown.
                entityManager.UpdateEntityChildren(CCDB.PATH, parentEntity, tileDataList, syncVM);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Fail AddandRemoveChild %s1", 9999999, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return;
            }
        }

        /// <summary>
        /// Returns true only when the file exists, is at least 16 bytes long, and its first 16
        /// bytes pass IsDBHeader. A missing file, a short file, a header mismatch or any I/O
        /// exception all yield false. CheckDBPath is the function that runs the integrity check.
        /// </summary>
        public bool CheckDBFile(String path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return false;
                }

                Byte[] buf = new Byte[16];
                FSLogger.InfoC("CehckDBHeaader - 4", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                using (FileStream fs = File.OpenRead(path))
                {
                    long fileLen = fs.Length;
                    if (fileLen < 16)
                    {
                        return false;
                    }
                    // The length check above guarantees that 16 bytes are available. The return
                    // value of Read is not checked.
                    fs.Read(buf, 0, 16);
                    FSLogger.InfoC("CehckDBHeaader - 5", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    if (IsDBHeader(buf))
                    {
                        return true;
                    }
                }
            }
            catch (DirectoryNotFoundException e)
            {
                FSLogger.Error(e);
            }
            catch (FileNotFoundException e)
            {
                FSLogger.Error(e);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return false;
        }

        /// <summary>
        /// Compares the bytes at offsets 0 to 5 and 7 to 12 with fixed constants. Offset 6 and
        /// offsets 13 to 15 are not compared, so any values there pass.
        /// </summary>
        private bool IsDBHeader(Byte[] buf)
        {
            return (
                buf[0] == 0x53 && buf[1] == 0x51 && buf[2] == 0x4c && buf[3] == 0x69 &&
                buf[4] == 0x74 && buf[5] == 0x65 && buf[7] == 0x66 && buf[8] == 0x6f &&
                buf[9] == 0x72 && buf[10] == 0x6d && buf[11] == 0x61 && buf[12] == 0x74
                ) ? true : false;
        }
        /// <summary>
        /// True only for one fixed component ID; a null ID returns false.
        /// </summary>
        private Boolean IsRecentTile(String id)
        {
            if (id == null)
            {
                return false;
            }
            return id == "s/livetv.recent_pig@Recent";
        }
        /// <summary>
        /// Delegates to the entity manager, which logs the tile's children.
        /// </summary>
        public void PrintEntityChildren(Tile tile)
        {
            entityManager.PrintChildren(tile);
        }
        /// <summary>
        /// Builds tile data from an entity in an IPC notification, copying its row fields. With no
        /// element data it returns tile data with no Elements. If element conversion fails, the
        /// notified row's element count, index and child list are reset, and tile data without
        /// Elements is still returned. Null comes back only for a null input or an exception.
        /// </summary>
        private PresentationDataBase GetTileData(EntityData entityData)
        {
            try
            {
                if (entityData == null || entityData.entityData == null)
                {
                    throw new Exception("EntityData is null");
                }

                FSLogger.InfoC("[GetTileData START] Get TileData with Element, MenuItem of ParentUID(%d1), EntityUID(%d2), ElementCount(%d3)", entityData.entityData.parentUID, entityData.entityData.UID, entityData.elementDataList?.Count ?? -1, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                TableEntity dbEntity = entityData.entityData;
                PresentationDataBase tileData = new PresentationDataBase()
                {
                    componentID = dbEntity.componentID,
                    parentUID = dbEntity.parentUID,
                    childEntityList = dbEntity.childEntityList,
                    childElementList = dbEntity.childElementList,
                    Visible = dbEntity.visible,
                    UID = dbEntity.UID
                };

                if (entityData.elementDataList == null || entityData.elementDataList.Count == 0)
                {
                    FSLogger.InfoC("[GetTileData Info] No element data: ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", dbEntity.parentUID, dbEntity.UID, 9999999, 9999999, 9999999, dbEntity.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return tileData;
                }

                List<PresentationElement> elementList = GetPresentationElements(entityData);
                if (elementList == null || elementList.Count == 0)
                {
                    FSLogger.Exception(new Exception(String.Format("Failed to convert presentation elements: ElementCount({0})", entityData.elementDataList.Count)));
                    entityData.entityData.elementCount = 0;
                    entityData.entityData.elementIndex = 0;
                    entityData.entityData.childElementList = null;
                }
                else
                {
                    tileData.Elements = elementList;
                }

                FSLogger.InfoC("[GetTileData END] TileData is converted: ParentUID(%d1), EntityUID(%d2), EntityID(%s1), ElementCount(%d3)", entityData.entityData.parentUID, entityData.entityData.UID, tileData.Elements?.Count ?? -1, 9999999, 9999999, entityData.entityData.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return tileData;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[GetTileData Exception] ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", entityData?.entityData?.parentUID ?? -1, entityData?.entityData?.UID ?? -1, 9999999, 9999999, 9999999, entityData?.entityData?.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                FSLogger.Exception(e);
            }
            return null;
        }
        /// <summary>
        /// Converts notified elements in the order they were sent. Element 0 takes its UI JSON from
        /// the entity row, while later ones use each element row's JSON. The element count and
        /// index are corrected in place when they disagree with the list. For example, with 3
        /// elements and a stored index of 5, the index becomes 0 and element 0 is marked current.
        /// Returns null on any exception.
        /// </summary>
        private List<PresentationElement> GetPresentationElements(EntityData entityData)
        {
            try
            {
                if (entityData == null || entityData.entityData == null)
                {
                    throw new Exception("EntityData is null");
                }

                FSLogger.InfoC("[GetPresentationElements START] Get ElementData List of ParentUID(%d1), EntityUID(%d2)", entityData.entityData.parentUID, entityData.entityData.UID, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                TableEntity dbEntity = entityData.entityData;
                List<ElementData> elementDataList = entityData.elementDataList;

                if (elementDataList == null || elementDataList.Count == 0)
                {
                    throw new Exception("ElementData List is empty");
                }
                if (entityData.entityData.elementCount != elementDataList.Count)
                {
                    FSLogger.Exception(new Exception(string.Format("Element Count({0}) != ElementDataList Count({1}). Element Count is reset as({2})", entityData.entityData.elementCount, elementDataList.Count, elementDataList.Count)));
                    entityData.entityData.elementCount = elementDataList.Count;
                }
                if (entityData.entityData.elementIndex >= elementDataList.Count)
                {
                    FSLogger.Exception(new Exception(string.Format("Element Index({0}) is invalid. Index Reset({1}): ElementDataList Count({2})", entityData.entityData.elementIndex, entityData.entityData.elementIndex, elementDataList.Count)));
                    entityData.entityData.elementIndex = 0;
                }

                List<PresentationElement> elementList = new List<PresentationElement>();
                int elementIndex = entityData.entityData.elementIndex;
                int elementCount = 0;

                FSLogger.DebugC("[GetPresentationElements] ElementList Count(%d1), Current ElementIndex(%d2)", entityData.elementDataList.Count, entityData.entityData.elementIndex, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                foreach (ElementData elementData in elementDataList)
                {
                    PresentationElement element = null;
                    // The first notified element's own UIJson is not used; element 0 always shows
                    // the entity row's JSON.
                    if (elementCount == 0)
                    {
                        element = new PresentationElement()
                        {
                            UIJson = dbEntity.UIJson,
                            Menu = null
                        };
                    }
                    else
                    {
                        element = new PresentationElement()
                        {
                            UIJson = elementData.elementData.UIJson,
                            Menu = null
                        };
                    }

                    // For the recent tile on cold boot, element 1 is marked current and the flag
                    // is cleared. If that tile has a single element, none is marked current and
                    // the flag stays set for the next conversion.
                    if (isColdBootRecent && IsRecentTile(dbEntity.componentID))
                    {
                        if (elementCount == 1)
                        {
                            element.IsCurrentElement = true;
                            isColdBootRecent = false;
                        }
                        else
                        {
                            element.IsCurrentElement = false;
                        }
                    }
                    else
                    {
                        element.IsCurrentElement = (elementIndex == elementCount) ? true : false;
                    }

                    // Menu-item counts are corrected in place to match the list actually received.
                    // When both are present and non-empty, each menu row is converted in the order
                    // received.
                    if (elementData.menuItemDataList == null)
                    {
                        if (elementData.elementData.menuItemCount != 0)
                        {
                            FSLogger.Exception(new Exception(String.Format("MenuItem Count({0}) But, MenuItemDataList is NULL. MenuItem Count Reset({1})", elementData.elementData.menuItemCount, elementData.elementData.menuItemCount)));
                            elementData.elementData.menuItemCount = 0;
                        }
                    }
                    else
                    {
                        if (elementData.elementData.menuItemCount != elementData.menuItemDataList.Count)
                        {
                            FSLogger.Exception(new Exception(String.Format("MenuItem Count({0}) != MenuItemDataList Count({1}). MenuItem Count is reset as({2})", elementData.elementData.menuItemCount, elementData.menuItemDataList.Count, elementData.menuItemDataList.Count)));
                            elementData.elementData.menuItemCount = elementData.menuItemDataList.Count;
                        }

                        if (elementData.menuItemDataList.Count > 0)
                        {
                            element.Menu = elementData.menuItemDataList.ConvertAll(x => new PresentationMenuItem(x));
                            FSLogger.DebugC("[GetPresentationElements] Index(%d1): ElementUID(%d2), ElementCount(%d3), MenuItemCount(%d4)", elementCount, elementData.elementData.UID, elementDataList.Count, element.Menu.Count, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        }
                    }

                    elementList.Add(element);
                    FSLogger.DebugC("[GetPresentationElements] Index(%d1): ElementCount(%d2), ElementUID(%d3) of EntityUID(%d4)", elementCount, elementList.Count, elementData.elementData.UID, entityData.entityData.UID, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    elementCount++;
                }

                FSLogger.InfoC("[GetPresentationElements END] ElementData is converted: ParentUID(%d1), EntityUID(%d2), ElementCount(%d3), ElementIndex(%d4)", entityData.entityData.parentUID, entityData.entityData.UID, entityData.elementDataList.Count, elementIndex, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return elementList;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[GetTileData Exception] ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", entityData?.entityData?.parentUID ?? -1, entityData?.entityData?.UID ?? -1, 9999999, 9999999, 9999999, entityData?.entityData?.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                FSLogger.Exception(e);
            }
            return null;
        }

        /// <summary>
        /// Bulk counterpart used by LoadAllDBData; it looks up elements and menu items in lists
        /// that were read once for the whole database. A row with an element count of 0 returns
        /// tile data with no elements. A failed conversion is logged, and tile data without
        /// Elements is returned without changing the row.
        /// </summary>
        private PresentationDataBase GetTileData(TableEntity entityData, List<TableElement> elementDataList, List<TableMenuItem> menuitemDataList)
        {
            try
            {
                if (entityData == null)
                {
                    throw new Exception("TableEntity(DB Entity) is null");
                }

                FSLogger.InfoC("[GetTileData START] Get TileData with Element, MenuItem of ParentUID(%d1), EntityUID(%d2), ElementCount(%d3)", entityData.parentUID, entityData.UID, entityData.elementCount, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

                PresentationDataBase tileData = new PresentationDataBase()
                {
                    componentID = entityData.componentID,
                    parentUID = entityData.parentUID,
                    childEntityList = entityData.childEntityList,
                    childElementList = entityData.childElementList,
                    Visible = entityData.visible,
                    UID = entityData.UID
                };

                if (entityData.elementCount == 0)
                {
                    FSLogger.InfoC("[GetTileData Info] No element data: ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", entityData.parentUID, entityData.UID, 9999999, 9999999, 9999999, entityData.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return tileData;
                }

                List<PresentationElement> elementList = GetPresentationElements(entityData, elementDataList, menuitemDataList);
                if (elementList == null || elementList.Count == 0)
                {
                    FSLogger.ErrorC("[Exception] Failed to convert presentation elements: Element(Count[%d1], List[%s1])", entityData.elementCount, 9999999, 9999999, 9999999, 9999999, entityData.childElementList, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    FSLogger.Exception(new Exception("Failed to convert presentation elements"));
                }
                else
                {
                    tileData.Elements = elementList;
                }

                FSLogger.InfoC("[GetTileData END] TileData is converted: ParentUID(%d1), EntityUID(%d2), EntityID(%s1), ElementCount(%d3)", entityData.parentUID, entityData.UID, tileData.Elements?.Count ?? -1, 9999999, 9999999, entityData.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return tileData;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[GetTileData Exception] ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", entityData?.parentUID ?? -1, entityData?.UID ?? -1, 9999999, 9999999, 9999999, entityData?.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                FSLogger.Exception(e);
            }
            return null;
        }
        /// <summary>
        /// Builds element 0 from the entity row's own columns, with UID 0, then appends the element
        /// rows whose UIDs are listed, '_'-separated, in childElementList, in that order. For
        /// example, elementCount 3 with the list 12_15 gives [base, 12, 15]. Missing UIDs are
        /// skipped and only logged, as is a count mismatch. A null childElementList with a count
        /// above 1 throws inside the try, and null is returned.
        /// </summary>
        private List<PresentationElement> GetPresentationElements(TableEntity entityData, List<TableElement> dbElementDataList, List<TableMenuItem> dbMenuitemDataList)
        {
            try
            {
                if (entityData == null)
                {
                    throw new Exception("TableEntity(DB Entity) is null");
                }
                else if (entityData.elementCount == 0)
                {
                    throw new Exception("Failed to get GetPresentationElement List: No Element Data Info");
                }

                FSLogger.InfoC("[GetPresentationElements START] Get ElementData List of ParentUID(%d1), EntityUID(%d2)", entityData.parentUID, entityData.UID, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                List<TableElement> elementList = new List<TableElement>();
                TableElement baseElementData = new TableElement()
                {
                    entityUID = entityData.UID,
                    elementID = entityData.elementID,
                    UIJson = entityData.UIJson,
                    elementFocusable = entityData.elementFocusable,
                    menuItemCount = entityData.menuItemCount,
                    childMenuItemList = entityData.childMenuItemList,
                    UID = 0
                };
                elementList.Add(baseElementData);

                if (entityData.elementCount > 1)
                {
                    string[] childElementList = entityData.childElementList.Split('_');
                    if (childElementList == null || childElementList.Length == 0)
                    {
                        FSLogger.ErrorC("[Exception] Failed to get child element list: EntityUID(%d1), ChildElement(Count[%d2], List[%s1])", entityData.UID, entityData.elementCount, 9999999, 9999999, 9999999, entityData.childElementList, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    }
                    else
                    {
                        foreach (string elementUID in childElementList)
                        {
                            // Rows are matched by the string form of their UID, so list entries
                            // must be plain decimal UIDs; an entry such as 012 finds nothing.
                            TableElement elementData = dbElementDataList.Find(o => o.UID.ToString() == elementUID);
                            if (elementData == null)
                            {
                                FSLogger.ErrorC("[Exception] Can not find TableElement(%s1): EntityUID(%d1), ChildElement(Count[%d2], List[%s2])", entityData.UID, entityData.elementCount, 9999999, 9999999, 9999999, elementUID, entityData.childElementList, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                            }
                            else
                            {
                                elementList.Add(elementData);
                            }
                        }
                    }
                }
                if (entityData.elementCount != elementList.Count)
                {
                    FSLogger.ErrorC("[Exception] Element Count of Entity(%d1) != ElementDataList Count(%d2)", entityData.elementCount, elementList.Count, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    FSLogger.Exception(new Exception("(Element Count of Entity) != (ElementDataList Count)"));
                }

                List<PresentationElement> presentationElementList = new List<PresentationElement>();
                int elementCount = 0;
                int curIndex;
                // An out-of-range stored index falls back to 0, so element 0 becomes current.
                if (entityData.elementIndex >= elementList.Count)
                {
                    FSLogger.ErrorC("[Exception] Element Index(%d1) >= ElementData Count(%d2): Set Element Index => 0", entityData.elementIndex, elementList.Count, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    FSLogger.Exception(new Exception("Element Index >= ElementData Count: Reset Element Index => 0"));
                    curIndex = 0;
                }
                else
                {
                    curIndex = entityData.elementIndex;
                }

                FSLogger.DebugC("[GetPresentationElements] ElementList Count(%d1), Current ElementIndex(%d2)", elementList.Count, curIndex, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                foreach (TableElement elementData in elementList)
                {
                    PresentationElement presentationElement = new PresentationElement()
                    {
                        UIJson = elementData.UIJson,
                        Menu = null
                    };

                    if (isColdBootRecent && IsRecentTile(entityData.componentID))
                    {
                        if (elementCount == 1)
                        {
                            presentationElement.IsCurrentElement = true;
                            isColdBootRecent = false;
                        }
                        else
                        {
                            presentationElement.IsCurrentElement = false;
                        }
                    }
                    else
                    {
                        presentationElement.IsCurrentElement = (curIndex == elementCount) ? true : false;
                    }

                    // An element with no menu items gets a null Menu. Otherwise the items are
                    // looked up in the bulk menu list, and a count that differs is logged while
                    // the list found is kept.
                    if (elementData.menuItemCount == 0)
                    {
                        if (elementData.childMenuItemList != null)
                        {
                            FSLogger.ErrorC("[Exception] MenuItem Count(%d1) But, MenuItemDataList is NOT NULL: EntityUID(%d2), ElementUID(%d3)", elementData.menuItemCount, elementData.entityUID, elementData.UID, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                            FSLogger.Exception(new Exception("MenuItem Count is not 0. But, MenuItemDataList is NOT NULL"));
                        }
                    }
                    else
                    {
                        presentationElement.Menu = GetPresentationMenuItems(elementData, dbMenuitemDataList);
                        if (presentationElement.Menu == null || presentationElement.Menu.Count != elementData.menuItemCount)
                        {
                            FSLogger.ErrorC("[Exception] MenuItem Count is different: %d1 != %d2", presentationElement.Menu?.Count ?? -1, elementData.menuItemCount, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                            FSLogger.Exception(new Exception("MenuItem Count is different"));
                        }
                    }

                    presentationElementList.Add(presentationElement);
                    FSLogger.DebugC("[GetPresentationElements] Index(%d1): ElementCount(%d2), ElementUID(%d3) of EntityUID(%d4)", elementCount, presentationElementList.Count, elementData.UID, entityData.UID, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    elementCount++;
                }

                FSLogger.InfoC("[GetPresentationElements END] ElementData is converted: ParentUID(%d1), EntityUID(%d2), ElementCount(%d3), ElementIndex(%d4)", entityData.parentUID, entityData.UID, elementList.Count, curIndex, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return presentationElementList;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[GetTileData Exception] ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", entityData?.parentUID ?? -1, entityData?.UID ?? -1, 9999999, 9999999, 9999999, entityData?.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                FSLogger.Exception(e);
            }
            return null;
        }

        /// <summary>
        /// Splits childMenuItemList on '_' and looks each UID up in the bulk menu list, keeping
        /// that order and skipping UIDs not found. For example, 3_7 gives the items for UIDs 3 and
        /// 7. A count of 0, an empty list or a null element throws inside the try, and null is
        /// returned.
        /// </summary>
        private List<PresentationMenuItem> GetPresentationMenuItems(TableElement elementData, List<TableMenuItem> dbMenuitemDataList)
        {
            try
            {
                if (elementData == null)
                {
                    throw new Exception("TableElement(DB Element) is null");
                }
                else if (elementData.menuItemCount == 0 || string.IsNullOrEmpty(elementData.childMenuItemList))
                {
                    throw new Exception("Failed to get PresentationMenuItem List: No MenuItem Data Info");
                }

                string[] childMenuItemList = elementData.childMenuItemList.Split('_');
                if (childMenuItemList == null || childMenuItemList.Length == 0)
                {
                    throw new Exception("Failed to get PresentationMenuItem List: Invalid Child MenuItem List");
                }

                List<TableMenuItem> menuItemList = new List<TableMenuItem>();
                foreach (string menuItemUID in childMenuItemList)
                {
                    TableMenuItem menuItemData = dbMenuitemDataList.Find(o => o.UID.ToString() == menuItemUID);
                    if (menuItemData == null)
                    {
                        FSLogger.ErrorC("[Exception] Can not find MenuItem Data: %s1, %s2", 9999999, 9999999, 9999999, 9999999, 9999999, menuItemUID, elementData.childMenuItemList, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        FSLogger.Exception(new Exception("Can not find MenuItem data"));
                    }
                    else
                    {
                        menuItemList.Add(menuItemData);
                    }
                }

                return menuItemList.ConvertAll(x => new PresentationMenuItem(x));
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1), ElementUID(%d2), MenuItemCount(%d3), MenuItemList(%s1)", elementData?.entityUID??-1, elementData?.UID ?? -1, elementData?.menuItemCount ?? -1, 9999999, 9999999, elementData?.childMenuItemList, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                FSLogger.Exception(e);
            }
            return null;
        }

        /// <summary>
        /// Query-based conversion used when a single row is read through a handler, in
        /// RequestCreateDBItems and UpdateItem. If no elements can be read, the row object's
        /// element count, index and child list are reset in memory, and tile data without Elements
        /// is returned. Returns null for a null row or an exception.
        /// </summary>
        private PresentationDataBase GetTileData(ControlDBHandler handler, TableEntity dbEntity)
        {
            try
            {
                if (dbEntity == null)
                {
                    throw new Exception("[GetTileData Exception] Invalid DB Entity");
                }

                PresentationDataBase tileData = new PresentationDataBase()
                {
                    componentID = dbEntity.componentID,
                    parentUID = dbEntity.parentUID,
                    childEntityList = dbEntity.childEntityList, 
                    childElementList = dbEntity.childElementList, 
                    Visible = dbEntity.visible,
                    UID = dbEntity.UID
                };
                if (dbEntity.elementCount == 0)
                {
                    FSLogger.InfoC("[GetTileData Info] No element data: ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", dbEntity.parentUID, dbEntity.UID, 9999999, 9999999, 9999999, dbEntity.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return tileData;
                }

                List<PresentationElement> elementList = GetPresentationElements(handler, dbEntity);
                if (elementList == null || elementList.Count == 0)
                {
                    FSLogger.Exception(new Exception(String.Format("Failed to convert presentation elements: ElementCount({0})", dbEntity.elementCount)));
                    dbEntity.elementCount = 0;
                    dbEntity.elementIndex = 0;
                    dbEntity.childElementList = null;
                }
                else
                {
                    tileData.Elements = elementList;
                }

                FSLogger.InfoC("[GetTileData END] TileData is converted: ParentUID(%d1), EntityUID(%d2), EntityID(%s1), ElementCount(%d3)", dbEntity.parentUID, dbEntity.UID, tileData.Elements?.Count ?? -1, 9999999, 9999999, dbEntity.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return tileData;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[GetTileData Exception] ParentUID(%d1), EntityUID(%d2), EntityID(%s1)", dbEntity?.parentUID ?? -1, dbEntity?.UID ?? -1, 9999999, 9999999, 9999999, dbEntity?.componentID, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                FSLogger.Exception(e);
                return null;
            }
        }
        /// <summary>
        /// Reads elements through the handler. A count of 1 yields a single current element built
        /// from the entity row, with the menu keyed by element UID 0. Any other count reads the
        /// entity's sorted element rows from the current database and marks current by
        /// elementIndex; an empty result returns an empty list. Exceptions sleep and retry: calls
        /// with retryCount 0 to 5 try, and the call with 6 returns null.
        /// </summary>
        private List<PresentationElement> GetPresentationElements(ControlDBHandler handler, TableEntity dbEntity, int retryCount = 0)
        {
            try
            {
                if (retryCount > 5)
                {
                    FSLogger.Exception(new Exception(String.Format("[GetPresentationElements Exception] Failed to get element list: EntityUID({0}) / RetryCount({1})", dbEntity?.UID, retryCount)));
                    return null;
                }
                else if (dbEntity == null)
                {
                    FSLogger.Exception(new Exception(String.Format("[GetPresentationElements Exception] DB Entity is null: EntityUID({0}) / RetryCount({1})", dbEntity?.UID, retryCount)));
                    return null;
                }

                List<PresentationElement> elementList = new List<PresentationElement>();
                if (dbEntity.elementCount == 1)
                {
                    PresentationElement baseElement = new PresentationElement()
                    {
                        UIJson = dbEntity.UIJson,
                        IsCurrentElement = true,
                        Menu = null
                    };
                    if (dbEntity.menuItemCount > 0)
                    {
                        // Element UID 0 stands for the entity row itself, matching the UID 0 that
                        // the bulk converter gives its base element.
                        baseElement.Menu = GetPresentationMenuItems(handler, dbEntity, dbEntity.menuItemCount, 0);
                    }
                    elementList.Add(baseElement);
                }
                else
                {
                    int curIndex = dbEntity.elementIndex;
                    List<TableElement> dbElementDataList = businessDB[CCDB.PATH].GetSortedChildElementList(handler, dbEntity.UID);
                    if (dbElementDataList == null || dbElementDataList.Count == 0)
                    {
                        FSLogger.ErrorC("[GetPresentationElements Exception] Invalid element list: EntityUID(%d1) / ElementCount(%d2) / ElementList(%s1)", dbEntity.UID, dbEntity.elementCount, 9999999, 9999999, 9999999, dbEntity.childElementList, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        return elementList;
                    }

                    int elementCount = 0;
                    foreach (TableElement dbElementData in dbElementDataList)
                    {
                        PresentationElement presentationElement = new PresentationElement()
                        {
                            UIJson = dbElementData.UIJson,
                            Menu = null
                        };

                        // Applies the same one-shot cold-boot rule for the recent tile as the
                        // other two element converters. It shares the isColdBootRecent field, so
                        // whichever converter runs first uses it up.
                        if (isColdBootRecent && IsRecentTile(dbEntity.componentID))
                        {
                            if (elementCount == 1)
                            {
                                presentationElement.IsCurrentElement = true;
                                isColdBootRecent = false;
                            }
                            else
                            {
                                presentationElement.IsCurrentElement = false;
                            }
                        }
                        else
                        {
                            presentationElement.IsCurrentElement = (curIndex == elementCount) ? true : false;
                        }

                        if (dbElementData.menuItemCount > 0)
                        {
                            presentationElement.Menu = GetPresentationMenuItems(handler, dbEntity, dbElementData.menuItemCount, dbElementData.UID);
                        }

                        elementList.Add(presentationElement);
                        elementCount++;
                    }
                }

                return elementList;
            }
            catch (Exception e)
            {
                FSLogger.InfoC("[GetPresentationElements Info] Retry get tile data(%s1): EntityUID(%d1) / RetryCount(%d2)", dbEntity?.UID ?? -1, retryCount, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                return GetPresentationElements(handler, dbEntity, ++retryCount);
            }
        }
        /// <summary>
        /// Reads the sorted menu rows for an entity and element UID from the current database and
        /// converts them. Returns null when the entity is null or the count is 0, or when the query
        /// returns null. Exceptions sleep and retry: calls with retryCount 0 to 5 try, and the call
        /// with 6 returns null.
        /// </summary>
        private List<PresentationMenuItem> GetPresentationMenuItems(ControlDBHandler handler, TableEntity dbEntity, int menuItemCount, int elementUID, int retryCount = 0)
        {
            try
            {
                if (retryCount > 5)
                {
                    FSLogger.Exception(new Exception(String.Format("[GetPresentationMenuItems Exception] Failed to get menuitem list: EntityUID({0}) / ElementUID({1}) / RetryCount({2})", dbEntity?.UID, elementUID, retryCount)));
                    return null;
                }
                else if (dbEntity == null)
                {
                    FSLogger.Exception(new Exception(String.Format("[GetPresentationElements Exception] DB Entity or DB Element is null: EntityUID({0}) / ElementUID({1}) / RetryCount({2})", dbEntity?.UID, elementUID, retryCount)));
                    return null;
                }
                else if (menuItemCount == 0)
                {
                    FSLogger.InfoC("[GetPresentationMenuItem Info] No MenuItem data: EntityUID(%d1) / ElementUID(%d2) / RetryCount(%d3)", dbEntity?.UID ?? -1, elementUID, retryCount, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return null;
                }

                List<TableMenuItem> dbMenuitemList = businessDB[CCDB.PATH].GetSortedChildMenuItemList(handler, dbEntity.UID, elementUID);
                return dbMenuitemList?.ConvertAll(x => new PresentationMenuItem(x));
            }
            catch (Exception e)
            {
                FSLogger.InfoC("[GetPresentationMenuItem Info] Retry get menuitem data(%s1): EntityUID(%d1) / ElementUID(%d2) / RetryCount(%d3)", dbEntity?.UID ?? -1, elementUID, retryCount, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                return GetPresentationMenuItems(handler, dbEntity, menuItemCount, elementUID, ++retryCount);
            }
        }
        /// <summary>
        /// Reads the sorted child rows of a parent UID from the current database, using the same
        /// six-try, sleep-between pattern as the readers below; it returns null once every try has
        /// failed.
        /// </summary>
        private List<TableEntity> GetChildEntityListFromDB(ControlDBHandler handler, int parentEntityUID, int retryCount = 0)
        {
            try
            {
                if (retryCount > 5)
                {
                    FSLogger.ErrorC("[Exception] Failed to get child entity datas: ParentUID(%d1) / RetryCount(%d2)", parentEntityUID, retryCount, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    FSLogger.Exception(new Exception("Failed to get child entity datas from DB"));
                    return null;
                }
                return businessDB[CCDB.PATH].GetSortedSiblingEntityList(handler, parentEntityUID);
            }
            catch (Exception e)
            {
                FSLogger.InfoC("[GetChildEntityListFromDB Info] Retry get child entity datas: %s1, ParentUID(%d1), RetryCount(%d2)", parentEntityUID, retryCount, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                return GetChildEntityListFromDB(handler, parentEntityUID, ++retryCount);
            }
        }
        /// <summary>
        /// Reads every entity row of the current database. Six failed tries sleep six times for
        /// GUIDef.RETRY_SLEEP_TIME, and then the call with retryCount 6 returns null.
        /// </summary>
        private List<TableEntity> GetAllEntityListFromDB(ControlDBHandler handler, int retryCount = 0)
        {
            try
            {
                if (retryCount > 5)
                {
                    FSLogger.ErrorC("[Exception] Fail to get all entity datas: RetryCount(%d1)", retryCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    FSLogger.Exception(new Exception("Fail to get all entity datas from DB"));
                    return null;
                }
                return businessDB[CCDB.PATH].GetEntityList(handler);
            }
            catch (Exception e)
            {
                FSLogger.InfoC("[GetAllEntityListFromDB Info] Retry get all entity datas: %s1, RetryCount(%d1)", retryCount, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                return GetAllEntityListFromDB(handler, ++retryCount);
            }
        }
        /// <summary>
        /// Reads every element row of the current database, retrying like GetAllEntityListFromDB
        /// and returning null after six failures.
        /// </summary>
        private List<TableElement> GetAllElementListFromDB(ControlDBHandler handler, int retryCount = 0)
        {
            try
            {
                if (retryCount > 5)
                {
                    FSLogger.ErrorC("[Exception] Fail to get all element datas: RetryCount(%d1)", retryCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    FSLogger.Exception(new Exception("Fail to get all element datas from DB"));
                    return null;
                }
                return businessDB[CCDB.PATH].GetElementList(handler);
            }
            catch (Exception e)
            {
                FSLogger.InfoC("[GetAllElementListFromDB Info] Retry get all element datas: %s1, RetryCount(%d1)", retryCount, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                return GetAllElementListFromDB(handler, ++retryCount);
            }
        }
        /// <summary>
        /// Reads every menu-item row of the current database, retrying like GetAllEntityListFromDB
        /// and returning null after six failures.
        /// </summary>
        private List<TableMenuItem> GetAllMenuItemListFromDB(ControlDBHandler handler, int retryCount = 0)
        {
            try
            {
                if (retryCount > 5)
                {
                    FSLogger.ErrorC("[Exception] Fail to get all menuitem datas: RetryCount(%d1)", retryCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    FSLogger.Exception(new Exception("Fail to get all menuitem datas from DB"));
                    return null;
                }
                return businessDB[CCDB.PATH].GetMenuItemList(handler);
            }
            catch (Exception e)
            {
                FSLogger.InfoC("[GetAllMenuItemListFromDB Info] Retry get all menuitem datas: %s1, RetryCount(%d1)", retryCount, 9999999, 9999999, 9999999, 9999999, e?.Message, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                Thread.Sleep(GUIDef.RETRY_SLEEP_TIME);
                return GetAllMenuItemListFromDB(handler, ++retryCount);
            }
        }

        /// <summary>
        /// Decodes the CHILDLIST bytes into a list of EntityData and logs each entity and element
        /// for tracing. Returns null for a null array or when decoding throws; a malformed payload
        /// is therefore logged and dropped. An empty list is returned as is, and the caller treats
        /// it as nothing to update.
        /// </summary>
        public List<EntityData> GetEntityDataList(DBBPIType type, String process, String UID, Byte[] dataArray)
        {
            try
            {
                if (dataArray == null)
                {
                    throw new Exception("Serialized Data is null");
                }

                List<EntityData> entityDataList = null;
                using (new CheckTime("Deserialize Notified Data, " + process + "'s Notified UID(" + UID + ")"))
                {
                        MemoryStream stream = new MemoryStream(dataArray);
                        stream.Seek(0, SeekOrigin.Begin);
                        // The sender writes the list with BinaryFormatter; the NRBF reader reads those bytes without
                        // making the types they name, and only the list's own classes are built from them.
                        entityDataList = (List<EntityData>)FromRecord(NrbfDecoder.DecodeClassRecord(stream), typeof(List<EntityData>));
                }

                if (entityDataList != null && entityDataList.Count > 0)
                {
                    FSLogger.DebugC("[Notified UID(%s1):%s2] Received update data: Update EntityData Count(%d1), %s3", entityDataList.Count, 9999999, 9999999, 9999999, 9999999, UID, FSLogger.GetEnumName(type), process, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    foreach (EntityData entityData in entityDataList)
                    {
                        if (entityData.entityData?.UID >= 0)
                        {
                            FSLogger.DebugC("[Notified UID(%s1):%s2] EntityUID(%d1), ElementCount(%d2)", entityData.entityData.UID, entityData.elementDataList?.Count ?? -1, 9999999, 9999999, 9999999, UID, FSLogger.GetEnumName(type), string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        }
                        else
                        {
                            FSLogger.ErrorC("entityData.entityData.UID is not valid", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        }

                        if (entityData.elementDataList?.Count > 0)
                        {
                            foreach (ElementData elementData in entityData.elementDataList)
                            {
                                FSLogger.DebugC("[Notified UID(%s1):%s2] EntityUID(%d1), ElementCount(%d2), UIJson(%s3)", entityData.entityData?.UID ?? -1, entityData.elementDataList?.Count ?? -1, 9999999, 9999999, 9999999, UID, FSLogger.GetEnumName(type), elementData.elementData.UIJson, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                            }
                        }
                    }
                }

                return entityDataList;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] %s1, %s2, %s3", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type), process, UID, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                FSLogger.Exception(e);
            }
            return null;
        }

        /// <summary>
        /// Builds an object of the given type from a record of the NRBF reader: a List's items, an enum's value, or the
        /// class's fields (its base classes' under "Base+field", as BinaryFormatter names them); primitives as they are.
        /// </summary>
        private static object FromRecord(object value, Type type)
        {
            // Records that are not classes are returned as their primitive value when they are
            // primitive records, and unchanged otherwise. The field assignment below must then
            // accept whatever type arrives.
            if (!(value is ClassRecord record))
            {
                return value is PrimitiveTypeRecord primitive ? primitive.Value : value;
            }
            // An enum is stored as a class record whose value__ member holds the underlying
            // number, and that number is converted back to the enum type.
            if (type.IsEnum)
            {
                return Enum.ToObject(type, record.GetRawValue("value__"));
            }
            // The target type needs a parameterless constructor. If it has none, Activator throws,
            // and GetEntityDataList catches the exception.
            object result = Activator.CreateInstance(type);
            if (result is IList list)
            {
                // The _items array can be longer than the list's count. For example, capacity 4
                // with _size 3 adds only the first 3 records, each converted to the list's element
                // type.
                SerializationRecord[] items = ((SZArrayRecord<SerializationRecord>)record.GetArrayRecord("_items")).GetArray();
                for (int i = 0; i < record.GetInt32("_size"); i++)
                {
                    list.Add(FromRecord(items[i], type.GetGenericArguments()[0]));
                }
                return result;
            }
            // Walks from the type itself up to object. Fields declared on the type use their bare
            // names, and fields on a base class use Base+field; for example, field x declared in
            // A, when reading a B that derives from A, is looked up as A+x.
            for (Type declaring = type; declaring != typeof(object); declaring = declaring.BaseType)
            {
                foreach (FieldInfo field in declaring.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    string name = declaring == type ? field.Name : declaring.Name + "+" + field.Name;
                    if (record.HasMember(name))
                    {
                        // A member missing from the record leaves the field at its default. Nested
                        // records are converted recursively using the field's declared type.
                        field.SetValue(result, FromRecord(record.GetRawValue(name), field.FieldType));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Ignores null bundles, queues the rest, and creates the dequeue timer on first use. It
        /// then stops the timer and tries to drain the queue at once. If draining has to wait for
        /// key events, the deferral count is reset and the timer retries every 100 ms until the
        /// queue is empty.
        /// </summary>
        public void Received(string process, string funcName, Bundle data)
        {
            FSLogger.InfoC("[%s1]-[%s2]", 9999999, 9999999, 9999999, 9999999, 9999999, process, funcName, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);

            if (data == null)
            {
                return;
            }

            ReceivedData datas = new ReceivedData(process, funcName, data);
            ReceivedDataQueue.Enqueue(datas);

            if (dequeueTimer == null)
            {
                dequeueTimer = new Tizen.NUI.Timer(100);
                dequeueTimer.Tick += (object source, Tizen.NUI.Timer.TickEventArgs e) =>
                {
                    if (UnprocessedReceivedData())
                    {
                        return true;
                    }
                    return false;
                };
            }

            // Stopping first prevents a tick from draining at the same time as the direct call
            // below.
            dequeueTimer.Stop();
            if (UnprocessedReceivedData())
            {
                // A fresh budget: a new arrival may be deferred up to 10 more times before it is
                // processed anyway.
                retryCount = 0;
                dequeueTimer.Start();
            }
        }
        /// <summary>
        /// Processes queued items in order. It returns false once the queue is empty, and true when
        /// it stops to wait, which keeps the timer running. While the window has focus and a key
        /// event is still pending, each call defers up to 10 times in a row: counts 0 to 9 return
        /// true, and at 10 the item is processed. At 100 ms ticks that is about one second. The
        /// count resets before each dequeue.
        /// </summary>
        private bool UnprocessedReceivedData()
        {
            bool keyResult = true;
            while (true)
            {
                if (!(ReceivedDataQueue.Count > 0))
                {
                    FSLogger.InfoC("Success, Count  == 0", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    return false;
                }

                // With the window unfocused, key events are not checked, and items are processed
                // straight away.
                if (CurrentState.WindowFocused)
                {
                    //key check
                    keyResult = KeyChecker.GetInstance().CheckNotArrivedKeyEvent();
                    if (keyResult && retryCount < 10)
                    {
                        FSLogger.InfoC("Break CheckNotArrivedKeyEvent. retryCount %d1", retryCount, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        retryCount++;
                        return true;
                    }
                }
                retryCount = 0;

                ReceivedData datas = ReceivedDataQueue.Dequeue();
                ProcessRecivedData(datas.Process, datas.FuncName, datas.Data);

                // Each bundle is disposed as soon as it has been handled, so ProcessRecivedData
                // must not keep a reference to it.
                datas.Data.Dispose();
                datas = null;
            }
        }

        /// <summary>
        /// Reads the UID and drops the message if it is empty, then dispatches on funcName; names
        /// not listed below are ignored. For DBChanged, the numeric DBBPITYPE picks the handler:
        /// ENTITY updates items from the notified rows, and ELEMENT plus the menu and child-list
        /// types replace children through UpdateChild. Other type values do nothing.
        /// </summary>
        private void ProcessRecivedData(String process, String funcName, Bundle data)
        {
            string strUID;
            data.TryGetItem("UID", out strUID);
            if (String.IsNullOrEmpty(strUID))
            {
                FSLogger.ErrorC("UID is empty", 9999999, 9999999, 9999999, 9999999, 9999999, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                return;
            }

            FSLogger.InfoC("[%s1/%s3]-[%s2]", 9999999, 9999999, 9999999, 9999999, 9999999, process, funcName, strUID, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
            switch (funcName)
            {
                case "DBChanged":
                    string strBPIType;
                    data.TryGetItem("DBBPITYPE", out strBPIType);
                    if (String.IsNullOrEmpty(strBPIType))
                    {
                        FSLogger.Exception(new Exception("DBBPITYPE is empty"));
                        break;
                    }

                    // Int32.Parse throws FormatException on a non-numeric type; nothing in this
                    // method catches it.
                    DBBPIType type = (DBBPIType)Int32.Parse(strBPIType, NumberStyles.Any, CultureInfo.InvariantCulture);
                    List<EntityData> entityDataList = null;

                    data.TryGetItem("CHILDLIST", out byte[] dataArray);
                    // Only ENTITY updates require the serialized list. The other types may go
                    // ahead with a null list, which UpdateChild handles as an empty child set.
                    if (dataArray == null)
                    {
                        if (type == DBBPIType.ENTITY)
                        {
                            FSLogger.Exception(new Exception(string.Format("[Notify Type({0})] Failed to get serialized data", type)));
                            break;
                        }
                    }
                    else
                    {
                        entityDataList = GetEntityDataList(type, process, strUID, dataArray);
                        // A decode failure and an empty list are both treated as nothing to apply.
                        if (entityDataList == null || entityDataList.Count == 0)
                        {
                            FSLogger.Exception(new Exception("No Update List[" + FSLogger.GetEnumName(type) + ":NotifiedUID(" + strUID + ")] " + process));
                            break;
                        }
                    }
                    
                    switch (type)
                    {
                        case DBBPIType.ENTITY:
                            UpdateItem(process, strUID, entityDataList);
                            break;
                        case DBBPIType.ELEMENT:
                            UpdateChild(process, strUID, entityDataList);
                            break;
                        case DBBPIType.MENUITEM:
                        case DBBPIType.CHILDENTITYLIST:
                        case DBBPIType.CHILDELEMENTLIST:
                        case DBBPIType.CHILDMENUITEMLIST:
                            UpdateChild(process, strUID, entityDataList);
                            break;
                    }
                    break;
                case "RequestMove":
                    string strTimeout;
                    data.TryGetItem("TIMEOUT", out strTimeout);
                    FSLogger.DebugC("RequestMove : %s1, %s2, %s3", 9999999, 9999999, 9999999, 9999999, 9999999, process, strUID, strTimeout, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    RequestMove(process, strUID, strTimeout);
                    break;
                case "RequestMenu":
                    FSLogger.DebugC("RequestMenu : %s1, %s2", 9999999, 9999999, 9999999, 9999999, 9999999, process, strUID, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    RequestMenu(process, strUID);
                    break;
                case "RequestLoadPage":
                    FSLogger.DebugC("RequestLoadPage : %s1, %s2", 9999999, 9999999, 9999999, 9999999, 9999999, process, strUID, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    RequestLoadPage(process, strUID);
                    break;
                case "SetFocus":
                    FSLogger.DebugC("SetFocus : %s1, %s2", 9999999, 9999999, 9999999, 9999999, 9999999, process, strUID, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    SetFocus(process, strUID);
                    break;
                case "UpdateAll":
                    FSLogger.DebugC("UpdateAll : %s1, %s2", 9999999, 9999999, 9999999, 9999999, 9999999, process, strUID, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    // UpdateAll always targets UID 1, the root; the bundle's UID only had to be
                    // non-empty.
                    UpdateAll(process, "1");
                    break;
                case "OnSelectedDone":
                    FSLogger.DebugC("OnSelectedDone : %s1, %s2", 9999999, 9999999, 9999999, 9999999, 9999999, process, strUID, string.Empty, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                    // Selection-done messages are accepted only from the sidebar process; those
                    // from other processes are logged and dropped.
                    if (!process.Equals(GUIDef.SIDEBAR_PROCESS))
                    {
                        FSLogger.DebugC("OnSelectedDone can be called from %s1: %s2, %s3", 9999999, 9999999, 9999999, 9999999, 9999999, GUIDef.SIDEBAR_PROCESS, process, strUID, string.Empty, string.Empty, 9999999, 9999999, 9999999, 9999999, 9999999);
                        break;
                    }

                    SelectedDoneItem(process, strUID);
                    break;
            }
        }
    }
}
