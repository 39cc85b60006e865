/*
 * Bridges the remote IService interface, whose shown calls find, count, insert and delete service
 * entries, mostly selected by a CriteriaHelper. Unlike the other bridges it keeps no TVSHandle and
 * pushes no profile and sub id pair, so each call sends only the result slot and then its own
 * arguments. The constructor blocks in WaitForCreateInterface before any call can be made. Each
 * method returns -1 when Run fails, and otherwise the result code the service wrote.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;


namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
internal class Service : TVSDisposable, IService
{
	TVServiceAPIConnection tvsConnection = null;
	const string interfaceName = "com.quavilor.IService";

	/// <summary>
	/// Run gets each member's integer as its function code, so these values must keep matching the
	/// numbers the remote side expects.
	/// </summary>
	internal enum FunctionCode
	{
		FindServiceList = 0,
		FindService = 1,
		GetServiceCount = 2,
		UpdateService = 3,
		UpdateServiceList = 4,
		InsertServiceList = 5,
		GetFavorites = 6,
		UpdateFavorites = 7,
		MoveFavorites = 8,
		CopyServiceList = 9,
		ReorderServiceList = 10,
		DeleteServiceList = 11,
		GetProviderList = 12,
		GetBouquets = 13,
		GetBouquetCount = 14,
		GetBouquetName = 15,
		GetServiceBouquets = 16,
		ReorderDigitalServices = 17,
		SaveMemoryDB = 18,
		SetBank = 19,
		RemoveBank = 20,
		GetBankS = 21,
		SetCountries = 22,
		GetCountries = 23,
		SetHotelGenre = 24,
		RemoveHotelGenre = 25,
		GetHotelGenres = 26,
		RestoreService = 27,
		RestoreServiceList = 28,
		FetchFavorites = 29,
		SetHotelLanguages = 30,
		GetHotelLanguages = 31,
		ReorderTVPlusServices = 32,
		GetBouquetsSorted = 33,
		SetHotelLanguagesForServices = 34,
		SetHotelGenresForServices = 35,
		VerifyGenre = 36

	};

	/// <summary>
	/// Only the connection is taken here. This interface has no profile or sub id, which is why
	/// this class has no _AddInterfaceProfiling helper.
	/// </summary>
	internal Service(TVServiceAPIConnection pTVSConnection)
	{
		tvsConnection = pTVSConnection;
		tvsConnection.WaitForCreateInterface(interfaceName);

		Logger.Debug("Service -> interface ready");

	}



	public unsafe int  FindService(CriteriaHelper criteria, ServiceData service, bool onlyStored) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		helper.PushIn(criteria);
		// service is pushed as an out slot rather than a ref, so results come back in the object
		// the caller passed. The method never reassigns that object.
		helper.PushOut(service);
		helper.PushIn(onlyStored);


		if (!helper.Run(tvsConnection, interfaceName, "FindService", (int)FunctionCode.FindService)) {
			Logger.Error("Fail: Run(onlyStored=" + onlyStored + ") rtn=" + InterfaceRes);
			return -1;
		}
		//print outs
		Logger.Info("Run(onlyStored=" + onlyStored + ") returned: rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  GetServiceCount(CriteriaHelper criteria, ref  int Count) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		helper.PushIn(criteria);
		int CountReturnVal = 0;
		// Count is assigned only on success; a failed Run returns -1 and leaves the caller's Count
		// untouched.
		helper.PushOut(new ValueWrapper(&CountReturnVal,CountReturnVal.GetType()));

		if (!helper.Run(tvsConnection, interfaceName, "GetServiceCount", (int)FunctionCode.GetServiceCount)) {
			Logger.Error("Fail: Run() rtn=" + InterfaceRes);
			return -1;
		}
		Count = CountReturnVal;

		//print outs
		Logger.Info("Run() returned: Count=" + Count +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  InsertServiceList(List<ServiceData> services) {
		// services.Count is read before anything else, so a null list throws here before any call
		// is built.
		Logger.Debug("services.Count=" + services.Count);
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		helper.PushIn(services);

		if (!helper.Run(tvsConnection, interfaceName, "InsertServiceList", (int)FunctionCode.InsertServiceList)) {
			Logger.Error("Fail: Run() rtn=" + InterfaceRes);
			return -1;
		}
		//print outs
		Logger.Info("Run() returned: rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  DeleteServiceList(CriteriaHelper criteria, bool forceDelete) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		helper.PushIn(criteria);
		// forceDelete is pushed after criteria, and it is the only argument echoed into the log
		// lines.
		helper.PushIn(forceDelete);

		if (!helper.Run(tvsConnection, interfaceName, "DeleteServiceList", (int)FunctionCode.DeleteServiceList)) {
			Logger.Error("Fail: Run(forceDelete=" + forceDelete + ") rtn=" + InterfaceRes);
			return -1;
		}
		//print outs
		Logger.Info("Run(forceDelete=" + forceDelete + ") returned: rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}



}  //Service
}  //Tizen.TV.Broadcast.TVService.API.Bridges
