/*
 * Shows a tile's poster image, swapping between a focused and an unfocused image path as focus
 * changes, with a lock badge tray and a high-contrast inner outline layered over the image. Create
 * builds the image box and a hidden title text box, then calls UpdateView. UpdateView resolves
 * both paths from the entity, resizes the view, picks the image and rebuilds the tray and outline.
 * The focus handlers reapply the image and outline from the stored paths. Destroy hands its
 * teardown to FSEventManager.Send as a callback instead of disposing inline.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.BaseComponents;

using Tizen.TV.FLUX;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeImageView : VPFlexibleViewBase
    {
        public static readonly string CLASS_ID = "ImagePreview";

        public static readonly string DOXYGEN = "This ViewPlugin is used to display HomeImageTileBasic01 in Home.\n" +
                                               "@Required Item : focused_icon\n";

        /// <summary>
        /// to show poster img
        /// </summary>
        protected ImageBox mainImageBox = null;
        /// <summary>
        /// Hidden text box that only ever receives the entity's title; nothing here shows it.
        /// </summary>
        private TextBox titleForVI = null;
        private InnerLine innerLine = null;
        private Layout infoTrayLayout = null;
        private InfoTray infoTray = null;

        /// <summary>
        /// Local paths filled by UpdateView. They are protected so subclasses can read them, and
        /// UpdateResource applies one or the other depending on Focused.
        /// </summary>
        protected string focusedBGURL = null;

        protected string unfocusedBGURL = null;
        /// <summary>
        /// Built on first use and cleared on each update, so it never holds entries from an earlier
        /// entity; set to null in Destroy.
        /// </summary>
        private List<string> infoTrayData = null;
        private bool isLock = false;

        public VPHomeImageView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public override void Create(FluxView myView, Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            base.Create(myView, entity);
            // The CheckTime object lives until Create returns, so it spans the whole build and the
            // first UpdateView.
            using var cc = new CheckTime("Create ImagePreview");
            FocusLine = FocusLineEffect.UIAdvanced;
            mainImageBox = new ImageBox() { Name = "imagebox" };
            mainImageBox.PressedStateEnabled = true;
            // The enum's zero value, whichever scale type that is.
            mainImageBox.ScaleType = default(ImageBox.ScaleTypes);
            mainImageBox.SynchronousLoading = false;
            mainImageBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            mainImageBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            mainImageBox.InputEnabler["Touch"] = false;
            mainImageBox.InputEnabler["Tap"] = false;
            // Background colour chip shown behind the image, for example while no resource is set.
            mainImageBox.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG220";
            myView.Add(mainImageBox);

            titleForVI = new TextBox("C_TextBoxSingleLine_01");
            myView.Add(titleForVI);
            titleForVI.Hide();

            // The image box must already exist, because UpdateView sets its size and resource.
            UpdateView(entity);
        }

        public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : {0} {1}", instanceId, CLASS_ID);
            return new VPHomeImageView(parent, CLASS_ID, instanceId);
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused {0} - {1}", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
            // Focus clears the selected look, while unfocusing passes the caller's selected flag
            // through.
            mainImageBox.Selected = false;
            // Runs after the base handler, and picks the image from Focused as it stands at that
            // point.
            UpdateResource();
            UpdateInnerLine(true);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused {0} - {1}", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);
            mainImageBox.Selected = selected;
            UpdateResource();
            UpdateInnerLine(false);
        }

        public override void Update(Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        private void UpdateView(Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            UIData ui_data = GetUIData(entity);
            HomeExtension extension = GetHomeExtension(ui_data);

            // Fills both paths in one call, and either may come back blank.
            rmInstance.GetLocalPath(entity, ui_data.focused_icon, ui_data.unfocused_icon, out focusedBGURL, out unfocusedBGURL);
            FSLogger.DebugC("focusedBGURL : {0}, unfocusedBGURL : {1}", focusedBGURL, unfocusedBGURL);
            // Only the unfocused path is used for sizing; the focused image does not affect
            // viewSize.
            if (!string.IsNullOrWhiteSpace(unfocusedBGURL))
            {
                CalculateImageSize(unfocusedBGURL);
            }

            // Sizes are written only when they differ, so repeated updates with the same size do
            // not resize the view and image.
            if (MyFluxView.UnitSize != viewSize)
            {
                MyFluxView.UnitSize = viewSize;
                mainImageBox.UnitSize = viewSize;
            }

            var title = ui_data.title;

            if (titleForVI.Text != title)
            {
                titleForVI.Text = title;
            }
            UpdateResource();

            UpdateInfoTray(extension);
            // Uses the current focus state, since UpdateView can run whether or not the tile is
            // focused.
            UpdateInnerLine(Focused);
        }

        internal override void UpdateResource()
        {
            base.UpdateResource();
            // A dummy tile shows no image. In the other branches a path is assigned only when it
            // differs, so a focus event that keeps the same path does not reload the image.
            if (isDummy)
            {
                if (mainImageBox.ResourceUrl != null)
                {
                    mainImageBox.ResourceUrl = null;
                }
            }
            else
            {
                if (!Focused)
                {
                    if (mainImageBox.ResourceUrl != unfocusedBGURL)
                    {
                        mainImageBox.ResourceUrl = unfocusedBGURL;
                    }
                }
                else
                {
                    if (mainImageBox.ResourceUrl != focusedBGURL)
                    {
                        mainImageBox.ResourceUrl = focusedBGURL;
                    }
                }
            }
        }

        private void UpdateInnerLine(bool focus)
        {
            // The outline exists only while high contrast is on. Turning the setting off disposes
            // it at the next focus change or update.
            if (SystemProperty.Instance.HighContrast)
            {
                CreateInnerLine();
                innerLine.ApplyStateColor(focus);
                innerLine.UpdateLayout();
            }
            else
            {
                EraseUtil.DisposeAndEraseComponent(ref innerLine);
            }
        }

        private void CreateInnerLine()
        {
            // Built once and placed on top of the image; the size below is reapplied on every call
            // so it follows viewSize changes.
            if (innerLine == null)
            {
                innerLine = new InnerLine();
                innerLine.Name = "innerLine";
                innerLine.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                innerLine.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
                innerLine.ApplyStateColor(Focused);

                mainImageBox.Add(innerLine);
                innerLine.UpdateLayout();
                innerLine.RaiseToTop();
            }

            innerLine.UnitSize = viewSize;
        }

        private void UpdateInfoTray(HomeExtension extension)
        {
            // A missing extension or is_lock value counts as unlocked.
            this.isLock = extension?.is_lock ?? false;
            FSLogger.DebugC("isLock {0}", this.isLock ? "TRUE" : "FALSE");
            if (infoTrayData == null) infoTrayData = new List<string>();
            infoTrayData.Clear();

            if (isLock)
            {
                infoTrayData.Add(VPGUIDef.CONTENT_TILE_LOCK);
            }

            // The lock icon is the only entry ever added, so the tray exists only for locked tiles
            // and is disposed otherwise.
            if (infoTrayData.Count > 0)
            {
                CreateInfoTray();
                infoTray.ResourceUrlList = infoTrayData;
                infoTray.UpdateLayout();
                infoTrayLayout.UpdateLayout();
            }
            else
            {
                DisposeInfoTray();
            }
        }



        private void CreateInfoTray()
        {
            if (infoTrayLayout == null)
            {
                infoTrayLayout = new Layout(LayoutTypes.Linear) { UnitSize = viewSize };
                infoTrayLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                infoTrayLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
                // Aligned to the bottom right of the image, with the tray itself fixed at 3 by 6
                // units.
                infoTrayLayout.LayoutParam.Align = Aligns.BottomRight;
                mainImageBox.Add(infoTrayLayout);

                infoTray = new InfoTray("C_InfoTray_01") { UnitSize = new UnitSize(3, 6) };
                infoTrayLayout.Add(infoTray);
                infoTrayLayout.RaiseToTop();
            }

            infoTrayLayout.UnitSize = viewSize;
        }
        private void DisposeInfoTray()
        {
            // The tray is disposed before the layout that holds it.
            EraseUtil.DisposeAndEraseComponent(ref infoTray);
            EraseUtil.DisposeAndEraseLayout(ref infoTrayLayout);
        }

        public override void Destroy()
        {
            // All teardown runs inside the callback given to FSEventManager.Send, including
            // base.Destroy, which runs last after this class's own parts are released.
            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                using var cc = new CheckTime("DestroyImagePreview");
                if (infoTrayData != null)
                {
                    infoTrayData.Clear();
                    infoTrayData = null;
                }
                DisposeInfoTray();
                EraseUtil.DisposeAndEraseComponent(ref titleForVI);
                EraseUtil.DisposeAndEraseComponent(ref mainImageBox);
                EraseUtil.DisposeAndEraseComponent(ref innerLine);
                base.Destroy();
            });

        }

        /// <summary>
        /// Returns the fixed description string in DOXYGEN.
        /// </summary>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
