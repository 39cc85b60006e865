/*
 * Works out which input the TV is on and which mode the remote should use, and stores both in
 * static properties that other classes read. CheckTVSrouce is the entry point. A test override or
 * a focused multi-view sub window decides first. Otherwise the current source is read from source
 * control, a TV source is split into TV Plus or RF by the current service's channel type, and an
 * HDMI source becomes STB when Mbr is supported and reports TV_ACTIVE. Every other case gives
 * Others.
 */
using System;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.System.Mbr;
namespace Com.Quavilor.TV.VirtualRemote
{
	internal class TvSourceMgr
	{
		public enum TvMode
		{
			TVPlus = 0,
			RF = 1,
			STB = 2,
			Others = 3,
		};

		public static TvMode CurrentTVMode { get; set; } = TvMode.Others;
		public static Source CurrentSource { get; set; } = Source.Undefined;
		/// <summary>
		/// Holds the last channel type CheckTVPlus read; -1 marks it unknown and is set again
		/// before each read.
		/// </summary>
		public static ChannelType channelType = (ChannelType)(-1); // default invalid type...

		/// <summary>
		/// Returns true only when the current DVB service's channel type is TvPlus; a non-TV
		/// source, a null navigation object or a thrown error gives false. A failed
		/// GetCurrentServiceInfo is logged, but the type is still read from serviceData.
		/// </summary>
		private static bool CheckTVPlus(Source source)
		{
			if (Source.TV != source)
			{
				CommLogger.Error("Not Tv mode!!");
				return false;
			}

			try
			{
				using (IServiceNavigation serviceNavigation = TVServiceAPI.Instance().CreateServiceNavigation(Profile.DVB, 0))
				{
					if (null == serviceNavigation)
					{
						CommLogger.Error("Service Navigation Return Error!!");
						return false;
					}
					CriteriaHelper criteriaHelper = new CriteriaHelper();
					criteriaHelper.Fetch(ServiceData.FetchType.CHANNEL_TYPE);
					channelType = (ChannelType)(-1);
					using (Tizen.TV.Broadcast.TVService.Types.ServiceData serviceData = new Tizen.TV.Broadcast.TVService.Types.ServiceData())
					{
						int result = serviceNavigation.GetCurrentServiceInfo(criteriaHelper, serviceData);
						if(result != (int)Tizen.TV.Broadcast.TVService.API.Exception.Result.OK)
						{
							CommLogger.Error(string.Format("TV service : {0} is Error!!", result));
						}
						channelType = serviceData.GetChannelType();
						CommLogger.Error(string.Format("Channel Type : {0}", channelType));
						if (ChannelType.TvPlus == channelType)
						{
							CommLogger.Error("Current is Tv Plus mode!!");
							return true;
						}
					}
				}
			}
			catch (Exception e)
			{
				CommLogger.Error("Can't determine current source is TVPlus / RF. " + e.Message);
			}
			return false;
		}

		/// <summary>
		/// Applies only when multi-view is on and the first sub window has focus. Its HDMI source
		/// type sets CurrentSource, and an unmatched type leaves CurrentSource as it was. The mode
		/// becomes STB only when Mbr reports TV_ACTIVE. Returning true makes CheckTVSrouce skip the
		/// normal source check.
		/// </summary>
		private static bool CheckMutiViewSource()
		{
			if (true == MutiView.IsMutiView)
			{
				if (MutiView.FocusId == "org.tizen.tv-viewer-sub1")
				{
					string checkSub1Src = CheckApi.GetSourceType();
					if (checkSub1Src == "SOURCE_TYPE_HDMI1")
					{
						CurrentSource = Source.HDMI1;
					}
					else if (checkSub1Src == "SOURCE_TYPE_HDMI2")
					{
						CurrentSource = Source.HDMI2;
					}
					else if (checkSub1Src == "SOURCE_TYPE_HDMI3")
					{
						CurrentSource = Source.HDMI3;
					}
					else if (checkSub1Src == "SOURCE_TYPE_HDMI4")
					{
						CurrentSource = Source.HDMI4;
					}

					CurrentTVMode = TvMode.Others;
					if (Mbr.IsSupported())
					{
						MbrActivityMode mode = CheckApi.GetMbrActiveMode();
						CommLogger.Error(string.Format("Current Active mode: {0}", mode));
						if (mode == MbrActivityMode.TV_ACTIVE)
						{
							CurrentTVMode = TvMode.STB;
						}
					}
					return true;
				}

			}
			return false;
		}

		public static void CheckTVSrouce()
		{
			// Test settings force STB mode without touching CurrentSource.
			if (ResourceDef.TestMbr && ResourceDef.TestMbrActive == MbrActivityMode.TV_ACTIVE)
			{
				CurrentTVMode = TvMode.STB;
				return;
			}

			if (true == CheckMutiViewSource()) return;

			CurrentSource = GetSoruce();
			CurrentTVMode = TvMode.Others;
			if (CurrentSource == Source.TV)
			{
				if (CheckTVPlus(CurrentSource))
				{
					CurrentTVMode = TvMode.TVPlus;
				}
				else
				{
					CurrentTVMode = TvMode.RF;
				}
			}
			else if (CurrentSource == Source.HDMI1 ||
				CurrentSource == Source.HDMI2 ||
				CurrentSource == Source.HDMI3 ||
				CurrentSource == Source.HDMI4)
			{
				CommLogger.Error(string.Format("Current Mbr Mode: {0}", Mbr.IsSupported()));
				if (Mbr.IsSupported())
				{
					MbrActivityMode mode = CheckApi.GetMbrActiveMode();
					CommLogger.Error(string.Format("Current Active mode: {0}", mode));
					if (mode == MbrActivityMode.TV_ACTIVE)
					{
						CurrentTVMode = TvMode.STB;
					}
				}
			}

			CommLogger.Error(string.Format("Current Tv mode is: {0}, Source is: {1}", CurrentTVMode, CurrentSource));
		}

		private static Source GetSoruce()
		{
			Source source = Source.Undefined;
			using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.DVB, 0))
			{
				// A failed call is only logged and whatever source then holds is returned,
				// Undefined if it was left untouched, which CheckTVSrouce maps to Others mode.
				int result = sourceControl.GetCurrentSourceInfo(ref source);
				if (result != (int)Tizen.TV.Broadcast.TVService.API.Exception.Result.OK)
				{
					CommLogger.Error(string.Format("Cannot get current source type from GetCurrentSourceInfo!!! result : {0}", result));
				}
			}
			CommLogger.Error(string.Format("current source: {0}", source));
			return source;
		}
	}
}
