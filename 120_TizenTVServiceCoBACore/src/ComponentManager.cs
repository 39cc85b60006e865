using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
	/// <summary>
	/// Delegate for getting a instance of Component
	/// </summary>
	public delegate Component DelegateFork(Component parent, string instanceId);

	/// <summary>
	/// Class for managing version with service components
	/// <para> tizen.org/coba/core</para>
	/// </summary>
	public class ComponentVersionManager
    {
        /// <summary>
        /// Component id mapped to its registered agents, sorted with the newest version first so
        /// index 0 is the one used.
        /// </summary>
        internal Dictionary<string, List<ComponentAgent>> hashs = new Dictionary<string, List<ComponentAgent>>();

        public ComponentVersionManager()
        {
            FSPrivilegeUtil.PrivilegeChecker();
        }

        /// <summary>
        /// Add the element
        /// </summary>
        /// <returns>bool type</returns>
        /// <param name="id">Identifier of Component</param>
        /// <param name="agent">Instance of ComponentAgent</param>
        public bool Add(string id, ComponentAgent agent)
        {
            lock (hashs)
            {
                // The agent takes the id it is registered under and loses any earlier one.
                agent.id = id;
                if (hashs.ContainsKey(id))
                {
                    hashs[id].Add(agent);

                    // Sorts descending, so versions 1, 3, 2 become 3, 2, 1. List.Sort is unstable,
                    // so which of two equal versions ends up first is not fixed.
                    hashs[id].Sort((a, b) =>
                    {
                        if (a.version > b.version)
                            return -1;

                        if (a.version < b.version)
                            return 1;

                        return 0;
                    });

                    foreach (var item in hashs[id])
                    {
                        FSLogger.DebugC("%s1, %d1, %s2", item.id, item.version, item.packageId);
                    }
                }
                else
                {
                    agent.id = id;
                    // The first agent for an id needs no sort.
                    hashs.Add(id, new List<ComponentAgent>());
                    hashs[id].Add(agent);
                }
            }

            // Always returns true. Duplicates are kept, so the same agent added twice appears
            // twice.
            return true;
        }
        /// <summary>
        /// Add the element
        /// </summary>
        /// <returns>bool type</returns>
        /// <param name="classId">Identifier of Component</param>
        /// <param name="instanceId">Identifier of Component</param>
        /// <param name="agent">Instance of ComponentAgent</param>
        public bool Add(string classId, string instanceId, ComponentAgent agent)
        {
            return Add(Component.ComponentID(classId, instanceId), agent);
        }

        /// <summary>
        /// Remove the element
        /// </summary>
        /// <param name="id">Identifier of Component</param>
        public void Remove(string id)
        {
            lock (hashs)
            {
                // Drops every version under id. An unknown id is ignored.
                if (hashs.ContainsKey(id))
                {
                    hashs.Remove(id);
                }
            }
        }
        /// <summary>
        /// Remove the element
        /// </summary>
        /// <param name="classId">Identifier of Component</param>
        /// <param name="instanceId">Identifier of Component</param>
        public void Remove(string classId, string instanceId)
        {
            Remove(Component.ComponentID(classId, instanceId));
        }

        internal void Remove(string id, int version)
        {
            lock (hashs)
            {
                if (hashs.ContainsKey(id))
                {
                    // Matches are collected first because removing from the list while enumerating
                    // it would throw. Every agent with that version goes.
                    List<ComponentAgent> removeList = new List<ComponentAgent>();
                    foreach (var item in hashs[id])
                    {
                        if (item.version == version)
                        {
                            FSLogger.DebugC("%s1, %d1", item.id, item.version);
                            removeList.Add(item);

                        }
                    }

                    foreach (var item in removeList)
                    {
                        hashs[id].Remove(item);
                        // The key is removed with its last agent, so lookups find no entry instead
                        // of an empty list.
                        if (hashs[id].Count == 0)
                        {
                            hashs.Remove(id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the newest version's factory, or null when nothing is registered.
        /// </summary>
        public DelegateFork Data(string classId, string instanceId = null)
        {
            lock (hashs)
            {
                ComponentAgent agent = DataComponentAgent(classId, instanceId);

                if (agent == null)
                    return null;

                return agent.function;
            }
        }

        /// <summary>
        /// Clear All version of elements
        /// </summary>
        public void Clear()
        {
            lock (hashs)
            {
                hashs.Clear();
            }
        }

        /// <summary>
        /// Get the DelegateAgent
        /// </summary>
        /// <returns>ComponentAgent by identifier</returns>
        /// <param name="classId">Identifier of Component</param>
        /// <param name="instanceId">Identifier of Component</param>
        internal ComponentAgent DataComponentAgent(string classId, string instanceId = null)
        {
            string id;
            // Without an instanceId the lookup uses classId alone, so agents added with an
            // instanceId are found only when the same instanceId is passed.
            if (string.IsNullOrEmpty(instanceId))
            {
                id = classId;
            }
            else
            {
                id = Component.ComponentID(classId, instanceId);
            }
            // Data already holds this lock. Monitor locks are reentrant, so taking it again here
            // does not block.
            lock (hashs)
            {
                // The Count check covers a list left empty by other code paths.
                if (hashs.ContainsKey(id) && hashs[id].Count != 0)
                {
                    return hashs[id][0];
                }

                return null;
            }
        }
    }

    /// <summary>
    /// Class that provide helpfull utilities to Service component developers
    /// <para> tizen.org/coba/core</para>
    /// </summary>
    public class ComponentAgent
    {
        /// <summary>
        /// Identifier of component
        /// </summary>
        internal string id;
        /// <summary>
        /// Package id of Component agent
        /// </summary>
        internal string packageId = null;
        /// <summary>
        /// Path of Tpk
        /// </summary>
        internal string path = null;
        /// <summary>
        /// Delegate function
        /// </summary>
		public DelegateFork function;
        /// <summary>
        /// Version of Component agent
        /// </summary>
        public int version;

        /// <summary>
        /// Constructor Component agent
        /// </summary>
        /// <param name="function">Delegate function</param>
        /// <param name="version">Version of Component (1 when a built-in is registered without one)</param>
        public ComponentAgent(DelegateFork function, int version = 1)
        {
            // The privilege check runs before any field is set, so a failing check leaves the
            // agent unbuilt.
            FSPrivilegeUtil.PrivilegeChecker();
			this.function = function;
            this.version = version;
        }
    }

}
