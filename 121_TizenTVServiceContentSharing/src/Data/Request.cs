using System;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// A request handed to the caller: its ID names the request when the response info is asked
    /// for or the request is cancelled.
    /// </summary>
    public class Request
    {
        public string ID { get; set; }

        public static Request NewRequest()
        {
            return new Request { ID = Guid.NewGuid().ToString() };
        }
    }
}
