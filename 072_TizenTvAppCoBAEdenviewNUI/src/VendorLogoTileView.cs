/*
 * Square, non-focusable sidebar tile that hosts a view plugin inside its root layout. BindData
 * creates the plugin only once, on the first bind whose element type the plugin manager verifies.
 * It updates the plugin with the tile's entity on every bind and exposes it through
 * data.ViewPlugObj. DisposeItem destroys the plugin.
 */
using System;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class VendorLogoTileView : TileView
    {
        private Layout rootLayout = null;
        protected ViewPluginBase rootViewPlugin = null;
        protected ViewPluginManager vpManager = null;

        public VendorLogoTileView(string presetName = "VendorLogoTileViewPreset") : base(presetName)
        {
            UnitSize = new UnitSize(GUIDef.SIDEBAR_FOLDED_WIDTH, GUIDef.SIDEBAR_FOLDED_WIDTH);
            Attribute = new TileViewAttribute(1, 1, GUIDef.SIDEBAR_FOLDED_WIDTH);
            vpManager = Singleton<ViewPluginManager>.GetInstance();
            Focusable = false;
            // Looks up the layout by the name the preset registered; the as-cast yields null if
            // that element is not a Layout.
            rootLayout = GetElement("RootLayout") as Layout;
        }

        public override void DisposeItem()
        {
            DestoryRootViewPlugin();
            base.DisposeItem();
        }

        public override void BindData(TileViewModel data)
        {
            FSLogger.Debug(data.Tile.ClassID + " " + data.CurrentElement.Type);

            base.BindData(data);

            // The plugin is reused across rebinds, so verification and creation happen at most
            // once while it exists.
            if (rootViewPlugin == null)
            {
                if (Singleton<ViewPluginManager>.GetInstance().Verification(data.CurrentElement.Type))
                {
                    FSLogger.Debug("success ");
                    rootViewPlugin = vpManager.Create(
                        null,
                        data.Tile.ViewPluginEntity,
                        rootLayout,
                        Attribute.ViewHeight,
                        CurrentState.PortraitMode);
                }
            }

            // Reached when verification failed or creation returned null; ViewPlugObj is then left
            // untouched.
            if (rootViewPlugin == null)
            {
                FSLogger.Exception(new Exception("rootViewPlugin==null"));
                return;
            }

            // The same plugin instance is passed as both the root and the target of the update.
            vpManager.Update(
                    rootViewPlugin,
                    rootViewPlugin,
                    data.Tile.ViewPluginEntity,
                    CurrentState.PortraitMode);

            data.ViewPlugObj = rootViewPlugin;
        }

        private void DestoryRootViewPlugin()
        {
            if (rootViewPlugin != null)
            {
                vpManager.Destroy(rootViewPlugin);
                // Clearing the field lets a later BindData create a fresh plugin.
                rootViewPlugin = null;
            }
        }
    }
}
