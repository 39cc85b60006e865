/*
 * Shows a 9x9 menu tile built on an image tile base, adding a tooltip that exists only while the
 * tile is focused, a numeric badge, and a background colour chip picked from the current page
 * name. Create and Update both run through UpdateView, which reads the tooltip text and badge
 * count from the entity's home extension, then rebuilds or removes the tooltip depending on focus
 * and shows or hides the badge. The constructor registers the instance as a listener for
 * CURRENT_PAGE config changes and Destroy unregisters it, so OnChange can recolour the tile
 * between updates. Focus changes rebuild or dispose the tooltip, while the badge is created lazily
 * and kept until Destroy.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.NUI;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display MenuTopPreview in Menu.
    /// @Required Item : focused_icon extension : tooltip_msg, badge_number
    /// </summary>
    class VPMenuTopPreview : VPHomeImageTileBasic03, IConfigStrListener
    {
        public static readonly string CLASS_ID = "MenuTopPreview";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display MenuTopPreview in Menu.\n@Required Item : focused_icon extension : tooltip_msg, badge_number\n";

        private Tooltip tooltip = null;
        private string tooltipText = null;
        private Layout tooltipLayout = null;

        private ImageBox badge = null;
        private int numBadge = 0;

        public VPMenuTopPreview(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(
                FSConfigAdapter.StrKey.CURRENT_PAGE, this);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            // UpdateView compares MyFluxView.UnitSize against this value and resizes the view,
            // bgLayout and imageTile when they differ, so it has to be set before base.Create and
            // UpdateView run.
            viewSize = new UnitSize(9, 9);

            base.Create(myView, entity);
            UpdateView(entity);
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPMenuTopPreview(parent, CLASS_ID, instanceId);
        }

        public override void OnSelected()
        {
            base.OnSelected();

            // The hosting view may not be a Component; in that case the cast yields null and only
            // the image tile is marked selected.
            imageTile.Selected = true;
            Component myComponent = MyFluxView as Component;
            if (myComponent != null)
            {
                myComponent.Selected = true;
            }
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
            // OnUnfocused disposes the tooltip, so each focus builds it again from the current
            // tooltipText.
            UpdateToolTip();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);

            // The selected flag is passed on, so the tile stays marked selected when focus leaves
            // because of a selection and is cleared otherwise.
            imageTile.Selected = selected;
            DestroyTooltip();
        }

        public override void Update(Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        private void UpdateToolTip()
        {
            // Any earlier tooltip and layout are disposed first, so each call builds a fresh pair;
            // empty or whitespace text then leaves no tooltip at all.
            DestroyTooltip();
            if (String.IsNullOrWhiteSpace(tooltipText))
            {
                return;
            }

            if (tooltipLayout == null)
            {
                tooltipLayout = new Layout(LayoutTypes.HORIZONTAL)
                {
                    Scale = new Vector3(0.88f, 0.88f, 1),
                };
                tooltipLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN;
                tooltipLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN;
                tooltipLayout.LayoutParam.Padding.Bottom = 2;
                // The layout is attached to the image tile, so the pivot and origin set below
                // place it relative to the tile's top edge.
                imageTile.Attach(tooltipLayout);
            }

            int positionX = 0;
            if (tooltip == null)
            {
                tooltip = new Tooltip("C_TooltipSingleLine_01", tooltipText)
                {
                    UnitSizeHeight = 10
                };

                // Wrapped text gets its arrow on the corner that matches reading direction and is
                // shifted one unit inward, while single-line text is centred with no shift.
                // Example: two lines in left-to-right mode give BOTTOM_LEFT, pivot BottomLeft on
                // the tile's TopLeft, and positionX = 1; right-to-left gives the mirrored corner
                // and -1.
                if (GetLineCount(tooltipText) > 1)
                {
                    if (SystemProperty.Instance.UIDirection == UIDirection.RTL) {
                        tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BOTTOM_RIGHT;
                        tooltipLayout.PivotPoint = PivotPoint.BottomRight;
                        tooltipLayout.ParentOrigin = ParentOrigin.TopRight;
                    }
                    else {
                        tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BOTTOM_LEFT;
                        tooltipLayout.PivotPoint = PivotPoint.BottomLeft;
                        tooltipLayout.ParentOrigin = ParentOrigin.TopLeft;
                    }
                    positionX = SystemProperty.Instance.UIDirection == UIDirection.RTL ? -1 : 1;
                }
                else
                {
                    tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BOTTOM_CENTER;
                    tooltipLayout.PivotPoint =  PivotPoint.BottomCenter;
                    tooltipLayout.ParentOrigin = ParentOrigin.TopCenter;
                }
                tooltip.InputEnabler["Touch"] = false;
                tooltip.InputEnabler["Tap"] = false;

                tooltipLayout.PositionUsesPivotPoint = true;
                tooltipLayout.Add(tooltip);
                tooltipLayout.UpdateLayout();
            }
            // The background layout is laid out again before the X offset is applied to the
            // tooltip layout.
            bgLayout.UpdateLayout();
            tooltipLayout.UnitPositionX = positionX;
        }

        private int GetLineCount(string message)
        {
            // A throwaway 19x10 multi-line text box at T28 is filled with the message only to read
            // how many lines it wraps to, and it is disposed before the count is returned.
            TextBox tb = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new UnitSize(19, 10),
                MultiLine = true,
                PointSize = Constant.T28,
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Start,
                Text = message,
                TextWeight = "QuavilorOneUI_500"
            };
            int res = tb.LineCount;
            tb.Dispose();
            return res;
        }

        private void CreateBadge()
        {
            // The badge is built once and reused across updates; only its placement and image are
            // refreshed on later calls.
            if (badge == null)
            {
                badge = new ImageBox()
                {
                    UnitSize = new UnitSize(4, 4),
                    PositionUsesPivotPoint = true
                };
                badge.InputEnabler["Touch"] = false;
                badge.InputEnabler["Tap"] = false;
                imageTile.Add(badge);
            }

            // Origin and pivot are set again on every call, so a change of UI direction moves the
            // badge to the opposite top corner.
            if(SystemProperty.Instance.UIDirection == UIDirection.RTL) {
                badge.ParentOrigin = ParentOrigin.TopLeft;
                badge.PivotPoint = PivotPoint.TopLeft;
            }
            else {
                badge.ParentOrigin = ParentOrigin.TopRight;
                badge.PivotPoint = PivotPoint.TopRight;
            }
            badge.UnitPositionX = 1;
            // The image comes from numBadge, so the caller must store the new count before calling
            // this.
            badge.ResourceUrl = VPGUIDef.BADGE_NUM(numBadge);
            FSLogger.DebugC("badge resource = %s1", badge.ResourceUrl);
        }

        private void UpdateView(Entity entity)
        {
            // The resize and relayout run only when the size differs, so ordinary updates skip
            // them.
            if (MyFluxView.UnitSize != viewSize)
            {
                MyFluxView.UnitSize = viewSize;

                bgLayout.UnitSize = viewSize;
                imageTile.UnitSize = viewSize;

                imageTile.UpdateLayout();
                bgLayout.UpdateLayout();
            }

            UIData uiData = GetUIData(entity);
            HomeExtension hExt = GetHomeExtension(uiData);

            // A missing extension gives null text, which UpdateToolTip treats as nothing to show.
            tooltipText = hExt?.tooltip_msg;
            if (Focused == true)
            {
                UpdateToolTip();
            }
            else
            {
                DestroyTooltip();
            }

            // A missing extension or count becomes 0 and hides the badge; it is hidden rather than
            // disposed, so a later positive count shows it again.
            numBadge = hExt?.badge_number ?? 0;
            if (numBadge > 0)
            {
                CreateBadge();
                // Raised after creation so the badge is drawn above the tile's other content.
                badge.RaiseToTop();
                badge.Show();
            }
            else
            {
                badge?.Hide();
            }

            // The page is read here as well as in OnChange, because OnChange only fires on later
            // changes and a new tile still needs its colour.
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CURRENT_PAGE, out string currentPage);
            UpdateBGColorChip(currentPage);
        }

        private void DestroyTooltip()
        {
            EraseUtil.DisposeAndErase(ref tooltip);
            EraseUtil.DisposeAndErase(ref tooltipLayout);
        }

        public override void Destroy()
        {
            // Unregistering first means no page change can reach the tile while its parts are
            // being disposed.
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(
                FSConfigAdapter.StrKey.CURRENT_PAGE, this);

            DestroyTooltip();
            EraseUtil.DisposeAndErase(ref badge);

            base.Destroy();
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Only CURRENT_PAGE changes recolour the tile; other keys are ignored.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            if (key == FSConfigAdapter.StrKey.CURRENT_PAGE)
            {
                UpdateBGColorChip(changedValue);
            }
        }

        private void UpdateBGColorChip(string currentPage)
        {
            // A null page leaves the colour chip as it was.
            if(currentPage == null) {
                return;
            }
            FSLogger.DebugC("currentPage[%s1]", currentPage);
            // Matching is by substring in this order, so a page name holding both "art" and "game"
            // gets the art colour. Each branch uses the home icon chip when the chip table has it
            // and otherwise falls back to a point chip.
            if (currentPage.Contains("art") || currentPage.Contains("ambient"))
            {
                imageTile.ThemeColor["PlaneColorInternal"].ColorChip =
                    UIFW.UIConfig.ColorChipTable.Instance.ExistColorChip("CC_Home_Icon_5100") ? "CC_Home_Icon_5100" : "CC_Point440";
            }
            else if (currentPage.Contains("game"))
            {
                imageTile.ThemeColor["PlaneColorInternal"].ColorChip =
                    UIFW.UIConfig.ColorChipTable.Instance.ExistColorChip("CC_Home_Icon_3100") ? "CC_Home_Icon_3100" : "CC_Point540";
            }
            else
            {
                imageTile.ThemeColor["PlaneColorInternal"].ColorChip =
                    UIFW.UIConfig.ColorChipTable.Instance.ExistColorChip("CC_Home_Icon_1100") ? "CC_Home_Icon_1100" : "CC_Point440";
            }
        }
    }
}
