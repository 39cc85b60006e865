using System;
using System.IO;
using System.Collections.Generic;
using Tizen.Applications;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Keeps one channel-number list per TV source (RF or STB), adding each channel once and
    /// reading the list back.
    /// </summary>
    class ListFileParse
    {
        /// <summary>
        /// Both list files sit directly under the SharedTrusted directory, one line per channel
        /// number.
        /// </summary>
        private static readonly string RFPath = Application.Current.DirectoryInfo.SharedTrusted + ".RF_Rmd_list.data";
        private static readonly string STBPath = Application.Current.DirectoryInfo.SharedTrusted + ".STB_Rmd_list.data";

        public static void WriteChannelListToFile(int major, int minor)
        {
            CommLogger.Error(String.Format("Current TV mode: {0}", TvSourceMgr.CurrentTVMode));
            String content = ChannelNumber.GetChannelNumber(major, minor);
            // Only RF and STB modes store anything; in any other mode nothing is checked and
            // nothing is written.
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF)
            {
                if (!CheckExistContent(major, minor))
                {
                    WriteListToTextFile(content, RFPath);
                    CommLogger.Error("Write finished " + RFPath + "!!");
                }
            }
            else if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
            {
                if (!CheckExistContent(major, minor))
                {
                    WriteListToTextFile(content, STBPath);
                    CommLogger.Error("Write finished " + STBPath + "!!");
                }
            }
        }

        public static bool CheckExistContent(int major, int minor)
        {
            List<String> content = null;
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF)
            {
                if (File.Exists(RFPath))
                {
                    content = ReadTextFileToList(RFPath);
                }
            }
            else if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
            {
                if (File.Exists(STBPath))
                {
                    content = ReadTextFileToList(STBPath);
                }
            }

            // A missing file counts as "not present", so the first channel chosen creates the file
            // through the append below.
            if (content == null)
            {
                CommLogger.Error(String.Format("File is not exist, {0}!!", TvSourceMgr.CurrentTVMode));
                return false;
            }

            String channelNumber = ChannelNumber.GetChannelNumber(major, minor);
            for (int i = 0; i < content.Count; i++)
            {
                CommLogger.Error(content[i] + " ?= " + channelNumber);
                // Duplicate detection is an exact, case-sensitive string match, so it depends on
                // GetChannelNumber producing the same text for a given major/minor pair every
                // time.
                if (content[i] == channelNumber)
                {
                    CommLogger.Error("Same!");
                    return true;
                }
            }
            return false;
        }

        public static void WriteListToTextFile(string content, string txtFile)
        {
            // Append mode creates the file when it is absent and never truncates it, so earlier
            // entries are kept.
            FileStream fileStream = new FileStream(txtFile, FileMode.Append, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.WriteLine(content);
            streamWriter.Close();
            fileStream.Close();
        }

        public static List<String> ReadTextFileToList(string fileName)
        {
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            List<string> tempList = new List<string>();
            StreamReader streamReader = new StreamReader(fileStream);
            //书写内容前移标志到文件开始处（读取内容）  
            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
            string strLine = streamReader.ReadLine();//每次读取一行  
            // ReadLine returns null only at end of stream, so every line is returned, including
            // blank ones.
            while (strLine != null)
            {
                tempList.Add(strLine);
                strLine = streamReader.ReadLine();
            }
            streamReader.Close();
            fileStream.Close();

            return tempList;
        }
    }
}
