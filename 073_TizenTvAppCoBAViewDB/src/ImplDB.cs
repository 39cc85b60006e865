/*
 * Implements the BPIBase surface by forwarding view-item operations to the ImplViewDB singleton,
 * sending pause, message box and toast requests to IPCProxy, and relaying BPIStateManager events
 * to listeners held by weak reference. The constructor starts creating ImplViewDB inside an
 * FSParallelThread task, records the constructing thread as the main thread, and builds a
 * ServiceApp that RegisterApp and RunApplication later delegate to. Most item and UI calls first
 * run CheckMainThread, which logs a mismatch but never blocks the call. InvokeBPIEvent is reached
 * only after Start has assigned it to BPIStateManager.BpiEvent. Many members only log and return a
 * fixed value.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.System;
namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// Each item method wraps one ImplViewDB call in a CheckTime scope, so ImplViewDB's results and
    /// failures pass straight through to the caller.
    /// </summary>
    public class ImplDB : BPIBase
    {
        /// <summary>
        /// Created once in the constructor; RegisterApp and RunApplication both act on this same
        /// instance.
        /// </summary>
        private ServiceApp serviceApp;

        /// <summary>
        /// Holds the ManagedThreadId of whichever thread ran the constructor; CheckMainThread
        /// compares every guarded call against it.
        /// </summary>
        public int mainThreadID
        {
            get;
            private set;
        }

        /// <summary>
        /// 이벤트 리스너를 등록한다.
        /// </summary>
        /// <param name="listener"></param>
        public void RegisterEvent(OnBPIListener listener)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: RegisterEvent");

            // The lock pairs with the snapshot in InvokeBPIEvent so that adding an entry never
            // overlaps that enumeration; registering the same listener twice adds two entries, and
            // it then receives each event twice.
            lock (listEvent)
            {
                listEvent.Add(new WeakReference<OnBPIListener>(listener));
            }

            FSLogger.DebugC("[PERFORMANCE_TEST]: RegisterEvent END");
        }

        /// <summary>
        /// 이벤트 리스너를 해지한다.
        /// </summary>
        /// <param name="listener"></param>
        public void UnregisterEvent(OnBPIListener listener)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: UnregisterEvent");

            lock (listEvent)
            {
                // One call drops every entry resolving to this listener, duplicates included, and
                // also prunes entries whose target resolves to null; this is the only place such
                // entries are removed.
                listEvent.RemoveAll(item => item.Get<OnBPIListener>() == listener || item.Get<OnBPIListener>() == null);
            }

            FSLogger.DebugC("[PERFORMANCE_TEST]: UnregisterEvent END");
        }

        //Event
        private List<WeakReference<OnBPIListener>> listEvent = new List<WeakReference<OnBPIListener>>();

        /// <summary>
        /// Stays null until the first GetLibrary call creates it.
        /// </summary>
        private LibraryImpl library = null;

        public ImplDB()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: DGB_DB");

            using (new CheckTime("CT:DGB_DB()"))
            {
                // The ImplViewDB singleton, which the log says builds its DB tables, is first
                // created in this task; the item methods below reach the same instance through
                // GetInstance.
                FSParallelThread.Task(o =>
                {
                    FSLogger.InfoC("Create ImplViewDB Instance with DB Tables");
                    Singleton<ImplViewDB>.GetInstance();
                    return null;
                }, null, false, 5000);

                // Must run on the thread that will make later BPI calls; constructing elsewhere
                // makes every CheckMainThread call log an exception.
                mainThreadID = Thread.CurrentThread.ManagedThreadId;

                FSLogger.DebugC("MainThread ID: %d", mainThreadID);

                serviceApp = new ServiceApp();
                // The field itself is passed by ref, so ServiceApp receives a reference to the
                // variable that holds it.
                serviceApp.SetServiceAppHander(ref serviceApp);
            }

            FSLogger.DebugC("[PERFORMANCE_TEST]: DGB_DB END");
        }

        /// <summary>
        /// Returns the same value as the mainThreadID property.
        /// </summary>
        public int MainThreadID()
        {
            return mainThreadID;
        }

        public void Create()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: Create");
        }

        public void Destroy()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: Destroy");
        }

        /// <summary>
        /// Listeners are copied to a local list under the lock and called outside it, so a callback
        /// that registers or unregisters does not modify listEvent while it is being enumerated.
        /// Collected references are skipped but left in place. Example: three entries with one
        /// collected target produce two calls, logged as (1/2) and (2/2).
        /// </summary>
        private void InvokeBPIEvent(BPIEvent e)
        {
            //이벤트를 받기 원하는 프로그램에게 이벤트 전달.
            var list = new List<OnBPIListener>();
            lock (listEvent)
            {
                foreach (var item in listEvent)
                {
                    OnBPIListener listener;
                    item.TryGetTarget(out listener);

                    if (listener != null)
                    {
                        list.Add(listener);
                    }
                }
            }

            int count = 0;
            foreach (var item in list)
            {
                count++;
                FSLogger.ErrorC("[%s] Send -> %s (%d/%d)", e.GetEnumName(), item.GetType().Name, count, list.Count);
                // There is no catch here; if a listener throws, the exception leaves this method
                // and the remaining listeners in the snapshot are not called.
                item.OnBPIEvent(e);
            }

            FSLogger.ErrorC("[%s] Send Finished", e.GetEnumName());
        }

        /// <summary>
        /// Plain assignment replaces whatever delegate BPIStateManager held before, so only this
        /// instance's InvokeBPIEvent receives events after Start.
        /// </summary>
        public void Start()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: Start");

            /**
             * @attention
             * 이벤트 전달을 위한 액션 함수 동록
             */
            Singleton<BPIStateManager>.GetInstance().BpiEvent = InvokeBPIEvent;

            FSLogger.CheckTimeC("GUI Start - END");
        }

        public void Stop()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: Stop");
        }

        /// <summary>
        /// On a thread mismatch it builds an Exception and hands it to FSLogger.Exception instead
        /// of throwing it here, and the guarded operation still continues.
        /// </summary>
        private void CheckMainThread()
        {
            int threadID = Thread.CurrentThread.ManagedThreadId;
            if (mainThreadID != threadID)
            {
                FSLogger.Exception(new Exception(string.Format("BPI Call has been called by ThreadID ({0}) / MainThreadID ({1})", threadID, mainThreadID)));
            }

            FSLogger.DebugC("BPI Call has been called by MainThread (%s)", (threadID == mainThreadID ? "TRUE" : "FALSE"));
        }

        /// <summary>
        /// 화면을 일시적으로 안보이게 한다.
        /// </summary>
        public void Pause()
        {
            CheckMainThread();
            // The command goes out with a null bundle, so the name alone carries the request.
            Singleton<IPCProxy>.GetInstance().Send("Pause", null);
        }

        public void SetWindowVisible(bool visible, bool keepVisible)
        {
            // Only the thread check runs; neither argument is read.
            CheckMainThread();
        }

        /// <summary>
        /// View 에 아이템을 추가한다.(저장소에 바로 반영)
        /// View Item을 받아서 정보를 도출해 반환한다.
        /// parent에 해당하는 Entity 하위의 마지막에 추가
        /// parent 는 화면에 무조건 존재해야 함
        /// </summary>
        /// <param name="parent">추가될 아이템의 부모</param>
        /// <param name="entity">추가될 아이템의 기본 정보</param>
        /// <returns>추가된 아이템</returns>
        public object AddItem(object parent, Entity entity)
        {
            CheckMainThread();
            // CheckTime times the whole scope, and Check("STEP") marks the point after the
            // ImplViewDB call; the same pattern repeats in the item methods below.
            using (CheckTime checkTime = new CheckTime("DGB_DB_AddItem"))
            {
                // Parent and entity are passed as given; the rule that parent must already be on
                // screen is not checked here.
                object result = Singleton<ImplViewDB>.GetInstance().AddItem(parent, entity);
                checkTime.Check("STEP");
                return result;
            }
        }

        /// <summary>
        /// previous의 다음 위치에 삽입
        /// parent는 화면에 존재해야 함
        /// </summary>
        /// <param name="parent">추가될 아이템의 부모</param>
        /// <param name="previous">추가될 아이템 바로 앞의 Entity</param>
        /// <param name="entity">추가될 아이템의 정보</param>
        /// <returns>추가된 아이템</returns>
        public object InsertItem(object parent, object previous, Entity entity)
        {
            CheckMainThread();
            using (CheckTime checkTime = new CheckTime("DGB_DB_InsertItem"))
            {
                // previous decides the position, and ImplViewDB handles its placement.
                object result = Singleton<ImplViewDB>.GetInstance().InsertItem(parent, previous, entity);
                checkTime.Check("STEP");
                return result;
            }
        }

        /// <summary>
        /// curr 데이터를 기존 데이터에 Merge 형태로 update 한다.
        /// </summary>
        /// <param name="curr">갱신될 아이템</param>
        /// <param name="entity">갱신될 아이템의 정보</param>
        /// <returns>갱신 가능 여부</returns>
        public bool UpdateItem(object curr, Entity entity)
        {
            CheckMainThread();
            using (CheckTime checkTime = new CheckTime("DGB_DB_UpdateItem"))
            {
                // The bool comes directly from ImplViewDB's merge update.
                bool result = Singleton<ImplViewDB>.GetInstance().UpdateItem(curr, entity);
                checkTime.Check("STEP");
                return result;
            }
        }

        /// <summary>
        /// View 에 아이템을 삭제한다.
        /// </summary>
        /// <param name="curr">지워질 아이템</param>
        /// <returns>삭제 가능 여부</returns>
        public bool RemoveItem(object curr)
        {
            CheckMainThread();
            using (CheckTime checkTime = new CheckTime("DGB_DB_RemoveItem"))
            {
                // Removal success is whatever ImplViewDB reports.
                bool result = Singleton<ImplViewDB>.GetInstance().RemoveItem(curr);
                checkTime.Check("STEP");
                return result;
            }
        }

        /// <summary>
        /// View 에 아이템을 옮긴다.(여러개의 연산을 조합하여 하나의 동작으로 처리)
        /// parent에 해당하는 Entity 하위에 curr을 이동시킨다. previous가 있으면 이동하여 previous 뒤에 놓고
        /// previous가 null일때는 curr을 첫번째 아이템으로 이동한다.
        /// </summary>
        /// <param name="parent">이동할 아이템의 부모</param>
        /// <param name="previous">이동할 아이템의 이전 형제</param>
        /// <param name="curr">이동될 아이템</param>
        /// <returns>이동 가능 여부</returns>
        public bool MoveItem(object parent, object previous, object curr)
        {
            CheckMainThread();
            using (CheckTime checkTime = new CheckTime("DGB_DB_MoveItem"))
            {
                // A null previous is forwarded as is; ImplViewDB decides the first-position case.
                bool result = Singleton<ImplViewDB>.GetInstance().MoveItem(parent, previous, curr);
                checkTime.Check("STEP");
                return result;
            }
        }

        public bool RequestMove(object obj, bool timeout = false)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: RequestMove");

            CheckMainThread();
            using (CheckTime checkTime = new CheckTime("DGB_RequestMove"))
            {
                // timeout defaults to false and is forwarded unchanged.
                bool result = Singleton<ImplViewDB>.GetInstance().RequestMove(obj, timeout);
                checkTime.Check("STEP");
                return result;
            }
        }

        /// <summary>
        /// 아이템에 포커스 주기
        /// </summary>
        /// <param name="curr">포커스 요청</param>
        /// <returns></returns>
        public bool SetFocus(object curr)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: SetFocus");

            CheckMainThread();
            using (CheckTime checkTime = new CheckTime("DGB_SetFocus"))
            {
                // Focus goes through ImplViewDB's SendWithUID under the command name "SetFocus",
                // and its result is returned.
                bool result = Singleton<ImplViewDB>.GetInstance().SendWithUID("SetFocus", curr);
                checkTime.Check("STEP");
                return result;
            }
        }

        /// <summary>
        /// 주어진 아이템이 화면내에 존재하는지.
        /// </summary>
        /// <param name="curr">화면에 보여지 않는 화면일 경우 모두 false</param>
        /// <returns></returns>
        public bool IsOnScreen(object curr)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: IsOnScreen");

            // curr is never read, so a null or unknown item also yields true.
            return true; //항상 true 임
        }

        /// <summary>
        /// 주어진 아이템이 화면에 보이는 상태인지
        /// </summary>
        /// <param name="curr"></param>
        /// <returns></returns>
        public bool IsVisible(object curr)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: IsVisible");

            // curr is not read, as in IsOnScreen.
            return true; //항상 true임
        }

        public bool ShowMenu()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: ShowMenu");

            CheckMainThread();

            // After the thread check the result is fixed at true.
            return true;
        }

        public Entity FocusedEntity()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: FocusedEntity");

            CheckMainThread();

            // The focused entity comes from the EntityCache singleton, not from ImplViewDB.
            return Singleton<EntityCache>.GetInstance().FocusEntity();
        }

        /// <summary>
        /// The handler is not stored or used.
        /// </summary>
        public void SetGetURLHandler(GetPathHandler handler)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: SetGetURLHandler");
        }

        public void SetCheckShowStatusHandler(CheckShowStatusHandler handler)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: SetCheckShowStatusHandler");

            CheckMainThread();
        }

        /// <summary>
        /// Done Image 사용 Handler 등록
        /// </summary>
        /// <param name="handler"></param>
        public void SetUseDoneImageHandler(UseDoneImageHandler handler)
        {
            // There is no thread check; the handler replaces any earlier NotFoundEntityHandler on
            // EntityCache.
            FSLogger.DebugC("[PERFORMANCE_TEST]: SetUseDoneImageHandler");

            //네트워크 이미지 캐쉬 체크 핸들러
            Singleton<EntityCache>.GetInstance().NotFoundEntityHandler = handler;
        }

        /// <summary>
        /// 이미지 Root Dir를 설정
        /// </summary>
        /// <param name="dir"></param>
        public void SetResourceRootDir(string dir)
        {
            FSLogger.ErrorC("[PERFORMANCE_TEST]: SetResourceRootDir: %s", dir);
        }

        /// <summary>
        /// Each call builds a new instance, which starts another ImplViewDB task, records its own
        /// main thread and creates its own ServiceApp.
        /// </summary>
        public static ImplDB Alloc()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: Alloc");

            return new ImplDB();
        }

        /// <summary>
        /// 네트워크를 통해서 캐쉬 파일이 완성됨을 알림
        /// </summary>
        /// <param name="url"></param>
        public void NotifyDownloadDone(string url)
        {
            FSLogger.ErrorC("[PERFORMANCE_TEST]: NotifyDownloadDone %s", url);

            CheckMainThread();
        }

        /// <summary>
        /// UI 어플
        /// </summary>
        /// <param name="app"></param>
        public void RegisterApp(BPIMain app)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: RegisterApp");

            // Forwards the app to the ServiceApp made in the constructor.
            serviceApp.RegisterApp(app);

            FSLogger.DebugC("[PERFORMANCE_TEST]: RegisterApp END");
        }

        public void RunApplication(String[] args)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: RunApplication");

            // args pass unchanged to ServiceApp.Run.
            serviceApp.Run(args);

            FSLogger.DebugC("[PERFORMANCE_TEST]: RunApplication End");
        }

        public bool IsMovingMode()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: IsMovingMode");

            // Always reports moving mode as true.
            return true;
        }

        public bool RegisterViewFactory(object viewFactory)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: RegisterViewFactory");

            // Registration is reported as failed in every case.
            return false;
        }

        public bool UnregisterViewFactory(object viewFactory)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: UnregisterViewFactory");

            return false;
        }

        public IDisposable NewBulkOperation()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: NewBulkOperation");
            CheckMainThread();

            // Returns null; a C# using statement accepts a null resource, so callers that wrap
            // this call in using do not fail.
            return null;
        }

        internal void SetUiUpdateEnabled(bool enabled)
        {
            // Only logs the flag; UI updates are not changed.
            FSLogger.ErrorC("[PERFORMANCE_TEST]: SetUiUpdateEnabled %s", enabled ? "TRUE" : "FALSE");
        }

        //Private 함수
        static void LoadResources()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: not support this api");
        }

        /// <summary>
        /// Show and Hide only log, whatever type is passed.
        /// </summary>
        public void Show(VisibleType type)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: not support this api");
        }

        public void Hide(VisibleType type)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: not support this api");
        }

        /// <summary>
        /// Widget registration and removal only log.
        /// </summary>
        public void RegisterWidget(ExternalWidget widget)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: RegisterWidget");
        }

        public void UnregisterWidget(ExternalWidget widget)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: UnregisterWidget");
        }

        /// <summary>
        /// All arguments, including their defaults, are ignored.
        /// </summary>
        public void VisibleChange(bool visible, bool ani = true, DimType type = Tizen.TV.Service.CoBA.BPI.DimType.DIM_1, bool keepVisible = false)
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: VisibleChange");
        }

        public Tizen.Applications.DirectoryInfo DirInfo()
        {
            // Returns null, so callers must not dereference it.
            return null; //don't support this api
        }

        public ApplicationInfo AppInfo()
        {
            return null; //don't support this api
        }

        public void ShowMessageBox(MessageBox msgBox)
        {
            using (Bundle bundle = new Bundle())
            {
                try
                {
                    // The box is registered with CallbackManager before the bundle is filled, so
                    // if a later step throws, the registration has already happened and no IPC
                    // message is sent.
                    int msgBoxID = Singleton<CallbackManager>.GetInstance().RegisterMsgBox(msgBox);

                    bundle.AddItem("MSGTITLE", msgBox.Title());
                    bundle.AddItem("MSGCONTENTS", msgBox.Contents());
                    bundle.AddItem("MSGFOCUSINDEX", msgBox.FocusButtonIndex().ToString());

                    // Image and icon keys are added only for non-empty values, so the receiver
                    // must handle their absence.
                    if (!string.IsNullOrEmpty(msgBox.Image()))
                    {
                        bundle.AddItem("MSGIMG", msgBox.Image());
                    }

                    if (!string.IsNullOrEmpty(msgBox.Icon()))
                    {
                        bundle.AddItem("MSGICON", msgBox.Icon());
                    }

                    // Enums are sent as integer strings, since every bundle value here is a
                    // string.
                    bundle.AddItem("MSGDIMTYPE", ((int)msgBox.GetDimType()).ToString());

                    List<MessageBox.Button> buttonList = msgBox.ListButtons();
                    // Buttons go under numbered keys. Example: two buttons give MSGBUTTONNUM "2",
                    // BUTTON0 and BUTTON1 holding their texts in list order.
                    bundle.AddItem("MSGBUTTONNUM", buttonList.Count.ToString());
                    for (int i = 0; i < buttonList.Count; i++)
                    {
                        string buttonKey = "BUTTON" + i.ToString();
                        bundle.AddItem(buttonKey, buttonList[i].Text());
                    }

                    // MsgBoxId carries the ID that CallbackManager returned, which lets a button
                    // result be matched back to this box; MsgBoxType its type (the view reads both).
                    bundle.AddItem("MsgBoxId", msgBoxID.ToString());
                    bundle.AddItem("MsgBoxType", ((int)msgBox.Type()).ToString());

                    Singleton<IPCProxy>.GetInstance().Send("ShowMessageBox", bundle);
                }
                catch (Exception ex)
                {
                    // Any failure while building or sending is logged and swallowed, and the using
                    // block disposes the bundle either way.
                    FSLogger.Exception(ex);
                }
            }
        }

        public void ShowToastPopup(ToastPopup toastPopup)
        {
            using (Bundle bundle = new Bundle())
            {
                try
                {
                    // Message, type, position and timeout are always sent; the two image keys only
                    // when non-empty.
                    bundle.AddItem("TOASTMSG", toastPopup.Message());

                    if (!string.IsNullOrEmpty(toastPopup.ImageUrl()))
                    {
                        bundle.AddItem("TOASTIMG", toastPopup.ImageUrl());
                    }

                    if (!string.IsNullOrEmpty(toastPopup.BGImageUrl()))
                    {
                        bundle.AddItem("TOASTBGIMG", toastPopup.BGImageUrl());
                    }

                    bundle.AddItem("TOASTTYPE", ((int)toastPopup.ToastType()).ToString());
                    bundle.AddItem("TOASTPOS", ((int)toastPopup.ToastPosition()).ToString());
                    // Timeout is sent as its ToString form, with no unit conversion here.
                    bundle.AddItem("TOASTTIME", toastPopup.Timeout().ToString());

                    Singleton<IPCProxy>.GetInstance().Send("ShowToastPopup", bundle);
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so the caller cannot tell whether the
                    // toast was sent.
                    FSLogger.Exception(ex);
                }
            }
        }

        /// <summary>
        /// The popup argument is ignored.
        /// </summary>
        public void ShowToastDebugPopup(ToastPopup toastPopup)
        {
            //don't support this api
        }

        public bool IsMenuVisible()
        {
            // Both visibility queries return fixed false values.
            return false;
        }

        public bool IsMessageBoxVisible()
        {
            return false;
        }

        public RemoteType RemoteType()
        {
            // Reads the static RemoteUtil.remoteType on each call.
            return RemoteUtil.remoteType;
        }

        public LibraryBase GetLibrary()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST]: GetLibrary");
            // Lazily created on first call with no lock, so concurrent first calls could each
            // create a LibraryImpl.
            if (library == null) library = new LibraryImpl();
            FSLogger.DebugC("[PERFORMANCE_TEST]: GetLibrary END");
            return library;
        }

        public int WindowID()
        {
            // Always 0.
            return 0;
        }
    }
}
