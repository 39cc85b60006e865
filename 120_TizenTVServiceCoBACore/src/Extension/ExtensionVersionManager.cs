/*
 * Holds the extension registry. ExtensionAgent pairs a factory delegate with a version and its
 * owning package. ExtensionVersionManager maps class IDs to agents and keeps only the highest
 * version when a class is registered more than once.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI.Extension;

namespace Tizen.TV.Service.CoBA.Core.Extension
{
    public class ExtensionAgent
    {
        /// <summary>
        /// Set by the loader after the factory returns, not by the constructor, and left null for
        /// agents added any other way.
        /// </summary>
        internal string packageId;
        public DelegateFork function;
        public int version;

        public ExtensionAgent(DelegateFork function, int version)
        {
            this.function = function;
            this.version = version;
        }
    }

    public class ExtensionVersionManager
    {
        /// <summary>
        /// Example: with A at version 2 stored, adding A at 3 replaces it and returns true. Adding
        /// A at 2 or 1 keeps the old agent and returns false.
        /// </summary>
        public bool Add(string instanceId, ExtensionAgent agent)
        {
            if (hashs.ContainsKey(instanceId))
            {
                ExtensionAgent oldAgent = hashs[instanceId];
                if (oldAgent.version < agent.version)
                {
                    hashs.Remove(instanceId);
                }
                else
                {
                    FSLogger.Debug(instanceId + " was not added because the version of this component is low");
                    return false;
                }
            }
            hashs.Add(instanceId, agent);
            return true;
        }

        public void Remove(string instanceId)
        {
            if (hashs.ContainsKey(instanceId))
            {
                hashs.Remove(instanceId);
            }
        }

        /// <summary>
        /// Returns null for an unknown ID, and also when the stored agent's function is null.
        /// </summary>
        public DelegateFork Data(string instanceId)
        {
            if (hashs.ContainsKey(instanceId))
            {
                return hashs[instanceId].function;
            }
            return null;
        }

        public void Clear()
        {
            hashs.Clear();
        }

        /// <summary>
        /// Internal so the loader and the cache can iterate it directly.
        /// </summary>
        internal Dictionary<string, ExtensionAgent> hashs = new Dictionary<string, ExtensionAgent>();
    }
}
