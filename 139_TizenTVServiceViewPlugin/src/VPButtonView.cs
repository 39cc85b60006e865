using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Small icon button for the bottom bar, fixed at 9x9 and never scaled or focusable on its own.
    /// </summary>
    internal class VPButtonView : VPViewBase
    {
        /// <summary>
        /// Constant member to represent the Class ID of ViewPlugin
        /// </summary>
        public static readonly string CLASS_ID = "ButtonPreview";

        /// <summary>
        /// Constant member to describe ViewPlugin
        /// </summary>
        public static readonly string DOXYGEN = "This ViewPlugin is used to display Button in Contents Browser Bottom.";

        /// <summary>
        /// Button UI Component
        /// </summary>
        protected ButtonBasicIcon button = null;

        /// <summary>
        /// Reported as the unfocused size and reapplied to the view on every update.
        /// </summary>
        protected UnitSize unfocusedSize = new UnitSize(9, 9);

        /// <summary>
        /// Construct - parent
        /// </summary>
        /// <param name="parent">Parent ViewPluginFullHomeTiles for ViewPlugin</param>
        /// <param name="classId">ViewPlugin Class Id</param>
        /// <param name="instanceId">ViewPlugin Instance Id</param>
        public VPButtonView(ViewPluginBase parent, string classId, string instanceId)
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
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            CoBA.Common.FSLogger.Debug("Alloc : " + instanceId, CLASS_ID);
            return new VPButtonView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Create ViewPlugin
        /// </summary>
        /// <param name="myView">FluxView which parent is your ViewPlugin</param>
        /// <param name="entity">Entity for your ViewPlugin</param>
        public override void Create(FluxView myView, CoBA.BPI.Entity entity)
        {
            CoBA.Common.FSLogger.Debug("Create: " + ClassID + " - " + InstanceID);
            base.Create(myView, entity);

            using (var checkTime = new CoBA.Common.CheckTime("Create ButtonPreview"))
            {
                checkTime.Check();
                // The button is drawn at its fixed size, with no focus scaling.
                NoScale = true;

                button = new ButtonBasicIcon()
                {
                    Name = "Button",
                    UnitSize = new UnitSize(9, 9),
                };
                button.InputEnabler["Touch"] = false;
                button.InputEnabler["Tap"] = false;
                // The button never takes focus itself; focus is handled by the tile.
                button.Focusable = false;

                myView.Add(button);

                // Called after the button exists; UpdateView dereferences it.
                UpdateView(entity);
            }
        }

        /// <summary>
        /// Destroy ViewPlugin
        /// </summary>
        public override void Destroy()
        {
            CoBA.Common.FSLogger.Debug("Destroy " + ClassID + " - " + InstanceID);

            EraseUtil.DisposeAndErase(ref button);
            base.Destroy();
        }

        /// <summary>
        /// focused function for ViewPlugin
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            CoBA.Common.FSLogger.Debug("OnFocused " + ClassID + " - " + InstanceID);
            base.OnFocused(notifyEvent);
        }

        /// <summary>
        /// unfocused function for ViewPlugin
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            CoBA.Common.FSLogger.Debug("OnUnfocused " + ClassID + " - " + InstanceID);
            base.OnUnfocused(selected, notifyEvent);
        }

        public void UpdateView(CoBA.BPI.Entity entity)
        {
            using (new CoBA.Common.CheckTime("BindData ButtonPreview"))
            {
                UIData uiData = GetUIData(entity);

                string focused_image;
                string unfocused_image;
                // Both focused and unfocused icon paths are resolved to local paths, but only the
                // focused one is shown.
                rmInstance.GetLocalPath(entity, uiData.focused_icon, uiData.unfocused_icon, out focused_image, out unfocused_image);
                // Reset every update so any size change made elsewhere is undone.
                MyFluxView.UnitSize = unfocusedSize;
                // Skips the reload and relayout when the icon path has not changed.
                if (button.IconResourceURL != focused_image)
                {
                    button.IconResourceURL = focused_image;
                    button.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Update ViewPlugin With new parameter
        /// </summary>
        /// <param name="entity">Entity for your ViewPlugin</param>
        public override void Update(CoBA.BPI.Entity entity)
        {
            CoBA.Common.FSLogger.Debug("Update " + ClassID + " - " + InstanceID);
            // Base update first, then the icon is rebound from the same entity.
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Get UnitSize of unFocusedSize
        /// </summary>
        /// <returns>UnitSize of Unfocused Image</returns>
        public override UnitSize UnfocusedUnitSize()
        {
            return unfocusedSize;
        }

        public override Size2D FocusedSize()
        {
            return base.FocusedSize();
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
