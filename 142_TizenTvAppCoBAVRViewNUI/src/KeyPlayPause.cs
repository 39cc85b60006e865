/*
 * Persists the play/pause button state for the playback view in a small text file and reads it
 * back. Save writes only in the playback view and only for the play or pause button, deleting any
 * existing file first. Read returns the play button whenever the file is missing, does not hold
 * exactly one entry, or holds another value.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.Collections.Generic;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class KeyPlayPause
    {
        /// <summary>
        /// The path is plain string concatenation with no separator added between the directory and
        /// the file name.
        /// </summary>
        static readonly string PPFilePath = Tizen.Applications.Application.Current.DirectoryInfo.SharedTrusted + ".PlayPause.data";

        public static void Save(string button)
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK
                && (button == ResourceDef.BtnPlay || button == ResourceDef.BtnPause))
            {
                CommLogger.Error(PPFilePath + ", " + button);
                // Deleting first means the write never starts from an older file.
                Remove();
                ListFileParse.WriteListToTextFile(button, PPFilePath);
            }
        }
        public static void Remove()
        {
            if (System.IO.File.Exists(PPFilePath))
            {
                System.IO.File.Delete(PPFilePath);
                CommLogger.Error("Remove files!!");
            }
        }
        public static string Read()
        {
            if (!System.IO.File.Exists(PPFilePath))
            {
                CommLogger.Error("File Not Exist!!");
                return ResourceDef.BtnPlay;
            }

            List<string> buttonList = ListFileParse.ReadTextFileToList(PPFilePath);
            //Initial value
            if (null == buttonList || buttonList.Count != 1)
            {
                CommLogger.Error("Error read button list!!");
                return ResourceDef.BtnPlay;
            }

            // Count is exactly one at this point, so index zero is in range.
            string button = buttonList[0];
            // Unknown content also falls back to the play button rather than being returned.
            if (button != ResourceDef.BtnPlay
                && button != ResourceDef.BtnPause)
            {
                CommLogger.Error("File Content error!!");
                return ResourceDef.BtnPlay;
            }
            CommLogger.Error("Current Button " + button + "!!");
            return button;
        }

    }
}
