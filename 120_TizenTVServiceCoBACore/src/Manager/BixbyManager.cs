/*
 * Public side of BixbyManager: startup, action-id registration and the (actionId, item) handler
 * registry that incoming requests are matched against. SetAction calls made before Initialize are
 * queued in actionIdList, and Initialize replays them after loading the assembly. UnsetAction
 * before Initialize only logs, so an id queued earlier is still registered at startup.
 * RegisterHandler and UnregisterHandler change bixbyHandler under the same lock as the lookup in
 * BixbyHandler. Keys compare by both strings through ActionKeyEqualityComparer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// The Class for BixbyManager
    /// </summary>
    public partial class BixbyManager : Singleton<BixbyManager>
    {
        /// <summary>
        /// destructor
        /// </summary>
        ~BixbyManager()
        {
            // The finalizer calls the private Dispose wrapper, which logs rather than throws when
            // the loaded object or its method is absent.
            Dispose();

            methods = null;
            bixbyObj = null;
        }

        /// <summary>
        /// constructor
        /// </summary>
        private BixbyManager()
        {
            // The table must exist before LoadBixby adds to it.
            methods = new Dictionary<BixbyMethods, MethodInfo>();
        }

        #region public methods
        /// <summary>
        /// Initialize BixbyManager
        /// </summary>
        public void Initialize()
        {
            using (new CheckTime("Initialize Bixby"))
            {
                try
                {
                    // A second call returns at once, so the assembly is loaded at most once per
                    // successful Initialize.
                    if (isInitialized == true)
                    {
                        FSLogger.ErrorC("BixbyManager already initialized");

                        return;
                    }

                    // Internal Bixby
                    LoadBixby();

                    // SetAction or UnsetAction called before initialize bixby component.
                    if (actionIdList.Count > 0)
                    {
                        // If SetBixbyAction throws here, the catch below skips both Clear and the
                        // flag. The queue is kept and Initialize can run again.
                        foreach (var actionId in actionIdList)
                        {
                            SetBixbyAction(actionId);
                        }

                        actionIdList.Clear();
                    }

                    // LoadBixby handles its own failures and reports them only through its return
                    // value, so the flag becomes true whether or not loading succeeded.
                    isInitialized = true;
                }
                catch (Exception ex)
                {
                    FSLogger.Error(ex);
                }

            }
        }

        /// <summary>
        /// set voice action
        /// </summary>
        /// <param name="actionId">actionId</param>
        public void SetAction(string actionId)
        {
            if (string.IsNullOrEmpty(actionId))
            {
                FSLogger.ErrorC("actionId is null or empty");
                return;
            }

            FSLogger.DebugC("actionId : %s1", actionId);

            if (isInitialized == false)
            {
                // Duplicate ids are kept, and each copy is set again when the queue is replayed.
                actionIdList.Add(actionId);

                FSLogger.DebugC("Bixby is not initialized.");
                return;
            }

            SetBixbyAction(actionId);
        }

        /// <summary>
        /// unset voice action
        /// </summary>
        /// <param name="actionId">actionId</param>
        public void UnsetAction(string actionId)
        {
            if (string.IsNullOrEmpty(actionId))
            {
                FSLogger.ErrorC("actionId is null or empty");
                return;
            }

            // Here nothing is queued or removed from actionIdList.
            if (isInitialized == false)
            {
                FSLogger.ErrorC("Bixby is not initialized.");
                return;
            }

            FSLogger.DebugC("actionId : %s1", actionId);
            UnsetBixbyAction(actionId);
        }

        /// <summary>
        /// register handler
        /// </summary>
        /// <param name="actionId">actionId</param>
        /// <param name="item">item</param>
        /// <param name="handler">IBixbyHandler interface</param>
        public void RegisterHandler(string actionId, string item, IBixbyHandler handler)
        {
            // Empty or null values are only logged, and the key is still built and used below.
            if (string.IsNullOrEmpty(actionId) || string.IsNullOrEmpty(item))
            {
                FSLogger.ErrorC("actionId: %s1 item: %s2", actionId ?? "null", item ?? "null");
            }

            ActionKey key = new ActionKey(actionId, item);

            lock (bixbyHandler)
            {
                // The first handler for a key is kept, and later registrations for the same pair
                // are dropped without a log entry.
                if (bixbyHandler.ContainsKey(key) == false)
                {
                    FSLogger.DebugC("RegisterHandler Add, actionID: %s1, itme: %s2", key.ActionId, key.Item);

                    bixbyHandler.Add(key, handler);
                }
            }
        }

        /// <summary>
        /// unregister handler
        /// </summary>
        /// <param name="actionId">actionId</param>
        /// <param name="item">item</param>
        public void UnregisterHandler(string actionId, string item)
        {
            if (string.IsNullOrEmpty(actionId) || string.IsNullOrEmpty(item))
            {
                FSLogger.ErrorC("actionId: %s1 item: %s2", actionId ?? "null", item ?? "null");
            }

            ActionKey key = new ActionKey(actionId, item);

            lock (bixbyHandler)
            {
                // Removing an unknown pair does nothing.
                if (bixbyHandler.ContainsKey(key) == true)
                {
                    FSLogger.DebugC("UnregisterHandler, actionID: %s1, itme: %s2", key.ActionId, key.Item);
                    bixbyHandler.Remove(key);
                }
            }
        }
        #endregion public methods

        /// <summary>
        /// The Class for ActionKey
        /// </summary>
        internal class ActionKey
        {
            /// <summary>
            /// property ActionId
            /// </summary>
            public string ActionId { get; set; }

            /// <summary>
            /// property Item
            /// </summary>
            public string Item { get; set; }

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="actionId">actionId</param>
            /// <param name="item">item</param>
            public ActionKey(string actionId, string item)
            {
                ActionId = actionId;
                Item = item;
            }
        }

        /// <summary>
        /// The Class for ActionKeyEqualityComparer
        /// </summary>
        private class ActionKeyEqualityComparer : IEqualityComparer<ActionKey>
        {
            /// <summary>
            /// Equals method
            /// </summary>
            /// <param name="x">ActionKey</param>
            /// <param name="y">ActionKey</param>
            /// <returns>Returns true that are equal; otherwise false.</returns>
            public bool Equals(ActionKey x, ActionKey y)
            {
                // This uses ordinal string equality on both parts, and two null values count as
                // equal.
                return ((x.ActionId == y.ActionId) && (x.Item == y.Item));
            }

            /// <summary>
            /// GetHashCode method
            /// </summary>
            /// <param name="obj">ActionKey get HashCode</param>
            /// <returns>Returns hash</returns>
            public int GetHashCode(ActionKey obj)
            {
                // For example ("a","b") hashes "a|b". ("a|b","c") and ("a","b|c") share the hash
                // "a|b|c", but Equals still tells them apart.
                string key = obj.ActionId + "|" + obj.Item;

                return key.GetHashCode();
            }
        }
    }
}
