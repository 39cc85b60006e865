using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Make sure the delegate has a return value of type ViewPluginPageBase and takes a single argument of type string.
    /// </summary>
    /// <param name="instanceId"></param>
    /// <returns></returns>
    public delegate ViewPluginPageBase DelegateFork(string instanceId);

    /// <summary>
    /// Information of the agent is as follows:
    /// 'version' is version numeric.
    /// The higher the version number, the later the version
    /// 'function' is Generator().
    /// This delegate function returns the ViewPlugin class.
    /// </summary>
    public class ViewPluginAgent
    {
        internal string packageId;
        public DelegateFork function;
        public int version;

        /// <summary>
        /// packageId is not set here and stays null until internal code assigns it.
        /// </summary>
        public ViewPluginAgent(DelegateFork function, int version)
        {
            this.function = function;
            this.version = version;
        }
    }

    /// <summary>
    /// Management class of ViewPluginPage for Worker FrameworkCore Process.
    /// This is used to obtain a ViewPluginPage component from each ID and create it.
    /// </summary>
    public class ViewPluginPageVersionManager
    {
        /// <summary>
        ///  A maps of collecting a ViewPluginPage about each component.
        /// </summary>
        internal Dictionary<string, ViewPluginAgent> hashs = new Dictionary<string, ViewPluginAgent>();

        /// <summary>
        /// Add the Generator to the existing hash.
        /// The function takes a single argument of type Generator().
        /// If it already has ID or Hash, Do not add it.
        /// </summary>
        /// <param name="classId">Identification of component in hash</param>
        /// <param name="agent">Information of Generator for creation of ViewPluginBase </param>
        /// <returns>
        /// bool : True - Use the entry.
        ///     : False – Already using the ID entry
        /// </returns>
        public bool Add(string classId, ViewPluginAgent agent, string? doxygen = null)
        {
            lock (hashs)
            {
                if (hashs.ContainsKey(classId))
                {
                    ViewPluginAgent agentInHash = hashs[classId];
                    if (agentInHash.version < agent.version)
                    {
                        hashs.Remove(classId);
                    }
                    else
                    {
                        FSLogger.DebugC("%s1 was not added because the version of this component is low", classId);
                        return false;
                    }
                }

                // The doxygen text is used only for logging.
                if (doxygen != null)
                {
                    FSLogger.DebugC(">%s1 (Ver%d1) is added.\n@%s2", classId, (long)agent.version, doxygen);
                }
                hashs.Add(classId, agent);
            }

            return true;
        }

        /// <summary>
        /// Remove from hash with ID
        /// </summary>
        /// <param name="classId">Identification of component</param>
        public void Remove(string classId)
        {
            // Removing an ID that is not registered does nothing.
            lock (hashs)
            {
                if (hashs.ContainsKey(classId))
                {
                    hashs.Remove(classId);
                }
            }
        }

        /// <summary>
        /// Returns a delegate (Generator) corresponding to the ID.
        /// If a delegate exist in hash, returns a delegate
        /// </summary>
        /// <param name="classId">Identification of component</param>
        /// <returns>Delegate (Generator) of ViewPluginBase</returns>
        public DelegateFork Data(string classId)
        {
            // Returns null when the ID is not registered, so callers must check the result before
            // invoking it.
            lock (hashs)
            {
                if (hashs.ContainsKey(classId))
                {
                    return hashs[classId].function;
                }
            }
            return null;
        }


        /// <summary>
        /// Clear the hash
        /// </summary>
        public void Clear()
        {
            // Clears every registration under the same lock used by Add, Remove and Data.
            lock (hashs)
            {
                hashs.Clear();
            }
        }
    }
}
