/*
 * Tracks which entities show which image URLs. When NotifyUrlUpdate reports that a URL changed, it
 * calls the delegate given to the constructor for each entity tied to that URL. Entities register
 * per URL, Remove forgets an entity across all URLs at once, and each registration serves one
 * notification.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class ImageUpdateManager
    {
        public delegate void ImageUpdateDelegate(Entity entity);
        private ImageUpdateDelegate imageUpdated;
        /// <summary>
        /// Each URL maps to a set, so registering the same entity twice for one URL keeps only one
        /// entry.
        /// </summary>
        Dictionary<string, HashSet<Entity>> dicEntity = new Dictionary<string, HashSet<Entity>>();

        public ImageUpdateManager(ImageUpdateDelegate imageUpdated)
        {
            this.imageUpdated = imageUpdated;
        }

        private void RegisterUrl(Entity entity, string url)
        {
            if (!dicEntity.ContainsKey(url))
            {
                dicEntity[url] = new HashSet<Entity>();
            }

            dicEntity[url].Add(entity);
        }

        public void RegisterUrls(Entity entity, List<string> urls)
        {
            // A null entity or URL list registers nothing.
            if (urls == null || entity == null)
            {
                return;
            }

            foreach (string url in urls)
            {
                RegisterUrl(entity, url);
            }
        }

        public void Remove(Entity entity)
        {
            // Emptied URLs are gathered here and deleted after the loop, because removing keys
            // while enumerating dicEntity would throw.
            List<string> removeList = new List<string>();
            foreach (var element in dicEntity)
            {
                HashSet<Entity> entityList = element.Value;
                if (entityList == null)
                {
                    throw new Exception("Current vpObj list is unexpectedly null!\nCurrnt URL = " + (element.Key ?? "Key is null") + "\nAll URL:\n" + GetErrorInfo());
                }
                entityList.Remove(entity);
                if (entityList.Count == 0)
                {
                    removeList.Add(element.Key);
                }
            }
            foreach (var url in removeList)
            {
                dicEntity.Remove(url);
            }
        }

        public void NotifyUrlUpdate(string url)
        {
            if (!dicEntity.ContainsKey(url))
            {
                FSLogger.InfoC("not found entity by %s1", url);
                return;
            }

            var entityList = dicEntity[url];
            // The URL is dropped before the callbacks run, so an entity must register again to
            // hear of the next update for it.
            dicEntity.Remove(url);
            foreach (var entity in entityList)
            {
                if (entity != null)
                {
                    FSLogger.InfoC("Notify to %s1", entity.ID);
                    imageUpdated?.Invoke(entity);
                }
            }
        }

        string GetErrorInfo()
        {
            // Keys a and b give "\t< a >\n\t< b >" in the error message.
            return "\t< " + string.Join(" >\n\t< ", dicEntity.Keys) + " >";
        }
    }
}
