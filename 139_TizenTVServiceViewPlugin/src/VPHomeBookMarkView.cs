/*
 * Shows a bookmark tile whose title and optional subtitle sit at the bottom of the image box
 * supplied by the base image view. Create builds a vertical text layout and two text boxes, then
 * UpdateView binds the entity's text and UpdateTextLayout re-sizes the boxes and re-adds them to
 * the layout. Update repeats only the binding step. Text widths come from viewSize, which
 * CalculateImageSize sets to a fixed 52:22 box scaled to ParentHeight, whatever the image. Focus
 * changes on the tile are passed on to both text boxes.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Constant = Tizen.TV.FLUX.Component.Constant;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeBookMarkView : VPHomeImageView
    {
        /// <summary>
        /// Constant member to represent the Class ID of ViewPlugin
        /// </summary>
        public static readonly string CLASS_ID = "BookmarkContent";

        /// <summary>
        /// Constant member to describe ViewPlugin
        /// </summary>
        public static readonly string DOXYGEN = "This ViewPlugin is used to display Bookmark in Contents Browser.";

        /// <summary>
        /// The 52 by 22 unit box is the tile's size when no parent height is known, and it also
        /// fixes the aspect ratio used when scaling to a parent height.
        /// </summary>
        private static readonly int imageBoxHeight = 22;
        private static readonly int contentPreviewWidth = 52;
        private static readonly UnitSize unfocusedSize = new UnitSize(contentPreviewWidth, imageBoxHeight);

        // UI Component
        private Layout textFlexV = null;
        private TextBox title = null;
        private TextBox subtitle = null;

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="parent">Parent ViewPluginFullHomeTiles for ViewPlugin</param>
        /// <param name="classId">ViewPlugin Class Id</param>
        /// <param name="instanceId">ViewPlugin Instance Id</param>
        public VPHomeBookMarkView(ViewPluginBase parent, string classId, string instanceId)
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
            return new VPHomeBookMarkView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Create ViewPlugin
        /// </summary>
        /// <param name="myView">FluxView which parent is your ViewPlugin</param>
        /// <param name="entity">Entity for your ViewPlugin</param>
        public override void Create(FluxView myView, CoBA.BPI.Entity entity)
        {
            CoBA.Common.FSLogger.Debug("Create: " + ClassID + " - " + InstanceID);

            // The base view is created first because the text layout built below is added to its
            // mainImageBox.
            base.Create(myView, entity);


            // Action
            using (new CoBA.Common.CheckTime("Create BookMarkContentView"))
            {
                // textFlexV
                textFlexV = new Layout()
                {
                    LayoutParam = {
                        WidthResizePolicy = ResizePolicyTypes.FillToParent,
                        HeightResizePolicy = ResizePolicyTypes.FillToParent,
                        ItemGap = 1,
                        Align = Aligns.BottomLeft,
                    },
                    Name = "textFlexV",
                };
                // The layout fills the image box and aligns its children bottom-left, so the text
                // sits over the lower part of the image.
                mainImageBox.Add(textFlexV);

                // The initial width of 48 units (52 - 4) is replaced by UpdateTextLayout once
                // viewSize is known.
                title = new TextBox("C_TextBoxSingleLine_01")
                {
                    Name = "title",
                    HorizontalAlign = HorizontalAlignment.Center,
                    ThemeTextColorChip = "CC_Basic1100",
                    PointSize = Constant.T28,
                    UnitSizeHeight = 6,
                    UnitSizeWidth = contentPreviewWidth-4,
                    TextWeight = "QuavilorOneUI_700",
                    OverflowOption = 4,
                };
                // The text boxes take no touch or tap input, so they do not handle input meant for
                // the tile.
                title.InputEnabler["Touch"] = false;
                title.InputEnabler["Tap"] = false;
                // The text boxes are not added to textFlexV here; UpdateTextLayout adds them so
                // that an empty subtitle can be left out.
                title.UpdateLayout();

                subtitle = new TextBox("C_TextBoxMultiLine_01")
                {
                    Name = "subtitle",
                    HorizontalAlign = HorizontalAlignment.Center,
                    ThemeTextColorChip = "CC_Basic1100",
                    PointSize = Constant.T16,
                    UnitSizeHeight = 8,
                    UnitSizeWidth = contentPreviewWidth-4,
                    TextWeight = "QuavilorOneUI_500",
                    OverflowOption = 1,
                };
                subtitle.InputEnabler["Touch"] = false;
                subtitle.InputEnabler["Tap"] = false;
                subtitle.UpdateLayout();

                textFlexV.UpdateLayout();
            }

            // Binds the entity's text and places the text boxes in the layout for the first time.
            UpdateView(entity);
        }

        private void UpdateTextLayout()
        {
            // Both boxes are detached before being re-added, so repeated updates neither add them
            // twice nor change their order of title first, then subtitle.
            subtitle.Unparent();
            title.Unparent();
            textFlexV.UnitSize = viewSize;
            // Both text widths leave 4 units of margin; with viewSize 52 by 22 each box is 48
            // units wide.
            title.UnitSizeWidth = viewSize.Width - 4;
            // Portrait mode uses the smaller T24 point size for the title.
            title.PointSize = PortraitMode ? Constant.T24 : Constant.T28;
            subtitle.UnitSizeWidth = viewSize.Width - 4;
            // With no subtitle text only the title is added, so the layout does not reserve space
            // or an item gap for an empty subtitle.
            if (string.IsNullOrEmpty(subtitle.Text))
            {
                textFlexV.Add(title);
                textFlexV.UpdateLayout();
            }
            else
            {
                textFlexV.Add(title);
                textFlexV.Add(subtitle);
                textFlexV.UpdateLayout();
            }
        }

        /// <summary>
        /// Bind Data to each Component
        /// </summary>
        /// <param name="entity">Entity for your ViewPlugin</param>
        private void UpdateView(CoBA.BPI.Entity entity)
        {
            /*
             * this function has to update all components in MyFluxView
             */
            using (new CoBA.Common.CheckTime("BindData BookMarkContentView"))
            {
                UIData uiData = GetUIData(entity);

                // Null values become empty strings, so a missing subtitle reaches the empty check
                // in UpdateTextLayout and is left out.
                title.Text = uiData.title ?? string.Empty;
                subtitle.Text = uiData.subtitle ?? string.Empty;

                CoBA.Common.FSLogger.Debug("title  = " + title.Text + ", subtitle = " + subtitle.Text);
                UpdateTextLayout();
            }
        }

        /// <summary>
        /// Destroy ViewPlugin
        /// </summary>
        public override void Destroy()
        {
            CoBA.Common.FSLogger.Debug("Destroy " + ClassID + " - " + InstanceID);
            // The child text boxes are released before their layout, and the base view is
            // destroyed last.
            EraseUtil.DisposeAndEraseComponent(ref title);
            EraseUtil.DisposeAndEraseComponent(ref subtitle);
            EraseUtil.DisposeAndEraseLayout(ref textFlexV);

            base.Destroy();
        }

        /// <summary>
        /// focused function for ViewPlugin
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            CoBA.Common.FSLogger.Debug("OnFocused " + ClassID + " - " + InstanceID);
            base.OnFocused(notifyEvent);

            // Both text boxes are put into their focused state together with the tile.
            title.SetFocus();
            subtitle.SetFocus();
        }

        /// <summary>
        /// unfocused function for ViewPlugin
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            CoBA.Common.FSLogger.Debug("OnUnfocused " + ClassID + " - " + InstanceID);
            base.OnUnfocused(selected, notifyEvent);

            // Reverses the text box focus states set in OnFocused.
            title.KillFocus();
            subtitle.KillFocus();
        }

        /// <summary>
        /// update the view with entity
        /// </summary>
        /// <param name="entity">Entity which want to update ViewPlugin</param>
        public override void Update(CoBA.BPI.Entity entity)
        {
            CoBA.Common.FSLogger.Debug("Update " + ClassID + " - " + InstanceID);
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Calculate Image Size from Local Path
        /// </summary>
        /// <param name="imagePath">Local Path for image</param>
        /// <returns>Calculated UnitSize from Image Path</returns>
        public override UnitSize CalculateImageSize(string imagePath)
        {
            //image view box size
            if (ParentHeight == 0)
            {
                // The imagePath argument is ignored; the box size is fixed rather than taken from
                // the image.
                viewSize = unfocusedSize;
            }
            else
            {
                // The width keeps the 52:22 ratio using integer division, so fractions are
                // dropped: ParentHeight 33 gives 52 * 33 / 22 = 78, and ParentHeight 30 gives 1560
                // / 22 = 70.
                viewSize = new UnitSize(unfocusedSize.Width * ParentHeight / unfocusedSize.Height, ParentHeight);
            }
            return viewSize;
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
