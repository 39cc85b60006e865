/*
 * Wraps a TextReader so JToken.ReadFrom can read the whole text; disposing this wrapper also
 * disposes the wrapped reader.
 */
using System;
using System.IO;

namespace Tizen.TV.Service.IoT.Client.Json
{

    /// <summary>
    /// A Reader for JSON
    /// </summary>
    internal class JsonTextReader : IDisposable
    {
        public TextReader Reader;
        public JsonTextReader(TextReader reader)
        {
            Reader = reader;
        }

        public void Dispose()
        {
            Reader?.Dispose();
        }
    }
}
