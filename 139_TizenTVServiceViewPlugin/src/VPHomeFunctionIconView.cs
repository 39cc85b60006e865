using Tizen.TV.FLUX;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Fixed-size tile: the size is forced before the base creates anything, so no aspect-ratio
    /// sizing from the image applies unless the base recomputes it.
    /// </summary>
    internal class VPHomeFunctionIconView : VPHomeImageTileBottom06
    {
        /// <summary>
        /// Constant member to represent the Class ID of ViewPlugin
        /// </summary>
        public static readonly string CLASS_ID = "SourceLauncherPreview";

        /// <summary>
        /// Constant member to describe ViewPlugin
        /// </summary>
        public static readonly string DOXYGEN = "This ViewPlugin is used to display Icon Preview in LiveTV.\n"
            + "@Required Item : focused_icon, unfocused_icon\n" + "@Optional Item : title, subtitle\n" + "@Extension : width ";

        /// <summary>
        /// Width 21 by height 26 in layout units; applied as ViewSize on every Create.
        /// </summary>
        private UnitSize fountionIconSize = new UnitSize(21, 26);

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="parent">Parent ViewPluginFullHomeTiles for ViewPlugin</param>
        /// <param name="classId">ViewPlugin Class Id</param>
        /// <param name="instanceId">ViewPlugin Instance Id</param>
        public VPHomeFunctionIconView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            CoBA.Common.FSLogger.Debug("");
        }

        /// <summary>
        /// Allocate ViewPlugin
        /// </summary>
        /// <param name="parent">Parent ViewPluginFullHomeTiles for ViewPlugin</param>
        /// <param name="instanceId">ViewPlugin Instance Id</param>
        /// <returns>ViewPlugin object</returns>
        public new static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            CoBA.Common.FSLogger.Debug("Alloc : " + instanceId, CLASS_ID);
            return new VPHomeFunctionIconView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Create ViewPlugin
        /// </summary>
        /// <param name="myView">FluxView which parent is your ViewPlugin</param>
        /// <param name="entity">Entity for your ViewPlugin</param>
        public override void Create(FluxView myView, CoBA.BPI.Entity entity)
        {
            // Must be set before base.Create, which builds the tile using ViewSize; setting it
            // afterwards would leave the first layout at the base's size.
            ViewSize = fountionIconSize;
            base.Create(myView, entity);
        }

        /// <summary>
        /// describe ViewPlugin
        /// </summary>
        /// <returns>Doxygen member variable</returns>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
