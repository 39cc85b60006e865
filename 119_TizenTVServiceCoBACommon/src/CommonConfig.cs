/*
 * Keeps three fixed tables that map bool, int and string enum keys to vconf paths, and wraps vconf
 * reads, writes and change subscriptions for those keys, plus parallel methods that take a raw
 * vconf path instead of an enum key. The constructor fills the three tables on separate
 * thread-pool tasks and blocks on a semaphore until each task has signalled. Listener lists hold
 * weak references, and a null list marks a key that nobody has registered for yet; the first
 * registration subscribes a shared vconf callback. On a change, the callback finds the matching
 * key by its path, copies the live listeners under the caller-supplied lock, and calls OnChange on
 * that copy after releasing the lock.
 */
using Tizen.TV.System;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// State falls into two halves. The enum-keyed half (commonXKey, xKeyNotifier, registeredXKey)
    /// has key sets fixed at construction. The path-keyed additional notifiers grow as
    /// registrations arrive. Both halves take the same autolock when they snapshot listeners before
    /// a notification.
    /// </summary>
    internal sealed class CommonConfig
    {
        /// <summary>
        /// Maps each bool enum key to its vconf path. It is null until the InitializeBoolKey task
        /// assigns it and is complete once the constructor returns. Get and Set return false for an
        /// enum value that has no entry here. Register checks boolKeyNotifier instead, which is
        /// seeded with exactly these keys.
        /// </summary>
        private Dictionary<FSConfigAdapter.BoolKey, string> commonBoolKey = null;
        /// <summary>
        /// Int counterpart of commonBoolKey, filled by InitializeIntKey; its paths may also appear
        /// in the bool or string table.
        /// </summary>
        private Dictionary<FSConfigAdapter.IntKey, string> commonIntKey = null;
        /// <summary>
        /// String counterpart of commonBoolKey, filled by InitializeStrKey.
        /// </summary>
        private Dictionary<FSConfigAdapter.StrKey, string> commonStrKey = null;

        /// <summary>
        /// Holds listener lists per bool key. InitializeBoolKey seeds one entry with a null value
        /// for each mapped key, and the first registration replaces null with a list. No shown code
        /// sets a list back to null, so an emptied list stays in place. A key missing from this
        /// dictionary is unknown, and Register and Unregister return false for it.
        /// </summary>
        private Dictionary<FSConfigAdapter.BoolKey, List<WeakReference<IConfigBoolListener>>> boolKeyNotifier
            = new Dictionary<FSConfigAdapter.BoolKey, List<WeakReference<IConfigBoolListener>>>();
        /// <summary>
        /// Same layout as boolKeyNotifier, for int keys; these listeners receive the raw int value
        /// from the vconf node.
        /// </summary>
        private Dictionary<FSConfigAdapter.IntKey, List<WeakReference<IConfigIntListener>>> intKeyNotifier
            = new Dictionary<FSConfigAdapter.IntKey, List<WeakReference<IConfigIntListener>>>();
        /// <summary>
        /// Same layout, for string keys; these listeners receive the value converted from the
        /// node's native ANSI string pointer.
        /// </summary>
        private Dictionary<FSConfigAdapter.StrKey, List<WeakReference<IConfigStrListener>>> strKeyNotifier
            = new Dictionary<FSConfigAdapter.StrKey, List<WeakReference<IConfigStrListener>>>();
        /// <summary>
        /// Lists the bool keys for which Vconf.NotifyKeyChanged returned 0, that is, the keys
        /// actually subscribed to OnVconfCallBack. It stops a second subscription for the same key
        /// and also serves as the lock object around the subscribe step. A key whose subscription
        /// failed is not added.
        /// </summary>
        private List<FSConfigAdapter.BoolKey> registeredBoolKey
            = new List<FSConfigAdapter.BoolKey>();
        /// <summary>
        /// Int equivalent of registeredBoolKey, used and locked the same way in
        /// RegisterConfigIntChanged.
        /// </summary>
        private List<FSConfigAdapter.IntKey> registeredIntKey
            = new List<FSConfigAdapter.IntKey>();
        /// <summary>
        /// String equivalent of registeredBoolKey, used and locked the same way in
        /// RegisterConfigStrChanged.
        /// </summary>
        private List<FSConfigAdapter.StrKey> registeredStrKey
            = new List<FSConfigAdapter.StrKey>();

        /// <summary>
        /// Lock object passed in by the owner, so it is shared with anything else the owner locks
        /// on it. Here it guards the creation and growth of the enum-key listener lists and every
        /// snapshot taken before listeners are called.
        /// </summary>
        private object autolock = null;

        /// <summary>
        /// Holds bool listener lists keyed by raw vconf path. Unlike the enum tables, nothing is
        /// seeded here. Register adds a path with a null value on first use and replaces null with
        /// a list once that path is subscribed, so any path string is accepted.
        /// </summary>
        private Dictionary<string, List<WeakReference<IAdditionalConfigBoolListener>>> additionalBoolKeyNotifier
            = new Dictionary<string, List<WeakReference<IAdditionalConfigBoolListener>>>();
        /// <summary>
        /// Int equivalent of additionalBoolKeyNotifier, keyed by raw path and filled lazily by the
        /// path-based RegisterConfigIntChanged.
        /// </summary>
        private Dictionary<string, List<WeakReference<IAdditionalConfigIntListener>>> additionalIntKeyNotifier
            = new Dictionary<string, List<WeakReference<IAdditionalConfigIntListener>>>();
        /// <summary>
        /// String equivalent of additionalBoolKeyNotifier, keyed by raw path and filled lazily by
        /// the path-based RegisterConfigStrChanged.
        /// </summary>
        private Dictionary<string, List<WeakReference<IAdditionalConfigStrListener>>> additionalStrKeyNotifier
            = new Dictionary<string, List<WeakReference<IAdditionalConfigStrListener>>>();

        /// <summary>
        /// Stores the shared lock and returns only after all three enum tables and their seeded
        /// notifier entries exist. Callers can therefore use any Get, Set or Register method right
        /// away. The calling thread stays blocked for as long as the slowest of the three fill
        /// tasks takes.
        /// </summary>
        public CommonConfig(object autolock)
        {
            this.autolock = autolock;

            // The initial count is 0, so each WaitOne blocks until a task releases. The maximum of
            // 5 leaves room above the three releases, so no Release exceeds the limit. Each
            // Initialize method starts its task and returns at once, so the three tables are built
            // at the same time.
            var sem = new System.Threading.Semaphore(0, 5);
            InitializeBoolKey(sem);
            InitializeIntKey(sem);
            InitializeStrKey(sem);

            // Three waits match the three releases, one per Initialize task, and the order in
            // which the tasks finish does not matter. With one wait dropped, the constructor could
            // return while a table is still null, and the Get or Set methods would then throw on
            // ContainsKey.
            sem.WaitOne();
            sem.WaitOne();
            sem.WaitOne();
            // Disposed only after the third wait has returned, by which point each task has
            // already made its single Release call.
            sem.Dispose();
        }

        #region Common key

        #region Bool
        /// <summary>
        /// Reads a bool through the path mapped to key. It returns false with value false when the
        /// key has no mapping or when vconf reports a nonzero error, and returns true with the
        /// stored value otherwise. For example, an unmapped key logs its enum name and yields
        /// (false, false) without reaching vconf.
        /// </summary>
        public bool GetConfigBool(FSConfigAdapter.BoolKey key, out bool value)
        {
            // Assigned first so the out parameter has a defined value on the early return for an
            // unmapped key.
            value = false;

            if (!commonBoolKey.ContainsKey(key))
            {
                FSLogger.DebugC($"Can't find the commonBoolKey: {FSLogger.GetEnumName(key)}");
                return false;
            }
            // Success is decided by the result code, not by value: any nonzero code counts as
            // failure and is logged together with the path.
            int error = Vconf.GetBool(commonBoolKey[key], out value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.GetBool error. ret: {error} /key: {commonBoolKey[key]}");
                return false;
            }
            FSLogger.DebugC($"GetConfigBool key: {commonBoolKey[key]} / value: {(value ? "T" : "F")}");

            return true;
        }

        /// <summary>
        /// Writes a bool to the mapped path. It returns false when the key is unmapped or when
        /// Vconf.SetBool returns a nonzero code, and true after a successful write.
        /// </summary>
        public bool SetConfigBool(FSConfigAdapter.BoolKey key, bool value)
        {
            if (!commonBoolKey.ContainsKey(key))
            {
                FSLogger.DebugC($"Can't find the commonBoolKey: {FSLogger.GetEnumName(key)}");
                return false;
            }
            int error = Vconf.SetBool(commonBoolKey[key], value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.SetBool error. ret: {error} /key: {commonBoolKey[key]}");
                return false;
            }
            FSLogger.DebugC($"SetConfigBool key: {commonBoolKey[key]} / value: {(value ? "T" : "F")}");

            return true;
        }

        /// <summary>
        /// Adds handler as a weak listener for key. It returns false only for a key absent from
        /// boolKeyNotifier; past that check it returns true whether or not the vconf subscription
        /// succeeded. The first registration for a key subscribes OnVconfCallBack, and later ones
        /// only append to the list.
        /// </summary>
        public bool RegisterConfigBoolChanged(FSConfigAdapter.BoolKey key, IConfigBoolListener handler)
        {
            FSLogger.DebugC($"RegisterConfigBoolChanged key: {FSLogger.GetEnumName(key)}");

            // This check runs outside autolock. It only reads a dictionary whose key set is not
            // changed after the constructor has finished.
            if (!boolKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            lock (autolock)
            {
                // A null list means nobody has registered for key yet. The test and the
                // replacement both happen inside autolock, so two concurrent first registrations
                // cannot each create a list and drop the other's handler.
                if (boolKeyNotifier[key] == null)
                {
                    lock (registeredBoolKey)
                    {
                        FSLogger.DebugC("Register External Package Handler");
                        //모든 handler 대응가능한 official callback 추가, external 등록 실패시에도 list 값은 추가.
                        if (!registeredBoolKey.Contains(key))
                        {
                            // OnVconfCallBack is the single callback for every bool, int and
                            // string enum key. It works out which enum key changed from the path
                            // in the native node, so IntPtr.Zero is passed as user data. A result
                            // of 0 means the subscription took effect.
                            if (Vconf.NotifyKeyChanged(commonBoolKey[key], OnVconfCallBack, IntPtr.Zero) == 0)
                            {
                                registeredBoolKey.Add(key);
                            }
                        }
                    }
                    // Because this list replaces the null marker even after a failed subscription,
                    // this block never runs again for key. Later registrations therefore do not
                    // retry the vconf subscription.
                    boolKeyNotifier[key] = new List<WeakReference<IConfigBoolListener>>();
                }
                // Stored as a weak reference, so a collected handler is simply skipped when
                // notifications go out. The caller must keep its own reference alive. Registering
                // the same handler twice creates two entries, and each receives OnChange.
                boolKeyNotifier[key].Add(new WeakReference<IConfigBoolListener>(handler));
            }

            return true;
        }

        /// <summary>
        /// Removes handler from key's list. It returns false for an unknown key or one that nobody
        /// ever registered for, and true otherwise, even when handler was not in the list. The
        /// vconf subscription is kept and the emptied list stays, so a later Register appends to it
        /// directly.
        /// </summary>
        public bool UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey key, IConfigBoolListener handler)
        {
            FSLogger.DebugC($"UnregisterConfigBoolChanged key: {FSLogger.GetEnumName(key)}" );
            if (!boolKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            else if (boolKeyNotifier[key] == null)
            {
                FSLogger.DebugC("boolKeyNotifier already null!!");
                return false;
            }
            lock (autolock)
            {
                // Removes every entry whose Ext.Get result equals handler by reference, including
                // duplicates left by repeated registration.
                boolKeyNotifier[key].RemoveAll(item => Ext.Get(item) == handler);
                // Also drops entries whose targets have been collected. The notify methods skip
                // such entries but leave them in the list, so Unregister is where they get
                // trimmed.
                boolKeyNotifier[key].RemoveAll(item => Ext.Get(item) == null);
            }

            return true;
        }
        #endregion

        #region Int
        /// <summary>
        /// Int version of GetConfigBool: value is 0 and the result is false when the key is
        /// unmapped or Vconf.GetInt returns a nonzero code.
        /// </summary>
        public bool GetConfigInt(FSConfigAdapter.IntKey key, out int value)
        {
            value = 0;

            if (!commonIntKey.ContainsKey(key))
            {
                FSLogger.DebugC($"Can't find the commonIntKey: {FSLogger.GetEnumName(key)}");
                return false;
            }

            // As in the bool getter, only the result code decides success; the logged line pairs
            // the path with the value read.
            int error = Vconf.GetInt(commonIntKey[key], out value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.GetInt error. ret: {error} /key: {commonIntKey[key]}");
                return false;
            }
            FSLogger.DebugC($"GetConfigInt key: {commonIntKey[key]} / value: {value}");

            return true;
        }

        /// <summary>
        /// Int version of SetConfigBool: returns false for an unmapped key or a nonzero code from
        /// Vconf.SetInt, and true otherwise.
        /// </summary>
        public bool SetConfigInt(FSConfigAdapter.IntKey key, int value)
        {
            if (!commonIntKey.ContainsKey(key))
            {
                FSLogger.DebugC("Can't find the commonIntKey: " + FSLogger.GetEnumName(key));
                return false;
            }

            int error = Vconf.SetInt(commonIntKey[key], value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.SetInt error. ret: {error} /key: {commonIntKey[key]}");
                return false;
            }
            FSLogger.DebugC($"SetConfigInt key: {commonIntKey[key]} / value: {value}");

            return true;
        }

        /// <summary>
        /// Follows the same flow as RegisterConfigBoolChanged, over intKeyNotifier and
        /// registeredIntKey. It returns false only for a key that has no seeded entry.
        /// </summary>
        public bool RegisterConfigIntChanged(FSConfigAdapter.IntKey key, IConfigIntListener handler)
        {
            FSLogger.DebugC($"RegisterConfigIntChanged key: {FSLogger.GetEnumName(key)}");

            if (!intKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            lock (autolock)
            {
                if (intKeyNotifier[key] == null)
                {
                    lock (registeredIntKey)
                    {
                        FSLogger.DebugC("Register External Package Handler");
                        //모든 handler 대응가능한 official callback 추가, external 등록 실패시에도 list 값은 추가.
                        if (!registeredIntKey.Contains(key))
                        {
                            // Subscribes the int path to the shared OnVconfCallBack, which then
                            // checks all three tables by path; a path that also appears in another
                            // table is dispatched to each table that has listeners.
                            if (Vconf.NotifyKeyChanged(commonIntKey[key], OnVconfCallBack, IntPtr.Zero) == 0)
                            {
                                registeredIntKey.Add(key);
                            }
                        }
                    }
                    intKeyNotifier[key] = new List<WeakReference<IConfigIntListener>>();
                }
                // Weak entry, as in the bool list; duplicates are allowed and each receives
                // OnChange.
                intKeyNotifier[key].Add(new WeakReference<IConfigIntListener>(handler));
            }
            return true;
        }

        /// <summary>
        /// Same rules as UnregisterConfigBoolChanged: false for an unknown or never-registered key,
        /// true otherwise, with the subscription kept.
        /// </summary>
        public bool UnregisterConfigIntChanged(FSConfigAdapter.IntKey key, IConfigIntListener handler)
        {
            FSLogger.DebugC($"UnregisterConfigIntChanged key: {FSLogger.GetEnumName(key)}");
            if (!intKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            else if (intKeyNotifier[key] == null)
            {
                FSLogger.DebugC("intKeyNotifier already null!!");
                return false;
            }
            lock (autolock)
            {
                intKeyNotifier[key].RemoveAll(item => Ext.Get(item) == handler);
                intKeyNotifier[key].RemoveAll(item => Ext.Get(item) == null);
            }
            return true;
        }
        #endregion

        #region String
        /// <summary>
        /// Reads a string. An unmapped key returns false with value "". A vconf failure returns
        /// false with value null, because the GetString result is kept as it is. Callers therefore
        /// see two different failure values depending on the cause.
        /// </summary>
        public bool GetConfigStr(FSConfigAdapter.StrKey key, out string value)
        {
            value = "";

            if (!commonStrKey.ContainsKey(key))
            {
                FSLogger.DebugC($"Can't find the commonStrKey: {FSLogger.GetEnumName(key)}");
                return false;
            }

            // Vconf.GetString gives no separate error code here, so a null result is the only
            // failure signal checked.
            value = Vconf.GetString(commonStrKey[key]);
            if (value == null)
            {
                FSLogger.DebugC($"[GetString Fail] GetConfigStr key: {commonStrKey[key]}");
                return false;
            }
            FSLogger.DebugC($"GetConfigStr key: {commonStrKey[key]} / value: {value}");

            return true;
        }

        /// <summary>
        /// Returns false for an unmapped key or a nonzero code from Vconf.SetString. On failure,
        /// the value is written to the debug log together with the path.
        /// </summary>
        public bool SetConfigStr(FSConfigAdapter.StrKey key, string value)
        {
            if (!commonStrKey.ContainsKey(key))
            {
                FSLogger.DebugC($"Can't find the commonStrKey: {FSLogger.GetEnumName(key)}" );
                return false;
            }

            int error = Vconf.SetString(commonStrKey[key], value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.SetString error. ret: {error} /key: {commonStrKey[key]}, value:{value}");
                return false;
            }
            FSLogger.DebugC($"SetConfigStr key: {commonStrKey[key]} / value: {value}");

            return true;
        }

        /// <summary>
        /// Follows the same flow as RegisterConfigBoolChanged, over strKeyNotifier and
        /// registeredStrKey.
        /// </summary>
        public bool RegisterConfigStrChanged(FSConfigAdapter.StrKey key, IConfigStrListener handler)
        {
            FSLogger.DebugC($"RegisterConfigStrChanged key: {FSLogger.GetEnumName(key)}");
            if (!strKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            lock (autolock)
            {
                if (strKeyNotifier[key] == null)
                {
                    lock (registeredStrKey)
                    {
                        FSLogger.DebugC("Register External Package Handler");
                        //모든 handler 대응가능한 official callback 추가, external 등록 실패시에도 list 값은 추가.
                        if (!registeredStrKey.Contains(key))
                        {
                            // Uses the same shared callback as the bool and int keys.
                            // db/system/analog_country is mapped in both the int and string tables
                            // and is reached through each table that has listeners for it.
                            if (Vconf.NotifyKeyChanged(commonStrKey[key], OnVconfCallBack, IntPtr.Zero) == 0)
                            {
                                registeredStrKey.Add(key);
                            }
                        }
                    }
                    strKeyNotifier[key] = new List<WeakReference<IConfigStrListener>>();
                }
                // Weak entry; the caller keeps the listener alive.
                strKeyNotifier[key].Add(new WeakReference<IConfigStrListener>(handler));
            }
            return true;
        }

        /// <summary>
        /// Same rules as UnregisterConfigBoolChanged, applied to strKeyNotifier.
        /// </summary>
        public bool UnregisterConfigStrChanged(FSConfigAdapter.StrKey key, IConfigStrListener handler)
        {
            FSLogger.DebugC($"UnregisterConfigStrChanged key: {FSLogger.GetEnumName(key)}");
            if (!strKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            else if (strKeyNotifier[key] == null)
            {
                FSLogger.DebugC("strKeyNotifier already null!!");
                return false;
            }
            lock (autolock)
            {
                strKeyNotifier[key].RemoveAll(item => Ext.Get(item) == handler);
                strKeyNotifier[key].RemoveAll(item => Ext.Get(item) == null);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Native vconf callback shared by all enum keys. It reads the changed path from the node
        /// and checks the three tables independently, so one change can notify bool, int and string
        /// listeners in turn. A table is used only when it holds a key for this path whose listener
        /// list is non-null.
        /// </summary>
        public void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            FSLogger.DebugC("OnVconfCallBack");
            try
            {
                // Copies the native VconfKeyNode that node points to into a managed struct. Its
                // keyname field is an ANSI string pointer, converted on the next line.
                VconfKeyNode keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
                string changedKey = Marshal.PtrToStringAnsi(keyNode.keyname);
                FSLogger.DebugC($"keyNode name: {changedKey}");
                // A path mapped in two maps (running-valsalin-vod is in the bool and int maps,
                // db/system/analog_country in the int and string maps) reaches each map whose
                // matching key has subscribed listeners.
                if (commonBoolKey.Any(pair => pair.Value == changedKey && boolKeyNotifier[pair.Key] != null))
                {
                    FSLogger.DebugC("commonBoolKey.ContainsValue");
                    // Repeats the Any predicate to fetch the enum key itself. If two bool keys
                    // shared a path, only the first in dictionary enumeration order would be
                    // notified; the shown bool table uses distinct paths.
                    var q = commonBoolKey.First(pair => pair.Value == changedKey && boolKeyNotifier[pair.Key] != null).Key;
                    FSLogger.DebugC($"commonBoolKey.matchKey: {FSLogger.GetEnumName(q)}");
                    // The bool node value arrives as an int field and is passed on as int; the
                    // bool overload of NotifyKeyChanged maps nonzero to true.
                    NotifyKeyChanged(q, keyNode.boolValue);
                }
                if (commonIntKey.Any(pair => pair.Value == changedKey && intKeyNotifier[pair.Key] != null))
                {
                    FSLogger.DebugC("commonIntKey.ContainsValue");
                    var q = commonIntKey.First(pair => pair.Value == changedKey && intKeyNotifier[pair.Key] != null).Key;
                    FSLogger.DebugC($"commonIntKey.matchKey: {FSLogger.GetEnumName(q)}");
                    // intValue is passed unchanged to the int listeners.
                    NotifyKeyChanged(q, keyNode.intValue);
                }
                if (commonStrKey.Any(pair => pair.Value == changedKey && strKeyNotifier[pair.Key] != null))
                {
                    FSLogger.DebugC("commonStrKey.ContainsValue");
                    var q = commonStrKey.First(pair => pair.Value == changedKey && strKeyNotifier[pair.Key] != null).Key;
                    FSLogger.DebugC($"commonIntKey.matchKey: {FSLogger.GetEnumName(q)}");
                    // The native string pointer is converted here, before the listeners are
                    // notified; a zero pointer gives null.
                    NotifyKeyChanged(q, Marshal.PtrToStringAnsi(keyNode.strValue));
                }
            }
            catch (Exception e)
            {
                // Any exception, including one thrown by a listener's OnChange, is logged and does
                // not leave this callback. A throw ends dispatch for this change, so later
                // listeners and later tables in the sequence are not called.
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Notifies bool listeners. The null check and the snapshot each take autolock separately,
        /// and then each OnChange runs with the lock released. Copying first means the list is not
        /// being enumerated if a listener registers or unregisters from inside OnChange, and
        /// listener work does not hold other threads waiting on autolock.
        /// </summary>
        private void NotifyKeyChanged(FSConfigAdapter.BoolKey changedKey, int changedValue)
        {
            lock (autolock)
            {
                if (boolKeyNotifier[changedKey] == null)
                {
                    FSLogger.DebugC($"There is no registered notifier. [{FSLogger.GetEnumName(changedKey)}]");
                    return;
                }
            }
            FSLogger.DebugC($"NotifyKeyChanged: changedValue {changedValue}");
            // Nonzero means true: 1 becomes true, 0 becomes false, and any other nonzero value
            // such as 2 also becomes true.
            bool value = changedValue != 0;

            List<IConfigBoolListener> temp = new List<IConfigBoolListener>();
            lock (autolock)
            {
                // Collected targets are left out of temp but stay in the list until an Unregister
                // call trims them.
                foreach (var i in boolKeyNotifier[changedKey])
                {
                    IConfigBoolListener t = null;
                    i.TryGetTarget(out t);
                    if (t != null)
                    {
                        temp.Add(t);
                    }
                }
            }
            foreach (var i in temp)
            {
                // Each call sits in its own CheckTime scope, labelled with the listener type's
                // name and module and disposed as soon as OnChange returns.
                using (new CheckTime($"NotifyKeyChanged : {i.GetType().Name}/ {i.GetType().Module}"))
                {
                    i.OnChange(changedKey, value);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the bool overload: a null check under the lock, a snapshot
        /// under the lock, then calls outside it; the int value is passed unchanged.
        /// </summary>
        private void NotifyKeyChanged(FSConfigAdapter.IntKey changedKey, int changedValue)
        {
            lock (autolock)
            {
                if (intKeyNotifier[changedKey] == null)
                {
                    FSLogger.DebugC($"There is no registered notifier. [{FSLogger.GetEnumName(changedKey)}]");
                    return;
                }
            }
            FSLogger.DebugC($"NotifyKeyChanged: changedValue {changedValue}");
            List<IConfigIntListener> temp = new List<IConfigIntListener>();
            lock (autolock)
            {
                // The snapshot holds only live targets, so the calls below cannot see a list
                // changed by a concurrent Register or Unregister.
                foreach (var i in intKeyNotifier[changedKey])
                {
                    IConfigIntListener t = null;
                    i.TryGetTarget(out t);
                    if (t != null)
                    {
                        temp.Add(t);
                    }
                }
            }
            foreach (var i in temp)
            {
                using (new CheckTime($"NotifyKeyChanged : {i.GetType().Name}/ {i.GetType().Module}"))
                {
                    i.OnChange(changedKey, changedValue);
                }
            }
        }

        /// <summary>
        /// Same pattern for string listeners; changedValue may be null when the node's string
        /// pointer was zero.
        /// </summary>
        private void NotifyKeyChanged(FSConfigAdapter.StrKey changedKey, string changedValue)
        {
            lock (autolock)
            {
                if (strKeyNotifier[changedKey] == null)
                {
                    FSLogger.DebugC($"There is no registered notifier. [{FSLogger.GetEnumName(changedKey)}]");
                    return;
                }
            }
            FSLogger.DebugC($"NotifyKeyChanged: changedValue {changedValue}");
            List<IConfigStrListener> temp = new List<IConfigStrListener>();
            lock (autolock)
            {
                foreach (var i in strKeyNotifier[changedKey])
                {
                    IConfigStrListener t = null;
                    i.TryGetTarget(out t);
                    if (t != null)
                    {
                        temp.Add(t);
                    }
                }
            }
            foreach (var i in temp)
            {
                using (new CheckTime($"NotifyKeyChanged : {i.GetType().Name}/ {i.GetType().Module}"))
                {
                    i.OnChange(changedKey, changedValue);
                }
            }
        }

        #endregion

        #region Additional Key

        #region Bool
        /// <summary>
        /// Path-based read with no table lookup, so any path string goes straight to vconf and only
        /// its error code can fail the call. value stays false on failure.
        /// </summary>
        public bool GetConfigBool(string key, out bool value)
        {
            FSLogger.DebugC($"GetConfigBool key: {key}" );
            value = false;

            int error = Vconf.GetBool(key, out value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.GetBool error. ret: {error} /key: {key}");
                return false;
            }
            FSLogger.DebugC($"GetConfigBool key: {key} / value: {(value ? "T" : "F")}");

            return true;
        }

        /// <summary>
        /// Path-based write; it returns false only on a nonzero code from Vconf.SetBool.
        /// </summary>
        public bool SetConfigBool(string key, bool value)
        {
            FSLogger.DebugC($"SetConfigBool key: {key} / value: {(value ? "T" : "F")}" );
            int error = Vconf.SetBool(key, value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.SetBool error. ret: {error} /key: {key}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Registers a bool listener for any vconf path. Unlike the int and string versions, a
        /// failed subscription returns false without adding the handler. The path's entry then
        /// stays null, so the next call tries to subscribe again. Returns true once the handler is
        /// in the list.
        /// </summary>
        public bool RegisterConfigBoolChanged(string key, IAdditionalConfigBoolListener handler)
        {
            FSLogger.DebugC($"RegisterConfigBoolChanged key: {key}");

            if (!additionalBoolKeyNotifier.ContainsKey(key))
            {
                FSLogger.DebugC($"notifier does not contain key!!");
                // A new path gets a null entry first, so the null branch below handles both a new
                // path and one whose earlier subscription failed.
                additionalBoolKeyNotifier.Add(key, null);
            }
            if (additionalBoolKeyNotifier[key] == null)
            {
                FSLogger.DebugC($"Register External Package Handler");
                // Subscribes OnAdditionalVconfCallBack, which dispatches by path string rather
                // than by enum key.
                if (Vconf.NotifyKeyChanged(key, OnAdditionalVconfCallBack, IntPtr.Zero) != 0)
                {
                    FSLogger.DebugC("NotifyKeyChanged failed");

                    return false;
                }
                additionalBoolKeyNotifier[key] = new List<WeakReference<IAdditionalConfigBoolListener>>();
            }

            // Weak reference, as in the enum lists, so the caller must keep its own strong
            // reference.
            additionalBoolKeyNotifier[key].Add(new WeakReference<IAdditionalConfigBoolListener>(handler));

            return true;
        }

        /// <summary>
        /// Removes handler and any collected entries from the path's list. It returns false for a
        /// path that was never registered or whose list is still null, and true otherwise.
        /// </summary>
        public bool UnregisterConfigBoolChanged(string key, IAdditionalConfigBoolListener handler)
        {
            FSLogger.DebugC($"UnregisterConfigBoolChanged key: {key}");
            if (!additionalBoolKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            else if (additionalBoolKeyNotifier[key] == null)
            {
                FSLogger.DebugC("additionalBoolKeyNotifier already null!!");
                return false;
            }
            additionalBoolKeyNotifier[key].RemoveAll(item => Ext.Get(item) == handler);
            additionalBoolKeyNotifier[key].RemoveAll(item => Ext.Get(item) == null);
            if (additionalBoolKeyNotifier[key] == null)
            {
                FSLogger.DebugC($"UnregisterConfigBoolChanged External Package Handler");
                Vconf.IgnoreKeyChanged(key, OnAdditionalVconfCallBack);
            }
            return true;
        }
        #endregion

        #region Int
        /// <summary>
        /// Path-based int read; value is 0 and the result is false on a nonzero vconf code.
        /// </summary>
        public bool GetConfigInt(string key, out int value)
        {
            FSLogger.DebugC($"GetConfigInt key: {key}" );
            value = 0;

            int error = Vconf.GetInt(key, out value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.GetInt error. ret: {error} /key: {key}" );
                return false;
            }
            FSLogger.DebugC($"GetConfigInt key: {key} / value: {value}");

            return true;
        }

        /// <summary>
        /// Path-based int write; it returns false only on a nonzero code from Vconf.SetInt.
        /// </summary>
        public bool SetConfigInt(string key, int value)
        {
            FSLogger.DebugC($"SetConfigInt key: {key} / value: {value}");

            int error = Vconf.SetInt(key, value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.SetInt error. ret: {error} /key: {key}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Registers an int listener on any path and returns true in every case. A subscription
        /// failure is only logged, so the caller cannot tell from the result whether change
        /// notifications will arrive.
        /// </summary>
        public bool RegisterConfigIntChanged(string key, IAdditionalConfigIntListener handler)
        {
            FSLogger.DebugC($"RegisterConfigIntChanged key: {key}");

            if (!additionalIntKeyNotifier.ContainsKey(key))
            {
                FSLogger.DebugC($"notifier does not contain key!!");
                // Placeholder null entry, replaced by a list in the branch just below.
                additionalIntKeyNotifier.Add(key, null);
            }
            if (additionalIntKeyNotifier[key] == null)
            {
                FSLogger.DebugC("Register External Package Handler");
                //모든 handler 대응가능한 official callback 추가, external 등록 실패시에도 list 값은 추가.
                if (Vconf.NotifyKeyChanged(key, OnAdditionalVconfCallBack, IntPtr.Zero) != 0)
                {
                    FSLogger.DebugC("NotifyKeyChanged failed");
                }
                additionalIntKeyNotifier[key] = new List<WeakReference<IAdditionalConfigIntListener>>();
            }

            additionalIntKeyNotifier[key].Add(new WeakReference<IAdditionalConfigIntListener>(handler));

            return true;
        }

        /// <summary>
        /// Same rules as the path-based UnregisterConfigBoolChanged, applied to
        /// additionalIntKeyNotifier.
        /// </summary>
        public bool UnregisterConfigIntChanged(string key, IAdditionalConfigIntListener handler)
        {
            FSLogger.DebugC($"UnregisterConfigIntChanged key: {key}");
            if (!additionalIntKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            else if (additionalIntKeyNotifier[key] == null)
            {
                FSLogger.DebugC("additionalIntKeyNotifier already null!!");
                return false;
            }
            additionalIntKeyNotifier[key].RemoveAll(item => Ext.Get(item) == handler);
            additionalIntKeyNotifier[key].RemoveAll(item => Ext.Get(item) == null);
            if (additionalIntKeyNotifier[key] == null)
            {
                FSLogger.DebugC($"UnregisterConfigBoolChanged External Package Handler");
                Vconf.IgnoreKeyChanged(key, OnAdditionalVconfCallBack);
            }
            return true;
        }

        #endregion

        #region String
        /// <summary>
        /// Returns true in every case. value is null when Vconf.GetString fails, so callers have to
        /// test value rather than the return value; the "" assigned first is overwritten by the
        /// GetString result.
        /// </summary>
        public bool GetConfigStr(string key, out string value)
        {
            value = "";

            value = Vconf.GetString(key);
            FSLogger.DebugC($"GetConfigStr key: {key} / value: {value}");

            return true;
        }

        /// <summary>
        /// Path-based string write; it returns false only on a nonzero code from Vconf.SetString.
        /// </summary>
        public bool SetConfigStr(string key, string value)
        {
            FSLogger.DebugC($"SetConfigStr key: {key} / value: {value}");

            int error = Vconf.SetString(key, value);
            if (error != 0)
            {
                FSLogger.DebugC($"Vconf.SetString error. ret: {error} /key: {key}" );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the path-based RegisterConfigIntChanged for strings: a subscription failure is
        /// logged, and true is still returned.
        /// </summary>
        public bool RegisterConfigStrChanged(string key, IAdditionalConfigStrListener handler)
        {
            FSLogger.DebugC($"RegisterConfigStrChanged key: {key}");

            if (!additionalStrKeyNotifier.ContainsKey(key))
            {
                FSLogger.DebugC($"notifier does not contain key!!");
                additionalStrKeyNotifier.Add(key, null);
            }
            if (additionalStrKeyNotifier[key] == null)
            {
                FSLogger.DebugC($"Register External Package Handler");
                //모든 handler 대응가능한 official callback 추가, external 등록 실패시에도 list 값은 추가.
                if (Vconf.NotifyKeyChanged(key, OnAdditionalVconfCallBack, IntPtr.Zero) != 0)
                {
                    FSLogger.DebugC($"NotifyKeyChanged failed");
                }
                // From here on the entry is a list, so later registrations on this path skip the
                // subscribe step.
                additionalStrKeyNotifier[key] = new List<WeakReference<IAdditionalConfigStrListener>>();
            }

            additionalStrKeyNotifier[key].Add(new WeakReference<IAdditionalConfigStrListener>(handler));

            return true;
        }

        /// <summary>
        /// Same rules as the path-based UnregisterConfigBoolChanged, applied to
        /// additionalStrKeyNotifier.
        /// </summary>
        public bool UnregisterConfigStrChanged(string key, IAdditionalConfigStrListener handler)
        {
            FSLogger.DebugC($"UnregisterConfigStrChanged key: {key}");
            if (!additionalStrKeyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC($"notifier does not contain key!!");
                return false;
            }
            else if (additionalStrKeyNotifier[key] == null)
            {
                FSLogger.DebugC($"additionalStrKeyNotifier already null!!");
                return false;
            }
            additionalStrKeyNotifier[key].RemoveAll(item => Ext.Get(item) == handler);
            additionalStrKeyNotifier[key].RemoveAll(item => Ext.Get(item) == null);
            if (additionalStrKeyNotifier[key] == null)
            {
                FSLogger.DebugC($"UnregisterConfigBoolChanged External Package Handler");
                Vconf.IgnoreKeyChanged(key, OnAdditionalVconfCallBack);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Native callback for path-registered listeners. Dispatch is an else-if chain in bool,
        /// int, string order, so a path present in more than one additional dictionary reaches only
        /// the first. For example, a path registered for both bool and int listeners notifies only
        /// the bool ones.
        /// </summary>
        public void OnAdditionalVconfCallBack(IntPtr node, IntPtr userData)
        {
            FSLogger.DebugC("OnAdditionalVconfCallBack");
            try
            {
                VconfKeyNode keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
                string changedKey = Marshal.PtrToStringAnsi(keyNode.keyname);
                FSLogger.DebugC($"keyNode name: {changedKey}");
                // Lookup is by the exact path string read from the node, so the path must match
                // the one given to Register character for character.
                if (additionalBoolKeyNotifier.ContainsKey(changedKey))
                {
                    FSLogger.DebugC("additionalBoolKeyNotifier.ContainsValue");
                    NotifyBoolKeyChanged(changedKey, keyNode.boolValue);
                }
                else if (additionalIntKeyNotifier.ContainsKey(changedKey))
                {
                    FSLogger.DebugC("additionalIntKeyNotifier.ContainsValue");
                    // Reached only when the path is not in additionalBoolKeyNotifier; intValue is
                    // passed unchanged.
                    NotifyIntKeyChanged(changedKey, keyNode.intValue);
                }
                else if (additionalStrKeyNotifier.ContainsKey(changedKey))
                {
                    FSLogger.DebugC("additionalStrKeyNotifier.ContainsValue");
                    // The native string pointer is converted here; a zero pointer gives null.
                    NotifyStrKeyChanged(changedKey, Marshal.PtrToStringAnsi(keyNode.strValue));
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and kept inside the callback, as in OnVconfCallBack.
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Called after ContainsKey has succeeded for changedKey. It snapshots live targets under
        /// autolock and calls OnChange outside the lock, passing the path and the value with
        /// nonzero mapped to true: 0 gives false, 1 gives true.
        /// </summary>
        private void NotifyBoolKeyChanged(string changedKey, int changedValue)
        {
            FSLogger.DebugC($"NotifyKeyChanged: changedValue {changedValue}");
            bool value = changedValue != 0;

            List<IAdditionalConfigBoolListener> temp = new List<IAdditionalConfigBoolListener>();
            lock (autolock)
            {
                foreach (var i in additionalBoolKeyNotifier[changedKey])
                {
                    IAdditionalConfigBoolListener t = null;
                    i.TryGetTarget(out t);
                    if (t != null)
                    {
                        temp.Add(t);
                    }
                }
            }
            foreach (var i in temp)
            {
                using (new CheckTime($"NotifyKeyChanged : {i.GetType().Name}/ {i.GetType().Module}"))
                {
                    i.OnChange(changedKey, value);
                }
            }
        }

        /// <summary>
        /// Same snapshot-then-call pattern for int listeners on a path; the value is passed
        /// unchanged.
        /// </summary>
        private void NotifyIntKeyChanged(string changedKey, int changedValue)
        {
            FSLogger.DebugC($"NotifyKeyChanged: changedValue {changedValue}");

            List<IAdditionalConfigIntListener> temp = new List<IAdditionalConfigIntListener>();
            lock (autolock)
            {
                foreach (var i in additionalIntKeyNotifier[changedKey])
                {
                    IAdditionalConfigIntListener t = null;
                    i.TryGetTarget(out t);
                    if (t != null)
                    {
                        temp.Add(t);
                    }
                }
            }
            foreach (var i in temp)
            {
                using (new CheckTime($"NotifyKeyChanged : {i.GetType().Name}/ {i.GetType().Module}"))
                {
                    i.OnChange(changedKey, changedValue);
                }
            }
        }

        /// <summary>
        /// Same snapshot-then-call pattern for string listeners on a path; changedValue may be
        /// null.
        /// </summary>
        private void NotifyStrKeyChanged(string changedKey, string changedValue)
        {
            FSLogger.DebugC($"NotifyKeyChanged: changedValue {changedValue}");

            List<IAdditionalConfigStrListener> temp = new List<IAdditionalConfigStrListener>();
            lock (autolock)
            {
                foreach (var i in additionalStrKeyNotifier[changedKey])
                {
                    IAdditionalConfigStrListener t = null;
                    i.TryGetTarget(out t);
                    if (t != null)
                    {
                        temp.Add(t);
                    }
                }
            }
            foreach (var i in temp)
            {
                using (new CheckTime($"NotifyKeyChanged : {i.GetType().Name}/ {i.GetType().Module}"))
                {
                    i.OnChange(changedKey, changedValue);
                }
            }
        }

        #endregion

        #region Vconf Key Init

        /// <summary>
        /// Builds the bool table on a thread-pool task so the three tables fill in parallel. The
        /// null test leaves an existing table alone on a second call, and sem.Release runs in both
        /// cases. Enum keys must stay unique, because a duplicate Add throws inside the task,
        /// Release is then skipped, and the constructor waits forever on its third WaitOne.
        /// </summary>
        private void InitializeBoolKey(System.Threading.Semaphore sem)
        {
            Task.Run(() =>
            {
                if (commonBoolKey == null)
                {
                    commonBoolKey = new Dictionary<FSConfigAdapter.BoolKey, string>();
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.PartnerRelease, "db/eden/partner_release");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.Tts, "db/setting/accessibility/tts");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.BrowserRecentUpdate, "memory/browser_service/is_browser_recent_updated");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.ChannelSearchActivate, "memory/channel-search/channel-search-activate");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.MemoryLack, "memory/preloading/lack_of_memory");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.BtSmartRcConnected, "memory/bluetooth/bt_smart_rc_connected");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.AppsPanelSupport, "memory/volt/support_apps_panel");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.ModifyChannelInfo, "memory/tv-viewer/modify_channel_info");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.ValsalinVodRunning, "memory/org.tizen.ug-mheg/running-valsalin-vod");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.AITechEnable, "db/aitech/enable");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.ChannelLock, "db/menu/broadcasting/channel_lock");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.RatingLock, "db/menu/broadcasting/program-rating-lock");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.ParentalLock, "db/menu/security/parental-lock");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.AdultContentLock, "db/menu/system/adult_content_lock");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.AutoInitializeDone, "memory/eden/hotel/cloning/auto_initialize_done");
                    commonBoolKey.Add(FSConfigAdapter.BoolKey.HotelFactoryMode, "memory/ephotel/hotelmenu/hotelfactorymode");

                    // Seeds one null listener entry per mapped key, which is what makes the key
                    // acceptable to Register and Unregister. It runs after the last Add, because
                    // it enumerates the finished table.
                    foreach (var item in commonBoolKey)
                    {
                        boolKeyNotifier.Add(item.Key, null);
                    }
                }
                // One Release per task; the constructor waits for exactly three.
                sem.Release();
            });
        }

        /// <summary>
        /// Same pattern for the int table. Enum keys must be unique within this table, while a path
        /// may repeat across tables; AnalogCountry and ValsalinVodRunning each share a path with
        /// another table.
        /// </summary>
        private void InitializeIntKey(System.Threading.Semaphore sem)
        {
            Task.Run(() =>
            {
                if (commonIntKey == null)
                {
                    commonIntKey = new Dictionary<FSConfigAdapter.IntKey, string>();
                    commonIntKey.Add(FSConfigAdapter.IntKey.FirstScreenState, "memory/volt/firstscreen_state");
                    commonIntKey.Add(FSConfigAdapter.IntKey.OcmState, "memory/sysman/ocm");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi4, "memory/sysman/hdmi4");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi3, "memory/sysman/hdmi3");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi2, "memory/sysman/hdmi2");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi1, "memory/sysman/hdmi1");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ScheduleManagerState, "memory/schedule-manager/visible_state");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SleepTimerSaveTime, "memory/menu/system/time/sleeptimer/savetime");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SmsrcStatus, "memory/menu/network/screenmirroring/smsrc_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SmStatus, "memory/menu/network/screenmirroring/sm_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.HotplugStatus, "memory/mbr/hotplug_auto_detection_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.FsWindowId, "memory/firstscreen/windowid");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ExtSpkHandShaking, "memory/externalspeaker/handshaking");
                    commonIntKey.Add(FSConfigAdapter.IntKey.CoreAppStatus, "memory/coreapp_service/status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.CurrentSbtLanguage, "memory/coreapp_service/current_subtitle_language");
                    commonIntKey.Add(FSConfigAdapter.IntKey.CurrentAudioLanguage, "memory/coreapp_service/current_audio_language");
                    commonIntKey.Add(FSConfigAdapter.IntKey.BrowserState, "memory/browser_service/browser_state");
                    commonIntKey.Add(FSConfigAdapter.IntKey.MultiRoomId, "memory/acm/multiroom-id");
                    commonIntKey.Add(FSConfigAdapter.IntKey.MultiRoomChange, "memory/acm/multiroom-change");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Country, "db/system/country");
                    commonIntKey.Add(FSConfigAdapter.IntKey.AnalogCountry, "db/system/analog_country");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SsoActivate, "db/sso/activated");
                    commonIntKey.Add(FSConfigAdapter.IntKey.FirstScreenResetReady, "db/smarthub/reset/firstscreen_reset_ready");
                    commonIntKey.Add(FSConfigAdapter.IntKey.FirstScreenReset, "db/smarthub/reset/firstscreen");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SdkEmulator, "db/sdk/emulator");
                    commonIntKey.Add(FSConfigAdapter.IntKey.NetflixAccShow, "db/netflix/acc_show_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.NumOfVirtualService, "db/mw/number_of_virtualservices");
                    commonIntKey.Add(FSConfigAdapter.IntKey.HighContrast, "db/menu/system/accessibility/highcontrast");
                    commonIntKey.Add(FSConfigAdapter.IntKey.FocusZoom, "db/menu/system/accessibility/focuszoom");
                    commonIntKey.Add(FSConfigAdapter.IntKey.UseMode, "db/menu/support/use_mode");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SubtitleLanguage, "db/menu/subtitle/subtitlelanguage");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SubtitleMode, "db/menu/subtitle/subtitlemode");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SubtitleStatus, "db/menu/subtitle/subtitle");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SoundMirroring, "db/menu/sound/speakersettings/soundmirroring");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SmartHubAutoStart, "db/menu/smart_hub/ontvsetting/auto_start");
                    commonIntKey.Add(FSConfigAdapter.IntKey.DefaultDisclaimerAgree, "db/menu/smart_hub/homedatacontrol/defaultdisclaimeragree");
                    commonIntKey.Add(FSConfigAdapter.IntKey.PipSource, "db/menu/picture/pip/source");
                    commonIntKey.Add(FSConfigAdapter.IntKey.PipOnOff, "db/menu/picture/pip/onoff");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Caption, "db/menu/caption/caption");
                    commonIntKey.Add(FSConfigAdapter.IntKey.AppBooting, "db/menu/app_booting");
                    commonIntKey.Add(FSConfigAdapter.IntKey.MbrPnpSource, "db/mbr/pnpsource");
                    commonIntKey.Add(FSConfigAdapter.IntKey.RevisedListNum, "db/homedatacontrol/revised_list_number");
                    commonIntKey.Add(FSConfigAdapter.IntKey.DisclaimerRevise, "db/homedatacontrol/disclaimer_revised");
                    commonIntKey.Add(FSConfigAdapter.IntKey.WizardAutoDetectStart, "db/eden/source/auto_detection_wizard_support");
                    commonIntKey.Add(FSConfigAdapter.IntKey.AppDrmInstaller, "db/drm/appdrm_installer");
                    commonIntKey.Add(FSConfigAdapter.IntKey.CisBlock, "db/comss/cisblock");
                    commonIntKey.Add(FSConfigAdapter.IntKey.NeedSetupWizard, "db/boot/need_setup_wizard");
                    commonIntKey.Add(FSConfigAdapter.IntKey.WebAppChanged, "memory/was/app_change");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ValsalinVodRunning, "memory/org.tizen.ug-mheg/running-valsalin-vod");
                    commonIntKey.Add(FSConfigAdapter.IntKey.GuideShow, "memory/epg/guide_show");
                    commonIntKey.Add(FSConfigAdapter.IntKey.NotiCount, "db/notification/noti_count");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SmartHubResetEvent, "memory/volt/smarthub_reset_event");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Sso, "memory/sso/view_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SsoLoginStatus, "memory/sso/login_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.AngelConsole, "db/angel_console/mode");
                    commonIntKey.Add(FSConfigAdapter.IntKey.PmState, "memory/pm/state");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SubscalerStatus, "memory/rsc_mng/subscaler_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.LastInputKeyCode, "memory/window_system/pressed_keycode");
                    commonIntKey.Add(FSConfigAdapter.IntKey.GameClassifierEnable, "db/gvc-service/issupport");
                    commonIntKey.Add(FSConfigAdapter.IntKey.MMCurrentPictureSize, "db/video-player-tv/picture_size");
                    commonIntKey.Add(FSConfigAdapter.IntKey.RatingLockDvb, "db/menu/broadcasting/program-rating-lock-dvb");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SupportAtmos, "memory/cec-service/receiver_atmos_support");
                    commonIntKey.Add(FSConfigAdapter.IntKey.IotThingStatus, "memory/iot/thing/thing_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.RotationState, "db/sysman/rotation_state");
                    commonIntKey.Add(FSConfigAdapter.IntKey.AodReset, "db/smarthub/reset/aod");
                    commonIntKey.Add(FSConfigAdapter.IntKey.VoiceControlNumber, "memory/voice-app/voice_control_number");
                    commonIntKey.Add(FSConfigAdapter.IntKey.FirstBootAfterOTM, "db/boot/firstboot_after_otm");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi5, "memory/sysman/hdmi5");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi6, "memory/sysman/hdmi6");
                    commonIntKey.Add(FSConfigAdapter.IntKey.AppSyncState, "memory/was/appsync");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Graphiczoom, "memory/menu/system/accessibility/graphiczoom");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockTVY, "db/menu/broadcasting/program_rating_lock/tv_rating/tv_y");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockTVY7, "db/menu/broadcasting/program_rating_lock/tv_rating/tv_y7");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockTVG, "db/menu/broadcasting/program_rating_lock/tv_rating/tv_g");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockTVPG, "db/menu/broadcasting/program_rating_lock/tv_rating/tv_pg");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockTV14, "db/menu/broadcasting/program_rating_lock/tv_rating/tv_14");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockTVMA, "db/menu/broadcasting/program_rating_lock/tv_rating/tv_ma");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockMovie, "db/menu/broadcasting/program_rating_lock/movie_rating");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ProgramRatingLockMovieNR, "db/menu/broadcasting/program_rating_lock/movie_rating_nr");
                    commonIntKey.Add(FSConfigAdapter.IntKey.LowMemory, "memory/sysman/low_memory");
                    commonIntKey.Add(FSConfigAdapter.IntKey.FsdmMemoryFull, "memory/eden/fsdm_memory_full");
                    commonIntKey.Add(FSConfigAdapter.IntKey.FactoryResetCount, "db/factory/factory_reset_count");
                    commonIntKey.Add(FSConfigAdapter.IntKey.ServiceResetCount, "db/factory/service_reset_count");
                    commonIntKey.Add(FSConfigAdapter.IntKey.SmartHubResetCount, "db/smarthub/reset_count");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi7, "memory/sysman/hdmi7");
                    commonIntKey.Add(FSConfigAdapter.IntKey.Hdmi8, "memory/sysman/hdmi8");
                    commonIntKey.Add(FSConfigAdapter.IntKey.DeletePrivateInfo, "memory/eden/hotel/delete_private_info");
                    commonIntKey.Add(FSConfigAdapter.IntKey.CheckInStatus, "db/htv/customer_status");
                    commonIntKey.Add(FSConfigAdapter.IntKey.AlarmMode, "db/epmenu/system/Alarm/Mode");
                    commonIntKey.Add(FSConfigAdapter.IntKey.OntimerManual, "db/menu/system/time/ontimer1/manual");
                    commonIntKey.Add(FSConfigAdapter.IntKey.OntimerId, "db/menu/system/time/ontimer1/timer_id");
                    // The Live TV rows' keys (008's recent tile flag, the On Now row's TV Plus channel count): paths
                    // chosen here, as no file names them.
                    commonIntKey.Add(FSConfigAdapter.IntKey.AppRecentRegistration, "db/eden/livetv/app_recent_registration");
                    commonIntKey.Add(FSConfigAdapter.IntKey.TVPlusChNum, "db/eden/livetv/tvplus_ch_num");

                    // Seeds a null entry per int key, making each key known to
                    // RegisterConfigIntChanged and UnregisterConfigIntChanged.
                    foreach (var item in commonIntKey)
                    {
                        intKeyNotifier.Add(item.Key, null);
                    }
                }
                // Second of the three releases the constructor waits for, counting regardless of
                // which task finishes first.
                sem.Release();
            });
        }

        /// <summary>
        /// Same pattern for the string table, with the same rule on unique enum keys and the same
        /// blocking outcome if an Add throws.
        /// </summary>
        private void InitializeStrKey(System.Threading.Semaphore sem)
        {
            Task.Run(() =>
            {
                if (commonStrKey == null)
                {
                    commonStrKey = new Dictionary<FSConfigAdapter.StrKey, string>();
                    commonStrKey.Add(FSConfigAdapter.StrKey.YoutubeUrl, "rtc/memory/FSWebApp/9Ur5IzDKqV.TizenYouTube_URL");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MostRecentFg, "memory/wrt/most_recent_foreground");
                    commonStrKey.Add(FSConfigAdapter.StrKey.LastServiceAppResume, "memory/volt/last_service_app_resume");
                    commonStrKey.Add(FSConfigAdapter.StrKey.WizardMode, "memory/wizard/wizard_mode");
                    commonStrKey.Add(FSConfigAdapter.StrKey.ReceiverDevice, "memory/volume-setting/receiver-device");
                    commonStrKey.Add(FSConfigAdapter.StrKey.BtDevice, "memory/volume-setting/bt-device");
                    commonStrKey.Add(FSConfigAdapter.StrKey.LastServiceAppBooting, "memory/volt/last_service_app_booting");
                    commonStrKey.Add(FSConfigAdapter.StrKey.LastService, "memory/volt/last_service");
                    commonStrKey.Add(FSConfigAdapter.StrKey.TvviewerStatus, "memory/tv-viewer/viewer_state");
                    commonStrKey.Add(FSConfigAdapter.StrKey.CurrentSource, "memory/eden/source/current_source");
                    commonStrKey.Add(FSConfigAdapter.StrKey.SourceType, "memory/tvs/sourcetype");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AtokenState, "db/volt/rest/atoken_state");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MakeYourSmartHub, "db/volt/make_your_smarthub");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AnalogCountry, "db/system/analog_country");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi4DetectState, "db/source-service/detection_state_HDMI4");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi3DetectState, "db/source-service/detection_state_HDMI3");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi2DetectState, "db/source-service/detection_state_HDMI2");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi1DetectState, "db/source-service/detection_state_HDMI1");
                    commonStrKey.Add(FSConfigAdapter.StrKey.OnTvSupport, "db/ontv/support_setting");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MsoConfig, "db/mw/mso_config");
                    commonStrKey.Add(FSConfigAdapter.StrKey.SelectedMvpd, "db/mvpd_list/selected_mvpd");
                    commonStrKey.Add(FSConfigAdapter.StrKey.LineupId, "db/mvpd_list/LineupID");
                    commonStrKey.Add(FSConfigAdapter.StrKey.IpControl, "db/mvpd_list/is_ipcontrol");
                    commonStrKey.Add(FSConfigAdapter.StrKey.SmarthubVersion, "db/volt/smarthub_version");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MenuLanguage, "db/menu_widget/language");
                    commonStrKey.Add(FSConfigAdapter.StrKey.SleepTimerTime, "db/menu/system/time/sleeptimer/time_t");
                    commonStrKey.Add(FSConfigAdapter.StrKey.OnTimerTime, "db/menu/system/time/ontimer1/external");
                    commonStrKey.Add(FSConfigAdapter.StrKey.PnpMsoName, "db/mbr/pnpmsoname");
                    commonStrKey.Add(FSConfigAdapter.StrKey.RevisedList, "db/homedatacontrol/revised_list");
                    commonStrKey.Add(FSConfigAdapter.StrKey.HdmiEditState, "db/eden/source/hdmi_edit_state");
                    commonStrKey.Add(FSConfigAdapter.StrKey.LauncherList, "db/eden/launcher/list");
                    commonStrKey.Add(FSConfigAdapter.StrKey.LastUsedLiveTv, "db/eden/last_used_livetv");
                    commonStrKey.Add(FSConfigAdapter.StrKey.ModelId, "db/comss/modelid");
                    commonStrKey.Add(FSConfigAdapter.StrKey.InfoLinkVersion, "db/comss/infolinkversion");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Duid, "db/comss/duid");
                    commonStrKey.Add(FSConfigAdapter.StrKey.CountryCode, "db/comss/countrycode");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Atoken, "db/comss/atoken");
                    commonStrKey.Add(FSConfigAdapter.StrKey.BrowserRecent, "db/browser_service/browser_recent");
                    commonStrKey.Add(FSConfigAdapter.StrKey.BrowserDeletedRecentInfo, "db/coba/browser/deleted_recent_info");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AdMoniker, "db/adagent/ad-moniker");
                    commonStrKey.Add(FSConfigAdapter.StrKey.DevelopeIp, "db/sdk/develop/ip");
                    commonStrKey.Add(FSConfigAdapter.StrKey.SupportAutoDetect, "db/device-detector-service/spd_aksv_2");
                    commonStrKey.Add(FSConfigAdapter.StrKey.DisclaimerAgree, "db/homedatacontrol/disclaimeragrees");
                    commonStrKey.Add(FSConfigAdapter.StrKey.BtMessage, "memory/org.tizen.btapp/btapp_message");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AppInstall, "memory/was/app_install");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AppUnInstall, "memory/was/app_uninstall");
                    commonStrKey.Add(FSConfigAdapter.StrKey.FirstScreenType, "db/first_screen/type");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AppRecentChanged, "memory/eden/apps/apps_recent_changed");
                    commonStrKey.Add(FSConfigAdapter.StrKey.KindOfTVPlus, "db/mw/kind-of-tvplus");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MusicInfo, "db/music_service/info");
                    commonStrKey.Add(FSConfigAdapter.StrKey.SpeakerID, "db/voice_engine/speaker_ID");
                    commonStrKey.Add(FSConfigAdapter.StrKey.TvPlusCaller, "memory/applications/setservice_caller");
                    commonStrKey.Add(FSConfigAdapter.StrKey.FirstScreenStatus, "db/csfs/status");
                    commonStrKey.Add(FSConfigAdapter.StrKey.WallScreenState, "db/wallscreen/state");
                    commonStrKey.Add(FSConfigAdapter.StrKey.WallScreenSwitchMode, "db/wallscreen/switch_mode");
                    commonStrKey.Add(FSConfigAdapter.StrKey.WallScreenDim, "db/wallscreen/dim");
                    commonStrKey.Add(FSConfigAdapter.StrKey.TizenApiPath, "db/dotnet-tv/tizen_api_path");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MMPictureSizeList, "memory/video-player/supported_picture_size_list");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MMPictureSizeControl, "memory/video-player/picture_size_control");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MMPlayerStatus, "memory/video-player/player_status");
                    commonStrKey.Add(FSConfigAdapter.StrKey.PortlandStatus, "db/portland/status");
                    commonStrKey.Add(FSConfigAdapter.StrKey.IotSigninInfo, "memory/iot/thing/signin_info");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AutoConnectMobileList, "db/btapp/auto_connect_mobile_list");
                    commonStrKey.Add(FSConfigAdapter.StrKey.VoiceControlAction, "memory/voice-app/voice_control_action");
                    commonStrKey.Add(FSConfigAdapter.StrKey.AssistantAppID, "db/multi-assistant/default_assistant_appid");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MultiScreenInfo, "memory/multiscreen/info");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MultiScreenStateInfo, "memory/multiscreen/state");
                    commonStrKey.Add(FSConfigAdapter.StrKey.EdenShowStatus, "memory/eden/show_status");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi5DetectState, "db/source-service/detection_state_HDMI5");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi6DetectState, "db/source-service/detection_state_HDMI6");
                    commonStrKey.Add(FSConfigAdapter.StrKey.ServiceProviderInfo, "db/ontv/menu_entry_support");
                    commonStrKey.Add(FSConfigAdapter.StrKey.CommlibPolicyDatetime, "db/comss/commlib_policy_datetime");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MledMultiViewStatus, "memory/mledmultiview/status");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MultiViewSetupStatus, "memory/mledmultiview/makemyown_status");
                    commonStrKey.Add(FSConfigAdapter.StrKey.MultiViewEntryPoint, "memory/multiview/entry_point");
                    commonStrKey.Add(FSConfigAdapter.StrKey.EdenSystemLayer, "memory/eden/system_layer");
                    commonStrKey.Add(FSConfigAdapter.StrKey.CurrentPage, "memory/eden/current_page");
                    commonStrKey.Add(FSConfigAdapter.StrKey.GameLauncherList, "db/gamehome/launcher/list");
                    commonStrKey.Add(FSConfigAdapter.StrKey.ProviderSetupStatus, "db/provider_setup/status");
                    commonStrKey.Add(FSConfigAdapter.StrKey.NetworkType, "db/menu/network/network_type");
                    commonStrKey.Add(FSConfigAdapter.StrKey.FullscreenAppId, "memory/appfw/current_fullscreen_appid");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi7DetectState, "db/source-service/detection_state_HDMI7");
                    commonStrKey.Add(FSConfigAdapter.StrKey.Hdmi8DetectState, "db/source-service/detection_state_HDMI8");
                    commonStrKey.Add(FSConfigAdapter.StrKey.PartialscreenAppId, "memory/appfw/current_partial_appid");
                    commonStrKey.Add(FSConfigAdapter.StrKey.EdenOnSelect, "memory/boot/dyboost/eden_onselect");
                    commonStrKey.Add(FSConfigAdapter.StrKey.EdenOnFocus, "memory/boot/dyboost/eden_onfocus");
                    commonStrKey.Add(FSConfigAdapter.StrKey.CloneResult, "db/eden/hotel/cloning/result");
                    // The home category that takes the apps added to home (engine's AddToHomeManager).
                    commonStrKey.Add(FSConfigAdapter.StrKey.LIFESTORE_MEDIA_CATEGORY, "db/eden/lifestore/media_category");

                    // Seeds a null entry per string key for strKeyNotifier.
                    foreach (var item in commonStrKey)
                    {
                        strKeyNotifier.Add(item.Key, null);
                    }
                }
                // Last of the three releases the constructor counts before it disposes the
                // semaphore.
                sem.Release();
            });
        }
        #endregion
    }
}
