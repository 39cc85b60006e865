/*
 * Turns JSON descriptions into trees of view plugins and runs lifecycle calls over those trees.
 * Create makes a container view, places it by a fractional "position" string, and hands it to
 * Compose. Compose looks up the "vivObj" class in the registry, allocates the plugin, calls its
 * Create, and recurses into the "child" array, giving each child its own sub-view. Destroy, Show
 * and Hide walk a plugin's Child list depth-first, acting on children before the parent. Failures
 * are logged and turned into null results instead of being thrown.
 */
using System;
using System.IO;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;
using Newtonsoft.Json.Linq;
using System.Globalization;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.VIV
{
    public sealed partial class VIVManager : Singleton<VIVManager>
    {
        /// <summary>
        /// Returns null when the class id is unknown, its delegate is null, or the allocation
        /// throws.
        /// </summary>
        public ViewPlugin Instance(ViewPlugin parent, string classId, string instanceId)
        {
            using (CheckTime ct = new CheckTime("ClassID:" + classId + ", InstanceID:" + instanceId))
            {
                ViewPlugin plugin = null;
                try
                {
                    DelegateFork f = null;
                    // Only the lookup is done under the lock; the delegate runs outside it, so
                    // plugin allocation does not block other registry users.
                    lock (this)
                    {
                        if (!vvm.hashs.ContainsKey(classId))
                        {
                            FSLogger.Debug("Can't find the key Extension class:" + classId + ", CNT:" + vvm.hashs.Count.ToString());
                            return null;
                        }

                        f = vvm.Data(classId);
                        if (f == null)
                        {
                            FSLogger.Debug("Can't find the key Component class ");
                            return null;
                        }
                    }

                    plugin = f(parent, instanceId);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                return plugin;
            }
        }

        /// <summary>
        /// Expects obj to carry "position", "vivObj", "id" and optionally "child". A missing
        /// "position" throws before the view is added, and null is returned.
        /// </summary>
        public ViewPlugin Create(View parentView, JObject obj)
        {
            using (CheckTime ct = new CheckTime("Create"))
            {
                try
                {
                    View view = new View();
                    ParsePosition(parentView, view, obj["position"].ToString());
                    parentView.Add(view);
                    // The root plugin has no parent plugin, hence null.
                    return Compose(null, view, obj);
                }
                catch (Exception exception)
                {
                    FSLogger.Exception(exception);
                }

                return null;
            }
        }

        /// <summary>
        /// Recursive step: child plugins get this plugin as their parent, and only non-null results
        /// are kept in Child. An exception while handling any child makes this call return null for
        /// the whole subtree.
        /// </summary>
        private ViewPlugin Compose(ViewPlugin parent, View view, JObject obj)
        {
            try
            {
                string classId = (string)obj["vivObj"];
                string instanceId = (string)obj["id"];
                using (CheckTime ct = new CheckTime("Compose " + classId + " / " + instanceId))
                {
                    ViewPlugin plugin = VIVManager.GetInstance().Instance(parent, classId, instanceId);
                    if (plugin == null)
                    {
                        // Unknown classes yield null without creating any children.
                        return plugin;
                    }

                    // The plugin is created on its view before the children are built, so the
                    // view's size is already set when child positions are worked out from it.
                    plugin.Create(view, obj);

                    JArray child = (JArray)obj["child"];
                    if (child != null)
                    {
                        foreach (JObject ob in child)
                        {
                            View childView = new View();
                            ParsePosition(view, childView, ob["position"].ToString());
                            view.Add(childView);
                            ViewPlugin p = Compose(plugin, childView, ob);
                            if (p != null)
                            {
                                plugin.Child.Add(p);
                            }
                        }
                    }
                    return plugin;
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        public void Destroy(ViewPlugin plugin)
        {
            using (CheckTime ct = new CheckTime("Destroy " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                // Children are destroyed before their parent, through the singleton rather than
                // this.
                foreach (ViewPlugin p in plugin.Child)
                {
                    VIVManager.GetInstance().Destroy(p);
                }

                plugin.Destroy();
            }
        }

        public void Show(ViewPlugin plugin)
        {
            using (CheckTime ct = new CheckTime("Show " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                foreach (ViewPlugin p in plugin.Child)
                {
                    VIVManager.GetInstance().Show(p);
                }

                plugin.Show();
            }
        }

        public void Hide(ViewPlugin plugin)
        {
            using (CheckTime ct = new CheckTime("Hide " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                foreach (ViewPlugin p in plugin.Child)
                {
                    VIVManager.GetInstance().Hide(p);
                }

                plugin.Hide();
            }
        }

        /// <summary>
        /// Passes obj to this plugin only; children are not updated.
        /// </summary>
        public void Update(ViewPlugin plugin, JObject obj)
        {
            using (CheckTime ct = new CheckTime("Show " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                plugin.Update(obj);
            }
        }

        /// <summary>
        /// posStr is "x,y,width,height" as fractions of the parent's size, for example
        /// "0.5,0.25,0.5,0.5" on a 1920x1080 parent gives position (960,270) and size (960,540).
        /// </summary>
        private void ParsePosition(View parent, View child, string posStr)
        {
            float x = 0.0f;
            float y = 0.0f;
            float width = 0.0f;
            float height = 0.0f;

            string[] str = posStr.Split(',');
            // Parsing uses the invariant culture, so '.' is the decimal separator on any locale.
            // On a bad or missing part, the values parsed before it are kept and the rest stay 0.
            try
            {
                x = float.Parse(str[0], CultureInfo.InvariantCulture.NumberFormat);
                y = float.Parse(str[1], CultureInfo.InvariantCulture.NumberFormat);
                width = float.Parse(str[2], CultureInfo.InvariantCulture.NumberFormat);
                height = float.Parse(str[3], CultureInfo.InvariantCulture.NumberFormat);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }

            FSLogger.Debug(string.Format("pw={0}, ph={1}, x={2}, y={3}, w={4}, h={5}",
                                         parent.SizeWidth, parent.SizeHeight,
                                         x, y, width, height));

            // The int casts truncate, so 0.333 of 1000 gives 333.
            child.Position2D = new Position2D((int)(parent.SizeWidth * x), (int)(parent.SizeHeight * y));
            child.Size2D = new Size2D((int)(parent.SizeWidth * width), (int)(parent.SizeHeight * height));
        }
    }
}
