/*
 * Opens for reading whichever of the two copies, filename.1 and filename.2, carries the higher
 * leading Int32 version, so it pairs with FSBinaryWriter, which rewrites the older copy with a
 * larger version. The constructor does all the selection and leaves the shared reader positioned
 * after the header. ReadInt32 and ReadString then pull the caller's fields in the order they were
 * written. Dispose releases the reader and the file stream.
 */
using System.IO;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// Concurrency support for file read.
    /// </summary>
    public class FSBinaryReader : System.IDisposable
    {
        private Stream stream = null;
        private BinaryReader reader = null;
        /// <summary>
        /// Version read from the chosen copy; it stays 0 when that read fails.
        /// </summary>
        private int version = 0;
        private bool disposedValue = false;

        /// <summary>
        /// Initialize FSBinaryReader with file name.
        /// </summary>
        /// <param name="filename">file name</param>
        public FSBinaryReader(string filename)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.Debug("FSBinaryReader : {0}", filename);
            FileInfo info1 = new FileInfo(filename + ".1");
            FileInfo info2 = new FileInfo(filename + ".2");
            // With both copies present, each one is opened just long enough to read its version,
            // and those probe streams are closed before the chosen copy is reopened.
            if (info1.Exists && info2.Exists)
            {
                Stream stream1 = null;
                Stream stream2 = null;
                BinaryReader reader1 = null;
                BinaryReader reader2 = null;
                int version1 = 0;
                int version2 = 0;

                using (stream1 = File.Open(filename + ".1", FileMode.Open))
                {
                    using (stream2 = File.Open(filename + ".2", FileMode.Open))
                    {
                        try
                        {
                            using (reader1 = new BinaryReader(stream1))
                            {
                                // A short or empty file throws here; the error is logged and the
                                // version stays 0, so that copy loses the comparison unless the
                                // other one also ends up at 0.
                                version1 = reader1.ReadInt32();
                            }
                        }
                        catch (System.Exception e)
                        {
                            FSLogger.Error("Message:{0}", e.Message);
                        }

                        try
                        {
                            using (reader2 = new BinaryReader(stream2))
                            {
                                version2 = reader2.ReadInt32();
                            }
                        }
                        catch (System.Exception e)
                        {
                            FSLogger.Error("Message:{0}", e.Message);
                        }
                    }
                }

                FSLogger.Debug("Version {0} / {1}", version1, version2);
                // Ties go to .2: for example, .1 at 5 and .2 at 3 opens .1, while 4 and 4 opens
                // .2.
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
                    // In this branch the Int32 that follows the version is read and discarded, so
                    // the first caller read starts at the field after it.
                    int tmpTimestamp = reader.ReadInt32();
                }
                catch (System.Exception e)
                {
                    FSLogger.Error(e);
                }
            }
            else
            {
                // With at most one copy present, that copy is opened; with neither present,
                // File.Open on .1 with FileMode.Open throws FileNotFoundException out of the
                // constructor.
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
                    stream = File.Open(filename + ".1", FileMode.Open);
                }

                reader = new BinaryReader(stream);

                try
                {
                    // Only the version is consumed here, so caller reads start right after it.
                    version = reader.ReadInt32();
                }
                catch (System.Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        /// <summary>
        /// Read integer value from stream
        /// </summary>
        /// <returns>read value</returns>
        public int ReadInt32()
        {
            return reader.ReadInt32();
        }

        /// <summary>
        /// Read string from stream
        /// </summary>
        /// <returns>read value</returns>
        public string ReadString()
        {
            return reader.ReadString();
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
            // The reader is disposed before its underlying stream; Dispose(true) afterwards only
            // sets the disposed flag.
            reader?.Dispose();
            stream?.Dispose();

            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
