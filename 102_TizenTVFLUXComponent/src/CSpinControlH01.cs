/*
 * Builds the horizontal spin control on top of the base preset, whose constructor has already
 * created the root frame at "1", the background at "1-1" and the value row at "1-2". Initialize
 * fills that row from left to right: the previous arrow, then a clipped value area holding two
 * text boxes, then the next arrow. GetAnimationProperty tells the caller to slide the text along
 * PositionX by OffsetUnit, negative for the previous item and positive for the next.
 */
using System.ComponentModel;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.UIFW;

namespace Tizen.TV.FLUX.Component
{
	public class CSpinControlH01 : SpinControlPresetBase
	{
		public CSpinControlH01() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// With the default OffsetUnit of 3, a move to the previous item yields -3 and a move to
		/// the next item yields 3.
		/// </summary>
		internal override void GetAnimationProperty(bool isMovedToPreviousItem, out string property, out int offsetUnit)
		{
			property = "PositionX";
			if (isMovedToPreviousItem)
			{
				offsetUnit = -this.OffsetUnit;
			}
			else
			{
				offsetUnit = this.OffsetUnit;
			}
		}

		private void Initialize()
		{
			// Uses the same arrow image as the next indicator, turned 180 degrees about the Z axis
			// so that it points the other way.
			this.IndicatorPrev = new TouchableArrow()
			{
				UnitSizeWidth = 2,
				UnitSizeHeight = 2,
				MinimumUnitSize = new UnitSize(2, 2),
				MaximumUnitSize = new UnitSize(2, 2),
				BackgroundColor = Color.Transparent,
				FolderPath = ResourceUtility.GetCommonResourcePath("i_img_buttonarrow_01"),
				Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis),
				TouchAreaOffset = new Offset(-DisplayMetrics.Instance.UnitToPixel(2), DisplayMetrics.Instance.UnitToPixel(2), DisplayMetrics.Instance.UnitToPixel(2), -DisplayMetrics.Instance.UnitToPixel(2)),
			};
			this.IndicatorPrev.CurrentFrameIndex = this.IndicatorPrev.LastFrameIndex;
			this.IndicatorPrev.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
			this.IndicatorPrev.UpdateStateProperty(StateUtility.Basic, "ThemeOverlayColorChip", "CC_Basic2100");
			this.IndicatorPrev.UpdateStateProperty(StateUtility.Pressed, "ThemeOverlayColorChip", "CC_Point3100");
			this.AddToElementTree("1-2-1", this.IndicatorPrev, "IndicatorL");

			Component cValue = new Component();
			cValue.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
			cValue.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
			// Clipping hides the text box that CreateTextArray parks at -OffsetUnit, so only the
			// box at 0 shows until an animation moves them.
			cValue.ClippingMode = ClippingModeType.ClipToBoundingBox;
			cValue.UnitSizeHeight = 6;
			// This container is added before CreateTextArray, whose boxes take the indices
			// "1-2-2-1" and "1-2-2-2" beneath it.
			this.AddToElementTree("1-2-2", cValue, "CurrentValue");
			this.CreateTextArray("1-2-2-", HorizontalAlignment.Center, "Horizontal");

			this.IndicatorNext = new TouchableArrow()
			{
				UnitSizeWidth = 2,
				UnitSizeHeight = 2,
				MinimumUnitSize = new UnitSize(2, 2),
				MaximumUnitSize = new UnitSize(2, 2),
				BackgroundColor = Color.Transparent,
				FolderPath = ResourceUtility.GetCommonResourcePath("i_img_buttonarrow_01"),
				TouchAreaOffset = new Offset(-DisplayMetrics.Instance.UnitToPixel(2), DisplayMetrics.Instance.UnitToPixel(2), DisplayMetrics.Instance.UnitToPixel(2), -DisplayMetrics.Instance.UnitToPixel(2)),
			};
			this.IndicatorNext.CurrentFrameIndex = this.IndicatorNext.LastFrameIndex;
			this.IndicatorNext.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
			this.IndicatorNext.UpdateStateProperty(StateUtility.Basic, "ThemeOverlayColorChip", "CC_Basic2100");
			this.IndicatorNext.UpdateStateProperty(StateUtility.Pressed, "ThemeOverlayColorChip", "CC_Point3100");
			this.AddToElementTree("1-2-3", this.IndicatorNext, "IndicatorR");
		}
	}
}
