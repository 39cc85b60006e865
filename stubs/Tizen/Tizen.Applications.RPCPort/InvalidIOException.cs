// Stand-in for the Tizen platform's RPC port error (InvalidIOException): the port could not be read or written.
using System;

namespace Tizen.Applications.RPCPort
{
    public class InvalidIOException : InvalidOperationException
    {
        public InvalidIOException() : base("the port could not be read or written")
        {
        }
    }
}
