/*
 * Abstract base for view plugins, each bound by its Create overload either to a JSON description
 * or to an Entity, which decides how focus, unfocus and select are reported. In entity mode, an
 * element whose UIJson has neither UID nor bp_id is handled locally, through EntityObserver pre
 * and post conditions and the Entity's own handlers. Any other element is reported outward by IPC,
 * and selection tries a socket first when the element asks for a loading time. Focus travels down
 * the Child tree through MoveFocus and SetFocus, with subclasses filling in defaults through
 * virtual hooks. One static image box draws the focus line and moves to whichever plugin shows it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig ;
using Tizen.TV.System;

namespace Tizen.TV.Service.ViewPlugin
{
    using NUI = Tizen.NUI.BaseComponents;

    public abstract class ViewPluginBase
    {
        public abstract string Doxygen();

        public NUI.View MyView { get; protected set; } = null;

        /// <summary>
        /// Only this view can host the focus line; ShowFocusLine does nothing while it is null, so
        /// plugins created with the NUI.View overloads never show one.
        /// </summary>
        public FluxView MyFluxView { get; protected set; } = null;

        public ViewPluginBase Parent { get; protected set; }

        /// <summary>
        /// MoveFocus forwards keys to this child only while it is still in Child; otherwise it
        /// falls back to SetDefalutFocus.
        /// </summary>
        public ViewPluginBase FocusedChild { get; protected set; }

        public bool Focused { get; protected set; }

        public bool Focusable { get; protected set; }

        public string ClassID { get; protected set; }

        public string InstanceID { get; protected set; }

        public JObject Json { get; protected set; }

        public Entity MyEntity { get; protected set; }

        /// <summary>
        /// Set by whichever Create overload ran last; it decides whether SetFocus reads Json or the
        /// entity's UIJson, and whether focus and select events are sent at all.
        /// </summary>
        public bool IsEntityMode { get; protected set; }

        public bool NoScale { get; protected set; } = false;

        /// <summary>
        /// Static, so every plugin shares one image box; showing the line on one view detaches it
        /// from any other.
        /// </summary>
        private static ImageBox focusEffectImageBox = null;

        public List<ViewPluginBase> Child = new List<ViewPluginBase>();

        public ShapeManager.Shape Shape { get; protected set; } = ShapeManager.Shape.RECTANGLE;

        public bool NoListEffect { get; protected set; } = false;

        public bool PortraitMode { get; set; } = false;

        public int ParentHeight { get; set; } = 0 ;

        public bool UpdateByRotation { get; protected set; } = false;

        public bool LineEffect { get; set; } = false ;

        public event Action SizeChangedEvent = null;

        /// <summary>
        /// Values count up from the previous member, so RoundInnerLine is 0, RectInnerLine and Line
        /// are 1, None and NONE are 2, FocusBackground is 2 as well, and UIAdvanced is 3.
        /// </summary>
        public enum FocusLineEffect
        {
            RoundInnerLine,
            RectInnerLine,
            None,
            // Names the ViewPlugin Home tiles (139) use.
            NONE = None,
            Line = RectInnerLine,
            FocusBackground,
            UIAdvanced,
        };

        public FocusLineEffect FocusLine { get; protected set; } = FocusLineEffect.None;

        /// <summary>
        /// Tracks whether this instance has attached the shared box, so a repeated show does not
        /// re-add it and a hide only detaches what this instance showed.
        /// </summary>
        private bool currentFocusLineVisible = false ;

        public enum KeyValue
        {
            Right,
            Left,
            Up,
            Down,
            Ok
        }

        /// <summary>
        /// A new plugin is focusable with no focused child; a Create overload must run afterwards
        /// to bind a view and data.
        /// </summary>
        protected ViewPluginBase(ViewPluginBase parent, string classId, string instanceId)
        {
            Parent = parent;
            ClassID = classId;
            InstanceID = instanceId;
            Focusable = true;
            FocusedChild = null;
        }

        public virtual void Create(NUI.View myView, JObject json)
        {
            MyView = myView;
            Json = json;
            IsEntityMode = false;
        }

        public virtual void Create(FluxView myView, Entity entity)
        {
            MyFluxView = myView;
            MyEntity = entity;
            IsEntityMode = true;
        }

        public virtual void Create(NUI.View myView, Entity entity)
        {
            MyView = myView;
            MyEntity = entity;
            IsEntityMode = true;
        }

        /// <summary>
        /// The default gives four comma-separated -1 values for any child number.
        /// </summary>
        public virtual string ChildPosition(int childNum)
        {
            return "-1,-1,-1,-1";
        }

        public virtual void Show()
        {
            MyView?.Show();
            MyFluxView?.Show();
        }

        public virtual void Update(JObject obj)
        {
            Json = obj;
        }

        public virtual void Update(Entity entity)
        {
            MyEntity = entity;
        }

        public virtual void Hide()
        {
            MyView?.Hide();
            MyFluxView?.Hide();
        }

        public virtual void Destroy()
        {
            // Drops the view references without hiding them; Show and Hide then do nothing because
            // both use null-conditional calls.
            MyView = null;
            MyFluxView = null;
        }

        /// <summary>
        /// Sets Focused first, then, in entity mode with notifyEvent, reports focus locally or over
        /// IPC before showing the focus line.
        /// </summary>
        public virtual void OnFocused(bool notifyEvent = true)
        {
            Focused = true;
            if (this.IsEntityMode && notifyEvent)
            {
                // Returning here also skips showing the focus line, though Focused is already
                // true.
                if(this.MyEntity.CurrentElement == null)
                {
                    return ;
                }

                JObject json = JObject.Parse(this.MyEntity?.CurrentElement?.UIJson);
                // Neither UID nor bp_id means the element is handled locally; either one present
                // sends the event over IPC with both values.
                if (String.IsNullOrWhiteSpace(json["UID"]?.ToString()) && String.IsNullOrWhiteSpace(json["bp_id"]?.ToString()))
                {
                    // A true precondition stops the local event and also leaves the focus line
                    // hidden.
                    if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Focused, this.MyEntity.CurrentElement))
                    {
                        return;
                    }

                    // The entity travels as userdata through FSEventManager, and its OnFocused is
                    // called with its current element; a null userdata is logged and skipped.
                    FSEventManager.Send<FSEventManager.Object>(delegate(FSEventManager.Object o){ var userdata = (Entity)o.userdata; if (userdata == null) { FSLogger.ErrorC("Skip OnFocused"); return;} userdata.OnFocused(userdata.CurrentElement);}, new FSEventManager.Object(this.MyEntity));
                    Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Focused, this.MyEntity.CurrentElement);
                }
                else
                {
                    FSLogger.DebugC("ViewPlugin.Focused");
                    Singleton<IPCManager>.GetInstance().SendEvent(IPCEvent.OnFocused, json["UID"]?.ToString(), json["bp_id"]?.ToString());
                }
            }

            FocusLineVisible = true;
        }

        /// <summary>
        /// Mirrors OnFocused for losing focus; the selected argument is not read here.
        /// </summary>
        public virtual void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            Focused = false;

            if (this.IsEntityMode && notifyEvent)
            {
                if(this.MyEntity.CurrentElement == null)
                {
                    return ;
                }

                FSLogger.DebugC("ViewPlugin.Unfocused");
                JObject json = JObject.Parse(this.MyEntity?.CurrentElement?.UIJson);
                if (String.IsNullOrWhiteSpace(json["UID"]?.ToString()) && String.IsNullOrWhiteSpace(json["bp_id"]?.ToString()))
                {
                    if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Unfocused, this.MyEntity.CurrentElement))
                    {
                        return;
                    }
                    FSEventManager.Send<FSEventManager.Object>(delegate(FSEventManager.Object o){ var userdata = (Entity)o.userdata; if (userdata == null) { FSLogger.ErrorC("Skip OnUnfocused"); return;} userdata.OnUnfocused(userdata.CurrentElement);}, new FSEventManager.Object(this.MyEntity));
                    Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Unfocused, this.MyEntity.CurrentElement);
                }
                else
                {
                    Singleton<IPCManager>.GetInstance().SendEvent(IPCEvent.OnUnfocused, json["UID"]?.ToString(), json["bp_id"]?.ToString());
                }
            }

            // The early returns above leave the focus line and LineEffect unchanged.
            FocusLineVisible = false;
            LineEffect = false ;
        }

        private bool focusLineVisible = false;
        /// <summary>
        /// Every assignment, even of the current value, re-runs show or hide on the shared box.
        /// </summary>
        public bool FocusLineVisible
        {
            get { return focusLineVisible; }
            set
            {
                focusLineVisible = value;
                // On signage devices the line is always hidden, even when set to true.
                if (focusLineVisible && !FSSystemProperty.IsSignage)
                    ShowFocusLine();
                else
                    HideFocusLine();
            }
        }

        private void HideFocusLine()
        {
            // Detaches only if this instance showed the box and it is still under this MyFluxView,
            // since another plugin may have taken it meanwhile.
            if (focusEffectImageBox != null && currentFocusLineVisible && MyFluxView?.FindChildByName("focusEffectImageBox") != null)
            {
                focusEffectImageBox.Unparent();
                FSLogger.InfoC("HideFocusLine");
            }
            currentFocusLineVisible = false ;
        }

        private void ShowFocusLine()
        {
            FSLogger.InfoC("MyFluxView == %s1, currentFocusLineVisible = %s2",(MyFluxView == null)?"null":"view", (currentFocusLineVisible)?"true":"false");

            // Comparing against None also rules out FocusBackground, which has the same value.
            if (MyFluxView != null && FocusLine != FocusLineEffect.None && currentFocusLineVisible == false)
            {
                // Created lazily on first use, with touch and tap input turned off.
                if (focusEffectImageBox == null)
                {
                    focusEffectImageBox = new ImageBox
                    {
                        Name = "focusEffectImageBox",
                        WidthResizePolicy = ResizePolicyType.KeepSizeFollowingParent,
                        HeightResizePolicy = ResizePolicyType.KeepSizeFollowingParent
                    };
                    focusEffectImageBox.InputEnabler["Touch"] = false;
                    focusEffectImageBox.InputEnabler["Tap"] = false;

                }

                // Detach from any previous plugin's view before adding it here.
                focusEffectImageBox.Unparent();

                currentFocusLineVisible = true ;
                MyFluxView.Add(focusEffectImageBox);
                focusEffectImageBox.RaiseToTop();
                // Sized from UnfocusedUnitSize, which is 0 by 0 unless a subclass overrides it.
                focusEffectImageBox.UnitSize = UnfocusedUnitSize();

                // On a 4K image resolution the file names get a "4k/" folder prefix; otherwise
                // they are used as they are.
                string resourcePath = (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.Image4K) ? "4k/" : "";

                // Only the round and rect lines choose an image; UIAdvanced leaves whatever
                // ResourceUrl the shared box already had.
                switch (FocusLine)
                {
                    case FocusLineEffect.RoundInnerLine:
                        // Round lines use a separate nine-patch image in PortraitMode.
                        focusEffectImageBox.ResourceUrl = (PortraitMode) ? ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", resourcePath + "i_img_focus_stroke_app.portrait.9.webp") : ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", resourcePath + "i_img_focus_stroke_app.9.webp");
                        break;
                    case FocusLineEffect.RectInnerLine:
                        focusEffectImageBox.ResourceUrl = ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", resourcePath + "i_img_focus_stroke_content.9.webp");
                        break;
                }

                focusEffectImageBox.UpdateLayout();
                FSLogger.InfoC("ShowFocusLine");
            }
        }

        /// <summary>
        /// Only entity mode reports selection; a null current element ends it silently.
        /// </summary>
        public virtual void OnSelected()
        {
            if (this.IsEntityMode)
            {
                if (this.MyEntity.CurrentElement == null)
                {
                    return ;
                }
                FSLogger.DebugC("tile.Selected");
                JObject json = JObject.Parse(this.MyEntity?.CurrentElement?.UIJson);
                string uid = json["UID"]?.ToString();
                string bpid = json["bp_id"]?.ToString();
                if (String.IsNullOrWhiteSpace(uid) && String.IsNullOrWhiteSpace(bpid))
                {
                    if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Selected, MyEntity.CurrentElement))
                        return ;

                    MyEntity.OnSelected(MyEntity.CurrentElement);
                    Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Selected, MyEntity.CurrentElement);
                }
                else
                {
                    // A missing key gives 0 and goes straight to IPC; "300" parses to 300, so the
                    // socket is tried first and IPC is used only if SendOnSelected returns false.
                    int selectLoadingTime = (json["select_loading_time"] != null) ? int.Parse(json["select_loading_time"].ToString(), CultureInfo.InvariantCulture) : 0;
                    if (selectLoadingTime > 0)
                    {
                        if (!Singleton<SocketClient>.GetInstance().SendOnSelected(uid, bpid, MyEntity.ID))
                        {
                            FSLogger.ErrorC("Failed to send event by socket. Try IPC (%s1, %s2)", uid, bpid);
                            Singleton<IPCManager>.GetInstance().SendOnSelected(uid, bpid, MyEntity.ID);
                        }
                        else
                        {
                            FSLogger.DebugC("Succeeded to send event by socket. (%s1, %s2)", uid, bpid);
                        }
                    }
                    else
                    {
                        Singleton<IPCManager>.GetInstance().SendOnSelected(uid, bpid, MyEntity.ID);
                    }
                }
            }
        }

        public virtual void VisibilityChanged(bool isVisible, bool isEntirely)
        {
        }

        public virtual void UpdateDummyResource(bool isDummy)
        {
        }

        public virtual void UpdateAttribute(JObject json)
        {
        }

        /// <summary>
        /// Returns true by default for every entity.
        /// </summary>
        public virtual bool CanCreate(Entity entity)
        {
            return true;
        }

        /// <summary>
        /// Base returns null, meaning no default focus; subclasses pick a child or themselves.
        /// </summary>
        protected virtual ViewPluginBase SetDefalutFocus()
        {
            return null;
        }

        /// <summary>
        /// Raises SizeChangedEvent for subscribers; nothing happens when none are attached.
        /// </summary>
        protected virtual void NotifySizeChanged()
        {
            SizeChangedEvent?.Invoke();
        }

        /// <summary>
        /// Called with the focused child's index when that child cannot move focus itself; the base
        /// returns null, so the move fails.
        /// </summary>
        protected virtual ViewPluginBase KeyHandlingforMoveFocus(KeyValue direction, int focusIndex)
        {
            return null;
        }

        /// <summary>
        /// Only the focusable key is read from the UI JSON; because it defaults to true, a missing
        /// key counts as focusable.
        /// </summary>
        private class UIData
        {
            public bool focusable { get; set; } = true;
        }

        /// <summary>
        /// Takes focus itself when its JSON allows it, clearing FocusedChild; otherwise it
        /// delegates to SetDefalutFocus.
        /// </summary>
        public virtual ViewPluginBase SetFocus()
        {
            ViewPluginBase viewPlugin = null;
            UIData json;
            if (!IsEntityMode)
            {
                json = Json.ToObject<UIData>();
            }
            else
            {
                JObject jobj = JObject.Parse(MyEntity?.CurrentElement?.UIJson);
                json = jobj.ToObject<UIData>();
            }
            // A null result from the JSON conversion counts as not focusable.
            if (json?.focusable ?? false)
            {
                FSLogger.DebugC("ViewPlugin SetFocus : %s1@%s2", ClassID, InstanceID);
                this.FocusedChild = null;
                viewPlugin = this;
            }
            else
            {
                viewPlugin = SetDefalutFocus();
            }
            return viewPlugin;
        }

        /// <summary>
        /// Returns the plugin that should receive focus after a key, or null when the move cannot
        /// be handled at this level.
        /// </summary>
        public virtual ViewPluginBase MoveFocus(KeyValue direction)
        {
            FSLogger.DebugC("ViewPlugin MoveFocus : %s1@%s2 Direction : %s3", ClassID, InstanceID, FSLogger.GetEnumName(direction));

            ViewPluginBase viewPlugin = null;
            if (FocusedChild == null || !Child.Contains(FocusedChild))
            {
                viewPlugin = SetDefalutFocus();
            }
            else
            {
                int focusIndex = Child.IndexOf(FocusedChild);
                // Recursion: the focused child first tries the move within its own subtree.
                viewPlugin = Child[focusIndex].MoveFocus(direction);

                // HandlingforMoveFocus
                if (viewPlugin == null)
                {
                    viewPlugin = KeyHandlingforMoveFocus(direction, focusIndex);
                }
            }
            return viewPlugin;
        }

        /// <summary>
        /// The default reports no preset, with typeof(void) as its type.
        /// </summary>
        public virtual void GetPresetInfo(out string preset, out Type presetType)
        {
            preset = null;
            presetType = typeof(void);
        }

        public virtual Size2D UnfocusedSize()
        {
            // Zero size by default; FocusedSize and SelectedSize follow it unless overridden.
            return new Size2D(0,0);
        }

        /// <summary>
        /// ShowFocusLine sizes the focus line from this value.
        /// </summary>
        public virtual FLUX.UnitSize UnfocusedUnitSize()
        {
            return new FLUX.UnitSize(0, 0);
        }

        public virtual Size2D FocusedSize()
        {
            return UnfocusedSize();
        }

        public virtual Size2D SelectedSize()
        {
            return UnfocusedSize();
        }
    }
}
