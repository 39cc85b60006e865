using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Runtime.CompilerServices;


namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// A class that manages request data for CiEL API.
    /// Could be cached by Ciel API and handle for each request state.
    /// </summary>
    public sealed partial class FSCielDataManager
    {
        /// <summary>
        /// A singleton class object.
        /// </summary>
        internal class FSCielDataManagerST
        {
            public class NotifyKey
            {
                public ICielDataChangedListener listener;
                /// <summary>
                /// A JObject key built the same way as the request object, so it can be matched
                /// with JToken.DeepEquals.
                /// </summary>
                public JObject cielDataKey = null;
            }

            ///Maximum waiting time for a request.
            const int MAX_WAIT_TIME = 30;

            //Listener list for changing Ciel data.
            List<WeakReference<NotifyKey>> cielDataChangedNotifyList = new List<WeakReference<NotifyKey>>();

            //Keeps each NotifyKey alive for as long as its listener is alive.
            ConditionalWeakTable<ICielDataChangedListener, List<NotifyKey>> notifyKeyOwners = new ConditionalWeakTable<ICielDataChangedListener, List<NotifyKey>>();

            //Cielcache list for placement data
            Dictionary<JObject, string> cielDataCache = new Dictionary<JObject, string>();

            //On progress list for responding to multiple requests.
            List<JObject> progressList = new List<JObject>();

            /// <summary>
            /// A constructor
            /// </summary>
            public FSCielDataManagerST()
            {
            }

            /// <summary>
            /// A destructor
            /// </summary>
            ~FSCielDataManagerST()
            {
                cielDataChangedNotifyList.Clear();

                lock (cielDataCache)
                {
                    cielDataCache.Clear();
                }

                progressList.Clear();
            }

            /// <summary>
            /// Functions to add a Ciel data changed event listener.
            /// </summary>
            /// <param name="requestData">Data for API request</param>
            /// <param name="listener">Listener for changing Ciel data</param>
            public void AddListener(FSHttpRequest.RequestData requestData, ICielDataChangedListener listener)
            {
                FSLogger.DebugC("AddListener");
                NotifyKey notifyKey = new NotifyKey();
                notifyKey.listener = listener;

                JObject cielDataKey = new JObject();
                // Header and parameter are added only when they are non-null. The request object
                // always includes both, even when null.
                cielDataKey.Add("api", "/ciel/ambient/v2/store/placement");
                if (requestData.Header != null)
                    cielDataKey.Add("header", JsonConvert.SerializeObject(requestData.Header));
                if (requestData.Parameter != null)
                    cielDataKey.Add("parameter", JsonConvert.SerializeObject(requestData.Parameter));
                notifyKey.cielDataKey = cielDataKey;
                // Only a weak reference is kept in the list; notifyKey is owned by its listener,
                // so the entry can be collected once the listener is gone.
                if (listener != null)
                {
                    List<NotifyKey> ownedKeys = notifyKeyOwners.GetValue(listener, _ => new List<NotifyKey>());
                    lock (ownedKeys)
                    {
                        ownedKeys.Add(notifyKey);
                    }
                }
                cielDataChangedNotifyList.Add(new WeakReference<NotifyKey>(notifyKey));
            }

            /// <summary>
            ///  A function that makes api data for request to JSON object.
            /// </summary>
            /// <param name="api">CiEL API name</param>
            /// <param name="requestData">Data for API request</param>
            /// <returns>Request API JSON object</returns>
            private JObject MakeRequestDataObject(string api, FSHttpRequest.RequestData requestData)
            {
                try
                {
                    JObject jsonObject = new JObject();
                    jsonObject.Add("api", api);
                    // Header and parameter are serialized to strings, so two requests match only
                    // if their JSON text is identical.
                    jsonObject.Add("header", JsonConvert.SerializeObject(requestData.Header));
                    jsonObject.Add("parameter", JsonConvert.SerializeObject(requestData.Parameter));
                    return jsonObject;
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }

                // A null return tells GetPlacementData to give up and return an empty string.
                return null;
            }

            /// <summary>
            /// A function that determines whether the request has a data cache or not.
            /// </summary>
            /// <param name="requestDataObject">CiEL API JSON object</param>
            /// <param name="data">A reference variable returning the cached data</param>
            /// <returns>bool value which shows whether has or not.</returns>
            private bool GetCielDataCache(JObject requestDataObject, ref string data)
            {
                // The result resets to empty, so a miss leaves the caller with "".
                data = "";
                lock (cielDataCache)
                {
                    foreach (KeyValuePair<JObject, string> pair in cielDataCache)
                    {
                        FSLogger.DebugC("Cache: %s1", pair.Key.ToString());
                        if (JToken.DeepEquals(pair.Key, requestDataObject))
                        {
                            FSLogger.ErrorC("CielDataCache have cache data");
                            data = pair.Value;
                            return true;
                        }
                    }
                }

                FSLogger.ErrorC("CielDataCache don't have cache data");
                return false;
            }

            /// <summary>
            /// A function that saves a successful response in the data cache.
            /// </summary>
            /// <param name="requestDataObject">CiEL API JSON object</param>
            /// <param name="result">A response data</param>
            private void SaveCielDataCache(JObject requestDataObject, string result)
            {
                // Empty results and the BadRequest status text are never cached, so those requests
                // are retried on the next call.
                if (!string.IsNullOrEmpty(result) && result != FSHttpRequest.CoBAHttpStatusCode.BadRequest.ToString())
                {
                    lock (cielDataCache)
                    {
                        FSLogger.DebugC("Add in CielDataCache");
                        // The check and the insert happen under separate locks, so a duplicate key
                        // can be added. Dictionary.Add throws on a duplicate, and that is caught
                        // in GetPlacementData.
                        cielDataCache.Add(requestDataObject, result);
                    }
                }
                else
                {
                    FSLogger.ErrorC("result is null or BasRequest");
                }
            }
            /// <summary>
            /// A function that determines whether the request is on progress or not.
            /// </summary>
            /// <param name="requestDataObject">CiEL API JSON object</param>
            /// <returns>bool value which shows whether is or not.</returns>
            private bool IsProgress(JObject requestDataObject)
            {
                bool ret = false;
                lock (progressList)
                {
                    foreach (JObject requestData in progressList)
                    {
                        if (JToken.DeepEquals(requestData, requestDataObject))
                        {
                            FSLogger.ErrorC("Request is on progress");
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }

            /// <summary>
            /// A function that adds a request to progress list.
            /// </summary>
            /// <param name="requestDataObject">CiEL API JSON object</param>
            private void AddProgress(JObject requestDataObject)
            {
                FSLogger.DebugC("AddProgressList");
                lock (progressList)
                {
                    progressList.Add(requestDataObject);
                }
            }

            /// <summary>
            /// A function that removes a request from progress list
            /// </summary>
            /// <param name="requestDataObject">CiEL API JSON object</param>
            private void RemoveProgress(JObject requestDataObject)
            {
                FSLogger.DebugC("RemoveProgressList");
                lock (progressList)
                {
                    progressList.Remove(requestDataObject);
                }
            }

            /// <summary>
            /// A function that gets placement information.
            /// </summary>
            /// <param name="requestData">Data for API request</param>
            /// <returns>Requested data</returns>
            public async Task<string> GetPlacementData(FSHttpRequest.RequestData requestData)
            {
                string result = "";
                try
                {
                    JObject requestObj = MakeRequestDataObject("/ciel/ambient/v2/store/placement", requestData);
                    if (requestObj == null)
                    {
                        return result;
                    }

                    // The cache is checked first, then any in-progress identical request. Only
                    // when neither applies does this call go to the network.
                    if (GetCielDataCache(requestObj, ref result) == true)
                    {
                        return result;
                    }
                    else  if (IsProgress(requestObj) == true)
                    {
                        /* if has same request which is on process, to avoid concurrent multi request, just waiting has same request in here **/
                        FSLogger.ErrorC("Wait...");
                        // Waits for the first request to leave the progress list. If it did not
                        // cache a result, for example because it failed or timed out, this caller
                        // gets "" and does not retry.
                        await WaitForRequestDone(requestObj);
                        if (GetCielDataCache(requestObj, ref result) == true)
                        {
                            return result;
                        }
                        else
                        {
                            FSLogger.ErrorC("Failed to get GetCielDataCache");
                            return "";
                        }
                    }
                    // Marks this request in progress so that identical callers wait for it instead
                    // of sending their own.
                    AddProgress(requestObj);
                    try
                    {
                        FSHttpRequest httpRequest = new FSHttpRequest();
                        result = await httpRequest.GetHttpWebRequestData("/ciel/ambient/v2/store/placement", requestData);

                        // The result is saved before the request leaves the progress list, so a waiter
                        // that sees it removed finds the result in the cache.
                        SaveCielDataCache(requestObj, result);
                    }
                    finally
                    {
                        RemoveProgress(requestObj);
                    }
                }
                catch (Exception e)
                {
                    // If an exception occurs after AddProgress, RemoveProgress still runs, so
                    // identical requests stop waiting.
                    FSLogger.Error(e);
                }

                return result;
            }

            /// <summary>
            /// A function that blocks the corresponding request from progressing.
            /// </summary>
            /// <param name="key">The key to be blocked</param>

            private async Task WaitForRequestDone(JObject key)
            {
                FSLogger.InfoC("WaitForRequestDone");
                await Task.Run(() =>
                {
                    for (int i = 0; i < MAX_WAIT_TIME; i++)
                    {
                        bool isExist = false;
                        // This scans progressList under its lock, while other threads may
                        // add to it or remove from it.
                        lock (progressList)
                        {
                            foreach (JObject requestObj in progressList)
                            {
                                if (JToken.DeepEquals(requestObj, key))
                                {
                                    isExist = true;
                                }
                            }
                        }

                        if (!isExist)
                            return;

                        // Polls once per second. The thread-pool thread stays blocked for the
                        // whole wait.
                        Thread.Sleep(1000);
                    }
                });
            }
        }
    }
}
