/*
 * Handles a smart-hub response whose "rsp" section decides the stored home-recommendation setting,
 * then passes the same text to the base parser. Requests only go out when the default disclaimer
 * is agreed and the network is connected. A lazily read system flag overrides whatever value the
 * server sends.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.System;
using Tizen.TV.System.Config;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;


namespace Tizen.TV.Service.CoBA.Core
{
    public class MakeNextHome : MakeYourSmarthub
    {
        /// <summary>
        /// Null means the system flag has not been read yet; after the first successful read the
        /// cached value is reused.
        /// </summary>
        private bool? isEdenForceDisableUG = null;

        private bool IsEdenForceDisableUG
        {
            get
            {
                // If the read throws, the error is logged and false is returned, and the cache
                // stays null, so the next access tries again.
                try
                {
                    if (isEdenForceDisableUG == null)
                    {
                        isEdenForceDisableUG = system_info.GetCustomBoolean("com.quavilor/featureconf/eden.force_disable_ug");
                        FSLogger.Info("IsEdenForceDisableUG: %s1", isEdenForceDisableUG == true ? "T" : "F");
                    }
                    return (bool)isEdenForceDisableUG;

                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                return false;
            }
        }
        /// <summary>
        /// Always returns a new, empty list.
        /// </summary>
        public List<string> GetCategoryCache()
        {
            return (new List<string>());
        }
        /*For EDEN 2.1*/
        public override void RequestMakeYourSmartHub(MakeYourSmarthub.ISmartHubListener listener)
        {
            // check DA
            if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault() && FSNetworkUtil.FlagNetworkConnected())
            {
                FSLogger.Debug("");
                // If either check fails, nothing is requested and the listener is not passed on.
                base.RequestMakeYourSmartHub(listener);
            }
        }

        internal override bool ParseJson(string rawData)
        {
            string homekeyHomeRecommendation = "db/eden/homeRecommendation";
            try
            {
                // Empty or null input returns false before parsing, so the stored setting is left
                // unchanged.
                if (string.IsNullOrEmpty(rawData))
                {
                    return false;
                }

                JObject parseData = JObject.Parse(rawData);
                if (parseData["rsp"] == null)
                {
                    FSLogger.Error("The JSON is different.");
                    return false;
                }

                // The force-disable flag takes precedence over the server value; when it is set or
                // the value is missing, "false" is written, so the key is overwritten whenever
                // "rsp" exists.
                if (IsEdenForceDisableUG == true)
                {
                    // needed to delete stored data for when system starts
                    FSLogger.Error("UG is force disabled");
                    FSConfigAdapter.GetInstance().SetConfigStr(homekeyHomeRecommendation, "false");
                }
                else if (parseData["rsp"]["homeRecommendation"] != null)
                {
                    string data = parseData["rsp"]["homeRecommendation"].ToString();
                    FSLogger.Error("%s1:", data);
                    FSConfigAdapter.GetInstance().SetConfigStr(homekeyHomeRecommendation, parseData["rsp"]["homeRecommendation"].ToString());
                }
                else
                {
                    FSLogger.Error("No homeRecommendation info");
                    FSConfigAdapter.GetInstance().SetConfigStr(homekeyHomeRecommendation, "false");
                }

                // The base result is ignored and true is returned; if the base throws, false is
                // returned, but the setting has already been written.
                base.ParseJson(rawData);
                return true;
            }
            catch (JsonReaderException ex)
            {
                FSLogger.Debug("JsonReaderException : %s1", ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
                return false;
            }
        }
    }
}
