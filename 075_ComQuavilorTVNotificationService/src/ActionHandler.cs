/*
 * Carries out notification actions described by an AppControl and its extra data. RequestAction
 * picks the path: Launch sends the AppControl unchanged, Deeplink turns extra data into
 * SealHelper.LaunchApp arguments, and Tune reads "tune_type" to choose one of four tuning methods.
 * Each tuning method reads its own keys from the same extra data. Every SealHelper path calls
 * ConnectWebSocket first and then makes its request.
 */
using System;
using System.Collections.Generic;

using Tizen.Applications;

using LitJson;

namespace Com.Quavilor.TV.NotificationServiceApp
{
	class ActionHandler
	{
		public static void RequestAction(NotificationPayloadData.ActionType actionType, AppControl appControl)
		{
			if (appControl == null)
			{
				ComUtil.LOGE("appControl is null");
				return;
			}

			// Action types other than Tune, Launch and Deeplink match no case, so they do nothing.
			switch(actionType)
			{
				case NotificationPayloadData.ActionType.Tune:
					TuneChannelRequest(appControl);
					break;
				case NotificationPayloadData.ActionType.Launch:
					LaunchRequest(appControl);
					break;
				case NotificationPayloadData.ActionType.Deeplink:
					SealRequest(appControl);
					break;
			}
		}

		/// <summary>
		/// Failures of the three caught exception types are only logged, so the caller gets no sign
		/// that the launch failed.
		/// </summary>
		public static void LaunchRequest(AppControl appControl)
		{
			if (appControl == null)
			{
				ComUtil.LOGE("appControl is null");
				return;
			}

			try
			{
				AppControl.SendLaunchRequest(appControl);
			}
			catch(ArgumentNullException e)
			{
				ComUtil.LOGE("failed to launch:" + e.Message);
			}
			catch(InvalidOperationException e)
			{
				ComUtil.LOGE("failed to launch:" + e.Message);
			}
			catch (TimeoutException e)
			{
				ComUtil.LOGE("failed to launch:" + e.Message);
			}
		}

		/// <summary>
		/// The caller must pass a non-null appControl, because unlike RequestAction and
		/// LaunchRequest this method does not check it.
		/// </summary>
		public static void SealRequest(AppControl appControl)
		{
			string appId = null;
			string contentId = null;
			string payload = null;
			string requestorId = null;
			JsonData extraParameters = null;

		    IEnumerable<string> keyList = appControl.ExtraData.GetKeys();

		    if (keyList == null)
		    {
		    	ComUtil.LOGE("keyList is null");
		    	return;
		    }

			// Every key other than "Appld" and "ContentId" goes into extraParameters. For example,
			// Appld=A, ContentId=C, mode=x gives appId A, contentId C and {"mode":"x"}. With no
			// other keys, extraParameters stays null and is passed as null.
			foreach (string key in keyList)
			{
				if (key == "Appld")
				{
					appId = appControl.ExtraData.Get(key) as string;
					ComUtil.LOGE($"Key: {key}, Value: {appId}");
					continue;
				}
				else if (key == "ContentId")
				{
					contentId = appControl.ExtraData.Get(key) as string;
					ComUtil.LOGE($"Key: {key}, Value: {contentId}");
					continue;
				}
				else
				{
					if (extraParameters == null)
					{
						extraParameters = new JsonData();
					}
					// A value that is not a string becomes null through "as", and it is still
					// added under its key.
					string value = appControl.ExtraData.Get(key) as string;
					extraParameters.Add(key, value);
					ComUtil.LOGE($"Key: {key}, Value: {value}");
				}
			}

			SealHelper.ConnectWebSocket();
			SealHelper.LaunchApp(appId, contentId, payload, requestorId, extraParameters);
		}

		public static void TuneAntenna(AppControl appControl)
		{
			int major = 0;
			int minor = 0;
			string serviceId = "";

		    IEnumerable<string> keyList = appControl.ExtraData.GetKeys();

			if (keyList == null)
			{
				ComUtil.LOGE("keyList is null");
				return;
			}

			// Absent keys keep their defaults (0, 0, ""), which are passed on unchanged.
			// Convert.ToInt32 turns a null value into 0. Non-numeric text throws FormatException,
			// which is not caught here. For example, Major="7" and Minor="2" give major 7 and
			// minor 2.
			foreach (string key in keyList)
			{
				string value = appControl.ExtraData.Get(key) as string;
				if (key == "Major")
				{
					major = Convert.ToInt32(value);
				}
				else if (key == "Minor")
				{
					minor = Convert.ToInt32(value);
				}
				else if (key == "ServiceId")
				{
					serviceId = value;
				}
			}

			ComUtil.LOGI($"major: {major}, minor: {minor}, id: {serviceId}");
			SealHelper.ConnectWebSocket();
			SealHelper.TuneAntenna(major, minor, serviceId);
		}

		public static void TuneMBR(AppControl appControl)
		{
			int major = 0;
			int minor = 0;
			int source = 0;

		    IEnumerable<string> keyList = appControl.ExtraData.GetKeys();

			if (keyList == null)
			{
				ComUtil.LOGE("keyList is null");
				return;
			}

			// Parsing works as in TuneAntenna, with "Source" read as an integer instead of
			// "ServiceId".
			foreach (string key in keyList)
			{
				string value = appControl.ExtraData.Get(key) as string;
				if (key == "Major")
				{
					major = Convert.ToInt32(value);
				}
				else if (key == "Minor")
				{
					minor = Convert.ToInt32(value);
				}
				else if (key == "Source")
				{
					source = Convert.ToInt32(value);
				}
			}

			ComUtil.LOGI($"major: {major}, minor: {minor}, source: {source}");
			SealHelper.ConnectWebSocket();
			SealHelper.TuneMBR(major, minor, source);
		}

		public static void TuneMVPD(AppControl appControl)
		{
			string url = "";

		    IEnumerable<string> keyList = appControl.ExtraData.GetKeys();

			if (keyList == null)
			{
				ComUtil.LOGE("keyList is null");
				return;
			}

			// Only "URL" is read, and a missing key passes "" on.
			foreach (string key in keyList)
			{
				string value = appControl.ExtraData.Get(key) as string;
				if (key == "URL")
				{
					url = value;
				}
			}

			ComUtil.LOGI($"url: {url}");
			SealHelper.ConnectWebSocket();
			SealHelper.TuneMVPD(url);
		}

		public static void TuneRVU(AppControl appControl)
		{
			string channel = "";

		    IEnumerable<string> keyList = appControl.ExtraData.GetKeys();

			if (keyList == null)
			{
				ComUtil.LOGE("keyList is null");
				return;
			}

			// Only "Channel" is read, and a missing key passes "" on.
			foreach (string key in keyList)
			{
				string value = appControl.ExtraData.Get(key) as string;
				if (key == "Channel")
				{
					channel = value;
				}
			}

			ComUtil.LOGI($"channel: {channel}");
			SealHelper.ConnectWebSocket();
			SealHelper.TuneRVU(channel);
		}

		public static void TuneChannelRequest(AppControl appControl)
		{
			string tuneType = "";

		    IEnumerable<string> keyList = appControl.ExtraData.GetKeys();

		    if (keyList == null)
		    {
		    	ComUtil.LOGE("keyList is null");
		    	return;
		    }

			// The loop stops at the first "tune_type" key. A non-string value becomes null, which,
			// like a missing key, matches no case below.
			foreach (string key in keyList)
			{
				if (key == "tune_type")
				{
					tuneType = appControl.ExtraData.Get(key) as string;
					break;
				}
			}

			// An unrecognised tune type is ignored without logging.
			switch(tuneType)
			{
				case "antenna":
					TuneAntenna(appControl);
					break;
				case "mbr":
					TuneMBR(appControl);
					break;
				case "rvu":
					TuneRVU(appControl);
					break;
				case "mvpd":
					TuneMVPD(appControl);
					break;
			}
		}
	}
}
