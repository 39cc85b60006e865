/*
 * Sends one event record to the TV event log synchronously and reports the outcome as a bool
 * instead of throwing.
 */
using System;
using Tizen.TV.Logger;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class KPI
    {
        public bool SendKPI(string serviceName, string eventName, string category, string description)
        {
            try
            {
                // Returns true only when this call completes. A LoggerException is logged at debug
                // level and any other exception through Logger.Exception; both give false.
                Tizen.TV.Logger.Logger.AddEventLogSync(serviceName, eventName, category, description);
                return true;
            }
            catch (Tizen.TV.Logger.LoggerException e)
            {
                Logger.Debug("MESSAGE :" + e);
                return false;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
        }
    }
}
