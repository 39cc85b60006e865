/*
 * Opens the newer of two alternating copies of a binary file, filename.1 and filename.2, and
 * exposes ReadInt32 and ReadString over the data that follows. The first four bytes of each copy
 * are an Int32 version. When both copies exist, the constructor reads each header, keeps the
 * higher version and leaves the reader just past that header. When only one copy exists, it opens
 * that one. The path scheme and layout match what CSBinaryWriter produces, so reads must follow
 * that writer's field order. Dispose closes the reader and the underlying stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class CSBinaryReader : IDisposable
    {
        /// <summary>
        /// The chosen copy, owned by this object and closed in Dispose.
        /// </summary>
        Stream stream = null;
        BinaryReader reader = null;
        /// <summary>
        /// Header version of the opened copy; it stays 0 if the header could not be read.
        /// </summary>
        int version = 0;

        public CSBinaryReader(string filename)
        {
            Logger.Debug("CSBinaryReader : " + filename);
            FileInfo info1 = new FileInfo(filename + ".1");
            FileInfo info2 = new FileInfo(filename + ".2");

            // Check file is exist
            if (info1.Exists && info2.Exists) // 업데이트 중단된 경우.
            {
                // Check newer file
                Stream str1 = null, str2 = null;
                BinaryReader reader1 = null;
                BinaryReader reader2 = null;
                int version1 = 0;
                int version2 = 0;

                // Both copies are opened only to read their headers and are closed before the
                // chosen one is reopened. A copy shorter than four bytes throws; the error is
                // logged, its version stays 0, and the other copy wins.
                using (str1 = File.Open(filename + ".1", FileMode.Open))
                using (str2 = File.Open(filename + ".2", FileMode.Open))
                {
                    try
                    {
                        using (reader1 = new BinaryReader(str1))
                        {
                            version1 = reader1.ReadInt32();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Message:" + e.Message);
                    }

                    try
                    {
                        using (reader2 = new BinaryReader(str2))
                        {
                            version2 = reader2.ReadInt32();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Message:" + e.Message);
                    }
                }

                Logger.Debug($"Version {version1} / {version2}");

                // Ties go to .2. With headers 5 and 5, .2 is opened; with 6 and 5, .1 is opened.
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

                reader = new BinaryReader(stream);
                try
                {
                    // Reads the header again only to move past it, so the caller's first read
                    // starts at the payload. The value is discarded because version is already
                    // set.
                    int i = reader.ReadInt32();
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
                    // Neither copy exists, so FileMode.Open on the .1 path throws
                    // FileNotFoundException out of the constructor.
                    stream = File.Open(filename + ".1", FileMode.Open);
                }

                reader = new BinaryReader(stream);
                try
                {
                    // Consumes the header; on failure the error is only logged and version stays
                    // 0.
                    version = reader.ReadInt32();
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }

            }
        }

        /// <summary>
        /// Reads the next four-byte little-endian Int32 and throws EndOfStreamException at end of
        /// file.
        /// </summary>
        public int ReadInt32()
        {
            return reader.ReadInt32();
        }

        /// <summary>
        /// Reads a length-prefixed string in the form BinaryWriter.Write(string) produces.
        /// </summary>
        public string ReadString()
        {
            return reader.ReadString();
        }

        #region IDisposable Support
        // To detect redundant calls
        bool disposedValue = false;

        /// <summary>
        /// Only records disposal; the file is released in Dispose().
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
            // The reader is closed before the stream it wraps. BinaryReader already closes that
            // stream, and a second Dispose on a stream does nothing.
            reader?.Dispose();
            stream?.Dispose();

            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
