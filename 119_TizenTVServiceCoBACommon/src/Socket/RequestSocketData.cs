/*
 * Request payload for socket events that carries event type, uid, component ID and remote type;
 * GetDataString formats all four into one readable line.
 */
namespace Tizen.TV.Service.CoBA.Common.Socket
{
    public class RequestSocketData
    {
        public string eventType { get; set; }
        public string uid { get; set; }
        public string componentId { get; set; }
        public string remoteType { get; set; }

        public string GetDataString()
        {
            return "eventType(" + eventType + "), uid(" + uid + "), componentId(" + componentId + "), remoteType(" + remoteType + ")";
        }
    }
}
