/*
 * Builds the attributes for an image item with a 60-unit band below the image, holding one main
 * text line and a 38 by 38 sub image. GetStyleAttribute starts from the ImageItemStyle defaults
 * and derives the geometry from the requested size minus 2 in each dimension. The main text gets
 * two layouts: entry 0 runs across the band, and entry 1 is shifted right of the sub image. Both
 * properties are read on each call, so later changes affect only attributes built afterwards.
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
	public class CImageItemWhiteSingleline01 : ImageItemStyle
	{
		/// <summary>
		/// Create new instance of CImageItemWhiteSingleline01 named style
		/// </summary>
		public CImageItemWhiteSingleline01() : base()
		{
		}

		private Tizen.NUI.HorizontalAlignment mainTextHorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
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

		/// <summary>
		/// This path is used as the normal background only in high contrast mode. It defaults to
		/// the same path the non-high-contrast branch uses, so unless it is set, both modes show
		/// the same normal image.
		/// </summary>
		private string highContrastBGImageURL = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_normal_singleline_9patch.png");
		public string HighContrastBGImageURL
		{
			get
			{
				return highContrastBGImageURL;
			}
			set
			{
				highContrastBGImageURL = value;
			}
		}

		internal override Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
		{
			ImageItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as ImageItem.Attributes;

			TNLog.I("width = " + newSize.Width.ToString() + ", height = " + newSize.Height.ToString());

			float newWidth = newSize.Width - (1.0f*2);
			float newHeight = newSize.Height - (1.0f*2);

			attributes.typeState = ImageItem.TypeState.WhiteSingleline01;
			attributes.mainTextStyle = "R_BLACKTEXT_CALLOUT1";

			if (highContrastState == false)
			{
				attributes.BGImageAttrs.URLArray[0] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_normal_singleline_9patch.png");
				attributes.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_singleline_9patch.png");
			}
			else
			{
				attributes.BGImageAttrs.URLArray[0] = highContrastBGImageURL;
				attributes.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_singleline_highcontrast_9patch.png");
			}
			attributes.BGImageAttrs.borderArrayFor9Patch[0] = new Vector4(8, 8, 64, 8);
			attributes.BGImageAttrs.borderArrayFor9Patch[1] = new Vector4(13, 13, 74, 18);

			// Main Image
			attributes.MainImageAttrs = new ImageItem.ImageAttributes()
			{
				Size = new Size(newWidth, newHeight - 60 + 1, 0),
				Position = new Position(0, 0, 0),
			};


			// Sub Image
			attributes.SubImageAttrs = new ImageItem.ImageAttributes()
			{
				Size = new Size(38, 38, 0),
				Position = new Position(20, newHeight - 60 + 11, 0),
			};

			// Main Text
			attributes.MainTextAttrs = new ImageItem.TextAttributes()
			{
				HorizontalAlignment = mainTextHorizontalAlignment,
				VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
			};
			// With height 298 the band starts at 238. The sub image sits at 238 + 11 = 249, which
			// centres it since (60 - 38) / 2 = 11, and the 40-high text sits at 248. Enlarged to
			// 48, the text moves to 244.
			float mainTextSize = 40.0f;
			if (enlargeState)
			{
				mainTextSize *= 1.2f;
			}

			attributes.MainTextAttrs.size[0] = new Size2D((int)(newWidth - (20.0f * 2)), (int)mainTextSize);
			// Entry 1 starts at 20 + 38 + 10 = 68 and is 48 narrower, 310 for width 398, so both
			// entries end at 378.
			attributes.MainTextAttrs.size[1] = new Size2D((int)(newWidth - (20.0f * 2) - 38 - 10), (int)mainTextSize);
			attributes.MainTextAttrs.position[0] = new Position(20, newHeight - 60 + (60 - mainTextSize)/2, 0);
			attributes.MainTextAttrs.position[1] = new Position(20 + 38 + 10, newHeight - 60 + (60 - mainTextSize)/2, 0);

			return attributes;
		}
	}
}
