/*
 * Shows at most one multi-line tooltip at a time through a lazily created singleton, attaching it
 * to a layout the caller supplies and animating it in with one reused FluxAnimation. ShowTooltip
 * always removes the previous tooltip first. It then narrows the width so the tooltip fits inside
 * the window, places it according to UI direction, and plays a scale and fade-in. HideTooltip
 * unparents and disposes the current tooltip, and the finalizer releases the animation and hides
 * it.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class FSTooltip
    {
        static FSTooltip instance = null;

        /// <summary>
        /// Default maximum tooltip width in window units; ShowTooltip narrows it near the window
        /// edge.
        /// </summary>
        static int tooltipWidth = 98;

        internal enum Type
        {
            AmbientLauncher,
            MovableLauncher
        }

        internal static FSTooltip Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FSTooltip();
                }
                return instance;
            }
        }

        private Tooltip tooltip = null;
        private FluxAnimation tooltipAni = null;
        private FSTooltip()
        {
            tooltipAni = new FluxAnimation();
            tooltipAni.Looping = false;
            tooltipAni.EndAction = Animation.EndActions.StopFinal;
        }

        ~FSTooltip()
        {
            tooltipAni.Clear();
            tooltipAni.Dispose();
            tooltipAni = null;
            HideTooltip();
        }

        internal void ShowTooltip(string message, Layout bg, UnitPosition pos, Type type = Type.AmbientLauncher)
        {
            FSLogger.Debug(string.Format("msg = {0} pos = ({1}, {2})", message, pos?.X, pos?.Y));
            HideTooltip();

            // The old tooltip is already gone by this point, so a null position just leaves
            // nothing shown.
            if (pos == null) return;

            int maxWidth = tooltipWidth;
            if (Tizen.TV.FLUX.Component.SystemProperty.Instance.UIDirection == UIDirection.LTR)
            {
                // LTR example: in a window 200 units wide with pos.X at 150, only 50 units remain,
                // which is less than 98, so maxWidth becomes 45.
                if (GUIDef.WINDOW_WIDTH - pos.X < tooltipWidth)
                {
                    maxWidth = GUIDef.WINDOW_WIDTH - pos.X - 5;
                }
            }
            else
            {
                // RTL example: pos.X at 60 is within 98 units of the left edge, so maxWidth
                // becomes 55.
                if (pos.X - tooltipWidth < 0)
                {
                    maxWidth = pos.X - 5;
                }
            }

            tooltip = new Tooltip("C_TooltipMultiLine_02", message)
            {
                Name = "TooltipAmbient",
                MultiLineMaxWidth = maxWidth,
                Scale = GUIDef.SCALE_DISAPPEAR,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.ParentOrigin.BottomLeft,
                PositionUsesPivotPoint = true,
            };
            bg.Add(tooltip);

            if (Tizen.TV.FLUX.Component.SystemProperty.Instance.UIDirection == UIDirection.LTR)
            {
                tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BOTTOM_RIGHT;
                tooltip.UnitPosition = new UnitPosition(pos.X - 5, -3);
            }
            else
            {
                tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BOTTOM_LEFT;
                // In RTL the box is shifted left by maxWidth, so it extends leftward from about
                // pos.X instead of rightward.
                tooltip.UnitPosition = new UnitPosition(pos.X - maxWidth + 5, -3);
            }

            // Starts transparent and at SCALE_DISAPPEAR, so the animation below grows and fades it
            // in.
            tooltip.Opacity = 0;
            tooltip.Show();

            // Clear drops animators left from the previous tooltip. Scale then runs from 0 to 500
            // ms and opacity from 100 to 500 ms, both on the elastic curve.
            tooltipAni.Clear();
            tooltipAni.AnimateTo(tooltip, "Scale", GUIDef.SCALE_NORMAL, 0, 500, GUIDef.ALPHAFUNCTION_FLUX_ELASTIC);
            tooltipAni.AnimateTo(tooltip, "Opacity", 1, 100, 500, GUIDef.ALPHAFUNCTION_FLUX_ELASTIC);
            tooltipAni.Play();
        }

        internal void HideTooltip()
        {
            // Does nothing when no tooltip is shown, so ShowTooltip and the finalizer can call it
            // without checking.
            if(tooltip != null)
            {
                tooltip.Unparent();
                tooltip.Dispose();
                tooltip = null;
            }
        }
    }
}
