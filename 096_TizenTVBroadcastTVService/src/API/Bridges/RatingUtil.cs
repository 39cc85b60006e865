/*
 * Bridges one rating call, FlagTempUnblockedValsalinChildLock, to the remote IRatingUtil
 * interface, using the same handle, profile pair and Run pattern as the other bridges. Unlike
 * those, it does not return early on failure: both paths lead to helper.Destroy() before the
 * result code is returned.
 */
using System;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;


namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
internal class RatingUtil : TVSDisposable, IRatingUtil
{
	TVServiceAPIConnection tvsConnection = null;
	const string interfaceName = "com.quavilor.IRatingUtil";
	TVSHandle tvsHandle = new TVSHandle();

	internal enum FunctionCode
	{
		SetUnlockedInfo = 0,
		GetTempRatingBlockedFlag = 1,
		SetTempRatingBlockedFlag = 2,
		SetTempUnblockedLevel = 3,
		GetTempUnblockedLevel = 4,
		SetUnblockedFlag18 = 5,
		SetRespondToCam = 6,
		FlagRespondToCam = 7,
		SetServiceLocked = 8,
		FlagServiceLocked = 9,
		SetTempUnblockedValsalinChildLock = 10,
		FlagTempUnblockedValsalinChildLock = 11,
		SetTempRatingBlockedByCamFlag = 12,
		GetTempRatingBlockedByCamFlag = 13,
		SetUnlockedInfoWhenFactoryMode = 14,
		SendRatingChangedFromGuide = 15,

	};

	internal RatingUtil(TVServiceAPIConnection pTVSConnection, Profile profileId, UInt16 subId)
	{
		tvsConnection = pTVSConnection;
		tvsHandle.profileId = profileId;
		tvsHandle.subId = subId;

		tvsConnection.WaitForCreateInterface(interfaceName);

		Logger.Debug("RatingUtil -> interface ready");

	}

	void _AddInterfaceProfiling(MarshalHelperProxy helper)
	{
		helper.PushIn(tvsHandle.profileId);
		helper.PushIn((int)tvsHandle.subId);
	}





	public unsafe int  FlagTempUnblockedValsalinChildLock(ref bool childLocked) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		// The caller's current value goes out as an in argument and the reply comes back through a
		// separate out local. So childLocked is both sent and, on success, overwritten.
		bool childLockedRef = childLocked;
		bool childLockedRefReturnVal = false;
		helper.PushIn(childLockedRef);
		helper.PushOut(new ValueWrapper(&childLockedRefReturnVal, childLockedRefReturnVal.GetType()));

		if (!helper.Run(tvsConnection, interfaceName, "FlagTempUnblockedValsalinChildLock", (int)FunctionCode.FlagTempUnblockedValsalinChildLock)) {
			Logger.Error("Fail: Run() rtn=" + InterfaceRes);
			// Setting -1 here instead of returning keeps a single exit path, so Destroy below also
			// runs on failure, and childLocked stays as the caller passed it.
			InterfaceRes = -1;
		}
		else {
			childLocked = childLockedRefReturnVal;

			//print outs
			Logger.Info("Run() returned: childLocked=" + childLocked +", rtn=" + InterfaceRes);

		}
		helper.Destroy();
		return (int)InterfaceRes;

	}



}  //RatingUtil
}  //Tizen.TV.Broadcast.TVService.API.Bridges
