/*
 * Carries a source's ID and service-type strings as two public fields.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;


namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public class CurrentSourceEventArgs
    {
        public string sourceID;
        public string sourceServiceType;
    }
}
