/*
 * Persists the last focused keypad button and keypad type as one "type:button" line in a file
 * under the app's shared trusted directory, and reads that pair back later. Rember replaces any
 * existing file with the new pair. GetMemory calls Parse, which validates the file, fills the
 * static fields, and then GetMemory copies those fields into its out parameters.
 */
using System.Collections.Generic;
using System.IO;
using Tizen.Applications;

namespace Com.Quavilor.TV.VirtualRemote
{
    class KeyMemory
    {
        private static readonly string FilePath = Application.Current.DirectoryInfo.SharedTrusted + ".LastFocMemory.data";
        /// <summary>
        /// Expected number of parts after splitting the stored line on ':'. A type or button that
        /// itself contains ':' yields more parts and is rejected.
        /// </summary>
        private static readonly int MAX_ITEM_COUNT = 2;
        private static string FocBtns = null;
        private static string KeyPadType = null;

        public static void Remove()
        {
            if (File.Exists(FilePath))
            {
                CommLogger.Error("Remove " + FilePath);
                File.Delete(FilePath);
            }
        }

        public static void Rember(string focBtn, string type)
        {
            // The Done button is never stored, so any earlier memory stays in place.
            if (focBtn == ResourceDef.BtnDone)
            {
                CommLogger.Error("Done button don't need to remember!!");
                return;
            }

            Remove();

            string content = type + ":" + focBtn;
            ListFileParse.WriteListToTextFile(content, FilePath);
            CommLogger.Error("Has remembered : " + content);
        }

        private static bool Parse()
        {
            if (!File.Exists(FilePath))
            {
                CommLogger.Error("Not Exisit the file " + FilePath);
                return false;
            }

            List<string> settings = ListFileParse.ReadTextFileToList(FilePath);
            // The file must hold exactly one line; an empty or multi-line file counts as no
            // memory.
            if (settings == null || settings.Count != 1)
            {
                CommLogger.Error("Read " + FilePath + " error!!");
                return false;
            }
            // For example, "Num:Btn1" splits into two parts, giving type "Num" and button "Btn1".
            string[] content = settings[0].Split(":");

            if (content.Length != MAX_ITEM_COUNT)
            {
                CommLogger.Error("Please check " + FilePath + " data format!!");
                return false;
            }

            KeyPadType = content[0];
            FocBtns = content[1];
            CommLogger.Error("KeyPadType: " + KeyPadType + ", FocBtn: " + FocBtns);
            return true;
        }

        public static bool GetMemory(out string type, out string buttons)
        {
            // Both out values stay null when Parse fails.
            type = null;
            buttons = null;

            if (Parse())
            {
                buttons = FocBtns;
                type = KeyPadType;
                CommLogger.Error("Memory: " + type + ":" + buttons);
                return true;
            }

            return false;
        }
    }
}
