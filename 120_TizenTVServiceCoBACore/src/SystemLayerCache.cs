/*
 * Builds the default system layer app list, which is a fixed set of component ids plus some that
 * depend on device type, and stores it in the inherited applist under the file name
 * .systemLayerCache. A forced reset first deletes the cache file from the data directory.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Core
{
    class SystemLayerCache : LayerCache
    {

        static readonly string FILENAME = ".systemLayerCache";
        ComponentSystemLayerBase parent = null;

        /// <summary>
        /// The constructor runs a non-forced reset, so a new instance always starts with the
        /// default list and the cache file is left in place.
        /// </summary>
        public SystemLayerCache(ComponentSystemLayerBase parent)
        {
            this.parent = parent;
            Reset();
        }

        /// <summary>
        /// With force set to true, the current cache file is deleted first, and a failure to delete
        /// is only logged. The default list is rebuilt in either case.
        /// </summary>
        public void Reset(bool force = false)
        {
            if (force)
            {
                try
                {
                    // 1. Delete Cache
                    global::System.IO.FileInfo file = new global::System.IO.FileInfo(DB.PATH_DATA + filename);
                    file.Delete();
                }
                catch (Exception ep)
                {
                    FSLogger.Error(ep);

                }
            }

            try
            {
                // 2. Make Default List
                filename = FILENAME;
                List<String> alist = new List<string>();

                alist.Add("s/setting");
                alist.Add("s/source");
                alist.Add("s/digitalbutler");
                alist.Add("s/search");
                alist.Add("s/apps");
                alist.Add("d/multiscreen");
                bool isFrame = false;
                FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.FrameTV, out isFrame);
                bool isAmbientApp = false;
                FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.AmbientApp, out isAmbientApp);

                FSLogger.DebugC("FrameTV:%s1, Ambient:%s2", isFrame ? "T" : "F", isAmbientApp ? "T" : "F");
                // Ambient and Frame support come from config flags, while light home and Portland
                // come from system properties. Each one adds a single id when it is set.
                if (isAmbientApp)
                {
                    alist.Add("s/ambient");
                }
                if (isFrame)
                {
                    alist.Add(Component.ComponentID("s/art", "org.tizen.art-app"));
                }
                if (FSSystemProperty.IsLightHome)
                {
                    alist.Add("d/lighthome");
                }
                if (FSSystemProperty.IsPortland)
                {
                    alist.Add("s/aod");
                }
                alist.Add("s/mled.multiview");
                alist.Add("s/ads");
                alist.Add("s/home");
                // The list is assigned only after it is fully built, so an exception partway
                // through leaves the previous applist in place.
                this.applist = alist;
            }
            catch (Exception ep)
            {
                FSLogger.Exception(ep);
            }
        }
    }

}
