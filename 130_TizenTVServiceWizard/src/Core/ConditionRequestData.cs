/*
 * Holds a condition request: the version, featureVersion, step and seqNum fields plus a Request.
 * That Request pairs an action with Data naming a target and a checkItem.
 */
namespace Tizen.TV.Service.Wizard.Core
{
    internal class ConditionRequestData
    {
        public double version { get; set; }
        public string featureVersion { get; set; }
        public string step { get; set; }
        public int seqNum { get; set; }
        public Request request { get; set; }

        internal class Request
        {
            public string action { get; set; }
            public Data data { get; set; }
        }

        internal class Data
        {
            public string target { get; set; }
            public string checkItem { get; set; }
        }
    }
}
