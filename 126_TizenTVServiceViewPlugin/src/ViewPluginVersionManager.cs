/*
 * Keeps the registry that maps class ids to ViewPluginAgent entries. Each entry pairs a
 * DelegateFork, which builds a plugin from a parent and an instance id, with an integer version.
 * IViewPluginFactory implementations fill a ViewPluginVersionManager through Add, and Data returns
 * the delegate for a class id. Every method locks the hashs dictionary itself, which the cache
 * class also locks while it reads the registry.
 */
using Tizen.TV.Service.CoBA.Common;
using System.Collections.Generic;

namespace Tizen.TV.Service.ViewPlugin
{
    public delegate ViewPluginBase DelegateFork(ViewPluginBase parent, string instanceId);

    public interface IViewPluginFactory
    {
        bool GetViewPlugin(ref ViewPluginVersionManager vvm);
    }

    public class ViewPluginAgent
    {
        internal string packageId;
        public DelegateFork function;
        public int version;

        public ViewPluginAgent(DelegateFork function, int version)
        {
            this.function = function;
            this.version = version;
        }
    }

    public class ViewPluginVersionManager
    {
        internal Dictionary<string, ViewPluginAgent> hashs = new Dictionary<string, ViewPluginAgent>();
        /// <summary>
        /// Keeps only the highest version for each class id. If v2 is registered, adding v3
        /// replaces it and returns true, while adding v2 or v1 keeps the old entry and returns
        /// false. The doxygen text only controls the debug log.
        /// </summary>
        public bool Add(string classId, ViewPluginAgent agent, string doxygen = null)
        {
            lock (hashs)
            {
                if (hashs.ContainsKey(classId))
                {
                    ViewPluginAgent agentOld = hashs[classId];
                    if (agentOld.version < agent.version)
                    {
                        hashs.Remove(classId);
                    }
                    else
                    {
                        FSLogger.DebugC(classId + " was not added because the version of this component is low");
                        return false;
                    }
                }
                
                if (doxygen != null)
                {
                   FSLogger.DebugC(">" + classId + "  (Ver" + agent.version  + ") is added. \n" + "@" + doxygen);
                }

                hashs.Add(classId, agent);
            }
            return true;
        }
        public void Remove(string classId)
        {
            lock (hashs)
            {
                if (hashs.ContainsKey(classId))
                {
                    hashs.Remove(classId);
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown class id rather than throwing.
        /// </summary>
        public DelegateFork Data(string classId)
        {
            lock (hashs)
            {
                if (hashs.ContainsKey(classId))
                {
                    return hashs[classId].function;
                }
            }
            return null;
        }

        // should be used carefully.
        public void Clear()
        {
            lock (hashs)
            {
                hashs.Clear();
            }
        }
    }
}
