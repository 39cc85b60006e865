/*
 * Downloads a URL into a file by way of a temporary "_ing" file. A watchdog task runs beside the
 * transfer and cancels a shared token source when the network drops, the time limit passes or the
 * caller cancels. A per-path job list rejects a second concurrent download of the same target, and
 * the finally block releases the path. The read loop slows itself while BackgroundState is set.
 * The temp file is renamed to the target only after the stream ends and, when Content-Length is
 * known, its size matches.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Tizen.Network.Connection;

namespace Tizen.TV.Service.Ambient.Util
{
	/// <summary>
	/// Downloader.
	/// </summary>
	public sealed class Downloader
	{
		/// <summary>
		/// A single job list shared by every download, since Instance is the only object the
		/// private constructor allows.
		/// </summary>
		JobList jl = new JobList();
		private class JobList
		{
			/// <summary>
			/// Returns false when v is already listed and otherwise adds it; the test and the add
			/// share one lock, so two callers cannot both succeed for the same path.
			/// </summary>
			public bool CheckIn(string v)
			{
				lock (obj)
				{
					if (list.Exists((a) => { return a == v; })) return false;
					else list.Add(v);
				}
				return true;
			}

			/// <summary>
			/// Removes every entry equal to v; an absent value is a no-op.
			/// </summary>
			public void CheckOut(string v)
			{
				lock (obj)
				{
					list.RemoveAll((a) => { return (a == v); });
				}
			}

			object obj = new object();
			List<string> list = new List<string>();
		}

		public static Downloader Instance { get; } = new Downloader();
		/// <summary>
		/// Gets or sets a value indicating whether this Downloader process in background state.
		/// This is as same as 'application background state'.
		/// </summary>
		/// <value><c>true</c> if background state; otherwise, <c>false</c>.</value>
		public bool BackgroundState
		{
			get
			{
				return flagBackground;
			}

			set
			{
				Log.Error(DEFINE.COMMON.LOG_TAG, "SET " + value.ToString());
				flagBackground = value;
			}
		}

		/// <summary>
		/// Downloads the file async.
		/// </summary>
		/// <returns>The file async.</returns>
		/// <param name="url">URL.</param>
		/// <param name="targetPath">Target path.</param>
		/// <param name="ct">Ct.</param>
		public async Task DownloadFileAsync(string url, string targetPath, CancellationToken ct = default(CancellationToken))
		{
			// Uses the default limit TIMEOUT_DOWNLOAD, which is 30 minutes.
			await DownloadFileAsync(url, targetPath, DEFINE.COMMON.TIMEOUT_DOWNLOAD , ct).ConfigureAwait(false);
		}

		/// <summary>
		/// Downloads the file async.
		/// </summary>
		/// <returns>The file async.</returns>
		/// <param name="url">URL.</param>
		/// <param name="targetPath">Target path.</param>
		/// <param name="timeoutv">Timeoutv.</param>
		/// <param name="ctxx">Ctxx.</param>
		public async Task DownloadFileAsync(string url, string targetPath, long timeoutv, CancellationToken ctxx = default(CancellationToken))
		{
			Log.Error(DEFINE.COMMON.LOG_TAG, "url : " + url + " / targetPath : " + targetPath + " timeout " + timeoutv);
			// An existing target counts as finished without any size or content check.
			if (File.Exists(targetPath))
			{
				Log.Error(DEFINE.COMMON.LOG_TAG, "already downloaded " + targetPath);
				return;
			}
			string tempPath = targetPath + "_ing";

			// This runs before the try, so a rejected call never reaches the finally block and
			// cannot check out the running download's entry.
			if( jl.CheckIn(targetPath) == false )
			{
				throw new AleadyWorkingException("already working " + targetPath);
			}
		
			// The caller's token, the watchdog and the finally block all cancel this one source,
			// and every step of the transfer watches its token.
			var cts = new CancellationTokenSource();
			ctxx.Register(() =>
			{
				Log.Error(DEFINE.COMMON.LOG_TAG, "can");
				cts.Cancel();
			},
						  useSynchronizationContext: false);

			// The watchdog polls once a second against a limit measured from its own start. With
			// 1800000 it cancels 30 minutes after the call, transfer time included. Its Task.Delay
			// throws when the finally block cancels cts, which ends the loop.
			var run = Task.Run(async () => {
				try
				{
					long st = GetTickMs();
					Log.Error(DEFINE.COMMON.LOG_TAG, "Run Task for Network Connection / time : " + st);
					while (true)
					{
						ConnectionItem ci = ConnectionManager.CurrentConnection;
						if (ci.Type == ConnectionType.Disconnected || ci.State != ConnectionState.Connected)
						{
							Log.Error(DEFINE.COMMON.LOG_TAG, "NET!" + ci.Type + " " + ci.State);
							cts.Cancel();
							break;
						}
						if( (GetTickMs() - st) > (timeoutv) ) {
							Log.Error(DEFINE.COMMON.LOG_TAG, "timeout! " + (GetTickMs() - st));
							cts.Cancel();
							break;
						}
						await Task.Delay(1000, cts.Token).ConfigureAwait(false);
					}
				}
				catch (TaskCanceledException ex)
				{
					Log.Error(DEFINE.COMMON.LOG_TAG, "Canceled Network Connection Task");
				}
				catch (Exception e)
				{
					Log.Error(DEFINE.COMMON.LOG_TAG, e.ToString());
				}
			});

			try
			{ 
				Log.Error(DEFINE.COMMON.LOG_TAG, "create Directory : " + targetPath);
				Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
				// Clears a temp file left by an earlier attempt; File.Delete does not throw when
				// the file is absent.
				File.Delete(tempPath);

				cts.Token.ThrowIfCancellationRequested();

				using (var httpClient = new HttpClient())
				{
					httpClient.Timeout = TimeSpan.FromMilliseconds(timeoutv);
					Log.Error(DEFINE.COMMON.LOG_TAG, string.Format("HttpClient Timeout {0}", httpClient.Timeout));
					// ResponseHeadersRead returns once the headers arrive, so the body is streamed
					// in chunks instead of being buffered whole.
					using (HttpResponseMessage response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cts.Token).ConfigureAwait(false))
					{
						// A missing Content-Length (e.g. chunked transfer) is kept as -1, meaning
						// the length is unknown.
						long contentLength = response.Content.Headers.ContentLength ?? -1;
						long takes = 0;
						
						cts.Token.ThrowIfCancellationRequested();

						Log.Error(DEFINE.COMMON.LOG_TAG, string.Format("contentLength : {0}", contentLength));
						using (Stream streamWrite = File.Open(tempPath, FileMode.Create))
						{
							Log.Error(DEFINE.COMMON.LOG_TAG, "tempPath file opened");
							using (Stream streamRead = await response.Content.ReadAsStreamAsync())
							{
								long st = GetTickMs();
								long lastTake = 0;
								byte[] buffer = new byte[64 * 1024];
								long totalBytesRead = 0;
								int currProg = 0;
								int bytesRead = 0;

								Log.Error(DEFINE.COMMON.LOG_TAG, string.Format("GetTickMs() : {0}", TimeSpan.FromMilliseconds(st)));
								// Passing cts.Token lets the watchdog interrupt a read that is
								// blocked.
								while ((bytesRead = await streamRead.ReadAsync(buffer, 0, buffer.Length, cts.Token)) != 0)
								{
									cts.Token.ThrowIfCancellationRequested();

									streamWrite.Write(buffer, 0, bytesRead);
									totalBytesRead += bytesRead;
									takes = GetTickMs() - st;

									// sleep performance in case of background downloading
									if ((lastTake / 10000) != (takes / 10000))
									{
										lastTake = takes;
										currProg = (int)((totalBytesRead * 100) / contentLength);
										Log.Error(DEFINE.COMMON.LOG_TAG, flagBackground + " " + currProg + "% ev/" + tempPath);
										if (flagBackground)
										{
											Log.Error(DEFINE.COMMON.LOG_TAG, "sleep 1.5 sec (every 10 sec)" + tempPath);
											Task.Delay(1500).Wait();
										}
									}

									// sleep performance in case of background downloading
									if (flagBackground)
									{
										Task.Delay(1).Wait();
									}
								}

								Log.Error(DEFINE.COMMON.LOG_TAG, "StreamWriteFlush");
								streamWrite.Flush();
							}

							// The temp file is only moved into place when its size equals
							// Content-Length, if the server sent one.
							if (contentLength >= 0 && !CheckFileCompletion(tempPath, contentLength))
							{
								throw new Exception("not comp h" + tempPath);
							}

							// In here, we succeeded to download a file
							Log.Error(DEFINE.COMMON.LOG_TAG, "downloaded takes(" + takes + "ms)" + tempPath);
							// A size mismatch above throws before this point, so the move happens
							// only for a complete file.
							File.Move(tempPath, targetPath);
						}
					}
				}
			}
			catch (Exception e)
			{
				// A failure deletes any target file and rethrows the exception to the caller.
				Log.Error(DEFINE.COMMON.LOG_TAG, "download failed : " + url + " " + e.ToString());
				File.Delete(targetPath);
				throw;
			}
			finally
			{
				Log.Error(DEFINE.COMMON.LOG_TAG, "Finally");
				// On success the temp file has already moved, so this delete does nothing.
				// Cancelling cts stops the watchdog, and checking out frees the path for a later
				// call.
				File.Delete(tempPath);
				cts.Cancel();
				jl.CheckOut(targetPath);
			}
		}

		private Downloader()
		{
			Log.Error(DEFINE.COMMON.LOG_TAG, "constructor");
		}

		/// <summary>
		/// Marked volatile so the read loop sees a change made by the setter from another thread
		/// without locking.
		/// </summary>
		private volatile bool flagBackground = false;

		/// <summary>
		/// The file's long length is compared with expectedSize after conversion to double.
		/// </summary>
		private bool CheckFileCompletion(string targetPath, double expectedSize)
		{
			try
			{
				if (File.Exists(targetPath))
				{
					FileInfo f = new FileInfo(targetPath);
					Log.Error(DEFINE.COMMON.LOG_TAG, targetPath + " : " + f.Length + " / " + expectedSize);
					if (f.Length == expectedSize)
					{
						return true;
					}
				}
			}
			catch (Exception e)
			{
				Log.Error(DEFINE.COMMON.LOG_TAG, e.Message);
			}
			return false;
		}

		/// <summary>
		/// DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds; 12345678 ticks
		/// become 1234 ms.
		/// </summary>
		private long GetTickMs()
		{
			return DateTime.Now.Ticks / 1000 / 10;
		}
	}
}
