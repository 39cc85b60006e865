/*
 * Declares two enums, one for channel services and one for function services, each ending with an
 * Unknown member pinned to 99 rather than the next implicit value.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.Tv.App.CoBA.Components;
using Tizen.TV.Broadcast.Hybridcast;
using Newtonsoft.Json.Linq;
using Tizen.TV.ScreenOnScreen.MVLaunchData;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV {
    public enum ChannelService {
        PdbLiveTV,
        ContextAware,
        PdbTVPlus,
        WebAppAndPdbTVPlus,
        Unknown = 99,
    }

    public enum FuncService {
        TvApp,
        Mbr,
        Http,
        Rvu,
        TvKey,
        Unknown = 99,
    }
}
