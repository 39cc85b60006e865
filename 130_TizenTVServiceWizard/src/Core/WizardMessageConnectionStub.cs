/*
 * Receives commands from another wizard app over a local message port and sends the matching work
 * to the page, loading, service and mobile-connect managers, and it can also send commands back.
 * The constructor waits for the system D-Bus, opens a port named "WizardPort", attaches
 * OnMessageReceived and starts listening. The "cmd" item of each incoming bundle picks the branch.
 * Page-move commands update the shared WizardContext, may activate the window, set the move flags
 * and then step WizardPageControl. Each incoming message also records its sender, so SendMessage
 * replies to whoever spoke last.
 */
using System;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.SysEvent;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Core;
using System.Collections.Generic;
using Tizen.NUI;

using static Tizen.TV.Service.Wizard.WizardPageControl;
using static Tizen.TV.Service.Wizard.Core.WizardContext;

namespace Tizen.TV.Service.Wizard.Core
{
    class WizardMessageConnectionStub
    {
        /// <summary>
        /// Holds the "cmd" item of the most recent message, shared by every call of
        /// OnMessageReceived.
        /// </summary>
        string cmd;

        /// <summary>
        /// Last "cur" and "prev" names read from a page-move command, later passed to
        /// ProcessReceivedNotifyPageMove.
        /// </summary>
        string curPage;
        string prevPage;

        MessagePort messagePort;
        RemotePort _remotePort;
        static WizardMessageConnectionStub instance;
        /// <summary>
        /// These defaults are used only until the first message arrives, because OnMessageReceived
        /// then overwrites both with the sender's values.
        /// </summary>
        string remoteAppId = "org.tizen.wizard";
        string remotePortName = "WizardPort";

        public WizardMessageConnectionStub()
        {
            try
            {
                FSLogger.Info("WaitDbusReady start");
                // If the bus does not report READY in time, the constructor returns with
                // messagePort still null, so no messages are received and SendMessage reaches its
                // catch and returns false.
                var err = SysEvent.WaitDbusReady(SysEvent.BusType.SYSTEM, 10000);
                if (err != (int)SysEvent.DbusReady.READY)
                {
                    FSLogger.Error("dbus for messagePort is not ready !!!!");
                    return;
                }

                // The second argument opens the port as not trusted.
                messagePort = new MessagePort("WizardPort", false);
                if (messagePort == null)
                {
                    FSLogger.Error("----- messagePort == null, error !!! return !!! ");
                    return;
                }

                FSLogger.Info("MessageConnection... ");
                // The handler is attached before Listen so a message that arrives right away is
                // not missed.
                messagePort.MessageReceived += OnMessageReceived;
                messagePort.Listen();
            }
            catch (Exception e)
            {
                FSLogger.Error("listenMessagePort Exception : " + e.ToString());
            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one after that, so the port
        /// is opened once.
        /// </summary>
        public static WizardMessageConnectionStub GetInstance()
        {
            if (instance == null)
            {
                instance = new WizardMessageConnectionStub();
            }
            return instance;
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                FSLogger.Info("OnMessageReceived");
                Bundle message = e.Message;
                message.TryGetItem("cmd", out cmd);
                // The null-conditional makes both values null when the message carries no remote
                // info, and later replies then go to that null target.
                remoteAppId = e.Remote?.AppId;
                remotePortName = e.Remote?.PortName;

                FSLogger.Info("[cmd] " + cmd.ToString());
                switch (cmd.ToString())
                {
                    // Both page-move branches read the same "cur" and "prev" items and differ only
                    // in the direction they pass on.
                    case "notifyNextPage":
                        FSLogger.Info("Wizard notifyNextPage.");

                        message.TryGetItem("cur", out curPage);
                        message.TryGetItem("prev", out prevPage);
                        FSLogger.Info("cur: " + curPage + " prev: " + prevPage);

                        ProcessReceivedNotifyPageMove(curPage, prevPage, PageMovingDirections.Next);
                        break;

                    case "notifyPrevPage":
                        FSLogger.Info("Wizard notifyPrevPage.");

                        message.TryGetItem("cur", out curPage);
                        message.TryGetItem("prev", out prevPage);
                        FSLogger.Info("cur: " + curPage + " prev: " + prevPage);

                        ProcessReceivedNotifyPageMove(curPage, prevPage, PageMovingDirections.Previous);
                        break;

                    case "finishLoading":
                        {
                            FSLogger.Info("Wizard finishLoading.");

                            // Loading is finished before the "data" payload is stored under the
                            // "finishLoading" key and before the wizard is shown.
                            Singleton<WizardLoadingManager>.GetInstance().FinishLoading();

                            string data;
                            message.TryGetItem("data", out data);
                            FSLogger.Info("data : " + data);
                            Singleton<WizardContext>.GetInstance().MemoryRegistered.Add("finishLoading", data);

                            Singleton<WizardAppManager>.GetInstance().ShowWizard();

                            break;
                        }
                    case "exitApp":
                        FSLogger.Info("Wizard exitApp.");
                        Singleton<ServiceManager>.GetInstance().InvokeService("terminate_wizard", null, null);
                        break;

                    // "data" must be a JSON array of strings, for example ["a","b"], which becomes
                    // the list [a, b]. That list is registered first and then sent. Bad JSON
                    // throws and ends in the catch below.
                    case "requestMobilePageList":
                        string nativePageList;
                        message.TryGetItem("data", out nativePageList);
                        FSLogger.Info("nativePageList : " + nativePageList);

                        JArray jArray = JArray.Parse(nativePageList);
                        string[] strArray = jArray.ToObject<string[]>();
                        List<string> list = new List<string>();
                        list.AddRange(strArray);

                        Singleton<WizardMobileConnectManager>.GetInstance().RegisterNativePageList(list);

                        Singleton<WizardMobileConnectManager>.GetInstance().SendGetPageList(list);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception in a branch is logged here and the message is dropped, so the
                // listener keeps running.
                FSLogger.Error("[Error]" + ex);
            }
        }

        public void Unregister()
        {
            // Detaches the handler and then stops listening, which reverses the constructor's
            // setup.
            messagePort.MessageReceived -= OnMessageReceived;
            messagePort.StopListening();

            FSLogger.Info("Unregister...");
        }

        /// <summary>
        /// Packs cmdType and data into a bundle. It returns true when Send does not throw and false
        /// when it does.
        /// </summary>
        public bool SendMessage(string cmdType, string data)
        {
            Bundle b = new Bundle();
            b.AddItem("cmd", cmdType);
            b.AddItem("data", data);

            FSLogger.Info("cmd : " + cmdType + " data : " + data);
            try
            {
                // The port name is reset on every send, so only the app id learned from the last
                // received message varies.
                remotePortName = "WizardPort";
                FSLogger.Info("Send message to " + remoteAppId + ", port:" + remotePortName);
                messagePort.Send(b, remoteAppId, remotePortName);

                return true;
            }
            catch (Exception e)
            {
                FSLogger.Error("[Error]" + e);
                return false;
            }
        }

        /// <summary>
        /// Order matters: the context and step info are updated first, then the window check and
        /// the move flags, and only then does the page control move.
        /// </summary>
        private void ProcessReceivedNotifyPageMove(string curPage, string prevPage, PageMovingDirections direction)
        {
            FSLogger.Info("ProcessReceivedNotifyPageMove");
            NotifiedPageChanged(curPage, prevPage);
            FSLogger.Info("NotifiedPageChanged done");

            CheckActivateWindow(curPage);
            FSLogger.Info("CheckActivateWindow done");

            CheckEnableMoveForDotnetPage(curPage, prevPage);
            FSLogger.Info("CheckEnableMoveForDotnetPage done");

            if (direction == PageMovingDirections.Next)
            {
                FSLogger.Info("GotoNextPage");
                WizardPageControl.GotoNextPage();
                FSLogger.Info("GotoNextPage done");
            }
            else if (PageMovingDirections.Previous == direction)
            {
                FSLogger.Info("GotoPrevPage");
                WizardPageControl.GotoPrevPage();
                FSLogger.Info("GotoPrevPage done");
            }
        }

        private void NotifiedPageChanged(string curPage, string prevPage)
        {
            FSLogger.Info("curPage : " + curPage + " prevPage : " + prevPage);

            // Every page is told about the change before the context records the new current and
            // previous names.
            Singleton<WizardPageManager>.GetInstance().PageChangedAll(curPage, prevPage);
            Singleton<WizardContext>.GetInstance().CurrentPageName = curPage;
            Singleton<WizardContext>.GetInstance().BeforePageName = prevPage;
            Singleton<WizardStepControlManager>.GetInstance().UpdateStepInfo(curPage, prevPage);
        }

        /// <summary>
        /// Scans every page entry whose page_name matches. It returns true if any match uses the
        /// "dotnet" activity style. If nothing matches, it also returns true. It returns false only
        /// when a match exists and none of the matches is "dotnet".
        /// </summary>
        private bool IsCurDotnetPage(string curPage)
        {
            FSLogger.Info("curPage : " + curPage);
            bool FoundCurPage = false;

            foreach(KeyValuePair<string, PageData> page in Singleton<WizardAppManager>.GetInstance().AllPageList)
            {
                FSLogger.Info("page.Value.page_name : " + page.Value.page_name);
                FSLogger.Info("style : " + Singleton<WizardAppManager>.GetInstance().AllActivityList[page.Value.activity_name]);
                if (page.Value.page_name == curPage)
                {
                    FoundCurPage = true;
                    if (Singleton<WizardAppManager>.GetInstance().AllActivityList[page.Value.activity_name] == "dotnet")
                    {
                        FSLogger.Info("found dotnet style curPage : " + curPage);
                        return true;
                    }
                }
            }

            // An unknown page name, such as the initial screen, is treated as a dotnet page.
            if (FoundCurPage == false) // for initial screen
            {
                FSLogger.Info("not found, default dotnet");
                return true;
            }

            return false;
        }

        private void CheckActivateWindow(string curPage)
        {
            FSLogger.Info("CheckActivateWindow");
            if (IsCurDotnetPage(curPage))
            {
                // Only dotnet pages, including unknown ones, bring this window to the front.
                Window.Instance.Activate();
                FSLogger.Info("Wizard Activate done");
            }
        }

        private void CheckEnableMoveForDotnetPage(string curPage, string prevPage)
        {
            FSLogger.Info("CheckEnableMoveForDotnetPage");
            // True when the current page is dotnet, or when both pages are not dotnet. With prev
            // dotnet and cur native the flags are left as they were, and this method never clears
            // them.
            if (IsCurDotnetPage(curPage)
                || (!IsCurDotnetPage(prevPage) && !IsCurDotnetPage(curPage)))
            {
                Singleton<WizardContext>.GetInstance().EnableToMove = true;
                Singleton<WizardContext>.GetInstance().EnableToMoveForDifferStylePage = true;
                FSLogger.Info("EnableToMove : cur page is dotnet / native pages moving cases(dotnet hided)");
            }
        }
    }

}
