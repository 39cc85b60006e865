/*
 * Base for the slider presets. It creates the two value titles and the two arrow indicators that
 * every subclass arranges, and it holds the slider, state icon and tooltip fields. The constructor
 * builds the titles and arrows before the subclass constructor body runs, so subclasses only
 * align, rotate and register them. Slider and RootLayout are set by the subclass. The tooltip is
 * created lazily on the first Tooltip read, then hidden, positioned from tooltipPositionType and
 * given to the slider. The positioning methods map each side to an arrow position, anchor points
 * and a 2-unit gap, swapping left and right for RTL sliders.
 */
using Tizen.NUI.Utility;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset class to create a parent class of CPlaybackSlider01, CBasicSliderH01, and CBasicSliderV01.
    /// It displays a tooltip with a slider, state icon, and numeric value.
    /// </summary>
    public class SliderPresetBase : PresetBase
    {
        internal Layout RootLayout = null;
        internal TextBox TitleFront = null;
        internal TextBox TitleBack = null;
        internal TouchableArrow IndicatorFront = null;
        internal TouchableArrow IndicatorBack = null;
        internal Slider Slider = null;
        /// <summary>
        /// Backing field for the Tooltip property. It stays null until the property is first read
        /// and again after Destroy.
        /// </summary>
        internal Tooltip tooltip = null;
        internal ImageBox StateIcon = null;
        /// <summary>
        /// Read only when the tooltip is created. Changing it afterwards has no effect until
        /// UpdateTooltipPosition is called.
        /// </summary>
        internal TooltipPositionTypes tooltipPositionType = TooltipPositionTypes.Top;

        /// <summary>
        /// A constructor to create a new instance of <see cref="SliderPresetBase"/>.
        /// </summary>
        public SliderPresetBase()
        {
            Initialize();
        }

        private void Initialize()
        {
            // The titles are 14 by 6 units with Reserved sizing. They start hidden and dim to
            // OPACITY_DIM when disabled.
            TitleFront = new TextBox("C_TextBoxSingleLine_01") { UnitSizeWidth = 14, UnitSizeHeight = 6, PointSize = Constant.T28, TextWeight = "QuavilorOneUI_600" };
            TitleFront.ThemeColor["TextColor"].ColorChip = "CC_Basic1100";
            TitleFront.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            TitleFront.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            TitleFront.Hide();
            StateUtility.UpdateDisabledOpacityValue(TitleFront, Constant.OPACITY_DIM);

            // The arrows are 6 by 6 units with Fixed sizing. Both use the same image folder, and
            // each preset rotates its arrows to point them.
            IndicatorFront = new TouchableArrow() { UnitSizeWidth = 6, UnitSizeHeight = 6, FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s"), PressedStateEnabled = true };
            IndicatorFront.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
            // The arrow is shown on its last frame when at rest.
            IndicatorFront.CurrentFrameIndex = IndicatorFront.LastFrameIndex;
            IndicatorFront.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            IndicatorFront.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            StateUtility.UpdateDisabledOpacityValue(IndicatorFront, Constant.OPACITY_DIM);

            IndicatorBack = new TouchableArrow() { UnitSizeWidth = 6, UnitSizeHeight = 6, FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s"), PressedStateEnabled = true };
            IndicatorBack.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
            IndicatorBack.CurrentFrameIndex = IndicatorBack.LastFrameIndex;
            IndicatorBack.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            IndicatorBack.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            StateUtility.UpdateDisabledOpacityValue(IndicatorBack, Constant.OPACITY_DIM);

            TitleBack = new TextBox("C_TextBoxSingleLine_01") { UnitSizeWidth = 14, UnitSizeHeight = 6, PointSize = Constant.T28, TextWeight = "QuavilorOneUI_600" };
            TitleBack.ThemeColor["TextColor"].ColorChip = "CC_Basic1100";
            TitleBack.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            TitleBack.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            TitleBack.Hide();
            StateUtility.UpdateDisabledOpacityValue(TitleBack, Constant.OPACITY_DIM);
        }

        /// <summary>
        /// On the first read, this creates the tooltip with empty text, hides it and runs
        /// UpdateTooltipProperty. That step assigns Slider.Tooltip, so Slider must already be set.
        /// Later reads return the same instance.
        /// </summary>
        internal Tooltip Tooltip
        {
            get
            {
                if (tooltip == null)
                {
                    tooltip = new Tooltip("C_TooltipSingleLine_01", "") { Name = "Tooltip" };
                    // The field is already assigned at this point, so reading the property again
                    // here returns it without creating a second tooltip.
                    this.Tooltip.Hide();
                    UpdateTooltipProperty();
                }
                return tooltip;
            }
        }

        /// <summary>
        /// The base cleanup runs first and then every reference is dropped. tooltipPositionType
        /// keeps its value.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            this.RootLayout = null;
            TitleFront = null;
            TitleBack = null;
            IndicatorFront = null;
            IndicatorBack = null;
            Slider = null;
            tooltip = null;
            StateIcon = null;
        }

        /// <summary>
        /// Applies the stored side to the tooltip and then hands the tooltip to the slider.
        /// </summary>
        internal void UpdateTooltipProperty()
        {
            UpdateTooltipPosition(this.tooltipPositionType);
            Slider.Tooltip = this.tooltip;
        }

        /// <summary>
        /// Returns early when no tooltip exists yet, so calling this before the first Tooltip read
        /// changes nothing. The argument is not saved into tooltipPositionType. For Left or Right,
        /// nothing happens if Slider is null or its UIDirection is neither LTR nor RTL. Example:
        /// Right with an RTL slider runs UpdateTooltipPositionToLeft.
        /// </summary>
        internal void UpdateTooltipPosition(TooltipPositionTypes tooltipPositionType)
        {
            if (tooltip == null)
                return;

            if (tooltipPositionType == TooltipPositionTypes.Top)
            {
                UpdateTooltipPositionToTop();
            }
            else if (tooltipPositionType == TooltipPositionTypes.Bottom)
            {
                UpdateTooltipPositionToBottom();
            }
            else if (tooltipPositionType == TooltipPositionTypes.Left)
            {
                if (this.Slider?.UIDirection == UIDirection.LTR)
                    UpdateTooltipPositionToLeft();
                else if (this.Slider?.UIDirection == UIDirection.RTL)
                    UpdateTooltipPositionToRight();
            }
            else if (tooltipPositionType == TooltipPositionTypes.Right)
            {
                if (this.Slider?.UIDirection == UIDirection.LTR)
                    UpdateTooltipPositionToRight();
                else if (this.Slider?.UIDirection == UIDirection.RTL)
                    UpdateTooltipPositionToLeft();
            }
        }

        /// <summary>
        /// Pins the tooltip's bottom centre to the slider's top centre and lifts it 2 units, with
        /// the arrow on the tooltip's lower edge pointing at the slider.
        /// </summary>
        private void UpdateTooltipPositionToTop()
        {
            tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BottomCenter;
            tooltip.ParentOrigin = ParentOrigin.TopCenter;
            tooltip.PivotPoint = PivotPoint.BottomCenter;
            tooltip.PositionUsesPivotPoint = true;
            tooltip.UnitPositionY = -2;
        }

        /// <summary>
        /// Mirror of the top placement: the tooltip's top centre is pinned to the slider's bottom
        /// centre and pushed 2 units down.
        /// </summary>
        private void UpdateTooltipPositionToBottom()
        {
            tooltip.ArrowPosition = Tooltip.ArrowImagePosition.TopCenter;
            tooltip.ParentOrigin = ParentOrigin.BottomCenter;
            tooltip.PivotPoint = PivotPoint.TopCenter;
            tooltip.PositionUsesPivotPoint = true;
            tooltip.UnitPositionY = 2;
        }

        /// <summary>
        /// Pins the tooltip's right centre to the slider's left centre and moves it 2 units left,
        /// with the arrow on its right edge.
        /// </summary>
        private void UpdateTooltipPositionToLeft()
        {
            tooltip.ArrowPosition = Tooltip.ArrowImagePosition.RightCenter;
            tooltip.ParentOrigin = ParentOrigin.CenterLeft;
            tooltip.PivotPoint = PivotPoint.CenterRight;
            tooltip.PositionUsesPivotPoint = true;
            tooltip.UnitPositionX = -2;
        }

        /// <summary>
        /// Pins the tooltip's left centre to the slider's right centre and moves it 2 units right,
        /// with the arrow on its left edge.
        /// </summary>
        private void UpdateTooltipPositionToRight()
        {
            tooltip.ArrowPosition = Tooltip.ArrowImagePosition.LeftCenter;
            tooltip.ParentOrigin = ParentOrigin.CenterRight;
            tooltip.PivotPoint = PivotPoint.CenterLeft;
            tooltip.PositionUsesPivotPoint = true;
            tooltip.UnitPositionX = 2;
        }

        /// <summary>
        /// The description of the slider tooltip position
        /// </summary>
        public enum TooltipPositionTypes
        {
            /// <summary>
            /// The tooltip is displayed in the left direction from the slider.
            /// </summary>
            Left,

            /// <summary>
            /// The tooltip is displayed in the right direction from the slider.
            /// </summary>
            Right,

            /// <summary>
            /// The tooltip is displayed in the top direction from the slider.
            /// </summary>
            Top,

            /// <summary>
            /// The tooltip is displayed in the bottom direction from the slider.
            /// </summary>
            Bottom
        }
    }
}
