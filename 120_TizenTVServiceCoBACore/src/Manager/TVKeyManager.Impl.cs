/*
 * Builds and keeps a file-backed cache of the installed operator profiles, and tells registered
 * listeners whether any profile is enabled. The constructor gives the JsonFileCache BuildCache to
 * produce data and OnTVKeyCacheUpdated to consume it, then queues the signal subscription as a
 * deferred job. Each TVKEY_PRESENT or NETWORK_SELECTION signal requests a cache update, which
 * leads back through those two methods. From there, Notify reaches every listener that is still
 * alive, under a lock on the listener list.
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
        private JsonFileCache<TVKeyCacheData> cache = null;

        /// <summary>
        /// Listeners are held weakly, so registering one does not keep it alive. Entries whose
        /// target has been collected are skipped in Notify and pruned on unregister.
        /// </summary>
        private List<WeakReference<ITVKeyStatusListener>> listNotify = new List<WeakReference<ITVKeyStatusListener>>();

        private SignalSubscriber tvkeySignalSubscriber = null;

        private TVKeyManager()
        {
            // Initializing
            cache = new JsonFileCache<TVKeyCacheData>(CACHE_FILENAME, BuildCache, OnTVKeyCacheUpdated);

            // Subscription is handed to FSLazyThread instead of running here, so construction does
            // not wait on it. Until that job runs, no signal can trigger a cache update.
            FSLazyThread.RegisterJob(RegisterTVKeyStatusEvent, "TVKeyManager.ctor");

            if (ServiceManager.GetInstance().IsServiceReady("no_delete_on_smarthub_reset"))
            {
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("0", CACHE_FILENAME + ".1");
                parameter.Add("1", CACHE_FILENAME + ".2");
                ServiceManager.GetInstance().InvokeService("no_delete_on_smarthub_reset", parameter);
            }
        }

        ~TVKeyManager()
        {
            cache = null;
            tvkeySignalSubscriber = null;
        }

        /// <summary>
        /// Produces a fresh snapshot. Every failure path returns a result with no profiles, so
        /// readers see an empty list rather than an exception. A DllNotFoundException is taken to
        /// mean the feature is absent and is logged at info level. LiveTVEnable keeps its default
        /// of true unless profiles were found and the stored option is exactly "show" or "hide".
        /// </summary>
        private TVKeyCacheData BuildCache()
        {
            using (new CheckTime("BuildCache"))
            {
                TVKeyCacheData result = new TVKeyCacheData();

                try
                {
                    OperatorProfile operatorProfile = API.GetOperatorProfile();
                    if (operatorProfile == null)
                    {
                        FSLogger.ErrorC("GetOperatorProfile FAILED.");
                        return result;
                    }

                    if (!operatorProfile.GetInstalledOperatorProfiles(out List<OperatorProfile.OperatorProfileData> operatorProfiles) || operatorProfiles == null)
                    {
                        return result;
                    }

                    FSLogger.ErrorC("GetInstalledOperatorProfiles profiles count %d1", operatorProfiles.Count);

                    foreach (OperatorProfile.OperatorProfileData profile in operatorProfiles)
                    {
                        if (profile.slotId < 10) continue;

                        TVKeyProfileInfo info = new TVKeyProfileInfo();
                        info.uuid = profile.m_uuid;
                        info.name = CovertProfileName(profile.name);
                        info.tvMode = new TvMode(profile.tvMode);
                        info.launcherPosition = profile.launcher_position;
                        info.launcherLogoPath = profile.launcher_logo_path;
                        info.sourceLogoPath = profile.source_logo_path;

                        // A profile is enabled only if its TV mode has a service count above zero.
                        // A count of zero or below marks it disabled, but the profile is still
                        // added.
                        int nrService = 0;
                        TVServiceManager.GetInstance().GetServiceCountWithTVMode(profile.tvMode, ref nrService);
                        if (nrService <= 0)
                        {
                            FSLogger.ErrorC("%s1 has no channels", profile.name);
                            info.enabled = false;
                        }
                        else
                        {
                            info.enabled = true;
                        }
                        FSLogger.ErrorC("Add Profile %s1 (uuid: %s2, enabled: %s3)", info.name, info.uuid, (info.enabled ? "T" : "F"));

                        result.profiles.Add(info);
                    }

                    if (result.profiles.Count > 0)
                    {
                        string state = Vdb.GetInstance().DataCustomKey(LIVETV_ENABLE)?.ToString();
                        FSLogger.DebugC("LiveTVEnable state: %s1", state);
                        if (state == "show")
                            result.LiveTVEnable = true;
                        else if (state == "hide")
                            result.LiveTVEnable = false;
                    }
                }
                catch (DllNotFoundException e)
                {
                    FSLogger.InfoC("TVKey is NOT Supported. %s1", e.Message);
                    // Clearing here drops profiles added before the exception, so a partly built
                    // list is not returned.
                    result.profiles.Clear();
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't build cache %s1", e.Message);
                    FSLogger.Error(e);
                    result.profiles.Clear();
                }
                finally
                {
                    result.Print("BuildCache");
                }

                return result;
            }
        }

        /// <summary>
        /// Shifts every character right by 8 bits and keeps its high byte, without changing the
        /// length. For example, a char of 0x4100 becomes 0x0041, and one of 0x0041 becomes 0x0000.
        /// </summary>
        private string CovertProfileName(string unicodeName)
        {
            char[] charValue = unicodeName.ToCharArray();
            for (int i = 0; i < charValue.Length; i++)
            {
                charValue[i] >>= 8;
            }
            return new string(charValue);
        }

        /// <summary>
        /// Writes LiveTVEnable to the stored option only when no value is stored yet, so an
        /// existing value is never overwritten here. It then ORs the enabled flags: profiles
        /// flagged false, true, false give true, and an empty list gives false.
        /// </summary>
        private void OnTVKeyCacheUpdated(TVKeyCacheData data)
        {
            data.Print("OnTVKeyCacheUpdated");

            if (Vdb.GetInstance().DataCustomKey(LIVETV_ENABLE) == null)
            {
                Vdb.GetInstance().SetCustomKey(LIVETV_ENABLE, data.LiveTVEnable ? "show" : "hide");
            }

            bool hasAnyTVKey = false;
            foreach (var profile in data.profiles)
            {
                hasAnyTVKey |= profile.enabled;
            }

            // Listeners are not called from this method; the event manager calls Notify later,
            // with the result boxed in the event object's userdata.
            FSEventManager.Send(Notify, new FSEventManager.Object(hasAnyTVKey), FSEventManager.Priority.High);
        }

        /// <summary>
        /// Copies the live targets into a local list under the lock and calls them after releasing
        /// it. A handler that registers or unregisters during its callback therefore does not
        /// modify the list being enumerated.
        /// </summary>
        private void Notify(FSEventManager.Object obj)
        {
            bool hasAnyTVKey = (bool)obj.userdata;

            List<ITVKeyStatusListener> list = new List<ITVKeyStatusListener>();
            lock (listNotify)
            {
                foreach (WeakReference<ITVKeyStatusListener> item in listNotify)
                {
                    ITVKeyStatusListener handler;
                    item.TryGetTarget(out handler);
                    if (handler != null)
                    {
                        list.Add(handler);
                    }
                }
            }

            using (new CheckTime("Notifying TVKeyStatusChanged"))
            {
                foreach (ITVKeyStatusListener handler in list)
                {
                    handler.OnTVKeyStatusChanged(hasAnyTVKey);
                }
            }
        }

        /// <summary>
        /// Both signals are routed to OnTVKeySignalCallback. Any failure here is only logged, and
        /// this method does not retry.
        /// </summary>
        private void RegisterTVKeyStatusEvent(object obj)
        {
            using (new CheckTime("RegisterTVKeyStatusEvent"))
            {
                try
                {
                    tvkeySignalSubscriber = API.GetSignalSubscriber(OnTVKeySignalCallback);
                    if (tvkeySignalSubscriber == null)
                    {
                        FSLogger.ErrorC("GetSignalSubscriber FAILED.");
                        return;
                    }

                    tvkeySignalSubscriber.Subscribe(SignalSubscriber.SignalType.TVKEY_PRESENT, IntPtr.Zero, Profile.Current);
                    tvkeySignalSubscriber.Subscribe(SignalSubscriber.SignalType.NETWORK_SELECTION, IntPtr.Zero, Profile.Current);
                }
                catch (DllNotFoundException e)
                {
                    FSLogger.InfoC("TVKey is NOT Supported. %s1", e.Message);
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't subscribe event %s1", e.Message);
                }
            }
        }

        /// <summary>
        /// Ignores which signal arrived and its data. Every signal only requests an asynchronous
        /// cache update, and the method returns 0.
        /// </summary>
        private int OnTVKeySignalCallback(SignalSubscriber.SignalType signal_type, Profile profile, ushort screenId, SignalData signal_data, IntPtr user_data)
        {
            FSLogger.ErrorC("%s1, %s2, %d1", FSLogger.GetEnumName(signal_type), FSLogger.GetEnumName(profile), screenId);
            using (new CheckTime(string.Format("TVKeySignalCallback [{0}]", signal_type)))
            {
                cache?.UpdateCacheAsync();
            }

            return 0;
        }
    }
}
