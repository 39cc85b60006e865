/*
 * A single shared store of recent searches, owned by one SearchCache. It listens on the named
 * message port: each incoming message becomes a SearchData, is checked for a keyword and an
 * encoded bundle, and is added to the cache. Adding, removing one, clearing all, and finished
 * downloads each fire the ChangeSearchDataHandler multicast delegate with an EventType, so
 * registered views can refresh. Menu items and components reach the store through GetInstance()
 * and address entries by the instanceId built from the message fields.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications.Messages;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    public sealed class SearchManager
    {
        private SearchCache                cacheInstance;
        public  static readonly  string    NAME_FIRSTSCREEN = "firstscreenPort";
        /// <summary>
        /// This field initializer runs before the constructor body, so the port already exists when
        /// the constructor registers the callback.
        /// </summary>
        private FSMessagePort              messagePort      = new FSMessagePort(NAME_FIRSTSCREEN);

        /// <summary>
        /// Created once when the type is first used; GetInstance always returns this object.
        /// </summary>
        private static readonly SearchManager instance = new SearchManager();
        public delegate void ChangeSearchDataHandler(EventType eventType);
        /// <summary>
        /// Null until a handler registers; every invoke uses ?. so having no listeners is harmless.
        /// </summary>
        private ChangeSearchDataHandler notifier = null;

        public SearchManager()
        {
            cacheInstance = new SearchCache();
            messagePort.RegisterOnMessageReceived(MessageReceivedCallback);
        }
        ~SearchManager()
        {
            messagePort.UnregisterOnMessageReceived(MessageReceivedCallback);
        }

        public static SearchManager GetInstance()
        {
            return instance;
        }

        public void RegisterEventHandler(ChangeSearchDataHandler eventHandler)
        {
            // Standard delegate combining: registering the same handler twice makes it fire twice,
            // and each unregister removes one occurrence.
            notifier += eventHandler;
        }

        public void UnregisterEventHandler(ChangeSearchDataHandler eventHandler)
        {
            notifier -= eventHandler;
        }

        public List<SearchData> SearchDataList()
        {
            return (cacheInstance?.SearchDataList());
        }

        public SearchData SearchDataById(string instanceId)
        {
            var searchData = cacheInstance?.SearchDataById(instanceId);
            return searchData;
        }

        public void RemoveAllSearchData()
        {
            FSLogger.Debug();
            cacheInstance?.RemoveAllSearchData();
            notifier?.Invoke(EventType.ClearAll);
        }

        public void RemoveSearchData(string instanceId)
        {
            FSLogger.Debug("Remove search item id: {0}", instanceId);
            cacheInstance?.RemoveSearchData(instanceId);
            notifier?.Invoke(EventType.Remove);
        }

        public void UpdateSearchData(SearchData searchData)
        {
            // Only an explicit false from AddSearchData, which the log treats as a duplicate,
            // suppresses the Update event. The passed listener later calls NotifyUpdate when a
            // download for the entry completes.
            if (cacheInstance?.AddSearchData(searchData, downLoadListener) == false) {
                FSLogger.Debug("duplicated item do not add. Id: {0}", searchData.instanceId);
            } else {
                FSLogger.Debug("Add search item id: {0}", searchData.instanceId);
                notifier?.Invoke(EventType.Update);
            }
        }

        public void NotifyUpdate()
        {
            notifier?.Invoke(EventType.Update);
        }

        #region Inner Class - DownloadDone
        private DownloadDone downLoadListener = new DownloadDone();
        /// <summary>
        /// Reaches the manager through GetInstance, so it needs no reference of its own. It raises
        /// Update whether the download succeeded or failed.
        /// </summary>
        public class DownloadDone : IFSDownloadManagerListener
        {
            public void OnDownloadComplete(bool success, FSDownloadManager.FSUrl url)
            {
                FSLogger.Debug("OnDownloadComplete Result:{0}  URI:{1}", success?"SUCCESS":"FAIL", url.srcUrl);
                SearchManager.GetInstance().NotifyUpdate();
            }
        }
        #endregion


        /// <summary>
        /// Update covers adds and finished downloads, Remove covers one entry, and ClearAll covers
        /// the whole list.
        /// </summary>
        public enum EventType
        {
            Update,
            Remove,
            ClearAll,
        }

        #region MessageReceivedCallback
        /// <summary>
        /// Static port callback that maps message keys onto SearchData fields; note that type comes
        /// from the "type_new" key.
        /// </summary>
        private static void MessageReceivedCallback(object sender, MessageReceivedEventArgs e)
        {
            SearchData searchData = new SearchData();
            searchData.bundleEncode = e.Message.Encode();

            e.Message.TryGetItem("type_new", out searchData.type);
            e.Message.TryGetItem("poster", out searchData.poster);
            e.Message.TryGetItem("name", out searchData.name);
            e.Message.TryGetItem("url", out searchData.url);
            e.Message.TryGetItem("title", out searchData.title);
            e.Message.TryGetItem("keyword", out searchData.keyword);
            e.Message.TryGetItem("content", out searchData.content);
            e.Message.TryGetItem("adult_flag", out searchData.adultFlag);
            e.Message.TryGetItem("contentRating", out searchData.contentRating);
            e.Message.TryGetItem("appname", out searchData.appname);
            e.Message.TryGetItem("from", out searchData.from);
            e.Message.TryGetItem("post_body", out searchData.post_body);
            // Only this key's absence is handled explicitly, setting the rating to null and
            // logging it.
            if (e.Message.TryGetItem("originalContentRating", out searchData.orgContentRating) == false) {
                FSLogger.Debug("No rating");
                searchData.orgContentRating = null;
            }
            // The identity is the plain concatenation of five fields, so messages with the same
            // values map to the same id. For example, "web" + "p.jpg" + "u" + "" + "News" gives
            // "webp.jpguNews"; null fields add nothing.
            searchData.instanceId = searchData.type + searchData.poster + searchData.url + searchData.name + searchData.title;

            FSLogger.Debug("bundleEncode: {0}", searchData.bundleEncode);
            FSLogger.Debug("type: {0}", searchData.type);
            FSLogger.Debug("poster: {0}", searchData.poster);
            FSLogger.Debug("name: {0}", searchData.name);
            FSLogger.Debug("url: {0}", searchData.url);
            FSLogger.Debug("title: {0}", searchData.title);
            FSLogger.Debug("keyword: {0}", searchData.keyword);
            FSLogger.Debug("content: {0}", searchData.content);
            FSLogger.Debug("adult_flag: {0}", searchData.adultFlag);
            FSLogger.Debug("contentRating: {0}", searchData.contentRating);
            FSLogger.Debug("appname: {0}", searchData.appname);
            FSLogger.Debug("from: {0}", searchData.from);
            FSLogger.Debug("post_body: {0}", searchData.post_body);
            FSLogger.Debug("originalContentRating: {0}", searchData.orgContentRating);
            FSLogger.Debug("instanceId: {0}", searchData.instanceId);

            // Entries with no keyword or an empty encoded bundle are logged as an exception and
            // dropped before they reach the cache.
            if (string.IsNullOrEmpty(searchData.keyword) || string.IsNullOrEmpty(searchData.bundleEncode)) {
                FSLogger.Exception(new Exception("Invalid search data"));
                return;
            }
            // The callback is static, so it hands the entry to the shared instance, which adds it
            // and notifies listeners.
            SearchManager.GetInstance().UpdateSearchData(searchData);
        }
        #endregion
    }
}
