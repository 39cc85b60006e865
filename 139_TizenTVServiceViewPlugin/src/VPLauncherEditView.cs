/*
 * Shows a 13x13-unit image tile with a tooltip hanging below it, whose text is taken from the
 * entity's home extension tooltip_msg. Create fixes the size and tile colours, then calls
 * UpdateView, and Update also goes through UpdateView. UpdateView resizes the view when its unit
 * size differs, then removes, rebuilds or reuses the tooltip depending on whether the text is
 * blank, new or unchanged. The tooltip and its layout live in fields shared with the focus
 * handlers, which show and hide the layout, and with Destroy, which disposes both before the base
 * teardown.
 */
using System;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.ViewPlugin {
    /// <summary>
    /// This ViewPlugin is used to display VPHomeLauncherEditView in Home.
    /// @Required Item : focused_icon
    ///  extension : tooltip_msg
    /// </summary>
    internal class VPLauncherEditView : VPHomeImageTileBasic03 {
        /// <summary>
        /// Passed by Alloc to the constructor as the class ID of every instance it creates.
        /// </summary>
        public static readonly string CLASS_ID = "HomeEditView";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display VPHomeLauncherEditView in Home.\n@Required Item : focused_icon extension : tooltip_msg\n";

        /// <summary>
        /// Built lazily by CreateTooltip and disposed together with tooltipLayout by
        /// DestroyTooltip.
        /// </summary>
        private Tooltip tooltip = null;
        /// <summary>
        /// Last non-blank tooltip text, kept so UpdateView can tell a changed message from a
        /// repeated one; a blank message does not reset it.
        /// </summary>
        private string currentTooltipText = null;
        private Layout tooltipLayout = null;

        // Constructor
        public VPLauncherEditView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId) {
            FSLogger.DebugC("");
        }

        public override void Create(FluxView myView, Tizen.TV.Service.CoBA.BPI.Entity entity) {
            // Assigned before base.Create and later pushed by UpdateView to the view, the
            // background and the tile.
            viewSize = new UnitSize(13, 13);
            base.Create(myView, entity);

            (imageTile.GetElement("MainImage") as ImageBox).Let((imageBox) => {
                imageBox.UseOverlayColor = true;
                imageBox.ThemeOverlayColorPreset = "CP_Info1100";
            });

            imageTile.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Plane110";

            // Runs after base.Create because it uses imageTile and bgLayout.
            UpdateView(entity);
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId) {
            FSLogger.DebugC("Alloc : %s1 %s2", s1: instanceId, s2: CLASS_ID);
            return new VPLauncherEditView(parent, CLASS_ID, instanceId);
        }

        public override void OnSelected() {
            base.OnSelected();
        }

        public override void OnFocused(bool notifyEvent = true) {
            FSLogger.DebugC("OnFocused %s1 - %s2", s1: ClassID, s2: InstanceID);
            base.OnFocused(notifyEvent);

            // No layout exists while the message is blank, so nothing is shown then.
            tooltipLayout?.Show();
            FSLogger.DebugC("OnFocused - end %s1 - %s2", s1: ClassID, s2: InstanceID);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true) {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", s1: ClassID, s2: InstanceID);
            base.OnUnfocused(selected, notifyEvent);

            tooltipLayout?.Hide();
        }

        public override void Update(Tizen.TV.Service.CoBA.BPI.Entity entity) {
            base.Update(entity);

            UpdateView(entity);
        }

        private void CreateTooltip() {
            // The layout is built once and attached to bgLayout; later calls only refresh its
            // scale so a PortraitMode change is picked up (0.5 in portrait, 0.724 otherwise).
            if (tooltipLayout == null) {
                tooltipLayout = new Layout() {
                    PivotPoint = PivotPoint.TopCenter,
                    ParentOrigin = ParentOrigin.BottomCenter,
                    PositionUsesPivotPoint = true,
                    Scale = PortraitMode ? new Vector3(0.5f, 0.5f, 1) : new Vector3(0.724f, 0.724f, 1),
                };
                tooltipLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
                tooltipLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                tooltipLayout.LayoutParam.Padding.Top = 1;
                bgLayout.Attach(tooltipLayout);
            } else {
                tooltipLayout.Scale = PortraitMode ? new Vector3(0.5f, 0.5f, 1) : new Vector3(0.724f, 0.724f, 1);
            }

            // The text is given only at construction and never reassigned here, which is why
            // UpdateView destroys and recreates the tooltip when the message changes.
            if (tooltip == null) {
                tooltip = new Tooltip("C_TooltipMultiLine_02", currentTooltipText) {
                    ArrowPosition = Tooltip.ArrowImagePosition.Top,
                };
                tooltip.InputEnabler["Touch"] = false;
                tooltip.InputEnabler["Tap"] = false;
                tooltip.MultiLineMaxWidth = 25;
                tooltipLayout.Add(tooltip);
                tooltipLayout.UpdateLayout();
                bgLayout.UpdateLayout();
            }
        }

        private void UpdateView(Tizen.TV.Service.CoBA.BPI.Entity entity) {
            if (MyFluxView.UnitSize != viewSize) {
                MyFluxView.UnitSize = viewSize;
                bgLayout.UnitSize = viewSize;
                // The tile is inset from the view by 2 units in portrait and 3 otherwise: 13x13
                // gives an 11x11 or a 10x10 tile.
                imageTile.UnitSize = new UnitSize(viewSize.Width - (PortraitMode ? 2 : 3), viewSize.Height - (PortraitMode ? 2 : 3));
                imageTile.UpdateLayout();
                bgLayout.UpdateLayout();
            }

            var uiData = GetUIData(entity);
            var homeExtension = GetHomeExtension(uiData);

            // A missing home extension yields null, which the next check treats like blank text.
            var tooltipText = homeExtension?.tooltip_msg;
            // Example: "Edit" first builds the tooltip; "Edit" again only refreshes the scale; ""
            // disposes it but keeps currentTooltipText; "Edit" once more takes the last branch,
            // where the null fields make CreateTooltip rebuild both.
            if (String.IsNullOrWhiteSpace(tooltipText)) {
                DestroyTooltip();
            } else if (tooltipText != currentTooltipText) {
                currentTooltipText = tooltipText;

                DestroyTooltip();
                CreateTooltip();
            } else {
                CreateTooltip();
            }

            // Reapplied after every update so a freshly rebuilt tooltip matches the current focus
            // state.
            if (Focused) {
                tooltipLayout?.Show();
            } else {
                tooltipLayout?.Hide();
            }
        }

        /// <summary>
        /// Both fields go by ref; CreateTooltip's null checks rely on them being cleared here
        /// before the next rebuild.
        /// </summary>
        private void DestroyTooltip() {
            EraseUtil.DisposeAndErase(ref tooltip);
            EraseUtil.DisposeAndErase(ref tooltipLayout);
        }

        public override void Destroy() {
            // The tooltip is released before base.Destroy, while bgLayout that holds it still
            // exists.
            DestroyTooltip();
            base.Destroy();
        }

        public override string Doxygen() {
            return DOXYGEN;
        }
    }
}
