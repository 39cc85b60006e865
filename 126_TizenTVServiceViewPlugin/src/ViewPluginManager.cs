/*
 * Public side of the view plugin manager singleton. It turns an entity's UI JSON into a plugin
 * instance, sizes or scales the views around it, and forwards lifecycle, focus and selection calls
 * to plugins. Both Create overloads read the JSON "type" field and ask Instance for the factory
 * delegate stored under that class ID in vvm, then call it outside the table lock. One Create
 * overload lays the plugin into a FluxView using unit sizes, and the other builds a child View
 * positioned from the JSON. Destroy, Show and Hide recurse through each plugin's Child list,
 * handling children before the plugin itself, while GetFocus follows the FocusedChild chain down
 * to its end.
 */
using System;
using System.Linq;
using System.Globalization;

using Newtonsoft.Json.Linq;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// The ViewPlugin Manager Class
    /// </summary>
    public sealed partial class ViewPluginManager : Singleton<ViewPluginManager>
    {

        /// <summary>
        /// Create Instance, get from internal HashMap
        /// </summary>
        /// <param name="parent">Parent ViewPlugin</param>
        /// <param name="classId">Key in HashMap</param>
        /// <param name="instanceId">Instance ID</param>
        /// <returns>ViewPlugin</returns>
        public ViewPluginBase Instance(ViewPluginBase parent, string classId, string instanceId)
        {
            // Stays null on every failure path, so callers receive null rather than an exception.
            ViewPluginBase _vpb = null;
            using (new CheckTime("ClassID:" + classId + ", InstanceID:" + instanceId))
            {
                if (string.IsNullOrEmpty(classId))
                {
                    FSLogger.DebugC("ClassID is Null");
                    return null;
                }

                try
                {
                    //Make sure using the mutex to manage the shared resource, which is declared in ViewPluginManager
                    DelegateFork _lv = null;
                    // The key check and the Data lookup run under a lock on vvm.hashs. The factory
                    // is copied out and invoked after the lock is released, so plugin construction
                    // never holds it.
                    lock (vvm.hashs)
                    {
                        if (vvm.hashs.ContainsKey(classId) == false)
                        {
                            FSLogger.DebugC("Can't find the key Extension class: %s1, CNT: %d1", vvm.hashs.Count, classId);
                            return null;
                        }

                        //store the ViewPlugin Class key for easyviewplugin
                        _lv = vvm.Data(classId);
                        // A key that is present but has no delegate also yields null.
                        if (_lv == null)
                        {
                            FSLogger.DebugC("Can't find the key Component class ");
                            return null;
                        }
                    }
                    //get the ViewPlugin Instance
                    _vpb = _lv(parent, instanceId);
                }
                catch (Exception e)
                {
                    // An exception from the lookup or from the factory is logged, and null is
                    // returned.
                    FSLogger.Exception(e);
                }
            }
            return _vpb;
        }

        /// <summary>
        /// Internal function, calculate view output scale
        /// </summary>
        /// <param name="firstSize">First View Size</param>
        /// <param name="sceondSize">Second View Size</param>
        /// <returns></returns>
        private float GetScale(float firstSize, float sceondSize)
        {
            // If either size is zero the result is 1, meaning no scaling and no division by zero.
            // Otherwise it is the plain ratio, for example 1080 and 540 give 2.
            if (firstSize == 0 || sceondSize == 0)
            {
                return 1f;
            }
            return firstSize / sceondSize;
        }

        /// <summary>
        /// View created through ViewPlugin Manager, all here will initialize
        /// and set a default value.
        /// </summary>
        /// <param name="pView">Parent View</param>
        /// <param name="json">View Update JSON data</param>
        /// <returns>Final View</returns>
        private View CreateView(View pView, JObject json)
        {
            View csView = new View();
            csView.ParentOrigin = ParentOrigin.Center;
            csView.PivotPoint = PivotPoint.Center;
            csView.PositionUsesPivotPoint = true;

            // Logic objects take the parent's size with no position set. All other views are
            // placed and sized from the "position" string by ParsePosition.
            if (json["isLogicObject"]?.ToString() == "true")
            {
                FSLogger.DebugC("isLogicObject true");

                csView.Size2D = pView.Size2D;
            }
            else
            {
                FSLogger.DebugC("isLogicObject false");

                ParsePosition(pView, csView, json["position"]?.ToString());
            }
            return csView;
        }

        /// <summary>
        /// View created through ViewPlugin Manager, all here will initialize
        /// and set a default value.
        /// </summary>
        /// <returns>Final View</returns>
        private FluxView CreateView()
        {
            FluxView csView = new FluxView();
            csView.ParentOrigin = ParentOrigin.Center;
            csView.PivotPoint = PivotPoint.Center;
            csView.PositionUsesPivotPoint = true;
            return csView;
        }

        /// <summary>
        /// This function is only use to verify specific ViewPlugin stored in hashtable, and not to
        /// know weather specific ViewPlugin valid name.
        /// </summary>
        /// <param name="classId">Classname(ID)</param>
        /// <returns>Return false if not found a specific ViewPlugin. Otherwise return true.</returns>
        public bool Verification(string classId)
        {
            // A null or empty ID returns false before any lock is taken.
            if (string.IsNullOrEmpty(classId))
            {
                FSLogger.DebugC("Can't find the key, classId is null");
                return false;
            }

            using (new CheckTime("Verify ViewPlugin"))
            {
                try
                {
                    // Checks only that the key exists, unlike Instance, which also requires a
                    // non-null delegate. A true result here can still mean Instance returns null.
                    lock (vvm.hashs)
                    {
                        if (vvm.hashs.ContainsKey(classId) == false)
                        {
                            FSLogger.DebugC("Can't find the key Extension class: %s1, CNT: %d1", vvm.hashs.Count, classId);
                            return false;
                        }
                        return true;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                // Reached only when the lookup throws.
                return false;
            }
        }

        /// <summary>
        /// Crate external ViewPlugin
        /// </summary>
        /// <param name="parent">Parent ViewPlugin</param>
        /// <param name="entity">Entity</param>
        /// <param name="parentView">Parent View for calculating initial size</param>
        /// <returns>Final ViewPlugin</returns>
        public ViewPluginBase Create(ViewPluginBase parent, Entity entity, FluxView parentView, int parentHeight = 0, bool portraitMode = false)
        {
            if (entity == null)
            {
                FSLogger.Exception(new Exception("Entity should not be null!"));
                return null;
            }

            using (new CheckTime("Create"))
            {
                FSLogger.DebugC("ClassID: %s1 ID: %s2 InstanceID: %s3", entity.ClassID, entity.ID, entity.InstanceID);
                // An entity without UI JSON produces no plugin and null. JObject.Parse is not
                // guarded, so malformed JSON throws out of Create.
                if (entity.CurrentElement?.UIJson != null)
                {
                    JObject json = JObject.Parse(entity.CurrentElement.UIJson);
                    // The class ID comes from the JSON "type" field, not from entity.ClassID,
                    // which is only logged.
                    ViewPluginBase viewPlugin = Singleton<ViewPluginManager>.GetInstance().Instance(parent, json["type"]?.ToString(), entity.InstanceID);

                    if (viewPlugin != null)
                    {
                        FSLogger.DebugC("ViewPlugin != null");
                        // The parent's unit size is read before the plugin's Create so that the
                        // branch below can compare it with the size afterwards.
                        UnitSize parentSize = parentView.UnitSize;

                        CheckPresetRegistered(viewPlugin);

                        // An unsized parent that is given a parentHeight gets width 0 and that
                        // height before the plugin lays itself out. Because parentSize was read
                        // earlier, the scaling below is then skipped.
                        if (parentHeight != 0 && (parentSize.Width == 0 || parentSize.Height == 0))
                        {
                            parentView.UnitSize = new UnitSize(0, parentHeight);
                        }

                        viewPlugin.ParentHeight = parentHeight;
                        viewPlugin.PortraitMode = portraitMode;
                        viewPlugin.Create(parentView, entity);

                        if (parent != null)
                        {
                            parent.Child.Add(viewPlugin);
                        }

                        // If the parent had no size before Create, only the resulting size is
                        // logged. Otherwise the parent is scaled by its earlier height over its
                        // height after Create, for example 1080 before and 540 after gives a scale
                        // of 2 in x and y, with 1 in z.
                        if (parentSize.Width == 0 || parentSize.Height == 0)
                        {
                            FSLogger.DebugC("parentViewSize = %d1X%d2", parentView.UnitSizeWidth, parentView.UnitSizeHeight);
                        }
                        else
                        {
                            float scale = GetScale(parentSize.Height, parentView.UnitSizeHeight);
                            FSLogger.DebugC("ViewPlugin Resize scale : %f1!!!", scale);

                            parentView.Scale = new Tizen.NUI.Vector3(1f * scale, 1f * scale, 1f);
                        }
                        return viewPlugin;
                    }
                    else
                    {
                        FSLogger.ErrorC("Viewplugin is null");
                        return null;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Crate external ViewPlugin
        /// </summary>
        /// <param name="parent">Parent ViewPlugin</param>
        /// <param name="entity">Entity</param>
        /// <param name="parentView">Parent View for calculating initial size</param>
        /// <returns>Final ViewPlugin</returns>
        public ViewPluginBase Create(ViewPluginBase parent, Entity entity, View parentView)
        {
            if (entity == null)
            {
                FSLogger.Exception(new Exception("Entity should not be null!"));
                return null;
            }

            using (new CheckTime("Create"))
            {
                FSLogger.DebugC("ClassID: %s1 ID: %s2 InstanceID: %s3", entity.ClassID, entity.ID, entity.InstanceID);
                if (entity.CurrentElement?.UIJson != null)
                {
                    JObject json = JObject.Parse(entity.CurrentElement.UIJson);
                    ViewPluginBase viewPlugin = Singleton<ViewPluginManager>.GetInstance().Instance(parent, json["type"]?.ToString(), entity.InstanceID);

                    if (viewPlugin != null)
                    {
                        FSLogger.DebugC("ViewPlugin != null");
                        // The plugin is built into a new centred child view rather than directly
                        // into parentView.
                        View csView = CreateView(parentView, json);
                        viewPlugin.Create(csView, entity);

                        if (parent != null)
                        {
                            parent.Child.Add(viewPlugin);
                        }

                        // A parent with zero width or height adopts the child view's size.
                        // Otherwise the child is scaled by parent height over child height, for
                        // example a 720 parent and a 360 child give a scale of 2.
                        if (parentView.Size.Width == 0 || parentView.Size.Height == 0)
                        {
                            FSLogger.DebugC("parentViewSize == myViewSize");
                            parentView.Size2D = csView.Size2D;
                        }
                        else
                        {
                            float scale = GetScale(parentView.Size.Height, csView.Size.Height);
                            FSLogger.DebugC("ViewPlugin Resize scale : %f1!!!", scale);

                            csView.Scale = new Tizen.NUI.Vector3(1f * scale, 1f * scale, 1f);
                        }

                        // The child view is attached only after it has been sized and scaled.
                        parentView.Add(csView);
                        return viewPlugin;
                    }
                    else
                    {
                        FSLogger.ErrorC("Viewplugin is null");
                        return null;
                    }
                }
                    return null;
            }
        }



        /// <summary>
        /// Update External ViewPlugin
        /// </summary>
        /// <param name="root">Parent ViewPlugin</param>
        /// <param name="curr">Child ViewPlugin</param>
        /// <param name="entity">Update Entity</param>
        /// <returns>Return true if success, otherwise return false</returns>
        public bool Update(ViewPluginBase root, ViewPluginBase curr, Entity entity, bool portraitMode = false)
        {
            // Returns true for any non-null curr, even when there is no UI JSON and only
            // PortraitMode was set. It returns false only when curr is null.
            using (new CheckTime("Update " + curr?.ClassID + " / " + curr?.InstanceID))
            {
                if (curr != null)
                {
                    curr.PortraitMode = portraitMode;

                    if (entity?.CurrentElement?.UIJson != null)
                    {
                        curr.Update(entity);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Destory specific ViewPlugin
        /// </summary>
        /// <param name="plugin"></param>
        public void Destroy(ViewPluginBase plugin)
        {
            // The plugin must be non-null, because its ClassID is read first. Children are
            // destroyed depth-first before the plugin itself.
            using (new CheckTime("Destroy " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                foreach (ViewPluginBase child in plugin.Child)
                {
                    Singleton<ViewPluginManager>.GetInstance().Destroy(child);
                }

                plugin.Destroy();
            }
        }

        /// <summary>
        /// Show specific ViewPlugin
        /// </summary>
        /// <param name="plugin"></param>
        public void Show(ViewPluginBase plugin)
        {
            // The plugin must be non-null. Children are shown depth-first before the plugin
            // itself.
            using (new CheckTime("Show " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                foreach (ViewPluginBase child in plugin.Child)
                {
                    Singleton<ViewPluginManager>.GetInstance().Show(child);
                }

                plugin.Show();
            }
        }

        /// <summary>
        /// hide specific ViewPlugin
        /// </summary>
        /// <param name="plugin"></param>
        public void Hide(ViewPluginBase plugin)
        {
            // The plugin must be non-null. Children are hidden depth-first before the plugin
            // itself.
            using (new CheckTime("Hide " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                foreach (ViewPluginBase child in plugin.Child)
                {
                    Singleton<ViewPluginManager>.GetInstance().Hide(child);
                }

                plugin.Hide();
            }
        }

        /// <summary>
        /// Set Focus Change received from Presentation Engine
        /// </summary>
        /// <param name="plugin">ViewPlugin</param>
        public void SetFocus(ViewPluginBase plugin, string focusedVpObj, bool notifyEvent = true)
        {
            if (plugin == null)
            {
                FSLogger.ErrorC("Viewplugin is null");
            }
            else
            {
                using (new CheckTime("plugin : " + plugin.ClassID + "@" + plugin.InstanceID + " SetFocus : " + focusedVpObj))
                {
                    // "default" focuses the plugin. "none" and "selected" both unfocus it, and the
                    // first argument tells OnUnfocused whether the plugin stays selected. Any
                    // other value is only logged.
                    switch (focusedVpObj)
                    {
                        case "default" :
                        {
                            plugin.OnFocused(notifyEvent);
                            break;
                        }
                        case "none" :
                        {
                            plugin.OnUnfocused(false, notifyEvent);
                            break;
                        }
                        case "selected" :
                        {
                            plugin.OnUnfocused(true, notifyEvent);
                            break;
                        }
                        default:
                        {
                            FSLogger.ErrorC("Please Check the focusedVpObj.");
                            break;
                        }
                    }
                }
            }
        }

        public void OnSelected(ViewPluginBase plugin)
        {
            // A null plugin is logged and nothing else happens.
            if (plugin == null)
            {
                FSLogger.ErrorC("Viewplugin is null");
            }
            else
            {
                FSLogger.DebugC("SelectViewplugin");
                plugin.OnSelected();
            }
        }

        /// <summary>
        /// Get Current Focused ViewPlugin, there have maybe one or none..
        /// </summary>
        /// <param name="plugin"></param>
        /// <returns></returns>
        public ViewPluginBase GetFocus(ViewPluginBase plugin)
        {
            FSLogger.DebugC("GetViewPluginFocus");

            if (plugin == null)
            {
                FSLogger.ErrorC("Plugin Null check");
                return null;
            }

            // Walks FocusedChild links from the given plugin. If a focused child is missing from
            // its parent's Child list, the chain is treated as broken and null is returned. For
            // example A→B→C returns C only if C.Focused is true.
            ViewPluginBase me = plugin;
            while (me.FocusedChild != null)
            {
                if (me.Child.Contains(me.FocusedChild) == false)
                {
                    return null;
                }
                me = me.FocusedChild;
            }

            // The end of the chain is returned only if it reports itself focused.
            return me.Focused ? me : null;
        }

        /// <summary>
        /// posStr holds "x,y,w,h" as fractions of the parent's size. The child's pixel position and
        /// size are derived from these fractions.
        /// </summary>
        private void ParsePosition(View parent, View child, string posStr)
        {
            float posX = 0f;
            float posY = 0f;

            float sizeW = 0f;
            float sizeH = 0f;

            // An empty or blank string places the child at the origin with the parent's full size.
            if (string.IsNullOrWhiteSpace(posStr))
            {
                posX = posY = 0f;
                sizeW = sizeH = 1f;
            }
            else
            {
                string[] posSplit = posStr.Split(new char[] { ',' });

                // Parsing uses the invariant culture, so "." is the decimal mark. With fewer than
                // four parts or an unparsable value the error is logged, values parsed so far are
                // kept, and the rest stay 0. For example "0.5,0.5" gives size 0×0.
                try
                {
                    posX = float.Parse(posSplit[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                    posY = float.Parse(posSplit[1], NumberStyles.Any, CultureInfo.InvariantCulture);

                    sizeW = float.Parse(posSplit[2], NumberStyles.Any, CultureInfo.InvariantCulture);
                    sizeH = float.Parse(posSplit[3], NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

            }

            /*
             * Calculate child position as relative value v.s parent value
             * output value -
             * child product of child->position and child->size
             * parent self value product of parent->size
             */
            FSLogger.DebugC("pw=%f1, ph=%f2", parent.SizeWidth, parent.SizeHeight);
            FSLogger.DebugC("x=%f1, y=%f2, w=%f3, h=%f4", posX, posY, sizeW, sizeH);

            // The casts truncate. For example, a 1920×1080 parent with "0.5,0.25,0.5,0.5" gives
            // position (960,270) and size (960,540).
            child.Position2D = new Position2D((int)(parent.SizeWidth * posX), (int)(parent.SizeHeight * posY));
            child.Size2D = new Size2D((int)(parent.SizeWidth * sizeW), (int)(parent.SizeHeight * sizeH));
        }
    }
}
