/*
 * Shows the app's built-in popups (message boxes, normal toasts and debug toasts) and keeps a list
 * of registered external widgets. Other processes can ask for a popup through the IPC stub:
 * Received turns each request's Bundle into a MessageBox or ToastPopup and passes it to the same
 * public Show methods that local callers use. Those methods post the actual view call to the event
 * loop at UI priority. A message box that arrives while CurrentState.Shown is false is parked in a
 * single slot until CheckDelayedMessageBox runs. InitWidget and DisposeWidget pair up the
 * visibility subscriptions, and button presses on IPC message boxes are reported back to the last
 * requesting process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CNMedia;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.VoiceInteraction;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Implements IReceived so the IPC stub can deliver cross-process calls to Received.
    /// </summary>
    public class WidgetManager : IReceived
    {
        /// <summary>
        /// Kept in registration order; RegisterWidget rejects an entry already in the list, so each
        /// widget appears at most once.
        /// </summary>
        private List<ExternalWidget> listWidget = new List<ExternalWidget>();
        /// <summary>
        /// Holds one pending message box only: a second delayed request replaces the first before
        /// it is ever shown.
        /// </summary>
        private MessageBox delayedMessageBox = null;
        /// <summary>
        /// Cached so that InitWidgetLoader fetches the loader singleton only on its first call.
        /// </summary>
        private WidgetLoader instanceLoader = null;

        /// <summary>
        /// Process name of the most recent IPC ShowMessageBox caller; ButtonHandler sends every
        /// button callback to this process, so a newer request from another process redirects the
        /// callbacks.
        /// </summary>
        private string stubId = null;

        public WidgetManager()
        {
            // Registration happens in the constructor, so every instance receives IPC calls from
            // the moment it is created.
            Singleton<IPC_Stub>.GetInstance().RegisterListener(this);
        }

        public void RegisterWidget(ExternalWidget widget)
        {
            FSLogger.Debug();
            // Contains compares with Equals, so registering an equal widget twice throws instead
            // of adding a duplicate entry.
            if(listWidget.Contains(widget))
                throw new Exception(string.Format("Widget({0}) is already registered in BPI", widget));
            else
                listWidget.Add(widget);
        }

        public void UnregisterWidget(ExternalWidget widget)
        {
            FSLogger.Debug();
            // Unregistering a widget that is not in the list empties the whole list instead of
            // ignoring the call.
            if(!listWidget.Contains(widget))
            {
                FSLogger.Error("Widget isn't registered -> clear all widget list!");
                if(listWidget.Count > 0)
                    listWidget.Clear();
            }
            else listWidget.Remove(widget);
        }

        /// <summary>
        /// Forwards popup visibility changes as a WidgetView view event. It is subscribed in
        /// InitWidget and unsubscribed in DisposeWidget.
        /// </summary>
        internal void ChangeVisible(bool visible, DimType type = DimType.SIMPLE)
        {
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.WidgetView, new ViewEventArgs(visible, type));
        }

        internal void HideExternalWidget()
        {
            // Iterates a copy so that an OnHide handler which registers or unregisters widgets
            // does not modify the list being enumerated.
            List<ExternalWidget> tmpList = new List<ExternalWidget>(listWidget);
            tmpList.ForEach(item => item.OnHide());
        }

        internal void InitWidget()
        {
            // Only these three views report visibility; ToastPopupView and ToastDebugPopupView are
            // not subscribed.
            MessageBoxView.Instance.VisibleChangeHandler += ChangeVisible;
            ToastImagePopupView.Instance.VisibleChangeHandler += ChangeVisible;
            ToastInputTextPopupView.Instance.VisibleChangeHandler += ChangeVisible;
        }

        internal void InitWidgetLoader()
        {
            if (instanceLoader == null)
            {
                // The using block times only the singleton lookup.
                using(new CheckTime("Init WidgetLoader"))
                {
                    instanceLoader = Singleton<WidgetLoader>.GetInstance();
                }
            }
        }

        internal void DisposeWidget()
        {
            // Each handler is removed before its view is disposed, so the disposed view no longer
            // points back at this manager.
            MessageBoxView.Instance.VisibleChangeHandler -= ChangeVisible;
            MessageBoxView.Instance.Dispose();

            ToastPopupView.Instance.Dispose();
            ToastImagePopupView.Instance.VisibleChangeHandler -= ChangeVisible;
            ToastImagePopupView.Instance.Dispose();
            ToastDebugPopupView.Instance.Dispose();
            ToastInputTextPopupView.Instance.VisibleChangeHandler -= ChangeVisible;
            ToastInputTextPopupView.Instance.Dispose();
        }

        public void HideWidget()
        {
            // Only the three subscribed views are hidden here; ordinary and debug toasts are left
            // as they are.
            MessageBoxView.Instance.Hide();
            ToastImagePopupView.Instance.Hide();
            ToastInputTextPopupView.Instance.Hide();

            // Undoes the exit-key registration made when a message box is shown.
            KeyRegistrant.GetInstance().UnregisterExitKey();
        }

        internal void HideAll()
        {
            // Built-in popups are hidden first, then every registered external widget.
            HideWidget();
            HideExternalWidget();
        }


        public void ShowMessageBox(MessageBox msgBox)
        {
            FSLogger.Debug();

            // While not shown, the box is kept for CheckDelayedMessageBox instead of being posted.
            if (CurrentState.Shown)
            {

                // Posted to a later loop iteration at UI priority; the exit key is registered just
                // before the box appears.
                FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object o) =>
                {
                    FSLogger.Debug("next loop");
                    KeyRegistrant.GetInstance().RegisterExitKey();
                    MessageBoxView.Instance.Show(msgBox);
                }, null, FSEventManager.Priority.UI);
            }
            else
            {
                delayedMessageBox = msgBox;
                FSLogger.Info("now not shown. Delay message box");
            }
        }

        public void ShowToastPopup(ToastPopup toastPopup)
        {
            FSLogger.Debug();

            // Toasts skip the CurrentState.Shown check and are always posted.
            FSEventManager.Send<FSEventManager.Object>( (FSEventManager.Object o) =>
            {
                ToastPopupView.Instance.Show(toastPopup);
            }, null, FSEventManager.Priority.UI);
        }

        internal void HideImageToastPopup()
        {
            ToastPopupView.Instance.HideTopLeftToastPopup();
        }

        internal void UpdateImageToastPopup(bool isPartial)
        {
            ToastPopupView.Instance.UpdateImageToastPopup(isPartial);
        }

        public void ShowToastDebugPopup(ToastPopup toastPopup)
        {
            FSLogger.Debug();

            // Outside develop mode nothing is shown and the message only goes to the error log.
            if(FSSystemProperty.IsDevelopMode)
            {
                FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object o) =>
                {
                    // A toast without an image URL uses the plain debug view; one with an image
                    // uses the image toast view.
                    if (toastPopup.ImageUrl() == null)
                    {
                        ToastDebugPopupView.Instance.Show(toastPopup);
                    }
                    else
                    {
                        ToastImagePopupView.Instance.Show(toastPopup);
                    }
                }, null, FSEventManager.Priority.UI);
            }
            else
            {
                //do not show error page
                FSLogger.Debug("It is not develope mode. Do not show error pop up");
                FSLogger.Error("Error msg: %s1", toastPopup.Message());
            }
        }

        public void CheckDelayedMessageBox()
        {
            if (delayedMessageBox != null)
            {
                // Unlike the shown path, this calls the view directly, with no posting and no
                // exit-key registration, then clears the slot so the box is shown once.
                MessageBoxView.Instance.Show(delayedMessageBox);
                delayedMessageBox = null;
            }
        }

        internal void ShowPopupForAppRecorveryAtBoot()
        {
            using (new CheckTime("ShowPopupForAppRecorveryAtBoot"))
            {
                try
                {
                    int perfmode;
                    // The popup appears only when boot mode reads 1 and the marker file exists.
                    // For example, boot mode 0 with the file present shows nothing.
                    FSConfigAdapter.GetInstance().GetConfigInt((FSConfigAdapter.IntKey)FSConfigAdapter.IntKeyInternal.BootMode, out perfmode);
                    bool isFile = System.IO.File.Exists("/tmp/app_recovery_at_boot");
                    FSLogger.Info("perfmode = %d1, isFile = %s1", perfmode, isFile ? "T" : "F");
                    if(perfmode == 1 && isFile)
                    {
                        List<MessageBox.Button> buttonList = new List<MessageBox.Button>
                        {
                            new MessageBox.Button("Check", null)
                        };
                        // One "Check" button with no handler, focused at index 0.
                        var msgBox = new MessageBox("App Recovery Mode Run", "", buttonList, 0, DimType.SIMPLE);
                        ShowMessageBox(msgBox);
                    }
                }
                catch (Exception e)
                {
                    // Config or file errors are logged and swallowed, so boot continues without
                    // the popup.
                    FSLogger.Error(e, "ShowPopupForAppRecorveryAtBoot");
                }
            }
        }

        internal bool IsExternalMangoWidgetExist()
        {
            foreach (ExternalWidget widget in listWidget)
            {
                FSLogger.Debug("%s1", widget.GetType().Name);
                // Matches on the exact type name, so a subclass with another name is not counted;
                // returns at the first match.
                if (widget.GetType().Name == "MangoAuthWidget")
                {
                    FSLogger.Error("mango exists.");
                    return true;
                }
            }
            return false;
        }

        public void Received(string process, string funcName, Tizen.Applications.Bundle data)
        {
            FSLogger.Debug("%s1", funcName);
            // Function names other than these two are ignored silently.
            switch (funcName)
            {
                case "ShowMessageBox":
                    // Recorded before parsing, so the caller's name is kept even if the Bundle
                    // turns out to be malformed.
                    stubId = process;
                    ShowMessageBox(data);
                    break;
                case "ShowToastPopup":
                    ShowToastPopup(data);
                    break;
            }
        }

        private void ButtonHandler()
        {
            // Index and ID are read from the view when the press happens, because one handler is
            // shared by all buttons.
            int selectedButtonIndex = MessageBoxView.Instance.SelectedButtonIndex;
            int currMsgBoxID = MessageBoxView.Instance.CurrentMsgBoxID;
            FSLogger.Debug("%d1 : ", selectedButtonIndex);
            // A negative index sends no callback to the caller.
            if (selectedButtonIndex < 0)
            {
                FSLogger.Error("Wrong selected index");
                return;
            }

            Singleton<IPCManager>.GetInstance().InvokeMsgBoxButtonCB(currMsgBoxID, selectedButtonIndex, stubId);
        }

        private void ShowMessageBox(Tizen.Applications.Bundle data)
        {
            try
            {
                string title;
                data.TryGetItem("MSGTITLE", out title);

                string message;
                data.TryGetItem("MSGCONTENTS", out message);

                string strFocusIdx;
                data.TryGetItem("MSGFOCUSINDEX", out strFocusIdx);
                // NumberStyles.Any with the invariant culture accepts, for example, " 1,000 " as
                // 1000 and "2.0" as 2, but "2.5" throws. Any parse failure drops to the catch
                // below, and no box is shown.
                int focusIdx = int.Parse(strFocusIdx, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);

                string imageUrl;
                data.TryGetItem("MSGIMG", out imageUrl);

                string imageIconUrl;
                data.TryGetItem("MSGICON", out imageIconUrl);

                string dimdim;
                data.TryGetItem("MSGDIMTYPE", out dimdim);
                // The parsed integer is cast with no range check against DimType.
                DimType dimtype = (DimType)int.Parse(dimdim, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);

                string buttonNum;
                data.TryGetItem("MSGBUTTONNUM", out buttonNum);
                int nNum = int.Parse(buttonNum, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);

                List<MessageBox.Button> buttonList = new List<MessageBox.Button>();
                // Button texts are read from keys BUTTON0 up to BUTTON{n-1}; with MSGBUTTONNUM
                // "2", keys BUTTON0 and BUTTON1 are read. A count of 0 or less builds no buttons.
                for (int i = 0; i < nNum; i++)
                {
                    string ButtonData = "BUTTON" + i.ToString();
                    string buttonText;
                    data.TryGetItem(ButtonData, out buttonText);
                    buttonList.Add(new MessageBox.Button(buttonText, ButtonHandler));
                }

                MessageBox newMsgBox = new MessageBox(title, message, buttonList, focusIdx, dimtype);

                string msgboxid;
                data.TryGetItem("MsgBoxId", out msgboxid);
                int nMsgBoxID = int.Parse(msgboxid, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);
                // The ID comes from the Bundle, not from the constructor, and is set before the
                // box is handed on.
                newMsgBox.ID = nMsgBoxID;

                string msgboxtype;
                data.TryGetItem("MsgBoxType", out msgboxtype);
                MessageBox.MsgType nMsgBoxType = (MessageBox.MsgType)int.Parse(msgboxtype, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);
                newMsgBox.SetType(nMsgBoxType);

                // Extra contents are optional: without MsgExtraNum, or with a count of zero or
                // less, none are set. Otherwise keys MsgExtraContent0 onward are read.
                if (data.TryGetItem("MsgExtraNum", out buttonNum))
                {
                    int nExtraNum = int.Parse(buttonNum, System.Globalization.NumberStyles.Any,
                        System.Globalization.CultureInfo.InvariantCulture);
                    if (nExtraNum > 0)
                    {
                        List<String> contents = new List<String>();
                        for (int i = 0; i < nExtraNum; i++)
                        {
                            string ContentsData = "MsgExtraContent" + i.ToString();
                            string content;
                            data.TryGetItem(ContentsData, out content);
                            contents.Add(content);
                        }
                        newMsgBox.SetExtraContents(contents);
                    }
                }

                // Image and icon are set only for non-empty values, so empty strings leave the box
                // without them.
                if (!String.IsNullOrEmpty(imageUrl))
                {
                    newMsgBox.SetImage(imageUrl);
                }

                if (!String.IsNullOrEmpty(imageIconUrl))
                {
                    newMsgBox.SetIconImage(imageIconUrl);
                }

                // Goes through the public overload, so IPC requests are also delayed while not
                // shown.
                ShowMessageBox(newMsgBox);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private void ShowToastPopup(Tizen.Applications.Bundle data)
        {
            try
            {
                string text;
                data.TryGetItem("TOASTMSG", out text);

                string imageUrl;
                data.TryGetItem("TOASTIMG", out imageUrl);

                string bgImageUrl;
                data.TryGetItem("TOASTBGIMG", out bgImageUrl);

                string strType;
                data.TryGetItem("TOASTTYPE", out strType);
                ToastPopup.Type nType = (ToastPopup.Type)int.Parse(strType, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);

                string strPos;
                data.TryGetItem("TOASTPOS", out strPos);
                ToastPopup.Position nPos = (ToastPopup.Position)int.Parse(strPos, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);

                string strTime;
                data.TryGetItem("TOASTTIME", out strTime);
                // Parsed as uint, so a negative duration throws and no toast is shown.
                uint nTime = uint.Parse(strTime, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);

                // Type and position are cast from the parsed integers with no range check.
                ToastPopup newToastPopup = new ToastPopup(text, nType, nPos, nTime);

                if (!String.IsNullOrEmpty(imageUrl))
                {
                    newToastPopup.SetImageUrl(imageUrl);
                }

                if (!String.IsNullOrEmpty(bgImageUrl))
                {
                    newToastPopup.SetBGImageUrl(bgImageUrl);
                }

                // Uses the public overload, so the toast is posted at UI priority like a local
                // request.
                ShowToastPopup(newToastPopup);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Same signature as ChangeVisible, which is the method attached to the views'
        /// VisibleChangeHandler events.
        /// </summary>
        public delegate void WidgetVisibleChangeHandler(bool bVisible, DimType dimType = DimType.SIMPLE);
    }
}
