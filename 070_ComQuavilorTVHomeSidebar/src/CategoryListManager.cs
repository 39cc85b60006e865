/*
 * Keeps the sidebar's list of category ids, loading it from a line-based cache file when
 * constructed and refreshing it from the server. A refresh starts from the timer handler or when
 * the access-token config value changes to a new non-empty value. Either path runs
 * RequestCategoryInfo on a worker thread, which builds the query for DoHttpAsync; the ids that
 * ParseJson pulls from the response go to OnComplete. Only when the ordered list differs does
 * OnComplete report the dropped ids, replace itemList, rewrite the cache file and the config key,
 * and notify the weakly held listeners through the event manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Globalization;
using System.Net;
using System.Text;
using Tizen.TV.Network.Curl;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common.HttpRequest;
using Tizen.TV.Service.CoBA;

#pragma warning disable 1591

namespace Com.Quavilor.TV.Home.Sidebar
{
    /// <summary>
    /// A singleton that is both the timer handler and the listener for changes to the access-token
    /// config string.
    /// </summary>
    internal class CategoryListManager : Singleton<CategoryListManager>, ITimer, IConfigStrListener
    {
        internal enum ItemType
        {
            Section,
            Tile
        }

        /// <summary>
        /// Cache file: the first line holds the item count and each following line holds one id.
        /// </summary>
        internal static readonly string CATEGORY_DB_PATH = DB.PATH_DATA + ".categoryCache";
        /// <summary>
        /// Config key that receives the JSON form of the list; OnComplete also checks it for the
        /// value "none".
        /// </summary>
        internal static readonly string CATEGORY_VCONF = "db/eden/category/list";
        private static readonly uint TIMER_DELAY = 15000;
        private List<string> itemList = null;
        /// <summary>
        /// Listeners are held through weak references, so registering here does not keep a listener
        /// alive.
        /// </summary>
        private List<WeakReference<ICategoryChanged>> listListener = new List<WeakReference<ICategoryChanged>>();
        private Tizen.TV.Service.CoBA.BPI.Library.CSTimer timer = null;
        private MakeNextHome makeNH = new MakeNextHome();
        /// <summary>
        /// Last access token seen by OnChange; an empty value means none is set.
        /// </summary>
        private string atoken = "";

        /// <summary>
        /// itemList must exist before LoadFile, which clears and fills it, so the cached ids are
        /// available before any server reply arrives.
        /// </summary>
        public CategoryListManager()
        {
            itemList = new List<string>();
            LoadFile();
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.COBA_MC_ACCESS_TOKEN, this);
            timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
            timer.SetHandler(this);
            timer.Start();
        }

        public void RegisterCategoryChangedListener(ICategoryChanged listener)
        {
            lock (listListener)
            {
                listListener.Add(new WeakReference<ICategoryChanged>(listener));
            }
        }

        public void UnregisterCategoryListChangedListener(ICategoryChanged listener)
        {
            lock (listListener)
            {
                // Entries are matched by their live target, and the removals below are only
                // reached if one matches.
                if (listListener.Exists(item => item.TryGetTarget(out ICategoryChanged t) && t == listener))
                {
                    listListener.RemoveAll(item => item.TryGetTarget(out ICategoryChanged e) && e == listener);
                    listListener.RemoveAll(item => item.TryGetTarget(out ICategoryChanged e) && e == null);
                }
            }
        }

        /// <summary>
        /// Clears first, so a missing file leaves an empty list. A read error is logged, and any
        /// ids read before it stay in the list. Example: a file with the lines "2", "a", "b" yields
        /// ["a","b"].
        /// </summary>
        private void LoadFile()
        {
            itemList.Clear();
            try
            {
                if (!FSFile.Exists(CATEGORY_DB_PATH))
                {
                    return;
                }

                using (FSStreamReader reader = new FSStreamReader(CATEGORY_DB_PATH))
                {
                    int size = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                    for (int i = 0; i < size; ++i)
                    {
                        itemList.Add(reader.ReadLine());
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Writes the format LoadFile reads: ["a","b"] becomes "2", "a", "b". Errors are logged,
        /// not thrown, and the in-memory list is unaffected.
        /// </summary>
        internal void SaveItems(List<string> list)
        {
            try
            {
                using (FSStreamWriter writer = new FSStreamWriter(CATEGORY_DB_PATH))
                {
                    int size = list.Count;
                    writer.WriteLine(size.ToString());
                    FSLogger.DebugC(size.ToString());
                    foreach (string item in list)
                    {
                        writer.WriteLine(item);
                        FSLogger.DebugC(item);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        internal List<string> GetCategories()
        {
            // Returns a copy, so callers cannot change the list this class compares against and
            // saves.
            return new List<string>(itemList);
        }

        public bool OnTimer()
        {
            ServerCheck();
            return false;
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            using (new CheckTime("Atoken changed"))
            {
                // A token change triggers its own request, so the pending timer is stopped first.
                if (timer != null)
                {
                    timer.Stop(true);
                }
                //For set other account
                if (string.IsNullOrEmpty(changedValue))
                {
                    atoken = "";
                    return;
                }

                // Repeating the same token does not start another request; only a new value does.
                if (changedValue !=atoken)
                {
                    atoken = changedValue;
                    ServerCheck();
                }
            }
        }

        private void ServerCheck()
        {
            // Runs on a worker thread, so the timer or config callback returns without waiting on
            // the network.
            FSParallelThread.Task(
                delegate(object o)
                {
                    RequestCategoryInfo();
                    return null;
                });
        }
        
        private void RequestCategoryInfo()
        {
            try
            {
                string api = "/home/v1/categories";
                FSLogger.Debug();
                RequestDataPackage inputData = new RequestDataPackage();
                inputData.API = api;
                string modelId;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MODEL, out modelId);
                string country;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.COUNTRY_ISO, out country);
                CurlManager.GetInfoLinkFirmcodeout( out StringBuilder modelName, out StringBuilder firmCode);
                    
                string timestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();
                bool ret = FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PANEL_RESOLUTION, out int resolution);
                if (!ret)
                {
                    // If the panel resolution cannot be read, 1080 is sent.
                    resolution = 1080;
                }

                var resolutionString = resolution.ToString();

                // SortedDictionary keeps the parameters in key order: countrycode, firmcode,
                // modelid, resolution, timestamp.
                SortedDictionary<string, string> param = new SortedDictionary<string, string>();
                param["modelid"] = modelId;
                param["countrycode"] = country;
                param["firmcode"] = firmCode.ToString();
                param["timestamp"] = timestamp;
                param["resolution"] = resolutionString;
                inputData.Parameter = param;
                // DoHttpAsync is async void, so errors after its first await never reach the catch
                // below; it handles them itself.
                DoHttpAsync(inputData);
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception occur: %s1", e.Message);
            }
        }

        private async void DoHttpAsync(RequestDataPackage inputData)
        {
            string rawData = "";

            FSLogger.Debug("DoHttpAsync");

            try
            {
                HttpRequest httpRequest = new HttpRequest();
                // The request path is the API plus a suffix, giving
                // "/home/v1/categories/firstscreen/cachekey".
                rawData = await httpRequest.RequestData(inputData, RequestMethodType.GET, inputData.API + "/firstscreen/cachekey");
            }
            catch (WebException e)
            {
                FSLogger.ErrorC("Status: %s1", FSLogger.GetEnumName(e.Status));
                FSLogger.ErrorC("Message: %s1", e.Message);
                e.Response?.Close();
            }
            catch (UriFormatException e)
            {
                FSLogger.Error(e);
            }
            catch (TaskCanceledException e)
            {
                FSLogger.Error(e);
            }
            catch (OperationCanceledException e)
            {
                FSLogger.Error(e);
            }
            catch (InvalidOperationException e)
            {
                FSLogger.Error(e);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            FSLogger.DebugC("JSON DATA // : %s1", rawData);

            // Each caught request error leaves rawData empty, so the current list, file and config
            // stay unchanged.
            if (!string.IsNullOrEmpty(rawData))
            {
                try
                {
                    List<string> newList = ParseJson(rawData);
                    // An empty result is not applied, so a bad or empty reply cannot wipe the
                    // cached categories.
                    if (newList.Count <= 0)
                    {
                        FSLogger.ErrorC("newList has no item");
                        return;
                    }

                    OnComplete(newList);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        private List<string> ParseJson(string rawData)
        {
            List<string> newList = new List<string>();
            FSLogger.DebugC("json:%s1", rawData);
            if (string.IsNullOrEmpty(rawData))
            {
                return newList;
            }

            // Expected shape: {"rsp":{"categories":[{"id":"a"},{"id":"b"}]}} gives ["a","b"]. A
            // missing "rsp" or "categories" gives an empty list.
            JObject parsedData = JObject.Parse(rawData);
            if (parsedData["rsp"] == null || parsedData["rsp"]["categories"] == null)
            {
                FSLogger.ErrorC("JSON Error. %s1", rawData);
                return newList;
            }

            JArray categories = JArray.Parse(parsedData["rsp"]["categories"].ToString());
            foreach (JObject item in categories)
            {
                // Entries whose id text is empty are skipped, so {"id":""} adds nothing.
                if (!string.IsNullOrEmpty(item["id"].ToString()))
                {
                    newList.Add(item["id"].ToString());
                }
            }
            return newList;
        }

        private void OnComplete(List<string> newList)
        {
            foreach (string item in newList)
            {
                FSLogger.ErrorC(item);
            }
            // SequenceEqual compares in order, so ["a","b"] against ["b","a"] counts as a change
            // and is saved and broadcast.
            if (!itemList.SequenceEqual(newList))
            {
                // Must run before itemList is replaced, because it compares the old list with the
                // new one.
                CheckEOSCategory(newList);

                itemList = newList;
                SaveItems(itemList);
                WriteVconf();
                lock (listListener)
                {
                    foreach (WeakReference<ICategoryChanged> item in listListener)
                    {
                        // listener is declared inside the loop, so each queued delegate calls its
                        // own listener. Entries whose target is gone are skipped.
                        item.TryGetTarget(out ICategoryChanged listener);
                        if (listener != null)
                        {
                            FSEventManager.Send(
                                delegate(FSEventManager.Object o)
                                {
                                    listener.OnCategoryChanged();
                                }, null);
                        }
                    }
                }
            }
            else
            {
                FSLogger.DebugC("SAME");
                string configStr;
                FSConfigAdapter.GetInstance().GetConfigStr(CATEGORY_VCONF, out configStr);
                // Even when the list is unchanged, a config value of "none" is overwritten with
                // the current list, as long as that list is not empty.
                if (string.Equals(configStr, "none") && itemList.Count > 0)
                {
                    WriteVconf();
                }
            }
        }

        private void CheckEOSCategory(List<string> newList)
        {
            // Check EOS Category
            List<string> stopList = new List<string>();
            // Collects old ids that are absent from the new list. Example: old [a,b,c] and new
            // [b,d] give [a,c], which go to CategoryServiceEnd.
            foreach (string item in itemList)
            {
                if (!newList.Contains(item))
                {
                    stopList.Add(item);
                }
            }

            Singleton<LauncherVconfManager>.GetInstance().CategoryServiceEnd(stopList);
        }

        private void WriteVconf()
        {
            // Serializes itemList as {"categories":[{"id":"a"},{"id":"b"}]} into the
            // CATEGORY_VCONF key.
            JObject root = new JObject();
            JArray categories = new JArray();
            foreach (string item in itemList)
            {
                JObject drm = new JObject()
                {
                    { "id", item }
                };

                categories.Add(drm);
            }
            root.Add("categories", categories);
            string configStr = JsonConvert.SerializeObject(root);
            FSConfigAdapter.GetInstance().SetConfigStr(CATEGORY_VCONF, configStr);
        }

        /// <summary>
        /// Implemented by objects that register through RegisterCategoryChangedListener to hear
        /// about list changes.
        /// </summary>
        public interface ICategoryChanged
        {
            /// <summary>
            /// Called through FSEventManager.Send after the new list has been saved and written to
            /// config.
            /// </summary>
            void OnCategoryChanged();

        }
    }

}
#pragma warning restore 1591
