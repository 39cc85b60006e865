/*
 * Keeps a registry of activity agents keyed by activity ID, where each agent pairs a DelegateFork
 * with an integer version. Add keeps the higher version: a new agent replaces an existing entry
 * only when its version is strictly greater. Add, Remove, Data and Clear each take a lock on the
 * dictionary itself, which serialises them against each other.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.Wizard
{
    public class WizardActivityAgent
    {
        internal string packageId = null;
        public DelegateFork function = null;
        public int version = 0;

        public WizardActivityAgent(DelegateFork function, int version)
        {
            this.function = function;
            this.version = version;
        }
    }

    public class WizardActivityVersionManager
    {
        internal Dictionary<string, WizardActivityAgent> hashs = new Dictionary<string, WizardActivityAgent>();

        public bool Add(string activityId, WizardActivityAgent agent, string doxygen = null)
        {
            lock (this.hashs)
            {
                if (this.hashs.ContainsKey(activityId))
                {
                    WizardActivityAgent tempAgent = this.hashs[activityId];
                    // Equal versions are rejected as well. With version 2 registered, adding
                    // version 2 logs a message and returns false. Adding version 3 removes the old
                    // entry and falls through to the add below.
                    if (tempAgent.version < agent.version)
                    {
                        this.hashs.Remove(activityId);
                    }
                    else
                    {
                        FSLogger.Info($"{activityId} was not added because the version is low");
                        return false;
                    }
                }

                // The doxygen text only affects logging; a null value still registers the agent,
                // just without the log line.
                if (doxygen != null)
                {
                    FSLogger.Info($">{activityId} (Ver{agent.version}) is added.\n@{doxygen}");
                }

                this.hashs.Add(activityId, agent);
                return true;
            }
        }

        public void Remove(string activityId)
        {
            lock (this.hashs)
            {
                if (this.hashs.ContainsKey(activityId))
                {
                    this.hashs.Remove(activityId);
                }
            }
        }

        /// <summary>
        /// Returns the agent's delegate for a known ID, or null when the ID has no entry.
        /// </summary>
        public DelegateFork Data(string activityId)
        {
            lock (this.hashs)
            {
                if (this.hashs.ContainsKey(activityId))
                {
                    return this.hashs[activityId].function;
                }
            }

            return null;
        }

        public void Clear()
        {
            lock (this.hashs)
            {
                this.hashs.Clear();
            }
        }
    }
}
