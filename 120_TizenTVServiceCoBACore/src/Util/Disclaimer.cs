/*
 * Holds the parsed agreement JSON as ten nullable string fields and compares two parsed values
 * field by field, which Disclaimer uses to decide whether a config change is real.
 */
namespace Tizen.TV.Service.CoBA.Core.Util
{
    using Tizen.TV.Service.CoBA.Common;

    public sealed partial class Disclaimer
    {
        /// <summary>
        /// Disclaimer Agreement data
        /// </summary>
        private class DisclaimerAgreeData
        {
            public string pp = null;
            public string pp_sub1 = null;
            public string rm = null;
            public string rm_pn = null;
            public string service_request = null;
            public string syncplus = null;
            public string tnc = null;
            public string viewing = null;
            public string voice_new = null;
            public string voice_service = null;

            /// <summary>
            /// Compares each field with string ==, so two nulls match and case differences count as
            /// different. comparedData must be non-null, which UpdateDisclaimerDataCache ensures.
            /// </summary>
            public bool Equals(DisclaimerAgreeData comparedData)
            {
                return this.pp == comparedData.pp &&
                    this.pp_sub1 == comparedData.pp_sub1 &&
                    this.rm == comparedData.rm &&
                    this.rm_pn == comparedData.rm_pn &&
                    this.service_request == comparedData.service_request &&
                    this.syncplus == comparedData.syncplus &&
                    this.tnc == comparedData.tnc &&
                    this.viewing == comparedData.viewing &&
                    this.voice_new == comparedData.voice_new &&
                    this.voice_service == comparedData.voice_service;
            }
        }
    }
}
