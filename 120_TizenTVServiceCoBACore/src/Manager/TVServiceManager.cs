/*
 * Public face of the TV service manager singleton, answering service-list and tv-mode questions
 * for callers. Lookups go to the shared cache when UseCache reports it usable, and otherwise to
 * the TV service navigation interfaces through FSTimeoutCall with a timeout argument of 5000. The
 * source-change path combines these steps: it checks the cached count for the requested source and
 * picks a latest or first service id, then may switch the tv mode. After that it optionally checks
 * recordings and validates the id against the cache. Most failures are logged and turned into 0,
 * null or false rather than thrown.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI.Library;
using ServiceListChangedListener =
		Tizen.TV.Service.CoBA.Core.Manager.IServiceListChangedListener;
using Tizen.TV.Broadcast.TVService.API.Interface;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
	/// <summary>
	/// This class provides TV service information and TV mode handling.
	/// </summary>
	public sealed partial class TVServiceManager : Singleton<TVServiceManager>,
			ITvsSignalListener, Service.CoBA.BPI.Library.ITimer
	{
		/// <summary>
		/// Starts the cache's own initialization. The constructor only creates the cache.
		/// </summary>
		public void InitializeServiceListCache()
		{
			tvsCache.Initialize();
		}

		public void RegisterServiceListChangedHandler(
				ServiceListChangedListener handler)
		{
			FSLogger.DebugC();
			tvsCache.RegisterEventHandler(handler);
		}

		public void UnregisterServiceListChangedHandler(
				ServiceListChangedListener handler)
		{
			FSLogger.DebugC();
			tvsCache.UnregisterEventHandler(handler);
		}

		public List<ServiceData> GetAllServiceData()
		{
			FSLogger.DebugC();
			return tvsCache.GetAllServiceData();
		}

		public ServiceData GetServiceData(string serviceID)
		{
			FSLogger.DebugC("GetServiceData %s1", serviceID);
			return tvsCache.GetServiceData(serviceID);
		}

		/// <summary>
		/// Without a usable cache, the RF count is taken live under the current tv mode. It is 0
		/// when no tv mode is known.
		/// </summary>
		public int GetRFChannelCount()
		{
			FSLogger.DebugC();
			if (!tvsCache.UseCache())
			{
				int serviceCount = 0;
				TvMode tvMode;
				if (GetCurrentTvMode(out tvMode))
				{
					serviceCount = GetServiceCountInSpecificMode(TVSourceType.RF,
							tvMode.antennaMode, tvMode.serviceMode);
				}

				return serviceCount;
			}

			return tvsCache.GetRFChannelCount();
		}

		/// <summary>
		/// Returns the cached first id when the cache is usable, and otherwise queries navigation
		/// under the current tv mode. The result is 0 when nothing is found or an error is caught.
		/// </summary>
		public ulong GetFirstServiceID(bool isSourceRF)
		{
			ulong firstServiceID = 0;

			try
			{
				FSLogger.DebugC("GetFirstServiceID %s1", isSourceRF ? "T" : "F");

				if (tvsCache.UseCache())
				{
					return tvsCache.GetFirstServiceIDFromCache(isSourceRF);
				}

				TvMode tvMode;
				if (GetCurrentTvMode(out tvMode))
				{
					GetFirstServiceIDFromTVS(ref firstServiceID,
							isSourceRF ? TVSourceType.RF : TVSourceType.TVPlus,
							tvMode);
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}

			return firstServiceID;
		}

		public bool GetCurrentTvMode(out TvMode tvMode)
		{
			return Singleton<TvModeCache>.GetInstance().GetTvMode(out tvMode);
		}

		/// <summary>
		/// Always returns a non-null ServiceData. On a timeout, a non-OK result or an exception, it
		/// holds whatever the navigation call filled in.
		/// </summary>
		public ServiceData GetCurrentServiceData(Profile profile = Profile.Main)
		{
			ServiceData serviceData = new ServiceData();
			bool isFinish;

			try
			{
				int ret = 0;
				isFinish = FSTimeoutCall.Run((object o) => {
					using (IServiceNavigation navi = TVServiceAPI.Instance()
							.CreateServiceNavigation(profile, 0))
					{
						CriteriaHelper criteria =
								TVServiceCache.CreateTVSCriteria(ChannelType.Unknown);
						ret = navi.GetCurrentServiceInfo(criteria, serviceData);
					}
				}, null, 5000);

				if (isFinish == false)
				{
					FSLogger.ErrorC("GetCurrentServiceData Timeout");
				}

				if (ret != TryReturn.TVS_TRY_OK)
				{
					FSLogger.ErrorC(
							"Failed GetCurrentServiceInfo. ret[%d1]", ret);
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}

			return serviceData;
		}

		/// <summary>
		/// Returns Undefined when no tv mode is available.
		/// </summary>
		public AntennaMode GetAntennaMode()
		{
			TvMode tvMode;
			if (!GetCurrentTvMode(out tvMode))
			{
				FSLogger.ErrorC(
						"Failed to GetCurrentTvMode, return AntennaMode.Undefined");
				return AntennaMode.Undefined;
			}

			FSLogger.ErrorC("AntennaMode [%s1]",
					FSLogger.GetEnumName(tvMode.antennaMode));
			return tvMode.antennaMode;
		}

		/// <summary>
		/// Returns ServiceMode.Unknown when no tv mode is available.
		/// </summary>
		public ServiceMode GetServiceMode()
		{
			TvMode tvMode;
			if(!GetCurrentTvMode(out tvMode))
			{
				FSLogger.ErrorC(
						"Failed to GetCurrentTvMode, return AntennaMode.Undefined");
				return ServiceMode.Unknown;
			}

			FSLogger.ErrorC("ServiceMode [%s1]",
					FSLogger.GetEnumName(tvMode.serviceMode));
			return tvMode.serviceMode;
		}

		/// <summary>
		/// Prefers the latest service id for the source under the current tv mode, then falls back
		/// to GetFirstServiceID. Both default to 0, so the result is "0" when nothing is found.
		/// Null comes back only if an exception reaches the catch.
		/// </summary>
		public string GetLatestServiceID(bool isSourceRF)
		{
			try
			{
				bool isHaveLatestServiceID = false;
				ulong latestServiceID = 0;
				TvMode tvMode;
				if (GetCurrentTvMode(out tvMode))
				{
					isHaveLatestServiceID = GetLatestServiceIDFromTVS(
							ref latestServiceID,
							isSourceRF ? TVSourceType.RF : TVSourceType.TVPlus,
							tvMode);
				}

				if (isHaveLatestServiceID == false)
				{
					latestServiceID = GetFirstServiceID(isSourceRF);
					FSLogger.ErrorC(
							"[First ServiceID] %s1 => %d1",
							isSourceRF ? "RF" : "TVPlus",
							latestServiceID);
				}

				return latestServiceID.ToString();
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}

			return null;
		}

		/// <summary>
		/// Chooses the service id to tune to when switching to RF or TV Plus, and gives null for
		/// other sources. If the cache counts services for the current mode, the latest id is used.
		/// If it counts none, GetTvModeForSourceChange picks a mode with services and that mode's
		/// latest id, or else its first id, is taken. The tv mode is then switched when it differs
		/// from the current one. Example: TV Plus with 0 virtual services, where Air/AirTv is the
		/// first listed mode with services, yields that mode's latest id and a SetTvMode call.
		/// </summary>
		public void GetTVServiceIDForSourceChange(
				TVSourceType type, out string serviceID)
		{
			serviceID = null;
			if (type != TVSourceType.RF && type != TVSourceType.TVPlus)
			{
				return;
			}

			bool isTvModeChange = false;
			var count = (type == TVSourceType.RF) ?
					tvsCache.GetRFChannelCount() : tvsCache.GetVirtualServiceCount();
			if (count > 0)
			{
				serviceID = GetLatestServiceID(type == TVSourceType.RF);
			}
			else
			{
				// Current mode has no TVService list
				isTvModeChange = true;
				TvMode tvMode;
				if (GetTvModeForSourceChange(type, out tvMode))
				{
					ulong lastServiceID = 0;
					bool ret = GetLatestServiceIDFromTVS(
							ref lastServiceID, type, tvMode);
					if (ret == false)
					{
						ret = GetFirstServiceIDFromTVS(
								ref lastServiceID, type, tvMode);
					}

					if (ret)
					{
						serviceID = lastServiceID.ToString();
						TvMode curTvMode;
						if (GetCurrentTvMode(out curTvMode))
						{
							if (curTvMode != tvMode)
							{
								SetTvMode(tvMode);
							}
						}
					}
				}
			}

			// For RF only, and only when the config flag is set, the id may be replaced by a
			// recording service id.
			if (type == TVSourceType.RF)
			{
				// Only available on RF
				bool isCheckRecording;
				FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.CheckRecordingServiceIdAvailableOnSourceChange, out isCheckRecording);
				if (isCheckRecording)
				{
					CheckServiceIdAvailableOnRecording(ref serviceID);
				}
			}

			// Cache validation runs only when the id came from the current mode. After a tv mode
			// switch it is skipped.
			if (tvsCache.UseCache() && isTvModeChange == false)
			{
				CheckValidationOfServiceId(ref serviceID, type);
			}

			FSLogger.DebugC("ServiceID for Source Change : [%s1]", serviceID);
		}

		/// <summary>
		/// Counts RF services only, in the given mode.
		/// </summary>
		public int GetServiceCount(AntennaMode antennaMode,
				ServiceMode serviceMode)
		{
			return GetServiceCountInSpecificMode(TVSourceType.RF,
					antennaMode, serviceMode);
		}

		/// <summary>
		/// Counts TV Plus services across the whole database, ignoring tv mode.
		/// </summary>
		public bool GetVirtualServiceCount(ref int count)
		{
			return GetServiceCountOfFullScanned(
					ref count, TVSourceType.TVPlus);
		}

		/// <summary>
		/// Applies the tv mode with SetTvModeInfo on a navigation instance created with 1 instead
		/// of the 0 used elsewhere, then counts all navigable services on it. count stays 0 and
		/// false is returned when either step fails or times out.
		/// </summary>
		public bool GetServiceCountWithTVMode(TvMode tvMode, ref int count)
		{
			count = 0;
			try
			{
				int ret = 0;
				int serviceCount = 0;
				bool isFinish = FSTimeoutCall.Run((object o) => {
					using (IServiceNavigation navi = TVServiceAPI.Instance()
							.CreateServiceNavigation(Profile.Main, 1))
					{
						ret = navi.SetTvModeInfo(tvMode, false);
					}
				}, null, 5000);
				if (ret != TryReturn.TVS_TRY_OK || isFinish == false)
				{
					FSLogger.ErrorC(
							"Fail to SetTvModeInfo. ret: %d1, timeoutRet: %s1",
							ret, isFinish ? "T" : "F");
					return false;
				}

				isFinish = FSTimeoutCall.Run((object o) => {
					CriteriaHelper criteria = new CriteriaHelper();
					using (new CheckTime("GetNavigationCriteria"))
					{
						NavigationModeHelper.GetNavigationCriteria(
								NavigationMode.All, ref criteria, NavigationSortMode.All);
					}

					criteria.Fetch(DB.ID);

					using (IServiceNavigation navi = TVServiceAPI.Instance()
							.CreateServiceNavigation(Profile.Main, 1))
					{
						ret = navi.GetServiceCount(criteria, ref serviceCount);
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

				count = serviceCount;
				FSLogger.ErrorC(
						"service count %d1, tvMode [AntennaMode: %s1, ServiceMode: %s2]",
						count, FSLogger.GetEnumName(tvMode.antennaMode), FSLogger.GetEnumName(tvMode.serviceMode));
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}

			return true;
		}

		public void OnLocaleChanged(string changedLocale)
		{
			FSLogger.ErrorC("Sync TVService cache because of locale changed.");
			tvsCache.SyncCache(false);
		}

		public bool IsTVSCacheThreadRunning()
		{
			FSLogger.DebugC();
			return tvsCache.IsTVSCacheThreadRunning();
		}

		public bool IsChannelSearchRunning()
		{
			FSLogger.DebugC("IsChannelScanRunning");
			return tvsCache.IsChannelSearchRunning;
		}

		/// <summary>
		/// Reports success without doing anything when the requested mode equals the current one.
		/// Otherwise it asks navigation to set the mode with DB.PACKAGE_NAME, and returns false on
		/// a non-OK result, a timeout or an exception.
		/// </summary>
		public bool SetTvMode(TvMode tvMode)
		{
			try
			{
				TvMode curTvMode;
				if (GetCurrentTvMode(out curTvMode))
				{
					if (tvMode == curTvMode)
					{
						FSLogger.InfoC("no need to SetTvMode");
						return true;
					}
				}

				int ret = 0;
				bool isFinish = FSTimeoutCall.Run((object o) => {
					using (IServiceNavigation navi = TVServiceAPI.Instance()
							.CreateServiceNavigation(Profile.Main, 0))
					{
						ret = navi.SetTvMode(tvMode, DB.PACKAGE_NAME);
					}
				}, null, 5000);
				if (ret != TryReturn.TVS_TRY_OK || isFinish == false)
				{
					FSLogger.ErrorC(
							"Fail to SetTvMode. ret: %d1, timeoutRet: %s1",
							ret, isFinish ? "T" : "F");
					return false;
				}

				FSLogger.ErrorC("Success to SetTvMode. [%s1] ServiceMode[%s2]",
					FSLogger.GetEnumName(tvMode.antennaMode), FSLogger.GetEnumName(tvMode.serviceMode));
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Picks the tv mode for a source change. RF takes the live TV mode from the tv mode cache.
		/// TV Plus walks the list from GetTvModePriorityListForTvPlus and takes the first pair
		/// whose TV Plus service count is above 0. When the loop ends with i equal to the list
		/// length, no pair qualified. Returns false with a null mode when nothing is chosen, which
		/// includes other sources.
		/// </summary>
		public bool GetTvModeForSourceChange(TVSourceType source,
				out TvMode tvMode)
		{
			tvMode = null;
			switch (source)
			{
				case TVSourceType.RF:
				{
					TvMode livetvTvMode;
					if (Singleton<TvModeCache>.GetInstance().GetLivetvTvMode(
							out livetvTvMode))
					{
						tvMode = livetvTvMode;
					}
					break;
				}

				case TVSourceType.TVPlus:
				{
					List<Tuple<AntennaMode, ServiceMode>> priorityList;
					GetTvModePriorityListForTvPlus(out priorityList);
					if (priorityList.Count > 0)
					{
						int i = 0;
						for (i = 0; i < priorityList.Count; i++)
						{
							int serviceCount = GetServiceCountInSpecificMode(
									TVSourceType.TVPlus, priorityList[i].Item1, priorityList[i].Item2);
							if (serviceCount > 0)
							{
								break;
							}
						}

						if (i < priorityList.Count)
						{
							tvMode = new TvMode(priorityList[i].Item1, priorityList[i].Item2);
						}
					}

					break;
				}
			}

			if (tvMode != null)
			{
				FSLogger.InfoC("TvMode For %s1. AntennaMode[%s2] ServiceMode[%s3]",
						FSLogger.GetEnumName(source),
						FSLogger.GetEnumName(tvMode.antennaMode),
						FSLogger.GetEnumName(tvMode.serviceMode));
				return true;
			}

			FSLogger.InfoC("Failed to get TvMode");
			return false;
		}

		/// <summary>
		/// Looks up one service by id directly in the TV service database. Null is returned for an
		/// empty id, a negative result, a timeout, TVS_TRY_NO_DATA or an exception. Otherwise the
		/// filled ServiceData is returned.
		/// </summary>
		public ServiceData FindService(string serviceID,
				bool findDeletedService = false)
		{
			if (string.IsNullOrEmpty(serviceID))
			{
				FSLogger.ErrorC("serviceID is null or empty");
				return null;
			}

			ServiceData serviceData = new ServiceData();
			try
			{
				int ret = 0;
				bool isFinish = FSTimeoutCall.Run((object o) => {
					using (IService service = TVServiceAPI.Instance().CreateService())
					{
						CriteriaHelper criteria = TVServiceCache.CreateTVSCriteria(
								ChannelType.Unknown, serviceID);
						criteria.Where(DB.DELETED, !findDeletedService);
						using (new CheckTime("IService::FindService [" + serviceID + "]"))
						{
							ret = service.FindService(criteria, serviceData, true);
						}
					}
				}, null, 5000);
				if (ret < 0 || isFinish == false)
				{
					FSLogger.ErrorC(
							"Fail to FindService. ret: %d1, timeoutRet: %s1",
							ret, isFinish ? "T" : "F");
					return null;
				}
				else if (ret == TryReturn.TVS_TRY_NO_DATA)
				{
					FSLogger.ErrorC(
							"Can not find serviedata by service id [%s1]",
							serviceID);
					return null;
				}

				FSLogger.ErrorC("Found! [%s1] %s2",
						serviceData.GetServiceId().ToString(), serviceData.GetServiceName());
				return serviceData;
			}
			catch (Exception e)
			{
				FSLogger.ErrorC("serviceID is %s1",
						serviceID);
				FSLogger.Exception(e);
			}

			return null;
		}
	}
}
