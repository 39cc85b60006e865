/*
 * Hosts a view plugin inside a non-focusable square tile as wide as the folded sidebar. A BindData
 * with no plugin yet asks the manager to verify the element type. If the type passes, the plugin
 * is created inside the preset's root layout. Later binds reuse it, update it with the new entity
 * and store it on the model. DisposeItem destroys the plugin before the base teardown.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using Tizen.TV.Service.ViewPlugin.Page;
    using Tizen.TV.Service.ViewPlugin;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.FLUX;
    using Tizen.TV.FLUX.Component;

    /// <summary>
    /// Vendor(Userextended) TileView.
    /// </summary>
    internal class VendorLogoTileView : TileView
    {
        private Layout rootLayout = null;

        /// <summary>
        /// ViewPluginBase of TileView
        /// </summary>
        protected ViewPluginBase rootViewPlugin = null;

        /// <summary>
        /// ViewPluginManager
        /// </summary>
        protected ViewPluginManager vpManager = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public VendorLogoTileView(string presetName = "VendorLogoTileViewPreset") : base(presetName)
        {
            UnitSize = new UnitSize(GUIDef.SIDEBAR_FOLDED_WIDTH, GUIDef.SIDEBAR_FOLDED_WIDTH);

            Attribute = new TileViewAttribute(1.0f, 1.0f, GUIDef.SIDEBAR_FOLDED_WIDTH);
            vpManager = Singleton<ViewPluginManager>.GetInstance();

            Focusable = false;

            rootLayout = GetElement("RootLayout") as Layout;
        }

        /// <summary>
        /// destroy the root view plugin
        /// </summary>
        public override void DisposeItem()
        {
            DestoryRootViewPlugin();
            base.DisposeItem();
        }

        public override void BindData(TileViewModel data)
        {
            FSLogger.DebugC("%s1 %s2", data.Tile.ClassID, data.CurrentElement?.Type);
            base.BindData(data);

            // A plugin is created only when none exists yet. Failed verification leaves it null,
            // and the next check then logs and returns without setting ViewPlugObj.
            if (rootViewPlugin == null)
            {
                if (Singleton<ViewPluginManager>.GetInstance().Verification(data.CurrentElement?.Type))
                {
                    FSLogger.DebugC("success ");
                    rootViewPlugin = vpManager.Create(null, data.Tile.ViewPluginEntity, rootLayout, Attribute.ViewHeight, CurrentState.PortraitMode);
                }
            }

            if (rootViewPlugin == null)
            {
                FSLogger.Exception(new System.Exception("rootViewPlugin==null"));
                return;
            }
            vpManager.Update(rootViewPlugin, rootViewPlugin, data.Tile.ViewPluginEntity, CurrentState.PortraitMode);

            // Stores the plugin on the model so it can be reached from the bound tile data.
            data.ViewPlugObj = rootViewPlugin;
        }
        
        /// <summary>
        /// destory the vpManager
        /// </summary>
        private void DestoryRootViewPlugin()
        {
            if (rootViewPlugin != null)
            {
                vpManager.Destroy(rootViewPlugin);
                // Clearing the reference lets a later BindData create a fresh plugin.
                rootViewPlugin = null;
            }
        }
    }
}
