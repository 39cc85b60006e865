using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// The corresponding class of CompAppsRecentLayer Cache.
    /// </summary>
    public class CompAppsRecentLayer : Component, IChangeApp
    {
        ///<summary>CompAppsRecentLayer class ID</summary>
        public static readonly string CLASS_ID = "s/apps.recent_layer";

        /// <summary>
        /// AppListManager Object
        /// </summary>
        private AppListManager alm = null;

        /// <summary>
        /// CompAppsRecentLayer Constructor
        /// </summary>
        /// <param name="parent">A parent of the Component.</param>
        /// <param name="instanceId">An instance ID.</param>
        public CompAppsRecentLayer(Component parent, string instanceId)
                : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("Constructor");
            // The app list manager is bound to this layer before its elements and cache are set
            // up.
            alm = new AppListManager(this);
            Elements = new Element[] { new RecentLayerElement(this) };
            CurrentElement = Elements[0];
            m_control = new ComponentControl(this, new CompAppsRecentLayerList());
            // The layer listens for recent-data updates from construction on, so it must
            // unregister on exit or the singleton keeps calling a dead layer.
            RegisterUpdateHandler();
        }

        ///<summary>
        /// AppsRecentLayer Destructor
        ///</summary>
        ~CompAppsRecentLayer()
        {
            FSLogger.DebugC("Destructor");
        }

        /// <summary>
        /// This method is called when the component is going to be killed.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();
            // A new delegate over the same method is passed here; removal works only if the
            // manager matches handlers by target and method, as standard delegate equality does.
            UnregisterUpdateHandler();
        }

        /// <summary>
        /// Allocate a new instance of CompAppsRecentLayer.
        /// </summary>
        /// <param name="parent">A parent of the Component.</param>
        /// <param name="instanceId">Instance ID of the Component.</param>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompAppsRecentLayer(parent, instanceId);
        }

        private void RegisterUpdateHandler()
        {
            Singleton<AppsRecentManager>.GetInstance().RegisterEventHandler(
                       AppsType.RecentDataUpdate, new AppsRecentManager.ChangRecentDataHandler(OnDataChanged));
        }

        private void UnregisterUpdateHandler()
        {
            Singleton<AppsRecentManager>.GetInstance().UnRegisterEventHandler(
                       AppsType.RecentDataUpdate, new AppsRecentManager.ChangRecentDataHandler(OnDataChanged));
        }

        private void CbDataChangedForMainThread(FSEventManager.Object obj)
        {
            ReloadChild();
        }

        /// <summary>
        /// Update events may arrive off the UI thread, so the reload is posted through the event
        /// manager instead of done inline.
        /// </summary>
        private void OnDataChanged()
        {
            FSLogger.DebugC("OnDataChanged");
            FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(
                       CbDataChangedForMainThread), new FSEventManager.Object(this, null));
        }

        /// <summary>
        /// OnAddApp Event
        /// </summary>
        /// <param name="id">id of added app</param>
        public void OnAddApp(string id)
        {
            string classId, instanceId;
            // The id is a component ID; only its instance part keys the recent data.
            SeperateComponentID(id, out classId, out instanceId);
            FSLogger.DebugC("classId:%s1 / instanceId:%s2", classId, instanceId);
            AppsData appsData = Singleton<AppsRecentManager>.GetInstance().AppsDataById(instanceId);
            // Ids not present in the recent data are ignored, and no event is sent for them.
            if (appsData != null)
            {
                FSLogger.DebugC("Update type:%s1 / visible:%s2", FSLogger.GetEnumName(appsData.appsLayerType),
                        (appsData.visible) ? "TRUE" : "FALSE");
                // The add-to-home report is sent only for an app that was still shown. Repeated
                // adds of an already hidden app are therefore not reported twice.
                if (appsData.visible)
                {
                    Singleton<AppsCommon>.GetInstance().SendKPIAddToHome(id);
                }
                // The app is hidden from the recent row either way, then the row is reloaded to
                // drop it.
                Singleton<AppsRecentManager>.GetInstance().ChangeVisibility(instanceId, false);
                OnDataChanged();
            }
        }

        /// <summary>
        /// OnRemoveApp Event
        /// </summary>
        /// <param name="id">id of removed app</param>
        public void OnRemoveApp(string id)
        {
            // Removing or moving an app on home does not bring it back into the recent row.
            return;
        }

        /// <summary>
        /// OnMoveApp Event
        /// </summary>
        /// <param name="id">id of moved app</param>
        public void OnMoveApp(string id)
        {
            return;
        }
    }

    /// <summary>
    /// Element class for components which hold images list.
    /// </summary>
    /// <seealso cref="CompAppsRecentLayer"/>
    internal class RecentLayerElement : Element
    {
        /// <summary>
        /// Element Constructor
        /// </summary>
        /// <param name="parent"> Super Entity </param>
        public RecentLayerElement(Entity parent) : base(parent, null)
        {
            // The layer element itself takes no focus; focus goes to its child items.
            Focusable = false;
        }

        /// <summary>
        /// Update method for element's UI property.
        /// </summary>
        public override void Update()
        {
            UIJson = UIData();
        }

        /// <summary>
        /// Return UI data with string format
        /// </summary>
        /// <returns><c>string</c></returns>
        private string UIData()
        {
            return ResourceApps.Data(ResourceApps.UIType.RECENT_LAYER);
        }
    }
}
