/*
 * Wraps the remote DataControl interface over a shared TVServiceAPIConnection. Each public method
 * builds a MarshalHelperProxy and pushes a result slot, then the profile and sub id pair, then its
 * own arguments. It then calls Run with the interface name, the method name and a numeric function
 * code. The constructor blocks in WaitForCreateInterface, so no call can go out before the
 * interface exists. When Run returns false the method returns -1 and leaves its ref arguments
 * unchanged; otherwise it copies the out values back and returns the result code the service
 * wrote.
 */
using System;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;


namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
internal class DataControl : TVSDisposable, IDataControl
{
	TVServiceAPIConnection tvsConnection = null;
	const string interfaceName = "com.quavilor.IDataControl";
	TVSHandle tvsHandle = new TVSHandle();

	/// <summary>
	/// Run is given the cast integer of these members, so changing a value changes which remote
	/// function a call reaches.
	/// </summary>
	internal enum FunctionCode
	{
		GetCaptionDataMode = 0,
		GetDefaultCaptionService = 1,
		GetCaptionLanguage = 2,
		SetCurrentTTX = 3,
		GetCurrentTTX = 4,
		SetCurrentHybridSBT = 5,
		GetCurrentHybridSBT = 6,
		GetPreferredTTXSubtitle = 7,
		GetPreferredHybridSBT = 8,
		SetCurrentISDBText = 9,
		SetCurrentISDBTextService = 10,
		GetSTCCount = 11,
		GetCurrentISDBText = 12,
		SetCurrentCaption = 13,
		GetCurrentCaption = 14,
		GetPreferredCaption = 15,

		SetSubtitleSystem = 16,
		CheckCaptionExists = 17,

	};

	internal DataControl(TVServiceAPIConnection pTVSConnection, Profile profileId, UInt16 subId)
	{
		tvsConnection = pTVSConnection;
		tvsHandle.profileId = profileId;
		tvsHandle.subId = subId;

		tvsConnection.WaitForCreateInterface(interfaceName);

		Logger.Debug("DataControl -> interface ready");

	}

	/// <summary>
	/// Every DataControl call pushes this pair right after the result slot. subId is widened from
	/// UInt16 to int, so a sub id of 3 goes out as the int 3.
	/// </summary>
	void _AddInterfaceProfiling(MarshalHelperProxy helper)
	{
		helper.PushIn(tvsHandle.profileId);
		helper.PushIn((int)tvsHandle.subId);
	}





	public unsafe int  GetCaptionDataMode(ref CaptionDataMode mode) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		// The wrapper holds the address of a stack local, so it only means something while this
		// method runs. InterfaceRes starts at -1, and that is what gets logged if Run never writes
		// it.
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		// Starts as Invalid. mode is assigned only after a successful Run, so the caller's value
		// survives a failed call.
		CaptionDataMode modeReturnVal = CaptionDataMode.Invalid;
		helper.PushOut(new ValueWrapper(&modeReturnVal, modeReturnVal.GetType()));

		if (!helper.Run(tvsConnection, interfaceName, "GetCaptionDataMode", (int)FunctionCode.GetCaptionDataMode)) {
			Logger.Error("Fail: Run() rtn=" + InterfaceRes);
			return -1;
		}
		mode = modeReturnVal;

		//print outs
		Logger.Info("Run() returned: mode=" + mode +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  SetCurrentHybridSBT(uint index) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		helper.PushIn(index);


		if (!helper.Run(tvsConnection, interfaceName, "SetCurrentHybridSBT", (int)FunctionCode.SetCurrentHybridSBT)) {
			Logger.Error("Fail: Run(index=" + index + ") rtn=" + InterfaceRes);
			return -1;
		}
		//print outs
		Logger.Info("Run(index=" + index + ") returned: rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  GetCurrentHybridSBT(ref LanguageCode language, ref uint index) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		LanguageCode languageReturnVal = LanguageCode.Unknown;
		uint indexReturnVal = 0;
		// The two out slots follow the profile pair in this order, language then index.
		helper.PushOut(new ValueWrapper(&languageReturnVal, languageReturnVal.GetType()));
		helper.PushOut(new ValueWrapper(&indexReturnVal, indexReturnVal.GetType()));

		if (!helper.Run(tvsConnection, interfaceName, "GetCurrentHybridSBT", (int)FunctionCode.GetCurrentHybridSBT)) {
			Logger.Error("Fail: Run() rtn=" + InterfaceRes);
			return -1;
		}
		language = languageReturnVal;
		index = indexReturnVal;

		//print outs
		Logger.Info("Run() returned: language=" + language +", index=" + index +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}



}  //DataControl
}  //Tizen.TV.Broadcast.TVService.API.Bridges
