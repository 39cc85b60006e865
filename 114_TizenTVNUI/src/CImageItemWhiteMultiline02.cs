/*
 * Lays out an image item whose bottom 84-unit band holds a main text line over two side-by-side
 * sub texts. GetStyleAttribute takes the shared defaults from ImageItemStyle and overwrites the
 * type state, text style names and background images. It then derives every rectangle from the
 * requested size shrunk by 2 in each dimension, so a 400 by 300 request is laid out as 398 by 298.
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
	public class CImageItemWhiteMultiline02 : ImageItemStyle
	{
		/// <summary>
		/// Create new instance of CImageItemWhiteMultiline02 named style
		/// </summary>
		public CImageItemWhiteMultiline02() : base()
		{
		}

		internal override Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
		{
			// The base method always returns a new ImageItem.Attributes, so the cast succeeds.
			// Defaults set there, such as the check box and information icons, remain unless they
			// are overwritten below.
			ImageItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as ImageItem.Attributes;

			TNLog.I("width = " + newSize.Width.ToString() + ", height = " + newSize.Height.ToString());

			float newWidth = newSize.Width - (1.0f*2);
			float newHeight = newSize.Height - (1.0f*2);

			attributes.typeState = ImageItem.TypeState.WhiteMultiline02;
			attributes.mainTextStyle = "R_BLACKTEXT_CALLOUT1";
			attributes.subText1Style = "R_BLACKTEXT_CAPTION";
			attributes.subText2Style = "R_BLACKTEXT_CAPTION";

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

			// Unenlarged, the two text lines fill 72 of the 84-unit band, leaving 6 above and 6
			// below. With height 298 the band starts at 214, the main text at 220 and the sub
			// texts at 264. Each sub text is (398 - 40 - 10) / 2 = 174 wide, and the second starts
			// at 204, so it ends 20 short of the width.
			float mainTextSize = 44.0f;
			float subTextSize = 28.0f;
			// Enlarging multiplies both heights by 1.2, giving 52.8 and 33.6. Their sum of 86.4
			// exceeds 84, so the centring offset becomes -1.2 and the text block starts above the
			// band.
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
				Size = new Size((newWidth - (20.0f * 2) - 10) / 2, subTextSize, 0),
				Position = new Position(20,  newHeight - 84 + (84 - mainTextSize - subTextSize)/2.0f + mainTextSize, 0),
			};

			// SubText2
			attributes.SubText2Attrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = Tizen.NUI.HorizontalAlignment.End,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
				Size = new Size((newWidth - (20.0f * 2) - 10) / 2, subTextSize, 0),
				Position = new Position( (newWidth - (20.0f * 2) - 10) / 2 + 20 + 10,  newHeight - 84 + (84 - mainTextSize - subTextSize)/2.0f + mainTextSize, 0),
			};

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
