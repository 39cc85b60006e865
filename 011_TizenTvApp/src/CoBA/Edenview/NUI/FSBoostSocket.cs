/*
 * Sends boost or restore requests for the current process to a local Unix domain socket. One
 * shared instance captures the process id and endpoint once, and each Send call connects afresh on
 * a background task, writes a short text message and logs any failure instead of throwing.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class FSBoostSocket
    {
        private static FSBoostSocket instance = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on later calls.
        /// </summary>
        internal static FSBoostSocket GetInstance()
        {
            if (instance == null) 
            {
                instance = new FSBoostSocket(); 
            }
            return instance;
        }

        private readonly string DBOOSTERSOCK = "/tmp/dboosock";
        private EndPoint endPoint = null;
        private int processId = -1;

        internal FSBoostSocket()
        {
            using (System.Diagnostics.Process process = Process.GetCurrentProcess())
            {
                processId = process.Id;
                FSLogger.DebugC("process Id[[%d1]", processId);
            }
            endPoint = new UnixDomainSocketEndPoint(DBOOSTERSOCK);
        }

        internal void Send(bool boost)
        {
            // Runs on the thread pool so the caller does not wait for the connection, so separate
            // calls may arrive in any order.
            System.Threading.Tasks.Task.Run(() => 
            {
                try
                {
                    using (Socket socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.IP))
                    {
                        string message = "";
                        if (boost == true)
                        {
                            message = "appBoostPid:" + processId.ToString();
                        }
                        else
                        {
                            message = "appRestorePid:" + processId.ToString();
                        }

                        FSLogger.InfoC("Send message - %s1", message);
                        socket.Connect(endPoint);
                        byte[] buff = new byte[64];
                        Array.Copy(Encoding.Default.GetBytes(message), buff, Math.Min(64, message.Length));
                        // The buffer starts zero-filled, so sending Length + 1 bytes adds a
                        // trailing zero byte: "appBoostPid:1234" has 16 characters and sends 17
                        // bytes.
                        socket.Send(buff, message.Length + 1, SocketFlags.None);
                        socket.Close();
                    }
                }
                catch(Exception e)
                {
                    FSLogger.Error(e);
                }
            });
        }
    }
}
