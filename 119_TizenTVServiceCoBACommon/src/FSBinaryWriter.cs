/*
 * Writes a new versioned copy of a file kept as two alternating files, filename.1 and filename.2,
 * and leaves the other copy untouched while writing. The constructor reads the Int32 version at
 * the head of the existing copies, picks the target file, truncates it and writes the new version
 * first. Write calls then append the caller's fields, which FSBinaryReader reads back in the same
 * order. Dispose flushes the data to disk before closing the writer and the stream.
 */
using System.IO;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// Concurrency support for file write.
    /// </summary>
    public class FSBinaryWriter : System.IDisposable
    {
        private Stream stream1 = null;
        private Stream stream2 = null;
        private Stream stream = null;
        private BinaryWriter writer = null;
        private int version = 0;
        /// <summary>
        /// Base file name, kept only for the log line in Dispose.
        /// </summary>
        private string name = "";
        private bool disposedValue = false;

        /// <summary>
        /// Initialize FSBinaryWriter with file name.
        /// </summary>
        /// <param name="filename">file name</param>
        public FSBinaryWriter(string filename)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.Debug("BinaryWriter : {0}", filename);
            FileInfo info1 = new FileInfo(filename + ".1");
            FileInfo info2 = new FileInfo(filename + ".2");

            name = filename;

            BinaryReader reader = null;
            BinaryReader reader2 = null;
            if (info1.Exists && info2.Exists)
            {
                int version1 = 0;
                int version2 = 0;

                // A copy whose version cannot be read, such as an empty file, is logged and counts
                // as version 0.
                try
                {
                    using (stream1 = File.Open(filename + ".1", FileMode.Open))
                    {
                        using (reader = new BinaryReader(stream1))
                        {
                            version1 = reader.ReadInt32();
                        }
                    }
                }
                catch (System.Exception e)
                {
                    FSLogger.Error("Message:{0}", e.Message);
                }

                try
                {
                    using (stream2 = File.Open(filename + ".2", FileMode.Open))
                    {
                        using (reader2 = new BinaryReader(stream2))
                        {
                            version2 = reader2.ReadInt32();
                        }
                    }
                }
                catch (System.Exception e)
                {
                    FSLogger.Error("Message:{0}", e.Message);
                }

                // The older copy is overwritten and gets one more than the newer version. For
                // example, .1 at 5 and .2 at 3 gives version 6 in .2, and a tie at 4 and 4 gives
                // version 5 in .1. FSBinaryReader then picks that file, since its version is now
                // the larger one.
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
                BinaryReader reader3 = null;
                string pr = "";
                // With one copy present, the other name becomes the target; with none present, .1
                // is the target and the version stays 0.
                if (info1.Exists)
                {
                    stream = File.Open(filename + ".1", FileMode.Open);
                    pr = filename + ".2";
                }
                else if (info2.Exists)
                {
                    stream = File.Open(filename + ".2", FileMode.Open);
                    pr = filename + ".1";
                }
                else
                {
                    pr = filename + ".1";
                }

                if (stream != null)
                {
                    try
                    {
                        using (reader3 = new BinaryReader(stream))
                        {
                            // The version read from the existing copy is carried over to the new
                            // copy unchanged, not incremented.
                            version = reader3.ReadInt32();
                        }
                    }
                    catch (System.Exception e)
                    {
                        FSLogger.Error("Message:{0}", e.Message);
                    }

                    // Releases the probe stream before the field is reused for the output file.
                    stream.Dispose();
                }

                // FileMode.Create creates the file or truncates an existing one, so no bytes of an
                // earlier write remain after the new header.
                stream = File.Open(pr, FileMode.Create);
                writer = new BinaryWriter(stream);
                writer.Write(version);
            }
        }

        /// <summary>
        /// Write string value to stream
        /// </summary>
        /// <param name="value">input string</param>
        public void Write(string value)
        {
            writer.Write(value);
        }

        /// <summary>
        /// Write integer value to stream
        /// </summary>
        /// <param name="value">input integer</param>
        public void Write(int value)
        {
            writer.Write(value);
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">Dispoing or not</param>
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

        /// <summary>
        /// Deallocate managed and unmanaged resources
        /// </summary>
        public void Dispose()
        {
            // An exception raised during flushing or disposal is logged in the catch below instead
            // of reaching the caller.
            try
            {
                FSLogger.Debug("Dispose : {0}", name);
                if (writer != null)
                {
                    FSLogger.Debug($". : {writer.BaseStream}");
                    // Flush(true) pushes the FileStream's buffer through the operating system
                    // cache to the storage device before the handle is closed.
                    if (writer.BaseStream is FileStream)
                    {
                        FSLogger.Debug("Flush");
                        (writer.BaseStream as FileStream).Flush(true);
                    }
                }

                stream?.Flush();
                writer?.Dispose();
                stream?.Dispose();

                // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            catch (System.Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
