/*
 * Tells another local process, over the Unix domain socket at /tmp/dboosock, to boost or restore
 * this app by its process id. One shared instance caches the process id and endpoint when it is
 * built, and each Send call opens its own connection on a background task.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class FSBoostSocket
    {
        /// <summary>
        /// Single shared instance, created by the first GetInstance call and reused by every later
        /// call.
        /// </summary>
        private static FSBoostSocket instance;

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
        int processId = -1;

        /// <summary>
        /// The process id is read once here, so every later message carries the same id.
        /// </summary>
        internal FSBoostSocket()
        {
            using (Process me = Process.GetCurrentProcess())
            {
                processId = me.Id;
                FSLogger.Debug(string.Format("process Id[{0}]", processId));
            }
            endPoint = new UnixDomainSocketEndPoint(DBOOSTERSOCK);
        }

        internal void Send(bool boost)
        {
            // The connect and send run on a thread-pool task, so the caller returns at once and
            // never sees the result. Any exception, such as a missing socket file, is caught below
            // and only logged.
            Task.Run(() =>
            {
                try
                {
                    using (Socket socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.IP))
                    {
                        string message = "";
                        if (boost)
                        {
                            message = "appBoostPid:" + processId;
                        }
                        else
                        {
                            message = "appRestorePid:" + processId;
                        }

                        FSLogger.Info("Send message - " + message);


                        socket.Connect(endPoint);
                        // The 64-byte buffer starts zeroed and the text is copied over its front.
                        // Sending Length + 1 bytes adds the zero after the text as a terminator.
                        // For example, pid 1234 gives "appBoostPid:1234", which is 16 characters,
                        // so 17 bytes are sent.
                        byte[] msgs = new byte[64];
                        Array.Copy(Encoding.Default.GetBytes(message), msgs, Math.Min(64, message.Length));
                        socket.Send(msgs, (message.Length + 1), SocketFlags.None);
                        socket.Close();
                    }
                }
                catch (Exception e )
                {
                    FSLogger.Error(e);
                }
            });
        }

    }
}
