using System;
using System.IO;
using System.Linq;
namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
	/// <summary>
	/// Fail safe을 수행하는 리더 클래스
	/// </summary>
	public class FSStreamReader : IDisposable
	{
		Stream stream = null;
		StreamReader reader = null;
		int version = 0;
		string cache = null;

		/// <summary>
		/// read 클래스
		/// </summary>
		/// <param name="filename">파일이름</param>
		public FSStreamReader(string filename)
		{
			FSPrivilegeUtil.PrivilegeChecker();

			var fileinfo1 = new FileInfo(filename + ".1");
			var fileinfo2 = new FileInfo(filename + ".2");

			//  Failsafe or New
			if (fileinfo1.Exists && fileinfo2.Exists)
			{
				Stream stream1 = null;
				Stream stream2 = null;
				StreamReader reader1 = null;
				StreamReader reader2 = null;
				int ver1 = 0;
				int ver2 = 0;

				try
				{
					using (stream1 = File.Open(filename + ".1", FileMode.Open))
					{
						using (reader1 = new StreamReader(stream1))
						{
							ver1 = int.Parse(reader1.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
						}
					}
				}
				catch (Exception ex)
				{
					FSLogger.ErrorC("Message:%s1", 9999999, 9999999, 9999999, 9999999, 9999999, ex.Message);
					// A copy with an unreadable version line ranks below any readable one.
					ver1 = -1;
				}

				try
				{
					//  자연스럽지 못한 종료로 파일에 값만 있고 Magic 문구가 없다면...
					if (!(ver1 < 0))
					{
						var magic1 = File.ReadLines(filename + ".1").Last();
						if (!magic1.Contains("EOFCOBA"))
						{
							ver1 = -1;  //  마지막 기록이 EOFCOBA가 있는지 확인...
						}
					}
				}
				catch (Exception ex)
				{
					FSLogger.Error(ex);
				}

				try
				{
					using (stream2 = File.Open(filename + ".2", FileMode.Open))
					{
						using (reader2 = new StreamReader(stream2))
						{
							ver2 = int.Parse(reader2.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
						}
					}
				}
				catch (Exception ex)
				{
					FSLogger.ErrorC("Message:%s1", 9999999, 9999999, 9999999, 9999999, 9999999, ex.Message);
					ver2 = -1;
				}

				try
				{
					//  자연스럽지 못한 종료로 파일에 값만 있고 Magic 문구가 없다면...
					if (!(ver2 < 0))
					{
						var magic2 = File.ReadLines(filename + ".2").Last();
						if (!magic2.Contains("EOFCOBA"))
						{
							ver2 = -1;  //  마지막 기록이 EOFCOBA가 있는지 확인...
						}
					}
				}
				catch (Exception ex)
				{
					FSLogger.Error(ex);
				}

				FSLogger.DebugC("Version %d1 / %d2 : %s1", ver1, ver2, 9999999, 9999999, 9999999, filename);

				// Ties and double failures pick ".2", even if neither copy is complete.
				if (ver1 > ver2)
				{
					stream = File.Open(filename + ".1", FileMode.Open);
					version = ver1;
				}
				else
				{
					stream = File.Open(filename + ".2", FileMode.Open);
					version = ver2;
				}
				reader = new StreamReader(stream);

				try
				{
					// Reading the version line here moves the reader past it, so callers see only
					// data.
					version = int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					FSLogger.Error(ex);
				}
			}
			else
			{
				if (fileinfo1.Exists)
				{
					stream = File.Open(filename + ".1", FileMode.Open);
				}
				else if (fileinfo2.Exists)
				{
					stream = File.Open(filename + ".2", FileMode.Open);
				}
				else
				{
					// With no copy at all, File.Open throws FileNotFoundException from the
					// constructor.
					stream = File.Open(filename + ".1", FileMode.Open);
				}
				reader = new StreamReader(stream);

				try
				{
					version = int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					FSLogger.Error(ex);
				}
			}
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
		/// 파일 끝에 도달했는지 확인 (본 프로젝트는 파일의 마지막 부분에 무언가가 쓰여있는 경우가 있기 때문에 이때문에 재정의 하였음..)
		/// </summary>
		/// <returns>true : 끝에 도달</returns>
		public bool EndOfStream()
		{
			var val = reader.EndOfStream;

			if(val)
			{
				return true;
			}
			else
			{
				if(cache != null)
				{
					// A second call without ReadLine would drop the cached line, so it throws
					// instead.
					throw new Exception("Please check whetner this function is called twice");
				}

				cache = reader.ReadLine();

				// The marker line counts as end of data, so callers never receive it.
				if (cache?.Contains("EOFCOBA")==true)
				{
					return true;
				}
				else
				{
					return reader.EndOfStream;
				}
			}


		}

		/// <summary>
		/// 한줄 읽기
		/// </summary>
		/// <returns>한줄 문자열</returns>
		public string ReadLine()
		{
			string str = "";
			// A line read ahead, even an empty one, is returned before reading further.
			if (cache != null)
			{
				str = cache;
				cache = null;
			}
			else
			{
				str = reader.ReadLine();
			}

			if(str?.Contains("EOFCOBA")==true)
			{
				// The marker line comes back as an empty string, not null.
				return "";
			}
			return str;
		}

		/// <summary>
		/// 모든 내용 한번에 읽기 (EOFCOBA 문자열은 삭제함)
		/// </summary>
		/// <returns>파일의 문자열</returns>
		public string ReadToEnd()
		{
			string str = reader.ReadToEnd();
			// Removes every occurrence, including any inside the data itself.
			str=str.Replace("EOFCOBA", "");
			return str;
		}

		/// <summary>
		/// 안전하게 파일을 자원해재
		/// </summary>
		public void Dispose()
		{
			reader?.Dispose();
			stream?.Dispose();
			Dispose(true);

			GC.SuppressFinalize(this);
		}
	}
}
