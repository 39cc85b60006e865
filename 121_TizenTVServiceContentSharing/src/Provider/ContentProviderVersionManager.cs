/*
 * Keeps one ContentProviderAgent per provider id and prefers the highest version when an id is
 * registered more than once. Data gives the stored agent's fork delegate, and
 * ContentProviderManagerCache reads hashs directly to save or check versions.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Provider
{
    internal class ContentProviderVersionManager : IContentProviderVersionManager
    {
        /// <summary>
        /// Internal so ContentProviderManagerCache can iterate it and lock on it.
        /// </summary>
        internal Dictionary<string, ContentProviderAgent> hashs = new Dictionary<string, ContentProviderAgent>();

        /// <summary>
        /// An existing id is replaced only by a strictly higher version. With 2 stored, adding 2
        /// returns false and adding 3 replaces it and returns true.
        /// </summary>
        public bool Add(string id, ContentProviderAgent agent)
        {
            if(hashs.ContainsKey(id))
            {
                ContentProviderAgent pre = hashs[id];
                if(pre.version < agent.version)
                {
                    hashs.Remove(id);
                }
                else
                {
                    FSLogger.Info("[CoSS] " + id + " was not added because the version of this component is low");
                    return false;
                }
            }
            hashs.Add(id, agent);
            return true;
        }
		
        public void Remove(string id)
        {
            if(hashs.ContainsKey(id))
            {
                hashs.Remove(id);
            }
        }

        public DelegateFork Data(string id)
        {
            if(hashs.ContainsKey(id))
            {
                return hashs[id].function;
            }
            // An unknown id gets null instead of an exception.
            return null;
        }

        public void Clear()
        {
            hashs.Clear();
        }
    }
}
