/*
 * Launches other TV applications, and this app itself, by filling one reused Tizen AppControl and
 * sending it as a launch request. Each Launch method sets the target application ID, removes the
 * extra-data keys it is about to write, adds fresh values and then sends the request. Keys written
 * by a different method are not removed, so they stay in the collection and go out with later
 * requests. Launch failures are caught and logged, so none of these methods throws to its caller.
 * LaunchTVKeyApp works apart from the shared AppControl and goes through the operator-application
 * API instead.
 */
using System;
using Tizen.TV.System;
using Tizen.Applications;
using Tizen.TV.Security.CA;
using Tizen.TV.Service.Settings;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
	class LaunchProcess
	{
		public static readonly string DATA_CHANNEL_FILTER = "channel_filter";
		public static readonly string DATA_ANTENNA_TYPE = "antenna_type";
		public static readonly string SCHEDULE_MANGER = "schedule_manager";

		/// <summary>
		/// One AppControl is shared by every Launch method, so its ApplicationId and ExtraData
		/// carry over from one call to the next. Each method must clear its own keys before adding
		/// them again.
		/// </summary>
		AppControl appControl = null;

		public LaunchProcess ()
		{
			if (appControl == null) {
				appControl = new AppControl ();
			}
		}

		/// <summary>
		/// A null value is skipped. Because callers remove the key first, a null argument means the
		/// key is missing from the request rather than sent with an old value.
		/// </summary>
		void AddData(string key, string data)
		{
			if (data != null)
				appControl.ExtraData.Add (key, data);
		}

		/// <summary>
		/// Any exception from the lookup or the removal is logged with the key and is not rethrown.
		/// The caller then goes on and adds the new value anyway.
		/// </summary>
		void RmvData(string key)
		{

			try {
				if (appControl.ExtraData.Get (key) != null) {
					appControl.ExtraData.Remove (key);
				}
			} catch (Exception e) {
				CommLogger.Error (key + " " + e.Message);
			}
		}

		/// <summary>
		/// Each argument maps to an extra-data key of the same name. For example, calling this with
		/// launch_mode left at null removes any earlier launch_mode and does not add a new one, so
		/// the request carries only the other five keys that are non-null.
		/// </summary>
		public void LaunchSelf(string type, string cmd, string tts, string skipdone, string pretype, string launch_mode = null)
		{
			CommLogger.Debug ("LaunchSelf- type:" + type
				+ ", cmd:" + cmd
				+ " tts:" + tts
				+ ", skipdone:" + skipdone
				+ ", pretype:" + pretype
				+ ", launch_mode:" + launch_mode);

			CheckApi.SetPadShowVconf (0);
			appControl.ApplicationId = ResourceDef.SelfApp;

			// The removals are skipped when the collection is empty, because there is nothing to
			// clear.
			if (appControl.ExtraData.Count () > 0) {
				RmvData ("type");
				RmvData ("cmd");
				RmvData ("tts");
				RmvData ("skipdone");
				RmvData ("pretype");
				RmvData ("launch_mode");
			}

			AddData ("type", type);
			AddData ("cmd", cmd);
			AddData ("tts", tts);
			AddData ("skipdone", skipdone);
			AddData ("pretype", pretype);
			AddData ("launch_mode", launch_mode);

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e)
			{
				CommLogger.Error(e.Message ?? "");
			}
		}

		public void LaunchCIMenu()
		{
			CommLogger.Debug("LaunchCIMenu");

			int isSupportCI = -1;
			// A nonzero return from Vconf.GetInt means the read failed, and the method stops
			// without launching. Both this check and the next one require the value 1 before the
			// CI menu app is started.
			if (Vconf.GetInt ("db/menu/support/commoninterface/enable", out isSupportCI) != 0) {
				CommLogger.Error ("error - cannot read vconf");
				return;
			}
			if (isSupportCI != 1) {
				CommLogger.Error ("Common Interface is not available");
				return;
			}

			int isEnableCI = -1;
			if (Vconf.GetInt ("db/menu/support/commoninterface/ci-1-enable", out isEnableCI) != 0) {
				CommLogger.Error ("error - cannot read vconf");
				return;
			}
			if (isEnableCI != 1) {
				CommLogger.Error ("CI menu is not available");
				return;
			}

			if (appControl.ExtraData.Count() > 0) {
				RmvData ("signal_type_key");
				RmvData ("menu_pos_key");
			}
			appControl.ApplicationId = ResourceDef.CIMenueApp;
			AddData ("signal_type_key", "signal_menu_pos");
			AddData ("menu_pos_key", "ci_menu");

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e)
			{
				CommLogger.Error(e.Message ?? "");
			}
		}

		public void LaunchTVViewerChannel(string Major, string Minor)
		{
			CommLogger.Debug("LaunchTVViewerChannel");

			appControl.ApplicationId = "org.tizen.tv-viewer";

			if (appControl.ExtraData.Count () > 0) {
				RmvData ("major");
				RmvData ("minor");
				RmvData ("called_app");
			}

			AddData ("major", Major);
			AddData ("minor", Minor);
			AddData ("called_app", "org.tizen.function-osd");

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}
		}

		public void LaunchTimeShift()
		{
			CommLogger.Debug("LaunchTimeShift");

			appControl.ApplicationId = ResourceDef.PvrRecordApp;

			if (appControl.ExtraData.Count () > 0) {
				RmvData ("key_name");
				RmvData ("called_app");
			}

			AddData ("key_name", "Play");
			AddData ("called_app", "context manager");

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}

		}

		/// <summary>
		/// No keys are added or removed here. The request therefore carries whatever extra data
		/// earlier calls left in the shared AppControl.
		/// </summary>
		public void LaunchTVAntennaTypeKey()
		{
			CommLogger.Debug("LaunchTVAntennaTypeKey");

			appControl.ApplicationId = ResourceDef.AntennaSelectionApp;

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}

		}

		/// <summary>
		/// This does not use the shared AppControl. If the operator-applications object cannot be
		/// obtained, the method logs and returns; otherwise it asks that object to start the
		/// operator home app.
		/// </summary>
		public  void LaunchTVKeyApp()
		{
			CommLogger.Info("LaunchTVKeyApp");

			try {
				OperatorApplications operatorApplication = Tizen.TV.Security.CA.API.GetOperatorApplications();
				if (operatorApplication == null)
				{
					CommLogger.Error("GetOperatorApplications FAILED.");
					return;
				}
				CommLogger.Error("Launching TVKey home application");
				operatorApplication.TryLaunchOperatorApplication(OperatorApplications.OperatorAppType.OperatorAppTypeHomeApp);

			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}
		}

		public void LaunchSchm()
		{
			CommLogger.Info("LaunchSchm");

			appControl.ApplicationId = ResourceDef.ScheduleManger;

			if (appControl.ExtraData.Count () > 0) {
				RmvData ("category");
				RmvData ("launcher");
				RmvData ("epgData");
				RmvData ("__K_RELOCATE_BELOW");
			}

			AddData ("category", "scheduled");
			AddData ("launcher", "virtual-keyboard");
			// The epgData and __K_RELOCATE_BELOW keys are added only while the EPG app has focus.
			// Removing them above keeps values from an earlier EPG-focused call out of a request
			// made when the EPG app does not have focus.
			if (CheckApi.CheckFocusedApp (ResourceDef.EPGApp)) {
				CommLogger.Info("EPGApp");
				AddData ("epgData", "org.tizen.epg");
				AddData ("__K_RELOCATE_BELOW", "org.tizen.tv-viewer");
			}

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}
		}

		/// <summary>
		/// "category" is replaced and keys such as "launcher" or "epgData" left by LaunchSchm
		/// are removed, so they do not go with this request.
		/// </summary>
		public void LaunchRecordings()
		{
			CommLogger.Debug("LaunchRecordings");

			appControl.ApplicationId = ResourceDef.ScheduleManger;

			if (appControl.ExtraData.Count () > 0) {
				RmvData ("category");
				RmvData ("launcher");
				RmvData ("epgData");
				RmvData ("__K_RELOCATE_BELOW");
			}

			// Only "category" is re-added, so the request carries "recorded" where LaunchSchm
			// sends "scheduled".
			AddData ("category", "recorded");

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}
		}

		/// <summary>
		/// This targets the same PVR app as LaunchTimeShift and uses the same two keys. Only
		/// key_name differs: "Stop" here against "Play" there.
		/// </summary>
		public void LaunchPvrStop()
		{
			CommLogger.Debug("LaunchPvrStop");

			appControl.ApplicationId = ResourceDef.PvrRecordApp;

			if (appControl.ExtraData.Count () > 0) {
				RmvData ("called_app");
				RmvData ("key_name");
			}

			AddData ("called_app", "context manager");
			AddData ("key_name", "Stop");

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}

		}

		public void LaunchSignalInfo()
		{
			CommLogger.Debug("LaunchSignalInfo");

			// When the "signal-information" settings item is disabled, nothing is launched and the
			// shared AppControl is left unchanged.
			bool info = Settings.IsItemEnabled ("signal-information");
			if (info) {
				appControl.ApplicationId = ResourceDef.SignalInfoApp;
				if (appControl.ExtraData.Count () > 0) {
					RmvData ("ID");
				}
				AddData ("ID", "information-window");

				try {
					AppControl.SendLaunchRequest (appControl);
				} catch(Exception e) {
					CommLogger.Error(e.Message ?? "");
				}
			}
		}

		public void LaunchEPGFunction(string data)
		{
			CommLogger.Debug("LaunchEPGFunction: " + data);

			appControl.ApplicationId = ResourceDef.EPGApp;

			if (appControl.ExtraData.Count () > 0) {
				RmvData ("called_app");
				RmvData ("operation");
			}

			AddData ("called_app", "org.tizen.function-osd");
			// When data is null, the request carries only called_app, because AddData skips null
			// values.
			AddData ("operation", data);

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}
		}

		public void LaunchUnavailablePopup()
		{
			CommLogger.Debug("LaunchUnavailablePopup");

			appControl.ApplicationId = ResourceDef.SysPopup;

			if (appControl.ExtraData.Count () > 0) {
				// "type" is also a key that LaunchSelf writes. Removing it here makes sure the
				// popup receives "unavailable" and not a value left by that method.
				RmvData ("type");
			}

			AddData ("type", "unavailable");

			try {
				AppControl.SendLaunchRequest (appControl);
			} catch(Exception e) {
				CommLogger.Error(e.Message ?? "");
			}
		}
	}
}
