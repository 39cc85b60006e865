/*
 * Computes the layout for an image item whose bottom 84-unit band carries a main text line and,
 * below it, one sub text with a sub icon. GetStyleAttribute starts from the ImageItemStyle
 * defaults and overwrites the type state, styles and backgrounds. It derives the geometry from the
 * requested size minus 2 in each dimension. The sub text and sub icon get only a height here, with
 * no width or x, and two gap values and an icon y are stored alongside them.
 */
using Specific = Tizen.NUI.Constants;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;

using Attributes = Tizen.TV.NUI.Control.Attributes;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.NUI;

namespace Tizen.TV.NUI
{
	public class CImageItemWhiteMultiline03 : ImageItemStyle
	{
		/// <summary>
		/// Create new instance of CImageItemWhiteMultiline03 named style
		/// </summary>
		public CImageItemWhiteMultiline03() : base()
		{
		}

		internal override Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
		{
			ImageItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as ImageItem.Attributes;

			TNLog.I("width = " + newSize.Width.ToString() + ", height = " + newSize.Height.ToString());

			float newWidth = newSize.Width - (1.0f*2);
			float newHeight = newSize.Height - (1.0f*2);

			attributes.typeState = ImageItem.TypeState.WhiteMultiline03;
			attributes.mainTextStyle = "R_BLACKTEXT_CALLOUT1";
			attributes.subText1Style = "R_BLACKTEXT_CAPTION";

			attributes.gap1ForMultiline03 = 20.0f;
			attributes.gap2ForMultiline03 = 10.0f;
			attributes.BGImageAttrs.URLArray[0] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_normal_multline_9patch.png");
			if (highContrastState == false)
			{
				attributes.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_multline_9patch.png");
			}
			else
			{
				attributes.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_multline_highcontrast_9patch.png");
			}
			attributes.BGImageAttrs.borderArrayFor9Patch[0] = new Vector4(8, 8, 88, 8);
			attributes.BGImageAttrs.borderArrayFor9Patch[1] = new Vector4(13, 13, 98, 18);

			// Main Image
			attributes.MainImageAttrs = new ImageItem.ImageAttributes()
			{
				Size = new Size(newWidth, newHeight - 84 + 1, 0),
				Position = new Position(0, 0, 0),
			};

			float mainTextSize = 44.0f;
			float subTextSize = 28.0f;
			// Enlarging scales the text heights by 1.2, to 52.8 and 33.6. With the base sizes of
			// 44 and 28 and a height of 298, the band starts at 214, the main text at 220 and the
			// sub text at 264.
			if (enlargeState)
			{
				mainTextSize *= 1.2f;
				subTextSize *= 1.2f;
			}

			// Main Text
			attributes.MainTextAttrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
				Size = new Size(newWidth - (20.0f * 2), mainTextSize, 0),
				Position = new Position(20, newHeight - 84 + (84 - mainTextSize - subTextSize)/2.0f, 0),
			};

			// SubText1
			attributes.SubText1Attrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
				height = subTextSize,
				Position = new Position(20, newHeight - 84 + (84 - mainTextSize - subTextSize)/2.0f + mainTextSize, 0),
			};

			// SubIcon1
			attributes.SubIconAttrs = new ImageItem.ImageAttributes()
			{
				height = 26.0f,
			};

			// The icon's y is the sub text's top plus 1, which is 265 in the unenlarged example.
			// SubIconAttrs above sets only a height of 26, so this value is the only vertical
			// placement given for the icon.
			attributes.subIconYForMultiline03 = newHeight - 84 + (84 - mainTextSize - subTextSize)/2.0f + mainTextSize + 1;

			// Progress Bar
			attributes.ProgressBarViewAttrs =
				new ImageItem.ProgressBarViewAttributes()
				{
					Size = new Size(newWidth - 24, 3, 0),
					Position = new Position(12, newHeight - 84 - 4 - 3, 0),
				};

			return attributes;
		}
	}
}
