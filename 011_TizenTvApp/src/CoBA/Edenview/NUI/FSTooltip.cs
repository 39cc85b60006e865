/*
 * Shows one tooltip at a time above a point inside a caller-supplied layout, through a lazily
 * created shared instance. ShowTooltip removes any previous tooltip and narrows the width near the
 * screen edge the tooltip grows toward, which depends on UI direction. It then adds a new Tooltip
 * to bg with its arrow on the matching side, and scales and fades it in with one reused
 * FluxAnimation. HideTooltip unparents and disposes the current tooltip, which is the state both
 * calls share.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using System;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class FSTooltip
    {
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

        internal enum Type
        {
            AmbientLauncher,
            MovableLauncher
        }

        Tooltip tooltip = null;

        private static FSTooltip instance = null;

        private FluxAnimation tooltipAni = null;

        private static int tooltipWidth = 98;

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
            HideTooltip();
            // The old tooltip is already gone at this point, so a null position leaves nothing on
            // screen.
            if (pos == null)
            {
                FSLogger.DebugC("pos is null");
                return;
            }

            FSLogger.DebugC("msg = %s1 pos = (%d1, %d2)", pos.X, pos.Y, s1: message);

            int width = tooltipWidth;
            if (SystemProperty.Instance.UIDirection == UIDirection.RIGHT_TO_LEFT)
            {
                // Right-to-left mirrors the check against the right window edge: if only 50 units
                // remain past pos.X, the width becomes 45.
                if (GUIDef.WINDOW_WIDTH - pos.X < tooltipWidth)
                    width = GUIDef.WINDOW_WIDTH - pos.X - 5;
            }
            else
            {
                // In left-to-right layout the tooltip extends left of pos.X, so with pos.X of 60
                // the test 60 - 98 < 0 holds, width becomes 55, and the left edge lands at 60 - 55
                // + 5 = 10 instead of off-screen.
                if ((pos.X - tooltipWidth) < 0)
                    width = pos.X - 5;
            }

            tooltip = new Tooltip("C_TooltipMultiLine_02", message)
            {
                Name = "TooltipAmbient",
                MultiLineMaxWidth = width,
                Scale = GUIDef.SCALE_DISAPPEAR,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = ParentOrigin.BottomLeft,
                PositionUsesPivotPoint = true
            };
            bg.Add(tooltip);
            if (SystemProperty.Instance.UIDirection == UIDirection.RIGHT_TO_LEFT)
            {
                tooltip.ArrowPosition = Tooltip.ArrowImagePosition.RIGHT_BOTTOM;
                tooltip.UnitPosition = new UnitPosition(pos.X - 5, -3);
            }
            else
            {
                tooltip.ArrowPosition = Tooltip.ArrowImagePosition.LEFT_BOTTOM;
                tooltip.UnitPosition = new UnitPosition(pos.X - width + 5, -3);
            }
            tooltip.Opacity = 0;
            tooltip.Show();

            // Clearing drops tracks added for the tooltip disposed earlier, so only the new one
            // animates; scale is given a start of 0 and opacity a start of 100, both ending at
            // 500.
            tooltipAni.Clear();
            tooltipAni.AnimateTo(tooltip, "Scale", GUIDef.SCALE_NORMAL, 0, 500, GUIDef.ALPHAFUNCTION_FLUX_ELASTIC);
            tooltipAni.AnimateTo(tooltip, "Opacity", 1, 100, 500, GUIDef.ALPHAFUNCTION_FLUX_ELASTIC);
            tooltipAni.Play();
        }

        internal void HideTooltip()
        {
            if (tooltip != null)
            {
                tooltip.Unparent();
                tooltip.Dispose();
                tooltip = null;
            }
        }
    }
}
