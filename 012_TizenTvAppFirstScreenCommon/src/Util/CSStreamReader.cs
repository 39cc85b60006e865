/*
 * Text counterpart of CSBinaryReader: opens the newer of filename.1 and filename.2, where the
 * first line of each copy holds the version as an integer. The constructor parses each header line
 * with the invariant culture and opens the copy with the higher version, with ties going to .2. It
 * then consumes that copy's header line, so ReadLine, ReadToEnd and EndOfStream see only the body.
 * Dispose closes the reader and the stream.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class CSStreamReader : IDisposable
    {
        Stream stream = null;
        StreamReader reader = null;
        /// <summary>
        /// Version from the opened copy's header line; 0 when the line is missing or not a number.
        /// </summary>
        int version = 0;

        public CSStreamReader(string filename)
        {
            FileInfo info1 = new FileInfo(filename + ".1");
            FileInfo info2 = new FileInfo(filename + ".2");

            // Check file is exist
            if (info1.Exists && info2.Exists) // 업데이트 중단된 경우.
            {
                // Check newer file
                Stream str1 = null, str2 = null;
                StreamReader reader1 = null;
                StreamReader reader2 = null;
                int version1 = 0;
                int version2 = 0;
                // An empty file makes ReadLine return null and int.Parse throw. That case, and any
                // non-numeric header, is logged and counted as 0.
                try
                {
                    using (str1 = File.Open(filename + ".1", FileMode.Open))
                    using (reader1 = new StreamReader(str1))
                    {
                        version1 = int.Parse(reader1.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Message:" + e.Message);
                }

                try
                {
                    using (str2 = File.Open(filename + ".2", FileMode.Open))
                    using (reader2 = new StreamReader(str2))
                    {
                        version2 = int.Parse(reader2.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Message:" + e.Message);
                }

                Logger.Debug($"Version {version1} / {version2}");

                // Headers 3 and 4 open .2; headers 4 and 4 also open .2.
                if (version1 > version2)
                {
                    stream = File.Open(filename + ".1", FileMode.Open);
                    version = version1;
                }
                else
                {
                    stream = File.Open(filename + ".2", FileMode.Open);
                    version = version2;
                }

                reader = new StreamReader(stream);
                try
                {
                    // Parses the chosen header again, which also moves the reader past that first
                    // line.
                    version = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            else
            {
                // Check existing file
                if (info1.Exists)
                {
                    stream = File.Open(filename + ".1", FileMode.Open);
                }
                else if (info2.Exists)
                {
                    stream = File.Open(filename + ".2", FileMode.Open);
                }
                else
                {
                    // Neither copy exists, so this FileMode.Open throws FileNotFoundException out
                    // of the constructor.
                    stream = File.Open(filename + ".1", FileMode.Open);
                }

                reader = new StreamReader(stream);

                try
                {
                    version = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }

            }
        }

        /// <summary>
        /// True once the body is exhausted; for a file with only a header line it is true at once.
        /// </summary>
        public bool EndOfStream()
        {
            return reader.EndOfStream;
        }

        /// <summary>
        /// Returns the next body line, or null at end of stream.
        /// </summary>
        public string ReadLine()
        {
            return reader.ReadLine();
        }
        /// <summary>
        /// Returns the rest of the body from the current position.
        /// </summary>
        public string ReadToEnd()
        {
            return reader.ReadToEnd();
        }

        #region IDisposable Support
        // To detect redundant calls
        bool disposedValue = false;

        /// <summary>
        /// Only records disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // StreamReader closes its stream by default, so the second Dispose finds the stream
            // already closed.
            reader?.Dispose();
            stream?.Dispose();

            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
