/*
 * Keeps shared key-value state and tells registered listeners when a value changes. It has three
 * stores side by side: integers keyed by IntegerKey, strings keyed by StringKey, and objects keyed
 * by free-form strings, each with its own table of weakly held listeners. A Set call writes under
 * that store's lock, then the matching private NotifyHandler copies the live listeners under the
 * listener table's lock and calls OnChangeValue on each after releasing it. Reads give 0, an empty
 * string or null for keys never set.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Each store pairs a value dictionary with a listener dictionary, and no method holds a value
    /// lock and a listener lock at the same time.
    /// </summary>
    public sealed class Vdb : Singleton<Vdb>
    {
        /* Integger Key */
        public enum IntegerKey
        {
            /// <summary>
            /// Enum values are the dictionary keys, so two names with the same number read and
            /// write one entry and reach the same listeners.
            /// </summary>
            GuiLog = 0,
            TryMakeYourSmartHub,
            TriggerSmartHubReset,
            FocusMove,
            ChangeAppLayer,
            AutoVideoPlayPercent,
            Idle,
            DISCONNECTED_FROM_CE,
            /// <summary>
            /// SYSTEM_USAGE_STATUS is 8, and SystemState below names that same key.
            /// </summary>
            SYSTEM_USAGE_STATUS,
            // Name the home Media service (069) uses.
            CHANGE_APP_LAYER = ChangeAppLayer,
            // The remote-view state the home Sidebar service (070) sets and watches.
            RVU,
            // The name the Live TV component (008) reads the usage status by (0: idle).
            SystemState = SYSTEM_USAGE_STATUS,
            // The home mode the FirstScreen program (011) reads (0: off).
            BOOL_HOME_MODE = 20,
        }

        /* Values of SYSTEM_USAGE_STATUS: a key never set reads 0, so the system counts as idle */
        public enum UsageStatus
        {
            Idle = 0,
        }

        /* String Key */
        public enum StringKey
        {
            CallerAppId,
            AppControlData,
            AppControlReplyData,
            BixbySetFocusCompID,
            // Names the Setting package (006) uses.
            EnumVoiceUserCommand = 4,
            /// <summary>
            /// CallerAppID and CALLER_APP_ID both equal CallerAppId (0), so a value set under any
            /// of the three names is read back under the others.
            /// </summary>
            CallerAppID = CallerAppId,
            CALLER_APP_ID = CallerAppId,
            AppId = 5,
            // Names the Source component (010) uses.
            APP_CONTROL_REPLY_DATA = AppControlReplyData,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            AppData = AppControlData,
            CurrentAppControlData = AppControlData,
            FocusXPathSvi = BixbySetFocusCompID,
            /// <summary>
            /// The explicit values 4, 5 and 6 follow BixbySetFocusCompID (3), so they do not share
            /// an entry with the first four keys.
            /// </summary>
            LATEST_VIEW = 6,
        }

        /// <summary>
        /// Value stores, each locked on itself for every read and write.
        /// </summary>
        private Dictionary<StringKey, string> hashStr = new Dictionary<StringKey, string>();
        private Dictionary<IntegerKey, int> hashInt = new Dictionary<IntegerKey, int>();
        private Dictionary<string, object> hashCustom = new Dictionary<string, object>();

        /// <summary>
        /// Listener tables hold weak references, so registering does not keep a listener alive; the
        /// caller must hold it, or it silently stops being notified once collected.
        /// </summary>
        private Dictionary<StringKey, List<WeakReference<IChangeValue>>> listStrHandler = new Dictionary<StringKey, List<WeakReference<IChangeValue>>>();
        private Dictionary<IntegerKey, List<WeakReference<IChangeValue>>> listIntHandler = new Dictionary<IntegerKey, List<WeakReference<IChangeValue>>>();
        private Dictionary<string, List<WeakReference<IChangeValue>>> listStringHandler = new Dictionary<string, List<WeakReference<IChangeValue>>>();

        public void ResetOnHide()
        {
          FSLogger.DebugC("ResetOnHide");
          // Logs each stored string key before dropping all of them. Integer and custom values and
          // all listeners are kept, and no listener is told about the removal.
          lock(hashStr)
          {
            foreach(KeyValuePair<StringKey, string> kv in hashStr)
            {
              FSLogger.DebugC("  Reset Key:[%s1] Data:[%s2]", FSLogger.GetEnumName(kv.Key), kv.Value);
            }

            hashStr.Clear();
          }
        }

        /// <summary>
        /// [CoBA Core] Store value to the Vdb
        /// 하나의 Key는 하나의 Value만 가진다. 해당 Key에 값을 저장할 때 이미 값이 존재하는 경우 값을 덮어쓴다.
        /// </summary>
        /// <param name="key">key of Vdb, defined in Vdb.IntegerKey</param>
        /// <param name="value">value to store in Vdb (integer value)</param>
        public void Set(IntegerKey key, int value)
        {
            FSLogger.DebugC("SET INT KEY:%s1, value:%d1", value, FSLogger.GetEnumName(key));
            bool isChangeValue = false;
            lock (hashInt)
            {
                // A first write counts as a change even when the value is 0. For example,
                // Set(Idle, 1) called twice notifies once, and Set(Idle, 0) on a fresh key also
                // notifies.
                if (!hashInt.ContainsKey(key))
                {
                    hashInt[key] = value;
                    isChangeValue = true;
                }
                else
                {
                    if(hashInt[key] != value)
                    {
                        hashInt[key] = value;
                        isChangeValue = true;
                    }
                }
            }

            // Notifying after the lock is released means hashInt is not held while listener code
            // runs.
            if(isChangeValue)
                NotifyHandler(key, value);
        }

        /// <summary>
        /// [CoBA Core] Store value to the Vdb
        /// 하나의 Key는 하나의 Value만 가진다. 해당 Key에 값을 저장할 때 이미 값이 존재하는 경우 값을 덮어쓴다.
        /// </summary>
        /// <param name="key">key of Vdb, defined in Vdb.StringKey</param>
        /// <param name="value">value to store in Vdb (state value)</param>
        public void Set(StringKey key, string value)
        {
            FSLogger.DebugC("SET STRING KEY:%s1, value:%s2", FSLogger.GetEnumName(key), value);
            // Unlike the integer overload, nothing is compared, so listeners are notified on every
            // call, even when the same string is stored again.
            lock (hashStr)
            {
                if (!hashStr.ContainsKey(key))
                {
                    hashStr[key] = value;
                }
                else
                {
                    hashStr[key] = value;
                }
            }
            NotifyHandler(key, value);
        }

        /// <summary>
        /// [CoBA Core] Retreive stored Value from the Vdb
        /// </summary>
        /// <param name="key"> key of Vdb, defined in Vdb.StringKey</param>
        /// <returns> string value of key</returns>
        public string Data(StringKey key)
        {
            lock (hashStr)
            {
                if (hashStr.ContainsKey(key))
                {
                    return hashStr[key];
                }

                // An unset key reads the same as a key set to the empty string.
                return "";
            }
        }

        /// <summary>
        /// [CoBA Core] Retreive stored Value from the Vdb
        /// </summary>
        /// <param name="key">key of Vdb, defined in Vdb.IntegerKey</param>
        /// <returns>int value of key</returns>
        public int Data(IntegerKey key)
        {
            lock (hashInt)
            {
                if (hashInt.ContainsKey(key))
                {
                    return hashInt[key];
                }

                // An unset key reads 0, the same as a key set to 0.
                return 0;
            }
        }

        public void SetCustomKey(string key, object value)
        {
            FSLogger.DebugC("SET CUSTOM KEY:%s1, value:%s2", key, value.ToString());

            bool isChangeValue = false;
            lock (hashCustom)
            {
                if (!hashCustom.ContainsKey(key))
                {
                    hashCustom[key] = value;
                    isChangeValue = true;
                }
                else
                {
                    // Because hashCustom holds object, != compares references. Passing 1 twice
                    // boxes two separate objects, so each call notifies, while passing the same
                    // instance again does not.
                    if(hashCustom[key] != value)
                    {
                        hashCustom[key] = value;
                        isChangeValue = true;
                    }
                }
            }
            if(isChangeValue)
                NotifyHandler(key, value);
        }

        public object DataCustomKey(string key)
        {
            // Returning early avoids Dictionary's exception on a null key. An empty key reads null
            // here even if SetCustomKey stored a value under it.
            if (string.IsNullOrEmpty(key))
                return null;

            lock (hashCustom)
            {
                if (hashCustom.ContainsKey(key))
                {
                    return hashCustom[key];
                }
                return null;
            }
        }

        public void RegisterListener(IntegerKey key, IChangeValue listener)
        {
            lock (listIntHandler)
            {
                if (!listIntHandler.ContainsKey(key))
                {
                    // Lists are created on first registration and are never removed, even after
                    // they empty out.
                    listIntHandler.Add(key, new List<WeakReference<IChangeValue>>());
                }

                // There is no duplicate check, so a listener registered twice is called twice for
                // each change.
                listIntHandler[key].Add(new WeakReference<IChangeValue>(listener));
            }
        }

        public void RegisterListener(StringKey key, IChangeValue listener)
        {
            lock (listStrHandler)
            {
                if (!listStrHandler.ContainsKey(key))
                {
                    listStrHandler.Add(key, new List<WeakReference<IChangeValue>>());
                }

                listStrHandler[key].Add(new WeakReference<IChangeValue>(listener));
            }
        }
        public void RegisterListener(string key, IChangeValue listener)
        {
            lock (listStringHandler)
            {
                if (!listStringHandler.ContainsKey(key))
                {
                    listStringHandler.Add(key, new List<WeakReference<IChangeValue>>());
                }

                listStringHandler[key].Add(new WeakReference<IChangeValue>(listener));
            }
        }

        public void UnregisterListener(IntegerKey key, IChangeValue listener)
        {
            lock (listIntHandler)
            {
                if (listIntHandler.ContainsKey(key))
                {
                    // Removes entries whose Get() matches the listener, then prunes entries whose
                    // target has been collected. Pruning happens only here, not when notifying.
                    listIntHandler[key].RemoveAll(item => item.Get() == listener);
                    listIntHandler[key].RemoveAll(item => item.Get() == null);
                }
            }
        }

        public void UnregisterListener(StringKey key, IChangeValue listener)
        {
            lock (listStrHandler)
            {
                if (listStrHandler.ContainsKey(key))
                {
                    listStrHandler[key].RemoveAll(item => item.Get() == listener);
                    listStrHandler[key].RemoveAll(item => item.Get() == null);
                }
            }
        }
        public void UnregisterListener(string key, IChangeValue listener)
        {
            lock (listStringHandler)
            {
                if (listStringHandler.ContainsKey(key))
                {
                    listStringHandler[key].RemoveAll(item => item.Get() == listener);
                    listStringHandler[key].RemoveAll(item => item.Get() == null);
                }
            }
        }

        private void NotifyHandler(IntegerKey key, int value)
        {
            List<IChangeValue> targets = null;
            lock (listIntHandler)
            {
                if (!listIntHandler.ContainsKey(key))
                {
                    return;
                }

                // A fresh snapshot of the live targets lets callbacks run without the table lock.
                // A listener that registers or unregisters during a callback changes the table,
                // not this loop.
                targets = new List<IChangeValue>();
                foreach (WeakReference<IChangeValue> weakRef in listIntHandler[key])
                {
                    IChangeValue target = null;
                    weakRef.TryGetTarget(out target);
                    if (target != null)
                        targets.Add(target);
                }
            }

            // CheckTime wraps the whole loop and is labelled with the key and value. An exception
            // from one listener ends the loop, so later listeners miss that change.
            using (new CheckTime(string.Format("NotifyHandler:{0}, {1}", key, value)))
            {
                foreach (IChangeValue item in targets)
                {
                    item.OnChangeValue(key, value);
                }
            }
        }

        private void NotifyHandler(StringKey key, string value)
        {
            List<IChangeValue> targets = null;
            lock (listStrHandler)
            {
                if (!listStrHandler.ContainsKey(key))
                {
                    return;
                }

                // Same snapshot-then-call pattern as the integer overload, using listStrHandler.
                targets = new List<IChangeValue>();
                foreach (WeakReference<IChangeValue> weakRef in listStrHandler[key])
                {
                    IChangeValue target = null;
                    weakRef.TryGetTarget(out target);
                    if (target != null)
                        targets.Add(target);
                }
            }

            using (new CheckTime(string.Format("NotifyHandler:{0}, {1}", key, value)))
            {
                foreach (IChangeValue item in targets)
                {
                    // Each listener gets the string as stored, which may be null if Set was given
                    // null.
                    item.OnChangeValue(key, value);
                }
            }
        }

        private void NotifyHandler(string key, object value)
        {
            List<IChangeValue> targets = null;
            lock (listStringHandler)
            {
                if (!listStringHandler.ContainsKey(key))
                {
                    return;
                }

                // Custom keys use the Dictionary's default string comparison, so "Key" and "key"
                // have separate listener lists.
                targets = new List<IChangeValue>();
                foreach (WeakReference<IChangeValue> weakRef in listStringHandler[key])
                {
                    IChangeValue target = null;
                    weakRef.TryGetTarget(out target);
                    if (target != null)
                        targets.Add(target);
                }
            }

            // The object's ToString text only goes into the timing label; listeners receive the
            // stored object itself.
            using (new CheckTime(string.Format("NotifyHandler:{0}, {1}", key, value)))
            {
                foreach (IChangeValue item in targets)
                {
                    item.OnChangeValue(key, value);
                }
            }
        }
    }
}
