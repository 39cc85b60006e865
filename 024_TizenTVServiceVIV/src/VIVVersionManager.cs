/*
 * Holds a registry mapping each plugin class id to a VIVAgent that carries the allocation
 * delegate, a version, and the source package, keeping only the highest version per id.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.VIV
{
    public class VIVAgent
    {
        /// <summary>
        /// Set by VIVManager after a DLL's agents are gathered; built-in agents leave it null.
        /// </summary>
        internal String packageId;
        public DelegateFork function;
        public int version;

        public VIVAgent(DelegateFork function,int version)
        {
            this.function = function;
            this.version = version;
        }
    }

    public class VIVVersionManager
    {
        internal Dictionary<String, VIVAgent> hashs = new Dictionary<string, VIVAgent>();

        /// <summary>
        /// If version 1 is held, adding version 2 replaces it and returns true, while adding 1 or 0
        /// returns false. The method takes no lock of its own.
        /// </summary>
        public bool Add(String classId, VIVAgent agent)
        {
            if (hashs.ContainsKey(classId))
            {
                VIVAgent va = hashs[classId];
                if (va.version < agent.version)
                {
                    hashs.Remove(classId);                    
                }
                else
                {
                    FSLogger.Debug(classId + " was not added because the version of this component is low");
                    return false;
                }
            }
            hashs.Add(classId, agent);
            return true;
        }

        public void Remove(String classId)
        {
            if (hashs.ContainsKey(classId))
            {
                hashs.Remove(classId);
            }
        }

        /// <summary>
        /// Returns null for an unknown id, the same result as an agent whose delegate is null.
        /// </summary>
        public DelegateFork Data(String classId)
        {
            if (hashs.ContainsKey(classId))
            {
                return hashs[classId].function;
            }

            return null;
        }

        public void Clear()
        {
            hashs.Clear();
        }
    }
}
