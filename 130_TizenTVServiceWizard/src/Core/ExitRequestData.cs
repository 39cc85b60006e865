/*
 * Holds an exit message: the version, featureVersion, step and seqNum fields plus a Submit that
 * carries only an action, with no data payload.
 */
namespace Tizen.TV.Service.Wizard.Core
{
    internal class ExitRequestData
    {
        public double version { get; set; }
        public string featureVersion { get; set; }
        public string step { get; set; }
        public int seqNum { get; set; }
        public Submit submit { get; set; }

        internal class Submit
        {
            public string action { get; set; }
        }
    }
}
