using Tizen.Applications;
using System.IO;
using System.Collections.Generic;
using System;

namespace Com.Quavilor.TV.VirtualRemote {
	/// <summary>The ListFileParse class. Keeps the channel list files.</summary>
	internal class ListFileParse {
		/// <summary>
		/// Built once when the type is first used, so Application.Current must already exist. The
		/// file name is joined to the directory string with no separator added, and the leading dot
		/// hides it on Linux.
		/// </summary>
		private readonly static string RFPath = Application.Current.DirectoryInfo.SharedTrusted + ".RF_Rmd_list.data";
		private readonly static string STBPath = Application.Current.DirectoryInfo.SharedTrusted + ".STB_Rmd_list.data";

		/// <summary>Write the channel list to file which is created</summary>
		/// <param name="major">the channel major num</param>
		/// <param name="minor">the channel minor num</param>
		public static void WriteChannelListToFile(int major, int minor) {
			CommLogger.Error(string.Format("Current TV mode: {0}", TvSourceMgr.CurrentTVMode));
			string content = ChannelNumber.GetChannelNumber(major, minor);
			// Modes other than RF and STB write nothing. CheckExistContent picks its file by the
			// same mode, so the check and the append always use the same file.
			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF)
			{
				if (CheckExistContent(major, minor) == false)
				{
					WriteListToTextFile(content, RFPath);
					CommLogger.Error("Write finished " + RFPath + "!!");
				}
					
			}
			else if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
			{
				if (CheckExistContent(major, minor) == false)
				{
					WriteListToTextFile(content, STBPath);
					CommLogger.Error("Write finished " + STBPath + "!!");
				}
			}
		}

		/// <summary>
		/// Returns false when the file is missing or the mode is neither RF nor STB, so the first
		/// number in each mode is always written. Only an exact line match counts.
		/// </summary>
		public static bool CheckExistContent(int major, int minor)
        {
			List<string> checkList = null;
			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF)
			{
				if (File.Exists(RFPath))
				{
					checkList = ReadTextFileToList(RFPath);
				}
			}
			else if(TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
            {
				if (File.Exists(STBPath))
				{
					checkList = ReadTextFileToList(STBPath);
				}
			}
			if (checkList == null)
			{
				CommLogger.Error(String.Format("File is not exist, {0}!!", TvSourceMgr.CurrentTVMode));
				return false;
			}
			string mealCode = ChannelNumber.GetChannelNumber(major, minor);
			for (int i = 0; i < checkList.Count; i++)
			{
				CommLogger.Error(checkList[i] + " ?= " + mealCode);
				if (checkList[i] == mealCode)
				{
					CommLogger.Error("Same!");
					return true;
				}
			}
			return false;
		}

		/// <summary>Write to a file</summary>
		/// <param name="content">Content.</param>
		public static void WriteListToTextFile(string content, string txtFile) {
			// Append creates the file if it is missing and never truncates it.
			FileStream aFile = new FileStream(txtFile, FileMode.Append, FileAccess.Write);
			StreamWriter sw = new StreamWriter(aFile);
			sw.WriteLine(content);
			// Closing the writer flushes the buffered line; without this the line can be lost.
			sw.Close();
			aFile.Close();
		}

		/// <summary>Read from a file</summary>
		/// <returns>The read list</returns>
		/// <param name="fileName">File name. Source path is from head of current storage</param>
		public static List<string> ReadTextFileToList(string fileName) {
			// Open throws if the file is missing, which is why the caller checks File.Exists
			// first.
			FileStream aFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			List<string> tempList = new List<string>();
			StreamReader sr = new StreamReader(aFile);
			// 스트림의 현재 위치를 파일의 처음으로 옮김.
			sr.BaseStream.Seek(0, SeekOrigin.Begin);
			// 스트림으로부터 한줄씩 읽으며 LOOP.
			string strLine = sr.ReadLine(); // 첫번째 줄을 읽음.
			// ReadLine strips the line ending, so entries compare equal to the bare channel
			// string. An empty file gives an empty list.
			while (strLine != null) {
				tempList.Add(strLine);
				strLine = sr.ReadLine(); // 한줄씩 읽어옴
			}

			sr.Close();
			aFile.Close();
			return tempList;
		}
	}
}
