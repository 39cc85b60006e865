/*
 * Keeps two copies of a file, filename.1 and filename.2, each starting with a version number line
 * and ending with the MAGIC_KEY line. The constructor reads both versions and recreates the older
 * slot (or .1 when they are equal) with version+1, so the newer copy is never overwritten. Callers
 * add lines with WriteLine and must call Dispose, which appends the marker and flushes to disk.
 * FSStreamReader later opens the slot with the higher valid version.
 */
using System;
using System.IO;
using System.Linq;
namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
	/// <summary>
	/// Fail Safe을 보장하는 Writer 클래스
	/// </summary>
	public class FSStreamWriter : IDisposable
	{
		/// <summary>
		/// Written as the last line on Dispose; a slot whose last line lacks it gets version -1, so
		/// an unfinished write loses to the other slot.
		/// </summary>
		public const string MAGIC_KEY = "EOFCOBA";

		Stream stream1 = null;
		Stream stream2 = null;
		Stream stream = null;
		StreamWriter writer = null;

		int version = 0;
		string name = "";

		/// <summary>
		/// FSStreamWriter 생성자
		/// </summary>
		/// <param name="filename"></param>
		public FSStreamWriter(string filename)
		{
			FSPrivilegeUtil.PrivilegeChecker();

			var fileinfo1 = new FileInfo(filename + ".1");
			var fileinfo2 = new FileInfo(filename + ".2");
			name = filename;

			StreamReader reader1 = null;
			StreamReader reader2 = null;

			//  Failsafe or New
			if (fileinfo1.Exists && fileinfo2.Exists)
			{
				// Both start at 0, so a slot whose first line fails to parse stays at 0 rather
				// than -1.
				int ver1 = 0;
				int ver2 = 0;

				FSLogger.DebugC(".");

				using (stream1 = File.Open(filename + ".1", FileMode.Open))
				{
					try
					{
						using (reader1 = new StreamReader(stream1))
						{
							ver1 = int.Parse(reader1.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
						}
						// Last() throws on an empty file; the catch below logs it and keeps
						// whatever version was parsed.
						var magic1 = File.ReadLines(filename + ".1").Last();
						if (!magic1.Contains(MAGIC_KEY))
						{
							ver1 = -1;
						}
					}
					catch (Exception ex)
					{
						FSLogger.ErrorC("Message:%s1", 9999999, 9999999, 9999999, 9999999, 9999999, ex.Message);
					}
					stream1.Dispose();
					stream1.Close();
				}

				using (stream2 = File.Open(filename + ".2", FileMode.Open))
				{
					try
					{
						using (reader2 = new StreamReader(stream2))
						{
							ver2 = int.Parse(reader2.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
						}
						var magic2 = File.ReadLines(filename + ".2").Last();
						if (!magic2.Contains(MAGIC_KEY))
						{
							ver2 = -1;
						}
					}
					catch (Exception ex)
					{
						FSLogger.ErrorC("Message:%s1", 9999999, 9999999, 9999999, 9999999, 9999999, ex.Message);
					}
					stream2.Dispose();
					stream2.Close();
				}

				// Example: ver1=5 and ver2=4 give version 6, written to .2, leaving .1 intact. If
				// both are -1, .1 is recreated with version 0.
				if (ver1 > ver2)
				{
					version = ver1 + 1;
					stream = System.IO.File.Open(filename + ".2", FileMode.Create);
					FSLogger.DebugC(".");
				}
				else
				{
					version = ver2 + 1;
					stream = System.IO.File.Open(filename + ".1", FileMode.Create);
					FSLogger.DebugC(".");
				}

				writer = new StreamWriter(stream);
				// The version goes first because both readers parse the first line as an int.
				writer.WriteLine(version);
			}
			//  .1/.2 중 하나라도 없을 때
			else
			{
				StreamReader reader = null;

				var filepath = "";

				// With one slot present, its version+1 goes into the other slot. With neither
				// present, version stays 0 and .1 is created.
				if (fileinfo1.Exists)
				{
					stream = System.IO.File.Open(filename + ".1", FileMode.Open);
					filepath = filename + ".2";
					FSLogger.DebugC(".");
				}
				else if (fileinfo2.Exists)
				{
					stream = System.IO.File.Open(filename + ".2", FileMode.Open);
					filepath = filename + ".1";
					FSLogger.DebugC(".");
				}
				else //둘다 없다면..
				{
					filepath = filename + ".1"; 
				}
				// stream is null only when neither slot existed.
				if (stream != null)
				{
					try
					{
						using (reader = new StreamReader(stream))
						{
							version = int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture) + 1;
						}
					}
					catch (Exception ex)
					{
						FSLogger.ErrorC("Message:%s1", 9999999, 9999999, 9999999, 9999999, 9999999, ex.Message);
					}
					// Releases the source slot before stream is reassigned to the new file.
					stream.Dispose();
				}

				stream = File.Open(filepath, FileMode.Create);
				FSLogger.DebugC(" Create:%s1", 9999999, 9999999, 9999999, 9999999, 9999999, filepath);
				writer = new StreamWriter(stream);
				writer.WriteLine(version);
			}
		}


		/// <summary>
		/// 쓰기 한줄한줄은 유실가능할 수 있어도 그룹이 롤백되어서는 안됨. 파일을 찾는 최종결과물은 롤백되어서는 안됨.. 그룹으로 쓰기 필요시 개별 write, commit, read로 처리 필요...
		/// </summary>
		/// <param name="value"></param>
		public void WriteLine(string value)
		{
			// Buffered by StreamWriter; nothing is on disk until Dispose flushes.
			writer.WriteLine(value);
		}


		#region IDisposable Support
		private bool disposedValue = false; // 중복 호출을 검색하려면

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
				}

			    disposedValue = true;
			}
		}
		#endregion


		/// <summary>
		/// 안전한 Dispose를 위해서 2개의 파일 스트림으로 번갈아가면서 사용한다.
		/// </summary>
		public void Dispose()
		{
			try
			{
				// Written before any flush, so the marker is the final line on disk.
				writer?.WriteLine(MAGIC_KEY);

				FSLogger.DebugC("Dispose : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, name);

				if (writer != null)
				{
					FSLogger.DebugC(".");
					// Flush(true) also pushes the operating system buffers to the device, so the
					// marker is on disk before the handles close.
					writer.Flush();
					if (writer?.BaseStream is FileStream)
					{
						FSLogger.DebugC("Flush");
						(writer?.BaseStream as FileStream).Flush(true);
					}
				}
				if (stream != null)
				{
					if (stream is FileStream)
					{
						(stream as FileStream).Flush(true); 
					}
				}

				stream?.Flush();

				writer?.Dispose();
				stream?.Dispose();
				Dispose(true);

				GC.SuppressFinalize(this);
			}
			catch (Exception ex)
			{
				// Errors are logged, not rethrown, so a failed Dispose leaves the slot without a
				// trusted end.
				FSLogger.Error(ex);
			}
		}
	}
}
