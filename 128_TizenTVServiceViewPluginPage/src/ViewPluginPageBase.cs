using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// ViewPluginPageBase class which is a base class for the view plugin
    /// The base class is the most layer on PageHolder
    /// The view plugin should implement CreateViewModel / CreateView
    /// The view plugin should define real viewmodel / view
    /// * ViewModel and View relationship should be sync
    ///</summary>
    public abstract class ViewPluginPageBase
    {
        /// <summary>
        /// The design for view holder
        /// ViewModel has some information that visible on view
        /// View exists only viewmodel
        /// Use this function to create viewmodel and setting specific data if you want
        /// This is interface
        /// </summary>
        /// <param name="root"></param>
        public abstract void CreateViewModel(Tile root);

        /// <summary>
        /// The design for view holder
        /// ViewModel has some information that visible on view
        /// View exists only viewmodel
        /// Use this function to create view and setting specific data if you want
        /// This is interface
        /// </summary>
        /// <param name="myView"></param>
        public abstract void CreateView(FLUX.FluxView myView);

        /// <summary>
        /// The design for view holder
        /// This viewholder has focused or not-focused
        /// Each viewholder has flag (focused true of false)
        /// </summary>
        public bool Focused { get; protected set; }

        /// <summary>
        /// ClassId shall be used to find a view plugin
        /// </summary>
        public string ClassID { get; protected set; }

        /// <summary>
        /// InstanceID allows for view plugin instance specification.
        /// It is a tag to differentiate the same view plugin instantiations.
        /// If the views of multiple instantiations are same view plugins get same InstanceID.
        /// It is a requirement that the same ClassID ensure the same InstanceID.
        /// </summary>
        public string InstanceID { get; protected set; }

        /// <summary>
        /// The design for viewholder
        /// This viewholder has root tile
        /// View holder can get the current root tile
        /// If it is null, Create should be called before
        /// </summary>
        public Tile RootTile { get; protected set; }

        /// <summary>
        /// The design for viewholder
        /// This viewholder has view model
        /// </summary>
        public PageViewModelBase ViewModel { get; protected set; }

        /// <summary>
        /// The design for viewholder
        /// This view holder has view
        /// </summary>
        public PageViewBase MainView { get; protected set; }

        /// <summary>
        /// The design for view holder
        /// This view holder has background view
        /// </summary>
        public FLUX.FluxView BackgroundView { get; protected set; } = null;

        /// <summary>
        /// Create viewholder instance, each instance has classID and instanceID
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="instanceId"></param>
        protected ViewPluginPageBase(string classId, string instanceId)
        {
            // The constructor only records the identifiers; no tile, view model or view exists
            // until Create and the CreateViewModel/CreateView overrides run.
            ClassID = classId;
            InstanceID = instanceId;
        }

        /// <summary>
        /// This function create view item
        /// Create background view, viewmodel and view
        /// It is virtual function
        /// </summary>
        /// <param name="bgView"></param>
        public virtual void Create(FLUX.FluxView bgView, Tile root)
        {
            // Both fields are only set here; a subclass override should call this base first so
            // that RootTile is available to the focus and selection handlers.
            BackgroundView = bgView;
            RootTile = root;
        }

        /// <summary>
        /// This function is called when the underlying view manager is changed its focus
        /// It is virtual function
        /// </summary>
        /// <param name="oldFocus"></param>
        /// <param name="newFocus"></param>
        /// <param name="animate"></param>
        public virtual void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            // Lifecycle and focus calls are forwarded through a null-conditional, so they do
            // nothing before MainView is assigned or after Destroy clears it.
            MainView?.OnFocusTransition(oldFocus, newFocus, animate);
        }

        /// <summary>
        /// This function make the viewholder start to handle and render
        /// It is virtual function
        /// </summary>
        public virtual void Start()
        {
            MainView?.Start();
        }

        /// <summary>
        /// This function stops the processes, but the view is not removed
        /// It is virtual function
        /// </summary>
        public virtual void Stop(bool keepVM)
        {
            MainView?.Stop(keepVM);
        }

        /// <summary>
        /// This function allow the viewholder become visible
        /// It is virtual function
        /// </summary>
        public virtual void Show(bool animation = true)
        {
            MainView?.OnShow(animation);
        }

        /// <summary>
        /// Tile update function
        /// </summary>
        public virtual void Update(Tile entity)
        {
            // Replaces the root tile only; the view is not told, so an override must refresh
            // MainView itself if the new tile should change what is shown.
            RootTile = entity;
        }

        /// <summary>
        /// This function make the viewholder invisible
        /// It is virtual function
        /// </summary>
        public virtual void Hide()
        {
            MainView?.OnHide();
        }

        /// <summary>
        /// This function destroy the viewholder
        /// It is virtual function
        /// </summary>
        public virtual void Destroy()
        {
            // MainView receives OnDestroy before the reference is dropped, so the view can release
            // its resources while still reachable. ViewModel and RootTile are left as they are.
            BackgroundView = null;
            MainView?.OnDestroy();
            MainView = null;
        }

        /// <summary>
        /// This function set the viewholder focused
        /// Change focused to true
        /// It is virtual function
        /// </summary>
        public virtual void OnFocused(bool notifyEvent = true)
        {
            // The flag changes even when notifyEvent is false, so callers can sync local state
            // without sending a focus event back to the tile.
            Focused = true;

            if (notifyEvent)
            {
                FSLogger.DebugC("ViewPlugin.Focused");
                // RootTile is dereferenced without a null check, so Create must have run before
                // focus is reported with notifyEvent true; only ViewPluginEntity may be null.
                var entity = RootTile.ViewPluginEntity;
                entity?.OnFocused(entity.CurrentElement);
            }
        }

        /// <summary>
        /// This function unset the viewholder focused
        /// Change focused to false
        /// It is virtual function
        /// </summary>
        public virtual void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            // The selected argument is not used here; only the flag update and the optional
            // notification take place.
            Focused = false;
            if (notifyEvent)
            {
                FSLogger.DebugC("ViewPlugin.Unfocused");
                // As with OnFocused, RootTile must be set when notifyEvent is true; the entity is
                // told which element it had current when focus left.
                var entity = RootTile.ViewPluginEntity;
                entity?.OnUnfocused(entity.CurrentElement); 
            }
        }

        /// <summary>
        /// This function set the viewholder selected
        /// It is virtual function
        /// </summary>
        public virtual void OnSelected()
        {
            FSLogger.DebugC("tile.Selected");
            // Unlike the focus handlers, selection always notifies the entity and needs RootTile
            // to be set.
            var entity = RootTile.ViewPluginEntity;
            entity?.OnSelected(entity.CurrentElement);
        }

        /// <summary>
        /// This function request move mode
        /// </summary>
        public virtual bool RequestMove(Tile tile, bool timeout = false)
        {
            // Without a view the request is reported as not handled by returning false.
            return MainView?.RequestMove(tile, timeout) ?? false;
        }

        /// <summary>
        /// This function request menu
        /// </summary>
        public virtual bool RequestMenu(Tile tile)
        {
            return MainView?.RequestMenu(tile) ?? false;
        }

        /// <summary>
        /// This function cancel move mode
        /// </summary>
        public virtual bool CancelMoveMode()
        {
            return MainView?.CancelMoveMode() ?? false;
        }

        /// <summary>
        /// This function receive dynamic attributes and update view slightly
        /// </summary>
        public virtual void UpdateAttribute(Newtonsoft.Json.Linq.JObject json)
        {
        }

        /// <summary>
        /// This function set the view model's focus
        /// </summary>
        public virtual bool SetFocus(bool defaultFocus, Tile curr, bool withAni)
        {
            // Returns false when no view exists, so callers can treat a missing view as focus not
            // taken.
            return MainView?.SetFocus(defaultFocus, curr, withAni) ?? false;
        }

        /// <summary>
        /// This function receive state changed event
        /// </summary>
        public virtual void OnStateChanged(string state, object param1 = null, object param2 = null)
        {
            MainView?.OnStateChanged(state, param1, param2);
        }

        /// <summary>
        /// This function provides new API. View holder can tell a preset nugget class.
        /// When the presenter invokes this function, the view holder sets preset and preset type to the given reference
        /// The presenter will change the its class loader from default to the returned class loader
        /// Finally the presenter load preset from the returned class loader with preset
        /// This function is to support 3rd party device view.
        /// </summary>
        /// <param name="preset"></param>
        /// <param name="presetType"></param>
        public virtual void GetPresetInfo(out string preset, out global::System.Type presetType)
        {
            // The default result is a null preset with typeof(void), which marks the preset type
            // as unknown.
            preset = null;
            presetType = typeof(void);    // this means unknown type
        }
    }
}
