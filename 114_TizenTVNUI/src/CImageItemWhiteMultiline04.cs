/*
 * Builds the attributes for an image item whose texts are drawn over the image itself, near its
 * bottom edge, with a dim overlay and a progress bar beneath them. GetStyleAttribute starts from
 * the ImageItemStyle defaults and sets the inline background images and 9-patch borders. It
 * stretches the main image over the whole reduced area and stacks the main text and sub text
 * upward from the bottom. The two alignment properties are copied in on every call, so changing
 * them affects only attributes built afterwards.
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
	public class CImageItemWhiteMultiline04 : ImageItemStyle
	{
		/// <summary>
		/// Create new instance of CImageItemWhiteMultiline04 named style
		/// </summary>
		 public CImageItemWhiteMultiline04() : base()
		{
		}

		private Tizen.NUI.HorizontalAlignment mainTextHorizontalAlignment = Tizen.NUI.HorizontalAlignment.Center;
		public Tizen.NUI.HorizontalAlignment MainTextHorizontalAlignment
		{
			get
			{
				return mainTextHorizontalAlignment;
			}
			set
			{
				mainTextHorizontalAlignment = value;
			}
		}

		private Tizen.NUI.HorizontalAlignment subText1HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Center;
		public Tizen.NUI.HorizontalAlignment SubText1HorizontalAlignment
		{
			get
			{
				return subText1HorizontalAlignment;
			}
			set
			{
				subText1HorizontalAlignment = value;
			}
		}

		internal override Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
		{
			ImageItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as ImageItem.Attributes;

			TNLog.I("width = " + newSize.Width.ToString() + ", height = " + newSize.Height.ToString());

			float newWidth = newSize.Width - (1.0f*2);
			float newHeight = newSize.Height - (1.0f*2);

			attributes.typeState = ImageItem.TypeState.WhiteMultiline04;
			attributes.mainTextStyle = "R_WHITETEXT_CALLOUT2";
			attributes.subText1Style = "R_WHITETEXT_CAPTION";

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
			// The dim overlay above uses the full requested size placed at (-2, -2). For a
			// 400-wide request it therefore spans -2 to 398, ending exactly at the reduced width.
			attributes.inlineBGImageBorderFor9Patch = new Vector4(10, 10, 10, 0);

			// The texts are stacked from the bottom. With height 298 the sub text sits at 298 -
			// (10 + 32) = 256 and ends 10 above the bottom, and the main text sits at 298 - 82 =
			// 216 directly above it. Enlarged heights of 48 and 38.4 move them up to 249.6 and
			// 201.6, while the progress bar stays at 290.
			float mainTextsize = 40.0f;
			float subText1MinimumSize = 32.0f;
			if (enlargeState)
			{
				mainTextsize *= 1.2f;
				subText1MinimumSize *= 1.2f;
			}

			// Main Text
			attributes.MainTextAttrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = mainTextHorizontalAlignment,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
				Size = new Size(newWidth - (20.0f * 2), mainTextsize, 0),
				Position = new Position(20, newHeight - (10 +  subText1MinimumSize + mainTextsize), 0),
			};

			// SubText1
			attributes.SubText1Attrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = subText1HorizontalAlignment,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
				Size = new Size(newWidth - (20.0f * 2), subText1MinimumSize, 0),
				Position = new Position(20,  newHeight - (10 + subText1MinimumSize), 0),
			};

			// Progress Bar
			attributes.ProgressBarViewAttrs =
				new ImageItem.ProgressBarViewAttributes()
				{
					Size = new Size(newWidth - (20.0f * 2), 3, 0),
					Position = new Position(20, newHeight - 8, 0),
				};

			return attributes;
		}
	}
}
