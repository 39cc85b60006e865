/*
 * Builds the header element for a web app row. Update resolves the row's title and app name for a
 * store ID from preview storage; when either is missing it looks up the installed app and caches
 * the result. It then writes a fixed UIJson template holding that title, type "WebAppLauncher" and
 * a list layer style. WebAppTitle returns the title found by the latest Update.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Tizen.Network.Connection;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class WebAppRowElement : Element
    {
        private string storeId;
        private string title;

        public WebAppRowElement(Entity parent, string stored_id, string json = null) : base (parent, json)
        {
            storeId = stored_id;
        }
        ~WebAppRowElement()
        {
        }

        public override void Update()
        {
            using (CheckTime ctSnippet = new CheckTime("CT:Update:" + Parent.ID))
            {
                FSLogger.DebugC("UIJson:%s", UIJson);
                try
                {
                    {
                        // get |title| and |appName| from storage.
                        PreviewManager pm = new PreviewManager();
                        pm.Get(storeId, "title", ref title);
                        string appName = "";
                        pm.Get(storeId, "appName", ref appName);

                        // Both cache writes store info?.Title, so the cached appName equals the
                        // app title. If no app is found, null is stored and the lookup repeats on
                        // the next Update.
                        if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(appName))
                        {

                            // we can not find the title and appName from the storage.
                            DownloadableApp info = FSWebApp.GetAppInfoByStoreIdOrAppId(storeId);
                            if (string.IsNullOrEmpty(title))
                            {
                                // get a title with |storeId|
                                pm.Set(storeId, "title", info?.Title, true);
                                title = info?.Title;
                            }
                            if (string.IsNullOrEmpty(appName))
                            {
                                // get a title with |storeId|
                                pm.Set(storeId, "appName", info?.Title, true);
                            }

                        }
                    }

                    // The template is rebuilt on every call; if an exception occurs it is logged
                    // and UIJson keeps its previous value.
                    JObject template = new JObject();
                    template.Add(new JProperty("title", title));
                    template.Add(new JProperty("type", "WebAppLauncher"));
                    {
                        JObject extension = new JObject();
                        extension.Add(new JProperty("layer_style", "webappline01"));
                        extension.Add(new JProperty("layer_type", "list"));
                        template.Add(new JProperty("extension", extension));
                    }
                    UIJson = template.ToString();

                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Null until an Update has resolved a title.
        /// </summary>
        public string WebAppTitle()
        {
            return title;
        }

    }
}
