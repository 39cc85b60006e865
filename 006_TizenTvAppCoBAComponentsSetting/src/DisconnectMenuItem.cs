/*
 * Menu entry for a connected Bluetooth headset that asks for confirmation before disconnecting.
 * Selecting it reports the selection and opens a two-button box, where only the disconnect button
 * has a callback. That callback calls the Bluetooth audio API, logs the outcome and sends it
 * through FSEventManager to ShowResultMessageBox. The handler then shows a one-button box whose
 * text depends on whether the disconnect succeeded.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Network.BluetoothDevice;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class DisconnectMenuItem : CompSettingMenuBase
    {
        /// <summary>
        /// Name shown in the confirmation and success texts; it is set once by the constructor.
        /// </summary>
        string deviceName;
        Element parent;

        public DisconnectMenuItem(Element parent, string deviceName)
        {
            this.parent = parent;
            this.ID = "Disconnect";
            this.deviceName = deviceName;
        }

        public override void Update()
        {
            Title = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISCONNECT_HEADER);
        }

        public override string VoiceMenuCommandSid()
        {
            return "COM_TV_SID_DISCONNECT";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);

            ShowConfirmMessageBox();
        }

        void ShowConfirmMessageBox()
        {
            string disconnectButtonText = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISCONNECT_HEADER);
            string cancelButtonText = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.CANCEL_BUTTON);
            // Button order matters: index 0 is Disconnect and index 1 is Cancel. Cancel has no
            // callback, so choosing it disconnects nothing.
            List<MessageBox.Button> buttons = new List<MessageBox.Button> {
                new MessageBox.Button(disconnectButtonText, OnDisConnectButtonSelected),
                new MessageBox.Button(cancelButtonText, null)
            };

            string title = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISCONNECT_HEADER);
            string contents = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISCONNECT_TITLE_DYNAMIC);
            // If the localized template is missing, a fixed placeholder is logged and shown
            // instead. Otherwise the template is formatted with deviceName as its first argument.
            if (string.IsNullOrEmpty(contents))
            {
                FSLogger.ErrorC("DisconnectContents does not exist");
                contents = "DisconnectContents Does Not Exist";
            }
            else
            {
                contents = string.Format(contents, deviceName);
            }

            // focusButtonIndex 1 puts the initial focus on the Cancel button.
            MessageBox confirmMessageBox = new MessageBox(
                title,
                contents,
                buttons,
                focusButtonIndex: 1);
            confirmMessageBox.Show();
        }

        void OnDisConnectButtonSelected()
        {
            bool result = DisconnectDevice();

            FSLogger.DebugC("OnDisConnectButtonSelected result: %s1", result ? "T" : "F");

            // The result travels as the event object's parameter. ShowResultMessageBox reads it
            // back as the first element of an object array, so both sides must agree on that
            // shape.
            FSEventManager.Send(ShowResultMessageBox, new FSEventManager.Object(this, result));
        }

        bool DisconnectDevice()
        {
            FSLogger.DebugC("DisconnectDevice");

            bool result = false;

            // Any exception from creating BluetoothAudio or from the disconnect call is logged and
            // reported as false. The result becomes true only if the call returns normally.
            try
            {
                BluetoothAudio speakerManager = new BluetoothAudio();
                speakerManager.DisconnectLastBluetoothSpeakers();
                result = true;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return result;
        }

        void ShowResultMessageBox(FSEventManager.Object obj)
        {
            // The cast throws if param is not an object array whose first element is a bool.
            bool result = (bool)((object[])obj.param)[0];

            FSLogger.DebugC("Result: %s1", result ? "T" : "F");

            string okButtonText = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.OK_BUTTON);
            List<MessageBox.Button> buttons = new List<MessageBox.Button> {
                new MessageBox.Button(okButtonText, null)
            };

            string title = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISCONNECT_HEADER);

            MessageBox messageBox = new MessageBox(
                title,
                ContentsText(result),
                buttons,
                focusButtonIndex: 0);
            messageBox.Show();
        }

        string ContentsText(bool result)
        {
            // The success text is formatted with deviceName, while the failure text is used as-is,
            // with no name.
            if (result)
            {
                return string.Format(ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISCONNECT_REQUEST_SUCCESS), deviceName);
            }
            else
                return ResourceSoundOutput.Text(ResourceSoundOutput.TextType.DISCONNECT_REQUEST_FAIL);
        }
    }
}
