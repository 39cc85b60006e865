/*
 * Holds the registry of loaded view plugin pages and exposes the lifecycle calls made on them.
 * Instance and Verification look up a class ID in vvm while holding a lock on its hash table.
 * Create reads the plugin type from a tile entity's UI JSON, builds the plugin through its
 * registered delegate, registers its preset once and then calls the plugin's own Create. Update,
 * Destroy, Show, Hide and SetFocus wrap the matching plugin calls in timing scopes, and SetFocus
 * maps a focus string onto the plugin's focus callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX;
using Newtonsoft.Json.Linq;
using System.Linq;
using Tizen.Applications;
using Tizen.TV.System.SysEvent;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public sealed partial class ViewPluginPageManager : Singleton<ViewPluginPageManager>
    {
        /// <summary>
        /// Shared registry from class ID to plugin factory; the DLL loader fills it and Instance
        /// and Verification read it.
        /// </summary>
        ViewPluginPageVersionManager vvm = new ViewPluginPageVersionManager();
        /// <summary>
        /// Persisted copy of the registry, which the loader compares with vvm.
        /// </summary>
        ViewPluginPageManagerCache vpCache = new ViewPluginPageManagerCache();

        /// <summary>
        /// Package IDs whose plugin DLLs are never loaded; null means nothing is blocked.
        /// </summary>
        List<string> vpBlockList = null;
        /// <summary>
        /// Application metadata key whose value true marks a package as providing view plugin
        /// pages.
        /// </summary>
        static readonly string EXTENSION_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-view-plugin-page";
        /// <summary>
        /// Privilege a package must hold before its DLLs are loaded.
        /// </summary>
        static readonly string PLATFORM_PRIVILEGE_NAME = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// Returns a new plugin for classId by calling its registered delegate with instanceId. It
        /// returns null when the ID is empty or unregistered, when there is no delegate, or when
        /// the delegate throws.
        /// </summary>
        public ViewPluginPageBase Instance(string classId, string instanceId)
        {
            using (new CheckTime("ClassID:" + classId + ", InstanceID:" + instanceId, "Instance"))
            {
                ViewPluginPageBase instance = null;
                if (string.IsNullOrEmpty(classId))
                {
                    FSLogger.DebugC("ClassID is Null");
                    return null;
                }

                try
                {
                    DelegateFork delegateFork = null;
                    // The lookup holds the hash table's lock, but the delegate runs after the lock
                    // is released, so plugin construction does not block other lookups.
                    lock (vvm.hashs)
                    {
                        if (!vvm.hashs.ContainsKey(classId))
                        {
                            FSLogger.DebugC("Can't find the key Extension class:%s1, CNT:%d1", vvm.hashs.Count, classId);
                            return null;
                        }

                        delegateFork = vvm.Data(classId);
                        if (delegateFork == null)
                        {
                            FSLogger.DebugC("Can't find the key Component class ");
                            return null;
                        }
                    }

                    instance = delegateFork(instanceId);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                return instance;
            }
        }

        /// <summary>
        /// view plugin은 unit size에 따라서 크기가 재 조정 될 수 있도록
        /// 부모 flux 의 origin 과 pivot을 가운데로 잡음.
        /// </summary>
        private FluxView CreateView()
        {
            // Centring both parent origin and pivot, with PositionUsesPivotPoint set, measures
            // Position from the parent's centre to the view's centre.
            var fluxView = new FluxView();
            fluxView.ParentOrigin = Tizen.NUI.ParentOrigin.Center;
            fluxView.PivotPoint = Tizen.NUI.PivotPoint.Center;
            fluxView.PositionUsesPivotPoint = true;
            return fluxView;
        }

        /// <summary>
        /// Reports only whether classId is registered in vvm; no instance is built.
        /// </summary>
        public bool Verification(string classId)
        {
            if (string.IsNullOrEmpty(classId))
            {
                FSLogger.DebugC("Can't find the key, classId is null");
                return false;
            }

            using (new CheckTime("Verify ViewPlugin"))
            {
                try
                {
                    lock (vvm.hashs)
                    {
                        if (!vvm.hashs.ContainsKey(classId))
                        {
                            FSLogger.DebugC("Can't find the key Extension class:%s1, CNT:%d1", vvm.hashs.Count, classId);
                            return false;
                        }

                        return true;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                return false;
            }
        }

        /// <summary>
        /// Needs a tile whose entity's current UI JSON holds a type field naming a registered class
        /// ID, or null is returned. Example: UIJson {"type":"X"} looks up X with the entity's
        /// InstanceID. Invalid JSON makes JObject.Parse throw out of this method.
        /// </summary>
        public ViewPluginPageBase Create(FluxView parentView, Tile rootTile)
        {
            if(rootTile == null)
            {
                FSLogger.Exception(new Exception("Tile should not be null!"));
                return null;
            }

            using (new CheckTime("Create"))
            {
                Entity entity = rootTile.ViewPluginEntity;
                FSLogger.DebugC("ClassID: %s1 ID: %s2 InstanceID: %s3 UIJson: %s4",
                    entity.ClassID, entity.ID, entity.InstanceID, entity.CurrentElement?.UIJson);

                JObject uiJson;
                string type;
                if (entity.CurrentElement?.UIJson != null)
                {
                    uiJson = JObject.Parse(entity.CurrentElement.UIJson);
                    FSLogger.DebugC("uiJson : %s1", uiJson.ToString());
                    type = uiJson["type"]?.ToString();
                    ViewPluginPageBase vp = ViewPluginPageManager.GetInstance().Instance(type, entity.InstanceID);
                    if (vp != null)
                    {
                        FSLogger.DebugC("ViewPlugin != null");
                        UnitSize oldUnit = parentView.UnitSize;

                        // The preset is registered before the plugin's own Create runs, so it
                        // exists when the plugin builds its view.
                        CheckPresetRegistered(vp);
                        vp.Create(parentView, rootTile);

                        return vp;
                    }
                    else
                    {
                        FSLogger.ErrorC("Viewplugin is null");
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Does nothing and returns false when curr is null.
        /// </summary>
        public bool Update(ViewPluginPageBase curr, Tile tile)
        {
            using (new CheckTime("Update " + curr?.ClassID + " / " + curr?.InstanceID))
            {
                if (curr != null)
                {
                    curr.Update(tile);
                    return true;
                }
                return false;
            }
        }

        public void Destroy(ViewPluginPageBase plugin)
        {
            // plugin must be non-null, since its ClassID is read for the timing label before
            // Destroy is called.
            using (new CheckTime("Destroy " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                plugin.Destroy();
            }
        }

        public void Show(ViewPluginPageBase plugin, bool withAnimation = true)
        {
            using (new CheckTime(string.Format("Show {0} / {1} withAnimation {2}", plugin.ClassID, plugin.InstanceID, withAnimation)))
            {
                plugin.Show(withAnimation);
            }
        }

        public void Hide(ViewPluginPageBase plugin)
        {
            using (new CheckTime("Hide " + plugin.ClassID + " / " + plugin.InstanceID))
            {
                plugin.Hide();
            }
        }

        /// <summary>
        /// A null plugin is logged and ignored. "default" focuses, "none" unfocuses, and "selected"
        /// unfocuses with the selected flag true; any other string, including null, only logs.
        /// </summary>
        public void SetFocus(ViewPluginPageBase plugin, string focusedVpObj, bool notifyEvent = true)
        {
            if(plugin == null)
            {
                FSLogger.ErrorC("Viewplugin is null");
                return;
            }

            using (new CheckTime("plugin : " + plugin.ClassID + "@" + plugin.InstanceID + " SetFocus : " + focusedVpObj))
            {
                switch (focusedVpObj)
                {
                    /* view is in focus but can be selected*/
                    case "default":
                        plugin.OnFocused(notifyEvent);
                        break;
                    /* unfocus */
                    case "none":
                        plugin.OnUnfocused(false, notifyEvent);
                        break;
                    /* in focus -> not emit/receive key command events */
                    case "selected":
                        plugin.OnUnfocused(true, notifyEvent);
                        break;
                    default:
                        FSLogger.ErrorC("Please Check the focusedVpObj.");
                        break;
                }
            }
        }

		/// <summary>
		/// Preset names already registered with PresetManager, so each name is registered at most
		/// once through this manager.
		/// </summary>
		HashSet<string> registeredPreset = new HashSet<string>();

		private void CheckPresetRegistered(ViewPluginPageBase vp)
		{
			// Null or empty preset names are never registered.
			vp.GetPresetInfo(out string preset, out var type);
			if (!string.IsNullOrEmpty(preset) && !registeredPreset.Contains(preset))
			{
				FSLogger.InfoC("register preset - %s1", preset);
				registeredPreset.Add(preset);
				FLUX.Component.PresetManager.RegisterPreset(preset, type);
			}
		}
	}
}
