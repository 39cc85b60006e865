/*
 * Tracks whether a fixed set of TV settings menu items is enabled, by querying the Tizen settings
 * service and caching each answer in memory. Construction seeds every ID constant as enabled and
 * gives it an empty listener slot. FlagMenuEnable, or the background refresh in UpdateMenuEnable,
 * asks the service for a value. NotifyKeyChanged stores that value and, only when it differs from
 * the cache, posts an event through FSEventManager. OnNotifyKeyChanged later calls OnChange on
 * each listener still alive for that ID. Queries made before the service reports ready fail and
 * leave the default of true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Settings;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal static class Ext
    {
        /// <summary>
        /// Yields the referenced object, or null once it has been collected, so callers can compare
        /// and prune weak entries in one expression.
        /// </summary>
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            return reference.TryGetTarget(out T target) ? target : null;
        }
    }

    /// <summary>
    /// Keeps menu enable states and listener registrations; all keyed lookups accept only the ID
    /// constants seeded in InitilizeKey.
    /// </summary>
    public sealed class CompSettingEnableChecker : Singleton<CompSettingEnableChecker>
    {
        /// <summary>
        /// Milliseconds; passing it does not end the wait, it only makes every later poll log an
        /// error.
        /// </summary>
        private static readonly int SERVICE_READY_TIME_OUT = 30000;
        // Public Constants
        public static readonly string PICTURE_EXPERT_SETTING = "expert-settings";
        public static readonly string PICTURE_MODE_MENU_ID = "picturemode";
        public static readonly string SOUND_MODE_MENU_ID = "sound-mode";
        public static readonly string EXTERNAL_SOUND_MODE_MENU_ID = "external-sound-mode";
        public static readonly string CAPTION_MENU_ID = "caption";
        public static readonly string SUBTITLE_MENU_ID = "subtitle";
        public static readonly string PIP_MENU_ID = "pip";
        public static readonly string NETWORK_MENU_ID = "network";
        public static readonly string AUDIO_LANGUAGE_DVB_MENU_ID = "audio-language-dvb-entry";
        public static readonly string AUDIO_LANGUAGE_ISDB_MENU_ID = "audio-language-isdb";
        //video game mode
        public static readonly string GAME_MODE = "game-mode";
        public static readonly string GAME_MODE_AUTO = "game-mode-auto";
        public static readonly string GAME_MODE_SETTING = "game-mode-setting-game-mode-auto";

        public static readonly string GAME_MODE_ONOFF_SM = "game-mode-onoff-smartmonitor";
        public static readonly string GAME_MODE_AUTO_SM = "game-mode-auto-smartmonitor";

        public static readonly string AUDIO_FORMAT = "audio-format";
        public static readonly string OFF_TIMER = "offtimer1";
        public static readonly string SLEEP_TIMER = "sleeptimer";

        //additional _settings
        public static readonly string PICTURE_SIZE_MENU_ID = "picturesize-mode";
        public static readonly string PICTURE_SIZE_VIDEO = "picturesize-mode-video";
        public static readonly string PICTURE_SIZE_MYCONTENTS_VIDEO = "picturesize-mode-mycontent-video";
        public static readonly string PICTURE_SIZE_PHOTO = "219picture_size-photo";
        public static readonly string PICTURE_SIZE_MYCONTENTS_PHOTO = "219picture_size-mycontent-photo";

        public static readonly string EXTENAL_EQUALIZER = "wooferequalizer";
        public static readonly string TV_EQUALIZER = "equalizer";
        public static readonly string AUTO_MOTION= "picture-clarity-settings";

        public static readonly string COLOR_SPACE = "color-space";
        public static readonly string COLOR_TONE = "color-tone";
        public static readonly string CONTRAST_ENHANCER = "dynamic-contrast";
        public static readonly string BRIGHTNESS = "brightness";
        public static readonly string CONTRAST = "contrast";
        public static readonly string SHARPNESS = "sharpness";
        public static readonly string COLOR = "color";
        public static readonly string TINT = "tint";

        public static readonly string SOUND_OUTPUT= "soundoutput";
        public static readonly string ENERGY_SAVING_SOLUTION= "energy-saving-solution";

        // Public Delegates
        public delegate void SettingsServiceReadyDone();

        // Public Events
        public event SettingsServiceReadyDone SettingsServiceReadyDoneEvent;

        // Public Methods
        public bool IsReady()
        {
            // Asks the service directly each time; nothing here caches readiness.
            return Tizen.TV.Service.Settings.Settings.FlagServiceReady();
        }

        /// <summary>
        /// Returns at once; the polling below continues asynchronously and reports completion only
        /// through SettingsServiceReadyDoneEvent.
        /// </summary>
        public void WaitSettingServiceReady()
        {
            WaitSettingServiceReadyAsync();
        }

        private async void WaitSettingServiceReadyAsync()
        {
            try
            {
                int waitTime = 0;
                bool isServiceReady = false;
                while (!isServiceReady)
                {
                    // The first check comes after a full second even if the service is already up,
                    // so the event fires no sooner than about 1000 ms. Example: still not ready
                    // after 31 polls gives waitTime 31000, which exceeds 30000 and logs the error.
                    await Task.Delay(1000);
                    waitTime += 1000;
                    isServiceReady = Tizen.TV.Service.Settings.Settings.FlagServiceReady();
                    FSLogger.DebugC($"Waiting Setting Service Ready: {waitTime}");
                    if (waitTime > SERVICE_READY_TIME_OUT)
                    {
                        FSLogger.ErrorC("Settings Service Ready WaitTime too long!");
                    }
                }
                // Raised once per call, and only to handlers subscribed by the time polling
                // finishes.
                SettingsServiceReadyDoneEvent?.Invoke();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// The return value says whether the query succeeded, and menuVisible stays true on any
        /// failure. Unlike FlagMenuEnable, the result is neither cached nor sent to listeners.
        /// </summary>
        public bool FlagMenuVisible(string menuId, out bool menuVisible)
        {
            FSLogger.DebugC($"menuId : {menuId}");
            menuVisible = true;
            if (IsReady() == false)
            {
                FSLogger.DebugC($"Settings Service is not ready");
                return false;
            }
            // The service call runs inside a CheckDeadlock scope that is disposed on every exit
            // path, including the early returns below.
            using (new CheckDeadlock($"FlagMenuVisible ID: {menuId}"))
            {
                FSLogger.DebugC($"menuId : {menuId}");
                try
                {
                    if (Tizen.TV.Service.Settings.Settings.GetItemVisible(menuId, out menuVisible) == false)
                    {
                        FSLogger.ErrorC("Settings.GetItemPathVisible return false");
                        return false;
                    }
                }
                catch
                {
                    FSLogger.ErrorC("Settings.GetItemVisible got exception return false");
                    return false;
                }
            }
            FSLogger.DebugC($"menuId : {menuId} /visible : {(menuVisible ? "T" : "F")}");
            return true;
        }

        /// <summary>
        /// Same query pattern as FlagMenuVisible, but a successful result is passed to
        /// NotifyKeyChanged, which updates the cache and may notify listeners. A failed query
        /// leaves the cache untouched.
        /// </summary>
        public bool FlagMenuEnable(string menuId, out bool menuEnable)
        {
            FSLogger.DebugC($"menuId : {menuId}");
            menuEnable = true;
            if (IsReady() == false)
            {
                FSLogger.DebugC($"Settings Service is not ready");
                return false;
            }
            using (new CheckDeadlock($"FlagMenuEnable ID: {menuId}"))
            {
                try
                {
                    if (Tizen.TV.Service.Settings.Settings.GetItemPathEnable(menuId, out menuEnable) == false)
                    {
                        FSLogger.ErrorC("Settings.GetItemPathEnable return false");
                        return false;
                    }
                }
                catch
                {
                    FSLogger.ErrorC("Settings.GetItemPathEnable got exception return false");
                    return false;
                }
            }
            FSLogger.DebugC($"menuId : {menuId} /enable : {(menuEnable ? "T" : "F")}");
            // An ID outside the seeded set is only logged by NotifyKeyChanged; this method still
            // returns true.
            NotifyKeyChanged(menuId, menuEnable);
            return true;
        }

        /// <summary>
        /// Reads only the cache and makes no service call, so it reflects the last successful
        /// FlagMenuEnable. An unknown ID throws internally, is logged, and yields true.
        /// </summary>
        public void FlagMenuEnableCache(string menuId, out bool menuEnable)
        {
            try
            {
                if (menuItemKey.ContainsKey(menuId) == false)
                {
                    throw new Exception("Wrong ID: " + menuId);
                }
                menuEnable = menuItemKey[menuId];
                FSLogger.DebugC($"menuId : {menuId}, menuEnable : {(menuEnable ? "T" : "F")}");
            }
            catch (System.Exception e)
            {
                menuEnable = true;
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Collapses repeated refresh requests per ID. The count is capped at 2, meaning one query
        /// in flight plus one queued, so a change made after the running query started is still
        /// picked up. Example: three quick calls count 1, then 2, and the third is dropped.
        /// </summary>
        public void UpdateMenuEnable(string menuId)
        {
            try
            {
                // The dictionary itself is the lock object, and the worker's decrement uses the
                // same lock.
                lock (enableMenuCount)
                {
                    if (enableMenuCount.TryGetValue(menuId, out int value))
                    {
                        if (value >= 2)
                        {
                            FSLogger.DebugC($"queue already exist ignore it menuId: {menuId}");
                            return;
                        }
                        ++enableMenuCount[menuId];
                    }
                    else
                    {
                        enableMenuCount.Add(menuId, 1);
                    }
                    FSLogger.DebugC($"menuId: {menuId}, count; {enableMenuCount[menuId]}");
                }
                FSParallelThread.Task(o =>
                {
                    FSLogger.DebugC($"FSParallelThread start menuId: {menuId}, count; {enableMenuCount[menuId]}");
                    // Runs on a worker thread, so listener notification can start off the caller's
                    // thread.
                    FlagMenuEnable(menuId, out bool menuEnable);
                    // When FlagMenuEnable succeeded it has already stored this value, so this call
                    // finds it equal and skips.
                    NotifyKeyChanged(menuId, menuEnable);
                    lock (enableMenuCount)
                    {
                        --enableMenuCount[menuId];
                        // Clamps the count at zero so it can never fall below the state in which a
                        // new request starts at 1.
                        if (enableMenuCount[menuId] < 0)
                        {
                            enableMenuCount[menuId] = 0;
                        }
                        FSLogger.DebugC($"FSParallelThread end menuId: {menuId}, count; {enableMenuCount[menuId]}");
                    }
                    return null;
                }, null, false, 5000);
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Listeners hear only transitions: an unchanged value returns early. The cache is written
        /// before the event is sent, so the handler reads the new value. Only the ID travels with
        /// the event, and the handler reads the cache when it runs, so it sees whatever value is
        /// current at that moment.
        /// </summary>
        private void NotifyKeyChanged(string menuId, bool menuEnable)
        {
            try
            {
                if (menuItemKey.ContainsKey(menuId) == false)
                {
                    throw new Exception("Wrong ID: " + menuId);
                }
                if (menuItemKey[menuId] == menuEnable)
                {
                    FSLogger.DebugC("Same Status Skip!!");
                    return;
                }
                menuItemKey[menuId] = menuEnable;
                FSEventManager.Send(OnNotifyKeyChanged, new FSEventManager.Object(this, new object[] { menuId }), FSEventManager.Priority.kContants);
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Accepts only seeded IDs and creates the list on first use. The handler is held weakly,
        /// so the caller must keep it alive elsewhere. Registering the same handler twice adds two
        /// entries, and it is then called twice per change.
        /// </summary>
        public bool RegisterEnableChanged(string key, IEnableListener handler)
        {
            FSLogger.DebugC($"RegisterConfigBoolChanged key: {key}");
            if (!keyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            if (keyNotifier[key] == null)
            {
                keyNotifier[key] = new List<WeakReference<IEnableListener>>();
            }
            keyNotifier[key].Add(new WeakReference<IEnableListener>(handler));
            return true;
        }

        /// <summary>
        /// Removes every entry for the handler and also prunes entries whose targets were
        /// collected. It returns false for a seeded ID that never had a registration.
        /// </summary>
        public bool UnregisterEnableChanged(string key, IEnableListener handler)
        {
            FSLogger.DebugC($"UnregisterConfigBoolChanged key: {key}");
            if (!keyNotifier.ContainsKey(key))
            {
                FSLogger.ErrorC("notifier does not contain key!!");
                return false;
            }
            if (keyNotifier[key] == null)
            {
                FSLogger.DebugC("boolKeyNotifier already null!!");
                return false;
            }
            // A handler registered several times is removed in full by this single call.
            keyNotifier[key].RemoveAll(item => item.Get() == handler);
            keyNotifier[key].RemoveAll(item => item.Get() == null);
            return true;
        }

        /// <summary>
        /// Runs when FSEventManager dispatches the event posted by NotifyKeyChanged. Listeners are
        /// first copied into a separate list, so a listener that registers or unregisters during
        /// OnChange does not change the list being enumerated. Collected references are skipped
        /// here but not removed.
        /// </summary>
        private void OnNotifyKeyChanged(FSEventManager.Object context)
        {
            try
            {
                var param = (object[])context.param;
                var key = (string)param[0];
                FSLogger.DebugC($"OnNotifyKeyChanged key: {key} / value: {(menuItemKey[key] ? "T" : "F")}");
                if (keyNotifier[key] == null)
                {
                    FSLogger.DebugC("Notifier List is null");
                    return;
                }

                List<IEnableListener> callbacks = new List<IEnableListener>();

                foreach (WeakReference<IEnableListener> delegeate in keyNotifier[key])
                {
                    IEnableListener listener = null;
                    delegeate.TryGetTarget(out listener);
                    if (listener != null)
                    {
                        callbacks.Add(listener);
                    }
                }
                foreach (IEnableListener listener in callbacks)
                {
                    using (new CheckTime($"NotifyKeyChanged : {listener.GetType().Name}/ {listener.GetType().Module}"))
                    {
                        // The catch sits outside the loop, so an exception from one listener stops
                        // the listeners after it for this change.
                        listener.OnChange(key, menuItemKey[key]);
                    }
                }
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        // Public Constructors
        public CompSettingEnableChecker()
        {
            // Seeding must happen here, because every keyed lookup elsewhere treats an absent ID
            // as an error.
            InitilizeKey();
        }

        // Private Methods
        private void InitilizeKey()
        {
            // Every ID starts as enabled, matching the value the query methods hand back on
            // failure.
            menuItemKey = new Dictionary<string, bool>();
            menuItemKey.Add(PICTURE_EXPERT_SETTING, true);
            menuItemKey.Add(PICTURE_MODE_MENU_ID, true);
            menuItemKey.Add(SOUND_MODE_MENU_ID, true);
            menuItemKey.Add(EXTERNAL_SOUND_MODE_MENU_ID, true);
            menuItemKey.Add(CAPTION_MENU_ID, true);
            menuItemKey.Add(SUBTITLE_MENU_ID, true);
            menuItemKey.Add(PIP_MENU_ID, true);
            menuItemKey.Add(NETWORK_MENU_ID, true);
            menuItemKey.Add(AUDIO_LANGUAGE_DVB_MENU_ID, true);
            menuItemKey.Add(AUDIO_LANGUAGE_ISDB_MENU_ID, true);
            menuItemKey.Add(GAME_MODE, true);
            menuItemKey.Add(GAME_MODE_AUTO, true);
            menuItemKey.Add(GAME_MODE_SETTING, true);
            menuItemKey.Add(GAME_MODE_ONOFF_SM, true);
            menuItemKey.Add(GAME_MODE_AUTO_SM, true);
            menuItemKey.Add(AUDIO_FORMAT, true);
            menuItemKey.Add(OFF_TIMER, true);
            menuItemKey.Add(SLEEP_TIMER, true);
            menuItemKey.Add(PICTURE_SIZE_MENU_ID, true);
            menuItemKey.Add(PICTURE_SIZE_VIDEO, true);
            menuItemKey.Add(PICTURE_SIZE_MYCONTENTS_VIDEO, true);
            menuItemKey.Add(PICTURE_SIZE_PHOTO, true);
            menuItemKey.Add(PICTURE_SIZE_MYCONTENTS_PHOTO, true);
            menuItemKey.Add(EXTENAL_EQUALIZER, true);
            menuItemKey.Add(TV_EQUALIZER, true);
            menuItemKey.Add(AUTO_MOTION, true);
            menuItemKey.Add(COLOR_SPACE, true);
            menuItemKey.Add(COLOR_TONE, true);
            menuItemKey.Add(CONTRAST_ENHANCER, true);
            menuItemKey.Add(BRIGHTNESS, true);
            menuItemKey.Add(CONTRAST, true);
            menuItemKey.Add(SHARPNESS, true);
            menuItemKey.Add(COLOR, true);
            menuItemKey.Add(TINT, true);
            menuItemKey.Add(SOUND_OUTPUT, true);
            menuItemKey.Add(ENERGY_SAVING_SOLUTION, true);

            // Gives each cached ID a null listener slot, which is created on registration. This
            // relies on the keyNotifier field initializer having already run, which it does before
            // the constructor body.
            foreach (KeyValuePair<string, bool> item in menuItemKey)
            {
                keyNotifier.Add(item.Key, null);
            }
        }

        /// <summary>
        /// Last known enable state per ID. Its key set is fixed after construction, and values
        /// change only in NotifyKeyChanged.
        /// </summary>
        private Dictionary<string, bool> menuItemKey = null;
        /// <summary>
        /// Weak listener lists per ID. The key set matches menuItemKey, and the lists stay null
        /// until the first registration.
        /// </summary>
        private Dictionary<string, List<WeakReference<IEnableListener>>> keyNotifier = new Dictionary<string, List<WeakReference<IEnableListener>>>();
        /// <summary>
        /// Number of queued or running background refreshes per ID, kept between 0 and 2 by
        /// UpdateMenuEnable.
        /// </summary>
        private Dictionary<string, int> enableMenuCount = new Dictionary<string, int>();
   }
}
