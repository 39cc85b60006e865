/*
 * Builds the body of a message box for two popup kinds: a single image that fills its parent, or a
 * "nudge" panel with a title, a subtitle, a contents text and a captioned logo image. CreateCustom
 * stores the message type and builds the view. UpdateLayout and DestroyCustom later switch on that
 * stored type, so they act on whatever kind was created last. Child views are kept in fields and
 * built only while a field is null, so a repeated CreateCustom reuses the existing views and does
 * not refresh their text until DestroyCustom erases them. Height and GetContents return a unit
 * height and a joined text string, both worked out during creation or update.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.FLUX;
using Tizen.TV.Service.ViewPlugin.Page;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Page = Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class CustomPopup
    {
        /// <summary>
        /// Written only by CreateCustom and read by UpdateLayout and DestroyCustom to choose which
        /// set of views to refresh or erase.
        /// </summary>
        private MessageBox.MsgType type = 0;

        private Layout bgFlexV = null;
        private ImageBox imageBox = null;
        private Layout titleFlexV = null;
        private TextBox customTitle = null;
        private TextBox customSubtitle = null;
        private Layout middleFlexH = null;
        private Layout customContentsLayout = null;
        private TextBox customContents = null;
        private Layout imageLayout = null;
        private TextBox imageText = null;
        /// <summary>
        /// Value returned by Height(). CreateCustomImage sets it to 32. The nudge path copies the
        /// root layout's unit height into it, which is 84 in portrait and 72 in landscape.
        /// </summary>
        private int customHeight = 33;
        /// <summary>
        /// Text returned by GetContents. The image path copies the message contents; the nudge path
        /// joins the extra contents, as traced in CreateCustomNudge.
        /// </summary>
        private string contents = null;

        internal View CustomView { get; private set; } = null;

        /// <summary>
        /// Picks the high-contrast variant of the nudge logo background when
        /// SystemProperty.Instance.HighContrast is set. It is read only when imageLayout is first
        /// built, so a contrast change afterwards does not reach an existing layout.
        /// </summary>
        private string nudgeImageUrl {
            get {
                if (SystemProperty.Instance.HighContrast) {
                    return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "account_img_nudge_logos_hc.9.png");
                } else {
                    return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "account_img_nudge_logos.9.png");
                }
            }
        }

        internal int Height()
        {
            return customHeight;
        }

        /// <summary>
        /// Records the type before building, because the later update and destroy calls depend on
        /// it. Unsupported types are logged and give null. The nudge path also gives null when its
        /// validation fails, and CustomView then holds null too.
        /// </summary>
        internal View CreateCustom(MessageBox msgBox)
        {
            type = msgBox.Type();
            switch (type) {
                case MessageBox.MsgType.CUSTOM_IMAGE:
                    CustomView = CreateCustomImage(msgBox);
                    break;
                case MessageBox.MsgType.NUDGE_POPUP:
                    CustomView = CreateCustomNudge(msgBox);
                    break;
                default:
                    FSLogger.InfoC("Not support custom popup : %s1", s1: FSLogger.GetEnumName(type));
                    CustomView = null;
                    break;
            }
            return CustomView;
        }

        private View CreateCustomImage(MessageBox msgBox)
        {
            // The ImageBox and its ResourceUrl are set only on first creation, so a later
            // message's image is ignored until DestroyCustom has erased the box.
            if (imageBox == null) {
                imageBox = new ImageBox ();
                imageBox.WidthResizePolicy = ResizePolicyType.FillToParent;
                imageBox.HeightResizePolicy = ResizePolicyType.FillToParent;
                imageBox.ParentOrigin = ParentOrigin.Center;
                imageBox.PivotPoint = PivotPoint.Center;
                imageBox.PositionUsesPivotPoint = true;
                imageBox.ResourceUrl = msgBox.Image ();
            }
            // The contents and height are refreshed on every call, even when the cached box is
            // reused.
            contents = msgBox.Contents ();
            customHeight = 32;
            return imageBox;
        }

        private Layout CreateCustomNudge(MessageBox msgBox)
        {
            List<string> extra_contents = msgBox.ExtraContents();
            // Exactly two extra contents are required: index 0 becomes the caption under the logo
            // and index 1 becomes the subtitle. On failure the method returns before touching any
            // field, so views and contents from an earlier call stay as they were.
            if (extra_contents == null || extra_contents.Count != 2) {
                FSLogger.ErrorC("Need 2 extra contents for Nudge popup");
                return null;
            }

            // Example: with extras ["A","B"] and contents "C", portrait gives "B, A" and landscape
            // gives "B, C, A". Portrait leaves out the main contents, which matches the contents
            // column being hidden in portrait below.
            if (Page.CurrentState.PortraitMode) {
                contents = extra_contents[1] + ", " + extra_contents[0];
            } else {
                contents = extra_contents[1] + ", " + msgBox.Contents() + ", " + extra_contents[0];
            }

            // Root vertical container that is returned to the caller. Its width and height are
            // chosen by orientation here, and UpdateCustomNudge applies the same values again
            // after a rotation.
            if (bgFlexV == null) {
                bgFlexV = new Layout(LayoutTypes.Flex);
                bgFlexV.Name = "bgFlexV";
                bgFlexV.ParentOrigin = ParentOrigin.TopCenter;
                bgFlexV.PivotPoint = PivotPoint.TopCenter;
                bgFlexV.UnitSizeWidth = Page.CurrentState.PortraitMode ? 109 : 149;
                bgFlexV.UnitSizeHeight = Page.CurrentState.PortraitMode ? 84 : 72;
                bgFlexV.PositionUsesPivotPoint = true;
                bgFlexV.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_MATCH_PARENT;
                bgFlexV.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_FOLLOW_CONTENTS;
                bgFlexV.LayoutParam.ItemGap = 0;
                bgFlexV.LayoutParam.Padding.All = 0;
                bgFlexV.LayoutParam.Align = Aligns.CENTER;
            }

            // Column holding the title above the subtitle. Its height, and its side padding of 0
            // or 1, depend on orientation.
            if (titleFlexV == null) {
                //title and subtitle
                titleFlexV = new Layout(LayoutTypes.Flex);
                titleFlexV.Name = "bgFlexV";
                titleFlexV.UnitSizeWidth = Page.CurrentState.PortraitMode ? 109 : 149;
                titleFlexV.UnitSizeHeight = Page.CurrentState.PortraitMode ? 37 : 25;
                titleFlexV.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_MATCH_PARENT;
                titleFlexV.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_FOLLOW_CONTENTS;
                titleFlexV.LayoutParam.ItemGap = 1;
                titleFlexV.LayoutParam.Padding.Left = Page.CurrentState.PortraitMode ? 0 : 1;
                titleFlexV.LayoutParam.Padding.Right = Page.CurrentState.PortraitMode ? 0 : 1;
                titleFlexV.LayoutParam.Align = Aligns.CENTER;
                // Added to bgFlexV only when first created. bgFlexV must already exist here, which
                // the block above ensures.
                bgFlexV.Add(titleFlexV);
            }

            if (customTitle == null) {
                customTitle = new TextBox("C_TextBoxMultiLine_01");
                customTitle.Name = "customTitle";
                customTitle.PointSize = Constant.T40;
                customTitle.HorizontalAlign = HorizontalAlignment.Begin;
                customTitle.VerticalAlign = VerticalAlignment.Bottom;
                customTitle.UnitSizeHeight = Page.CurrentState.PortraitMode ? 21 : 14;
                customTitle.ThemeTextColorChip = "CC_Basic1100";
                customTitle.TextWeight = "QuavilorOneUI_700";
                // Title text comes from the message box, and only when the TextBox is first built.
                customTitle.Text = msgBox.Title();
                customTitle.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_FOLLOW_CONTENTS;
                customTitle.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_MATCH_PARENT;
                titleFlexV.Add(customTitle);
            }

            if (customSubtitle == null) {
                customSubtitle = new TextBox("C_TextBoxMultiLine_01");
                customSubtitle.Name = "customSubtitle";
                customSubtitle.PointSize = Constant.T24;
                customSubtitle.HorizontalAlign = HorizontalAlignment.Begin;
                customSubtitle.VerticalAlign = VerticalAlignment.Top;
                customSubtitle.UnitSizeHeight = Page.CurrentState.PortraitMode ? 15 : 10;
                customSubtitle.ThemeTextColorChip = "CC_Basic1100";
                customSubtitle.TextWeight = "QuavilorOneUI_600";
                customSubtitle.Text = extra_contents[1];
                customSubtitle.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_FOLLOW_CONTENTS;
                customSubtitle.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_MATCH_PARENT;
                titleFlexV.Add(customSubtitle);
            }

            // Lays out the title column once both text boxes are attached.
            titleFlexV.UpdateLayout();

            // Table row split into a contents column 88 units wide and an image column 60 units
            // wide, each 47 units high to match the row.
            if (middleFlexH == null) {
                middleFlexH = new Layout(LayoutTypes.Table);
                middleFlexH.Name = "middleFlexH";
                middleFlexH.UnitSizeHeight = 47;
                middleFlexH.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_MATCH_PARENT;
                middleFlexH.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_USE_PROPORTION;
                middleFlexH.LayoutParam.ItemGap = 1;
                middleFlexH.LayoutParam.Padding.All = 0;
                middleFlexH.LayoutParam.Align = Aligns.CENTER;
                bgFlexV.Add(middleFlexH);
                middleFlexH.UpdateLayout();
            }
            if(customContentsLayout == null) {
                customContentsLayout = new Layout(LayoutTypes.Table);
                customContentsLayout.Name = "customContentsLayout";
                customContentsLayout.UnitSizeWidth = 88;
                customContentsLayout.UnitSizeHeight = 47;
                customContentsLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_USE_PROPROTION;
                customContentsLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_USE_PROPORTION;
                customContentsLayout.LayoutParam.Padding.Left = 1;
                customContentsLayout.LayoutParam.Padding.Top = 1;
                customContentsLayout.LayoutParam.Align = Aligns.CENTER;
                middleFlexH.Add(customContentsLayout);
                // In portrait the contents column is hidden. That is why the portrait contents
                // string above leaves out msgBox.Contents().
                if (Page.CurrentState.PortraitMode)
                {
                    customContentsLayout.Hide();
                }
                else
                {
                    customContentsLayout.Show();
                }
            }
            if (customContents == null) {
                customContents = new TextBox("C_TextBoxMultiLine_01");
                customContents.Name = "customContents";
                customContents.PointSize = Constant.T24;
                customContents.HorizontalAlign = HorizontalAlignment.Begin;
                customContents.VerticalAlign = VerticalAlignment.Center;
                customContents.UnitSizeWidth = 87;
                customContents.UnitSizeHeight = 45;
                customContents.ThemeTextColorChip = "CC_Basic1100";
                customContents.TextWeight = "QuavilorOneUI_400";
                customContents.Text = msgBox.Contents();
                customContents.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_MATCH_PARENT;
                customContents.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_MATCH_PARENT;
                // The text box is 87 by 45 units, one unit smaller than its 88 by 47 parent on
                // each axis, which fits the parent's 1-unit left and top padding.
                customContentsLayout.Add(customContents);
            }
            customContentsLayout.UpdateLayout();
            // Logo cell whose background is the nudge image. It is aligned bottom-center so the
            // caption text sits over the lower part of the image.
            if (imageLayout == null) {
                imageLayout = new Layout(LayoutTypes.Flex);
                imageLayout.UnitSizeWidth = 60;
                imageLayout.UnitSizeHeight = 47;
                imageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_USE_PROPORTION;
                imageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_USE_PROPROTION;
                imageLayout.LayoutParam.Align = Aligns.BOTTOM_CENTER;
                imageLayout.BackgroundImage = nudgeImageUrl;
                middleFlexH.Add(imageLayout);
            }
            if (imageText == null) {
                imageText = new TextBox("C_TextBoxMultiLine_01");
                imageText.Name = "imageText";
                imageText.PointSize = Constant.T12;
                imageText.HorizontalAlign = HorizontalAlignment.Center;
                imageText.VerticalAlign = VerticalAlignment.Center;
                imageText.UnitSizeWidth = 60;
                imageText.UnitSizeHeight = 9;
                imageText.ThemeTextColorChip = "CC_Basic180";
                imageText.TextWeight = "QuavilorOneUI_400";
                // The caption is extra_contents[0], the same value that ends the joined contents
                // string.
                imageText.Text = extra_contents[0];
                imageText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.HEIGHT_USE_PROPORTION;
                imageText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WIDTH_USE_PROPROTION;
                imageLayout.Add(imageText);
            }
            // Containers are refreshed from the innermost out, and bgFlexV comes last, before its
            // unit height is copied into customHeight.
            imageLayout.UpdateLayout();
            middleFlexH.UpdateLayout();

            bgFlexV.UpdateLayout();

            customHeight = bgFlexV.UnitSizeHeight;
            return bgFlexV;
        }

        public string GetContents()
        {
            return contents;
        }

        /// <summary>
        /// Applies the orientation-dependent sizes again to views that already exist, and
        /// recomputes customHeight. It returns early if the panel was never built. The other fields
        /// are used without null checks because CreateCustomNudge builds them all in the same pass
        /// as bgFlexV, and DestroyCustomNudge erases them together. Texts and the contents string
        /// are not recomputed here.
        /// </summary>
        private void UpdateCustomNudge()
        {
            if (bgFlexV == null) {
                return;
            }
            bgFlexV.UnitSizeWidth = Page.CurrentState.PortraitMode ? 109 : 149;
            bgFlexV.UnitSizeHeight = Page.CurrentState.PortraitMode ? 84 : 72;
            titleFlexV.UnitSizeHeight = Page.CurrentState.PortraitMode ? 37 : 25;
            titleFlexV.LayoutParam.Padding.Left = Page.CurrentState.PortraitMode ? 0 : 1;
            titleFlexV.LayoutParam.Padding.Right = Page.CurrentState.PortraitMode ? 0 : 1;
            customTitle.UnitSizeHeight = Page.CurrentState.PortraitMode ? 21 : 14;
            customSubtitle.UnitSizeHeight = Page.CurrentState.PortraitMode ? 15 : 10;
            if(customContentsLayout != null)
            {
                if (Page.CurrentState.PortraitMode)
                {
                    customContentsLayout.Hide();
                }
                else
                {
                    customContentsLayout.Show();
                }
            }
            titleFlexV.UpdateLayout();
            middleFlexH.UpdateLayout();
            bgFlexV.UpdateLayout();
            // Ends up as 84 in portrait or 72 in landscape, matching the width and height set at
            // creation.
            customHeight = bgFlexV.UnitSizeHeight;
        }
        /// <summary>
        /// For images, the "as" cast with "?." makes this do nothing when CustomView is null, for
        /// example after a failed create or after DestroyCustom.
        /// </summary>
        internal void UpdateLayout()
        {
            switch(type) {
                case MessageBox.MsgType.CUSTOM_IMAGE:
                    (CustomView as ImageBox)?.UpdateLayout ();
                    break;
                case MessageBox.MsgType.NUDGE_POPUP:
                    UpdateCustomNudge();
                    break;
                default:
                    FSLogger.InfoC ("Not support custom popup : %s1", s1: FSLogger.GetEnumName(type));
                    break;
            }
        }

        /// <summary>
        /// Erases only the views that belong to the stored type, then clears CustomView. The type
        /// field keeps its value.
        /// </summary>
        internal void DestroyCustom()
        {
            switch (type) {
                case MessageBox.MsgType.CUSTOM_IMAGE:
                    DestroyCustomImage();
                    break;
                case MessageBox.MsgType.NUDGE_POPUP:
                    DestroyCustomNudge();
                    break;
                default:
                    FSLogger.InfoC("Not support custom popup : %s1", s1: FSLogger.GetEnumName(type));
                    break;
            }

            CustomView = null;
        }

        private void DestroyCustomImage()
        {
            // The field is passed by ref so the helper can reset it. Once it is null, the next
            // CreateCustomImage builds a new ImageBox with the current message's image.
            EraseUtil.DisposeAndErase(ref imageBox);
        }

        /// <summary>
        /// Each cached nudge view is passed by ref so the helper can clear its field, which lets
        /// the next CreateCustomNudge rebuild the whole panel with new texts. The root bgFlexV is
        /// erased last.
        /// </summary>
        private void DestroyCustomNudge()
        {
            EraseUtil.DisposeAndErase(ref imageText);
            EraseUtil.DisposeAndErase(ref customSubtitle);
            EraseUtil.DisposeAndErase(ref imageLayout);
            EraseUtil.DisposeAndErase(ref customContents);
            EraseUtil.DisposeAndErase(ref titleFlexV);
            EraseUtil.DisposeAndErase(ref middleFlexH);
            EraseUtil.DisposeAndErase(ref customTitle);
            EraseUtil.DisposeAndErase(ref customContentsLayout);
            EraseUtil.DisposeAndErase(ref bgFlexV);
        }
    }
}
