// Stand-in for the Tizen platform's push server answer (Tizen.Messaging.Push.ServerResponse).
namespace Tizen.Messaging.Push
{
    public class ServerResponse
    {
        public enum Result
        {
            Success,
            Timeout,
            ServerError,
            SystemError,
        }

        internal ServerResponse(Result result, string message)
        {
            ServerResult = result;
            ServerMessage = message;
        }

        public Result ServerResult { get; }

        public string ServerMessage { get; }
    }
}
