/*
 * Routes events and callback replies from the view plugin to stub applications over IPC, and finds
 * a stub application's shared database file. Each send method checks its IDs, and on empty input
 * it logs and returns. Otherwise it packs its arguments into a Bundle and calls ProxyInit, which
 * makes the target the current stubAppID and caches an IPC_Proxy for it in proxyList, then sends
 * through that proxy. The BPI overload of SendEvent instead broadcasts to every proxy cached so
 * far. DBPath uses that same current stubAppID: it blocks until the database file has the expected
 * header and a ready marker file exists, polling every 100 ms and repeatedly asking the platform
 * to launch the stub app.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class IPCManager : Singleton<IPCManager>
    {

        public static readonly string DB_FILE = "sqlite.db";

        /// <summary>
        /// The current target app ID, changed within this class only by ProxyInit and read by
        /// DBPath and WaitExistsFilePath to build paths and launch requests. ProxyInit never
        /// accepts an empty ID as a target, so the first real ID always creates a proxy.
        /// </summary>
        public string stubAppID = "";

        /// <summary>
        /// Holds one proxy per stub app ID, created on first use; entries are never removed here.
        /// </summary>
        private Dictionary<string, IPC_Proxy> proxyList = new Dictionary<string, IPC_Proxy>();

        public void SendEvent(IPCEvent ipcEvent, string UID, string stubAppID)
        {
            FSLogger.DebugC("Event: %s1 UID: %s2 StubAppID: %s3", s1: FSLogger.GetEnumName(ipcEvent), s2: UID, s3: stubAppID);

            if (string.IsNullOrWhiteSpace(UID))
            {
                FSLogger.ErrorC("UID is null or empty.");
            }
            else if (string.IsNullOrEmpty(stubAppID))
            {
                FSLogger.ErrorC("stubAppID is null or empty.");
            }
            else if (CompEventHandler.GetInstance().NeedToStore(ipcEvent))
            {
                CompEventHandler.GetInstance().SetCompEvent(UID, ipcEvent.ToString(), stubAppID);
            }
            else
            {
                using (Bundle data = new Bundle())
                {
                    data.AddItem(CommonKey.KEY_FIRST_PARAM, UID);
                    // ProxyInit must run before the indexer below, because it adds the proxy entry
                    // for a new stubAppID; without it the lookup would throw KeyNotFoundException.
                    ProxyInit(stubAppID);
                    proxyList[stubAppID].Send(ipcEvent.ToString(), data);
                }
            }
        }

        public void SendOnSelected(string UID, string stubAppID, string componentID)
        {
            FSLogger.DebugC("SendOnSelected ComponentID: %s1 UID: %s2 StubAppID: %s3", s1: componentID, s2: UID, s3: stubAppID);

            if (string.IsNullOrWhiteSpace(UID))
            {
                FSLogger.ErrorC("UID is null or empty.");
            }
            else if (string.IsNullOrEmpty(stubAppID))
            {
                FSLogger.ErrorC("stubAppID is null or empty.");
            }
            else if (string.IsNullOrEmpty(componentID))
            {
                FSLogger.ErrorC("componentID is null or empty.");
            }
            else
            {
                using (Bundle data = new Bundle())
                {
                    data.AddItem(CommonKey.KEY_FIRST_PARAM, UID);
                    data.AddItem(CommonKey.KEY_SECOND_PARAM, componentID);
                    FSLogger.DebugC("%s1", s1: FSLogger.GetEnumName(KeyChecker.GetInstance().LastInputRemoteType));
                    // The remote type is sent as its integer enum value in text, so an enum value
                    // of 2 becomes "2".
                    data.AddItem("RemoteType", ((int)KeyChecker.GetInstance().LastInputRemoteType).ToString());
                    ProxyInit(stubAppID);
                    proxyList[stubAppID].Send(IPCEvent.OnSelected.ToString(), data);
                }
            }
        }

        public void SendOnMenuSelected(string UID, string stubAppID, string componentID, string menuIndex)
        {
            FSLogger.DebugC("SendOnMenuSelected ComponentID: %s1 UID: %s2 StubAppID: %s3 menuIndex: %s4",
                    s1: componentID, s2: UID, s3: stubAppID, s4: menuIndex);

            if (string.IsNullOrWhiteSpace(UID))
            {
                FSLogger.ErrorC("UID is null or empty.");
            }
            else if (string.IsNullOrEmpty(stubAppID))
            {
                FSLogger.ErrorC("stubAppID is null or empty.");
            }
            else if (string.IsNullOrEmpty(componentID))
            {
                FSLogger.ErrorC("componentID is null or empty.");
            }
            else
            {
                using (Bundle data = new Bundle())
                {
                    data.AddItem(CommonKey.KEY_FIRST_PARAM, UID);
                    data.AddItem(CommonKey.KEY_SECOND_PARAM, componentID);
                    // menuIndex is passed as given, with no check for empty.
                    data.AddItem("menuIndex", menuIndex);
                    ProxyInit(stubAppID);
                    proxyList[stubAppID].Send(IPCEvent.OnMenuSelected.ToString(), data);
                }
            }
        }

        public void SendCompEvent(string UID, string compEvent, string stubAppID)
        {
            FSLogger.DebugC("compEvent: %s1 UID: %s2 StubAppID: %s3", s1: compEvent, s2: UID, s3: stubAppID);

            if (string.IsNullOrWhiteSpace(UID))
            {
                FSLogger.ErrorC("UID is null or empty.");
            }
            else if (string.IsNullOrEmpty(stubAppID))
            {
                FSLogger.ErrorC("stubAppID is null or empty.");
            }
            else
            {
                using (Bundle data = new Bundle())
                {
                    data.AddItem(CommonKey.KEY_FIRST_PARAM, UID);
                    ProxyInit(stubAppID);
                    // Unlike the other senders this calls SendThread, and compEvent is used as the
                    // event name exactly as given, with no enum conversion.
                    proxyList[stubAppID].SendThread(compEvent, data);
                }
            }
        }

        public void SendOnMove(string UID, string stubAppID, int from, int to)
        {
            FSLogger.DebugC("RequestMove UID: %s1 from: %d1 to: %d2", s1: UID, d1: from, d2: to);

            // Only a null or empty UID is rejected here; a whitespace-only UID is sent.
            if (string.IsNullOrEmpty(UID))
            {
                FSLogger.ErrorC("UID is null or empty.");
            }
            else if (string.IsNullOrEmpty(stubAppID))
            {
                FSLogger.ErrorC("stubAppID is null or empty.");
            }
            else
            {
                using (Bundle data = new Bundle())
                {
                    // Positions go as decimal text, so moving from 3 to 5 gives "3" and "5". The
                    // UID goes under its own "UID" key rather than the first-param key the other
                    // senders use.
                    data.AddItem(CommonKey.KEY_FIRST_PARAM, from.ToString());
                    data.AddItem(CommonKey.KEY_SECOND_PARAM, to.ToString());
                    data.AddItem("UID", UID);
                    ProxyInit(stubAppID);
                    proxyList[stubAppID].Send(IPCEvent.OnMove.ToString(), data);
                }
            }
        }

        /// <summary>
        /// Broadcasts to each proxy already in proxyList without calling ProxyInit, so an app that
        /// has never been targeted receives nothing, and an empty list means nothing is sent. The
        /// logged stubAppID is only the current one.
        /// </summary>
        public void SendEvent(BPIEvent bpiEvent)
        {
            FSLogger.DebugC("Event: %s1 StubAppID: %s2", s1: FSLogger.GetEnumName(bpiEvent), s2: stubAppID);
            using (Bundle data = new Bundle())
            {
                data.AddItem(CommonKey.KEY_FIRST_PARAM, bpiEvent.ToString());

                foreach (KeyValuePair<string, IPC_Proxy> ipc_proxy in proxyList)
                {
                    ipc_proxy.Value.NotifyBPIEvent(IPCEvent.OnBPIEvent, data);
                }
            }
        }

        public void SendCommonEvent(Dictionary<string, string> dic, string stubAppID)
        {
            // A dictionary without a "type" key is rejected before the stubAppID check, because
            // the debug log below reads dic["type"].
            if (dic == null || dic.Count == 0)
            {
                FSLogger.ErrorC("dic is null or empty.");
            }
            else if (!dic.ContainsKey("type"))
            {
                FSLogger.ErrorC("dic is null or empty.");
            }
            else
            {
                FSLogger.DebugC("SendCommonEvent: %s1, %s2: ", s1: stubAppID, s2: dic["type"]);
                if (string.IsNullOrEmpty(stubAppID))
                {
                    FSLogger.ErrorC("stubAppID is null or empty.");
                }
                else
                {
                    using (Bundle data = new Bundle())
                    {
                        // Every pair is copied unchanged, so the receiver sees the same keys,
                        // "type" included.
                        foreach (var item in dic)
                        {
                            data.AddItem(item.Key, item.Value);
                        }
                        ProxyInit(stubAppID);
                        proxyList[stubAppID].Send("CommonEvent", data);
                    }
                }
            }
        }

        public void InvokeReplyCB(Dictionary<string, string> ret, string stubAppID)
        {
            FSLogger.DebugC("");

            if (string.IsNullOrEmpty(stubAppID))
            {
                FSLogger.ErrorC("stubAppID is null or empty.");
            }
            else
            {
                using (Bundle data = new Bundle())
                {
                    // ret must not be null; its pairs are copied as they are into the reply
                    // bundle.
                    foreach (KeyValuePair<string, string> item in ret)
                        data.AddItem(item.Key, item.Value);
                    ProxyInit(stubAppID);
                    proxyList[stubAppID].Send("InvokeReplyCB", data);
                }
            }

        }

        public void InvokeMsgBoxButtonCB(int id, int index, string stubAppID)
        {
            FSLogger.DebugC("");

            if (string.IsNullOrEmpty(stubAppID))
            {
                FSLogger.ErrorC("stubAppID is null or empty.");
            }
            else
            {

                using (Bundle data = new Bundle())
                {
                    // Both ints go as decimal text under the first and second param keys.
                    data.AddItem(CommonKey.KEY_FIRST_PARAM, id.ToString());
                    data.AddItem(CommonKey.KEY_SECOND_PARAM, index.ToString());
                    ProxyInit(stubAppID);
                    proxyList[stubAppID].Send("InvokeMsgBoxButtonCB", data);
                }
            }

        }

        /// <summary>
        /// Makes updateStubAppID the current target and adds a proxy for it if none exists. An
        /// empty ID is logged and ignored, which leaves the current target unchanged.
        /// </summary>
        public void ProxyInit(string updateStubAppID)
        {
            FSLogger.DebugC("stubAppID: %s1, udpateStubAppID: %s2", s1: stubAppID, s2: updateStubAppID);

            if (string.IsNullOrEmpty(updateStubAppID))
            {
                FSLogger.ErrorC("updateStubAppID is null or empty.");
            }
            else if (stubAppID == updateStubAppID)
            {
                FSLogger.DebugC("App is same");
            }
            else
            {
                stubAppID = updateStubAppID;

                if (!proxyList.ContainsKey(stubAppID))
                    proxyList.Add(stubAppID, new IPC_Proxy(stubAppID));
            }
        }

        public string DBPath()
        {
            // Both paths are built from the current stubAppID, so ProxyInit or a send to the
            // intended app must come first.
            string dbPath = "/home/owner/apps_rw/" + stubAppID + "/shared/trusted/" + DB_FILE;
            // The database file is awaited first, with its header checked, and the ready marker
            // second; both waits block the calling thread.
            WaitExistsFilePath(dbPath, true);
            string dbReady = "/home/owner/apps_rw/" + stubAppID + "/shared/trusted/db_ready";
            WaitExistsFilePath(dbReady);
            return dbPath;
        }

        private void WaitExistsFilePath(string filePath, bool needCheckDBHeader = false)
        {
            // With needCheckDBHeader set, the loop is always entered even if the file already
            // exists, so the header gets verified and a launch request goes out on the first pass.
            if (!File.Exists(filePath) || needCheckDBHeader)
            {

                int count = 1;


                while (true)
                {
                    // count starts at 1, so this fires on passes 1, 51, 101 and so on. With the
                    // 100 ms sleep, that sends a launch request to the stub app about every 5
                    // seconds while waiting.
                    if (count % 50 == 1)
                    {
                        AppControl appControl = new AppControl();
                        appControl.ApplicationId = stubAppID;
                        appControl.ExtraData.Add("ICULoadDisable", "ICULoadDisable");
                        // Launch failures are swallowed so that polling continues.
                        try
                        {
                            AppControl.SendLaunchRequestAsync(appControl);
                        }
                        catch
                        {
                        }
                    }

                    if (File.Exists(filePath))
                    {
                        // A file that exists but fails CheckDBHeader keeps the loop going until
                        // its first bytes pass.
                        if (needCheckDBHeader)
                        {
                            FileInfo fileInfo = new FileInfo(filePath);
                            if (CheckDBHeader(filePath))
                            {
                                FSLogger.InfoC("CheckDBHeader(%s1)", s1: filePath);
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }

                    }
                    count++;
                    Thread.Sleep(100);
                    FSLogger.InfoC("Waiting for %s1... : %s2", s1: filePath, s2: stubAppID);
                }
            }
        }

        /// <summary>
        /// Returns true only when the file has at least 16 bytes and its first 16 pass IsDBHeader.
        /// A short file, a mismatch or any exception (which is logged) yields false, and
        /// WaitExistsFilePath treats false as "keep waiting".
        /// </summary>
        private bool CheckDBHeader(string path)
        {
            try
            {
                byte[] dbHeader = new byte[16];
                using (FileStream fs = File.OpenRead(path))
                {
                    long fileSize = fs.Length;
                    if (fileSize < 16)
                    {
                        return false;
                    }

                    fs.Read(dbHeader, 0, 16);
                    if (IsDBHeader(dbHeader))
                    {
                        return true;
                    }
                }
            }
            catch (DirectoryNotFoundException e)
            {
                FSLogger.Error(e);
            }
            catch (FileNotFoundException e)
            {
                FSLogger.Error(e);
            }
            catch (Exception exc)
            {
                FSLogger.Error(exc);
            }

            return false;
        }

        /// <summary>
        /// Compares fixed byte values at offsets 0 to 5 and 7 to 12; offset 6 and offsets 13 to 15
        /// are not checked. The buffer must hold at least 13 bytes.
        /// </summary>
        private bool IsDBHeader(byte[] buf)
        {
            return buf[0] == 0x53 && buf[1] == 0x51 && buf[2] == 0x4C && buf[3] == 0x69 && buf[4] == 0x74 && buf[5] == 0x65 && buf[7] == 0x66 && buf[8] == 0x6F && buf[9] == 0x72 && buf[10] == 0x6D && buf[11] == 0x61 && buf[12] == 0x74;
        }
    }
}
