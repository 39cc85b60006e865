/*
 * Exception the JSON helpers throw, carrying only a message text.
 */
using System;
namespace Tizen.TV.Service.IoT.Client.Json{
    internal class JsonException : Exception
    {
        public JsonException(string msg) : base(msg)
        {

        }
    }
}
