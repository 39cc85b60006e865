/*
 * Extracts an image URL from a JSON string by checking "image" before "focused_icon" and returning
 * the first non-null value as a one-element array. Null input returns false at once. Text that
 * fails to parse is appended to a log file under DB.PATH_DATA before the exception is logged.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    class ImageParser
    {
        public static bool GetImage(string str, out string[] lists)
        {
            if (str == null)
            {
                FSLogger.DebugC("str is null");
                lists = null;
                return false;
            }

            try
            {
                FSLogger.DebugC("GetImage str:%s1", str);
                JObject jsonData = JObject.Parse(str);
                // Order matters: when both keys are present "image" wins, while
                // {"focused_icon":"a.png"} alone yields ["a.png"] and true.
                string[] s = { "image", "focused_icon" };
                foreach (string ss in s)
                {
                    FSLogger.DebugC("PARSING: %s1", ss);
                    string text = jsonData.Value<string>(ss);
                    if (text != null)
                    {
                        lists = new string[] { text };
                        return true;
                    }
                }
            }
            catch (global::System.Exception e)
            {
                // BinaryWriter.Write(string) writes a length prefix before the text, and disposing
                // the writer also closes this stream.
                Stream fs = File.Open(DB.PATH_DATA + "log", FileMode.Append);
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    writer.Write(str + "\n");
                }
                FSLogger.Exception(e);
            }

            lists = null;
            return false;
        }
    }
}
