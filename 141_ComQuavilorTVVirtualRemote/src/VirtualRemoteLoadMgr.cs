/*
 * A shared static flag, set at startup or by RootReload, that makes the first-screen cache list
 * the setting item.
 */
using Tizen;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Com.Quavilor.TV.VirtualRemote
{
    public class VirtualRemoteLoadMgr
    {
        public static bool IsNeedLoad = false;
    }
}
