/*
 * Builds the vertical spin control: the value area sits at "1-2-1", and a two-unit-wide vertical
 * column at "1-2-2" holds the down (next) and up (previous) arrows. Initialize first reshapes the
 * base class's value row "1-2" with a wider left padding and a one-unit gap, then adds children to
 * it. GetAnimationProperty animates PositionY, with signs opposite to those of the horizontal
 * preset.
 */
using System.ComponentModel;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.UIFW;

namespace Tizen.TV.FLUX.Component
{
	public class CSpinControlV01 : SpinControlPresetBase
	{
		public CSpinControlV01() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// With OffsetUnit 3, previous yields +3 and next yields -3, the reverse of
		/// CSpinControlH01.
		/// </summary>
		internal override void GetAnimationProperty(bool isMovedToPreviousItem, out string property, out int offsetUnit)
		{
			property = "PositionY";
			if (isMovedToPreviousItem)
			{
				offsetUnit = this.OffsetUnit;
			}
			else
			{
				offsetUnit = -this.OffsetUnit;
			}
		}

		private void Initialize()
		{
			// The "1-2" entry must already exist from the base constructor, because the cast and
			// property writes that follow go straight through elements["1-2"].
			Padding padding = new Padding() { Left = 2, Right = 1, Top = 1, Bottom = 1 };
			(elements["1-2"] as Layout).LayoutParam.Padding = padding;
			(elements["1-2"] as Layout).LayoutParam.ItemGap = 1;

			Component cValue = new Component();
			cValue.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
			cValue.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
			cValue.ClippingMode = ClippingModeType.ClipToBoundingBox;
			cValue.UnitSizeHeight = 6;
			this.AddToElementTree("1-2-1", cValue, "CurrentValue");
			// The text boxes are stacked on the Y axis: the first at -OffsetUnit with opacity 0,
			// the second at 0, and both are start-aligned horizontally.
			this.CreateTextArray("1-2-1-", HorizontalAlignment.Begin, "Vertical");

			Layout arrowButtonArea = new Layout(LayoutTypes.FlexV);
			arrowButtonArea.UnitSizeWidth = 2;
			arrowButtonArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
			arrowButtonArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
			arrowButtonArea.LayoutParam.ItemGap = 0;
			arrowButtonArea.LayoutParam.Align = Aligns.Center;
			this.AddToElementTree("1-2-2", arrowButtonArea, "1-2-2");

			// Rotated 270 degrees, the shared arrow image points down, while the previous arrow
			// below uses 90 degrees. Both are keyed under the column at "1-2-2", with next first.
			this.IndicatorNext = new TouchableArrow()
			{
				UnitSizeWidth = 2,
				UnitSizeHeight = 2,
				MinimumUnitSize = new UnitSize(2, 2),
				MaximumUnitSize = new UnitSize(2, 2),
				BackgroundColor = Color.Transparent,
				FolderPath = ResourceUtility.GetCommonResourcePath("i_img_buttonarrow_01"),
				Orientation = new Rotation(new Radian(new Degree(270.0f)), Vector3.ZAxis),
				TouchAreaOffset = new Offset(0, DisplayMetrics.Instance.UnitToPixel(4), DisplayMetrics.Instance.UnitToPixel(2), -DisplayMetrics.Instance.UnitToPixel(2)),
			};
			this.IndicatorNext.CurrentFrameIndex = this.IndicatorNext.LastFrameIndex;
			this.IndicatorNext.UpdateStateProperty(StateUtility.Basic, "ThemeOverlayColorChip", "CC_Basic2100");
			this.IndicatorNext.UpdateStateProperty(StateUtility.Pressed, "ThemeOverlayColorChip", "CC_Point3100");
			this.AddToElementTree("1-2-2-1", this.IndicatorNext, "IndicatorDown");

			this.IndicatorPrev = new TouchableArrow()
			{
				UnitSizeWidth = 2,
				UnitSizeHeight = 2,
				MinimumUnitSize = new UnitSize(2, 2),
				MaximumUnitSize = new UnitSize(2, 2),
				BackgroundColor = Color.Transparent,
				FolderPath = ResourceUtility.GetCommonResourcePath("i_img_buttonarrow_01"),
				Orientation = new Rotation(new Radian(new Degree(90.0f)), Vector3.ZAxis),
				TouchAreaOffset = new Offset(0, DisplayMetrics.Instance.UnitToPixel(4), DisplayMetrics.Instance.UnitToPixel(2), -DisplayMetrics.Instance.UnitToPixel(2)),
			};
			this.IndicatorPrev.CurrentFrameIndex = this.IndicatorPrev.LastFrameIndex;
			this.IndicatorPrev.UpdateStateProperty(StateUtility.Basic, "ThemeOverlayColorChip", "CC_Basic2100");
			this.IndicatorPrev.UpdateStateProperty(StateUtility.Pressed, "ThemeOverlayColorChip", "CC_Point3100");
			this.AddToElementTree("1-2-2-2", this.IndicatorPrev, "IndicatorUp");
		}
	}
}
