using System;
using System.IO;
using System.Linq;
using Tizen.Applications;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// manage information about launch count
    /// </summary>
    internal class LaunchCountMemory
    {
        /// <summary>
        /// SharedTrusted is joined to the file name by string concatenation, not Path.Combine, so
        /// the path relies on that directory string already ending in a separator.
        /// </summary>
        private static readonly string ResetPath = Application.Current.DirectoryInfo.SharedTrusted + ".factory_reset.data";

        /// <summary>
        /// get value of current switch mode
        /// </summary>
        /// <returns>
        /// Stored switch value.
        /// Default: 0
        /// </returns>
        public static int IsSwitch()
        {
            // A missing key reads as 0, so "never stored" and a stored 0 can't be told apart.
            if (PreferenceLoc.Contains("switch.data"))
            {
                int temp = PreferenceLoc.GetInt("switch.data");

                return temp;
            }
            else
                return 0;
        }

        /// <summary>
        /// To get the factory reset count from file(.factory_reset.data).
        /// </summary>
        /// <returns>
        /// Stored factory reset count.
        /// Default: 0
        /// </returns>
        public static int GetResetCount()
        {
            // A missing file, an unreadable file or text that is not a number all give 0.
            // ReadTextFile returns "0" on an I/O error and null for an empty file;
            // Convert.ToInt32(null) also gives 0.
            if (File.Exists(ResetPath))
            {
                string strTemp = ReadTextFile(ResetPath);
                int ResetCount = 0;
                try
                {
                    ResetCount = Convert.ToInt32(strTemp, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    CommLogger.Error(string.Format("Exception: {0}", e));
                }
                return ResetCount;
            }
            else
                return 0;
        }

        /// <summary>
        ///  set value of current switch mode
        /// </summary>
        /// <param name="isswitch">
        /// switch value to store
        /// </param>
        public static void SetSwitch(int isswitch)
        {
            CommLogger.Error(string.Format("SetSwitch {0}", isswitch));
            PreferenceLoc.Set("switch.data", isswitch);
        }


        /// <summary>
        ///  To set the factory reset count to file(.factory_reset.data).
        /// </summary>
        /// <param name="resetcount">
        ///  factory reset count to store
        /// </param>
        public static void SetResetCount(int resetcount)
        {
            // FileMode.Create replaces the whole file each time. A write error is only logged, so
            // the caller can't tell that the count was not saved.
            WriteTextFile(ResetPath, resetcount);
        }

        /// <summary>
        /// To get the current launch count from preference.
        /// </summary>
        /// <returns>
        /// Current launch count value.
        /// Default: 0.
        /// </returns>
        public static int ReadCurrentCount()
        {
            if (PreferenceLoc.Contains("launch_count.data"))
            {
                int temp = PreferenceLoc.GetInt("launch_count.data");

                return temp;
            }
            else
                return 0;
        }

        /// <summary>
        /// To set the current launch count to preference
        /// </summary>
        /// <param name="count">
        /// Current launch count value.
        /// </param>
        public static void WriteCurrentCountToFile(int count)
        {
            CommLogger.Error(string.Format("Current Launch Count: {0}", count));
            PreferenceLoc.Set("launch_count.data", count);
        }

        /// <summary>
        /// Reads only the first line. It returns "0" on any exception, so a read error looks the
        /// same as a stored 0. The streams are not closed if ReadLine throws.
        /// </summary>
        public static string ReadTextFile(string fileName)
        {
            try
            {
                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(file);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                string str = sr.ReadLine();

                sr.Close();
                file.Close();

                return str;
            }
            catch (Exception e)
            {
                CommLogger.Error(string.Format("Exception: {0}", e));
            }
            return "0";
        }

        /// <summary>
        /// Writes the value as one line of text, which is the format GetResetCount reads back.
        /// </summary>
        public static void WriteTextFile(string fileName, int value)
        {
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                sw.WriteLine(value.ToString());

                sw.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                CommLogger.Error(string.Format("Exception: {0}", e));
            }
        }
    }
}
