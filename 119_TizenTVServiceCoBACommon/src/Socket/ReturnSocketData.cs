/*
 * Socket reply holding an event type and a candidate ID; GetDataString renders both as one line.
 */
namespace Tizen.TV.Service.CoBA.Common.Socket
{
    public class ReturnSocketData
    {
        public string eventType { get; set; }
        public string candidateId { get; set; }

        public string GetDataString()
        {
            return "eventType(" + eventType + "), candidateId(" + candidateId + ")";
        }
    }
}
