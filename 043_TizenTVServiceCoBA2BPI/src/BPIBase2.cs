using System;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.CoBA2.BPI
{
    public enum RequestType
    {
        Create,
        Destroy,
        Cancel,
        CreateUrgent,
        // Kinds the page framework's RequestManager is asked for; it hands the four above on.
        RESPONSE,
        DELETE,
        LOCAL_MODIFY,
        REQUEST_URGENT,
        EXISTING,
        ADJACENT
    }

    /// <summary>
    /// All handling of view is moved to application (at application by using nui, at BuildSDK by using propretary Element)
    /// 1) BPI<br></br>
    ///   - object type to represent the view in Main should be object <br></br>
    ///   - not provide view management. it should be implemented in application side, not here<br></br>
    ///   - in case of external widget, supproting guide should be provided in CoBA Library<br></br>
    /// 2) View related things in BPI is defined as virtual method (not abstract method). Is for BSA transition easity.< br ></br>
    ///   - RemoteType CoBA.BPI.Remote() moved to BPIBase (removed the upper API)<br></br>
    /// 3) Entity OnFocus mehtod is removed. (to decrease unnecessary in entityview factory)<br></br>
    /// 4) PriorityHandler is used when creating/deleting entityview. [0(most desirable), 32767]<br></br>
    ///
    /// - BSA(Build SDK App): Main Application - interact with LocalService Application
    /// - B2A(Browser2 App): Main Application 
    /// 
    /// 
    /// </summary>
    public abstract class BPIBase2 : BPIBase
    {
        #region virtual abstract interface
        /// <summary>
        /// Listeners are added and removed by reference, so pass the same instance to
        /// UnregisterEvent that was registered.
        /// </summary>
        public abstract void RegisterEvent(OnBPIListener listener);
        public abstract void UnregisterEvent(OnBPIListener listener);
        public abstract void AddItem(Entity parent, Entity entity, object childList, bool force = false);
        public abstract void UpdateItem(Entity entity, Entity replace = null);
        public abstract void UpdateChild(Entity entity, object childList);
        public abstract bool SetFocus(object curr);
        public abstract void Create();
        public abstract void Destroy();
        public abstract void Start();
        public abstract void Stop();
        public abstract void Pause();

        /// <summary>
        /// Sets the visibility of a window.
        /// </summary>
        /// <param name="visible">rue if sets visible, or false if sets invisible.</param>
        /// <param name="keepVisible">true if keep window visible even though Ekios is closed</param>
        public abstract void SetWindowVisible(bool visible, bool keepVisible);
        public abstract void RegisterApp(BPIMain app);
        public abstract void RunApplication(string[] args);
        public abstract void Show(VisibleType type);
        public abstract void Hide(VisibleType type);
        #endregion

        #region virtual interface
        /// <summary>
        /// The members below are virtual with empty or default bodies, so an implementation
        /// overrides only what it supports and callers must accept null or false.
        /// </summary>
        public virtual void RemoveItem(Entity entity) { }
        public virtual bool RequestMove(Entity entity, bool timeout = false) { return false; }
        public virtual bool RequestMenu(Entity entity) { return false; }
        public virtual void RequestLoadPage(Entity entity) { }
        /// <summary>
        /// The view object type is left as object because view handling lives in the application,
        /// so each caller casts to its own view type.
        /// </summary>
        public virtual object AddItem(object parent, Entity entity) { return null; }
        public virtual object InsertItem(object parent, object previous, Entity entity) { return null; }
        public virtual bool UpdateItem(object curr, Entity entity) { return false; }
        public virtual bool RemoveItem(object curr) { return false; }
        public virtual bool MoveItem(object parentObj, object previous, object curr) { return false; }
        public virtual bool RequestMove(object obj, bool timeout = false) { return false; }
        public virtual bool IsOnScreen(object curr) { return false; }
        public virtual bool IsVisible(object curr) { return false; }
        public virtual bool ShowMenu() { return false; }
        public virtual Entity FocusedEntity() { return null; }
        public virtual DirectoryInfo DirInfo() { return null; }
        public virtual ApplicationInfo AppInfo() { return null; }
        public virtual void SetResourceRootDir(string dir) { }
        public virtual void SetGetURLHandler(GetPathHandler handler) { }
        public virtual void SetCheckShowStatusHandler(CheckShowStatusHandler handler) { }
        public virtual void SetUseDoneImageHandler(UseDoneImageHandler handler) { }
        public virtual void SetRequestHandler(RequestHandler handler) { }
        /// <summary>
        /// The handler returns a priority from 0, the most desirable, to 32767, the least, and is
        /// used when entity views are created or deleted.
        /// </summary>
        public virtual void SetPriorityHandler(PriorityHandler handler) { }
        public virtual void NotifyDownloadDone(string url) { }
        public virtual void ShowMessageBox(MessageBox msgBox) { }
        public virtual void ShowToastPopup(ToastPopup toastPopup) { }
        public virtual void ShowToastDebugPopup(ToastPopup toastPopup) { }
        public virtual void RegisterWidget(ExternalWidget widget) { }
        public virtual void UnregisterWidget(ExternalWidget widget) { }
        /// <summary>
        /// By default the change is animated with no dim, and the window does not stay visible once
        /// Ekios closes.
        /// </summary>
        public virtual void VisibleChange(bool visible, bool ani = true, DimType type = DimType.NONE, bool keepVisible = false) { }
        public virtual bool IsMenuVisible() { return false; }
        public virtual bool IsMessageBoxVisible() { return false; }
        public virtual bool IsMovingMode() { return false; }
        public virtual bool RegisterViewFactory(object viewFactory) { return false; }
        public virtual bool UnregisterViewFactory(object viewFactory) { return false; }
        /// <summary>
        /// The base returns null, so a caller wrapping this in a using block gets no bulk behaviour
        /// unless it is overridden.
        /// </summary>
        public virtual IDisposable NewBulkOperation() { return null; }
        /// <summary>
        /// Without an override the remote type is STB.
        /// </summary>
        public virtual RemoteType RemoteType() { return CoBA.BPI.RemoteType.STB; }
        /// <summary>
        /// Without an override the thread and window IDs report 0.
        /// </summary>
        public virtual int MainThreadID() { return 0; }
        public virtual LibraryBase GetLibrary() { return null; }
        public virtual int WindowID() { return 0; }
        #endregion
    }


    /// <summary>
    /// initiated entity of focused, not means that setting focus
    /// </summary>
    /// <returns>priority: 0(max) ~ 32767(min)</returns>
    public delegate int PriorityHandler(object entity);

    /// <summary>
    /// request to make/destroy entity view or gui<br></br>
    /// sync: should be called at main thread<br></br>
    /// type: CreateURGENT<br></br>
    /// </summary>
    public delegate void RequestHandler(RequestType type, string id, object parent, bool sync = false);
}
