/*
 * Wraps a Tizen MessagePort that other apps can send Bundles to, and keeps trying to start
 * listening until it succeeds. The constructor names the port and tries Listen once through
 * OnTimer. Only if that attempt fails does it start a background thread that posts a retry to
 * EventManager every 500 ms. Each retry runs OnTimer and sets done once listening works, which
 * ends the thread's loop. Handlers for incoming messages are attached and detached through the
 * register methods.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.Messages;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class FSMessagePort
    {
        private MessagePort messagePort;
        public string Name { get; protected set; }
        /// <summary>
        /// Retry interval in milliseconds.
        /// </summary>
        private static readonly int TIMER_CHECK = 500;
        /// <summary>
        /// Shared between the retry thread and the EventManager callback; set once the port is
        /// listening.
        /// </summary>
        private bool done = false;

        public FSMessagePort(string name = null)
        {
            using (Process currentProcess = Process.GetCurrentProcess())
            {
                if (name == null)
                {
                    // The default port name is unique per process, for example FS/PID/1234.
                    name = string.Format("FS/PID/{0}", currentProcess.Id);
                }
            }
            Name = name;
            Logger.Debug($"Constructor : name {name}");
            messagePort = new MessagePort(name, false);

            // OnTimer returns true when Listen failed, so the retry thread is started only in that
            // case.
            if (OnTimer())
            {
                var thread = new Thread((unused) => sm_Main());
                thread.Start();
            }
        }

        /// <summary>
        /// Runs one retry on the EventManager side rather than on the sleeping thread.
        /// </summary>
        private void sm_CbCheck(EventManager.Object obj)
        {
            if (false == OnTimer())
            {
                done = true;
            }
        }

        private void sm_Main()
        {
            FSThread.SetName($"MessagePortThread.{Name}");
            while (!done)
            {
                Thread.Sleep(TIMER_CHECK);
                // Posted at low priority, so a busy dispatcher delays retries while this loop
                // keeps posting every 500 ms until done is set.
                EventManager.Send<EventManager.Object>(sm_CbCheck, new EventManager.Object(this, null), EventManager.Priority.Low);
            }
        }

        /// <summary>
        /// Returns false when the port is already listening or Listen succeeds, and true when
        /// Listen throws, which means the caller should try again.
        /// </summary>
        public bool OnTimer()
        {
            using (CheckTime c = new CheckTime($"FSMessageport:{Name}"))
            {
                try
                {
                    Logger.Debug($"messagePort.Listening:{messagePort.Listening}");
                    if (false == messagePort.Listening)
                    {
                        messagePort.Listen();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error($"MESSAGE:{e.Message}");
                    return true;
                }
            }
            return false;
        }

        public void RegisterOnMessageReceived(EventHandler<MessageReceivedEventArgs> messageReceivedCallback)
        {
            messagePort.MessageReceived += messageReceivedCallback;
        }

        public void UnregisterOnMessageReceived(EventHandler<MessageReceivedEventArgs> messageReceivedCallback)
        {
            messagePort.MessageReceived -= messageReceivedCallback;
        }

        public void SendMessage(Bundle message, string remoteAppId, string remotePortName)
        {
            // remoteAppId and remotePortName address the receiving app's port.
            messagePort.Send(message, remoteAppId, remotePortName, false);
        }
    }
}
