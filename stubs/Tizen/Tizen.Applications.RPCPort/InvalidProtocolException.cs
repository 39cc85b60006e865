// Stand-in for the Tizen platform's RPC port error (InvalidProtocolException): the message breaks the protocol.
using System;

namespace Tizen.Applications.RPCPort
{
    public class InvalidProtocolException : InvalidOperationException
    {
        public InvalidProtocolException() : base("the message breaks the protocol")
        {
        }
    }
}
