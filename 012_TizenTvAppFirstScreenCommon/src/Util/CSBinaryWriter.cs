/*
 * Writes a new version of a binary file to whichever of filename.1 and filename.2 is not the
 * newest, so the previous copy is not touched while the new one is written. The constructor reads
 * the existing headers, picks the target path, truncates it with FileMode.Create and writes the
 * Int32 version header at once. Callers then append ints and strings with Write, in the order
 * CSBinaryReader will read them back. Dispose forces the file to disk before closing it.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class CSBinaryWriter : IDisposable
    {
        /// <summary>
        /// stream1 and stream2 hold only the streams used to probe headers; stream is the output
        /// file, kept open until Dispose.
        /// </summary>
        Stream stream1 = null, stream2 = null, stream = null;
        BinaryWriter writer = null;
        /// <summary>
        /// Written as the first four bytes of the output.
        /// </summary>
        int version = 0;
        /// <summary>
        /// Base filename, kept for the log line in Dispose.
        /// </summary>
        string name = "";

        /// <summary>
        /// Construtors
        /// </summary>
        /// <param name="filename"> If File name exists "write anaother one"</param>
        public CSBinaryWriter(string filename)
        {
            Logger.Debug($"BinaryWriter : {filename}");
            FileInfo info1 = new FileInfo(filename + ".1");
            FileInfo info2 = new FileInfo(filename + ".2");
            name = filename;

            BinaryReader reader1 = null;
            BinaryReader reader2 = null;

            // Check file is exist
            if (info1.Exists && info2.Exists) // 업데이트 중단된 경우.
            {
                // Who is Upper version
                int version1 = 0;
                int version2 = 0;

                // A missing or short header is logged and counted as version 0.
                try
                {
                    using (stream1 = File.Open(filename + ".1", FileMode.Open))
                    {
                        using (reader1 = new BinaryReader(stream1))
                        {
                            version1 = reader1.ReadInt32();
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Message:" + e.Message);
                }
                try
                {
                    using (stream2 = File.Open(filename + ".2", FileMode.Open))
                    using (reader2 = new BinaryReader(stream2))
                    {
                        version2 = reader2.ReadInt32();
                    }


                }
                catch (Exception e)
                {
                    Logger.Error("Message:" + e.Message);
                }

                // The older copy is overwritten with one version past the newer. Headers 6 (.1)
                // and 5 (.2) give a new .2 holding 7; equal headers overwrite .1.
                if (version1 > version2)
                {
                    version = version1 + 1;
                    stream = File.Open(filename + ".2", FileMode.Create);
                }
                else
                {
                    version = version2 + 1;
                    stream = File.Open(filename + ".1", FileMode.Create);
                }

                writer = new BinaryWriter(stream);
                writer.Write(version);
            }
            else
            {
                // Who is existing file?
                BinaryReader reader = null;
                string writefile = "";

                // When one copy exists, it is opened only to read its header, and the other path
                // becomes the target.
                if (info1.Exists)
                {
                    stream = File.Open(filename + ".1", FileMode.Open);
                    writefile = filename + ".2";
                }
                else if (info2.Exists)
                {
                    stream = File.Open(filename + ".2", FileMode.Open);
                    writefile = filename + ".1";
                }
                else
                {
                    // No copy exists yet, so stream stays null. The BinaryReader constructor below
                    // throws ArgumentNullException, which is logged, and the first file becomes .1
                    // with version 0.
                    writefile = filename + ".1";
                }

                try
                {
                    using (reader = new BinaryReader(stream))
                    {
                        // The header is copied unchanged here, not incremented. An existing .1
                        // holding 5 yields a .2 also holding 5, which CSBinaryReader then picks
                        // because ties go to .2.
                        version = reader.ReadInt32();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Message:" + e.Message);
                }
                // Closes the probe stream before the same field is reused for the output file.
                stream?.Dispose();

                // FileMode.Create truncates any old content at the target path.
                stream = File.Open(writefile, FileMode.Create);
                writer = new BinaryWriter(stream);
                writer.Write(version);
            }
        }

        /// <summary>
        /// Writes a length-prefixed string.
        /// </summary>
        public void Write(string value)
        {
            writer.Write(value);
        }
        /// <summary>
        /// Writes four little-endian bytes.
        /// </summary>
        public void Write(int value)
        {
            writer.Write(value);
        }

        // To detect redundant calls
        bool disposedValue = false;

        /// <summary>
        /// Only records disposal; the file is closed in Dispose().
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
            // Any error during flush or close is logged and swallowed, so a failed save never
            // reaches the caller as an exception.
            try
            {
                Logger.Debug($"Dispose : {name}");
                if (writer != null)
                {
                    Logger.Debug($". : {writer.BaseStream}");
                    // Dump Save
                    if (writer.BaseStream is FileStream)
                    {
                        // Flush(true) pushes buffered bytes and the operating system's file cache
                        // to the device, so the new version is on disk before the close.
                        Logger.Debug($"Flush");
                        ((writer.BaseStream as FileStream)).Flush(true);
                    }
                }

                stream?.Flush();
                // The writer is disposed before the stream it wraps. It already closes that
                // stream, so the last Dispose has nothing left to do.
                writer?.Dispose();
                stream?.Dispose();

                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

    }
}
