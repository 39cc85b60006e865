/*
 * Keeps the recent tile's data in step with the latest PIGSource reported to it.
 * UpdateByRecentInfo ignores null or unchanged input. Otherwise it clears old state, stores the
 * new source and copies its fields into the inherited PIGData fields. It then resolves MbrIndex
 * and the action type, sets the channel display fields, calls UpdateManualLock, writes a
 * "recenttype" key to Vdb and stamps recentTime. Public entry points hold the inherited synclock
 * for the whole update.
 */
using System;
using System.Globalization;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
	public class RecentPIGData : PIGData
	{
		private PIGSource pigInfo = new PIGSource();
		/// <summary>
		/// Timestamp string of the last accepted update; null until then and after ClearData.
		/// </summary>
		private string recentTime = null;

		public RecentPIGData()
		{
		}

		internal string GetRecentUpdatedTime()
		{
			return recentTime;
		}

		public override bool HasChannelInfo()
		{
			bool res = false;
			lock (synclock)
			{
				res = pigInfo?.HasChannelInfo() ?? false;
			}

			return res;
		}

		public bool UpdateByRecentInfo(PIGSource newInfo)
		{
			if (newInfo == null)
			{
				FSLogger.ErrorC("lastPIGInfo is null");
				return false;
			}

			lock (synclock)
			{
				FSLogger.InfoC("App: %s1/%s2/%s3/%s4/%s5", pigInfo.AppID, pigInfo.AppTitle, pigInfo.AppStoreID, (pigInfo.AppPlayable ? "T" : "F"), (pigInfo.AppLock ? "T" : "F"));
				FSLogger.InfoC("-> App: %s1/%s2/%s3/%s4/%s5", newInfo.AppID, newInfo.AppTitle, newInfo.AppStoreID, (newInfo.AppPlayable ? "T" : "F"), (newInfo.AppLock ? "T" : "F"));
				FSLogger.InfoC("Source:%s1, ActionData:%s2, ProgramName:%s3 ", FSLogger.GetEnumName(pigInfo.SourceType), this.ActionData, pigInfo.ChannelInfo?.ProgramName);
				FSLogger.InfoC("-> Source:%s1, ActionData:%s2, ProgramName:%s3 ", FSLogger.GetEnumName(newInfo.SourceType), newInfo.ChannelInfo?.ActionData, newInfo.ChannelInfo?.ProgramName);

				// Returns false without touching state when PIGSource.Equals sees no change, so
				// repeated reports don't refresh the tile or the timestamp.
				if (pigInfo.Equals(newInfo))
					return false;

				ClearData();
				// Keeps the caller's instance itself, so later changes to that object show through
				// here.
				pigInfo = newInfo;
				AppID = pigInfo.AppID; 
				AppTitle = pigInfo.AppTitle;
				AppStoreID = pigInfo.AppStoreID; 
				AppPlayable = pigInfo.AppPlayable;
				AppLock = pigInfo.AppLock;
				// Must run before UpdateActionData, because SetActionType reads the SourceType and
				// MbrIndex set here.
				UpdateSource(pigInfo.SourceType, pigInfo.IsTVPlus);
				if (pigInfo.HasChannelInfo())
				{
					UpdateActionData(pigInfo.ChannelInfo.ActionData);
				}
				UpdateUIData();
				UpdateManualLock();
				UpdateRecentType();
				recentTime = LiveTVUtil.GetCurrentTimeStamp(false).ToString();
				return true;
			}
		}

		public void Clear()
		{
			lock (synclock)
			{
				ClearData();
				UpdateUIData();
			}
		}

		protected override void ClearData()
		{
			// Monitor locks are re-entrant, so this works when called from UpdateByRecentInfo or
			// Clear, which already hold synclock.
			lock (synclock)
			{
				base.ClearData();
				pigInfo = new PIGSource();
				recentTime = null;
			}
		}

		protected override void PrintPIGContent()
		{
			FSLogger.DebugC("PIG Content Recent");
			base.PrintPIGContent();
		}

		private void UpdateSource(SourceType sourceType, bool isTVPlus)
		{
			SourceType = sourceType;
			IsTVPlus = isTVPlus;
			string sourceName = SourceType.ToString();
			// Matches names starting with "AV" (at least 3 characters) or with "COMP" or "HDMI"
			// (at least 5), plus the App source. A name that is exactly "HDMI" has length 4 and
			// does not match. All other sources leave MbrIndex unchanged.
			if (((sourceName.Length >= 3 && sourceName.Substring(0,2).ToUpperInvariant() == "AV") ||
				(sourceName.Length >= 5 && sourceName.Substring(0, 4).ToUpperInvariant() == "COMP") || (sourceName.Length >= 5 && sourceName.Substring(0, 4).ToUpperInvariant() == "HDMI")) ||
				SourceType == SourceType.App)
			{
				string curSource = null;
				CurrentSourceInfo.Status curSourceStatus;
				CurrentSourceInfo.GetCurrentSource(out curSource, out curSourceStatus);

				// Prefers the running source when its string contains this source's name and a
				// slash. The text after the first slash is then parsed as the index, e.g. a suffix
				// "3" gives MbrIndex 3; int.Parse throws if that suffix is not a number.
				if (curSource != null && curSource.Contains(sourceType.ToString()) &&
					curSource.Contains("/") && curSourceStatus == CurrentSourceInfo.Status.Running)
				{
					MbrIndex = (SourceMbrActivityIndex)int.Parse(curSource.Substring(curSource.IndexOf("/") + 1), NumberStyles.Any, CultureInfo.InvariantCulture);
					return;
				}
				MbrIndex = MbrManager.GetActivityIndexBySource(SourceType);
			}
		}

		private void UpdateActionData(string actionData)
		{
			ActionData = actionData;
			SetActionType();
		}

		private void SetActionType()
		{
			// TV always maps to a tuner request. Other sources need a non-negative MbrIndex, else
			// the action is Unknown.
			if (SourceType == SourceType.TV)
			{
				ActionType = ActionType.TunnerRequest;
			}
			else if (MbrIndex >= 0)
			{
				ActionType = ActionType.MbrRequest;
			}
			else
			{
				ActionType = ActionType.Unknown;
			}
		}

		private int GetImageType()
		{
			// High resolution yields 44; Low, Normal and any other value yield 46.
			switch (FSSystemProperty.Resolution)
			{
				case FSSystemProperty.ImageResolution.High:
					return 44;
				case FSSystemProperty.ImageResolution.Low:
					return 46;
				case FSSystemProperty.ImageResolution.Normal:
					return 46;
				default:
					return 46;
			}
		}

		private void UpdateUIData()
		{
			SetChannelInfo();
			PrintPIGContent();
		}

		private void SetChannelInfo()
		{
			// Leaves the display fields untouched when the stored source has no channel, as right
			// after Clear.
			if (!HasChannelInfo())
			{
				return;
			}

			ChannelName = pigInfo.ChannelInfo.ChannelName;
			ChannelNumber = pigInfo.ChannelInfo.ChannelNumber;
			ProgramName = pigInfo.ChannelInfo.ProgramName;
			ATSC30 = pigInfo.ChannelInfo.ATSC30;
		}

		private string GetRecentType()
		{
			string recentType = "";
			try
			{
				// App data gives "app", and enum value 0 gives "tvplus" or "tuner" depending on
				// IsTVPlus. Any other source asks SourceManager for its category and uses the
				// category name. If the category is missing, -1 or All, the SourceType name is
				// used instead.
				if (GetPIGDataType() == PIGDataType.App)
				{
					recentType = "app";
				}
				else
				{
					switch (SourceType)
					{
						case 0:
							recentType = IsTVPlus ? "tvplus" : "tuner";
							break;
						default:
							SourceInfo sourceInfo;
							SourceManager.GetInstance().GetSourceInfo(LiveTVUtil.GetSourceIDForSourceManager(SourceType, (int)MbrIndex), out sourceInfo);
							if (sourceInfo != null && (int)sourceInfo.SourceCategory != -1 && sourceInfo.SourceCategory != SourceCategory.All)
							{
								recentType = sourceInfo.SourceCategory.ToString();
							}
							else
							{
								recentType = SourceType.ToString();
							}

							break;
					}
				}
			}
			catch (Exception e)
			{
				// The value built so far, usually "", is still returned, and the finally block
				// logs the outcome.
				FSLogger.Error(e);
			}
			finally
			{
				FSLogger.DebugC("%s1 %s2, %s3 => %s4", FSLogger.GetEnumName(SourceType), FSLogger.GetEnumName(MbrIndex), AppID, recentType);
			}

			return recentType;
		}

		private void UpdateRecentType()
		{
			// Runs on each accepted update, so the stored key tracks the latest recent source.
			Singleton<Vdb>.GetInstance().SetCustomKey("recenttype", GetRecentType());
		}
	}
}
