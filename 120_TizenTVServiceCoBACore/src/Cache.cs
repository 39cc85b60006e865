/*
 * Reads and writes whole text files for subclasses. Load returns the file's full contents, or an
 * empty string when the file or its directory is missing, and logs then rethrows any other error.
 * Save replaces the file with the given string and reports failure as false instead of throwing.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class Cache
    {
        protected string Load(string filename)
        {
            FSLogger.DebugC("Load:{0}", filename);
            string text = null;
            try
            {
                var finfo = new FileInfo(filename);
                // FileMode.Open fails when the file is absent, which lands in the not-found
                // handlers below, so callers cannot tell a missing file from an empty one.
                using (var instream = finfo.Open(FileMode.Open))
                using (var reader = new StreamReader(instream))
                    text = reader.ReadToEnd();
            }
            catch (DirectoryNotFoundException e)
            {
                FSLogger.DebugC("> {0}", e.Message);
                return "";
            }
            catch (FileNotFoundException e)
            {
                FSLogger.DebugC("> {0}", e.Message);
                return "";
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                throw e;
            }
            return text;
        }

        protected bool Save(string filename, string data)
        {
            try
            {
                var finfo = new FileInfo(filename);
                // FileMode.Create truncates an existing file, so the old contents are lost even if
                // the write later fails.
                using (var outstream = finfo.Open(FileMode.Create))
                using (var writer = new StreamWriter(outstream))
                {
                    writer.Write(data);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return false;
        }
        public Cache() { }
    }
}
