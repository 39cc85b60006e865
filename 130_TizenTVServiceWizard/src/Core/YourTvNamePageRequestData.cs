/*
 * Request shape for the TV-name page: the envelope carries version, feature version, step and
 * sequence number, and submit nests an action plus a data object whose tvName holds the TV name.
 */
using Newtonsoft.Json;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class YourTvNamePageRequestData
    {
        public double version { get; set; }
        public string featureVersion { get; set; }
        public string step { get; set; }
        public int seqNum { get; set; }
        public Submit submit { get; set; }

        internal class Submit
        {
            public string action { get; set; }
            public Data data { get; set; }
        }
        
        internal class Data
        {
            public string tvName { get;set; }
        }
    }
}
