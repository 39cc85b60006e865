using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quavilor.Tizen.SmartThings.Client
{
	/// <summary>
	/// Temporory file Data information
	/// </summary>
	public struct TransferFileData
	{
		/// <summary>
		/// File name.
		///</summary>
		public string FileName;

		/// <summary>
		/// File Data for temporary storage.
		///</summary>
		public byte[] FileData;
		/// <summary>
		/// File Data size.
		///</summary>
		public int FileSize;

		/// <summary>
		/// Only the constructor is internal; the public fields can still be changed freely by any
		/// holder of the struct.
		/// </summary>
		internal TransferFileData(string fileName, byte[] fileData, int fileSize)
		{
			FileName = fileName;
			// FileData holds the file content copied from the agent; FileSize is its length.
			FileData = fileData;
			FileSize = fileSize;
		}
	}

	/// <summary>
	/// Gets or sets event data for the FileTransferRequested and FileTransferCompleted events.
	/// </summary>
	public class FileEventArgs : System.EventArgs
	{
		private List<TransferFileData> _transferFiles = null;

		internal FileEventArgs()
		{
			_transferFiles = new List<TransferFileData>();
		}

		internal FileEventArgs(List<TransferFileData> files)
		{
			// The caller's list is kept by reference, not copied, so later changes the caller
			// makes to it show up in TransferFiles, and a null list makes TransferFiles throw.
			_transferFiles = files;
		}

		/// <summary>
		/// Delivered Transfer Files Data
		///</summary>
		public ReadOnlyCollection<TransferFileData> TransferFiles
		{
			get { return _transferFiles.AsReadOnly(); }
		}

		internal void AddTransferFiles(List<TransferFileData> files)
		{
			// The contents are replaced, not appended. If files is the same list already held,
			// Clear empties it before the loop, and the result is an empty list.
			_transferFiles.Clear();

			foreach(TransferFileData file in files)
			{
				_transferFiles.Add(file);
			}
		}
	}
}
