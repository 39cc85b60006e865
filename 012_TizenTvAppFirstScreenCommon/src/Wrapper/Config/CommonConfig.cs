/*
 * Maps the typed enum keys for boolean, integer and string settings to vconf key paths, and reads
 * and writes those settings through Vconf. Callers can subscribe listeners per key; the first
 * subscription for a key registers OnVconfCallBack with Vconf, and later ones only add a weak
 * reference to that key's list. When Vconf reports a change, the callback finds the enum key or
 * keys that use the changed path and have a subscription, then passes the value to every live
 * listener. When enableCache is true, a key read often enough is kept in memory and kept current
 * by subscribing this instance as its own listener. The caller supplies the lock object that
 * guards the copying of listener lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Tizen.TV.System;

namespace Tizen.Tv.App.FirstScreen.Common.Wrapper.Config
{
    /// <summary>
    /// Implements all three listener interfaces so that the instance can subscribe itself to keys
    /// it caches, through the same RegisterConfig*Changed methods that outside callers use.
    /// </summary>
    public sealed class CommonConfig : IConfigBoolListener, IConfigIntListener, IConfigStrListener
    {
        /// <summary>
        /// Master switch for read caching. It starts false, and the Get methods bypass the cache,
        /// the counters and the self-subscription entirely while it stays false.
        /// </summary>
        private bool enableCache = false;
        /// <summary>
        /// Enum-to-vconf-path table for boolean settings. It stays null until InitializeBoolKey
        /// fills it from the constructor, and every other method assumes it is filled.
        /// </summary>
        private Dictionary<ConfigAdapter.EBoolKey, string> commonBoolKey = null;
        /// <summary>
        /// Per-key subscription state for boolean settings. A null value means no Vconf
        /// notification has been registered through this class for that key. A list, even an empty
        /// one, means registration already happened. Weak references are used so that a
        /// subscription does not keep its listener alive.
        /// </summary>
        private Dictionary<ConfigAdapter.EBoolKey, List<WeakReference<IConfigBoolListener>>> boolKeyNotifier = new Dictionary<ConfigAdapter.EBoolKey, List<WeakReference<IConfigBoolListener>>>();
        private Dictionary<ConfigAdapter.EIntKey, string> commonIntKey = null;
        private Dictionary<ConfigAdapter.EIntKey, List<WeakReference<IConfigIntListener>>> intKeyNotifier = new Dictionary<ConfigAdapter.EIntKey, List<WeakReference<IConfigIntListener>>>();
        private Dictionary<ConfigAdapter.EStrKey, string> commonStrKey = null;
        private Dictionary<ConfigAdapter.EStrKey, List<WeakReference<IConfigStrListener>>> strKeyNotifier = new Dictionary<ConfigAdapter.EStrKey, List<WeakReference<IConfigStrListener>>>();

        /// <summary>
        /// Values served directly by the Get methods once a key has been promoted. Entries are
        /// added only in the Get methods and then updated by Set and OnChange.
        /// </summary>
        private Dictionary<ConfigAdapter.EBoolKey, bool> commonBoolCache = new Dictionary<ConfigAdapter.EBoolKey, bool>();
        private Dictionary<ConfigAdapter.EIntKey, int> commonIntCache = new Dictionary<ConfigAdapter.EIntKey, int>();
        private Dictionary<ConfigAdapter.EStrKey, string> commonStrCache = new Dictionary<ConfigAdapter.EStrKey, string>();

        /// <summary>
        /// Counts successful Vconf reads per key while caching is on. A key is promoted to the
        /// cache once its count reaches USE_CACHE_COUNT.
        /// </summary>
        private Dictionary<ConfigAdapter.EBoolKey, int> commonBoolCounter = new Dictionary<ConfigAdapter.EBoolKey, int>();
        private Dictionary<ConfigAdapter.EIntKey, int> commonIntCounter = new Dictionary<ConfigAdapter.EIntKey, int>();
        private Dictionary<ConfigAdapter.EStrKey, int> commonStrCounter = new Dictionary<ConfigAdapter.EStrKey, int>();
        /// <summary>
        /// Number of successful uncached reads after which a key is cached. With 5, reads one to
        /// four go to Vconf and raise the count to 4. Read five raises it to 5, stores the value
        /// and subscribes the instance. Read six is answered from the cache.
        /// </summary>
        private static int USE_CACHE_COUNT = 5;

        /// <summary>
        /// Lock object supplied by the caller and shared with it. Here it is taken only while
        /// NotifyKeyChanged copies a listener list.
        /// </summary>
        private object autolock = null;

        /// <summary>
        /// The three Initialize calls must run before any other member is used, because every
        /// lookup assumes the path tables and the null notifier entries exist.
        /// </summary>
        public CommonConfig(object autolock)
        {
            this.autolock = autolock;
            // Each Initialize method also adds a null entry to its notifier map for every key,
            // which is what lets Register tell a known key from an unknown one.
            InitializeBoolKey();
            InitializeIntKey();
            InitializeStrKey();
        }

        /// <summary>
        /// Returns true with the value on a cache hit or a successful Vconf read. Returns false
        /// with value false for an unmapped key or a nonzero Vconf result.
        /// </summary>
        public bool GetConfigBool(ConfigAdapter.EBoolKey key, out bool value)
        {
            // A cached key returns here before the counter logic runs, so the Add further down can
            // run only once per key.
            if (enableCache && commonBoolCache.ContainsKey(key))
            {
                value = commonBoolCache[key];
                Logger.Debug("GetConfigBool key: " + key.ToString() + " / commonBoolCache value: " + value.ToString());
                return true;
            }

            // The out parameter must be assigned on every path, so failures report false.
            value = false;

            if (!commonBoolKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the commonBoolKey: " + key.ToString());
                return false;
            }

            // Vconf.GetBool returns a status code, with 0 meaning success, and writes the setting
            // through the out parameter.
            int ret = Vconf.GetBool(commonBoolKey[key], out value);
            if (ret != 0)
            {
                Logger.Debug("Vconf.GetBool error. ret: " + ret.ToString() + " /key: " + commonBoolKey[key].ToString());
                return false;
            }

            // Only successful reads are counted. Failed reads and unmapped keys returned earlier
            // without touching the counter.
            if (enableCache)
            {
                // The first read of a key starts its count at 1. Each later uncached read adds
                // one.
                if (!commonBoolCounter.ContainsKey(key)) commonBoolCounter.Add(key, 1);
                else commonBoolCounter[key]++;

                // The comparison is >= rather than ==, but once the key is cached the early return
                // above stops further counting, so promotion happens exactly on the read that
                // reaches the threshold.
                if( commonBoolCounter[key] >= USE_CACHE_COUNT)
                {
                    Logger.Debug("commonBoolCache.Add: "+key.ToString());
                    commonBoolCache.Add(key, value);

                    // Subscribes this instance as a listener so that Vconf changes made elsewhere
                    // reach OnChange and the cached value stays current. The return value is not
                    // checked here.
                    RegisterConfigBoolChanged(key, this);
                }
            }

            Logger.Debug("GetConfigBool key: " + commonBoolKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        /// <summary>
        /// Listener callback for boolean keys. It refreshes an existing cache entry and never
        /// creates one. It is reached both directly from NotifyKeyChanged and again through the
        /// listener list, because a cached key has this instance subscribed, and both calls write
        /// the same value.
        /// </summary>
        public void OnChange(ConfigAdapter.EBoolKey key, bool changedValue)
        {
            Logger.Debug("key: " + key.ToString() + " /changedValue: " + changedValue.ToString());

            // A change for a key that was never cached is logged as an error and ignored.
            if (!commonBoolCache.ContainsKey(key))
            {
                Logger.Error("commonBoolCache should contain key");
                return;
            }

            commonBoolCache[key] = changedValue;
        }

        /// <summary>
        /// Writes through Vconf first and touches the cache only after Vconf reports success, so a
        /// failed write leaves the cached value as it was.
        /// </summary>
        public bool SetConfigBool(ConfigAdapter.EBoolKey key, bool value)
        {
            if (!commonBoolKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the commonBoolKey: " + key.ToString());
                return false;
            }

            // Vconf.SetBool returns 0 on success. Any other code is logged and returned as false.
            int ret = Vconf.SetBool(commonBoolKey[key], value);
            if (ret != 0)
            {
                Logger.Debug("Vconf.SetBool error. ret: " + ret.ToString() + " /key: " + commonBoolKey[key].ToString());
                return false;
            }

            // Only a key that is already cached is updated. A set never promotes a key into the
            // cache.
            if (enableCache && commonBoolCache.ContainsKey(key))
            {
                commonBoolCache[key] = value;
            }

            Logger.Debug("SetConfigBool key: " + commonBoolKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        /// <summary>
        /// Adds a weak reference to handler for key. On the key's first registration it also asks
        /// Vconf to call OnVconfCallBack when the path changes. Registering the same handler twice
        /// adds two entries, so that handler is notified twice per change.
        /// </summary>
        public bool RegisterConfigBoolChanged(ConfigAdapter.EBoolKey key, IConfigBoolListener handler)
        {
            Logger.Debug("RegisterConfigBoolChanged key: " + key.ToString());

            // Keys missing from the path table were never given a notifier entry, so this also
            // rejects unmapped keys.
            if (!boolKeyNotifier.ContainsKey(key))
            {
                Logger.Error("notifier does not contain key!!");
                return false;
            }

            // A null entry means Vconf has not yet been told to notify for this path. This block
            // therefore runs once per key.
            if ((boolKeyNotifier[key] == null))
            {
                Logger.Debug("Register External Package Handler");
                // If the Vconf registration fails, this returns false and leaves the entry null,
                // so a later call tries the registration again.
                if (Vconf.NotifyKeyChanged(commonBoolKey[key], OnVconfCallBack, IntPtr.Zero) != 0)
                {
                    Logger.Debug("NotifyKeyChanged failed");
                    return false;
                }

                // The list is created only after a successful registration, so a non-null entry
                // also means OnVconfCallBack is registered for this path.
                boolKeyNotifier[key] = new List<WeakReference<IConfigBoolListener>>();
            }

            // The weak reference keeps only the registration. If the listener is collected,
            // NotifyKeyChanged skips it and Unregister prunes it.
            boolKeyNotifier[key].Add(new WeakReference<IConfigBoolListener>(handler));

            return true;
        }

        /// <summary>
        /// Returns false when the key has no subscription yet or is unmapped. Otherwise it removes
        /// the handler's entries from the key's list and returns true.
        /// </summary>
        public bool UnregisterConfigBoolChanged(ConfigAdapter.EBoolKey key, IConfigBoolListener handler)
        {
            Logger.Debug("UnregisterConfigBoolChanged key: " + key.ToString());
            // A key that is mapped but has never had a registration lands here, before the generic
            // unknown-key check.
            if (boolKeyNotifier.ContainsKey(key) && boolKeyNotifier[key] == null)
            {
                Logger.Debug("boolKeyNotifier already null!!");
                return false;
            }

            // With the null case handled above, this branch is reached only for a key that has no
            // notifier entry at all.
            if (!boolKeyNotifier.ContainsKey(key))
            {
                Logger.Error("notifier does not contain key!!");
                return false;
            }
            // Removes every entry that Ext.Get resolves to this handler, including duplicates from
            // repeated registration.
            boolKeyNotifier[key].RemoveAll((item) => Ext.Get<IConfigBoolListener>(item) == handler);
            // Also drops entries that Ext.Get resolves to null, which prunes listeners that have
            // been collected.
            boolKeyNotifier[key].RemoveAll((item) => Ext.Get<IConfigBoolListener>(item) == null);
            
            if ((boolKeyNotifier[key] == null))
            {
                Logger.Debug("UnregisterConfigBoolChanged External Package Handler");
                Vconf.IgnoreKeyChanged(commonBoolKey[key], OnVconfCallBack);
            }


            return true;
        }

        /// <summary>
        /// Same flow as GetConfigBool for integer settings: cache, then path lookup, then
        /// Vconf.GetInt, then counting and promotion when caching is on. It returns false with
        /// value 0 on failure.
        /// </summary>
        public bool GetConfigInt(ConfigAdapter.EIntKey key, out int value)
        {
            if (enableCache && commonIntCache.ContainsKey(key))
            {
                value = commonIntCache[key];
                Logger.Debug("GetConfigInt key: " + key.ToString() + " / commonIntCache value: " + value.ToString());
                return true;
            }

            // Zero is the value reported with a false result for an unmapped key. After a failed
            // Vconf read the out value is whatever Vconf.GetInt wrote.
            value = 0;

            if (!commonIntKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the commonIntKey: " + key.ToString());
                return false;
            }

            // A nonzero return code from Vconf.GetInt means the read failed. Nothing is counted or
            // cached in that case.
            int ret = Vconf.GetInt(commonIntKey[key], out value);
            if (ret != 0)
            {
                Logger.Debug("Vconf.GetInt error. ret: " + ret.ToString() + " /key: " + commonIntKey[key].ToString());
                return false;
            }

            if (enableCache)
            {
                if (!commonIntCounter.ContainsKey(key)) commonIntCounter.Add(key, 1);
                else commonIntCounter[key]++;

                // Promotion happens on the fifth counted read. The value read at that moment is
                // stored, and this instance subscribes to keep it current.
                if ( commonIntCounter[key] >= USE_CACHE_COUNT)
                {
                    Logger.Debug("commonIntCache.Add: " + key.ToString());
                    commonIntCache.Add(key, value);
                    RegisterConfigIntChanged(key, this);

                }
            }

            Logger.Debug("GetConfigInt key: " + commonIntKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        /// <summary>
        /// Integer counterpart of the boolean OnChange. It updates only keys already present in
        /// commonIntCache.
        /// </summary>
        public void OnChange(ConfigAdapter.EIntKey key, int changedValue)
        {
            Logger.Debug("key: " + key.ToString() + " /changedValue: " + changedValue.ToString());

            if (!commonIntCache.ContainsKey(key))
            {
                Logger.Error("commonIntCache should contain key");
                return;
            }

            commonIntCache[key] = changedValue;
        }
        /// <summary>
        /// Writes an integer setting through Vconf. The cache is refreshed only after a successful
        /// write and only when the key is already cached.
        /// </summary>
        public bool SetConfigInt(ConfigAdapter.EIntKey key, int value)
        {
            if (!commonIntKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the commonIntKey: " + key.ToString());
                return false;
            }

            int ret = Vconf.SetInt(commonIntKey[key], value);
            if (ret != 0)
            {
                Logger.Debug("Vconf.SetInt error. ret: " + ret.ToString() + " /key: " + commonIntKey[key].ToString());
                return false;
            }

            // An uncached key is not added here. The cache fills only through GetConfigInt.
            if (enableCache && commonIntCache.ContainsKey(key))
            {
                commonIntCache[key] = value;
            }

            Logger.Debug("SetConfigInt key: " + commonIntKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        /// <summary>
        /// Integer counterpart of RegisterConfigBoolChanged: the first registration for a key
        /// subscribes OnVconfCallBack, and every call adds a weak reference.
        /// </summary>
        public bool RegisterConfigIntChanged(ConfigAdapter.EIntKey key, IConfigIntListener handler)
        {
            Logger.Debug("RegisterConfigIntChanged key: " + key.ToString());

            if (!intKeyNotifier.ContainsKey(key))
            {
                Logger.Error("notifier does not contain key!!");
                return false;
            }

            // A null entry means this is the key's first registration. The list created below
            // turns later calls into plain additions.
            if ((intKeyNotifier[key] == null))
            {
                Logger.Debug("Register External Package Handler");
                if (Vconf.NotifyKeyChanged(commonIntKey[key], OnVconfCallBack, IntPtr.Zero) != 0)
                {
                    Logger.Debug("NotifyKeyChanged failed");
                }

                // The list is created whatever the outcome of NotifyKeyChanged above, so later
                // registrations for this key do not call Vconf again.
                intKeyNotifier[key] = new List<WeakReference<IConfigIntListener>>();
            }

            intKeyNotifier[key].Add(new WeakReference<IConfigIntListener>(handler));

            return true;
        }

        /// <summary>
        /// Integer counterpart of UnregisterConfigBoolChanged. It removes the handler's entries and
        /// any whose target Ext.Get reports as null.
        /// </summary>
        public bool UnregisterConfigIntChanged(ConfigAdapter.EIntKey key, IConfigIntListener handler)
        {
            Logger.Debug("UnregisterConfigIntChanged key: " + key.ToString());
            if (intKeyNotifier.ContainsKey(key) && intKeyNotifier[key] == null)
            {
                Logger.Debug("intKeyNotifier already null!!");
                return false;
            }

            if (!intKeyNotifier.ContainsKey(key))
            {
                Logger.Error("notifier does not contain key!!");
                return false;
            }
            // Duplicate registrations of the same handler are all removed by this single call.
            intKeyNotifier[key].RemoveAll((item) => Ext.Get<IConfigIntListener>(item) == handler);
            intKeyNotifier[key].RemoveAll((item) => Ext.Get<IConfigIntListener>(item) == null);

            if ((intKeyNotifier[key] == null))
            {
                Logger.Debug("UnregisterConfigBoolChanged External Package Handler");
                Vconf.IgnoreKeyChanged(commonIntKey[key], OnVconfCallBack);
            }

            return true;
        }

        /// <summary>
        /// String counterpart of GetConfigBool. It returns false with an empty string only for an
        /// unmapped key. Any Vconf read is treated as success.
        /// </summary>
        public bool GetConfigStr(ConfigAdapter.EStrKey key, out string value)
        {
            if (enableCache && commonStrCache.ContainsKey(key))
            {
                value = commonStrCache[key];
                Logger.Debug("GetConfigStr key: " + key.ToString() + " / commonStrCache value: " + value);
                return true;
            }

            // The empty string is the value reported alongside a false result for an unmapped key.
            value = "";

            if (!commonStrKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the commonStrKey: " + key.ToString());
                return false;
            }

            // Vconf.GetString returns the value directly with no status code, so this path has no
            // read-failure branch.
            value =  Vconf.GetString(commonStrKey[key]);

            // The counting and promotion rules match the boolean and integer getters, with the
            // fifth counted read caching the value.
            if (enableCache)
            {
                if (!commonStrCounter.ContainsKey(key)) commonStrCounter.Add(key, 1);
                else commonStrCounter[key]++;

                if (commonStrCounter[key] >= USE_CACHE_COUNT)
                {
                    Logger.Debug("commonIntCache.Add: " + key.ToString());
                    commonStrCache.Add(key, value);
                    RegisterConfigStrChanged(key, this);
                }
            }


            Logger.Debug("GetConfigStr key: " + commonStrKey[key].ToString() + " / value: " + value?.ToString());
            return true;
        }

        /// <summary>
        /// String counterpart of OnChange. It overwrites an existing cache entry and ignores
        /// uncached keys.
        /// </summary>
        public void OnChange(ConfigAdapter.EStrKey key, string changedValue)
        {
            Logger.Debug("key: " + key.ToString() + " /changedValue: " + changedValue);

            if (!commonStrCache.ContainsKey(key))
            {
                Logger.Error("commonStrCache should contain key");
                return;
            }

            commonStrCache[key] = changedValue;
        }
        /// <summary>
        /// Writes a string setting. Vconf.SetString reports a status code, and the cache is
        /// refreshed only after success and only for a key already cached.
        /// </summary>
        public bool SetConfigStr(ConfigAdapter.EStrKey key, string value)
        {
            if (!commonStrKey.ContainsKey(key))
            {
                Logger.Debug("Can't find the commonStrKey: " + key.ToString());
                return false;
            }

            int ret = Vconf.SetString(commonStrKey[key], value);
            if (ret != 0)
            {
                Logger.Debug("Vconf.SetString error. ret: " + ret.ToString() + " /key: " + commonStrKey[key].ToString());
                return false;
            }

            if (enableCache && commonStrCache.ContainsKey(key))
            {
                commonStrCache[key] = value;
            }

            Logger.Debug("SetConfigStr key: " + commonStrKey[key].ToString() + " / value: " + value.ToString());
            return true;
        }

        /// <summary>
        /// String counterpart of RegisterConfigBoolChanged. The first registration subscribes
        /// OnVconfCallBack for the path and creates the list, and every call adds a weak reference.
        /// </summary>
        public bool RegisterConfigStrChanged(ConfigAdapter.EStrKey key, IConfigStrListener handler)
        {
            Logger.Debug("RegisterConfigStrChanged key: " + key.ToString());

            if (!strKeyNotifier.ContainsKey(key))
            {
                Logger.Error("notifier does not contain key!!");
                return false;
            }

            if ((strKeyNotifier[key] == null))
            {
                Logger.Debug("Register External Package Handler");
                if (Vconf.NotifyKeyChanged(commonStrKey[key], OnVconfCallBack, IntPtr.Zero) != 0)
                {
                    Logger.Debug("NotifyKeyChanged failed");
                }

                strKeyNotifier[key] = new List<WeakReference<IConfigStrListener>>();
            }

            strKeyNotifier[key].Add(new WeakReference<IConfigStrListener>(handler));

            return true;
        }

        /// <summary>
        /// String counterpart of UnregisterConfigBoolChanged. It returns false for an unmapped key
        /// or one that has never been registered.
        /// </summary>
        public bool UnregisterConfigStrChanged(ConfigAdapter.EStrKey key, IConfigStrListener handler)
        {
            Logger.Debug("UnregisterConfigStrChanged key: " + key.ToString());
            if (strKeyNotifier.ContainsKey(key) && strKeyNotifier[key] == null)
            {
                Logger.Debug("strKeyNotifier already null!!");
                return false;
            }

            if (!strKeyNotifier.ContainsKey(key))
            {
                Logger.Error("notifier does not contain key!!");
                return false;
            }
            strKeyNotifier[key].RemoveAll((item) => Ext.Get<IConfigStrListener>(item) == handler);
            strKeyNotifier[key].RemoveAll((item) => Ext.Get<IConfigStrListener>(item) == null);

            if ((strKeyNotifier[key] == null))
            {
                Logger.Debug("UnregisterConfigBoolChanged External Package Handler");
                Vconf.IgnoreKeyChanged(commonStrKey[key], OnVconfCallBack);
            }


            return true;
        }

        /// <summary>
        /// Native callback registered with Vconf for every subscribed path. It turns the changed
        /// path back into enum keys and fans the value out to the typed NotifyKeyChanged overloads.
        /// </summary>
        public void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            Logger.Debug("OnVconfCallBack");
            try
            {
                // Copies the native key node into a managed VconfKeyNode. It holds the key name
                // and the bool, int and string value fields that the branches below read.
                VconfKeyNode keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);

                // The key name arrives as a pointer to an ANSI string and is compared with the
                // path values in the three tables.
                string changedKey = Marshal.PtrToStringAnsi(keyNode.keyname);
                Logger.Debug("keyNode name: " + changedKey);

                // One path can appear in two tables. For example, running-valsalin-vod is both a
                // bool and an int key, and analog_country is both an int and a string key. Each
                // table whose matching key has subscribed listeners is notified.
                if (commonBoolKey.Any(pair => pair.Value == changedKey && boolKeyNotifier[pair.Key] != null))
                {
                    Logger.Debug("commonBoolKey.ContainsValue");
                    // First picks one matching entry from the boolean table, in the dictionary's
                    // enumeration order. The Any check above guarantees that one exists.
                    var matchKey = commonBoolKey.First(pair => pair.Value == changedKey && boolKeyNotifier[pair.Key] != null).Key;
                    Logger.Debug("commonBoolKey.matchKey: " + matchKey.ToString());
                    // The raw boolValue field goes to the int overload argument, which turns
                    // nonzero into true.
                    NotifyKeyChanged(matchKey, keyNode.boolValue);
                }
                if (commonIntKey.Any(pair => pair.Value == changedKey && intKeyNotifier[pair.Key] != null))
                {
                    Logger.Debug("commonIntKey.ContainsValue");
                    // Only a key whose notifier entry is non-null is chosen, so an integer key
                    // with no registration is skipped even when its path matches.
                    var matchKey = commonIntKey.First(pair => pair.Value == changedKey && intKeyNotifier[pair.Key] != null).Key;
                    Logger.Debug("commonIntKey.matchKey: " + matchKey.ToString());
                    // The integer value is passed unchanged. The overload compares it with any
                    // cached value before notifying.
                    NotifyKeyChanged(matchKey, keyNode.intValue);
                }
                if (commonStrKey.Any(pair => pair.Value == changedKey && strKeyNotifier[pair.Key] != null))
                {
                    Logger.Debug("commonStrKey.ContainsValue");
                    var matchKey = commonStrKey.First(pair => pair.Value == changedKey && strKeyNotifier[pair.Key] != null).Key;
                    Logger.Debug("commonStrKey.matchKey: " + matchKey.ToString());
                    // The string value is another native ANSI pointer and is converted here before
                    // notification.
                    NotifyKeyChanged(matchKey, Marshal.PtrToStringAnsi(keyNode.strValue));
                }
            }
            catch (Exception e)
            {
                // Any exception from marshalling or from listener code is logged here and goes no
                // further.
                Logger.Exception(e);
            }
            return;
        }

        /// <summary>
        /// Converts the raw value to bool and suppresses the notification when a cached value
        /// already equals it. Otherwise it refreshes the cache and calls each live listener. The
        /// whole body runs inside a CheckDeadlock scope labelled with the key and value.
        /// </summary>
        private void NotifyKeyChanged(ConfigAdapter.EBoolKey changedKey, int changedValue)
        {
            using (CheckDeadlock check = new CheckDeadlock(String.Format("NotifyKeyChanged: KEY:{0},VALUE:{1}", changedKey, changedValue)))
            {
                Logger.Debug("NotifyKeyChanged: changedValue " + changedValue.ToString());

                // Any nonzero value counts as true. For example, 2 becomes true and 0 becomes
                // false.
                bool val = (changedValue != 0);

                // The duplicate check is possible only for cached keys. An uncached key notifies
                // on every callback, even when the value is unchanged.
                if (commonBoolCache.ContainsKey(changedKey))
                {
                    // If the cached value already matches, the method returns before any listener
                    // is called, including outside ones.
                    if (commonBoolCache[changedKey] == val)
                    {
                        Logger.Debug("value is not changed do not notify");
                        return;
                    }
                    // Updates the cache before the listeners run, so a listener that reads the key
                    // through GetConfigBool sees the new value.
                    OnChange(changedKey, val);
                }

                // Listeners are copied into a strong list first, so the lock is held only while
                // copying and not while listener code runs.
                var notifyList = new List<IConfigBoolListener>();
                // The lock is shared with the caller's code through the constructor argument.
                // TryGetTarget skips references whose listener has been collected.
                lock (autolock)
                {
                    foreach (var weakRefListener in boolKeyNotifier[changedKey])
                    {
                        IConfigBoolListener listener = null;
                        weakRefListener.TryGetTarget(out listener);
                        if (listener != null)
                        {
                            notifyList.Add(listener);
                        }
                    }
                }

                // Each listener call runs inside a CheckTime scope labelled with the listener's
                // type name and module.
                foreach (var listener in notifyList)
                {
                    using (new CheckTime(String.Format("NotifyKeyChanged : {0}/ {1}", listener.GetType().Name, listener.GetType().Module)))
                        listener.OnChange(changedKey, val);
                }
            }
        }

        /// <summary>
        /// Integer counterpart of the boolean overload. It uses the same cache comparison, the same
        /// early return when the value is unchanged, the same snapshot under autolock and the same
        /// calls outside the lock.
        /// </summary>
        private void NotifyKeyChanged(ConfigAdapter.EIntKey changedKey, int changedValue)
        {

            using (CheckDeadlock check = new CheckDeadlock(String.Format("NotifyKeyChanged: KEY:{0},VALUE:{1}", changedKey, changedValue)))
            {
                Logger.Debug("NotifyKeyChanged: changedValue " + changedValue.ToString());

                // Only a cached key can be suppressed as unchanged. For example, with 3 cached, a
                // callback carrying 3 returns here and one carrying 4 updates the cache and
                // notifies.
                if (commonIntCache.ContainsKey(changedKey))
                {
                    if (commonIntCache[changedKey] == changedValue)
                    {
                        Logger.Debug("value is not changed do not notify");
                        return;
                    }
                    OnChange(changedKey, changedValue);
                }

                var notifyList = new List<IConfigIntListener>();
                lock (autolock)
                {
                    foreach (var weakRefListener in intKeyNotifier[changedKey])
                    {
                        IConfigIntListener listener = null;
                        weakRefListener.TryGetTarget(out listener);
                        if (listener != null)
                        {
                            notifyList.Add(listener);
                        }
                    }
                }

                foreach (var listener in notifyList)
                {
                    using (new CheckTime(String.Format("NotifyKeyChanged : {0}/ {1}", listener.GetType().Name, listener.GetType().Module)))
                        listener.OnChange(changedKey, changedValue);
                }
            }
        }

        /// <summary>
        /// String counterpart. The cache comparison uses string ==, which compares contents, so an
        /// equal string from Vconf produces no notification for a cached key.
        /// </summary>
        private void NotifyKeyChanged(ConfigAdapter.EStrKey changedKey, string changedValue)
        {
            using (CheckDeadlock check = new CheckDeadlock(String.Format("NotifyKeyChanged: KEY:{0},VALUE:{1}", changedKey, changedValue)))
            {
                Logger.Debug("NotifyKeyChanged: changedValue " + changedValue.ToString());

                // For a cached key whose value differs, OnChange refreshes the cache before the
                // listener snapshot is taken.
                if (commonStrCache.ContainsKey(changedKey))
                {
                    if (commonStrCache[changedKey] == changedValue)
                    {
                        Logger.Debug("value is not changed do not notify");
                        return;
                    }
                    OnChange(changedKey, changedValue);
                }

                var notifyList = new List<IConfigStrListener>();
                lock (autolock)
                {
                    foreach (var weakRefListener in strKeyNotifier[changedKey])
                    {
                        IConfigStrListener listener = null;
                        weakRefListener.TryGetTarget(out listener);
                        if (listener != null)
                        {
                            notifyList.Add(listener);
                        }
                    }
                }

                foreach (var listener in notifyList)
                {
                    using (new CheckTime(String.Format("NotifyKeyChanged : {0}/ {1}", listener.GetType().Name, listener.GetType().Module)))
                        listener.OnChange(changedKey, changedValue);
                }
            }
        }


        /// <summary>
        /// Fills the boolean path table once and gives every key a null notifier entry, meaning it
        /// has no subscription yet.
        /// </summary>
        private void InitializeBoolKey()
        {
            // This guard makes repeat calls do nothing, which also keeps the notifier Add below
            // from meeting keys that already exist.
            if(commonBoolKey != null) return;

            commonBoolKey = new Dictionary<ConfigAdapter.EBoolKey, string>();
            commonBoolKey.Add(ConfigAdapter.EBoolKey.PartnerRelease, "db/eden/partner_release");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.Tts, "db/setting/accessibility/tts");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.BrowserRecentUpdate, "memory/browser_service/is_browser_recent_updated");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.ChannelSearchActivate, "memory/channel-search/channel-search-activate");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.MemoryLack, "memory/preloading/lack_of_memory");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.BtSmartRcConnected, "memory/bluetooth/bt_smart_rc_connected");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.AppsPanelSupport, "memory/volt/support_apps_panel");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.ModifyChannelInfo, "memory/tv-viewer/modify_channel_info");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.ValsalinVodRunning, "memory/org.tizen.ug-mheg/running-valsalin-vod");
            commonBoolKey.Add(ConfigAdapter.EBoolKey.AutoInitializeDone, "memory/eden/hotel/cloning/auto_initialize_done");

            // The notifier map gets exactly one entry per mapped key. Register and Unregister
            // depend on this to reject unmapped keys.
            foreach(var item in commonBoolKey)
            {
                boolKeyNotifier.Add(item.Key, null);
            }
        }

        /// <summary>
        /// Fills the integer path table once and seeds the notifier with null for each key. Adding
        /// the same enum key twice would make Dictionary.Add throw.
        /// </summary>
        private void InitializeIntKey()
        {
            if(commonIntKey != null) return;

            commonIntKey = new Dictionary<ConfigAdapter.EIntKey, string>();
            commonIntKey.Add(ConfigAdapter.EIntKey.FirstScreenState, "memory/volt/firstscreen_state");
            commonIntKey.Add(ConfigAdapter.EIntKey.OcmState, "memory/sysman/ocm");
            commonIntKey.Add(ConfigAdapter.EIntKey.Hdmi4, "memory/sysman/hdmi4");
            commonIntKey.Add(ConfigAdapter.EIntKey.Hdmi3, "memory/sysman/hdmi3");
            commonIntKey.Add(ConfigAdapter.EIntKey.Hdmi2, "memory/sysman/hdmi2");
            commonIntKey.Add(ConfigAdapter.EIntKey.Hdmi1, "memory/sysman/hdmi1");
            commonIntKey.Add(ConfigAdapter.EIntKey.ScheduleManagerState, "memory/schedule-manager/visible_state");
            commonIntKey.Add(ConfigAdapter.EIntKey.SleepTimerSaveTime, "memory/menu/system/time/sleeptimer/savetime");
            commonIntKey.Add(ConfigAdapter.EIntKey.SmsrcStatus, "memory/menu/network/screenmirroring/smsrc_status");
            commonIntKey.Add(ConfigAdapter.EIntKey.SmStatus, "memory/menu/network/screenmirroring/sm_status");
            commonIntKey.Add(ConfigAdapter.EIntKey.HotplugStatus, "memory/mbr/hotplug_auto_detection_status");
            commonIntKey.Add(ConfigAdapter.EIntKey.FsWindowId, "memory/firstscreen/windowid");
            commonIntKey.Add(ConfigAdapter.EIntKey.ExtSpkHandShaking, "memory/externalspeaker/handshaking");
            commonIntKey.Add(ConfigAdapter.EIntKey.CoreAppStatus, "memory/coreapp_service/status");
            commonIntKey.Add(ConfigAdapter.EIntKey.CurrentSbtLanguage, "memory/coreapp_service/current_subtitle_language");
            commonIntKey.Add(ConfigAdapter.EIntKey.CurrentAudioLanguage, "memory/coreapp_service/current_audio_language");
            commonIntKey.Add(ConfigAdapter.EIntKey.BrowserState, "memory/browser_service/browser_state");
            commonIntKey.Add(ConfigAdapter.EIntKey.MultiRoomId, "memory/acm/multiroom-id");
            commonIntKey.Add(ConfigAdapter.EIntKey.MultiRoomChange, "memory/acm/multiroom-change");
            commonIntKey.Add(ConfigAdapter.EIntKey.Country, "db/system/country");
            commonIntKey.Add(ConfigAdapter.EIntKey.AnalogCountry, "db/system/analog_country");
            commonIntKey.Add(ConfigAdapter.EIntKey.SsoActivate, "db/sso/activated");
            commonIntKey.Add(ConfigAdapter.EIntKey.FirstScreenResetReady, "db/smarthub/reset/firstscreen_reset_ready");
            commonIntKey.Add(ConfigAdapter.EIntKey.FirstScreenReset, "db/smarthub/reset/firstscreen");
            commonIntKey.Add(ConfigAdapter.EIntKey.SdkEmulator, "db/sdk/emulator");
            commonIntKey.Add(ConfigAdapter.EIntKey.NetflixAccShow, "db/netflix/acc_show_status");
            commonIntKey.Add(ConfigAdapter.EIntKey.NumOfVirtualService, "db/mw/number_of_virtualservices");
            commonIntKey.Add(ConfigAdapter.EIntKey.HighContrast, "db/menu/system/accessibility/highcontrast");
            commonIntKey.Add(ConfigAdapter.EIntKey.FocusZoom, "db/menu/system/accessibility/focuszoom");
            commonIntKey.Add(ConfigAdapter.EIntKey.UseMode, "db/menu/support/use_mode");
            commonIntKey.Add(ConfigAdapter.EIntKey.SubtitleLanguage, "db/menu/subtitle/subtitlelanguage");
            commonIntKey.Add(ConfigAdapter.EIntKey.SubtitleMode, "db/menu/subtitle/subtitlemode");
            commonIntKey.Add(ConfigAdapter.EIntKey.SubtitleStatus, "db/menu/subtitle/subtitle");
            commonIntKey.Add(ConfigAdapter.EIntKey.SoundMirroring, "db/menu/sound/speakersettings/soundmirroring");
            commonIntKey.Add(ConfigAdapter.EIntKey.SmartHubAutoStart, "db/menu/smart_hub/ontvsetting/auto_start");
            commonIntKey.Add(ConfigAdapter.EIntKey.DefaultDisclaimerAgree, "db/menu/smart_hub/homedatacontrol/defaultdisclaimeragree");
            commonIntKey.Add(ConfigAdapter.EIntKey.PipSource, "db/menu/picture/pip/source");
            commonIntKey.Add(ConfigAdapter.EIntKey.PipOnOff, "db/menu/picture/pip/onoff");
            commonIntKey.Add(ConfigAdapter.EIntKey.Caption, "db/menu/caption/caption");
            commonIntKey.Add(ConfigAdapter.EIntKey.AppBooting, "db/menu/app_booting");
            commonIntKey.Add(ConfigAdapter.EIntKey.MbrPnpSource, "db/mbr/pnpsource");
            commonIntKey.Add(ConfigAdapter.EIntKey.RevisedListNum, "db/homedatacontrol/revised_list_number");
            commonIntKey.Add(ConfigAdapter.EIntKey.DisclaimerRevise, "db/homedatacontrol/disclaimer_revised");
            commonIntKey.Add(ConfigAdapter.EIntKey.WizardAutoDetectStart, "db/eden/source/auto_detection_wizard_support");
            commonIntKey.Add(ConfigAdapter.EIntKey.AppDrmInstaller, "db/drm/appdrm_installer");
            commonIntKey.Add(ConfigAdapter.EIntKey.CisBlock, "db/comss/cisblock");
            commonIntKey.Add(ConfigAdapter.EIntKey.NeedSetupWizard, "db/boot/need_setup_wizard");
            commonIntKey.Add(ConfigAdapter.EIntKey.WebAppChanged, "memory/was/app_change");
            commonIntKey.Add(ConfigAdapter.EIntKey.ValsalinVodRunning, "memory/org.tizen.ug-mheg/running-valsalin-vod");
            commonIntKey.Add(ConfigAdapter.EIntKey.GuideShow, "memory/epg/guide_show");
            commonIntKey.Add(ConfigAdapter.EIntKey.NotiCount, "db/notification/noti_count");
            commonIntKey.Add(ConfigAdapter.EIntKey.AmbientAppStatus, "db/ambientapp/status");
            commonIntKey.Add(ConfigAdapter.EIntKey.SmartHubResetEvent, "memory/volt/smarthub_reset_event");
            commonIntKey.Add(ConfigAdapter.EIntKey.Sso, "memory/sso/view_status");
            commonIntKey.Add(ConfigAdapter.EIntKey.SsoLoginStatus, "memory/sso/login_status");
            commonIntKey.Add(ConfigAdapter.EIntKey.AngelConsole, "db/angel_console/mode");
            commonIntKey.Add(ConfigAdapter.EIntKey.PmState, "memory/pm/state");
            commonIntKey.Add(ConfigAdapter.EIntKey.SubscalerStatus, "memory/rsc_mng/subscaler_status");
            commonIntKey.Add(ConfigAdapter.EIntKey.DeletePrivateInfo, "memory/eden/hotel/delete_private_info");
            commonIntKey.Add(ConfigAdapter.EIntKey.CheckInStatus, "db/htv/customer_status");

            // Each integer key starts with no subscription. The list is created by the first
            // RegisterConfigIntChanged.
            foreach (var item in commonIntKey)
            {
                intKeyNotifier.Add(item.Key, null);
            }
        }

        /// <summary>
        /// Fills the string path table once. Some paths here also appear in the integer table, and
        /// the callback handles that overlap by checking each table.
        /// </summary>
        private void InitializeStrKey()
        {
            if(commonStrKey != null) return;
            commonStrKey = new Dictionary<ConfigAdapter.EStrKey, string>();
            commonStrKey.Add(ConfigAdapter.EStrKey.YoutubeUrl, "rtc/memory/WebApp/9Ur5IzDKqV.TizenYouTube_URL");
            commonStrKey.Add(ConfigAdapter.EStrKey.MostRecentFg, "memory/wrt/most_recent_foreground");
            commonStrKey.Add(ConfigAdapter.EStrKey.LastServiceAppResume, "memory/volt/last_service_app_resume");
            commonStrKey.Add(ConfigAdapter.EStrKey.WizardMode, "memory/wizard/wizard_mode");
            commonStrKey.Add(ConfigAdapter.EStrKey.ReceiverDevice, "memory/volume-setting/receiver-device");
            commonStrKey.Add(ConfigAdapter.EStrKey.BtDevice, "memory/volume-setting/bt-device");
            commonStrKey.Add(ConfigAdapter.EStrKey.LastServiceAppBooting, "memory/volt/last_service_app_booting");
            commonStrKey.Add(ConfigAdapter.EStrKey.LastService, "memory/volt/last_service");
            commonStrKey.Add(ConfigAdapter.EStrKey.TvviewerStatus, "memory/tv-viewer/viewer_state");
            commonStrKey.Add(ConfigAdapter.EStrKey.CurrentSource, "memory/eden/source/current_source");
            commonStrKey.Add(ConfigAdapter.EStrKey.SourceType, "memory/tvs/sourcetype");
            commonStrKey.Add(ConfigAdapter.EStrKey.AtokenState, "db/volt/rest/atoken_state");
            commonStrKey.Add(ConfigAdapter.EStrKey.MakeYourSmartHub, "db/volt/make_your_smarthub");
            commonStrKey.Add(ConfigAdapter.EStrKey.AnalogCountry, "db/system/analog_country");
            commonStrKey.Add(ConfigAdapter.EStrKey.Hdmi4DetectState, "db/source-service/detection_state_HDMI4");
            commonStrKey.Add(ConfigAdapter.EStrKey.Hdmi3DetectState, "db/source-service/detection_state_HDMI3");
            commonStrKey.Add(ConfigAdapter.EStrKey.Hdmi2DetectState, "db/source-service/detection_state_HDMI2");
            commonStrKey.Add(ConfigAdapter.EStrKey.Hdmi1DetectState, "db/source-service/detection_state_HDMI1");
            commonStrKey.Add(ConfigAdapter.EStrKey.OnTvSupport, "db/ontv/support_setting");
            commonStrKey.Add(ConfigAdapter.EStrKey.MsoConfig, "db/mw/mso_config");
            commonStrKey.Add(ConfigAdapter.EStrKey.SelectedMvpd, "db/mvpd_list/selected_mvpd");
            commonStrKey.Add(ConfigAdapter.EStrKey.LineupId, "db/mvpd_list/LineupID");
            commonStrKey.Add(ConfigAdapter.EStrKey.IpControl, "db/mvpd_list/is_ipcontrol");
            commonStrKey.Add(ConfigAdapter.EStrKey.MenuLanguage, "db/menu_widget/language");
            commonStrKey.Add(ConfigAdapter.EStrKey.SleepTimerTime, "db/menu/system/time/sleeptimer/time_t");
            commonStrKey.Add(ConfigAdapter.EStrKey.OnTimerTime, "db/menu/system/time/ontimer1/external");
            commonStrKey.Add(ConfigAdapter.EStrKey.PnpMsoName, "db/mbr/pnpmsoname");
            commonStrKey.Add(ConfigAdapter.EStrKey.RevisedList, "db/homedatacontrol/revised_list");
            commonStrKey.Add(ConfigAdapter.EStrKey.HdmiEditState, "db/eden/source/hdmi_edit_state");
            commonStrKey.Add(ConfigAdapter.EStrKey.LauncherList, "db/eden/launcher/list");
            commonStrKey.Add(ConfigAdapter.EStrKey.LastUsedLiveTv, "db/eden/last_used_livetv");
            commonStrKey.Add(ConfigAdapter.EStrKey.ModelId, "db/comss/modelid");
            commonStrKey.Add(ConfigAdapter.EStrKey.InfoLinkVersion, "db/comss/infolinkversion");
            commonStrKey.Add(ConfigAdapter.EStrKey.Duid, "db/comss/duid");
            commonStrKey.Add(ConfigAdapter.EStrKey.CountryCode, "db/comss/countrycode");
            commonStrKey.Add(ConfigAdapter.EStrKey.Atoken, "db/comss/atoken");
            commonStrKey.Add(ConfigAdapter.EStrKey.BrowserRecent, "db/browser_service/browser_recent");
            commonStrKey.Add(ConfigAdapter.EStrKey.AdMoniker, "db/adagent/ad-moniker");
            commonStrKey.Add(ConfigAdapter.EStrKey.DevelopeIp, "db/sdk/develop/ip");
            commonStrKey.Add(ConfigAdapter.EStrKey.SupportAutoDetect, "db/device-detector-service/spd_aksv_2");
            commonStrKey.Add(ConfigAdapter.EStrKey.DisclaimerAgree, "db/homedatacontrol/disclaimeragrees");
            commonStrKey.Add(ConfigAdapter.EStrKey.BtMessage, "memory/org.tizen.btapp/btapp_message");
            commonStrKey.Add(ConfigAdapter.EStrKey.AppInstall, "memory/was/app_install");
            commonStrKey.Add(ConfigAdapter.EStrKey.AppUnInstall, "memory/was/app_uninstall");
            commonStrKey.Add(ConfigAdapter.EStrKey.FirstScreenType, "db/first_screen/type");
            commonStrKey.Add(ConfigAdapter.EStrKey.AppRecentChanged, "memory/eden/apps/apps_recent_changed");
            commonStrKey.Add(ConfigAdapter.EStrKey.KindOfTVPlus, "db/mw/kind-of-tvplus");
            commonStrKey.Add(ConfigAdapter.EStrKey.MusicInfo, "db/music_service/info");
            commonStrKey.Add(ConfigAdapter.EStrKey.SpeakerID, "db/voice_engine/speaker_ID");
            commonStrKey.Add(ConfigAdapter.EStrKey.TvPlusCaller, "memory/applications/setservice_caller");
            commonStrKey.Add(ConfigAdapter.EStrKey.CloneResult, "db/eden/hotel/cloning/result");

            // Seeds the string notifier with a null entry per key, so that every mapped string key
            // can be registered.
            foreach (var item in commonStrKey)
            {
                strKeyNotifier.Add(item.Key, null);
            }
        }
    }
}
