/*
 * Checks and deletes on-disk data kept under a base name with numbered suffixes. Exists looks only
 * at the ".1" file, while Remove deletes both the ".1" file and the ".2" file when they are
 * present.
 */
using System;
using System.IO;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class CSFile
    {
        public static bool Exists( string filename )
        {
            return File.Exists(filename + ".1");
        }

        public static void Remove(string filename)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filename + ".1");
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Message:" + e.Message);
            }

            // Each deletion has its own try block, so if removing the ".1" file fails, the error
            // is logged and the ".2" file is still attempted.
            try
            {
                FileInfo fileInfo = new FileInfo(filename + ".2");
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Message:" + e.Message);
            }
        }
    }
}
