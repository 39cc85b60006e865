/*
 * Text counterpart of CSBinaryWriter: picks which of filename.1 and filename.2 to write next,
 * writes the new version as the first line, and lets callers add lines with WriteLine. The
 * constructor reads the existing header lines to choose the target path and the next version
 * number. Dispose pushes the writer's buffered text into the file, forces it to disk and closes
 * it. The output has the layout CSStreamReader expects.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class CSStreamWriter : IDisposable
    {
        /// <summary>
        /// stream1 and stream2 are used only while reading headers; stream is the output.
        /// </summary>
        Stream stream1 = null, stream2 = null, stream = null;
        StreamWriter writer = null;
        /// <summary>
        /// Written as the first line of the output.
        /// </summary>
        int version = 0;
        string name = "";

        /// <summary>
        /// Construtors
        /// </summary>
        /// <param name="filename"> If File name exists "write anaother one"</param>
        public CSStreamWriter(string filename)
        {
            FileInfo info1 = new FileInfo(filename + ".1");
            FileInfo info2 = new FileInfo(filename + ".2");
            name = filename;

            StreamReader reader1 = null;
            StreamReader reader2 = null;

            // Check file is exist
            if (info1.Exists && info2.Exists) // 업데이트 중단된 경우.
            {
                // Both copies are opened here, and each is closed when its StreamReader is
                // disposed below.
                stream1 = File.Open(filename + ".1", FileMode.OpenOrCreate);
                stream2 = File.Open(filename + ".2", FileMode.OpenOrCreate);

                // Who is Upper version
                int version1 = 0;
                int version2 = 0;
                // Empty or non-numeric headers are logged and treated as version 0.
                try
                {
                    using (reader1 = new StreamReader(stream1))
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
                    using (reader2 = new StreamReader(stream2))
                    {
                        version2 = int.Parse(reader2.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Message:" + e.Message);
                }

                // Headers 2 (.1) and 7 (.2) give a new .1 that starts with 8; equal headers also
                // overwrite .1.
                if (version1 > version2)
                {
                    version = version1 + 1;
                    // FileMode.Create truncates the older copy before it is rewritten.
                    stream = File.Open(filename + ".2", FileMode.Create);
                }
                else
                {
                    version = version2 + 1;
                    stream = File.Open(filename + ".1", FileMode.Create);
                }

                writer = new StreamWriter(stream);
                writer.WriteLine(version);
            }
            else
            {
                // Who is existing file?
                StreamReader reader = null;
                string writefile = "";

                // When one copy exists, its header is read and the other path becomes the target.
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
                    // No copy exists yet, so stream stays null and the StreamReader constructor
                    // throws. The error is logged, and the first file becomes .1 with version 0.
                    writefile = filename + ".1";
                }

                try
                {
                    using (reader = new StreamReader(stream))
                    {
                        // Unlike the binary writer, this case increments: an existing .2 holding 4
                        // produces a .1 starting with 5.
                        version = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture) + 1;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Message:" + e.Message);
                }
                // Closes the probe stream before the field is reused for the output.
                stream?.Dispose();

                stream = File.Open(writefile, FileMode.OpenOrCreate);
                writer = new StreamWriter(stream);
                writer.WriteLine(version);
            }
        }

        /// <summary>
        /// The line stays buffered in the StreamWriter until Dispose flushes it.
        /// </summary>
        public void WriteLine(string value)
        {
            writer.WriteLine(value);
        }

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
            // Errors while saving are logged and swallowed.
            try
            {
                Logger.Debug($"Dispose : {name}");
                if (writer != null)
                {
                    Logger.Debug($". : {writer.BaseStream}");
                    // Moves buffered text into the FileStream first. Without it, Flush(true) would
                    // persist only what the StreamWriter had already passed down.
                    writer.Flush();
                    // Dump Save
                    if (writer.BaseStream is FileStream)
                    {
                        // Flush(true) also clears the operating system's cache for the file onto
                        // the device.
                        Logger.Debug($"Flush");
                        ((writer.BaseStream as FileStream)).Flush(true);
                    }
                }
                if (stream != null)
                {
                    if (stream is FileStream)
                    {
                        ((stream as FileStream)).Flush(true);
                    }
                }
                stream?.Flush();
                // The writer closes its stream, so the later stream Dispose has no effect.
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
