/*
 * Keeps one client WebSocket connection to a Channel's server, sends text requests over it and
 * passes each received text message back to that Channel through its internal callback.
 * SetConnectAsync and SetDisconnect take the same one-slot semaphore, so a connect and a
 * disconnect cannot overlap. A successful connect starts StartListen in the background; it reads
 * messages until the socket leaves the Open state or the peer sends Close, and then calls
 * SetDisconnect. Two small locks guard the Connected and StartListening flags, which other threads
 * read through IsConnected and IsStartListening.
 */
namespace SmartView
{
	using System;
	using System.Text;
	using System.Threading;
	using System.IO;
	using System.Threading.Tasks;
	using System.Collections.Generic;
	using System.Net.WebSockets;
	using Tizen;

	/// <summary>
	/// Proxy WebSocket Class
	/// </summary>
	public class ProxyWebSocket
	{
		//Tag for writing on DLOG
		private const string LogTag = "smartviewsdk-api";

		/// <summary>
		/// Has one slot, so only one SetConnectAsync or SetDisconnect runs at a time; each releases
		/// it in its finally block.
		/// </summary>
		private readonly SemaphoreSlim readLock = new SemaphoreSlim(1, 1);
		/// <summary>
		/// Guards Connected, which is set by OnConnect and OnDisconnect.
		/// </summary>
		private readonly object ThisLock;
		private readonly object ThisLockForStartListen;

		private bool Connected;
		private bool StartListening;
		private const int ReceiveChunkSize = 1024;
		private string ClientAppId;
		static PrivilegeUtil privTest = new PrivilegeUtil();
		private Channel Proxy;
		private Dictionary<int, WaitItem> WaitItems;

		/// <summary>
		/// variable WebSocket
		/// </summary>
		public ClientWebSocket WebSocket = null;

		// IsDisconnecting : Indicates whether SetDisconnect() is already called and not yet finished or not.
		private bool IsDisconnecting = false;

		/// <summary>
		/// Class wait time
		/// </summary>
		class WaitItem
		{
			/// <summary>
			/// Starts unsignaled, so a waiter blocks until Set is called.
			/// </summary>
			public AutoResetEvent AutoEvent = new AutoResetEvent(false);
			public string Ret;
			public int StartTick;
		};

		/// <summary>
		/// Constructor for ProxyWebSocket
		/// </summary>
		/// <param name="proxy">proxy</param>
		public ProxyWebSocket(Channel proxy)
		{
			// The privilege check runs before any field is set up; if it throws
			// MethodAccessException, the error is logged and rethrown, so no object is built.
			try
			{
				Log.Info(LogTag, "WebSocket create");
				privTest.PrivilegeChecker();
				WebSocket = new ClientWebSocket();
				WaitItems = new Dictionary<int, WaitItem>();
				ThisLock = new Object();
				ThisLockForStartListen = new Object();
				Proxy = proxy;
				IsDisconnecting = false;
			}
			catch (MethodAccessException e)
			{
				Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
				throw e;
			}
		}

		internal async Task<bool> SetConnectAsync(int port, string appId)
		{
			await readLock.WaitAsync();

			Log.Info(LogTag, $" {readLock.CurrentCount} tasks can enter the semaphore.");

			try
			{
				Log.Info(LogTag, $" SetConnectAsync  : {WebSocket.State}");
				// Returns early only when the socket is open and the listen loop has also started;
				// an open socket whose listener has stopped is connected again.
				if (WebSocket.State == WebSocketState.Open && IsStartListening())
				{
					Log.Info(LogTag, $" Already connected {ClientAppId} to {port}");
					return true;
				}
				else
				{
					Log.Info(LogTag, $"start  ConnectAsync port({port}) appId({appId})");
					ClientAppId = appId;

					Log.Info(LogTag, "Check WebSocket State and Retry Connect Async");

					// Each pass either returns true for an open socket or ends in the
					// WebSocketException below, which makes Retry try again. A failed ConnectAsync
					// logs its error instead of throwing, so the thrown exception is how a retry
					// happens.
					bool Ret = await Retry(async () =>
					{
						Log.Info(LogTag, "await retry socket state: " + WebSocket.State);
						switch (WebSocket.State)
						{
							case WebSocketState.Open:
								{
									Log.Info(LogTag, "WebSocket is Opened!");
									return true;
								}
							case WebSocketState.None:
							case WebSocketState.CloseSent:
							case WebSocketState.CloseReceived:
							case WebSocketState.Closed:
							case WebSocketState.Aborted:
								{
									Log.Info(LogTag, "WebSocket (Re)try connect!");
									// Abort to dispose SSL/TLS connecion. It's more explicit than Dispose(). It can prevent 'memory leaking' issue.
									// If Dispose/Abort is not called on ClientWebSocket instance, finally SAP work will be failed because of too many TLS connections..
									WebSocket.Abort();
									// A ClientWebSocket cannot connect a second time, so every
									// attempt uses a new instance.
									WebSocket = new ClientWebSocket();
									Log.Info(LogTag, "BEFORE CONNECT ASYNC , Websocket state: " + WebSocket.State);
									// appId is parsed as the server URI.
									await ConnectAsync(appId);
									Log.Info(LogTag, "AFTER CONNECT ASYNC , Websocket state: " + WebSocket.State);
									break;
								}
							case WebSocketState.Connecting:
								{
									Log.Info(LogTag, "WebSocket is connecting");
									await Task.Delay(500);
									break;
								}
							default:
								{
									Log.Info(LogTag, "WebSocket state is wrong");
									break;
								}
						}
						throw new WebSocketException(string.Format(@"Retry Connect : State({0})", WebSocket.State));
					});

					if (Ret)
					{
						Log.Info(LogTag, "before await Task.Run(() => StartListen()), Websocket State: " + WebSocket.State);
						// StartListen runs in the background for the life of the connection.
						_ = Task.Run(() => StartListen());
						Log.Info(LogTag, "end  ConnectAsync");
					}
					else
					{
						Log.Info(LogTag, "ConnectAsync fail, Websocket handle clear");
						WebSocket.Abort();
						WebSocket = new ClientWebSocket();
					}

					return Ret;
				}
			}
			catch (Exception err)
			{
				Log.Info(LogTag, $@"Connected exception : {err.GetType()}, {err.Message}");
				// Any exception other than those Retry handles ends up here; the caller gets
				// false, and the semaphore is still released in the finally block.
				return false;
			}
			finally
			{
				readLock.Release();
				Log.Info(LogTag, " Release semaphore");
			}
		}

		internal bool IsStartListening()
		{
			bool isStartListening = false;
			lock (ThisLockForStartListen)
			{
				isStartListening = StartListening;
			}
			return isStartListening;
		}

		/// <summary>
		/// To check whether the connection is connected
		/// </summary>
		/// <returns> true/false</returns>
		public bool IsConnected()
		{
			// Reports the Connected flag, not WebSocket.State, so it changes only through
			// OnConnect or OnDisconnect.
			bool ret = false;

			try
			{
				Log.Info(LogTag, "Before  ThisLock, WebSocket.State: " + WebSocket?.State);
				lock (ThisLock)
				{
					Log.Info(LogTag, "Inside This Lock");
					ret = Connected;
				}
				Log.Info(LogTag, "After  ThisLock, WebSocket.State: " + WebSocket?.State);
			}
			catch (MethodAccessException e)
			{
				Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
				throw e;
			}

			return ret;
		}

		/// <summary>
		/// To set Disconnect by Websocket
		/// </summary>
		/// <privilege>
		/// http://tizen.org/privilege/internet
		/// </privilege>
		internal async void SetDisconnect()
		{
			// This check comes before the semaphore wait, so a second call made while a disconnect
			// is still running returns at once. StartListen calls this method without awaiting it.
			if (IsDisconnecting)
			{
				Log.Info(LogTag, "SetDisconnect() is already called and not finished yet.");
				return;
			}

			await readLock.WaitAsync();

			IsDisconnecting = true;

			Log.Info(LogTag, $" {readLock.CurrentCount} tasks can enter the semaphore.");

			try
			{
				// Pending wait entries are dropped before the socket is closed.
				WaitItems.Clear();

				if (IsConnected())
				{
					Log.Info(LogTag, "Disconnect Websocket instance");
					OnDisconnect();
					// The Connected flag is cleared before the close handshake, so IsConnected
					// already reports false while CloseAsync is running.
					await WebSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
					WebSocket.Dispose();
				}
			}
			catch (MethodAccessException e)
			{
				Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
				if (IsConnected())
				{
					OnDisconnect();
					WebSocket.Dispose();
				}
				throw e;
			}
			catch (Exception err)
			{
				Log.Info(LogTag, $@"SetDisconnect exception : {err.GetType()}, {err.Message}");
				if (IsConnected())
				{
					OnDisconnect();
					WebSocket.Dispose();
				}
			}
			finally
			{
				IsDisconnecting = false;
				readLock.Release();
				Log.Info(LogTag, " Release semaphore");
			}
		}

		private void SetIsConnected(bool connected)
		{
			Log.Info(LogTag, "Before SetIsConnected.ThisLock, WebSocket.State: " + WebSocket?.State);
			lock (ThisLock)
			{
				Log.Info(LogTag, "Inside This Lock");
				Connected = connected;
			}
			Log.Info(LogTag, "After SetIsConnected.ThisLock, WebSocket.State: " + WebSocket?.State);
		}

		/// <summary>
		/// Nofity when disconnect on ProxyWebSocket
		/// </summary>
		private void OnDisconnect()
		{
			Log.Info(LogTag, "OnDisConnect");
			SetIsConnected(false);
		}

		/// <summary>
		/// Nofity when been connected on ProxyWebSocket
		/// </summary>
		private void OnConnect()
		{
			Log.Info(LogTag, "OnConnect");
			SetIsConnected(true);
		}

		private async Task ConnectAsync(string UriStr)
		{
			try
			{
				Log.Info(LogTag, "serverUri is " + UriStr);
				Uri ServerUri = new Uri(UriStr);

				Log.Info(LogTag, "ConnectAsync with 5 secs timeout");
				// adding timeout to ConnectAsync. Useful for case when TV is not in network. Otherwise connect function stuck for 21s.
				CancellationTokenSource source = new CancellationTokenSource();
				// The token cancels the connect after 8000 ms, so a server that cannot be reached
				// does not block the retry loop.
				source.CancelAfter(8000);
				await WebSocket.ConnectAsync(ServerUri, source.Token);
				source.Dispose();

				Log.Info(LogTag, "ConnectAsync done. Call OnConnect()");
				OnConnect();
			}
			catch (Exception err)
			{
				Log.Info(LogTag, $@"Websocket ConnectAsync Exception {err.HResult} = {err.Message}");
			}
		}

		/// <summary>
		/// Retries only on WebSocketException; other exceptions reach the caller. i runs from 0 to
		/// 10 and the loop stops after the attempt made when i is 10, so func runs at most 11 times
		/// before false is returned.
		/// </summary>
		internal async Task<bool> Retry(Func<Task<bool>> func)
		{
			int i = 0;

			while (true)
			{
				try
				{
					Log.Info(LogTag, "before return await func() ");
					return await func();
				}
				catch (WebSocketException exc)
				{
					Log.Info(LogTag, $@"Retry after attempt #{i} failed with {exc.Message}, value i" + i);
				}

				if (i >= 10)
				{
					return false;
				}

				i++;
			}
		}

		private void SetIsStartListening(bool startListening)
		{
			lock (ThisLockForStartListen)
			{
				Log.Info(LogTag, "startlistening: " + startListening);
				StartListening = startListening;
				Log.Info(LogTag, "WebSocket.State: " + WebSocket?.State);
			}
		}

		private async Task StartListen()
		{
			Log.Info(LogTag, "StartListen");
			byte[] Buffer = new byte[ReceiveChunkSize];
			try
			{
				// Each pass of this loop reads one whole message, which may arrive in several
				// frames.
				while (WebSocket.State == WebSocketState.Open)
				{
					var StringResult = new StringBuilder();
					// A new decoder for each message keeps a split character from one message out
					// of the next.
					Decoder Utf8Decoder = Encoding.UTF8.GetDecoder();
					SetIsStartListening(true);
					WebSocketReceiveResult Result;
					do
					{
						Result = await WebSocket.ReceiveAsync(new ArraySegment<byte>(Buffer), CancellationToken.None);
						if (Result.MessageType == WebSocketMessageType.Close)
						{
							Log.Info(LogTag, "StartListen closed");
							SetIsStartListening(false);
							// Not awaited: SetDisconnect is async void and runs on its own.
							SetDisconnect();
							return;
						}

						Log.Info(LogTag, "WebSocket.State: " + WebSocket.State);

						// Each chunk is decoded as soon as it arrives, using only the Count bytes
						// that were filled; bytes of a split character are kept for the next chunk.
						char[] Chars = new char[Utf8Decoder.GetCharCount(Buffer, 0, Result.Count, Result.EndOfMessage)];
						int CharCount = Utf8Decoder.GetChars(Buffer, 0, Result.Count, Chars, 0, Result.EndOfMessage);
						StringResult.Append(Chars, 0, CharCount);
					} while (!Result.EndOfMessage);

					Log.Info(LogTag, "OnMessage on Startlisten");
					OnMessage(StringResult.ToString());
				}
				// The socket left the Open state without a Close frame, so only the flag is
				// cleared here.
				SetIsStartListening(false);
			}
			catch (Exception err)
			{
				Log.Info(LogTag, $@"exception : {err.GetType()}, {err.Message}");
				SetIsStartListening(false);
				// A receive error counts as a lost connection and is handled like a Close frame.
				SetDisconnect();
			}
		}

		private async Task SendMessageAsyncInternal(string message)
		{
			Log.Info(LogTag, "sending message " + message);

			// Throws when the socket is null or not open, so the send is never tried on a dead
			// connection.
			if (WebSocket?.State != WebSocketState.Open)
			{
				throw new WebSocketException("Connection is not open.");
			}

			await WebSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None);
			Log.Info(LogTag, "End function " + message);
		}

		internal async Task SendMessageAsync(object data)
		{
			try
			{
				Log.Info(LogTag, "SendMessageAsync start");
				RequestAsyncData AsyncData = (RequestAsyncData)data;

				string Output = "";
				// Output is assigned by SendMessage through its out parameter on a pool thread; it
				// is read only after the task has been awaited.
				Task<bool> WaitAsyncTask = Task.Run(() => SendMessage(AsyncData.RequestType, AsyncData.Request, out Output));

				await WaitAsyncTask;
				ProxyCallback callback = AsyncData.Callback;

				if (callback != null)
				{
					Log.Info(LogTag, "call callback");
					// The callback gets the output string along with the caller's own UserData.
					callback(Output, AsyncData.UserData);
				}

				Log.Info(LogTag, "SendMessageAsync end ");
			}
			catch (Exception err)
			{
				// A bad cast of data and errors from the callback are both caught here and only
				// logged.
				Log.Info(LogTag, $@"exception : {err.GetType()}, {err.Message}");
			}
		}

		internal bool SendMessage(string requestType, MemoryStream request, out string output)
		{
			output = "";

			Log.Info(LogTag, "SendMessage requestType = " + requestType);
			// false is returned only in this case; once the socket is open, the method returns
			// true.
			if (WebSocket?.State != WebSocketState.Open)
			{
				Log.Info(LogTag, "[SendMessage]Websocket connection is not established.");
				return false;
			}
			try
			{
				// Blocks for up to 10000 ms. A send that takes longer keeps running in the
				// background, and errors thrown during the wait are logged.
				SendMessageAsyncInternal(requestType).Wait(10000);
			}
			catch (Exception e)
			{
				Log.Info(LogTag, $@"exception : {e.GetType()}, {e.Message}");
			}
			return true;
		}

		private static int GetTimeInMs()
		{
			TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
			// The remainder after dividing by 1,000,000,000 stays below int.MaxValue
			// (2,147,483,647). For example, 1,700,000,123,456 ms becomes 123,456.
			int ret = (int)(timeSpan.TotalMilliseconds % 1000000000);
			return ret;
		}

		private void OnMessage(string response)
		{
			Log.Info(LogTag, "OnMessage");
			Log.Info(LogTag, "response : " + response);
			// Null and empty messages are dropped here and never reach the Channel.
			if (response == null)
			{
				Log.Info(LogTag, "response is null");
				return;
			}
			else if (response.CompareTo("") == 0)
			{
				Log.Info(LogTag, "response is empty");
				return;
			}
			else if (Proxy != null)
			{
				Log.Info(LogTag, "Unknown message");
				// Every non-empty message goes to the Channel as an OnMessage callback.
				Proxy.CallInternalCallback(ProxyCallbackTypes.ProxyCallbackOnMessage, response);
			}
		}

		private void OnError()
		{
			Log.Info(LogTag, "OnError");
			if (Proxy != null)
			{
				// Passes the fixed text "error" to the Channel.
				Proxy.CallInternalCallback(ProxyCallbackTypes.ProxyCallbackOnError, "error");
			}
		}
	}
}
