/*
 * Hosts a view plugin inside a tile and keeps the two in step. BindData compares the tile's class
 * ID, instance ID and type with the last bound values. It then either updates the current plugin
 * in place or destroys it and builds a new one through the shared ViewPluginManager.
 * UpdateViewPlugin copies the plugin's unfocused unit size, focusability and no-scale flag onto
 * the wrapper, and while a plugin lives its SizeChangedEvent is wired to SizeChanged. Focus,
 * selection, visibility and dummy-resource changes are forwarded to the plugin, and tiles with an
 * empty type get no plugin, only a translucent background.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using FSLogger = global::Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class ViewPluginWrapper : TileViewWrapper, IBannerItem
    {
        /// <summary>
        /// Shared singleton set in the constructor; every create, update, destroy, focus and select
        /// call for the hosted plugin goes through it.
        /// </summary>
        protected ViewPluginManager vpManager = null;
        /// <summary>
        /// The hosted plugin. It is null before the first bind, after teardown, or when the manager
        /// returns nothing, so every use checks for null.
        /// </summary>
        protected ViewPluginBase rootViewPlugin = null;

        protected string btnText = null;
        protected string title = null;
        protected string subtitle = null;

        /// <summary>
        /// Last dummy-resource flag sent to the plugin. BindData resets it to true without sending
        /// anything, and UpdateDummyResource forwards a value only when it differs from this one.
        /// </summary>
        private bool currentDummyResource = true;

        /// <summary>
        /// Class ID of the last bound tile. BindData compares it to decide whether focus must be
        /// sent again, and UpdateDummyResource checks it for "topbanner".
        /// </summary>
        private string tileID = null;

        private string instanceID = null;

        /// <summary>
        /// Type of the last bound tile with a non-empty type. A change here destroys the plugin,
        /// and ScrollEvent acts only when it is "HomeVideoPreview".
        /// </summary>
        private string type = null;

        /// <summary>
        /// Last focused scale written to the state properties. It starts at 0, so the first
        /// SetScaleState call writes the states unless the focused scale is itself 0.
        /// </summary>
        private float focusedScale = 0;

        /// <summary>
        /// Unfocused size cached from the plugin by UpdateViewPlugin; ShowBG reuses it for tiles
        /// that have an ID.
        /// </summary>
        private UnitSize unfocusedSize = null;

        /// <summary>
        /// Black at 20% alpha, shown only by ShowBG; every other path sets the background
        /// transparent.
        /// </summary>
        private readonly Color bgColor = new Color(0, 0, 0, 0.2f);

        /// <summary>
        /// Shape of the element's UiExtension JSON. Property names must match the JSON keys, and
        /// only btn_text is read here.
        /// </summary>
        internal class ViewPluginWrapperExtension
        {
            public string btn_text { get; set; }
            public bool dim { get; set; }
            public bool show_menu_on_focus { get; set; } = false;
        }

        public ViewPluginWrapper(TileViewAttribute attribute) : base(attribute)
        {
            UpdateBGColor(false);
            vpManager = Singleton<ViewPluginManager>.GetInstance();
        }

        /// <summary>
        /// With usingEvent, the field is cleared and the event unhooked at once, and the destroy is
        /// queued on FSEventManager against a captured reference. A plugin created before the
        /// callback runs is therefore untouched. Without it, the destroy happens synchronously.
        /// </summary>
        private void DestoryRootViewPlugin(bool usingEvent = false)
        {
            if (rootViewPlugin != null)
            {
                if (usingEvent)
                {
                    // Deferred teardown runs later through FSEventManager, so the plugin is taken
                    // out of rootViewPlugin now and the callback destroys only that instance.
                    ViewPluginBase target = rootViewPlugin;
                    rootViewPlugin = null;
                    target.SizeChangedEvent -= SizeChanged;
                    FSEventManager.Send<FSEventManager.Object>(
                        (obj) =>
                        {
                            vpManager.Destroy(target);
                        }, null
                    );
                }
                else
                {
                    rootViewPlugin.SizeChangedEvent -= SizeChanged;
                    vpManager.Destroy(rootViewPlugin);
                    rootViewPlugin = null;
                }
            }
        }

        /// <summary>
        /// Only explicit disposal tears down the plugin, and the Disposed guard keeps a second call
        /// from queuing a second destroy.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                FSLogger.DebugC("Destroy");
                DestoryRootViewPlugin(true);
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Item disposal also defers the destroy, then clears the rest through the base class.
        /// </summary>
        public override void DisposeItem()
        {
            DestoryRootViewPlugin(true);

            base.DisposeItem();
        }

        /// <summary>
        /// With noScale, all three states scale to 1 and the default focus and select motions are
        /// switched off. Example: FocusedScale 1.1 and noScale false gives a focused scale of (1.1,
        /// 1.1, 1). Nothing is written in NList mode or when the focused scale is unchanged.
        /// </summary>
        private void SetScaleState(bool noScale)
        {
            if (!NListMode)
            {
                float nScale = noScale ? 1.0f : Attribute.FocusedScale;
                float sScale = noScale ? 1.0f : Attribute.SelectedScale;

                if (focusedScale != nScale)
                {
                    focusedScale = nScale;
                    UpdateStateProperty(StateUtility.Normal, "Scale", new Vector3(1.0f, 1.0f, 1.0f));
                    UpdateStateProperty(StateUtility.Focused, "Scale", new Vector3(focusedScale, focusedScale, 1.0f));
                    UpdateStateProperty(StateUtility.Selected, "Scale", new Vector3(sScale, sScale, 1.0f));

                    DefaultFocusMotionEnabled = !noScale;
                    DefaultSelectMotionEnabled = !noScale;
                }
            }
        }

        /// <summary>
        /// The unit size is reset to 0,0 before creation so no stale size survives; the real size
        /// is applied afterwards by UpdateViewPlugin. If creation fails, the scale state still
        /// falls back to scaling.
        /// </summary>
        private void CreateViewPlugin(TileViewModel tile)
        {
            if (tile.Tile.ViewPluginEntity == null)
            {
                FSLogger.ErrorC("Entity is null = %s1", tile.Tile.ID);
                return;
            }

            UpdateUnitSize(0, 0);
            rootViewPlugin = vpManager.Create(null, tile.Tile.ViewPluginEntity, this, Attribute.ViewHeight, CurrentState.PortraitMode);
            if (rootViewPlugin != null)
            {
                rootViewPlugin.SizeChangedEvent += SizeChanged;
            } else
            {
                FSLogger.ErrorC("RootViewPlugin is null !!!");
            }
            SetScaleState(rootViewPlugin?.NoScale ?? false);
        }

        /// <summary>
        /// Only plugins flagged UpdateByRotation are updated again for the current portrait mode; a
        /// null or zero-sized result leaves the unit size alone.
        /// </summary>
        public override void OnRelayout(TileViewModel tile)
        {
            if (rootViewPlugin?.UpdateByRotation == true && tile?.Tile?.ViewPluginEntity != null)
            {
                vpManager.Update(rootViewPlugin, rootViewPlugin, tile.Tile.ViewPluginEntity, CurrentState.PortraitMode);
                UnitSize size = rootViewPlugin.UnfocusedUnitSize();
                if (size != null && size.Width != 0 && size.Height != 0)
                {
                    FSLogger.DebugC("Unitsize = %d1, %d2", size.Width, size.Height);
                    UpdateUnitSize(size.Width, size.Height);
                    SizeChanged();
                }
            }

            base.OnRelayout(tile);
        }

        /// <summary>
        /// Creates the plugin on first use, otherwise updates it, then derives size, scale, texts,
        /// menu presence and focusability from the result and the tile's current element.
        /// </summary>
        private void UpdateViewPlugin(TileViewModel tile)
        {
            if (rootViewPlugin == null)
            {
                CreateViewPlugin(tile);
            }
            else
            {
                if (UnitSize.Height != Attribute.ViewHeight)
                {
                    FSLogger.InfoC("ViewHeight = %d1, ParentHeight = %d2", UnitSize.Height, Attribute.ViewHeight);
                    // The new parent height is pushed before the update so the plugin lays out
                    // against the attribute's view height rather than the old unit size.
                    rootViewPlugin.ParentHeight = Attribute.ViewHeight;
                    vpManager.Update(rootViewPlugin, rootViewPlugin, tile.Tile.ViewPluginEntity, CurrentState.PortraitMode);
                }
                else
                {
                    vpManager.Update(rootViewPlugin, rootViewPlugin, tile.Tile.ViewPluginEntity, CurrentState.PortraitMode);
                }
            }
            SetScaleState(rootViewPlugin?.NoScale ?? false);

            TileType = tile.Type;

            title = tile.CurrentElement?.Title;
            subtitle = tile.CurrentElement?.Subtitle;

            ViewPluginWrapperExtension e = tile.CurrentElement?.UiExtension?.ToObject<ViewPluginWrapperExtension>();

            btnText = e?.btn_text;
            tile.ViewPlugObj = rootViewPlugin;

            if (rootViewPlugin != null)
            {
                unfocusedSize = rootViewPlugin.UnfocusedUnitSize();
                // A zero width or height is treated like a missing size and collapses the wrapper
                // to 0,0.
                if (unfocusedSize != null && unfocusedSize.Width != 0 && unfocusedSize.Height != 0)
                {
                    UpdateUnitSize(unfocusedSize.Width, unfocusedSize.Height);
                    SizeChanged();
                }
                else
                {
                    FSLogger.ErrorC("unfocusedSize is null !!!");
                    UpdateUnitSize(0, 0);
                }
            }

            systemMenuExist = false;

            // Only the two preview types can show a system menu. The loop breaks after its first
            // pass, so only the first item's Visible flag decides.
            if ((tile.Type == "SettingPreview") || (tile.Type == "SourcePreview"))
            {
                List<MenuItemData> list = tile.CurrentElement?.MenuData;
                if ((list != null) && (list.Count > 0))
                {
                    foreach (MenuItemData m in list)
                    {
                        if (m.Visible)
                        {
                            systemMenuExist = true;
                        }

                        break;
                    }
                }
            }

            if (Focused)
            {
                UpdateIndicator();
            }

            // In NList mode the tile is never focusable; otherwise it follows the plugin and is
            // false when there is none. The result is copied onto the element.
            if (NListMode)
            {
                Focusable = false;
            }
            else
            {
                Focusable = rootViewPlugin?.Focusable ?? false;
            }

            if (tile.CurrentElement != null)
            {
                tile.CurrentElement.TileFocusable = Focusable;
            }

            UpdateBGColor(false);
        }

        /// <summary>
        /// Unlike UpdateViewPlugin, this reports true when no plugin exists.
        /// </summary>
        public override bool GetFocusable()
        {
            return rootViewPlugin?.Focusable ?? true;
        }

        private void UpdateUnitSize(int width, int height)
        {
            // Skipping an unchanged size avoids a needless UpdateLayout.
            if (UnitSize.Width == width && UnitSize.Height == height) return;

            UnitSize = new UnitSize(width, height);

            UpdateLayout();
        }

        private void UpdateBGColor(bool showBG)
        {
            BackgroundColor = showBG ? bgColor : Color.Transparent;
        }

        /// <summary>
        /// Width is 16:9 of the view height using integer division; for example, a height of 270
        /// gives 16 * 270 / 9 = 480.
        /// </summary>
        private void ShowBG(TileViewModel tile)
        {
            UpdateBGColor(true);

            if (string.IsNullOrEmpty(tile.Tile.ID))
            {
                UpdateUnitSize(16 * Attribute.ViewHeight / 9, Attribute.ViewHeight);
            }
            else if (unfocusedSize != null)
            {
                UpdateUnitSize(unfocusedSize.Width, unfocusedSize.Height);
            }
            else
            {
                UpdateUnitSize(16 * Attribute.ViewHeight / 9, Attribute.ViewHeight);
            }
        }

        internal void CheckResource(TileViewModel tile)
        {
            if (rootViewPlugin != null && tile?.Tile?.ViewPluginEntity != null)
            {
                Entity entity = tile.Tile.ViewPluginEntity;
                if (entity.CurrentElement?.UIJson  != null)
                {
                    // JObject.Parse throws on malformed UIJson, and the exception is not caught
                    // here.
                    JObject json = JObject.Parse(entity.CurrentElement.UIJson);
                    ResourceManager.GetInstance().GetLocalPath(entity,
                                                                json["focused_icon"]?.ToString(),
                                                                json["unfocused_icon"]?.ToString(),
                                                                out string focusedResource,
                                                                out string unfocusedResource);
                }
            }
        }

        /// <summary>
        /// Due to HomeVideo App has 3 preview viewplugins, 
        /// the viewplugin instances need to be distinguished if it is current.
        /// </summary>
        /// <param name="scrollEvent">bottom/top</param>
        public void ScrollEvent(string scrollEvent)
        {
            // The event name becomes the key with the string "true" as its value, for example
            // {"bottom":"true"}, sent only to the HomeVideoPreview plugin.
            if (rootViewPlugin != null && !string.IsNullOrWhiteSpace(scrollEvent) && type == "HomeVideoPreview")
            {
                JObject input = new JObject();
                input[scrollEvent] = "true";
                rootViewPlugin.UpdateAttribute(input);
            }
        }

        public override void BindData(TileViewModel tile)
        {
            using var check = new CheckTime("CT:BindData");

            systemMenuExist = false;

            base.BindData(tile);

            // Computed before the fields are overwritten; true when the class ID, instance ID or
            // type differs from the previous bind.
            bool newViewPlugin = (tileID != tile.Tile.ClassID || instanceID != tile.Tile.InstanceID) || type != tile.Type;

            FSLogger.InfoC("[%s1][%s2][%s3][%s4]", tile.Tile.ClassID, tile.Tile.InstanceID, tile.Tile.ID, tile.Type);

            tvm = tile;
            tileID = tile.Tile.ClassID;
            instanceID = tile.Tile.InstanceID;

            // Returns before the type is stored, so the previous type and plugin are kept and the
            // background alone is shown and sized.
            if (string.IsNullOrEmpty(tile.Type))
            {
                ShowBG(tile);
                SizeChanged();
                return;
            }

            currentDummyResource = true;

            if (type != tile.Type)
            {
                FSLogger.InfoC("Viewplugin Type is changed from %s1 to %s2! Focused: %s3", type, tile.Type, Focused ? "T" : "F");
                // The focus line is hidden before the synchronous destroy, and a fresh plugin is
                // then created because the field is null.
                if (rootViewPlugin != null)
                {
                    rootViewPlugin.FocusLineVisible = false;
                }

                DestoryRootViewPlugin();

                UpdateViewPlugin(tile);
            }
            else
            {
                UpdateViewPlugin(tile);
            }

            type = tile.Type;

            FSLogger.InfoC("Focused : [%s1], newViewPlugin [%s2]", Focused ? "true" : "false", newViewPlugin ? "true" : "false");
            // Default focus is sent again only when the wrapper already holds focus and the bound
            // tile's identity changed, since OnFocused will not fire for the new plugin.
            if (Focused && newViewPlugin && rootViewPlugin != null)
            {
                FSLogger.InfoC("ReFocus to ViewPlugin %s1", tile?.Tile?.CurrentElement?.Title);
                vpManager.SetFocus(rootViewPlugin, "default", true);
            }
        }

        /// <summary>
        /// Returns the child named "button" only when the extension supplied non-blank button text;
        /// otherwise it returns null.
        /// </summary>
        public ButtonBase GetButton()
        {
            if (!string.IsNullOrWhiteSpace(btnText))
            {
                ButtonBase btn = FindChildByName("button") as ButtonBase;
                if (btn != null)
                {
                    return btn;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true only when a plugin exists to receive the selection.
        /// </summary>
        public override bool OnSelected(TileViewModel tile)
        {
            base.OnSelected(tile);

            if (rootViewPlugin != null)
            {
                vpManager.OnSelected(rootViewPlugin);
                return true;
            }

            return false;
        }

        public override void UpdateDummyResource(bool dummyResource)
        {
            FSLogger.DebugC("currentDummyResource = %s1 dummyResource = %s2 title = %s3",
                            currentDummyResource ? "T" : "F",
                            dummyResource ? "T" : "F",
                            title);

            // Class IDs containing "topbanner" always get real resources, whatever the caller asks
            // for.
            if (!string.IsNullOrWhiteSpace(tileID) && tileID.Contains("topbanner"))
            {
                dummyResource = false;
            }

            if (currentDummyResource != dummyResource)
            {
                currentDummyResource = dummyResource;
                rootViewPlugin?.UpdateDummyResource(currentDummyResource);
            }
        }

        public override void EntirelyVisibilityChanged(bool visiblity)
        {
            FSLogger.DebugC("%d1 %s1 %s2", (long)ID, (visiblity ? "T" : "F"), title);
            // The same flag is passed for both visibility arguments.
            rootViewPlugin?.VisibilityChanged(visiblity, visiblity);
            base.EntirelyVisibilityChanged(visiblity);
        }

        /// <summary>
        /// Reads the plugin that UpdateViewPlugin stored on the model, so it returns 0 before
        /// binding or when there is no plugin or size.
        /// </summary>
        public static int GetMenuWidth(TileViewModel tile)
        {
            if (tile.ViewPlugObj is ViewPluginBase vp)
            {
                UnitSize size = vp.UnfocusedUnitSize();
                if (size != null)
                {
                    FSLogger.DebugC("GetmenuWidth : %d1", size.Width);
                    return size.Width;
                }
            }
            return 0;
        }

        public override void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            FSLogger.DebugC(State?.CurrentState);
            base.OnUnfocused(tile, selected);
            if (rootViewPlugin != null)
            {
                try
                {
                    // Leaving focus by selection sends "selected", otherwise "none". Exceptions
                    // are logged so the base state change made above still stands.
                    vpManager.SetFocus(rootViewPlugin, selected ? "selected" : "none", true);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            } else
            {
                FSLogger.ErrorC("RootViewPlugin is null !!!");
            }
        }

        public override void OnFocused(TileViewModel tile, string tts = null)
        {
            base.OnFocused(tile, tts);
            if (rootViewPlugin != null)
            {
                try
                {
                    // Focus is sent after the base update, and a plugin exception is logged rather
                    // than allowed to break focus handling.
                    vpManager.SetFocus(rootViewPlugin, "default", true);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            } else
            {
                FSLogger.ErrorC("RootViewPlugin is null !!!");
            }
        }
    }
}
