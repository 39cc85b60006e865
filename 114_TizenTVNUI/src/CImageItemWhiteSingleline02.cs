/*
 * Sets up an inline image item that shows one main text line over the bottom of the image,
 * directly above a progress bar. GetStyleAttribute starts from the ImageItemStyle defaults and
 * sets the inline background images, a full-size main image and a dim overlay. It then places the
 * text and the bar using the requested size minus 2 in each dimension. The main text alignment
 * property is copied into the attributes on each call.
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
	public class CImageItemWhiteSingleline02 : ImageItemStyle
	{
		/// <summary>
		/// Create new instance of CImageItemWhiteSingleline02 named style
		/// </summary>
		public CImageItemWhiteSingleline02() : base()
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

		internal override Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
		{
			ImageItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as ImageItem.Attributes;

			TNLog.I("width = " + newSize.Width.ToString() + ", height = " + newSize.Height.ToString());

			float newWidth = newSize.Width - (1.0f*2);
			float newHeight = newSize.Height - (1.0f*2);

			attributes.typeState = ImageItem.TypeState.WhiteSingleline02;
			attributes.mainTextStyle = "R_WHITETEXT_CALLOUT2";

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
			// The dim overlay uses the full requested size at (-2, -2). For a 400 by 300 request
			// it spans -2 to 398 and -2 to 298, ending at the reduced size.
			attributes.inlineBGImageBorderFor9Patch = new Vector4(10, 10, 10, 0);

			// Main Text
			attributes.MainTextAttrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = mainTextHorizontalAlignment,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
			};
			// The text's bottom edge meets the bar's top. With height 298 the bar sits at 298 - 12
			// = 286 and the 40-high text at 246. Enlarging to 48 moves the text up to 238, while
			// the bar stays where it is.
			float mainTextSize = 40.0f;
			if (enlargeState)
			{
				mainTextSize *= 1.2f;
			}
			attributes.MainTextAttrs.Size = new Size(newWidth - (20.0f * 2), mainTextSize, 0);
			attributes.MainTextAttrs.Position = new Position(20, newHeight- mainTextSize - 7 - 3 - 2, 0);

			// Progress Bar
			attributes.ProgressBarViewAttrs =
				new ImageItem.ProgressBarViewAttributes()
				{
					Size = new Size(newWidth - 40, 3, 0),
					Position = new Position(20, newHeight - 7 - 3 - 2, 0),
				};

			return attributes;
		}
	}
}
