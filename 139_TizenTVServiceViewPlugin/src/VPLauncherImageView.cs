/*
 * Two view plugins draw launcher tiles from an entity's UI data and home extension.
 * VPLauncherImageView extends VPLauncherContentView and places two extra children on roundCard: a
 * progress circle, shown while the extension asks for dimmed progress, and a lock indicator tray.
 * It rebuilds or hides them in UpdateView after each Create or Update. VPLauncherMovableView
 * builds its own vertical layout with an image tile, an icon attached to that tile, and a title.
 * Create builds these views and Update rebinds data into them. Each class exposes a static Alloc
 * factory keyed by its CLASS_ID and returns its DOXYGEN text from Doxygen().
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Overlay children are created lazily. The progress circle is disposed when it is no longer
    /// wanted, while the lock tray is only hidden and lives until Destroy.
    /// </summary>
    class VPLauncherImageView : VPLauncherContentView
    {
        /// <summary>
        /// Null whenever UpdateView's progress conditions fail, because DestroyProgress runs in
        /// that case.
        /// </summary>
        private ProgressCircle progress = null;

        // lock indicator
        private Layout infoTrayLayout = null;
        /// <summary>
        /// Child of infoTrayLayout. The two are created together in CreateInfoTray and disposed
        /// together in DisposeInfoTray.
        /// </summary>
        private InfoTray infoTray = null;

        public static readonly string CLASS_ID = "WebAppLauncher";

        public static readonly string DOXYGEN =
            "This ViewPlugin is used to display WebAppLauncher in EdneView. WebAppLauncher is a subclass of VPAcceleratorIndicatorView.\n"+
            "@Required Item : focused_icon. Unfosuced_icon\n"+
            "@Extension : isLock, dim ";

        public VPLauncherImageView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);
            UpdateView(entity);
        }

        /// <summary>
        /// The `new` modifier hides the base static Alloc. Static calls bind to the type named at
        /// the call site, so this factory is reached only through VPLauncherImageView.Alloc.
        /// </summary>
        public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPLauncherImageView(parent, CLASS_ID, instanceId);
        }

        private void CreateProgress()
        {
            // The circle is built and attached to roundCard once. Later calls only resize it.
            if (progress == null)
            {
                progress = new ProgressCircle("C_ProgressCircle_01")
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center,
                };
                roundCard.Add(progress);
                progress.InputEnabler[Component.InputType.Touch] = false;
                progress.InputEnabler[Component.InputType.Tap] = false;
            }
            // Resized on every call so it follows the current viewSize, two units smaller in each
            // direction; for example, a 20x12 view gives an 18x10 circle.
            progress.UnitSize = new UnitSize(viewSize.Width - 2, viewSize.Height - 2);
        }

        private void DestroyProgress()
        {
            EraseUtil.DisposeAndErase(ref progress);
        }

        public override void Destroy()
        {
            // Both overlay children are released before base.Destroy tears down the rest of the
            // view.
            DestroyProgress();
            DisposeInfoTray();
            base.Destroy();
        }

        /// <summary>
        /// Assumes progress is non-null. UpdateView calls this only right after CreateProgress.
        /// </summary>
        private void SetPercent(int percent)
        {
            // -1 means "no value" and returns before anything is changed or shown.
            if (percent == -1)
            {
                FSLogger.DebugC("percent is null or empty");
                return;
            }

            // Zero draws an empty ring with no text rather than "0". For example, 45 sets both the
            // text "45" and the value 45.
            if (percent == 0)
            {
                progress.CurrentValueText = "";
                progress.CurrentValue = 0;
            }
            else
            {
                progress.CurrentValueText = percent.ToString();
                progress.CurrentValue = percent;
            }

            TextBox tb = progress.GetElement("CurrentValue") as TextBox;
            // The inner text element may not be found, in which case the default font size is
            // kept.
            if (tb != null)
            {
                tb.PointSize = PortraitMode ? Constant.T20 : Constant.T28;
            }

            // Raised above the other children of roundCard so the circle is not drawn under the
            // tile content.
            progress.UpdateLayout();
            progress.RaiseToTop();
            progress.Show();
            FSLogger.DebugC("%s1 <- %d1", percent, progress.CurrentValueText);
        }

        public override void Update(Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        private void UpdateInfoTray(HomeExtension extension)
        {
            // A null extension or a missing lock flag counts as unlocked.
            if (extension?.is_lock == true)
            {
                FSLogger.DebugC("Show LockIcon");
                CreateInfoTray();
                infoTray.UpdateLayout();
                infoTrayLayout.UpdateLayout();
                infoTrayLayout.Show();
            }
            else
            {
                FSLogger.DebugC("Hide LockIcon");
                // Null-conditional because the tray exists only after the first locked update.
                infoTrayLayout?.Hide();
            }
        }

        private void CreateInfoTray()
        {
            if (infoTrayLayout == null)
            {
                FSLogger.DebugC("Create");
                infoTrayLayout = new Layout(LayoutTypes.FlexVertical)
                {
                    UnitSize = viewSize,
                };
                infoTrayLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseHint;
                infoTrayLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseHint;
                infoTrayLayout.LayoutParam.Align = Aligns.CenterLeft;
                roundCard.Add(infoTrayLayout);

                // The tray shows a single lock resource.
                List<string> list = new() { VPGUIDef.CONTENT_TILE_LOCK };
                infoTray = new InfoTray("C_InfoTray_01")
                {
                    UnitSize = new UnitSize(4, 4),
                    ResourceUrlList = list
                };
                infoTray.InputEnabler[Component.InputType.Touch] = false;
                infoTray.InputEnabler[Component.InputType.Tap] = false;
                infoTrayLayout.Add(infoTray);
                infoTrayLayout.RaiseToTop();
            }
            // Kept at the full view size on every call, so the CenterLeft alignment tracks size
            // changes.
            infoTrayLayout.UnitSize = viewSize;
        }

        private void DisposeInfoTray()
        {
            // The tray is disposed before the layout that contains it.
            EraseUtil.DisposeAndEraseComponent(ref infoTray);
            EraseUtil.DisposeAndEraseLayout(ref infoTrayLayout);
        }

        private void UpdateView(Entity entity)
        {
            UIData uiData = GetUIData(entity);
            HomeExtension extension = GetHomeExtension(uiData);

            // Progress is shown only when all three hold: dim is true, progress_image is
            // non-empty, and percent is not -1. For example, dim=true, an image set and percent=0
            // shows an empty ring, while dim=false removes the circle whatever the percent.
            if (extension?.dim == true
                && !string.IsNullOrEmpty(extension?.progress_image)
                && extension.percent != -1)
            {
                CreateProgress();
                SetPercent(extension.percent);
            }
            else
            {
                DestroyProgress();
            }

            UpdateInfoTray(extension);

            // Run once after both overlays have changed, so roundCard lays out the final set of
            // children.
            roundCard.UpdateLayout();
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }


    /// <summary>
    /// Edit-mode tile. Create builds the views in a fixed tree, bgLayout holding imageTile and
    /// title with mainIcon attached to imageTile, and UpdateView fills them from the entity.
    /// </summary>
    class VPLauncherMovableView : VPViewBase
    {
        public static readonly string CLASS_ID = "SourceLauncherMovable";

        public static readonly string DOXYGEN = "This ViewPlugin is used to display movable launcher Icon in Edit Mode.";

        private ImageTileBasic imageTile = null;
        private ImageBox mainIcon = null;
        private Layout bgLayout = null;
        private TextBox title = null;
        /// <summary>
        /// True when the entity has no unfocused icon. It switches the icon to overlay coloring and
        /// adds a focused overlay chip.
        /// </summary>
        private bool noUnfocusedImage = false;

        public VPLauncherMovableView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPLauncherMovableView(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", ClassID, InstanceID);
            base.Create(myView, entity);

            // The timer lives until Create returns, so the measured span includes the view
            // building and the first UpdateView.
            using var debug = new CheckTime("Create LauncherMovableView");

            Focusable = true;
            // The layout size depends on orientation: 15x13 units in portrait, 22x19 in landscape.
            bgLayout = new Layout(LayoutTypes.FlexVertical)
            {
                Name = "textFlexV",
                UnitSize = PortraitMode ? new UnitSize(15, 13) : new UnitSize(22, 19),
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true
            };
            bgLayout.LayoutParam.ItemGap = 1;
            bgLayout.LayoutParam.Align = Aligns.Center;
            myView.Add(bgLayout);

            imageTile = new ImageTileBasic("C_ImageTileBasic_03")
            {
                Name = "MoveablTile",
                Focusable = false,
                UnitSize = PortraitMode ? new UnitSize(8, 8) : new UnitSize(13, 13),
            };

            // Pins the focused scale to 1 so the tile keeps its size when it gets focus.
            imageTile.UpdateStateProperty(StateUtility.Focused, "Scale", new Vector3(1.0f, 1.0f, 1));
            imageTile.InputEnabler[Component.InputType.Touch] = false;
            imageTile.InputEnabler[Component.InputType.Tap] = false;
            bgLayout.Add(imageTile);

            mainIcon = new ImageBox
            {
                Name = "mainIcon",
                UnitSize = PortraitMode ? new UnitSize(7, 7) : new UnitSize(12, 12),
                PivotPoint = PivotPoint.Center,
                ParentOrigin = ParentOrigin.Center,
                PositionUsesPivotPoint = true
            };
            (imageTile as ComponentBase).Attach(mainIcon);

            title = new TextBox("C_TextBoxSingleLine_01")
            {
                Name = "title",
                UnitSize = PortraitMode ? new UnitSize(15, 4) : new UnitSize(22, 5),
                ThemeTextColorChip = ColorChip.Basic190,
                PointSize = PortraitMode ? Constant.T16 : Constant.T24,
                TextWeight = "QuavilorOneUI_600",
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center,
                OverflowOption = Component.OverflowOptionType.Clip
            };
            title.InputEnabler[Component.InputType.Touch] = false;
            title.InputEnabler[Component.InputType.Tap] = false;
            bgLayout.Add(title);

            // Called last because UpdateView dereferences bgLayout, mainIcon and title.
            UpdateView(entity);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", ClassID, InstanceID);
            // Children are released before bgLayout, and base.Destroy runs last.
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref mainIcon);
            EraseUtil.DisposeAndErase(ref imageTile);
            EraseUtil.DisposeAndErase(ref bgLayout);
            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
            // The focused overlay chip is applied only for tiles without an unfocused icon.
            if (noUnfocusedImage)
            {
                FSLogger.DebugC("OverlayColor");
                mainIcon.ThemeOverlayColorChip = ColorChip.Basic2100;
            }

            imageTile.SetFocus();
            title.SetFocus();
        }
        public void UpdateView(Entity entity)
        {

            using var debug = new CheckTime("BindData LauncherMovableView");

            UIData uiData = GetUIData(entity);
            HomeExtension extension = GetHomeExtension(uiData);
            // The view width follows the layout and the height follows the parent; in landscape
            // the width is 22 units.
            MyFluxView.UnitSize = new UnitSize(bgLayout.UnitSizeWidth, ParentHeight);
            noUnfocusedImage = string.IsNullOrEmpty(uiData.unfocused_icon);
            rmInstance.GetLocalPath(entity,
                uiData.focused_icon, uiData.unfocused_icon,
                out string focused_path,
                out string unfocused_path);
            // Assigned only for a non-empty path that differs from the current one. An empty path
            // keeps the previous image.
            if (!string.IsNullOrEmpty(focused_path) && mainIcon.ResourceUrl != focused_path)
            {
                mainIcon.ResourceUrl = focused_path;
            }

            // A null title becomes empty text.
            title.Text = uiData.title ?? string.Empty;

            FSLogger.DebugC("UseOverlayColor=%s1, downscale=%s2", noUnfocusedImage ? "T" : "F", extension?.icon_downscale == true ? "T" : "F");
            mainIcon.UseOverlayColor = noUnfocusedImage;

            // Downscaled icons are 4 units in portrait and 8 in landscape. Otherwise they use the
            // 7 and 12 sizes also set in Create.
            if (extension?.icon_downscale == true)
            {
                mainIcon.UnitSize = PortraitMode ? new UnitSize(4, 4) : new UnitSize(8, 8);
            }
            else
            {
                mainIcon.UnitSize = PortraitMode ? new UnitSize(7, 7) : new UnitSize(12, 12);
            }

            bgLayout.UpdateLayout();
            FocusLineVisible = false;
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Reports the size set in UpdateView, so the focused and unfocused sizes are the same.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return MyFluxView.UnitSize;
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
