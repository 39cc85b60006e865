/*
 * Keeps one shared connection to a remote voice application over a Tizen message port and passes
 * strings both ways. Init stores the callback, application id and version, opens a local port that
 * listens, and then sends a register message. Each incoming bundle is reduced to its command and
 * data strings and handed to the callback. Each outgoing message is a bundle holding command,
 * data, data length and version. If the encoded bundle is longer than the limit, its data is split
 * into a front and a rear half, sent as partial results, and each half is split again while it is
 * still too long. Clear sends unregister and then closes the port.
 */
using System;
using Tizen.Applications;
using Tizen.Applications.Messages;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class MessageHandler
    {
        /// <summary>
        /// Gets the command and data strings read from each incoming bundle; when the bundle itself
        /// is null, both stay empty strings.
        /// </summary>
        public delegate void ReceivedCallback(string command, string data);

        private MessagePort _messagePort = null;
        private ReceivedCallback _callback = null;
        private string _applicationId = string.Empty;
        private string _version = string.Empty;

        // ---------------------------------------------------
        // Communication Protocol for VIF app
        // ---------------------------------------------------
        // The application sends VIF app "register" message to
        // add its id into the list of applications using commands.

        private string remoteAppId= "com.quavilor.tv.vif";
        /// <summary>
        /// The same name is used for the local listening port and as the remote port name passed to
        /// Send.
        /// </summary>
        private string portName = "com.port.vif.voiceinteraction";
        private readonly string REGISTER = "register";
        private readonly string UNREGISTER = "unregister";
        private readonly string COMMAND = "command";
        private readonly string DATA = "strData";
        /// <summary>
        /// Holds the length of the whole payload; partial messages copy the original value, so
        /// every fragment reports the full length.
        /// </summary>
        private readonly string DATA_LENGTH = "totalDataLength";
        private readonly string VERSION = "sdkVersion";
        private readonly string PARTIAL_RESULT = "partial_result";
        /// <summary>
        /// Compared against the length of the encoded bundle string, not against the raw data
        /// length.
        /// </summary>
        private readonly int MAX_MESSAGE_SIZE = 12288;

        /// <summary>
        /// All public static methods go through this single instance, so the callback, port and ids
        /// are shared by the whole process.
        /// </summary>
        private static MessageHandler _instance = null;

        private static string logTag = "VIHandler";

        private enum PartialMessage { FRONT, REAR };

        private MessageHandler()
        {
        }

        private static MessageHandler GetInstance()
        {
            if (_instance == null)
            {
                _instance = new MessageHandler();
            }
            return _instance;
        }

        /// <summary>
        /// The port must exist before registering, because SendMessage throws when there is no
        /// port. A second call replaces the callback, id and version, keeps the existing port and
        /// sends register again.
        /// </summary>
        public static void Init(ReceivedCallback callback, string applicationId, string version)
        {
            MessageHandler instance = GetInstance();
            instance._callback = callback;
            instance._applicationId = applicationId;
            instance._version = version;
            instance.CreateMessagePort();
            instance.SendRegisterMessage();
        }

        ~MessageHandler()
        {
            ClearMessagePort();
        }

        /// <summary>
        /// Before Init or after a failed port creation, the unregister send throws
        /// InvalidOperationException. That exception is only logged, and ClearMessagePort is
        /// skipped.
        /// </summary>
        public static void Clear()
        {
            MessageHandler instance = GetInstance();
            try
            {
                instance.SendUnregisterMessage();
                instance.ClearMessagePort();
            }
            catch (Exception e)
            {
                Log.Info(logTag, e.Message);
            }
        }

        /// <summary>
        /// Callers see InvalidOperationException if Init has not created a port or Clear has
        /// removed it, since nothing here catches it.
        /// </summary>
        public static void Send(string command, string strData)
        {
            MessageHandler instance = GetInstance();
            instance.SendMessage(command, strData);
        }

        /// <summary>
        /// Errors from reading the bundle or from the callback are logged here, so they do not
        /// leave the MessageReceived handler.
        /// </summary>
        private void MessageReceivedCallback(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                string command = GetCommandFromMessage(e);
                string data = GetDataFromMessage(e);

                if(_callback != null)
                {
                    _callback(command, data);
                }
            }
            catch(Exception exception)
            {
                Log.Info(logTag, exception.Message);
            }
        }

        private void CreateMessagePort()
        {
            if (_messagePort != null)
            {
                return;
            }
            try
            {
                // The false argument makes the port non-trusted. On any failure the partly set-up
                // port is torn down, so a later Init can try again from scratch.
                _messagePort = new MessagePort(portName, false);
                _messagePort.MessageReceived += MessageReceivedCallback;
                _messagePort.Listen();
            }
            catch (Exception e)
            {
                Log.Error(logTag, e.Message);
                ClearMessagePort();
            }
        }

        private void ClearMessagePort()
        {
            if(_messagePort == null)
            {
                return;
            }

            try
            {
                _messagePort.StopListening();
                _messagePort.MessageReceived -= MessageReceivedCallback;
            }
            catch(Exception e)
            {
                Log.Info(logTag, e.Message);
            }

            // Runs outside the try, so the port is released and nulled even if StopListening or
            // the unsubscribe throws.
            _messagePort.Dispose();
            _messagePort = null;
        }

        private void SendRegisterMessage()
        {
            SendMessage(REGISTER, _applicationId);
        }

        private void SendUnregisterMessage()
        {
            SendMessage(UNREGISTER, _applicationId);
        }

        private void BuildMessage(ref Bundle msg, string command, string strData)
        {
            if (msg == null)
            {
                throw new ArgumentException("Invalid Bundle");
            }

            msg.AddItem(COMMAND, command);
            msg.AddItem(DATA, strData);
            msg.AddItem(DATA_LENGTH, strData.Length.ToString());
            msg.AddItem(VERSION, _version);
        }

        /// <summary>
        /// Used only for partial messages: totalDataLength is the original payload's length, not
        /// the fragment's.
        /// </summary>
        private void BuildMessage(ref Bundle msg, string command, string strData, string totalDataLength)
        {
            if (msg == null)
            {
                throw new ArgumentException("Invalid Bundle");
            }

            msg.AddItem(COMMAND, command);
            msg.AddItem(DATA, strData);
            msg.AddItem(DATA_LENGTH, totalDataLength);
            msg.AddItem(VERSION, _version);
        }

        private void SendMessage(string command, string strData)
        {
            if (_messagePort == null)
            {
                throw new System.InvalidOperationException("Message port is not ready");
            }

            Bundle msg = new Bundle();
            try
            {
                BuildMessage(ref msg, command, strData);
            }
            catch (Exception e)
            {
                Log.Error(logTag, e.Message);
            }

            SendMessage(msg);
            msg.Dispose();
        }

        private void SendMessage(Bundle message)
        {
            try
            {
                // The size is checked on the encoded form, which includes the keys and the other
                // items, not just strData.
                string encodedMessage = message.Encode();
                Log.Info(logTag, "The size of message is (" + encodedMessage.Length.ToString() + ")");

                if (encodedMessage.Length > MAX_MESSAGE_SIZE)
                {
                    throw new System.ArgumentOutOfRangeException("The size of message (" + encodedMessage.Length.ToString() + ") has exceeded it's maximum");
                }

                // With no port this send is silently skipped, even after the size check has
                // passed.
                _messagePort?.Send(message, remoteAppId, portName);
            }
            catch(System.ArgumentOutOfRangeException e)
            {
                Log.Info(logTag, e.Message);
                // Splitting starts only on ArgumentOutOfRangeException, as thrown by the size
                // check above. Any other exception is logged and the message is dropped.
                SendPartialMessage(in message);
            }
            catch(Exception e)
            {
                Log.Error(logTag, e.Message);
            }
        }

        /// <summary>
        /// The front is sent before the rear. Each half goes back through SendMessage(Bundle), so
        /// an oversized half is halved again, and the pieces still leave in front-to-back order.
        /// </summary>
        private void SendPartialMessage(in Bundle message)
        {
            SendFrontMessage(in message);
            SendRearMessage(in message);
        }

        private void SendFrontMessage(in Bundle message)
        {
            Bundle partialMessage = new Bundle();
            BuildPartialMessage(in message, ref partialMessage, PartialMessage.FRONT);

            SendMessage(partialMessage);
            partialMessage.Dispose();
            partialMessage = null;
        }

        private void SendRearMessage(in Bundle message)
        {
            Bundle partialMessage = new Bundle();
            BuildPartialMessage(in message, ref partialMessage, PartialMessage.REAR);

            SendMessage(partialMessage);
            partialMessage.Dispose();
            partialMessage = null;
        }

        private void BuildPartialMessage(in Bundle message, ref Bundle partialMessage, PartialMessage partialType)
        {
            string totalDataLength = message.GetItem<string>(DATA_LENGTH);
            string strData = message.GetItem<string>(DATA);
            int strData_half_length = strData.Length / 2;
            // The split point is rounded down to a multiple of 12. For example, 10000 characters
            // give 5000, and 5000 - 5000 % 12 = 4992, so the front holds 4992 characters and the
            // rear holds 5008.
            strData_half_length -= strData_half_length % 12;

            string selectedStrData = "";

            if(partialType == PartialMessage.FRONT)
            {
                selectedStrData = strData.Substring(0, strData_half_length);
            }
            else
            {
                selectedStrData = strData.Substring(strData_half_length);
            }

            // The fragment's command becomes partial_result, so the original command is not
            // carried in partial messages.
            BuildMessage(ref partialMessage, PARTIAL_RESULT, selectedStrData, totalDataLength);
        }

        private string GetCommandFromMessage(MessageReceivedEventArgs e)
        {
            string command = string.Empty;
            if(e.Message != null)
            {
                e.Message.TryGetItem(COMMAND, out command);
            }
            return command;
        }

        private string GetDataFromMessage(MessageReceivedEventArgs e)
        {
            string data = string.Empty;
            if (e.Message != null)
            {
                e.Message.TryGetItem(DATA, out data);
            }
            return data;
        }
    }
}
