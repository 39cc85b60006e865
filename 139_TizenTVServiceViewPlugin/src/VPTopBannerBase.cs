/*
 * Builds and refreshes a top-banner view plugin: a background frame that carries an image, a
 * centered title and subtitle stack, and a gradient strip anchored at the bottom. Create builds
 * the view tree once and then calls UpdateView, and every later Update repeats UpdateView with the
 * entity's current UI JSON. UpdateView reads the title, subtitle and icon paths from that JSON,
 * switches between landscape and portrait sizes through UpdateSize, and mirrors the frame's anchor
 * for right-to-left layouts. The resolved image path and the dummy flag are shared state:
 * UpdateView and UpdateDummyResource both end in UpdateImage, which applies them.
 */
using Newtonsoft.Json.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPTopBannerBase : ViewPluginBase
    {
        /// <summary>
        /// Class identifier that Alloc passes to the constructor.
        /// </summary>
        public static readonly string CLASS_ID = "VPTopBannerBase";

        /// <summary>
        /// Landscape size of the whole banner; a derived class can override it, but the portrait
        /// size further down is fixed.
        /// </summary>
        protected virtual UnitSize TotalSize
        {
            get => new UnitSize(228, 60);
        }

        protected Layout bgFrame = null;
        protected Layout textLayout = null;
        protected Layout bottomGradientLayout = null;
        protected ImageBox bottomGradient = null;
        protected TextBox title = null;
        protected TextBox subtitle = null;

        /// <summary>
        /// Last orientation applied by UpdateSize; it starts false, so the first call in landscape
        /// changes nothing and keeps the sizes set in Create.
        /// </summary>
        private bool currentPortraitMode = false;

        protected readonly UnitSize titleSize = new UnitSize(182, 22);
        protected readonly UnitSize subtitleSize = new UnitSize(182, 12);
        protected readonly UnitSize bottomGradientSize = new UnitSize(228, 12);

        private readonly int textTopPadding = 12;
        private readonly int titlePointSize = Constant.T60;
        private readonly int subtitlePointSize = Constant.T28;

        private readonly UnitSize totalSize_Portrait = new UnitSize(123, 33);
        private readonly UnitSize bottomGradientSize_Portrait = new UnitSize(123, 7);
        private readonly UnitSize titleSize_Portrait = new UnitSize(98, 14);
        private readonly UnitSize subtitleSize_Portrait = new UnitSize(98, 8);

        private readonly int textTopPadding_Portrait = 4;
        private readonly int titlePointSize_Portrait = Constant.T32;
        private readonly int subtitlePointSize_Portrait = Constant.T16;

        private ResourceManager rmInstance = null;

        /// <summary>
        /// Starts true, so no images are shown until UpdateDummyResource(false) is called.
        /// </summary>
        private bool isDummy = true;
        /// <summary>
        /// Path resolved in UpdateView and kept so UpdateImage can apply it later when the dummy
        /// flag clears.
        /// </summary>
        private string imagePath = null;

        public VPTopBannerBase(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.Debug();
            // The resource manager instance is fetched once here and reused by every UpdateView.
            this.rmInstance = ResourceManager.GetInstance();
        }

        /// <summary>
        /// Factory that always creates an instance under CLASS_ID, with only the instance id
        /// varying.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.Debug("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPTopBannerBase(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.Debug("Create: %s1 - %s2", base.ClassID, base.InstanceID);
            
            base.Create(myView, entity);

            // Set before the children are built.
            base.UpdateByRotation = true;

            // Background
            bgFrame = new Layout(LayoutTypes.StackLayout)
            {
                UnitSize = TotalSize,
                PositionUsesPivotPoint = true,
            };
            // Fit policies size the frame from its children, which the later UpdateLayout calls
            // rely on.
            bgFrame.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fit;
            bgFrame.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fit;
            myView.Add(bgFrame);

            // Text
            textLayout = new Layout(LayoutTypes.StackLayout)
            {
                Name = "bottomGradientLayout",
                UnitSize = TotalSize,
            };
            // Centers the title and subtitle inside the frame, with no gap between them and only
            // the top padding pushing them down.
            textLayout.LayoutParam.Align = Aligns.CenterBody;
            textLayout.LayoutParam.Padding.Top = textTopPadding;
            textLayout.LayoutParam.ItemGap = 0;
            textLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fit;
            textLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fit;
            bgFrame.Add(textLayout);

            // Title
            title = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = titleSize,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_200",
                PointSize = titlePointSize,
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Bottom,
            };
            // Both input types are turned off on the title, the subtitle and the gradient image.
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;
            textLayout.Add(title);

            // Subtitle
            subtitle = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = subtitleSize,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_400",
                PointSize = subtitlePointSize,
                HorizontalAlign = HorizontalAlignment.Center,
            };
            subtitle.InputEnabler["Touch"] = false;
            subtitle.InputEnabler["Tap"] = false;
            textLayout.Add(subtitle);

            // Bottom Gradient
            bottomGradientLayout = new Layout(LayoutTypes.StackLayout)
            {
                Name = "bottomGradientLayout",
                UnitSize = TotalSize,
            };
            // This second stack inside the frame pins the gradient to the bottom of the banner,
            // under the text stack.
            bottomGradientLayout.LayoutParam.Align = Aligns.BottomBody;
            bottomGradientLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fit;
            bottomGradientLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fit;
            bgFrame.Add(bottomGradientLayout);

            bottomGradient = new ImageBox
            {
                UnitSize = bottomGradientSize
            };
            bottomGradient.InputEnabler["Touch"] = false;
            bottomGradient.InputEnabler["Tap"] = false;
            ((ComponentBase)bottomGradient).LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fit;
            bottomGradientLayout.Add(bottomGradient);

            bottomGradientLayout.UpdateLayout();

            // All content, sizing and images are applied through the same path that Update uses,
            // so Create itself sets only the landscape defaults.
            UpdateView(entity);
        }

        private void UpdateSize()
        {
            // Runs only when PortraitMode differs from the stored mode. For example, if the first
            // update arrives in portrait, the banner shrinks from 228x60 to 123x33, the title
            // becomes 98x14 at T32, and the top padding drops from 12 to 4.
            if (this.currentPortraitMode != PortraitMode)
            {
                this.currentPortraitMode = PortraitMode;
                MyFluxView.UnitSize = currentPortraitMode ? totalSize_Portrait : TotalSize;
                bgFrame.UnitSize = currentPortraitMode ? totalSize_Portrait : TotalSize;
                textLayout.LayoutParam.Padding.Top = currentPortraitMode ? textTopPadding_Portrait : textTopPadding;
                title.UnitSize = currentPortraitMode ? titleSize_Portrait : titleSize;
                title.PointSize = currentPortraitMode ? titlePointSize_Portrait : titlePointSize;
                subtitle.UnitSize = currentPortraitMode ? subtitleSize_Portrait : subtitleSize;
                subtitle.PointSize = currentPortraitMode ? subtitlePointSize_Portrait : subtitlePointSize;
                bottomGradient.UnitSize = currentPortraitMode ? bottomGradientSize_Portrait : bottomGradientSize;                
                // The text stack is laid out before the frame so the frame fits the already
                // resized children.
                textLayout.UpdateLayout();                
                bgFrame.UpdateLayout();
            }
        }

        public override void Destroy()
        {
            FSLogger.Debug("Destroy %s1 - %s2", base.ClassID, base.InstanceID);

            // Children are disposed first and bgFrame last, then the base class, and each field is
            // passed by ref.
            EraseUtil.DisposeAndErase(ref bottomGradientLayout);
            EraseUtil.DisposeAndErase(ref bottomGradient);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref textLayout);
            EraseUtil.DisposeAndErase(ref bgFrame);

            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.Debug("OnFocused %s1 - %s2", base.ClassID, base.InstanceID);

            base.OnFocused(notifyEvent);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.Debug("OnUnfocused %s1 - %s2", base.ClassID, base.InstanceID);

            base.OnUnfocused(selected, notifyEvent);
        }

        /// <summary>
        /// The base update runs first, then the view is rebuilt from the new entity state.
        /// </summary>
        public override void Update(Entity entity)
        {
            FSLogger.Debug("Update %s1 - %s2", base.ClassID, base.InstanceID);

            base.Update(entity);

            UpdateView(entity);
        }

        private void UpdateView(Entity entity)
        {
            // A key that is missing from the JSON gives null through the ?. operators, and the
            // matching text box is then hidden below.
            var stateData = JObject.Parse(entity?.CurrentElement?.UIJson);

            // Sizes are updated before text and images are set, so both are applied to the current
            // orientation's boxes.
            UpdateSize();

            NoScale = true;
            // Passes the focused and unfocused icon names; only the first output path is kept, and
            // it becomes the banner background.
            this.rmInstance.GetLocalPath(entity, stateData["focused_icon"]?.ToString(), stateData["unfocused_icon"]?.ToString(), out var imagePath, out _);
            this.imagePath = imagePath;
            UpdateImage();

            title.Text = stateData["title"]?.ToString();
            // A title that is empty or whitespace is hidden rather than left blank.
            if (string.IsNullOrWhiteSpace(title.Text))
            {
                title.Hide();
            }
            else
            {
                title.Show();
            }
            title.UpdateLayout();

            subtitle.Text = stateData["subtitle"]?.ToString();
            if(string.IsNullOrWhiteSpace(subtitle.Text))
            {
                subtitle.Hide();
            }
            else
            {
                subtitle.Show();
            }
            subtitle.UpdateLayout();

            // In right-to-left layouts the frame is pinned to the parent's top-right corner so the
            // banner grows leftward; otherwise it is pinned to the top-left.
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                bgFrame.PivotPoint = PivotPoint.TopRight;
                bgFrame.ParentOrigin = ParentOrigin.TopRight;
            }
            else
            {
                bgFrame.PivotPoint = PivotPoint.TopLeft;
                bgFrame.ParentOrigin = ParentOrigin.TopLeft;
            }
            bgFrame.UpdateLayout();
        }

        /// <summary>
        /// Stores the flag and reapplies images immediately, with no wait for the next Update.
        /// </summary>
        public override void UpdateDummyResource(bool isDummy)
        {
            base.UpdateDummyResource(isDummy);

            this.isDummy = isDummy;
            UpdateImage();
        }

        private void UpdateImage()
        {
            // In dummy mode both images are cleared; otherwise the resolved background and the
            // fixed gradient resource are applied. In both branches a property is assigned only
            // when its value differs from the current one.
            if (isDummy)
            {
                if(bgFrame.BackgroundImage != null)
                {
                    bgFrame.BackgroundImage = null;
                }

                if(bottomGradient.ResourceUrl != null)
                {
                    bottomGradient.ResourceUrl = null;
                }
            }
            else
            {
                if (bgFrame.BackgroundImage != imagePath)
                {
                    bgFrame.BackgroundImage = imagePath;
                }
                
                if (bottomGradient.ResourceUrl != VPGUIDef.TOPBANNER_BOTTOM_GRADIENT)
                {
                    bottomGradient.ResourceUrl = VPGUIDef.TOPBANNER_BOTTOM_GRADIENT;
                }
            }
        }

        /// <summary>
        /// Reports the view's current size, which UpdateSize sets to the portrait or landscape
        /// total after an orientation change.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return MyFluxView.UnitSize;
        }

        /// <summary>
        /// Returns an empty string.
        /// </summary>
        public override string Doxygen()
        {
            return "";
        }
    }
}
