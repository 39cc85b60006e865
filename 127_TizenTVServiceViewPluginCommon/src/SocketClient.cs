/*
 * Sends JSON event messages over a Unix-domain stream socket to a socket file under the target
 * app's directory, and for focus requests reads back a candidate component id. Both entry points
 * validate input, poll until the socket file exists, serialize a RequestSocketData to ASCII JSON
 * and hand it to Send. Send connects, retries refused or unavailable connections, writes the bytes
 * and, for WantToFocus only, reads one reply. Focus queries pass through a lock so only one runs
 * at a time, while selection sends are not locked. Socket and platform exceptions are caught and
 * logged, so callers only ever see a bool.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.Socket;
using Tizen.System;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class SocketClient : Singleton<SocketClient>
    {
        /// <summary>
        /// Makes concurrent focus queries wait, possibly through the endpoint polling (about 5 s)
        /// plus the 5 s receive timeout of the query in progress.
        /// </summary>
        private readonly object wantToFocusLock = new object();

        /// <summary>
        /// Returns true only when the app replied with a non-blank candidateId, which is then in
        /// compID. On failure compID is "" if Send was never reached, otherwise null.
        /// </summary>
        public bool GetWantToFocusID(string bpAppID, out string compID)
        {
            FSLogger.DebugC("Event: %s1 bpAppID: %s2", SocketEvent.WantToFocus, bpAppID);
            lock (wantToFocusLock)
            {
                return SocketWantToFocus(bpAppID, out compID);
            }
        }

        public bool SendOnSelected(string UID, string bpAppID, string componentID)
        {
            FSLogger.DebugC("SendOnSelected UID: %s1 bpAppID: %s2, componentID : %s3", UID, bpAppID, componentID);
            // UID is rejected when blank or whitespace, but bpAppID only when null or empty.
            if (string.IsNullOrWhiteSpace(UID))
            {
                FSLogger.ErrorC("UID is null or empty.");
                return false;
            }
            if (string.IsNullOrEmpty(bpAppID))
            {
                FSLogger.ErrorC("bpAppID is null or empty.");
                return false;
            }

            try
            {
                // May block for up to 50 polls of 100 ms while waiting for the app's socket file
                // to appear.
                string endPointPath = GetSocketEndPointPath(bpAppID);
                if (string.IsNullOrEmpty(endPointPath))
                {
                    FSLogger.ErrorC("%s1. No endPontPath", bpAppID);
                    return false;
                }

                RequestSocketData requestData = new RequestSocketData();
                requestData.eventType = SocketEvent.OnSelected.ToString();
                requestData.uid = UID;
                requestData.componentId = componentID;
                // The enum is sent as its numeric value, so a remote type whose value is 2 is sent
                // as "2".
                requestData.remoteType = ((int)KeyChecker.GetInstance().LastInputRemoteType).ToString();

                string jsonRequestData = global::System.Text.Json.JsonSerializer.Serialize(requestData);
                // Encoding.ASCII replaces any non-ASCII character in the JSON with '?'.
                byte[] socketMessage = Encoding.ASCII.GetBytes(jsonRequestData);
                // For OnSelected, Send retries a refused connection up to 100 times with a 100 ms
                // sleep, so this call can take about 10 s.
                bool ret = Send(SocketEvent.OnSelected, socketMessage, endPointPath, bpAppID);
                if (ret == true)
                {
                    using (new CheckTime("ResourceSetCpuInheritance: " + bpAppID))
                    {
                        // Runs only after Send reported that bytes were written. A failed send
                        // skips it and returns false.
                        Resource.ResourceSetCpuInheritance(0, bpAppID, 500);
                    }

                    return true;
                }
            }
            catch (PlatformNotSupportedException pe)
            {
                FSLogger.ErrorC("%s1 - %s2", bpAppID, pe.Message);
            }
            catch (SocketException soe)
            {
                FSLogger.ErrorC("[SocketException] Message:: %s1", soe.Message);
                FSLogger.ErrorC("[SocketException] ErrorCode: %d1, SocketErrorCode: %s1", soe.ErrorCode, soe.SocketErrorCode);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            // Reached when the endpoint is found but the send fails, or when any exception was
            // logged above.
            return false;
        }

        private bool SocketWantToFocus(string bpAppID, out string compID)
        {
            // Early returns leave compID as "". Once Send is called, it resets compID to null
            // before attempting anything.
            compID = "";
            if (string.IsNullOrEmpty(bpAppID))
            {
                FSLogger.ErrorC("bpAppID is null or empty.");
                return false;
            }

            FSLogger.DebugC("ResourceSetCpuInheritance: %s1", bpAppID);
            // Runs before the endpoint lookup, so it happens even when no socket file is ever
            // found.
            Resource.ResourceSetCpuInheritance(0, bpAppID, 500);

            try
            {
                string endPointPath = GetSocketEndPointPath(bpAppID);
                if (string.IsNullOrEmpty(endPointPath))
                {
                    FSLogger.ErrorC("%s1. No endPontPath", bpAppID);
                    return false;
                }
                RequestSocketData requestData = new RequestSocketData();
                requestData.eventType = SocketEvent.WantToFocus.ToString();
                // Only eventType is set. No uid, component or remote type accompanies a focus
                // request.
                string jsonRequestData = global::System.Text.Json.JsonSerializer.Serialize(requestData);
                byte[] socketMessage = Encoding.ASCII.GetBytes(jsonRequestData);
                // WantToFocus gets a single connect attempt, and it counts as success only if a
                // usable reply is read.
                return Send(SocketEvent.WantToFocus, socketMessage, endPointPath, bpAppID, out compID);
            }
            catch (PlatformNotSupportedException pe)
            {
                FSLogger.ErrorC("%s1 - %s2", bpAppID, pe.Message);
            }
            catch (SocketException soe)
            {
                FSLogger.ErrorC("[SocketException] Message:: %s1", soe.Message);
                FSLogger.ErrorC("[SocketException] ErrorCode: %d1, SocketErrorCode: %s1", soe.ErrorCode, soe.SocketErrorCode);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return false;
        }

        private bool Send(SocketEvent socketEvent, byte[] message, string endPointPath, string bpAppID)
        {
            // Overload for events that need no reply; the received result is discarded.
            return Send(socketEvent, message, endPointPath, bpAppID, out var result);
        }

        private bool Send(SocketEvent socketEvent, byte[] message, string endPointPath, string bpAppID, out string result)
        {
            result = null;
            bool ret = false;

            using (new CheckTime(string.Format("[{0}] {1}", socketEvent, bpAppID)))
            {
                // Created before the loop and replaced after each retryable connect failure, so
                // every retry uses a fresh socket.
                global::System.Net.Sockets.Socket socket = new global::System.Net.Sockets.Socket(global::System.Net.Sockets.AddressFamily.Unix, global::System.Net.Sockets.SocketType.Stream, global::System.Net.Sockets.ProtocolType.IP);
                try
                {
                    int retryCount = 0;
                    // Example: for WantToFocus, maxCount is 1. A refused connect sleeps 100 ms,
                    // retryCount becomes 1, the loop ends and false is returned. Other events get
                    // up to 100 attempts.
                    int maxCount = socketEvent == SocketEvent.WantToFocus ? 1 : 100;
                    while (retryCount < maxCount)
                    {
                        try
                        {
                            EndPoint endPoint = CreateUnixDomainSocketEndPoint(endPointPath);
                            socket.Connect(endPoint);
                            if (!socket.Connected)
                            {
                                FSLogger.ErrorC("%s1 is not connected", endPointPath);
                                return false;
                            }

                            int size = socket.Send(message, message.Length, global::System.Net.Sockets.SocketFlags.None);
                            // Success needs at least one byte written. For OnSelected, the loop
                            // stops here without reading any reply.
                            if (size > 0)
                            {
                                ret = true;
                                if (socketEvent == SocketEvent.WantToFocus)
                                {
                                    ReturnSocketData returnSocketData;
                                    // The reply must parse, must not deserialize to null, and must
                                    // carry a non-blank candidateId. Otherwise ret is reset to
                                    // false, although the message was sent.
                                    if (OnReceivedData(socket, out returnSocketData)
                                        && returnSocketData != null
                                        && !string.IsNullOrWhiteSpace(returnSocketData.candidateId))
                                    {
                                        result = returnSocketData.candidateId;
                                        FSLogger.ErrorC("result(candidateId) : %s1", result);
                                    }
                                    else
                                    {
                                        ret = false;
                                    }
                                }
                                break;
                            }
                        }
                        catch (SocketException soe)
                        {
                            // Only refused and address-not-available errors are retried, which
                            // covers a listener that is not yet accepting. Any other socket error
                            // closes the socket and propagates to the caller's catch.
                            if (soe.SocketErrorCode == global::System.Net.Sockets.SocketError.ConnectionRefused || soe.SocketErrorCode == global::System.Net.Sockets.SocketError.AddressNotAvailable)
                            {
                                FSLogger.DebugC("[%d1/%d2] Retry. %s1", retryCount, maxCount, soe.SocketErrorCode);

                                Thread.Sleep(100);
                                socket.Close();
                                socket = new global::System.Net.Sockets.Socket(global::System.Net.Sockets.AddressFamily.Unix, global::System.Net.Sockets.SocketType.Stream, global::System.Net.Sockets.ProtocolType.IP);
                            }
                            else
                            {
                                socket.Close();
                                throw soe;
                            }
                        }
                        retryCount++;
                    }
                    // Reached after a successful break or after retries run out. The finally block
                    // still disposes the socket when an exception escapes.
                    socket.Close();
                }
                finally
                {
                    socket.Dispose();
                }
            }
            return ret;
        }


        private bool OnReceivedData(global::System.Net.Sockets.Socket socket, out ReturnSocketData returnSocketData)
        {
            returnSocketData = null;
            try
            {
                // A single Receive into 1024 bytes reads the reply. A longer reply is cut off and
                // would likely fail JSON parsing, and the unused zero bytes are trimmed below.
                byte[] buffer = new byte[1024];
                // A reply that does not arrive within 5 s makes Receive throw. The catch turns
                // that into a false result.
                socket.ReceiveTimeout = 5000;
                socket.Receive(buffer);
                string response = Encoding.ASCII.GetString(buffer);
                response = response.Trim('\0').Trim();
                // A reply of the JSON literal null yields a null object, which is why Send also
                // checks for null.
                returnSocketData = global::System.Text.Json.JsonSerializer.Deserialize<ReturnSocketData>(response);
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message);
                return false;
            }
            return true;
        }

        private string GetSocketEndPointPath(string bpAppID)
        {
            string socketEndPoint = "";
            //For more stability
            int retryCount = 1;
            int maxCount = 50;
            while (retryCount <= maxCount)
            {
                socketEndPoint = CheckSocketEndPointPath(bpAppID);
                if (string.IsNullOrEmpty(socketEndPoint))
                {
                    FSLogger.DebugC("[%d1/%d2] %s1 No socket endpoint path", retryCount, maxCount, bpAppID);
                    Thread.Sleep(100); // Not success, check again
                    retryCount++;
                    continue;
                }
                break;
            }

            return socketEndPoint;
        }

        private string CheckSocketEndPointPath(string bpAppID)
        {
            // The path depends only on bpAppID, so every event for the same app targets the same
            // socket file.
            string endPointPath = string.Format("/home/owner/apps_rw/{0}/shared/trusted/home.sock", bpAppID);
            if (!global::System.IO.File.Exists(endPointPath))
            {
                FSLogger.InfoC("%s1 has no socket endpoint path", bpAppID);
                return "";
            }
            else
                return endPointPath;
        }

        private static EndPoint CreateUnixDomainSocketEndPoint(string endPoint)
        {
            // Looks for the type first in the assembly that defines Socket, then in System.Core,
            // so it works on runtimes that place it in either one.
            Type type = typeof(global::System.Net.Sockets.Socket).Assembly.GetType("System.Net.Sockets.UnixDomainSocketEndPoint")
                        ?? Type.GetType("System.Net.Sockets.UnixDomainSocketEndPoint, System.Core");

            if (type == null)
            {
                // Callers catch this exception separately and log it with the app id.
                throw new PlatformNotSupportedException("Current process is not running a compatible .NET runtime.");
            }

            // Uses the constructor that takes the socket file path as a string.
            ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(string) });
            return (EndPoint)constructor.Invoke(new object[] { endPoint });
        }
    }
}
