// Stand-in for the Tizen platform's RPC port error (NotConnectedSocketException): no connection to the other end.
using System;

namespace Tizen.Applications.RPCPort
{
    public class NotConnectedSocketException : InvalidOperationException
    {
        public NotConnectedSocketException() : base("no connection to the other end")
        {
        }
    }
}
