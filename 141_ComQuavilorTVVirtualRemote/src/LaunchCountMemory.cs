/*
 * Keeps three integers across runs: a launch count, a switch value and a factory-reset count. Each
 * is stored in its own one-line text file under the app's shared trusted directory. Every getter
 * returns 0 when its file is missing, and otherwise parses the first line with en-US culture.
 * Every setter overwrites the whole file with the new value. ReadTextFile and WriteTextFile do the
 * file work and log I/O exceptions instead of throwing them.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
namespace Com.Quavilor.TV.VirtualRemote
{
    class LaunchCountMemory
    {
        /// <summary>
        /// The file name is appended to the directory string by plain concatenation, so it lands
        /// directly after whatever that string ends with.
        /// </summary>
        private static readonly string CountPath = Tizen.Applications.Application.Current.DirectoryInfo.SharedTrusted + ".launch_count.data";
        private static readonly string SwitchPath = Tizen.Applications.Application.Current.DirectoryInfo.SharedTrusted + ".switch.data";
        private static readonly string ResetPath = Tizen.Applications.Application.Current.DirectoryInfo.SharedTrusted + ".factory_reset.data";
        /// <summary>
        /// Returns the stored integer as is; nothing limits it to 0 or 1.
        /// </summary>
        public static int IsSwitch()
        {
            CultureInfo MyCI = new CultureInfo("en-US");
            if (File.Exists(SwitchPath))
            {
                string rt = ReadTextFile(SwitchPath);
                // An empty file yields a null line, which Convert.ToInt32 turns into 0. Text that
                // is not an integer throws FormatException, and nothing here catches it.
                return Convert.ToInt32(rt, MyCI);
            }
            else
                return 0;
        }
        public static int GetResetCount()
        {
            CultureInfo MyCI = new CultureInfo("en-US");
            if (File.Exists(ResetPath))
            {
                string rt = ReadTextFile(ResetPath);
                return Convert.ToInt32(rt, MyCI);
            }
            else
                return 0;
        }
        public static void SetSwitch(int isswitch)
        {
            CommLogger.Error($"SetSwitch {isswitch}");
            WriteTextFile(SwitchPath, isswitch);
        }
        public static void SetResetCount(int resetcount)
        {
            WriteTextFile(ResetPath, resetcount);
        }
        public static int ReadCurrentCount()
        {
            CultureInfo MyCI = new CultureInfo("en-US");
            if (File.Exists(CountPath))
            {
                string rt = ReadTextFile(CountPath);
                return Convert.ToInt32(rt, MyCI);
            }
            else
                return 0;
        }
        public static void WriteCurrentCountToFile(int count)
        {
            CommLogger.Error($"Current Launch Count: {count}");
            WriteTextFile(CountPath, count);
        }
        /// <summary>
        /// Returns only the first line, without its terminator; on any exception it logs and
        /// returns "0" instead.
        /// </summary>
        public static string ReadTextFile(string fileName)
        {
            try
            {
                FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fileStream);
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                string buf = reader.ReadLine();
                reader.Close();
                fileStream.Close();
                return buf;
            }
            catch (Exception e)
            {
                CommLogger.Error($"Exception: {e}");
            }
            // "0" on failure makes the integer getters fall back to 0, the same result as a
            // missing file.
            return "0";
        }
        public static void WriteTextFile(string fileName, int value)
        {
            try
            {
                // FileMode.Create truncates an existing file, so writing 7 over "12" leaves "7"
                // followed by a newline.
                FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(fileStream);
                writer.WriteLine(value.ToString());
                // Closing the writer flushes its buffer; without this the value may never reach
                // the file.
                writer.Close();
                fileStream.Close();
            }
            catch (Exception e)
            {
                CommLogger.Error($"Exception: {e}");
            }
        }
    }
}
