/*
 * Declares shared LiveTV contracts and constants: a parameterless tune callback, interfaces for
 * switching channel, refreshing a title and refreshing parameters, and string constants for layer
 * class IDs, preview section title keys, a store ID, and local HTTP endpoints with command names
 * for set-top-box remote keys.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Broadcast.TVService.API.Interface;

namespace Tizen.Tv.App.CoBA.Components.LiveTV{
    /// <summary>
    /// PIGTuneTimer stores one of these and invokes it each time its timer fires.
    /// </summary>
    public delegate void PIGTune();

    public interface IChangeChannelStrategy {
        bool TurnToChannel(LiveTVParameter livetvData);
    }

    public interface ITitleUpdate {
        void UpdateTitleText();
    }

    public interface IParameterUpdate {
        bool UpdateLiveTVParam();
    }

    public static class CompID{
        public const string SETUP_LAYER_CLASS_ID = "s/setup.layer";
        public const string WEBAPP_LAYER_CLASS_ID = "d/webapp.layer";
    }

    public static class PreviewSectionTitle{
        public const string OnNowTitle = "COM_TV_SID_ON_NOW";
        public const string TVPlusTitle = "COM_TV_SID_RECOMMENDED";
    }

    public static class WebAppID{
        public const string STOREID_FANDANGO = "3201608010239";
    }

    public static class HttpSTBConfig {
        public const string BASE_URL_DISH = "http://localhost:4000/api/v1/dish/remotekeycommand/";
        public const string BASE_URL_DIRECTV = "http://localhost:4000/api/v1/directv/remotekeycommand/";

        public const string HOME = "Menu";
        public const string EPG = "Guide";
        public const string RECORDING = "DVR";
    }
}
