/*
 * Util forwards utility requests to a remote interface over a TVServiceAPIConnection. Each method
 * creates a fresh MarshalHelperProxy, pushes output slots (pointers to locals, hence unsafe)
 * before input arguments, and runs the call identified by both a method name and a FunctionCode
 * number. When Run fails the method returns -1; otherwise it returns whatever the remote side
 * wrote into rtn.
 */
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Bridges {
	/// <summary>
	/// The Util class highly depends on MarshalHelperProxy .
	/// It takes IPC calls for utilitary functionalities such as parental control, update etc. with TV-Server (vconf).
	/// Also valid at (SERVICE_RUNNING == TvServiceAPI.Status())
	/// </summary>
	/// <since_tizen> 3 </since_tizen>
	internal class Util : TVSDisposable, IUtil {
		/// <summary>
		/// The numeric value of each member is sent as the function code, so order matters:
		/// SetDualTVAVOff is 0 and SetMultiHdmiMode is 29, and inserting or reordering members
		/// shifts every later code.
		/// </summary>
		internal enum FunctionCode {
			SetDualTVAVOff,
			SelectMasterAudio,
			GetMasterAudio,
			SetTVSystemTime,
			GetTimeZoneOffSet,
			GetAutoClockType,
			CheckRCNEditable,
			SetRCNEditable,
			GetPreferredLanguage,
			GetServiceDB,
			ReplaceServiceDB,
			Backup,
			Restore,
			SaveHistoryTrace,
			ClearHistoryTrace,
			CheckServiceDeleteSupport,
			BackupISSDB,
			RestoreISSDB,
			GetSOVersion,
			ResetSOVersion,
			SetSOMode,
			GetSOMode,
			GetSOServiceList,
			GetSOUserTransponders,
			SetSOUserTransponders,
			IsServiceOperatorInCertificationMode,
			UpdateTVSConfigurationFile,
			GetSOMessage,
			IsSOVersionChanged,
			SetMultiHdmiMode
		}

		private TVServiceAPIConnection tvsConnection = null;
		/// <summary>
		/// The same name is used both to wait for the interface in the constructor and to address
		/// every Run call.
		/// </summary>
		private string interfaceName = "com.quavilor.IUtil";

		internal Util(TVServiceAPIConnection pTVSConnection) {
			tvsConnection = pTVSConnection;
			// This runs in the constructor so the interface is awaited before any method uses the
			// connection.
			tvsConnection.WaitForCreateInterface(interfaceName);
			Logger.Debug("Util -> interface ready");
		}

		/** @note IUtil interface methods */
		public unsafe int SetDualTvAvOff(bool onOff) {
			int rtn = -1;
			MarshalHelperProxy helper = new MarshalHelperProxy();

			// The return slot is pushed first and points at the local rtn, which keeps its -1
			// unless the remote side writes it.
			helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
			helper.PushIn(onOff);

			if (false == helper.Run(tvsConnection, interfaceName, "SetDualTvAvOff", (int)FunctionCode.SetDualTVAVOff)) {
				Logger.Error("Fail: Run(onOff="+onOff+") rtn="+rtn);
				// A failed Run and a remote result of -1 look the same to the caller.
				return -1;
			}

			Logger.Info("Run(onOff="+onOff+") returned: rtn="+rtn);
			return rtn;
		}

		public unsafe int SelectMasterAudio(Profile profileId, int screenId) {
			int rtn = -1;
			MarshalHelperProxy helper = new MarshalHelperProxy();

			helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
			helper.PushIn(profileId);
			helper.PushIn(screenId);

			if (false == helper.Run(tvsConnection, interfaceName, "SelectMasterAudio", (int)FunctionCode.SelectMasterAudio)) {
				Logger.Error("Fail: Run(profileId="+profileId+", screenId="+screenId+") rtn="+rtn);
				return -1;
			}

			Logger.Info("Run(profileId="+profileId+", screenId="+screenId+") returned: rtn="+rtn);
			return rtn;
		}

		public unsafe int GetMasterAudio(ref Profile profileId, ref int screenId) {
			int rtn = -1;
			MarshalHelperProxy helper = new MarshalHelperProxy();
			helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
			// Locals with defaults give stable addresses to push; the caller's ref arguments are
			// written only after a successful Run, so on failure they keep their previous values.
			Profile pId = Profile.Main;
			int sId = 0;

			helper.PushOut(new ValueWrapper(&pId, pId.GetType()));
			helper.PushOut(new ValueWrapper(&sId, sId.GetType()));

			if (false == helper.Run(tvsConnection, interfaceName, "GetMasterAudio", (int)FunctionCode.GetMasterAudio)) {
				Logger.Error("Fail: Run() rtn="+rtn);
				return -1;
			} else {
				profileId = pId;
				screenId = sId;
				Logger.Info("Run() returned: profileId=" + profileId + ", screenId=" + screenId + ", ret=" + rtn);
				return rtn;
			}
		}

		public unsafe int SetMultiHDMIMode(bool flag) {
			int rtn = -1;
			MarshalHelperProxy helper = new MarshalHelperProxy();
			helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
			helper.PushIn(flag);

			// The remote method name is spelled "SetMultiHdmiMode", unlike this method's own name.
			if (false == helper.Run(tvsConnection, interfaceName, "SetMultiHdmiMode", (int)FunctionCode.SetMultiHdmiMode)) {
				Logger.Error("Fail: Run(MultiHDMIMode=" + flag + ") rtn=" + rtn);
				return -1;
			}

			Logger.Info("Run(MultiHDMIMode=" + flag + ") returned: rtn=" + rtn);
			return rtn;
		}


	}
}
