/*
 * Keeps a TV service cache in step with broadcast signals and supplies the private lookups behind
 * the public service-list and tv-mode methods. The constructor creates the cache and registers a
 * deferred job that subscribes this instance to five TV service signals, which the finalizer
 * unsubscribes again. Each signal either triggers an immediate cache sync, triggers a delayed sync
 * through a restartable timer, or only sets a flag on the cache. The other helpers query the TV
 * service directly, each call wrapped in FSTimeoutCall. They count services, pick the latest or
 * first service id, build query criteria and order candidate tv modes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.Pvr;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
	public sealed partial class TVServiceManager
	{
		/// <summary>
		/// The cache is created in the constructor and never reassigned here. Almost every method
		/// in both parts of the class reads it.
		/// </summary>
		private TVServiceCache tvsCache = null;
		/// <summary>
		/// Delay passed to the sync timer when it is first created. A later change would not reach
		/// an already created timer.
		/// </summary>
		private uint syncCacheDelayTime = 5000;
		/// <summary>
		/// Created on the first SiDynamicUpdate and reused afterwards, so only one delayed sync can
		/// be pending at a time.
		/// </summary>
		private CSTimer syncCacheTimer = null;

		/// <summary>
		/// Set to true by the constructor and never cleared in this class.
		/// </summary>
		public static bool IsUsed { get; private set; }

		private TVServiceManager()
		{
			using (new CheckTime("TVServiceManager:Constructor"))
			{
				IsUsed = true;

				// The cache must exist before Initialize queues the subscription, because every
				// handled signal goes straight into tvsCache.
				tvsCache = new TVServiceCache();

				Initialize();
			}
		}

		~TVServiceManager()
		{
			FSLogger.DebugC("Destructor");

			// Removes the same five subscriptions that SubscribeEvents adds, with this instance as
			// the listener.
			Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(
					SignalType.SignalChannelMapChanged, this);

			Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(
					SignalType.SignalSourceChanged, this);

			Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(
					SignalType.SignalSetChanged, this);

			Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(
					SignalType.SignalSiDynamicUpdate, this);

			Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(
					SignalType.SignalSyncDataComplete, this);
		}

		internal void Finish()
		{
			FSLogger.DebugC();
			// Passes shutdown on to the cache. The null-conditional call tolerates a cache that is
			// not there.
			tvsCache?.Finish();
		}

		private void Initialize()
		{
			// Subscribing is handed to FSLazyThread as a job, so the constructor does not perform
			// the subscriptions itself.
			FSLazyThread.RegisterJob(SubscribeEvents, "TVServiceManager.Initialize");
		}

		#region ITVSSignalListener

		/// <summary>
		/// Only the five subscribed signal types are handled. Any other value falls through the
		/// switch with no effect.
		/// </summary>
		public void OnTvsSignalReceived(SignalType signal)
		{
			switch (signal)
			{
				case SignalType.SignalChannelMapChanged:
					// A channel map change only marks the channel search as done on the cache and
					// does not sync it.
					tvsCache.IsChannelSearchDone = true;
					break;

				case SignalType.SignalSetChanged:
				case SignalType.SignalSourceChanged:
					FSLogger.ErrorC("Sync TVService cache because of %s1",
							FSLogger.GetEnumName(signal));
					// Set and source changes sync the cache immediately.
					tvsCache.SyncCache(false);
					break;

				case SignalType.SignalSiDynamicUpdate:
					FSLogger.ErrorC("<Delay> Sync TVService cache because of SignalSiDynamicUpdate");
					// Some signals are delivered during CH change
					// If sync cache occurs in these situation, it causes result of queries for NPL
					// So, delay timing is required.
					StartSyncCacheTimer();
					break;

				case SignalType.SignalSyncDataComplete:
					// Sync-data completion causes a sync only while the cache reports
					// SyncCahceInTermination. Otherwise the signal is ignored.
					if (tvsCache.SyncCahceInTermination)
					{
						FSLogger.ErrorC("Sync TVService cache because of %s1",
								FSLogger.GetEnumName(signal));
						tvsCache.SyncCache(false);
					}
					break;
			}
		}

		/// <summary>
		/// Delays and merges SiDynamicUpdate syncs. The first call creates the timer with
		/// syncCacheDelayTime and registers this instance as its handler. Each later call stops the
		/// running timer and starts it again. With a delay of 5000 and updates at 0, 2000 and 3000,
		/// the restarts push the single sync to about 8000. If getting or driving the timer throws,
		/// the exception is logged and no delayed sync is scheduled.
		/// </summary>
		private void StartSyncCacheTimer()
		{
			try
			{
				if (syncCacheTimer == null)
				{
					syncCacheTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(
							syncCacheDelayTime);
					syncCacheTimer.SetHandler(this);
				}
				else
				{
					syncCacheTimer.Stop(true);
				}

				syncCacheTimer.Start();
			}
			catch (Exception e)
			{
				FSLogger.ErrorC("Can't create timer %s1", e.Message);
				return;
			}
		}

		/// <summary>
		/// Timer callback that runs the deferred cache sync scheduled by StartSyncCacheTimer.
		/// </summary>
		public bool OnTimer()
		{
			tvsCache.SyncCache(false);
			return false;
		}

		#endregion ITVSSignalListener

		/// <summary>
		/// Runs as the job queued by Initialize. It subscribes to the five signals that
		/// OnTvsSignalReceived handles, the same list the finalizer removes.
		/// </summary>
		private void SubscribeEvents(object obj)
		{
			using (new CheckTime("TVServiceManager.SubscribeEvents"))
			{
				Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(
						SignalType.SignalChannelMapChanged, this);

				Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(
						SignalType.SignalSourceChanged, this);

				Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(
						SignalType.SignalSetChanged, this);

				Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(
						SignalType.SignalSiDynamicUpdate, this);

				Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(
						SignalType.SignalSyncDataComplete, this);
			}
		}

		/// <summary>
		/// True only when the EPG country mode config can be read and equals USA or Mexico. A
		/// failed config read counts as not ATSC.
		/// </summary>
		private bool IsATSC()
		{
			int countryMode;
			if (FSConfigAdapter.GetInstance().GetConfigInt(
					FSConfigAdapter.IntKey.EPG_COUNTRY_MODE, out countryMode) &&
					(countryMode == (int)EpgCountryMode.USA ||
					countryMode == (int)EpgCountryMode.Mexico))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Builds the ordered antenna/service mode pairs to try for TV Plus, with the current tv
		/// mode always first. Radio adds only Air/Radio, outside ATSC four pairs are added, and in
		/// ATSC non-radio mode only the current pair remains. Example: non-ATSC with current
		/// Cable/AirTv gives Cable/AirTv, Air/AirTv, IPTV/Dvb_c, IPTV/AirTv. Returns false with an
		/// empty list when the tv mode cache has no mode.
		/// </summary>
		private bool GetTvModePriorityListForTvPlus(
				out List<Tuple<AntennaMode, ServiceMode>> list)
		{
			list = new List<Tuple<AntennaMode, ServiceMode>>();
			TvMode tvMode;
			if (Singleton<TvModeCache>.GetInstance().GetTvMode(out tvMode) == false)
			{
				return false;
			}

			Tuple<AntennaMode, ServiceMode> currentTvModePair = new Tuple<
					AntennaMode, ServiceMode>(tvMode.antennaMode, tvMode.serviceMode);

			if (tvMode.serviceMode == ServiceMode.Radio)
			{
				// In Radio mode, only the Air mode is checked.
				list.Add(new Tuple<AntennaMode, ServiceMode>(AntennaMode.Air,
						ServiceMode.Radio));
			}
			else if (IsATSC() == false)
			{
				list.Add(new Tuple<AntennaMode, ServiceMode>(AntennaMode.Air,
								ServiceMode.AirTv));


				list.Add(new Tuple<AntennaMode, ServiceMode>(AntennaMode.Cable,
								ServiceMode.AirTv));
				list.Add(new Tuple<AntennaMode, ServiceMode>(AntennaMode.IPTV,
						ServiceMode.Dvb_c));

				list.Add(new Tuple<AntennaMode, ServiceMode>(AntennaMode.IPTV,
								ServiceMode.AirTv));
			}

			// Removing the current pair before inserting it at index 0 stops it from appearing
			// twice.
			if (list.Contains(currentTvModePair))
			{
				list.Remove(currentTvModePair);
			}

			// The current tv mode always comes first.
			list.Insert(0, currentTvModePair);

			return true;
		}

		/// <summary>
		/// Counts services in the whole database, filtered only by source. TVPlus keeps TvPlus
		/// channels, RF excludes them, and any other source counts everything. serviceCount is
		/// zeroed first, so it stays 0 and false is returned on a negative result, a timeout or an
		/// exception.
		/// </summary>
		private bool GetServiceCountOfFullScanned(ref int serviceCount,
				TVSourceType source)
		{
			serviceCount = 0;
			try
			{
				int ret = 0;
				int count = 0;
				// The lambda runs under FSTimeoutCall with a timeout argument of 5000. isFinish is
				// false when it did not complete, and ret and count are read from what the lambda
				// stored.
				bool isFinish = FSTimeoutCall.Run((object o) => {
					using (IService service = TVServiceAPI.Instance().CreateService())
					{
						CriteriaHelper criteria = new CriteriaHelper();
						if (source == TVSourceType.TVPlus)
						{
							criteria.Where(DB.CHANNEL_TYPE, (int)ChannelType.TvPlus);
						}
						else if (source == TVSourceType.RF)
						{
							criteria.WhereNot(DB.CHANNEL_TYPE, (int)ChannelType.TvPlus);
						}

						criteria.Fetch(DB.ID);
						using (new CheckTime("IService::GetServiceCount"))
						{
							ret = service.GetServiceCount(criteria, ref count);
						}
					}
				}, null, 5000);

				if (ret < 0 || isFinish == false)
				{
					count = 0;
					FSLogger.ErrorC(
							"Fail to GetServiceCount. ret: %d1, timeoutRet: %s1",
							ret, isFinish ? "T" : "F");
					return false;
				}

				serviceCount = count;
				FSLogger.ErrorC("TVSourceType[%s1] serviceCount[%d1]",
						FSLogger.GetEnumName(source), serviceCount);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Counts the services of one source under an explicit antenna and service mode, using
		/// all-channel navigation criteria plus the CreateCriteria filter. Failures and timeouts
		/// are only logged. The returned count is whatever the navigation call stored, or 0 if it
		/// never stored one.
		/// </summary>
		private int GetServiceCountInSpecificMode(TVSourceType source,
				AntennaMode antennaMode, ServiceMode serviceMode)
		{
			int count = 0;
			try
			{
				int ret = 0;
				bool isFinish = FSTimeoutCall.Run((object o) => {
					using (IServiceNavigation navi = TVServiceAPI.Instance()
							.CreateServiceNavigation(Profile.Main, 0))
					{
						CriteriaHelper criteria = CreateCriteria(source, antennaMode);
						criteria.Fetch(DB.ID);
						using (new CheckTime("GetNavigationCriteria"))
						{
							NavigationModeHelper.GetNavigationCriteria(NavigationMode.All, ref criteria, NavigationSortMode.All);
						}

						TvMode tvMode = new TvMode();
						tvMode.antennaMode = antennaMode;
						tvMode.serviceMode = serviceMode;
						using (new CheckTime("IServiceNavigation::GetServiceCount with tvMode"))
						{
							ret = navi.GetServiceCount(criteria, ref count, tvMode,
									ServiceListType.StbService);
						}
					}

					FSLogger.InfoC("%s1 [AntennaMode %s2, ServieMode %s3] Count %d1",
						FSLogger.GetEnumName(source), FSLogger.GetEnumName(antennaMode),
						FSLogger.GetEnumName(serviceMode), count);
				}, null, 5000);

				if (ret == TryReturn.TVS_TRY_FUNC_NOT_OK || isFinish == false)
				{
					FSLogger.ErrorC("Failed GetServiceCount : %d1", ret);
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}

			return count;
		}

		/// <summary>
		/// Asks navigation for the latest RF or TV Plus service under the given tv mode. A result
		/// code of 0, a timeout, an exception or any other source leaves latestServiceID untouched
		/// and returns false.
		/// </summary>
		private bool GetLatestServiceIDFromTVS(ref ulong latestServiceID,
				TVSourceType source, TvMode tvMode)
		{
			try
			{
				int ret = 0;
				ulong serviceID = 0;
				bool isFinish = FSTimeoutCall.Run((object o) => {
					using (IServiceNavigation navi = TVServiceAPI.Instance()
							.CreateServiceNavigation(Profile.Main, 0))
					{
						if (source == TVSourceType.RF)
						{
							using (new CheckTime("IServiceNavigation::GetLatestRFService"))
							{
								ret = navi.GetLatestRFService(ref serviceID, tvMode);
							}
						}
						else if (source == TVSourceType.TVPlus)
						{
							using (new CheckTime("IServiceNavigation::GetLatestTvPlusService"))
							{
								ret = navi.GetLatestTvPlusService(ref serviceID, tvMode);
							}
						}
					}

					FSLogger.ErrorC("[Latest ServiceID] ret = %d1, %s1 => %d2",
							ret, FSLogger.GetEnumName(source), serviceID);
				}, null, 5000);
				if (ret == 0 || isFinish == false)
				{
					FSLogger.ErrorC("Failed to get latest service id");
					return false;
				}

				latestServiceID = serviceID;
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Tries channel types in a fixed order and takes the first service of the first non-empty
		/// list. For RF the order starts with Air frequency/program id, then cable transponder,
		/// internet IP and the two physical-number types. firstServiceID is reset to 0 and stays 0
		/// when every list is empty. Only an unsupported source returns false.
		/// </summary>
		private bool GetFirstServiceIDFromTVS(ref ulong firstServiceID,
				TVSourceType source, TvMode tvMode)
		{
			try
			{
				firstServiceID = 0;
				ChannelType[] channelTypeList = null;
				if (source == TVSourceType.RF)
				{
					channelTypeList = new ChannelType[]
					{
						ChannelType.AirfreqProgId,
						ChannelType.CablefreqChannelTp,
						ChannelType.Internetip,
						ChannelType.AirtvPhysicalNum,
						ChannelType.CabletvPhysicalNum
					};
				}
				else if (source == TVSourceType.TVPlus)
				{
					channelTypeList = new ChannelType[]{ ChannelType.TvPlus };
				}
				else
				{
					return false;
				}

				using (IServiceNavigation navi = TVServiceAPI.Instance()
						.CreateServiceNavigation(Profile.Main, 0))
				{
					foreach (var type in channelTypeList)
					{
						CriteriaHelper criteria =
								TVServiceCache.CreateTVSCriteria(type);
						List<ServiceData> serviceList = new List<ServiceData>();

						using (new CheckTime(
								string.Format("GetServiceList. ChannelType[{0}]", type)))
						{
							navi.GetServiceList(criteria, serviceList, tvMode,
									ServiceListType.ToStoreTvs, false);
						}

						if (serviceList.Count > 0)
						{
							firstServiceID = serviceList[0].GetServiceId();
							break;
						}
					}
				}

				FSLogger.DebugC("firstServiceID -> " + firstServiceID);
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}

			return true;
		}

		/// <summary>
		/// Builds the query filter for a source and antenna mode. RF maps the antenna to its
		/// channel types and always excludes TvPlus. TVPlus selects TvPlus channels and adds an
		/// antenna filter unless the mode is Undefined. Any other source gives an empty filter.
		/// Example: RF with Air gives CHANNEL_TYPE in {AirtvPhysicalNum, AirfreqProgId} and
		/// CHANNEL_TYPE not TvPlus.
		/// </summary>
		private CriteriaHelper CreateCriteria(TVSourceType source,
				AntennaMode antennaMode = AntennaMode.Undefined)
		{
			FSLogger.DebugC("TVSourceType[%s1] AntennaMode[%s2]",
					FSLogger.GetEnumName(source), FSLogger.GetEnumName(antennaMode));

			CriteriaHelper criteria = new CriteriaHelper();
			List<int> querryValueList = new List<int>();
			if (source == TVSourceType.RF)
			{
				switch (antennaMode)
				{
					case AntennaMode.Air:
						querryValueList.Add((int)ChannelType.AirtvPhysicalNum);
						querryValueList.Add((int)ChannelType.AirfreqProgId);
						break;

					case AntennaMode.Cable:
						querryValueList.Add((int)ChannelType.CabletvPhysicalNum);
						querryValueList.Add((int)ChannelType.CablefreqChannelTp);
						break;

					case AntennaMode.IPTV:
						querryValueList.Add((int)ChannelType.Internetip);
						break;

					default:
						FSLogger.DebugC("Don't set ChannelType :%s1", FSLogger.GetEnumName(antennaMode));
						break;
				}

				criteria.WhereNot(DB.CHANNEL_TYPE, (int)ChannelType.TvPlus);
			}
			else if (source == TVSourceType.TVPlus)
			{
				querryValueList.Add((int)ChannelType.TvPlus);
				if (antennaMode != AntennaMode.Undefined)
				{
					criteria.Where(DB.ANTENNA_TYPE, (int)antennaMode);
				}
			}

			// WhereIn is skipped when no type was chosen, for example RF with an unmatched antenna
			// mode, which leaves only the TvPlus exclusion.
			if (querryValueList.Count != 0)
			{
				criteria.WhereIn(DB.CHANNEL_TYPE, querryValueList);
			}

			return criteria;
		}

		/// <summary>
		/// Replaces serviceId with the first recording service when ControlAPI reports that
		/// changing to it is not available during recording. Null, empty and "0" ids are left
		/// unchanged. The id also stays as it is when either ControlAPI call returns non-zero or no
		/// recording is listed.
		/// </summary>
		private void CheckServiceIdAvailableOnRecording(ref string serviceId)
		{
			if (string.IsNullOrEmpty(serviceId) || string.Equals(serviceId, "0"))
			{
				FSLogger.ErrorC("Invalid service id to check");
				return;
			}

			ControlAPI ca = ControlAPI.GetInstance();
			if (ca == null)
			{
				FSLogger.ErrorC("Failed to create ControlAPI");
				return;
			}

			bool isAvailable = true;
			if (ca.IsChChangeAvailableOnRecording(ulong.Parse(serviceId, NumberStyles.Any, CultureInfo.InvariantCulture), ref isAvailable) == 0)
			{
				if (isAvailable == false)
				{
					// Room for two recording ids is passed in. recordedCount only decides whether
					// index 0 is used.
					ulong[] recordingServiceIdList = new ulong[2];
					int recordedCount = 0;
					if (ca.GetRecordingServiceidList(recordingServiceIdList, ref recordedCount) == 0)
					{
						FSLogger.ErrorC("count of service id : %d1", recordedCount);
						if (recordedCount > 0 && recordingServiceIdList != null)
						{
							FSLogger.ErrorC("Set latestServiceID as first recording service id : %d1", recordingServiceIdList[0]);
							serviceId = recordingServiceIdList[0].ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks serviceId against the cache. An id not found there is set to null, except an RF
		/// id of "0", which is kept. A null id is returned as it is.
		/// </summary>
		private void CheckValidationOfServiceId(ref string serviceId,
				TVSourceType tvType)
		{
			if (serviceId == null)
			{
				return;
			}

			ServiceData serviceData = GetServiceData(serviceId);
			if (serviceData == null)
			{
				if (tvType == TVSourceType.RF && string.Equals(serviceId, "0"))
				{
				    FSLogger.DebugC("serviceID as 0");
				}
				else
				{
				    FSLogger.ErrorC("No exist in cache. Invalid serviceID:[%s1] ==> NULL", serviceId);
				    serviceId = null;
				}
			}
		}
	}
}
