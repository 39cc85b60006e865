/*
 * Discovers content-provider plugin assemblies in installed packages, registers their factories,
 * and hands out provider instances to sessions while counting which sessions use each one. The
 * constructor loads every plugin once. Instance and ReleaseInstance then share
 * activeContentProviderList, keyed by provider ID, under the static autolock. Shareable providers
 * are reused across sessions that pass an equal UserConfigurationInfo and are disposed only when
 * their last session releases them. Non-shareable providers get a new instance on every call.
 * Change events raised by providers are passed on to listeners that are held only by weak
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using Tizen;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Common;
using Tizen.TV.Service.ContentSharing.Resolver;

namespace Tizen.TV.Service.ContentSharing.Provider
{
    ///////////////////////////////////////////////////////////////////////
    // ContentProvider Manager Class
    //  - Refer to IContentProviderListener
    //  - Provide 3 interfaces.
    //    => Instance: Create ContetnProvider
    //    => ReleaseInstance: Destroy ContetnProvider
    //    => AllContentProviderInfo : Get all ContentProviderInfo vector
    ///////////////////////////////////////////////////////////////////////
    internal sealed class ContentProviderManager : Singleton<ContentProviderManager>, IContentProviderListener
    {
        /// <summary>
        /// Static and shared by every path that touches cpvm, activeContentProviderList or
        /// contentProviderCache. Monitor locks are re-entrant, so the nested locks taken through
        /// NewInstance, LoadExtDllContentProvider and PrintActiveContentProviderList do not
        /// deadlock on the same thread.
        /// </summary>
        private static readonly Object autolock = new Object();

        private static readonly string CONTENT_PROVIDER_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-coss-content-provider";
        private static readonly string CONTENT_PROVIDER_METADATA_KEY_TMP = "http://developer.quavilor.com/tizen/metadata/support-csfw-content-provider";
        private static readonly string PLATFORM_PRIVILEGE_NAME = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Wildcard pattern passed to Directory.GetFiles when scanning a package's shared resource
        /// folder for plugin assemblies.
        /// </summary>
        private static readonly string CONTENT_PROVIDER_PLUGIN_DLL = "c???.provider.*.dll";

        /// <summary>
        /// Registry of every loaded provider, keyed by provider ID; each entry carries the
        /// ContentProviderInfo, the owning packageId and the factory delegate that NewInstance
        /// calls.
        /// </summary>
        private ContentProviderVersionManager cpvm = new ContentProviderVersionManager();
        private ContentProviderManagerCache contentProviderCache = new ContentProviderManagerCache();
        /// <summary>
        /// Maps a provider ID to its live instances; each entry records the provider, the
        /// configuration it was created with, and the session IDs that currently hold it.
        /// </summary>
        private Dictionary<string, List<ContentProviderReferenceInfo>> activeContentProviderList = null;
        /// <summary>
        /// Listeners are stored as weak references, so registering here does not keep a listener
        /// object alive.
        /// </summary>
        private List<WeakReference<IMessageListener>> listenerList = null;

        private ContentProviderManager()
        {
            // Both collections must exist before LoadDllContentProvider runs, because the plugin
            // loading that follows can lead back into this manager.
            listenerList = new List<WeakReference<IMessageListener>>();
            activeContentProviderList = new Dictionary<string, List<ContentProviderReferenceInfo>>();

            // Load Dll
            LoadDllContentProvider();
        }

        public void SetListener(IMessageListener listener)
        {
            // Guarded by its own lock rather than autolock; OnContentProviderChanged reads this
            // list without taking either lock.
            lock (listenerList)
            {
                listenerList.Add(new WeakReference<IMessageListener>(listener));
            }
        }

        // How to create ContentProvider
        public IContentProvider Instance(string contentProviderID, UserConfigurationInfo userConfigurationInfo, string sessionID)
        {
            using (new CheckTime("[CoSS] Instance:" + contentProviderID))
            {
                try
                {
                    lock (autolock)
                    {
                        IContentProvider contentProvider = null;
                        // Unknown IDs yield null rather than an exception, so callers must check
                        // the result.
                        if (!cpvm.hashs.ContainsKey(contentProviderID))
                        {
                            FSLogger.Info("[CoSS] Can't find the key:" + contentProviderID + ", CNT:" + cpvm.hashs.Count);

                            return null;
                        }



                        ContentProviderReferenceInfo info = null;
                        List<ContentProviderReferenceInfo> list = null;
                        activeContentProviderList.TryGetValue(contentProviderID, out list);

                        if (list != null)
                        {
                            // Reuse is considered only for shareable providers. For non-shareable
                            // ones control falls through and a new instance is always created,
                            // even when an entry with the same configuration already exists.
                            if (cpvm.hashs[contentProviderID].info.Shareable) // 1대 N 관계에서만 Match 찾음
                            {
                                FSLogger.Info("[CoSS] Shareable [" + contentProviderID + "|" + sessionID + "]");
                                // Get same instance to use shared instance.
                                info = list.Where(refInfo =>
                                                       refInfo.UserConfiguration.Equals(userConfigurationInfo)
                                                    && refInfo.UserConfiguration.GetHashCode() == userConfigurationInfo.GetHashCode())
                                              .FirstOrDefault();


                                if (info != null) // 일치하는 UserConfigurationID가 있다면...
                                {
                                    FSLogger.Info("[CoSS] Found RefInfo");
                                    // Increase count for referencd object.
                                    info.RefSessionList.Add(sessionID);
                                    contentProvider = info.Provider;

                                    // Return shared instance.
                                    return contentProvider;
                                }
                                else
                                {
                                    FSLogger.Info("[CoSS] There is no matched RefInfo");
                                }
                            }
                            else
                            {
                                FSLogger.Info("[CoSS] Non-Shareable [" + contentProviderID + "|" + sessionID + "]");
                            }
                        }
                        else // Can't find this instance.
                        {
                            // Create Key
                            list = new List<ContentProviderReferenceInfo>();
                            activeContentProviderList.Add(contentProviderID, list);
                        }

                        // Return newly created CP
                        {
                            // Account new CP object
                            contentProvider = NewInstance(contentProviderID, userConfigurationInfo);

                            // The new entry starts with only the calling session, which
                            // ReleaseInstance later removes.
                            info = new ContentProviderReferenceInfo()
                            {
                                Provider = contentProvider,
                                UserConfiguration = userConfigurationInfo,
                                RefSessionList = new List<string>() { sessionID }
                            };

                            activeContentProviderList[contentProviderID].Add(info);

                            return contentProvider;
                        }
                    }
                }
                catch (NotExistException e) { FSLogger.Error("[CoSS] Exception: " + e.Message); }
                catch (Exception e) { FSLogger.Exception(e); }
                finally
                {
                    // Runs after the lock above has been released and takes autolock again, so the
                    // dump reflects the state after this call.
                    PrintActiveContentProviderList();
                }
            }
            return null;
        }

        // Insert to just enable Log
        private void PrintActiveContentProviderList()
        {
            lock (autolock)
            {
                if (activeContentProviderList != null)
                {
                    foreach (KeyValuePair<string, List<ContentProviderReferenceInfo>> referenceInfo in activeContentProviderList)
                    {
                        FSLogger.Info("[CoSS] --ContentProviderID: [" + referenceInfo.Key + "]");
                        foreach (ContentProviderReferenceInfo info in referenceInfo.Value)
                        {
                            foreach(string sessionId in info.RefSessionList)
                            {
                                FSLogger.Info("[CoSS]     [" + sessionId + "]");
                            }
                        }
                    }
                }
            }
        }

        // How to delete ContentProvider
        public void ReleaseInstance(IContentProvider cpInstance, UserConfigurationInfo userConfigurationInfo, string sessionID)
        {
            if (cpInstance == null)
            {
                FSLogger.Error("[CoSS] cpInstance is null!!!");
                return;
            }

            try
            {
                List<ContentProviderReferenceInfo> infos = new List<ContentProviderReferenceInfo>();
                lock (autolock)
                {
                    int hashCode = userConfigurationInfo.GetHashCode();
                    // The provider ID is read from the configuration, not from the provider
                    // instance, so the configuration must name the same ID that was passed to
                    // Instance.
                    string contentProviderId = userConfigurationInfo.ContentProviderID;
                    List<ContentProviderReferenceInfo> list = null;
                    activeContentProviderList.TryGetValue(contentProviderId, out list);

                    if (list != null)
                    {
                        // Matches on the configuration's hash code plus reference identity of the
                        // provider, so another instance with an equal configuration is left
                        // untouched.
                        var cpInfos = list.Where(info =>
                                                     info.UserConfiguration.GetHashCode() == hashCode &&
                                                     info.Provider == cpInstance);

                        if (cpInfos != null)
                        {
                            FSLogger.Info("[CoSS] Found [" + contentProviderId + "|" + sessionID + "]");
                            foreach (ContentProviderReferenceInfo info in cpInfos)
                            {
                                // If contentProviderId is not in the registry, this indexer
                                // throws; the outer catch logs the exception and the method goes
                                // on to print the list.
                                if (cpvm.hashs[contentProviderId].info.Shareable)
                                {
                                    // Continuing the Instance example: releasing "A" leaves ["B"]
                                    // and P stays alive; releasing "B" then empties the list and P
                                    // is queued for disposal.
                                    info.RefSessionList.Remove(sessionID);
                                    if (info.RefSessionList.Count == 0)
                                    {
                                        infos.Add(info);
                                    }
                                }
                                else
                                {
                                    infos.Add(info);
                                }
                            }

                            // Removal happens in a second pass because cpInfos is a lazy query
                            // over list, and changing list while enumerating it would throw
                            // InvalidOperationException.
                            foreach (ContentProviderReferenceInfo info in infos)
                            {
                                FSLogger.Info("[CoSS] Remove [" + contentProviderId + "|" + sessionID + "]");
                                list.Remove(info);
                                // The entry leaves the active list before the provider is
                                // disposed, so no later Instance call can hand out a disposed
                                // provider.
                                info.Provider.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(String.Format("[CoSS] Exception: {0}", e));
            }

            PrintActiveContentProviderList();
        }

        // Get All ContentProviderInfo.
        public List<ContentProviderInfo> AllContentProviderInfo()
        {
            lock (autolock)
            {
                // Returns a new list built under the lock, so later registry changes do not alter
                // a list already returned.
                return cpvm.hashs.Select(kvp => kvp.Value.info).ToList();
            }
        }

        //public interface function
        public ContentProviderInfo ContentProviderInfo(string id)
        {
            lock (autolock)
            {
                if (cpvm.hashs.ContainsKey(id))
                    return cpvm.hashs[id].info;
            }

            // Thrown after the lock is released; unknown IDs raise NotExistException here, whereas
            // Instance returns null for them.
            throw new NotExistException("[CoSS] Cannot find ContentProvider [" + id + "]");
        }

        public void Reset()
        {
            FSLogger.Info("[CoSS] ");
            lock (autolock)
            {
                // Only the version cache is cleared; registered providers and live instances are
                // left as they are.
                contentProviderCache.Reset();
            }
        }

        #region ContentProvider Manager Event
        /// <summary>
        /// Called by each provider that NewInstance created, because it registers this manager as
        /// the provider's listener.
        /// </summary>
        public void OnContentProviderChanged(ContentProviderEventArgs e)
        {
            FSLogger.Info("[CoSS] Event:[" + e.EventType.ToString() + "] CPID:[" + e.ID + "]");
            foreach (WeakReference<IMessageListener> listenerReference in listenerList)
            {
                IMessageListener listener;
                // Listeners that have already been collected give null and are skipped; their
                // entries remain in the list.
                listenerReference.TryGetTarget(out listener);
                if (listener != null)
                {
                    listener.OnContentProviderChanged(e);
                }
            }
        }
        #endregion //ContentProvider Manager Event

        #region ContentProvider Manager Loader
        // Dll Loader
        public void LoadDllContentProvider()
        {
            lock (autolock)
            {
                // The cache is loaded first so that, after all plugins are registered, the fresh
                // registry can be compared with what was stored earlier.
                contentProviderCache.Load();

                try
                {
                    using (new CheckTime("[CoSS] Loading External Components"))
                    {
                        // Loading sub package for application package
                        {
                            try
                            {
                                var filter = new ApplicationInfoMetadataFilter();
                                filter.Filter.Add(CONTENT_PROVIDER_METADATA_KEY, "true");
                                filter.Filter.Add(CONTENT_PROVIDER_METADATA_KEY_TMP, "true");

                                // Task.Run followed by Result blocks the caller until the query
                                // completes, which turns the asynchronous lookup into a
                                // synchronous one.
                                var list = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;

                                foreach (var info in list)
                                {
                                    // LoadExtDllContentProvider catches its own exceptions, so one
                                    // failing package does not stop the rest of the loop.
                                    LoadExtDllContentProvider(info.PackageId);
                                }
                            }
                            catch (Exception e) { FSLogger.Error(String.Format("[CoSS] Exception: {0}", e)); }
                        }
                    }

                    // When nothing was cached, the current registry becomes the baseline;
                    // otherwise it is compared with the cached one.
                    if (contentProviderCache.IsEmpty())
                    {
                        contentProviderCache.Set(cpvm);
                    }
                    else
                    {
                        if (!contentProviderCache.CheckVersion(cpvm))
                        {
                            // On a mismatch the new registry is cached before throwing. The throw
                            // is caught just below and only logged, so construction still
                            // completes with the newly loaded providers.
                            contentProviderCache.Set(cpvm);
                            throw new Exception("[CoSS] ContentProvider version mismatch !!! Please restart CoSS");
                        }
                    }

                    FSLogger.Info("[CoSS] ------- END");
                }
                catch (Exception e) { FSLogger.Exception(e); }


            }
        }

        /// <summary>
        /// Loads plugins from a single package, but only when that package holds the platform
        /// privilege; every failure is logged and nothing is rethrown.
        /// </summary>
        public void LoadExtDllContentProvider(String packageId)
        {
            using (new CheckTime("[CoSS] LoadExtDllContentProvider - " + packageId))
            {
                try
                {
                    var package = PackageManager.GetPackage(packageId);
                    if (package == null || package.Privileges == null)
                        throw new Exception("[CoSS] [" + packageId + "] package is null or package.Privileges is null!!!");

                    // On rejection, the privileges the package actually holds are logged to help
                    // diagnosis before the exception is thrown.
                    if (!package.Privileges.Contains(PLATFORM_PRIVILEGE_NAME))
                    {
                        foreach (string privilege in package.Privileges)
                        {
                            FSLogger.Info("[CoSS]   [" + privilege + "]");
                        }

                        throw new Exception("[CoSS] [" + packageId + "] is not signed as Platform Level!!!");
                    }

                    // Plugins are looked for only in the package's shared/res folder, not in its
                    // subfolders.
                    String resFolder = package.RootPath + "/shared/res/";
                    LoadDllContentProvider(packageId, resFolder);
                }
                catch (Exception e) { FSLogger.Error(String.Format("[CoSS] Exception: {0}", e)); }
            }
        }

        /// <summary>
        /// Has no exception handling of its own: a failure from GetFiles, LoadFile, CreateInstance
        /// or Invoke goes up to the caller's catch, and any remaining files in that package are
        /// skipped.
        /// </summary>
        public void LoadDllContentProvider(String packageId, String path)
        {
            FSLogger.Info("[CoSS] DIRECTORY:" + global::System.IO.Directory.GetCurrentDirectory() + "        " + path);
            String[] tempArr = global::System.IO.Directory.GetFiles(path, CONTENT_PROVIDER_PLUGIN_DLL);

            foreach (string plugInFilePath in tempArr)
            {
                // Any file whose name ends in "ni.dll" is skipped and never loaded.
                if (plugInFilePath.EndsWith("ni.dll"))
                {
                    continue;
                }
                FSLogger.Info("[CoSS] Load [" + plugInFilePath + "]");
                Assembly assemblyInfo = Assembly.LoadFile(plugInFilePath);
                if (assemblyInfo == null)
                {
                    FSLogger.Info("[CoSS] Cannot find assembly info: [" + plugInFilePath + "]");
                    continue;
                }

                // A plugin must expose this exact fully qualified factory type; assemblies without
                // it are skipped and not treated as errors.
                var cpFactoryType = assemblyInfo.GetType("Tizen.TV.Service.ContentSharing.ContentProvider.Factory");
                if (cpFactoryType == null)
                {
                    FSLogger.Info("[CoSS] Tizen.TV.Service.ContentSharing.ContentProvider.Factory class does not exist");
                    continue;
                }

                // The factory is created through its parameterless constructor, so it must have
                // one.
                object cpFactoryObj = Activator.CreateInstance(cpFactoryType);
                var functionObj =
                    IntrospectionExtensions.GetTypeInfo(cpFactoryObj.GetType()).GetMethod("GetContentProvider");
                if (functionObj == null)
                {
                    FSLogger.Info("[CoSS] GetContentProvider method does not exist");
                    continue;
                }
                
                ContentProviderVersionManager tempCpvm = new ContentProviderVersionManager();
                // The factory fills a fresh, temporary registry, so its entries can be tagged with
                // the package before being merged into the shared one.
                functionObj.Invoke(cpFactoryObj, new object[] {tempCpvm});

                // The merge takes autolock here because this overload can be called directly,
                // outside the lock held by LoadDllContentProvider().
                lock (autolock)
                {
                    foreach (var pair in tempCpvm.hashs)
                    {
                        pair.Value.packageId = packageId;
                        cpvm.Add(pair.Key, pair.Value);
                    }
                }
            }
        }

        #endregion //ContentProvider Manager Loader

        #region ContentProvider Manager Impl
        /// <summary>
        /// One live provider together with the configuration it was created for and the sessions
        /// that currently hold it.
        /// </summary>
        private class ContentProviderReferenceInfo
        {
            private int? hashCode = null;

            public IContentProvider Provider { get; set; }
            public UserConfigurationInfo UserConfiguration { get; set; }
            public List<string> RefSessionList { get; set; }
            public override bool Equals(object obj)
            {
                ContentProviderReferenceInfo comparer = obj as ContentProviderReferenceInfo;
                if (comparer != null)
                {
                    // Equality is defined by UserConfiguration alone; Provider and RefSessionList
                    // play no part.
                    return this.UserConfiguration == comparer.UserConfiguration;
                }

                return false;
            }

            public override int GetHashCode()
            {
                // Delegates to UserConfiguration's hash code, storing and logging the value on
                // every call, so it agrees with the Equals above.
                this.hashCode = this.UserConfiguration.GetHashCode();
                FSLogger.Info(string.Format("[CoSS] HashCode:[{0}]", this.hashCode));
                return this.hashCode.Value;
            }
        }

        /// <summary>
        /// Must be called with a provider ID that is already in the registry; the only caller,
        /// Instance, holds autolock and has checked this.
        /// </summary>
        private IContentProvider NewInstance(string contentProviderID, UserConfigurationInfo userConfigurationInfo)
        {
            DelegateFork func = null;
            lock (autolock)
            {
                func = cpvm.Data(contentProviderID);
            }

            // A missing factory delegate raises NotExistException, which Instance catches and
            // turns into a null result.
            if (func == null)
                throw new NotExistException("Can't find [" + contentProviderID + "]");
            
            FSLogger.Info("[CoSS] Create New Instance - [" + contentProviderID + "]");
            // The factory receives the shared Helper instance, and every call produces a new
            // provider object.
            IContentProvider contentProvider = func(Helper.Instance);

            // Registering this manager as listener comes before setting the configuration, so
            // provider events from that point on reach the listeners added through SetListener.
            contentProvider.SetListener(this);
            contentProvider.SetUserConfigurationInfo(userConfigurationInfo);

            return contentProvider;
        }
#endregion
    }
}
