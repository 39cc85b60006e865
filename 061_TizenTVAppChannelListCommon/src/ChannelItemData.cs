using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;

using Tizen.TV.Broadcast.ItvsHybridInfo;
using Tizen.TV.Broadcast.TVService.API.Interface;


using Tizen.TV.Application.Utility;

namespace Tizen.TV.App.ChannelList.Common
{
    /// <summary>
    /// Wraps one ServiceData entry for the channel list, looking up and caching each shown value
    /// the first time it is read.
    /// </summary>
    public class ChannelItemData : INotifyPropertyChanged
    {
        private ServiceData data;

        // region [INotifyPropertyChanged] -------------------------------------
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name, so a property can call this without
        /// arguments.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        // end - region [INotifyPropertyChanged] -------------------------------


        // region [MenuItemData] -----------------------------------------------

        public string Text1
        {
            // The menu reads Text1 to Text3 and ResourceUrl1, which map to the programme title,
            // channel number, channel name and logo.
            get => this.Title;
        }


        public string Text2
        {
            get => this.ChannelNumber;
        }


        public string Text3
        {
            get => this.ChannelName;
        }

        internal bool IsSelected { get; set; } = false;

        internal bool IsDisabled { get; set; } = false;

        internal bool IsChecked { get; set; } = false;


        public string ResourceUrl1
        {
            get => this.MainIcon;
        }
        // end - region [MenuItemData] -----------------------------------------

    private string programName = null; // default_program

    private string serviceName = null; //default_program;

    private string logoURL = null;

    private IHCProgram programData = null;

    private uint programProcess = 0;

    private string channelNumber = null;
    public ulong ServiceId { get; set; }

    public ChannelItemData(ServiceData d)
    {
        this.data = d;
        ServiceId = d.GetServiceId();
        // Set only here, from the channel type. MainIcon uses it to pick the default logo.
        IsVirtualChannel = d.GetChannelType() == ChannelType.Virtual;
    }
    public string ChannelName
    {
        get
        {
            //serviceName: variable to cache
            Logger.Debug("", "ChannelName");
            if (serviceName != null) return serviceName;

            // cache failed
            Logger.Debug("GetMultilanguageServiceName", "ChannelName");
            // The utility is disposed once the name lookup finishes.
            using (IServiceDataUtility su = TVServiceAPI.Instance().CreateServiceDataUtility(Profile.Main, 1))
            {
                string tmpName = "";
                if(!su.GetMultilanguageServiceName(data, ref tmpName, TVSUtil.GetPreferredLanguage()))
                {
                    Logger.Error("Fail to get MultilanguageServiceName", "ChannelName");
                }
                // Even a failed lookup is stored, usually as an empty string. Because it is no
                // longer null, the lookup is not retried.
                serviceName = tmpName;
            }
            return serviceName;
        }
    }

        public string Title //is event program name
        {
            get
            {
                if(ProgramData() != null && programName != null) return programName;

                // Nothing is cached here, so later reads try to fetch the present programme again.
                if(ProgramData() == null)
                {
                    Logger.Error("Fail to get programData", "Title");
                    return "";
                }

                programName = programData.Title();

                Logger.Fatal($"programName = '{programName}'", "Title");
                return programName;
            }
        }

        public string ChannelNumber
        {
            get
            {
                Logger.Debug("", "ChannelNumber");
                if (channelNumber != null) return channelNumber;
                // cache failed
                Logger.Debug("GetChannelNumber", "ChannelNumber");
                // Major and minor are cast to ushort, so values above 65535 are truncated.
                channelNumber = TVSUtil.GetChannelNumber(data.GetChannelType(), (ushort)data.GetMajor(), (ushort)data.GetMinor());
                return channelNumber;
            }
        }

        public ushort Major
        {
            get
            {
                return (ushort)data.GetMajor();
            }
        }

        public ushort Minor
        {
            get
            {
                return (ushort)data.GetMinor();
            }
        }

        public string MainIcon
        {
            get
            {
                if (logoURL != null)
                    return logoURL;

                //get actual url on tunerService
                string tmpLogo = TVSUtil.GetChannelLogo(ServiceId, IsVirtualChannel);

                Logger.Debug($"tmpLogo: {tmpLogo}", "MainIcon");
                // An empty string means there is no logo, so a default icon is chosen instead.
                if (tmpLogo != "")
                {
                    logoURL = tmpLogo;
                }
                else
                {
                    if (!IsVirtualChannel)
                    {
                        logoURL = CLResourceUtility.GetResourcePath("default/i_chl_icon_default_channel.svg");
                    }
                    else
                    {
                        logoURL = CLResourceUtility.GetResourcePath("default/i_chl_icon_default_tvplus.svg");
                    }
                }
                Logger.Fatal($"logoURL: {logoURL}", "MainIcon");
                return logoURL;
            }
        }


        /*
         * Property: IsFavorite
         * Description:
         *   You can check that is current channel IsFavoriteChannel or not.
         * Get:
         *   [out] true  : will be shown fav-mark
         *         false : will NOT be shown fav-mark
         */
        public bool IsFavorite //outside source
        {
            get
            {
                Logger.Fatal("s", "IsFavorite");

                // Any positive value counts as a favourite, not just 1.
                int r = (int)data.Get(ServiceDataTag.ServiceFav); //built-in
                Logger.Fatal("e r=" + r, "IsFavorite");
                return r > 0;
            }
        }

        /*
         * Property: ServiceStatus
         * Description:
         *   To check that this service status
         *   it is NORMAL or DYNAMIC service
         * Get:
         *   [out] DynamicStatus.none (0)
         *           -> service status is NORMAL service
         *         DynamicStatus.waiting (1)
         *           -> service status is DYNAMIC service and now "WAITING"
         *         DynamicStatus.active (2)
         *         -> service status is DYNAMIC service and now "ACTIVE"
         */
        public DynamicStatus ServiceStatus //outside
        {
            get
            {
                return (DynamicStatus)data.Get(ServiceDataTag.ServiceState);
            }
        }

        /*
         * Property: IsLocked
         * Description:
         *   To check that this service is lolcked or not
         * Get:
         *   [out] true
         *           -> service is blocked
         *         false
         *         -> service is NOT blocked
         */
        public bool IsLocked
        {
            get
            {
                return data.GetLockedMode() != LockedMode.Off;
            }
        }

        /*
         * Property: IsScrambled
         * Description:
         *   To check that this service is scrambled or not
         * Get:
         *   [out] true
         *           -> service is scrambled
         *         false
         *         -> service is NOT scrambled
         */
        public bool IsScrambled //built-in
        {
            get
            {
                int status = (int)data.Get(ServiceDataTag.Scrambled);
                // Only a status of exactly 1 counts as scrambled.
                return status == 1 ? true : false;
            }
        }

        /*
         * Property: Recording
         * Description:
         *   To check that this service is recording or playback.
         * Get:
         *   [out] true
         *           -> is recording or playback
         *         false
         *           -> is NOT recording or playback
         */
        public PVRType Recording //outside
        {
            get
            {
                // Always None. No recording state is read from the service.
                return PVRType.None;
            }
        }

        public bool IsVirtualChannel{ get; set;}

        public string[] icons { get; set; }

        /**
         * @brief   : To convert secondss(unsigned long long) to DateTime structure.
         *            DTC(DayTime Code) is seconds sincd 1/01/1970.
         *            (From DTVTimer::timeControl)
         * @param   : Long time [in] seconds
         * @return  : DateTime structure
         */
        public static DateTime GetDTCTime(ulong seconds) {
            // Takes seconds since 1970-01-01 UTC. For example, 86400 gives 1970-01-02 00:00 UTC.
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return dt.AddSeconds(seconds);
        }

        /*
         * Property: ChannelType
         * Description:
         *   To check that current channel is digital or analog.
         * Get:
         *   [out] ChannelType.analog (0)
         *           -> channel is Analog
         *         ChannelType.digial
         *           -> channel is Digital
         */
        public ChannelType ChannelType
        {
            get
            {
                return (ChannelType)data.Get(ServiceDataTag.ChannelType);
            }
        }

        /*
         * Property: Progress
         * Description:
         *   To get current percentage of program playing.
         * Get:
         *   [out] uint : Percentage
         */
        public uint Progress //outside EITEventInfo
        {
            get
            {
                if(ProgramData() == null)
                {
                    Logger.Error("programData is null", "Progress");
                    return 0;
                }

                // A duration of zero or less returns 0, which also avoids dividing by zero below.
                if (programData.Duration() <= 0) {
                    Logger.Debug($"programData.Duration({programData.Duration()}) <=0", "Progress");
                    return 0;
                }
                DateTime currTime = DateTime.Now;
                Logger.Debug($"startTime={programData.StartTime()}", "Progress");
                Logger.Debug($"DateTime(startTime)={GetDTCTime(programData.StartTime())}", "Progress");
                Logger.Debug($" ConvertToLocalTime(startTime)={TimeUtil.ConvertToLocalTime(GetDTCTime(programData.StartTime()))}",  "Progress");

                // The start time is converted from UTC to local time so it can be compared with
                // DateTime.Now, which is also local.
                DateTime programStartTime = TimeUtil.ConvertToLocalTime(GetDTCTime(programData.StartTime()));
                // The not-started and finished branches leave programProcess unchanged, so they
                // return the last computed percentage, or 0 if none has been computed yet.
                if (programStartTime > currTime)
                {
                    Logger.Debug($"prog did not started yet: currTime[{currTime}], progStartTime[{programStartTime}]", "Progress");
                }
                else if (programStartTime.AddSeconds(programData.Duration()) < currTime) {
                    Logger.Debug($"prog already finished: currTime[{currTime}], progStartTime[{programStartTime}], duration[{programData.Duration()}]", "Progress");
                }
                else {
                    double playingTime = (currTime - programStartTime).TotalSeconds;
                    // For example, if the programme started at 10:00, lasts 3600 s and it is now
                    // 10:15, this gives 900 / 3600 * 100 = 25.
                    float playingPercent = (float)playingTime / programData.Duration() * 100;
                    Logger.Debug($"float={playingPercent}", "Progress");
                    // Rounded to the nearest whole percent.
                    programProcess = Convert.ToUInt32(Math.Round(playingPercent));
                    Logger.Debug($"currTime[{currTime}], progStartTime[{programStartTime}], duration[{programData.Duration()}], playingPercent[{programProcess}]", "Progress");
                }
                return programProcess;
            }
        }

        /// <summary>
        /// Once a present programme has been found, it is cached until it has finished, and then
        /// fetched again.
        /// </summary>
        private IHCProgram ProgramData()
        {
            Logger.Debug("", "ProgramData");
            if (programData != null)
            {
                if (programData.Duration() <= 0 ||
                    TimeUtil.ConvertToLocalTime(GetDTCTime(programData.StartTime())).AddSeconds(programData.Duration()) >= DateTime.Now)
                    return programData;
                programData = null;
                programName = null;
                programProcess = 0;
            }

            //cache failed
            Logger.Debug("GetPresentProgram", "ProgramData");
            HCProgramAPI hcAPI = new HCProgramAPI();
            (bool result, IHCProgram value) = hcAPI.GetPresentProgram(ServiceId);
            // A null result is stored as well, which leaves the cache empty so the next call
            // queries again.
            programData = value;

            return programData;
        }
    }
}
