/*
 * Holds channel data for a default live-TV tile, derived entirely from its instance ID.
 * UpdateChannelData parses the ID into source, channel type and action data. For TV sources it
 * resolves number and name through the TV service. For other sources it parses a "major-minor" or
 * "major" string and resolves number and name through the channel and SLive helpers. Program info
 * fields can be filled from a program source ID or cleared to empty and zero values.
 */
using System.Globalization;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class DefaultPIGData : PIGData
    {
        public ParamDefChType defaultChType = ParamDefChType.Default;
        public string SourceID = "";
        public int ChMajor = 0;
        public int ChMinor = 0;

        private string ProgramSourceID = null;

        public void UpdateChannelData(string instanceID)
        {
            ParseInstanceID(instanceID);

            if(SourceType == SourceType.TV)
            {
                ActionType = ActionType.TunnerRequest;

                ChannelNumber = LiveTVUtil.GetChannelNumberByTVService(ActionData);
                ChannelName = LiveTVUtil.GetChannelNameByTVService(ActionData);
                LiveTVUtil.DecodeChToMajorMinor(ChannelNumber, out ChMajor, out ChMinor);
            }
            else
            {
                ActionType = ActionType.MbrRequest;
                int index = ActionData.IndexOf('-');
                // index > 0 requires at least one character before the dash. For example, "7-1"
                // gives ChMajor 7 and ChMinor 1, and "12" goes to the else branch.
                if (index > 0)
                {
                    ChMajor = int.Parse(ActionData.Substring(0, index), NumberStyles.Any, CultureInfo.InvariantCulture);
                    ChMinor = int.Parse(ActionData.Substring(index + 1), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                else
                {
                    // With no dash only ChMajor changes, so ChMinor keeps its earlier value, which
                    // is 0 on a new object.
                    ChMajor = int.Parse(ActionData, NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                ChannelNumber = ChannelInfo.GetInstance().ChannelNumberString(ServiceMode.MAX, ChannelType.ALL, ChMajor, ChMinor);
                ChannelName = LiveTVUtil.GetChannelNameBySLive(SourceType, ChMajor, ChMinor);
            }
            PrintPIGContent();
        }

        protected override void PrintPIGContent()
        {
            FSLogger.Debug("PIG Content {0} ({1}::{2}-{3})", defaultChType, SourceID, ChMajor, ChMinor);

            base.PrintPIGContent();

            FSLogger.Debug("    - ProgramSourceID: {0}", ProgramSourceID);
        }

        public override bool HasChannelInfo()
        {
            return true;
        }

        private void ParseInstanceID(string instanceID)
        {
            // The ID is dot-separated. Part 0 is the source, part 1 must name a ParamDefChType
            // value such as "Default", and the action data sits in part 3 for TV and part 2
            // otherwise. A source of the form "S/2" yields SourceType parsed from "S" and MbrIndex
            // 2. Enum.Parse throws on names it does not recognise.
            string[] split = instanceID.Split('.');
            SourceID = split[0];
            defaultChType = (ParamDefChType)global::System.Enum.Parse(typeof(ParamDefChType), split[1]);

            if (SourceID.Contains("/"))
            {
                string[] split2 = SourceID.Split('/');
                SourceType = (SourceType)global::System.Enum.Parse(typeof(SourceType), split2[0]);
                MbrIndex = (SourceMbrActivityIndex)int.Parse(split2[1], NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else
            {
                SourceType = (SourceType)global::System.Enum.Parse(typeof(SourceType), SourceID);
            }

            // For example, "TV.Default.a.123" gives ActionData "123", while a non-TV ID takes its
            // third part.
            ActionData = (SourceType == SourceType.TV) ? split[3] : split[2];
        }

        private void UpdateProgramInfo()
        {
            if(string.IsNullOrEmpty(ProgramSourceID))
            {
                FSLogger.Debug("ProgramSourceID is null or empty. Can't get program info");
                ClearProgramInfo();
            }
            else
            {
                SLiveUtil.GetLiveProgramByProgramSourceID(ProgramSourceID, out LiveProgramAttribute programInfo);
                if(programInfo == null)
                {
                    FSLogger.Debug("LiveProgramAttribute is null");
                    ClearProgramInfo();
                }
                else
                {
                    ProgramName = programInfo.Title;
                    DisplayFrom = programInfo.UtcStartTime;
                    // The end time is start plus duration. For example, a start of 1000 and a
                    // duration of 60 give DisplayUntil 1060.
                    DisplayUntil = programInfo.UtcStartTime + (ulong)programInfo.Duration;

                    FSLogger.Debug("UtcStartTime: {0}", programInfo.UtcStartTime.ToString());
                    FSLogger.Debug("Duration: {0}", programInfo.Duration);
                    FSLogger.Debug("EndTime: {0}", programInfo.EndTime.ToString());
                }
            }
        }
        private void ClearProgramInfo()
        {
            ProgramName = "";
            DisplayFrom = 0;
            DisplayUntil = 0;
        }
    }
}
