/*
 * Sends a launch request for an application, optionally with key/value extra data and a URI. Any
 * exception from building or sending the request is caught and logged, so callers get no signal
 * that the launch failed.
 */
using System;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using System.Collections.Generic;
namespace Tizen.TV.App.ChannelList.Common
{
	public class AppLauncher
	{
		public static void LaunchApp(string applicationId, Dictionary<string, string> extraDatas = null, string Uri="")
		{
			Logger.Info("Launched App Id : " + applicationId);
			AppControl appControl = new AppControl();
			try
			{
				appControl.ApplicationId = applicationId;
				if (extraDatas != null)
				{
					foreach (var pair in extraDatas)
					{
						Logger.Info("Add Extra Data " + pair.Key + "  | " + pair.Value);
						// The null-conditional means a null ExtraData collection skips the pair
						// instead of throwing.
						appControl.ExtraData?.Add(pair.Key, pair.Value);
					}
				}
				// Only the default empty string leaves Uri unset; a null argument still differs
				// from string.Empty and is assigned.
				if(Uri != string.Empty)
				{
					appControl.Uri = Uri;
				}
				AppControl.SendLaunchRequest(appControl);
			}
			catch (LaunchRejectedException e)
			{
				Logger.Error("[Error] Launch rejected will be launched by AppControl!: " + e.Message);
			}
			catch (PermissionDeniedException e)
			{
				Logger.Error("[Error] AppControl permission denied: " + e.Message);
			}
			catch (Exception e)
			{
				Logger.Error("[Error] AppControl exception: " + e.Message);
			}
		}
	}
}
