/*
 * Bridges the remote IReferenceCount interface. The shown GetReferenceCount pushes a result slot,
 * the profile pair and an int out slot, runs function code 7, and copies the count back. The
 * constructor waits for the interface before recording the current process id in processId.
 */
using System;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;


namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
internal class ReferenceCount : TVSDisposable, IReferenceCount
{
	int processId;
	TVServiceAPIConnection tvsConnection = null;
	const string interfaceName = "com.quavilor.IReferenceCount";
	TVSHandle tvsHandle = new TVSHandle();

	/// <summary>
	/// The codes jump from 9 to 16 for the Ready2 pair. Run receives these integers, so the
	/// explicit values must be kept as they are.
	/// </summary>
	internal enum FunctionCode
	{
		IncreaseCount = 0,
		DecreaseCount = 1,
		ClearReferenceCount = 2,
		AddReferenceCount = 3,
		ReleaseReferenceCount = 4,
		AddReferenceCountReady = 5,
		ReleaseReferenceCountReady = 6,
		GetReferenceCount = 7,
		GetReferenceCountReady = 8,
		GetReferenceCountHelp = 9,

		AddReferenceCountReady2 = 16,
		ReleaseReferenceCountReady2 = 17,

	};

	internal ReferenceCount(TVServiceAPIConnection pTVSConnection, Profile profileId, UInt16 subId)
	{
		tvsHandle.profileId = profileId;
		tvsHandle.subId = subId;
		tvsConnection = pTVSConnection;
		tvsConnection.WaitForCreateInterface(interfaceName);

		Logger.Debug("ReferenceCount -> interface ready");

		processId = System.Diagnostics.Process.GetCurrentProcess().Id;
	}

	void _AddInterfaceProfiling(MarshalHelperProxy helper)
	{
		helper.PushIn(tvsHandle.profileId);
		helper.PushIn((int)tvsHandle.subId);
	}





	public unsafe int  GetReferenceCount(ref  int value) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		// Starts at 0. value is written only after a successful Run, so on failure the caller's
		// variable keeps its old contents and -1 is returned.
		int valueReturnVal = 0;
		helper.PushOut(new ValueWrapper(&valueReturnVal, valueReturnVal.GetType()));

		if (!helper.Run(tvsConnection, interfaceName, "GetReferenceCount", (int)FunctionCode.GetReferenceCount)) {
			Logger.Error("Fail: Run() rtn=" + InterfaceRes);
			return -1;
		}
		value = valueReturnVal;

		//print outs
		Logger.Info("Run() returned: value=" + value +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}



}  //ReferenceCount
}  //Tizen.TV.Broadcast.TVService.API.Bridges
