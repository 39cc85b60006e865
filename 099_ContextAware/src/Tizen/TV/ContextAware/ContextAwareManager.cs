namespace Tizen.TV.ContextAware
{
    using global::System;
    using Tizen.TV.Security.Privilege;
    using global::System.IO;

    /// <summary>
    /// Provides ContextAware controls and notifications.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    public static class ContextAwareManager
    {
        /// <summary>
        /// smackLabel
        /// </summary>
        private static string smackLabel;

        /// <summary>
        /// uid
        /// </summary>
        private static string uid;

        /// <summary>
        /// clientSession
        /// </summary>
        private static string clientSession = "";

        /// <summary>
        /// privilege
        /// </summary>
        private static string privilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// cynaraInitialised
        /// </summary>
        private static bool cynaraInitialised = false;

        /// <summary>
        /// InitialiseCynaraCheck Checker
        /// </summary>
        private static void InitialiseCynaraCheck()
        {
            // This repeats the initialisation in ContextAwareAPI but keeps its own state, so each
            // class runs initialisation at most once for itself.
            try
            {
                if (Cynara.CynaraInitialize(false) != 0)
                {
                    throw new UnauthorizedAccessException("Unable to Check Access, Try later");
                }

                // The label is read from this process's own attribute file, so the check is made
                // for the calling process.
                try { smackLabel = File.ReadAllText(@"/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
                uid = Cynara.GetUid();

                // The flag is set only after every step before it has succeeded.
                cynaraInitialised = true;
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Checks Security Access
        /// </summary>
        private static void CheckSecurityAccess()
        {
            try
            {
                // Initialisation runs lazily on the first check; concurrent first calls are not
                // serialised here.
                if (!cynaraInitialised)
                {
                    InitialiseCynaraCheck();
                }

                // The session is the empty string, so the check rests only on label, uid and
                // privilege.
                int checkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);

                // Only a result of exactly 2 allows access; every other value throws.
                if (checkResult != 2)
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ContextAwareManager class.
        /// </summary>
        static ContextAwareManager()
        {
            try
            {
                // The check runs in the static constructor, before any member of this class is
                // first used. A refusal there makes every later use of the class throw
                // TypeInitializationException.
                CheckSecurityAccess();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Event for ChannelChanged
        /// Raised when the Channel Changes.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public static event EventHandler<ChannelChangedEventArgs> ChannelChanged
        {
            add
            {
                // Handlers are stored on the shared implementation instance and not on this class.
                // A handler added through here is therefore the same one that gets removed.
                ContextAwareImpl.Instance.ChannelChanged += value;
            }

            remove
            {
                // Removing a handler that was never added follows the usual event semantics and
                // has no effect.
                ContextAwareImpl.Instance.ChannelChanged -= value;
            }
        }

        /// <summary>
        /// Initialize the ContextAware of ContextAwareManager.
        /// </summary>
        /// <returns><see lanword="true"/> if ContextAware has been initialized for this application
        /// </returns>
        /// <since_tizen> 5 </since_tizen>
        public static bool InitService()
        {
            return ContextAwareImpl.Instance.InitService();
        }

        /// <summary>
        /// Finalize the ContextAware of ContextAwareManager.
        /// </summary>
        /// <returns><see lanword="true"/> if Finalizing ContextAware has been for this application
        /// </returns>
        /// <since_tizen> 5 </since_tizen>
        public static bool FiniService()
        {
            return ContextAwareImpl.Instance.FiniService();
        }

        /// <summary>
        /// To Set Source And Model Type
        /// </summary>
        /// <param name="srcType">srcType</param>
        /// <param name="modelType">modelType</param>
        /// <returns>boolean</returns>
        /// <since_tizen> 5 </since_tizen>
        public static bool SetSourceAndModel(ContextAwareSrcType srcType, ContextAwareModelType modelType)
        {
            return ContextAwareImpl.Instance.SetSourceAndModel(srcType, modelType);
        }

        /// <summary>
        /// To Get Source And Model
        /// </summary>
        /// <param name="srcType">srcType</param>
        /// <param name="modelType">modelType</param>
        /// <returns>boolean</returns>
        /// <since_tizen> 5 </since_tizen>
        public static bool GetSourceAndModel(ref ContextAwareSrcType srcType, ref ContextAwareModelType modelType)
        {
            // The values are passed by ref, so the caller's variables are overwritten with
            // whatever the implementation writes.
            return ContextAwareImpl.Instance.GetSourceAndModel(ref srcType, ref modelType);
        }

        /// <summary>
        /// To Get Channel List
        /// </summary>
        /// <param name="channelList">Channel List</param>
        /// <param name="elementSize"> Size</param>
        /// <returns>boolean</returns>
        /// <since_tizen> 5 </since_tizen>
        public static bool GetChannelList(out string channelList, ref int elementSize)
        {
            // elementSize is passed by ref, so the implementation may both read it and overwrite
            // it.
            return ContextAwareImpl.Instance.GetChannelList(out channelList, ref elementSize);
        }

        /// <summary>
        /// To Get Current Channel Info
        /// </summary>
        /// <param name="channelInfo">Channel info</param>
        /// <returns>boolean</returns>
        /// <since_tizen> 5 </since_tizen>
        public static bool GetCurrentChannelInfo(out string channelInfo)
        {
            return ContextAwareImpl.Instance.GetCurrentChannelInfo(out channelInfo);
        }

        /// <summary>
        /// To Remove Channel from List
        /// </summary>
        /// <param name="major">Major Index</param>
        /// <param name="minor">Minor Index</param>
        /// <param name="srcExtType">Source External Type</param>
        /// <since_tizen> 5 </since_tizen>
        public static void RemoveChannelFromList(int major, int minor, ContextAwareSrcExtType srcExtType)
        {
            // This returns nothing, so the caller cannot tell whether a channel was removed.
            ContextAwareImpl.Instance.RemoveChannelFromList(major, minor, srcExtType);
        }

        /// <summary>
        /// To Remove Channel from List with Service ID
        /// </summary>
        /// <param name="major">Major Index</param>
        /// <param name="minor">Minor Index</param>
        /// <param name="serviceID">serviceID Index</param>
        /// <param name="srcExtType">Source External Type</param>
        /// <since_tizen> 5 </since_tizen>
        public static void RemoveChannelFromListWithServiceID(int major, int minor, string serviceID, ContextAwareSrcExtType srcExtType)
        {
            ContextAwareImpl.Instance.RemoveChannelFromListWithServiceID(major, minor, serviceID, srcExtType);
        }

        /// <summary>
        /// To Set Firstscreen Action
        /// </summary>
        /// <param name="componentId"> Voice Guide component Id</param>
        /// <param name="jsonData"> Voice Guide Action Json string</param>
        /// <since_tizen> 5 </since_tizen>
        public static void SetFirstscreenAction(string componentId, string jsonData)
        {
            ContextAwareImpl.Instance.SetFirstscreenAction(componentId, jsonData);
        }

        /// <summary>
        /// To Get Voice Guide Recommand List
        /// </summary>
        /// <returns> Recommendation channel list</returns>
        /// <since_tizen> 5 </since_tizen>
        public static string GetVoiceGuideRecommandList()
        {
            return ContextAwareImpl.Instance.GetVoiceGuideRecommandList();
        }

        /// <summary>
        /// To Reset Recommend Data
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public static void ResetData()
        {
            ContextAwareImpl.Instance.ResetData();
        }
    }
}
