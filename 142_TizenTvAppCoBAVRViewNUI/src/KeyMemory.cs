/*
 * Keeps the last focused keypad button for each view kind in its own small file in the app's
 * SharedTrusted directory. Rember overwrites that file with one "type:button" line; GetMemory
 * reads it back through Parse, which stores the two parts in static fields before copying them to
 * the out parameters. Remove deletes the file, but when forceRmv is false it first checks the
 * stored button and keeps the file if that button is the secure button. Every public entry point
 * accepts only the file types "Setting", "Number" and "Option".
 */
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class KeyMemory
    {
        private static readonly string FilePath = Application.Current.DirectoryInfo.SharedTrusted + ".LastFocMemory.data";

        private static readonly int MAX_ITEM_COUNT = 2;

        private static string FocBtns = null;
        private static string KeyPadType = null;

        private static bool CheckFileType(string fileType)
        {
            if (string.IsNullOrWhiteSpace(fileType))
            {
                CommLogger.Error("fileType is null!");
                return false;
            }
            if (fileType != "Setting" && fileType != "Number" && fileType != "Option")
            {
                CommLogger.Error("fileType is Error!");
                return false;
            }
            return true;
        }
        public static void Remove(string fileType, bool forceRmv = true)
        {
            if (!CheckFileType(fileType)) return;
            if (!forceRmv)
            {
                string btns;
                string type;
                // In the setting view, GetMemory returns false unless the preference is enabled,
                // so this secure-button check is then skipped and the file is removed.
                if (GetMemory(in fileType, out type, out btns))
                {
                    if (btns == ResourceDef.BtnSecure)
                    {
                        CommLogger.Error("Secure button dont remove!");
                        return;
                    }
                }
            }
            // For example, fileType "Number" gives SharedTrusted + ".LastFocMemoryNumber.data".
            string filePath = Application.Current.DirectoryInfo.SharedTrusted + ".LastFocMemory" + fileType + ".data";
            if (System.IO.File.Exists(filePath))
            {
                CommLogger.Error("Remove " + filePath);
                System.IO.File.Delete(filePath);
            }
        }
        public static void Rember(string fileType, string focBtn, string type)
        {
            if (!CheckFileType(fileType)) return;
            CommLogger.Error("FileType: " + fileType);
            string filePath = Application.Current.DirectoryInfo.SharedTrusted + ".LastFocMemory" + fileType + ".data";
            // A Done focus is not stored, and any earlier memory for this type stays as it was.
            if (focBtn == ResourceDef.BtnDone)
            {
                CommLogger.Error("Done button don't need to remember!!");
                return;
            }
            // Deletes any earlier file first, so the write leaves a single line, which Parse
            // requires.
            Remove(fileType);
            string content = type + ":" + focBtn;
            ListFileParse.WriteListToTextFile(content, filePath);
            CommLogger.Error("Has remembered : " + content);
        }
        private static bool Parse(string fileType)
        {
            if (!CheckFileType(fileType))
            {
                return false;
            }
            string filePath = Application.Current.DirectoryInfo.SharedTrusted + ".LastFocMemory" + fileType + ".data";
            if (!System.IO.File.Exists(filePath))
            {
                CommLogger.Error("Not Exisit the file " + filePath);
                return false;
            }
            List<string> content = ListFileParse.ReadTextFileToList(filePath);
            // The file must hold exactly one line; an empty or multi-line file counts as a read
            // error.
            if (null == content || content.Count != 1)
            {
                CommLogger.Error("Read " + filePath + " error!!");
                return false;
            }

            // A line such as "Number:Btn5" splits into "Number" and "Btn5"; more than
            // MAX_ITEM_COUNT parts are rejected.
            string[] parts = content[0].Split(':');
            if (parts.Length > MAX_ITEM_COUNT)
            {
                CommLogger.Error("Please check " + filePath + " data format!!");
                return false;
            }
            KeyPadType = parts[0];
            FocBtns = parts[1];
            CommLogger.Error("KeyPadType: " + KeyPadType + ", FocBtn: " + FocBtns);
            return true;
        }
        public static bool GetMemory(in string fileType, out string type, out string buttons)
        {
            type = null;
            buttons = null;
            // In the setting view, memory is used only when the "hide.setting.by_item" preference
            // exists and is true.
            if(ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
            {
                if (!PreferenceLoc.Contains("hide.setting.by_item")) return false;
                if (!PreferenceLoc.GetBool("hide.setting.by_item")) return false;
            }
            bool result = Parse(fileType);
            if (result)
            {
                buttons = FocBtns;
                type = KeyPadType;
                CommLogger.Error("Memory: " + type + ":" + buttons);
            }
            return result;
        }
    }
}
