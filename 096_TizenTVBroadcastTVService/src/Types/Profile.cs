namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Profile
    /// </summary>
    public enum Profile
    {
        /// <summary>
        /// Values are explicit with gaps of 100, and Max is 65535, the unsigned 16-bit ceiling.
        /// </summary>
        Unknown = 0,
        Main = 1,
        MAIN = Main,
        TV = Main,
        PIP = 101,
        Dual = 201,
        Record = 301,
        Analysis = 401,
        Media = 601,
        Background = 701,
        Thumbnail = 801,
        ExtAnalysis = 901,
        Clone = 1001,
        Max = 65535,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        Secondary = PIP,
        MW_APPLICATION = 1101,
        Current = 1201,
        All = 1301,
        // Named by the ViewPlugin TV-service controller (127).
        Profile0 = Main,
        // Names the Setting package (006) uses.
        TV_AV = 65536,
        DTV_EXTERNAL_AUDIO = 65537,
        DVB = 65538,
        PROFILE_TV = 65539,
        SourceControlNormal = Main,
        // Names the Source component (010) uses.
        EDEN_FVP = 65600,
        MAIN_BROADCASTING_DTV = Main,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        Render = Main,
        // Names the ViewPlugin Home tiles (139) use.
        CurrentService = Current,
        Video = Main,
        // Names the VRView presentation (142) uses for the main screen's navigation.
        DEFAULT = Main, Domestic = Main, PROFILE_TUNING_MASTER = Main,
    }
}
