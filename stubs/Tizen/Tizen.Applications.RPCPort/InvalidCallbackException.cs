// Stand-in for the Tizen platform's RPC port error (InvalidCallbackException): the callback can no longer be invoked.
using System;

namespace Tizen.Applications.RPCPort
{
    public class InvalidCallbackException : InvalidOperationException
    {
        public InvalidCallbackException() : base("the callback can no longer be invoked")
        {
        }
    }
}
