// Stand-in for the Tizen platform's RPC port error (InvalidIDException): the id or port is wrong,
// or the proxy is connected already.
using System;

namespace Tizen.Applications.RPCPort
{
    public class InvalidIDException : InvalidOperationException
    {
        public InvalidIDException() : base("the id is invalid")
        {
        }
    }
}
