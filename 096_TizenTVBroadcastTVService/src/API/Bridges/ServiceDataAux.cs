/*
 * Bridges the remote IServiceDataAux interface, which answers per-service questions about audio
 * and hybrid subtitle components by service id. The SizeOf methods return a size through a ref
 * uint. The Get methods take an index and fill a caller-supplied object pushed as an out slot.
 * Each call pushes the result slot, then the profile and sub id pair from the handle, then
 * serviceId and any index, and then runs with its function code. The constructor has already
 * waited for the interface by then.
 */
using System;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;


namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
internal class ServiceDataAux : TVSDisposable, IServiceDataAux
{
	TVServiceAPIConnection tvsConnection = null;
	const string interfaceName = "com.quavilor.IServiceDataAux";
	TVSHandle tvsHandle = new TVSHandle();

	/// <summary>
	/// Size and getter codes are interleaved by number. Run sends these integers, so a changed
	/// value reaches a different remote function.
	/// </summary>
	internal enum FunctionCode
	{
		SizeOfAudio = 0,
		GetAudio = 1,
		SizeOfAudioDescription = 2,
		GetAudioDescription = 3,
		SizeOfTTX = 4,
		GetTTX = 5,
		SizeOfHybridSBT = 6,
		GetHybridSBT = 7,
		GetComponentByPID = 8,
		GetComponentByTag = 9,
		GetAllComponents = 10,
		CheckHardOfHearingSBT = 11,
		GetPreferredAudio = 12,
		SizeOfISDBText = 13,
		GetISDBText = 14,
		GetPreferredHybridSBT = 15,
		ReturnChannelAccessAllowed = 16,
		InteractiveServiceAllowed = 17,
		CheckAudioDescription = 18,
		SizeOfCaption = 19,
		GetPreferredCaption = 20,
		GetCaption = 21,
		CheckSpokenSubtitles = 22,
		SizeOfSpokenSubtitles = 23,
		GetSpokenSubtitles = 24

	};

	internal ServiceDataAux(TVServiceAPIConnection pTVSConnection, Profile profileId, UInt16 subId)
	{
		tvsConnection = pTVSConnection;
		tvsHandle.profileId = profileId;
		tvsHandle.subId = subId;

		tvsConnection.WaitForCreateInterface(interfaceName);

		Logger.Debug("ServiceDataAux -> interface ready");

	}

	/// <summary>
	/// Called after the result slot and before serviceId in every method here, so the profile pair
	/// always comes before the per-call arguments.
	/// </summary>
	void _AddInterfaceProfiling(MarshalHelperProxy helper)
	{
		helper.PushIn(tvsHandle.profileId);
		helper.PushIn((int)tvsHandle.subId);
	}





	public unsafe int  SizeOfAudio(ulong serviceId, ref  uint size) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		helper.PushIn(serviceId);
		// Stays 0 unless Run succeeds. A failed call returns -1 and leaves the caller's size
		// unchanged, so the return value has to be checked before size is used.
		uint sizeReturnVal = 0;
		helper.PushOut(new ValueWrapper(&sizeReturnVal, sizeReturnVal.GetType()));

		if (!helper.Run(tvsConnection, interfaceName, "SizeOfAudio", (int)FunctionCode.SizeOfAudio)) {
			Logger.Error("Fail: Run(serviceId=" + serviceId + ") rtn=" + InterfaceRes);
			return -1;
		}
		size = sizeReturnVal;

		//print outs
		Logger.Info("Run(serviceId=" + serviceId +") returned: size=" + size +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  GetAudio(ulong serviceId, uint index, AudioInformation audio) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		helper.PushIn(serviceId);
		helper.PushIn(index);
		// audio is filled through the out slot instead of a ref. So the logged audio shows what
		// Run wrote into that object, and the method never reassigns it.
		helper.PushOut(audio);


		if (!helper.Run(tvsConnection, interfaceName, "GetAudio", (int)FunctionCode.GetAudio)) {
			Logger.Error("Fail: Run(serviceId=" + serviceId + ", index=" + index +") rtn=" + InterfaceRes);
			return -1;
		}
		//print outs
		Logger.Info("Run(serviceId=" + serviceId +" index=" + index +") returned: audio=" + audio +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  SizeOfHybridSBT(ulong serviceId, ref  uint size) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		helper.PushIn(serviceId);
		uint sizeReturnVal = 0;
		helper.PushOut(new ValueWrapper(&sizeReturnVal, sizeReturnVal.GetType()));

		if (!helper.Run(tvsConnection, interfaceName, "SizeOfHybridSBT", (int)FunctionCode.SizeOfHybridSBT)) {
			Logger.Error("Fail: Run(serviceId=" + serviceId + ") rtn=" + InterfaceRes);
			return -1;
		}
		size = sizeReturnVal;

		//print outs
		Logger.Info("Run(serviceId=" + serviceId +") returned: size=" + size +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}




	public unsafe int  GetHybridSBT(ulong serviceId, uint index, ref LanguageCode language, HybridSBT hybridSbt) {
		MarshalHelperProxy helper = new MarshalHelperProxy();
		int InterfaceRes = -1;
		helper.PushOut(new ValueWrapper(&InterfaceRes, InterfaceRes.GetType()));
		_AddInterfaceProfiling(helper);
		helper.PushIn(serviceId);
		helper.PushIn(index);
		// Starts as Undefined, while the DataControl getter starts from Unknown. In both, language
		// is set only after Run succeeds.
		LanguageCode languageReturnVal = LanguageCode.Undefined;
		helper.PushOut(new ValueWrapper(&languageReturnVal, languageReturnVal.GetType()));
		// Pushed after the language slot, so the two outputs keep that order: language first, then
		// hybridSbt.
		helper.PushOut(hybridSbt);


		if (!helper.Run(tvsConnection, interfaceName, "GetHybridSBT", (int)FunctionCode.GetHybridSBT)) {
			Logger.Error("Fail: Run(serviceId=" + serviceId + ", index=" + index +") rtn=" + InterfaceRes);
			return -1;
		}
		language = languageReturnVal;

		//print outs
		Logger.Info("Run(serviceId=" + serviceId +", index=" + index +") returned: language=" + language +", rtn=" + InterfaceRes);
		return (int)InterfaceRes;

	}



}  //ServiceDataAux
}  //Tizen.TV.Broadcast.TVService.API.Bridges
