/*
 * Reports a multi-view selection to the device tracker through STApi.StartCall, and logs a nonzero
 * return code or any exception instead of passing it to the caller.
 */
using System;
using Tizen.TV.System.DeviceTracker;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class ScenarioTracker
    {
        public static void MultiViewLaunchStartCall()
        {
            try
            {
                int ret = STApi.StartCall("MULTI_VIEW_SELECTED");
                if (ret != 0)
                    FSLogger.ErrorC("Fail to call MVLaunchStart operation. ret:[%d1]", ret);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Fail to call MVLaunchStart operation. error:[%s1]", s1: e.Message);
            }
        }
    }
}
