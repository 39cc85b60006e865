/*
 * Supplies the defaults shared by the six image item styles above, each of which calls this
 * GetStyleAttribute first and then overwrites what its layout needs. It allocates a new
 * ImageItem.Attributes on every call. It fills in the root margin, dim animation, loading and
 * progress circle styles, check box, information icons and state flags from the full, unreduced
 * requested size.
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
	public class ImageItemStyle : Style
	{
		public ImageItemStyle() : base()
		{
		}

		internal override Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
		{
			ImageItem.Attributes attributes = new ImageItem.Attributes();

			float newWidth = newSize.Width;
			float newHeight = newSize.Height;

			TNLog.I("newWidth = " + newWidth.ToString() + ", newHeight = " + newHeight.ToString() + ", enlargeState = " + enlargeState.ToString() + ", enlargeType = " + enlargeType.ToString() + ", highContrastState = " + highContrastState.ToString());

			attributes.rootMargin = new Vector4(2, 2, 2, 2);

			attributes.BGImageAttrs = new ImageItem.BGImageAttributes();

			// Dim Animation Duration
			attributes.AnimationAttrs = new ImageItem.AnimationAttributes()
			{
				DimInDuration = (uint)(Constants.DURATION_20FRAME),
				DimInOpacity = 0.4F,

				DimOutDuration = (uint)(Constants.DURATION_20FRAME),
				DimOutOpacity = 1.0F,
			};

			// Loading View
			attributes.LoadingViewAttrs = new ImageItem.LoadingViewAttributes()
			{
				BackgroundColor = new Color(0.0f, 0.0f, 0.0f,0.5f),
				Size = new Size(90, 90, 0),
			};

			// Loading
			attributes.loadingStyle = "C_Loading_WhiteMedium";

			// Progress Circle
			attributes.progressCircleStyle = "C_ProgressCircle_WhiteMedium";
			// The six circle sizes repeat a 52, 90, 133 cycle chosen by index modulo 3. Entries 0
			// and 3 are 52, entries 1 and 4 are 90, and entries 2 and 5 are 133.
			attributes.progressCircleSizeArray = new Size2D[6];
			for(int index = 0; index < 6; index++)
			{
				if(index%3 == 0)
				{
					attributes.progressCircleSizeArray[index] = new Size2D(52, 52);
				}
				else if(index%3 == 1)
				{
					attributes.progressCircleSizeArray[index] = new Size2D(90, 90);
				}
				else if(index%3 == 2)
				{
					attributes.progressCircleSizeArray[index] = new Size2D(133, 133);
				}
			}

			// Check Box
			attributes.CheckBoxViewAttrs =
				new ImageItem.CheckBoxViewAttributes()
				{
					Size = new Size(38, 38, 0),
					Position = new Position(4, 4, 0),
				};

			// Check Box Style
			attributes.checkBoxStyle = "C_Checkbox_White";

			// Information Icon
			attributes.InformationIconAttrs = new ImageItem.InformationIconAttributes();
			// Four 38-unit icons are laid out right to left in 42-unit steps. For width 400, index
			// 0 sits at 354 and index 3 at 228, leaving 4 between icons and 8 from the right edge.
			for(int index =0; index < 4; index++)
			{
				attributes.InformationIconAttrs.IconAttributesArray[index].Size = new Size(38, 38, 0);
				attributes.InformationIconAttrs.IconAttributesArray[index].Position = new Position(newWidth - 4 - 42 * (index + 1), 4, 0);
			}

			attributes.enlargeState = enlargeState;
			attributes.highContrastState = highContrastState;

			// Main Image Background Image Default Color
			attributes.mainImageBgDefaultColor =
				new Color(0.8F, 0.8F, 0.8F, 1.0F);

			return attributes;
		}
	}
}
