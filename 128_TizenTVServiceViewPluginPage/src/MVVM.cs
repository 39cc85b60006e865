/*
 * Sets up the change-notification chain of a page: a model raises PageModelEventArgs to its
 * IModelObserver list, a view model receives them in OnNotify and passes PageViewModelEventArgs on
 * to its IViewModelObserver list, which views implement. Both Notify methods work on a reversed
 * copy of their list, so the most recently added observer hears first and changes to the list
 * during a pass take effect on the next one. A static type-keyed registry lets one instance per
 * type be registered and resolved.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

#region Page MVVM Event
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public abstract class PageEventArgs : EventArgs
    {
        /*** Event Types ***/
        public enum PageEventType
        {
            /// <summary>
            /// Several names below are aliases that share a value with these members, so a switch
            /// can hold only one case label per value and ToString may print either name.
            /// </summary>
            ModelDataChanged = 0,
            ViewModelInsertItem,            // for ViewModel
            ViewModelUpdateItem,            // for ViewModel
            ViewModelRemoveItem,            // for ViewModel
            ViewModelCancelMoveItem,        // for ViewModel
            ViewModelInsertGroup,           // for ViewModel
            ViewModelUpdateGroup,           // for ViewModel
            ViewModelRemoveGroup,           // for ViewModel
            ViewModelDiffFinished,          // for ViewModel
            ViewModelReset,                 // for ViewModel
            ViewModelFocusableChange,        // for ViewModel defaultFocus
            // Names the ViewPlugin page (140) uses: the list view-model events by their short names, and the page's own.
            DataChanged = ModelDataChanged, InsertTile = ViewModelInsertItem, UpdateItem = ViewModelUpdateItem,
            UpdateTile = ViewModelUpdateItem, RemoveItem = ViewModelRemoveItem, CancelRequestMove = ViewModelCancelMoveItem,
            InsertGroup = ViewModelInsertGroup, UpdateGroup = ViewModelUpdateGroup, RemoveGroup = ViewModelRemoveGroup,
            /// <summary>
            /// Names without an initializer count on from the one before: AllRefresh is 9, so
            /// ANGLE_CHANGED is 10, Load 11, UpdateForHC 12, and MovingMode through
            /// LastLayerActivated 13 to 16.
            /// </summary>
            DIFF_FINISHED = ViewModelDiffFinished, AllRefresh = ViewModelReset, ANGLE_CHANGED, Load, UpdateForHC,
            MovingMode, FirstLayerActivated, PageLayerActivated, LastLayerActivated,
            // The system pages' views (menu: Update, settings: PageUpdated) reload when their list view model has
            // refreshed its groups and items from the model, which it sends as ViewModelDiffFinished.
            Update = ViewModelDiffFinished, PageUpdated = ViewModelDiffFinished,
        }
        public PageEventType Type { get; private set; }
        /// <summary>
        /// Set from the params array of the base constructor; the derived argument classes replace
        /// it with their own three-slot array.
        /// </summary>
        public object[] Params { get; protected set; }

        /*** Event Class ***/
        public PageEventArgs(PageEventType type, params object[] args)
        {
            this.Type = type;
            this.Params = args;
        }

        public override string ToString()
        {
            // The null-conditional length prints nothing when Params is null.
            return $"Type={Type.ToString()}" +
                $", Param Len={Params?.Length}";
        }
    }

    public class PageModelEventArgs : PageEventArgs
    {
        public Tile Tile { get; private set; }
        public Tile Parent { get; private set; }
        public int GroupIndex { get; private set; }
        public int ItemIndex { get; private set; }

        /// <summary>
        /// Passing null to the params parameter hands the base a null array, which the next line
        /// replaces, so Params always has three slots with unused ones null; GroupIndex and
        /// ItemIndex are -1 when not given.
        /// </summary>
        public PageModelEventArgs(PageEventType type, object param1 = null, object param2 = null, object param3 = null, Tile tile = null, Tile parent = null, int groupIndex = -1, int itemIndex = -1) : base(type, null)
        {
            this.Params = new object[] { param1, param2, param3 };

            this.Tile = tile;
            this.Parent = parent;
            this.GroupIndex = groupIndex;
            this.ItemIndex = itemIndex;
        }

        public override string ToString()
        {
            return base.ToString() +
                $"(group,item)=({GroupIndex},{ItemIndex})";
        }
    }

    public class PageViewModelEventArgs : PageEventArgs
    {
        public TileViewModel Tile { get; private set; }
        public TileViewModel Parent { get; private set; }
        public int GroupIndex { get; private set; }
        public int ItemIndex { get; private set; }

        /// <summary>
        /// Built the same way as PageModelEventArgs but carrying TileViewModel references for view
        /// observers.
        /// </summary>
        public PageViewModelEventArgs(PageEventType type, object param1 = null, object param2 = null, object param3 = null, TileViewModel tile = null, TileViewModel parent = null, int groupIndex = -1, int itemIndex = -1) : base(type, null)
        {
            this.Params = new object[] { param1, param2, param3 };

            this.Tile = tile;
            this.Parent = parent;
            this.GroupIndex = groupIndex;
            this.ItemIndex = itemIndex;
        }
    }
}
#endregion

#region Page MVVM Model
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public abstract class PageModelBase
    {
        /// <summary>
        /// AddObserver keeps duplicates out; Notify skips null entries.
        /// </summary>
        protected List<IModelObserver> observers = new List<IModelObserver>();

        public abstract IReadOnlyList<Tile> GetChildren(Tile parent);



        public abstract Tile AddItem(Entity parent, Entity entity, bool tryNotify = false);
        public abstract void RemoveItem(Entity parent, Entity entity, bool tryNotify = false);

        // These APIs are for MP-MSG Handler. The message from Application Manager doesn't have UI information.
        public abstract Tile AddItem(Entity parent, Entity entity, List<string> childList, bool force = false);
        public abstract Tile UpdateItem(Entity entity, Entity replace = null);
        public abstract Tile UpdateItem(Entity entity, bool tryNotify);
        public abstract void UpdateChild(Entity entity, List<string> childList);

        public abstract bool MoveItem(Tile parent, Tile previous, Tile curr);

        public abstract Entity MapEntity(Tile tileObj);

        public abstract void NotifyDownloadDone(string url);

        public void AddObserver(IModelObserver observer)
        {
            if (!observers.Contains(observer))
            {
                observers.Add(observer);
            }
        }

        public void RemoveObserver(IModelObserver observer)
        {
            if (observers.Contains(observer))
            {
                observers.Remove(observer);
            }
        }

        protected void Notify(PageModelEventArgs e)
        {
            // Because delivery runs over this copy, an observer removed inside OnNotify still
            // receives the current event, and one added there waits for the next.
            var observerList = new List<IModelObserver>(observers);
            observerList.Reverse();
            observerList.ForEach(o => {
                if (o == null) return;
                o.OnNotify(e);
            });
        }
    }
}
#endregion

#region Page MVVM View
namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Lifecycle and focus hooks a page view implements; as an IViewModelObserver it receives
    /// view-model events through OnNotify.
    /// </summary>
    public abstract class PageViewBase: IViewModelObserver
    {
        public abstract void OnNotify(PageViewModelEventArgs e);
        public abstract void CreateViews(object parent);
        public abstract void OnShow(bool withAni);
        public abstract void Start();
        public abstract void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate);
        public abstract void Stop(bool keepVM);
        public abstract void OnHide();
        public abstract void OnDestroy();

        public abstract Tile GetFocusedTile();
        // Request Animate Focus to target tile obj.
        // It is mainly for Drag
        public abstract bool SetFocus(bool defaultFocus, Tile curr, bool withAni);

        public abstract void OnStateChanged(string state, Object param1, Object param2=null);

        /// <summary>
        /// Move, menu and move-mode requests report false unless a subclass overrides them.
        /// </summary>
        public virtual bool RequestMove(Tile tile, bool timeout = false) { return false; }

        public virtual bool RequestMenu(Tile tile) { return false; }

        public virtual bool CancelMoveMode() { return false; }
    }
}
#endregion

#region WorkTable MVVM ViewModel
namespace Tizen.TV.Service.ViewPlugin.Page
{
    //
    // Page ViewModel
    //
    public class PageViewModelBase : IModelObserver
    {
        /// <summary>
        /// The constructor only stores the model and does not register with it, so OnNotify fires
        /// only once this instance has been added through the model's AddObserver.
        /// </summary>
        protected PageModelBase refModel = null;
        protected List<IViewModelObserver> observers = new List<IViewModelObserver>();

        public PageViewModelBase(PageModelBase model)
        {
            this.refModel = model;
        }

        public void AddObserver(IViewModelObserver observer)
        {
            // Unlike the model's AddObserver, a null observer is refused here.
            if (observer != null)
            {
                if (!observers.Contains(observer))
                {
                    observers.Add(observer);
                }
            }
        }

        public void RemoveObserver(IViewModelObserver observer)
        {
            if (observers.Contains(observer))
            {
                observers.Remove(observer);
            }
        }

        protected void Notify(PageViewModelEventArgs e)
        {
            // Same snapshot-and-reverse delivery as the model's Notify.
            var observerList = new List<IViewModelObserver>(observers);
            observerList.Reverse();
            observerList.ForEach(o => {
                if (o == null) return;
                o.OnNotify(e);
            });
        }

        /// <summary>
        /// The base ignores model events; a subclass can override this to turn them into
        /// PageViewModelEventArgs and pass them on through Notify.
        /// </summary>
        public virtual void OnNotify(PageModelEventArgs args)
        {
        }
        
    }
}
#endregion

#region Common Singleton
namespace Tizen.TV.Service.ViewPlugin.Page
{
    static class Singleton
    {
        /// <summary>
        /// Keyed by the static type argument, not the runtime type, so
        /// Register&lt;Base&gt;(derived) is found only through Resolve&lt;Base&gt;; the map lives
        /// for the whole process.
        /// </summary>
        static Dictionary<Type, object> singletonMap = new Dictionary<Type, object>();

        internal static bool Register<T>(T obj) where T : class
        {
            var objType = typeof(T);
            if (singletonMap.ContainsKey(objType))
            {
                FSLogger.DebugC($"Type is Already Registered. Type = {objType.Name}");
                // The first registration for a type stays; later ones are logged and return false
                // without replacing it.
                return false;
            }
            else
            {
                singletonMap[objType] = obj;
                return true;
            }
        }

        internal static T Resolve<T>() where T : class
        {
            object instance = null;
            if (!singletonMap.TryGetValue(typeof(T), out instance))
            {
                FSLogger.DebugC($"No Instance Found. Type = {typeof(T).Name}");
            }
            // When nothing is registered the log line is written and null is returned.
            return instance as T;
        }
    }
}
#endregion
