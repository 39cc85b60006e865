/*
 * Lays out an inline image item whose bottom texts share the image with a 68 by 68 sub image on
 * the left. GetStyleAttribute starts from the ImageItemStyle defaults and sets the inline
 * backgrounds and the dim overlay. It then gives the main text, sub text 1 and sub text 2 two
 * sizes and two positions each. Entry 0 spans the full text width from x 20, and entry 1 starts at
 * x 94, past the sub image and a 6-unit gap. Text sizes are truncated to integers, while positions
 * keep fractional values.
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
	public class CImageItemWhiteMultiline05 : ImageItemStyle
	{
		/// <summary>
		/// Create new instance of CImageItemWhiteMultiline05 named style
		/// </summary>
		public CImageItemWhiteMultiline05() : base()
		{
		}

		internal override Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
		{
			ImageItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as ImageItem.Attributes;

			TNLog.I("---, width = " + newSize.Width.ToString() + ", height = " + newSize.Height.ToString());

			float newWidth = newSize.Width - (1.0f*2);
			float newHeight = newSize.Height - (1.0f*2);

			attributes.typeState = ImageItem.TypeState.WhiteMultiline05;
			attributes.mainTextStyle = "R_WHITETEXT_CALLOUT2";
			attributes.subText1Style = "R_WHITETEXT_CAPTION";
			attributes.subText2Style = "R_WHITETEXT_CAPTION";

			attributes.BGImageAttrs.URLArray[0] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_normal_inline_9patch.png");
			if (highContrastState == false)
			{
				attributes.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_inline_9patch.png");
			}
			else
			{
				attributes.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_inline_highcontrast_9patch.png");
			}
			attributes.BGImageAttrs.borderArrayFor9Patch[0] = new Vector4(8, 8, 8, 8);
			attributes.BGImageAttrs.borderArrayFor9Patch[1] = new Vector4(13, 13, 18, 18);

			// Main Image
			attributes.MainImageAttrs = new ImageItem.ImageAttributes()
			{
				Size = new Size(newWidth, newHeight, 0),
				Position = new Position(0, 0, 0),
			};

			// DimedImage
			attributes.InlineBGImageAttrs = new ImageItem.ImageAttributes()
			{
				Size = new Size(newSize.Width, newSize.Height, 0),
				Position = new Position(-2, -2, 0),
				URL = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_normal_inline_dim.png"),
			};
			attributes.inlineBGImageBorderFor9Patch = new Vector4(10, 10, 10, 0);

			// The sub image is vertically centred on the combined text block. With height 298 the
			// block starts at 216, and the image at 216 + (40 + 32 - 68) / 2 = 218.
			float mainTextsize = 40.0f;
			// When enlarged, 32 becomes 38.4. The integer sizes below truncate it to 38, while the
			// positions still use 38.4.
			float subText1MinimumSize = 32.0f;
			if (enlargeState)
			{
				mainTextsize *= 1.2f;
				subText1MinimumSize *= 1.2f;
			}

			// SubImage
			attributes.SubImageAttrs = new ImageItem.ImageAttributes()
			{
				Size = new Size(68, 68, 0),
				Position = new Position(20, newHeight - (10 + subText1MinimumSize + mainTextsize) + (mainTextsize + subText1MinimumSize - 68)/2, 0),
			};

			// Main Text
			attributes.MainTextAttrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
			};
			// With width 398 the full main text is 358 wide and the shifted one is 358 - 74 = 284,
			// so both end at 378.
			attributes.MainTextAttrs.size[0] = new Size2D((int)(newWidth - (20.0f * 2)), (int)mainTextsize);
			attributes.MainTextAttrs.size[1] = new Size2D(	(int)(newWidth - (20.0f * 2) - 6 - 68),
															(int)mainTextsize);
			attributes.MainTextAttrs.position[0] = new Position(20, newHeight - (10 + subText1MinimumSize + mainTextsize), 0);
			attributes.MainTextAttrs.position[1] = new Position(94, newHeight - (10 + subText1MinimumSize + mainTextsize), 0);

			// SubText1
			attributes.SubText1Attrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
			};
			// Sub text 1 and sub text 2 split the row with a 10-unit gap. Each is 174 wide in
			// entry 0, and (358 - 68 - 6 - 10) / 2 = 137 wide in entry 1.
			attributes.SubText1Attrs.size[0] = new Size2D((int)((newWidth - (20.0f * 2) - 10) / 2), (int)subText1MinimumSize);
			attributes.SubText1Attrs.size[1] = new Size2D(	(int)((newWidth - (20.0f * 2) - 68 - 6 - 10) / 2),
															(int)subText1MinimumSize);
			attributes.SubText1Attrs.position[0] = new Position(20, newHeight - (10 + subText1MinimumSize), 0);
			attributes.SubText1Attrs.position[1] = new Position(94, newHeight - (10 + subText1MinimumSize), 0);

			// SubText2
			attributes.SubText2Attrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = Tizen.NUI.HorizontalAlignment.End,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
			};
			attributes.SubText2Attrs.size[0] = new Size2D((int)((newWidth - (20.0f * 2) - 10) / 2), (int)subText1MinimumSize);
			attributes.SubText2Attrs.size[1] = new Size2D(	(int)((newWidth - (20.0f * 2) - 68 - 6 - 10) / 2),
															(int)subText1MinimumSize);
			// Sub text 2 starts after sub text 1 and the gap, at 204 in entry 0 and at 104 + 137 =
			// 241 in entry 1. Its right edge is therefore 378 in both layouts.
			attributes.SubText2Attrs.position[0] = new Position(20 + 10 + (newWidth - (20.0f * 2) - 10) / 2, newHeight - (10 + subText1MinimumSize), 0);
			attributes.SubText2Attrs.position[1] = new Position(20 + 6 + 68 + 10 + (newWidth - (20.0f * 2) - 68 - 6 - 10) / 2, newHeight - (10 + subText1MinimumSize), 0);

			// Progress Bar
			attributes.ProgressBarViewAttrs =
				new ImageItem.ProgressBarViewAttributes()
				{
					Size = new Size(newWidth - (20.0f * 2), 3, 0),
					Position = new Position(20, newHeight -5 - 3, 0),
				};

			return attributes;
		}
	}
}
