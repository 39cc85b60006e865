/*
 * Records whether Play or Pause was last pressed in playback view, as a single-line file under the
 * shared trusted directory, and reads it back with Play as the fallback.
 */
using Tizen.Applications;
using System.IO;
using System.Collections.Generic;

namespace Com.Quavilor.TV.VirtualRemote
{
    class KeyPlayPause
    {
        private static readonly string PPFilePath = Application.Current.DirectoryInfo.SharedTrusted + ".PlayPause.data";

        public static void Save(string button)
        {
            // Only Play or Pause pressed while the keypad is in playback view is saved; every
            // other button leaves the file unchanged.
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK && (button == ResourceDef.BtnPlay || button == ResourceDef.BtnPause))
            {
                CommLogger.Error(PPFilePath + ", " + button);
                Remove();
                ListFileParse.WriteListToTextFile(button, PPFilePath);
            }
        }

        public static void Remove()
        {
            if (File.Exists(PPFilePath))
            {
                File.Delete(PPFilePath);
                CommLogger.Error("Remove files!!");
            }
        }

        /// <summary>
        /// Returns Play when the file is missing, does not hold exactly one line, or holds anything
        /// other than Play or Pause.
        /// </summary>
        public static string Read()
        {
            if (!File.Exists(PPFilePath))
            {
                CommLogger.Error("File Not Exist!!");
                return ResourceDef.BtnPlay;
            }

            List<string> settings = ListFileParse.ReadTextFileToList(PPFilePath);
            if (settings == null || settings.Count != 1)
            {
                CommLogger.Error("Error read button list!!");
                return ResourceDef.BtnPlay;
            }


            string ret = settings[0];
            // This check means callers only ever receive one of the two known button values.
            if (ret != ResourceDef.BtnPlay && ret != ResourceDef.BtnPause)
            {
                CommLogger.Error("File Content error!!");
                return ResourceDef.BtnPlay;
            }
            CommLogger.Error("Current Button " + ret + "!!");
            return ret;
        }
    }
}
