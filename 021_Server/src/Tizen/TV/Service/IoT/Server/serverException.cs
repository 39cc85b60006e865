/*
 * Exception for failed native data-channel calls; the constructors that take a message also write
 * it to the error log, so throwing logs as well.
 */
using System;

namespace Tizen.TV.Service.IoT.Server
{
    [Serializable]
    internal class ServerException : System.Exception
    {
        /// <summary>
        /// Unlike the other constructors, this one logs nothing.
        /// </summary>
        internal ServerException() : base() 
        {
        }

        public ServerException(string message) : base(message)
        {
            Log.Error("IOT_CLIENT", "Exception: " + message);
        }

       public ServerException(string message, Exception inner) : base(message, inner)
        {
            // inner must not be null, because inner.ToString() is called here.
            Log.Error("IOT_CLIENT", "Exception: " + message + "inner: " + inner.ToString());
        }

    }

}
