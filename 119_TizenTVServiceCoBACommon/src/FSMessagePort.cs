/*
 * Wraps a Tizen message port that listens under a given name, or under one built from the process
 * ID. If the first Listen attempt fails, a dedicated thread posts a low-priority retry through
 * FSEventManager every 500 ms until a Listen succeeds, then stops. Callers attach or detach
 * receive handlers and send bundles to a remote application's port.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.Messages;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Message port
    /// </summary>
    public class FSMessagePort
    {
        /// <summary>
        /// Gets name
        /// </summary>
        public string Name { get; protected set; }
        private MessagePort messagePort;

        private static readonly int TIMER_CHECK = 500;
        private bool done = false;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"> In case of null, create PID</param>
        public FSMessagePort(string name = null)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            if (null == name)
            {
                using (Process currentProcess = Process.GetCurrentProcess())
                {
                    // For example, process 1234 listens as FS/PID/1234.
                    name = string.Format("FS/PID/{0}", currentProcess.Id);
                }
            }
            Name = name;
            FSLogger.DebugC("Constructor : name %s1", name);

            // set trusted false at TV
            messagePort = new MessagePort(name, false);
            // OnTimer returns true only when listening failed, and only then is the retry thread
            // started.
            if (OnTimer())
            {
                Thread t = new Thread(sm_Main);
                t.Start();
            }
        }

        /// <summary>
        /// OnTimer function
        /// </summary>
        /// <returns></returns>
        private bool OnTimer()
        {
            // Returns false once the port is listening, whether it already was or Listen just
            // succeeded; an exception from Listen returns true so the caller keeps retrying.
            using (new CheckTime("FSMessageport:" + Name))
            {
                try
                {
                    FSLogger.DebugC("messagePort.Listening:%s1", messagePort.Listening ? "T" : "F");
                    if (!messagePort.Listening)
                    {
                        messagePort.Listen();
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC("MESSAGE:%s1", ex.Message);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called through FSEventManager; a successful listen sets done, which ends the polling
        /// loop in sm_Main.
        /// </summary>
        private void sm_CbCheck(FSEventManager.Object obj)
        {
            if (!OnTimer())
            {
                done = true;
            }
        }
        private void sm_Main()
        {
            FSThread.SetName("MsgPort." + Name);
            // Each pass sleeps before posting, so the first retry comes 500 ms after construction;
            // done is set only by sm_CbCheck.
            while (!done)
            {
                Thread.Sleep(TIMER_CHECK);
                FSEventManager.Send(sm_CbCheck, new FSEventManager.Object(this), FSEventManager.Priority.Low);
            }
        }

        /// <summary>
        /// Register OnMessageReceived
        /// </summary>
        /// <param name="messageReceivedCallback"></param>
        public void RegisterOnMessageReceived(EventHandler<MessageReceivedEventArgs> messageReceivedCallback)
        {
            messagePort.MessageReceived += messageReceivedCallback;
        }

        /// <summary>
        /// Unregister OnMessageReceived
        /// </summary>
        /// <param name="messageReceivedCallback"></param>
        public void UnregisterOnMessageReceived(EventHandler<MessageReceivedEventArgs> messageReceivedCallback)
        {
            messagePort.MessageReceived -= messageReceivedCallback;
        }

        /// <summary>
        /// Send message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="remoteAppId"></param>
        /// <param name="remotePortName"></param>
        public void SendMessage(Bundle message, string remoteAppId, string remotePortName)
        {
            // The final false sends without the trusted flag, matching the untrusted port created
            // in the constructor.
            messagePort.Send(message, remoteAppId, remotePortName, false);
        }
    }
}
