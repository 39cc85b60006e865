/*
 * Runs a Unix domain socket server on a background thread that takes selection requests from
 * another process. Initialize starts the thread while no listening socket exists. Start binds the
 * socket at the shared path, then accepts one connection at a time, reads one JSON message from
 * each and passes it to DoSelectAction. DoSelectAction records the remote type and asks
 * EntityCache to select the UID. If selection fails and the UID maps to a component, it raises the
 * not-found handler and sends an OnSelectedDone IPC message with the UID. serverSocket is the
 * shared state: it is set once binding succeeds and cleared when the loop ends or the object is
 * finalized.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Net.Sockets;
using System.Text;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Net;
using System.Threading;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using System.Globalization;
using CustomIPC = Tizen.TV.Service.CoBA.Common.CustomIPC;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    public class SocketServer : Singleton<SocketServer>
    {
        /// <summary>
        /// Null until CreateUnixSocket binds on the worker thread, and reset to null when the
        /// accept loop exits, which lets a later Initialize call start a new server.
        /// </summary>
        private Socket serverSocket = null;
        /// <summary>
        /// GetSocketFilePath appends this file name directly to DB.PATH_SHARED_TRUSTED.
        /// </summary>
        private readonly string endPointFile = "home.sock";

        public void Initialize()
        {
            FSLogger.DebugC("Initialize. Socket[%s1]", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999
                , serverSocket == null ? "null" : "running");

            // A non-null socket means a server thread has already bound and is listening, so
            // nothing more is started.
            if (serverSocket == null)
            {
                // A background thread: the service ends when its application does.
                var thread = new Thread(() => Start()) { IsBackground = true };
                thread.Start();
            }
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the instance, and releases the listening
        /// socket if one is still held.
        /// </summary>
        ~SocketServer()
        {
            FSLogger.DebugC("", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);

            CloseSocket();
        }

        private void Start()
        {
            FSLogger.DebugC("Start", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);

            try
            {
                // Setup errors are not caught by the inner handler, so a failed bind ends the
                // server through the outer catch.
                CreateUnixSocket();

                while (true)
                {
                    try
                    {
                        //wait receive request
                        OnClientDataReceived();
                    }
                    catch (SocketException e) when (e.SocketErrorCode == SocketError.ConnectionReset || e.SocketErrorCode == SocketError.ConnectionAborted)
                    {
                        // A client that drops its connection loses only its own request; the loop
                        // goes on accepting.
                        FSLogger.Exception(e);
                    }
                }
            }
            catch (Exception e)
            {
                // Any other exception, including one from Accept, leaves the loop and stops the
                // server until Initialize is called again.
                FSLogger.Exception(e);
            }
            finally
            {
                FSLogger.DebugC("END", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);

                // Clearing the field here is what lets Initialize start a fresh thread later.
                serverSocket?.Close();
                serverSocket?.Dispose();
                serverSocket = null;
            }
        }

        private void CreateUnixSocket()
        {
            if (serverSocket == null)
            {
                Socket listenSocket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.IP);

                //delete if exist
                string socketFilePath = GetSocketFilePath();
                // Binding a Unix domain socket fails if its file already exists, so a file left by
                // an earlier run is removed first.
                if (File.Exists(socketFilePath))
                {
                    FSLogger.DebugC("unlink exist file", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);
                    File.Delete(socketFilePath);
                }

                FSLogger.ErrorC("%s1 - path:%s2", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, DB.PACKAGE_NAME, socketFilePath);

                EndPoint endPoint = CreateEndPoint(socketFilePath);
                listenSocket.Bind(endPoint);
                // Up to 5 pending connections can queue while one request is being handled.
                listenSocket.Listen(5);

                // Assigned only after Bind and Listen succeed, so a failed setup leaves the field
                // null.
                serverSocket = listenSocket;
            }
        }

        private void CloseSocket()
        {
            FSLogger.DebugC("", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);

            if (serverSocket != null)
            {
                FSLogger.DebugC("dispose serverSocket", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);
                serverSocket.Close();
                serverSocket.Dispose();
                serverSocket = null;
            }
        }

        private string GetSocketFilePath()
        {
            // Plain concatenation with no separator added, so the prefix must end with one; for
            // example "/dir/" gives "/dir/home.sock".
            return DB.PATH_SHARED_TRUSTED + endPointFile;
        }

        private EndPoint CreateEndPoint(string endPoint)
        {
            // The endpoint type is looked up by reflection, first in the assembly that defines
            // Socket and then in System.Core; if neither has it, PlatformNotSupportedException is
            // thrown.
            Type udsEndPointType = typeof(Socket).Assembly.GetType("System.Net.Sockets.UnixDomainSocketEndPoint") ??
                Type.GetType("System.Net.Sockets.UnixDomainSocketEndPoint, System.Core");
            if (udsEndPointType == null)
            {
                throw new PlatformNotSupportedException(
                    "Current process is not running a compatible .NET runtime.");
            }

            // The constructor that takes a string receives the socket file path.
            var ctor = udsEndPointType.GetConstructor(new[] { typeof(string) });
            return (EndPoint)ctor.Invoke(new object[] { endPoint });
        }

        private void OnClientDataReceived()
        {
            FSLogger.DebugC("", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);

            // Accept blocks until a client connects. The using block closes the client socket
            // after one message, so each connection carries one request.
            using (Socket clientSocket = serverSocket.Accept() as Socket)
            {
                FSLogger.DebugC("Accept!", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999);

                //receive
                byte[] buffers = new byte[1024];
                // A single Receive of at most 1024 bytes. A longer message, or one split over
                // several sends, is seen only as far as this first read, and unused buffer bytes
                // stay zero.
                clientSocket.Receive(buffers);

                //read data
                string str = Encoding.ASCII.GetString(buffers);
                StringBuilder strRead = new StringBuilder();
                strRead.Append(str.Trim('\0'));
                DoSelectAction(str);
            }
        }

        private void DoSelectAction(string data)
        {
            try
            {
                //parse info
                JObject json = JObject.Parse(data);
                // Both the UID and the remote type are required (the view's SocketClient sends a
                // RequestSocketData: "uid", "remoteType"). A message missing either is logged and ignored.
                if (json == null || json["uid"] == null || json["remoteType"] == null)
                {
                    FSLogger.ErrorC("Received data is invalid. %s1", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, json != null ? json.ToString() : null);
                    return;
                }

                var UID = json["uid"].ToString();
                var remoteType = json["remoteType"].ToString();

                FSLogger.DebugC("Receive Selected param1: %s1", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, UID);
                FSLogger.DebugC("RemoteType: %s1", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, remoteType);

                // The remote type is stored globally before selection, so it changes even when
                // selection fails. NumberStyles.Any accepts forms such as " 2 ", giving
                // (RemoteType)2. Non-numeric text throws and ends handling through the catch.
                RemoteUtil.remoteType = (RemoteType)int.Parse(remoteType, NumberStyles.Any, CultureInfo.InvariantCulture);
                // When OnSelected returns true nothing more happens here. A false result leads to
                // the not-found path, which needs a non-empty component ID for the UID.
                if (EntityCache.GetInstance().OnSelected(UID) == false)
                {
                    string componentID = EntityCache.GetInstance().GetEntityComponentID(UID);
                    if (!string.IsNullOrEmpty(componentID))
                    {
                        FSLogger.InfoC("UID (%s1) / Component ID (%s2)", FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, FSLogger.Param9999999, UID, componentID);
                        // The handler is optional; when it is null, only the IPC reply is sent.
                        EntityCache.GetInstance().NotFoundEntityHandler?.Invoke(componentID);
                        // The lambda builds a Bundle holding the UID, sends OnSelectedDone over
                        // IPC and disposes the bundle after Send returns.
                        FSEventManager.Send<FSEventManager.Object>(o =>
                        {
                            using (Tizen.Applications.Bundle send = new Tizen.Applications.Bundle())
                            {
                                send.AddItem("UID", UID.ToString());
                                IPCProxy.GetInstance().Send("OnSelectedDone", send);
                            }
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from handling one message are logged here, so they never reach the accept
                // loop.
                FSLogger.Error(e);
            }
        }
    }
}
