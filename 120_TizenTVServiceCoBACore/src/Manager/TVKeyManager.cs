/*
 * Defines the cached data types and the public queries over them. Every query reads the current
 * snapshot from cache.Data() and treats a null snapshot or an empty profile list as having no TV
 * key data. Queries that hand out profiles return copies made with the copy constructors, so
 * callers cannot change the cached objects. SetTVKeyOption stores the live TV option and requests
 * a cache update. The listener list used by Notify is filled and pruned here under the same lock.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Security.CA;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class TVKeyManager : Singleton<TVKeyManager>
    {
        const int ONE_BYTE = 8;

        public enum TVKeyApp
        {
            Home = 0,
            Guide,
            ChannelList
        }

        /// <summary>
        /// Base name of the cache file. The constructor hands its two suffixed variants to the
        /// "no_delete_on_smarthub_reset" service.
        /// </summary>
        const string CACHE_FILENAME = ".tvkeyCache";

        /// <summary>
        /// Key of the stored live TV option, which holds "show" or "hide". BuildCache reads it,
        /// OnTVKeyCacheUpdated seeds it, and SetTVKeyOption writes it.
        /// </summary>
        const string LIVETV_ENABLE = "livetv_enable";

        public class TVKeyOperatorInfo
        {
            public bool enabled = false;

            public string name = null;

            public string guideLogoPath = null;

            public string sourceLogoPath = null;

            public bool installedOperatorExist = false;

            public TVKeyOperatorInfo()
            {

            }

            public TVKeyOperatorInfo(TVKeyOperatorInfo other)
            {
                enabled = other.enabled;
                name = other.name;
                guideLogoPath = other.guideLogoPath;
                sourceLogoPath = other.sourceLogoPath;
                installedOperatorExist = other.installedOperatorExist;
            }

            public void Print()
            {
                FSLogger.InfoC("------------ TVKey Operator : %s1", name);
                FSLogger.InfoC(" Operator Enabled: %s1", (enabled ? "T" : "F"));
                FSLogger.InfoC(" Operator Launcher Icon: %s1", guideLogoPath);
                FSLogger.InfoC(" Operator Source Icon: %s1", sourceLogoPath);
                FSLogger.InfoC(" Operator Installed: %s1", (installedOperatorExist ? "T" : "F"));
            }
        }

        public class TVKeyProfileInfo
        {
            public bool enabled = false;

            public string uuid = null;

            public string name = null;

            public TvMode tvMode = null;

            public int launcherPosition = -1;

            public string launcherLogoPath = null;

            public string sourceLogoPath = null;

            public TVKeyProfileInfo()
            {

            }

            /// <summary>
            /// A null source leaves every field at its default instead of throwing. The TvMode is
            /// rebuilt through its own constructor, not shared with the source.
            /// </summary>
            public TVKeyProfileInfo(TVKeyProfileInfo other)
            {
                if (other != null)
                {
                    enabled = other.enabled;
                    uuid = other.uuid;
                    name = other.name;
                    tvMode = new TvMode(other.tvMode);
                    launcherPosition = other.launcherPosition;
                    launcherLogoPath = other.launcherLogoPath;
                    sourceLogoPath = other.sourceLogoPath;
                }
            }

            public void Print()
            {
                FSLogger.InfoC("------------ TVKey Profile Data ------------");
                FSLogger.InfoC(" ID: %s1", uuid);
                FSLogger.InfoC(" Profile Name: %s1", name);
                FSLogger.InfoC(" Profile Enabled: %s1", (enabled ? "T" : "F"));
                FSLogger.InfoC(" Profile Antenna Mode: %s1", FSLogger.GetEnumName(tvMode?.antennaMode));
                FSLogger.InfoC(" Profile Service Mode: %s1", FSLogger.GetEnumName(tvMode?.serviceMode));
                FSLogger.InfoC(" Profile Position: %d1", launcherPosition);
                FSLogger.InfoC(" Profile Launcher Logo: %s1", launcherLogoPath);
                FSLogger.InfoC(" Profile Source Logo: %s1", sourceLogoPath);
            }
        }

        public class TVKeyCacheData
        {
            public bool LiveTVEnable = true;

            public List<TVKeyProfileInfo> profiles = new List<TVKeyProfileInfo>();

            public TVKeyOperatorInfo opInfo = new TVKeyOperatorInfo();

            public Dictionary<OperatorApplications.OperatorAppType, string> opAppURL = new Dictionary<OperatorApplications.OperatorAppType, string>();

            public TVKeyCacheData()
            {
            }

            /// <summary>
            /// Copies LiveTVEnable and a new TVKeyProfileInfo for each profile, in the same order.
            /// opInfo and opAppURL start as new empty instances.
            /// </summary>
            public TVKeyCacheData(TVKeyCacheData other)
            {
                LiveTVEnable = other.LiveTVEnable;
                foreach (var profile in other.profiles)
                {
                    profiles.Add(new TVKeyProfileInfo(profile));
                }
            }

            public void Print(string message = "")
            {
                FSLogger.InfoC("------------ TVKey Information (%s1) ------------", message);
                FSLogger.InfoC(" LiveTV Tile Enabled: %s1", (LiveTVEnable ? "T" : "F"));
                FSLogger.InfoC(" Profiles Count: %d1", profiles.Count);
                foreach (var profile in profiles)
                {
                    profile.Print();
                }
                FSLogger.InfoC("-------------------------------------------------------");
            }
        }

        /// <summary>
        /// Reports only the first cached profile, whether or not that profile is enabled, and
        /// returns its launcher logo as guideLogoPath. The out values stay null when it returns
        /// false.
        /// </summary>
        public bool GetTVKeyOperatorInfo(out string name, out string guideLogoPath, out string sourceLogoPath)
        {
            name = null;
            guideLogoPath = null;
            sourceLogoPath = null;
            TVKeyCacheData data = cache.Data();
            if (data == null)
            {
                FSLogger.DebugC("TVKeyCacheData = null");
                return false;
            }
            if (data.profiles.Count == 0)
            {
                FSLogger.DebugC("profiles is 0");
                return false;
            }

            name = data.profiles[0].name;
            guideLogoPath = data.profiles[0].launcherLogoPath;
            sourceLogoPath = data.profiles[0].sourceLogoPath;
            FSLogger.DebugC("GetTVKeyOperatorInfo = %s1, %s2, %s3", (data.profiles[0].enabled ? "T" : "F"), data.profiles[0].launcherLogoPath, data.profiles[0].sourceLogoPath);
            return true;
        }

        /// <summary>
        /// Returns true as soon as one profile is enabled. A snapshot with no profiles, or only
        /// disabled ones, gives false.
        /// </summary>
        public bool IsinstalledOperatorExist()
        {
            TVKeyCacheData data = cache.Data();
            if (data == null)
            {
                FSLogger.DebugC("TVKeyCacheData is null");
                return false;
            }

            foreach (var profile in data.profiles)
            {
                if (profile.enabled) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares uuid with string equality and returns a copy of the first match. A uuid that
        /// matches nothing gives false, with profile left null.
        /// </summary>
        public bool GetTVKeyProfileData(string uuid, out TVKeyProfileInfo profile)
        {
            profile = null;
            TVKeyCacheData data = cache.Data();

            if (data == null || data.profiles.Count == 0)
            {
                FSLogger.DebugC("No profile data");
                return false;
            }

            foreach (var p in data.profiles)
            {
                if (p.uuid == uuid)
                {
                    profile = new TVKeyProfileInfo(p);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false rather than an empty copy when there are no profiles, so a true result
        /// always carries at least one profile.
        /// </summary>
        public bool GetTVKeyProfiles(out TVKeyCacheData tvkeyCache)
        {
            tvkeyCache = null;
            TVKeyCacheData data = cache.Data();

            if (data == null || data.profiles.Count == 0)
            {
                FSLogger.DebugC("No profile data");
                return false;
            }

            tvkeyCache = new TVKeyCacheData(data);
            tvkeyCache.Print("GetTVKeyProfiles");

            return true;
        }

        public bool CheckTVKeyAppSupport(TVKeyApp app)
        {
            return false;
        }

        public void LaunchTVKeyApplication(TVKeyApp app)
        {
        }

        /// <summary>
        /// Duplicates are not checked, so registering the same handler twice makes Notify call it
        /// twice. A null handler is accepted, and Notify later skips it.
        /// </summary>
        public void RegisterEventHandler(ITVKeyStatusListener handler)
        {
            lock (listNotify)
            {
                listNotify.Add(new WeakReference<ITVKeyStatusListener>(handler));
                FSLogger.DebugC("RegisterEventHandler %s1 Total : %d1", handler?.ToString(), listNotify.Count);
            }
        }

        /// <summary>
        /// First removes entries whose Get result equals the handler, then removes every entry
        /// whose Get result is null, which prunes collected listeners as a side effect. Passing
        /// null makes both passes remove the same entries.
        /// </summary>
        public void UnregisterEventHandler(ITVKeyStatusListener handler)
        {
            lock (listNotify)
            {
                listNotify.RemoveAll(item => item.Get<ITVKeyStatusListener>() == handler);
                listNotify.RemoveAll(item => item.Get<ITVKeyStatusListener>() == null);
                FSLogger.DebugC("UnregisterEventHandler %s1 Total : %d1", handler?.ToString(), listNotify.Count);
            }
        }

        /// <summary>
        /// Stops at the first profile whose tvMode compares equal with == and logs that profile's
        /// uuid.
        /// </summary>
        public bool IsTVKeyTvMode(TvMode tvMode)
        {
            TVKeyCacheData data = cache.Data();

            if (data == null || data.profiles.Count == 0)
            {
                FSLogger.DebugC("No profile data");
                return false;
            }

            foreach (var profile in data.profiles)
            {
                if (profile.tvMode == tvMode)
                {
                    FSLogger.InfoC("%s1,%s2 is tvkey tvmode (profile id: %s3)", FSLogger.GetEnumName(tvMode.antennaMode), FSLogger.GetEnumName(tvMode.serviceMode), profile.uuid);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Any other key, or a value other than "show" or "hide", is ignored silently. An accepted
        /// value is stored first and a cache update is requested afterwards, so the rebuilt
        /// snapshot picks it up. BuildCache applies it only when at least one profile is found.
        /// </summary>
        public void SetTVKeyOption(string key, string value)
        {
            if(key == LIVETV_ENABLE)
            {
                if (value == "show" || value == "hide")
                {
                    Vdb.GetInstance().SetCustomKey(key, value);
                    cache?.UpdateCacheAsync();
                }
            }
        }

        /// <summary>
        /// A null mode gives false. The DATA, RADIO, ISDB_TEST and All service modes give true
        /// regardless of the cache. Any other mode is true only when a cached profile has that
        /// TvMode. For example, RADIO returns true even with an empty cache.
        /// </summary>
        internal bool CheckTVKeyChannelList(TvMode tvMode)
        {
            if (tvMode == null)
            {
                FSLogger.ErrorC("tvMode is null");
                return false;
            }

            switch (tvMode.serviceMode)
            {
                case ServiceMode.DATA:
                case ServiceMode.RADIO:
                case ServiceMode.ISDB_TEST:
                case ServiceMode.All:
                    return true;
            }

            return IsTVKeyTvMode(tvMode);
        }
    }
}
