/*
 * Describes the source a recent tile shows: an app, marked by a non-empty AppID, or an input
 * source with optional PIGChannel details. Equals compares every app field, the source type and
 * the TV Plus flag, then leaves the channel check to EqualChannel. The copy constructor clones the
 * channel through PIGChannel's own copy constructor, so the copy gets a separate channel object.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
	// NOT thread-safe
	public class PIGSource
	{
		public string AppID = "";
		public string AppTitle = "";
		public string AppStoreID = "";
		public bool AppPlayable = false;
		public bool AppLock = false;
		/// <summary>
		/// -1 is the unset marker; Clear resets SourceType to the same value.
		/// </summary>
		public SourceType SourceType = (SourceType)(-1);
		public bool IsTVPlus = false;
		public PIGChannel ChannelInfo = null;

		public PIGSource() { }

		public PIGSource(PIGSource sourceInfo)
		{
			this.AppID = sourceInfo.AppID;
			this.AppTitle = sourceInfo.AppTitle;
			this.AppStoreID = sourceInfo.AppStoreID;
			this.AppPlayable = sourceInfo.AppPlayable;
			this.AppLock= sourceInfo.AppLock;
			this.SourceType = sourceInfo.SourceType;
			this.IsTVPlus = sourceInfo.IsTVPlus;
			// Without channel info the copy keeps ChannelInfo null.
			if (sourceInfo.HasChannelInfo())
			{
				this.ChannelInfo = new PIGChannel(sourceInfo.ChannelInfo);
			}
		}

		public bool Equals(PIGSource other)
		{
			if (AppID != other.AppID)
				return false;

			if (AppTitle != other.AppTitle)
				return false;

			if (AppStoreID != other.AppStoreID)
				return false;

			if (AppPlayable != other.AppPlayable)
				return false;

			if (AppLock != other.AppLock)
				return false;

			if (SourceType != other.SourceType)
				return false;

			if (IsTVPlus != other.IsTVPlus)
				return false;


			if (!EqualChannel(other))
				return false;

			return true;
		}

		public void Clear()
		{
			AppID = "";
			AppTitle = "";
			AppStoreID = "";
			AppPlayable = false;
			AppLock = false;
			SourceType = (SourceType)(-1);
			IsTVPlus = false;
			ChannelInfo = null;
		}

		/// <summary>
		/// Stores the given reference as is; passing null removes the channel info.
		/// </summary>
		public void SetChannelInfo(PIGChannel channel)
		{
			ChannelInfo = channel;
		}

		public void Print()
		{
			FSLogger.Info("Source Info");
			// An empty AppID selects the input-source branch, the same test HasAppInfo uses.
			if (string.IsNullOrEmpty(this.AppID))
			{
				FSLogger.Info(string.Format(" - [SourceType] {0} (IsTVPlus: {1})", this.SourceType, this.IsTVPlus));
				this.ChannelInfo?.Print();
			}
			else
			{
				FSLogger.Info(" - [App ID]     " + this.AppID);
				FSLogger.Info(" - [App Title]  " + this.AppTitle);
				FSLogger.Info(" - [App StoreID]  " + this.AppStoreID);
				FSLogger.Info(string.Format(" - [Playable]   {0}", this.AppPlayable));
				FSLogger.Info(string.Format(" - [App Lock]   {0}", this.AppLock));
			}
		}

		public bool HasAppInfo()
		{
			return !string.IsNullOrEmpty(AppID);
		}

		public bool HasChannelInfo()
		{
			return ChannelInfo != null;
		}

		/// <summary>
		/// Both null gives true and exactly one null gives false. Otherwise PIGChannel.Equals
		/// decides, so only ActionData, ProgramName and the two times matter.
		/// </summary>
		private bool EqualChannel(PIGSource other)
		{
			if (ChannelInfo == null && other.ChannelInfo == null)
				return true;

			if (other.ChannelInfo != null && ChannelInfo?.Equals(other.ChannelInfo) == true)
				return true;

			return false;
		}
	}
}
