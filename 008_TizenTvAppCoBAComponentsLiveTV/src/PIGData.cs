/*
 * Holds the state of one PIG entry, which is treated as a recent app when AppID is non-empty and
 * otherwise as a broadcast source with channel and program details. For TV sources,
 * UpdateManualLock refreshes the manual lock from the TV service's locked mode. UpdateRatingLock
 * takes an explicit value or queries the TVPlus or AV control API. Both return whether the flag
 * changed, and both run under the same monitor as ClearData. Subclasses supply HasChannelInfo,
 * which IsTimeout depends on, and may extend printing and clearing.
 */
using System;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.Hybridcast;


namespace Tizen.Tv.App.CoBA.Components.LiveTV
{

    public abstract class PIGData
    {
        public string AppID = "";
        public string AppTitle = "";
        public string AppStoreID = "";
        public bool AppPlayable = false;
        public bool AppLock = false;

        public SourceType SourceType = SourceType.Undefined;
        public SourceMbrActivityIndex MbrIndex = SourceMbrActivityIndex.UNDEFINED;
        public bool IsTVPlus = false;
        public string ActionData = "";
        public ActionType ActionType = ActionType.Unknown;
        /// <summary>
        /// Written only by UpdateManualLock and ClearData; callers read it through IsManualLocked.
        /// </summary>
        private bool manualLock = false;
        public string ChannelName = "";
        public string ChannelNumber = "";
        public bool ATSC30 = false;
        public string ProgramName = "";
        /// <summary>
        /// DisplayFrom and DisplayUntil form an inclusive window in the same units as the time
        /// passed to IsTimeout; both zero means no window at all.
        /// </summary>
        public ulong DisplayFrom = 0;
        public ulong DisplayUntil = 0;
        public string ThumbnailPath = "";
        /// <summary>
        /// Protected so that an override of UpdateRatingLock can set it directly.
        /// </summary>
        protected bool ratingLock = false;

        /// <summary>
        /// Serializes the lock refreshes and ClearData so a reset cannot interleave with a refresh
        /// of the same flags.
        /// </summary>
        protected object synclock = new object();

        public bool IsTimeout(ulong curUTCTime)
        {
            // An entry without channel info never times out; the base HasChannelInfo returns
            // false, so this holds unless a subclass overrides it.
            if (!HasChannelInfo())
            {
                return false;
            }

            // Example: with DisplayFrom 100 and DisplayUntil 200, times 100 and 200 return false
            // and 201 returns true. With both bounds zero, every time returns true.
            if ((DisplayFrom != 0 || DisplayUntil != 0) && curUTCTime >= DisplayFrom && curUTCTime <= DisplayUntil)
            {
                return false;
            }

            return true;
        }

        public bool UpdateManualLock()
        {
            // Non-TV sources keep their current flag and report no change.
            if (SourceType != SourceType.TV)
            {
                FSLogger.DebugC($"{FSLogger.GetEnumName(SourceType)} is no need to update manual lock");
                return false;
            }

            lock (synclock)
            {
                LockedMode l = LockedMode.LOCK_NONE;
                bool current = this.manualLock;
                // newLocked starts at the current value, so if the lookup throws, the flag is left
                // as is and the method returns false.
                bool newLocked = current;
                try
                {
                    using (CheckTime c = new CheckTime($"GetLockedMode of {ActionData}"))
                    {
                        using (ServiceData data = Singleton<TVServiceManager>.GetInstance().FindService(ActionData, false))
                        {
                            // A service that cannot be found is treated as unlocked.
                            l = (data != null) ? data.GetLockedMode() : LockedMode.LOCK_NONE;
                        }
                    }

                    // Only PIN and permanent locks count as manually locked; any other mode clears
                    // the flag.
                    newLocked = (l == LockedMode.LOCK_PIN || l == LockedMode.LOCK_PERMANENT);
                    FSLogger.InfoC($"[{ActionData}] Update ManualLock {(current ? "T" : "F")} -> {(newLocked ? "T" : "F")}, LockedMode: {FSLogger.GetEnumName(l)}");
                    manualLock = newLocked;
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }

                // True only when the stored flag actually changed, so callers can refresh only on
                // a real change.
                return (current != newLocked);
            }
        }

        public virtual bool UpdateRatingLock(bool? locked = null)
        {
            if (SourceType != SourceType.TV)
            {
                FSLogger.DebugC($"{FSLogger.GetEnumName(SourceType)} is no need to update program rating lock");
                return false;
            }

            lock (synclock)
            {
                bool current = this.ratingLock;
                bool newLocked = current;
                try
                {
					// An explicit value bypasses both queries and is stored as given.
					if(locked != null)
					{
						newLocked = (bool)locked;
					}
					else if (IsTVPlus == true)
					{
						using (CheckTime c = new CheckTime($"CheckTVPlusRatingLock"))
						{
							var tvPlusApi = HybridcastAPIFactory.GetTVPlusAPI();
							if (tvPlusApi == null)
							{
								FSLogger.ErrorC("Can't get TVPlus API.");
								// Returns before the assignment below, so the stored flag stays
								// unchanged and no change is reported.
								return false;
							}
							newLocked = tvPlusApi.CheckTVPlusRatingLock();
						}
					}
					else
					{

						using (CheckTime c = new CheckTime($"GetRatingLockState"))
						{
							using (Tizen.TV.Broadcast.TVService.API.Interface.IAVControl api =
								Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateAVControl())
							{
								// The call may write newLocked through ref even when it fails, so
								// a return value other than 1 restores the previous value below.
								int ret = api.GetRatingLockState(ref newLocked);

								FSLogger.InfoC($"GetRatingLockState. ret: {ret}, currentLock: {(newLocked ? "T" : "F")}");

								if (ret != 1)
								{
									FSLogger.ErrorC($"GetRatingLockState failed. ret: {ret}");
									// Keeps the old flag on failure, so the method returns false
									// instead of reporting a change caused by a bad read.
									newLocked = current;
								}
							}
						}
					}
                    FSLogger.InfoC($"[{ActionData}] Update RatingLock {(current ? "T" : "F")} -> {(newLocked ? "T" : "F")}");
                    ratingLock = newLocked;
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }

                return (current != newLocked);
            }
        }

        public bool IsManualLocked()
        {
            return manualLock;
        }

        public bool IsRatingLocked()
        {
            return ratingLock;
        }

        /// <summary>
        /// Base entries report no channel info; see IsTimeout for the effect.
        /// </summary>
        public virtual bool HasChannelInfo()
        {
            return false;
        }

        public PIGDataType GetPIGDataType()
        {
            // Any non-empty AppID makes the entry an App, even if source fields such as ActionData
            // are also set.
            if (!string.IsNullOrEmpty(AppID))
            {
                FSLogger.DebugC($"Recent APP. {AppID}, {AppTitle}, {AppStoreID}");
                return PIGDataType.App;
            }
            else
            {
                return PIGDataType.Source;
            }
        }

        public bool IsAppPlayable()
        {
            // False for source entries even if AppPlayable was set, because the type check comes
            // first.
            if (GetPIGDataType() == PIGDataType.App && AppPlayable == true)
            {
                return true;
            }

            return false;
        }

        public bool IsAppLocked()
        {
            if (GetPIGDataType() == PIGDataType.App && AppLock == true)
            {
                return true;
            }
            return false;
        }

        public bool HasValidActionPlayUrl()
        {
            // Only checks that ActionData is non-empty, not that it is well formed.
            return (!string.IsNullOrEmpty(ActionData));
        }

        protected virtual void PrintPIGContent()
        {
            // Prints only the field group that matches the type decided by AppID.
            if (string.IsNullOrEmpty(AppID))
            {
                FSLogger.DebugC($"    - Source:          {FSLogger.GetEnumName(SourceType)}, {FSLogger.GetEnumName(MbrIndex)} (tvplus: {(IsTVPlus ? "T" : "F")})");

                FSLogger.DebugC($"    - ActionData:      {ActionData}");
                FSLogger.DebugC($"    - ActionType:      {FSLogger.GetEnumName(ActionType)}");
                FSLogger.DebugC($"    - ChannelName:     {ChannelName}");
                FSLogger.DebugC($"    - ChannelNumber:   {ChannelNumber}");
                FSLogger.DebugC($"    - ATSC 3.0 Ch:     {(ATSC30 ? "T" : "F")}");
                FSLogger.DebugC($"    - ProgramName:     {ProgramName}");
                FSLogger.DebugC($"    - DisplayFrom:     {DisplayFrom}");
                FSLogger.DebugC($"    - DisPlayUntil:    {DisplayUntil}");
                FSLogger.DebugC($"    - ThumbnailPath:   {ThumbnailPath}");
                FSLogger.DebugC($"    - ManualLock:      {(manualLock ? "T" : "F")}");
                FSLogger.DebugC($"    - RatingLock:      {(ratingLock ? "T" : "F")}");
            }
            else
            {
                FSLogger.DebugC($"    - App ID:          {AppID}");
                FSLogger.DebugC($"    - App Title:       {AppTitle}");
                FSLogger.DebugC($"    - App StoreID:     {AppStoreID}");
                FSLogger.DebugC($"    - App Playable:    {(AppPlayable ? "T" : "F")}");
                FSLogger.DebugC($"    - App Lock:        {(AppLock ? "T" : "F")}");
            }
        }

        protected virtual void ClearData()
        {
            // Restores every field to its initializer value under the monitor, including both lock
            // flags.
            lock (synclock)
            {
                AppID = "";
                AppTitle = "";
                AppStoreID = "";
                AppPlayable = false;
                AppLock = false;
                SourceType = SourceType.Undefined;
                MbrIndex = SourceMbrActivityIndex.UNDEFINED;
                IsTVPlus = false;
                ActionData = "";
                ActionType = ActionType.Unknown;
                manualLock = false;
                ChannelName = "";
                ChannelNumber = "";
                ATSC30 = false;
                ProgramName = "";
                DisplayFrom = 0;
                DisplayUntil = 0;
                ThumbnailPath = "";
                ratingLock = false;
            }
        }

        internal string GetPIGTitle()
        {
            if (GetPIGDataType() == PIGDataType.App)
            {
                // Returns the literal text "null" when the title is empty, so callers always get a
                // non-empty string.
                return (String.IsNullOrEmpty(AppTitle)) ? "null" : AppTitle;
            }
            else
            {
                return (String.IsNullOrEmpty(ProgramName)) ? "null" : ProgramName;
            }
        }
    }
}
