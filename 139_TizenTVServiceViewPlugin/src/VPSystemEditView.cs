using System.Linq;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display VPHomeLauncherEditView in Home.
    /// @Required Item : focused_icon extension : tooltip_msg
    /// </summary>
    internal class VPSystemEditView : VPHomeImageTileBasic03
    {
        /// <summary>
        /// It is the class id information.
        /// </summary>
        public static readonly string CLASS_ID = "SystemEditPreview";
        /// <summary>
        /// The doxygen comments.
        /// </summary>
        public static readonly string DOXYGEN = "This ViewPlugin is used to display VPHomeLauncherEditView in Home.\n@Required Item : focused_icon extension : tooltip_msg\n";

        // If tooltip is left align, an error occurs in the tooltip and a uncontrollable ellipsis occurs.
        // In CSFS, the app area rectangle, not the entire tooltip area, should be left aligned with the parent
        private Tooltip tooltip = null;
        private string tooltipText = null;
        private Layout tooltipLayout = null;

        /// @cond
        public VPSystemEditView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            FSLogger.DebugC(""); // function about life cycle
        }

        public override void Create(FluxView myView, Entity entity)
        {
            // viewSize is set before base.Create runs, so the UpdateView call at the end already
            // compares against it.
            viewSize = new UnitSize(30, 26);

            base.Create(myView, entity);

            ImageBox mainIcon = imageTile.GetElement("MainImage") as ImageBox;
            if (mainIcon != null)
            {
                mainIcon.UseOverlayColor = true;
                mainIcon.ThemeOverlayColorPreset = "CP_Info1100";
            }

            imageTile.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Plane110";

            UpdateView(entity);
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPSystemEditView(parent, CLASS_ID, instanceId);
        }

        /// @endcond

        public override void OnSelected()
        {
            base.OnSelected();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", this.ClassID, this.InstanceID);

            base.OnFocused(notifyEvent);
            UpdateToolTip();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", this.ClassID, this.InstanceID);

            base.OnUnfocused(selected, notifyEvent);
            DestroyTooltip();
        }

        /// @cond
        public override void Update(Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        // Creation and release of components should be according to focus
        // OnFocus() is executed when the Home app is starting or restarting. (skeleton view)
        // Then, the tooltipText should be a skeleton view state.
        private void UpdateToolTip()
        {
            // Blank, whitespace-only or null text counts as no message, so any existing tooltip is
            // removed instead of being shown empty.
            if (string.IsNullOrWhiteSpace(tooltipText))
                DestroyTooltip();
            else
            {
                // While the focused tile shows a tooltip message, system toasts are hidden so they
                // do not cover it.
                Vdb.GetInstance().SetCustomKey("hide_toast", true);

                // The layout and tooltip are built only once per focus and reused by later
                // updates, until DestroyTooltip releases them; a new message rebuilds the tooltip.
                if (tooltipLayout == null)
                {
                    // The bottom-centre pivot sits on the tile's top-centre, so the tooltip's
                    // arrow points down onto the tile and it grows upward. The 0.833 scale shrinks
                    // it in width and height only, not depth.
                    tooltipLayout = new Layout(LayoutTypes.Free)
                    {
                        PivotPoint = Tizen.NUI.PivotPoint.BottomCenter,
                        ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                        PositionUsesPivotPoint = true,
                        Scale = new Tizen.NUI.Vector3(0.833f, 0.833f, 1.0f)
                    };
                    tooltipLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChildren;
                    tooltipLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToChildren;
                    // Two units of bottom padding keep the arrow slightly apart from the tile's
                    // top edge.
                    tooltipLayout.LayoutParam.Padding.Bottom = 2;

                    imageTile.Attach(tooltipLayout);
                }

                if (tooltip == null)
                {
                    // To have a width from the first, not from somewhere, create a tooltip with a basic layout instead of a automatic layout.
                    tooltip = new Tooltip("C_TooltipMultiLine_02", tooltipText)
                    {
                        ArrowPosition = Tooltip.ArrowImagePosition.Bottom
                    };
                    // The tooltip only shows text. Touch and tap go to the tile beneath it.
                    tooltip.InputEnabler["Touch"] = false;
                    tooltip.InputEnabler["Tap"] = false;
                    tooltip.MultiLineMaxWidth = 29;

                    tooltipLayout.Add(tooltip);
                    tooltipLayout.UpdateLayout();
                }

                // After adding the tooltipLayout to the Home ImageTile, the layout should be updated
                bgLayout.UpdateLayout();
            }
        }
        
        private void UpdateView(Entity entity)
        {
            // The tile is resized and laid out again only when its size differs from viewSize, so
            // repeated updates do not trigger a relayout. The image tile stays at a fixed 10×10
            // inside the 30×26 view.
            if (MyFluxView.UnitSize != viewSize)
            {
                MyFluxView.UnitSize = viewSize;
                bgLayout.UnitSize = viewSize;
                imageTile.UnitSize = new UnitSize(10, 10);
                imageTile.UpdateLayout();
                bgLayout.UpdateLayout();
            }

            UIData uiData = GetUIData(entity);
            HomeExtension homeExtension = GetHomeExtension(uiData);

            // A missing extension or message gives null, which UpdateToolTip handles as having no
            // tooltip.
            string newTooltipText = homeExtension?.tooltip_msg;
            if (newTooltipText != tooltipText)
            {
                EraseUtil.DisposeAndErase(ref tooltip);
            }
            tooltipText = newTooltipText;

            // Content updates can arrive while the tile is unfocused. Only a focused tile may hold
            // a tooltip.
            if (Focused)
            {
                UpdateToolTip();
            }
            else
            {
                DestroyTooltip();
            }
        }

        private void DestroyTooltip()
        {
            // The tooltip is released before the layout that holds it. Both references are left
            // cleared, so a later focus builds new ones.
            EraseUtil.DisposeAndErase(ref tooltip);
            EraseUtil.DisposeAndErase(ref tooltipLayout);
        }
        /// @endcond

        public override void Destroy()
        {
            // The tooltip is released before the base class tears down the image tile it is
            // attached to.
            DestroyTooltip();

            base.Destroy();
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
