/*
 * Holds a page-change notification: the version, featureVersion, step and seqNum fields plus a
 * Request. Its action comes with Data giving the page now shown, the page left and the direction
 * of the move.
 */
namespace Tizen.TV.Service.Wizard.Core
{
    internal class NotifyPageChangedRequestData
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
            public string currentPage { get; set; }
            public string previousPage { get; set; }
            public string direction { get; set; }
        }
    }
}
