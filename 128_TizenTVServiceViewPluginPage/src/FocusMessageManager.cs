/*
 * Exchanges focus-handoff messages with other applications over a local message port. Each message
 * travels as a bundle with "message" and "param" items, and incoming ones are raised through
 * FocusMessageEvent. Start and Stop toggle listening on the port opened in the constructor.
 * SendMessage pings the target with CheckPing and sends only if both the app and its same-named
 * port are running. Outgoing FocusToApp messages carry a sequence number kept in a vconf key and
 * mirrored in LastFocusToAppCount. Incoming FocusToApp messages with a lower number are dropped
 * unless the counter appears to have wrapped.
 */
using System;
using System.Globalization;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class FocusMessageManager
    {
        /// <summary>
        /// Each member is sent as its ToString() name and matched on receipt with nameof, so
        /// renaming a member changes what goes over the port.
        /// </summary>
        public enum MessageType
        {
            FocusToApp,
            FocusToAppReceived,
            FocusToAppFinished,
            CloseWithoutFocus,
            OpenWithoutFocus,
            AttachApp,
            DetachApp,
            OnStateChanged,
            KeyEvent,
            // Names the Edenview presentation (072 with 011's src/CoBA) uses.
            COMMAND,
            FOCUSED,
            FOCUSIN,
            FOCUSOUT,
            FocusTransfer,
            NOTFOCUSED,
        }

        public event EventHandler<FocuseMessageEventArgs> FocusMessageEvent;

        private readonly MessagePort messagePort;
        /// <summary>
        /// This name is used for both the local port and the remote port, so a peer must register a
        /// port with this exact name.
        /// </summary>
        private readonly string messagePortName = "NewHomeFocusMessage";
        /// <summary>
        /// This vconf key holds the last issued FocusToApp sequence number, and it is read and
        /// incremented on every FocusToApp send.
        /// </summary>
        private readonly string vconfKeySyncCount = "memory/eden/focus_to_app_sync_count";

        /// <summary>
        /// Holds the last sequence number this instance issued. It is 0 until the first FocusToApp
        /// send and is reset to 0 after a vconf read failure. Incoming FocusToApp numbers are
        /// compared against it.
        /// </summary>
        private int LastFocusToAppCount = 0;

        public FocusMessageManager()
        {
            // The handler is attached here, before Start calls Listen, so it is in place for the
            // first message that arrives.
            messagePort = new MessagePort(messagePortName, false);
            messagePort.MessageReceived += OnMessageRecieved;
        }

        /// <summary>
        /// Listens only if the port is not already listening. Any exception is logged and not
        /// rethrown.
        /// </summary>
        public void Start()
        {
            try
            {
                if (messagePort.Listening == false)
                {
                    messagePort.Listen();
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        public void Stop()
        {
            try
            {
                if (messagePort.Listening == true)
                {
                    messagePort.StopListening();
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// When the ping fails, nothing is sent and only an error is logged. Exceptions are logged
        /// and swallowed, so the caller gets no failure signal. An empty param is still added as an
        /// item.
        /// </summary>
        public void SendMessage(string applicationID, MessageType message, string param = "")
        {
            try
            {
                if (CheckPing(applicationID))
                {
                    using (Bundle bundle = new Bundle())
                    {
                        bundle.AddItem("message", message.ToString());
                        bundle.AddItem("param", param);

                        string syncCountStr = null;
                        // Only FocusToApp advances the counter. For example, if the key holds 41,
                        // the bundle gets syncCount "42" and the key becomes 42. If the vconf read
                        // fails, "0" is sent.
                        if (message == MessageType.FocusToApp)
                        {
                            syncCountStr = GetFocusToAppSyncCount().ToString();
                            bundle.AddItem("syncCount", syncCountStr);
                        }
                        messagePort.Send(bundle, applicationID, messagePortName);
                        FSLogger.InfoC("[%s1] [--> %s2] %s3 : %s4", s1: syncCountStr, s2: applicationID, s3: message.GetEnumName(), s4: param);
                    }
                }
                else
                {
                    FSLogger.ErrorC("[Please launch %s1] %s2 : %s3", s1: applicationID, s2: message.GetEnumName(), s3: param);
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[--> %s1] %s2 : %s3", s1: applicationID, s2: message.GetEnumName(), s3: param);
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Returns true only when the application manager reports the app running and its port
        /// named messagePortName is running. The temporary RemotePort is disposed on every path,
        /// and any exception counts as a failed ping.
        /// </summary>
        public bool CheckPing(string applicationID)
        {
            RemotePort rp = null;
            try
            {
                using (CheckTime checkTime = new CheckTime("Create RemotePort"))
                {
                    rp = new RemotePort(applicationID, messagePortName, false);
                    if (ApplicationManager.IsRunning(applicationID) && (rp?.IsRunning()).GetValueOrDefault())
                    {
                        FSLogger.InfoC("[Success PING --> %s1", s1: applicationID);
                        rp?.Dispose();
                        return true;
                    }
                    else
                    {
                        FSLogger.ErrorC("[Fail PING --> %s1", s1: applicationID);
                        rp?.Dispose();
                        return false;
                    }
                }
            }
            catch
            {
                FSLogger.ErrorC("[Fail PING --> %s1", s1: applicationID);
                rp?.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Bundles without a "message" item are only logged. A missing param stays null and is
        /// passed through to the event args as null.
        /// </summary>
        private void OnMessageRecieved(object sender, MessageReceivedEventArgs e)
        {
            if (e.Message.TryGetItem("message", out string message))
            {
                e.Message.TryGetItem("param", out string param);
                e.Message.TryGetItem("syncCount", out string syncCountStr);

                if( e.Remote == null) {
                    FSLogger.DebugC("[%d1][%s1] [e.Remote is null -->] %s2 : %s3", d1: LastFocusToAppCount, s1: syncCountStr, s2: message, s3: param);
                }
                else {
                    FSLogger.DebugC("[%d1][%s1] [%s2 -->] %s3 : %s4", d1: LastFocusToAppCount, s1: syncCountStr, s2: e.Remote.AppId, s3: message, s4: param);
                }

                if (message == nameof(MessageType.FocusToApp))
                {
                    // A FocusToApp message with no syncCount, or one that does not parse, is
                    // always forwarded. Only a parsed number can cause the message to be dropped.
                    if (!string.IsNullOrEmpty(syncCountStr) && int.TryParse(syncCountStr, NumberStyles.Any, CultureInfo.InvariantCulture, out int syncCount))
                    {
                        if (!IsValidFocusToAppMessage(syncCount))
                        {
                            return;
                        }
                    }
                }

                // ApplicationId is null when the sender's remote info is missing.
                FocuseMessageEventArgs focuseMessageEventArgs = new FocuseMessageEventArgs
                {
                    Message = message,
                    ApplicationId = e.Remote?.AppId,
                    Param = param
                };

                FocusMessageEvent?.Invoke(this, focuseMessageEventArgs);
            }
            else
            {
                if( e.Remote == null ) {
                    FSLogger.DebugC("e.Remote == null -> message is not exist");
                }
                else {
                    FSLogger.DebugC("%s1 -> message is not exist", s1: e.Remote.AppId);
                }
            }
        }

        /// <summary>
        /// Reads the counter, adds one, writes it back and records the result in
        /// LastFocusToAppCount. A stored int.MaxValue is reset to 0 first, so the next number is 1
        /// instead of overflowing. A failed read returns 0.
        /// </summary>
        private int GetFocusToAppSyncCount()
        {
            int syncCount;
            int ret = Vconf.GetInt(vconfKeySyncCount, out syncCount);
            if (ret == 0)
            {
                if (syncCount >= int.MaxValue) {
                    syncCount = 0;
                }
                int newSyncCount = syncCount + 1;
                LastFocusToAppCount = newSyncCount;
                ret = Vconf.SetInt(vconfKeySyncCount, newSyncCount);
                return newSyncCount;
            }
            else
            {
                FSLogger.ErrorC("vconf fail");
                LastFocusToAppCount = 0;
                return 0;
            }
        }

        /// <summary>
        /// Accepts the message when syncCount is at least the last count; for example, last 5 with
        /// incoming 5 or 7 passes. If the last count is above 2147483637 (within ten of
        /// int.MaxValue) and the incoming count is below 10, the counter is treated as wrapped:
        /// last 2147483640 with incoming 1 passes, while last 8 with incoming 3 is rejected.
        /// </summary>
        private bool IsValidFocusToAppMessage(int syncCount)
        {
            if (LastFocusToAppCount <= syncCount)
            {
                return true; // current message is valid
            }
            else
            {
                if (LastFocusToAppCount > 2147483637 && syncCount < 10 )
                {
                    return true; // last time overflow
                }
                else
                {
                    FSLogger.ErrorC("ignore! %d1 > %d2", LastFocusToAppCount, syncCount);
                    return false;
                }
            }
        }
    }
}
