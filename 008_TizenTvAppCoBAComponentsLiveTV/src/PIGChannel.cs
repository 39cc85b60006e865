/*
 * Holds one channel's tuning and programme details as strings. Text fields default to "" and the
 * channel-number parts and times default to "0". The copy constructor and Clear follow those same
 * defaults, while Equals compares only the fields that identify what is playing. Print writes
 * every field except Program to the log.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Broadcast.ItvsHybridInfo;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
	// NOT thread-safe
	public class PIGChannel
	{
		public string ActionData = "";
		public string ProgramSourceID = "";
		public string ChannelName = "";
		public string ChannelNumber = "";
		public string ChMajor = "0";
		public string ChMinor = "0";
		public string ProgramName = "";
		public string StartTime = "0";
		public string EndTime = "0";
		public IHCProgram Program = null;
		public Boolean ATSC30 = false;

		public PIGChannel() { }

		/// <summary>
		/// Copies each of the eleven fields one by one.
		/// </summary>
		public PIGChannel(PIGChannel channel)
		{
			this.ActionData = channel.ActionData;
			this.ProgramSourceID = channel.ProgramSourceID;
			this.ChannelName = channel.ChannelName;
			this.ChannelNumber = channel.ChannelNumber;
			this.ChMajor = channel.ChMajor;
			this.ChMinor = channel.ChMinor;
			this.ProgramName = channel.ProgramName;
			this.StartTime = channel.StartTime;
			this.EndTime = channel.EndTime;
			this.Program = channel.Program;
			this.ATSC30 = channel.ATSC30;
		}

		/// <summary>
		/// Equality rests only on ActionData, ProgramName, StartTime and EndTime, compared as
		/// ordinal strings. Two channels that differ only in name, number, source ID,
		/// ChMajor/ChMinor, Program or ATSC30 count as equal.
		/// </summary>
		public bool Equals(PIGChannel other)
		{
			if (ActionData != other.ActionData)
				return false;

			if (ProgramName != other.ProgramName)
				return false;

			if (StartTime != other.StartTime)
				return false;

			if (EndTime != other.EndTime)
				return false;

			return true;
		}

		/// <summary>
		/// Restores the same defaults as the field initialisers, so a cleared channel matches a
		/// newly built one.
		/// </summary>
		public void Clear()
		{
			ActionData = "";
			ProgramSourceID = "";
			ChannelName = "";
			ChannelNumber = "";
			ChMajor = "0";
			ChMinor = "0";
			ProgramName = "";
			StartTime = "0";
			EndTime = "0";
			Program = null;
			ATSC30 = false;
		}

		public void Print()
		{
			FSLogger.Info("Channel Info");
			FSLogger.Info(" - [ActionData] " + this.ActionData);
			FSLogger.Info(string.Format(" - [ATSC 3.0] {0}", this.ATSC30));
			FSLogger.Info(" - [ProgramSourceID] " + this.ProgramSourceID);
			FSLogger.Info(" - [ChannelName] " + this.ChannelName);
			FSLogger.Info(" - [ChMajor] " + this.ChMajor);
			FSLogger.Info(" - [ChMinor] " + this.ChMinor);
			FSLogger.Info(" - [ChannelNumber] " + this.ChannelNumber);
			FSLogger.Info(" - [ProgramName] " + this.ProgramName);
			FSLogger.Info(" - [StartTime] " + this.StartTime);
			FSLogger.Info(" - [EndTime] " + this.EndTime);
		}
	}
}
