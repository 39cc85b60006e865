/*
 * Builds the look of a RadioButton. Per-state backgrounds and text settings go in four-slot arrays
 * indexed by the local States enum. Check and uncheck images, 28 by 28, are set for the normal and
 * disabled cases. GetAttributes creates a new Attributes object on each call, and
 * GetTextAttributes supplies the single text style that all states use.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace AppInfoViewer
{
	public static class RadioItemStyle
	{
		enum States { NORMAL = (int)Selection.States.Normal, FOCUSED = (int)Selection.States.Focused, DISABLED = (int)Selection.States.Disabled, SELECTED = 3 } // the four slots Selection indexes
		private static TextAttributes GetTextAttributes()
		{
			TextAttributes ta = new TextAttributes
			{
				FontFamily = "QuavilorOneUI_400",
				PointSize = 24,
				TextColor = new Color(0, 0, 0, 0.9f)
			};
			return ta;
		}

		public static RadioButton.Attributes GetAttributes()
		{
			RadioButton.Attributes att = new RadioButton.Attributes();
			Size size = new Size(28, 28, 0);

			att.BoxSize = size;
			att.BackgroundImageAttributes = new ImageAttributes[4];
			// Only the FOCUSED and DISABLED slots get a value below; the NORMAL and SELECTED
			// entries stay null.
			att.BackgroundImageSpritSize = new float[4][];
			att.BackgroundImageAttributes[(int)States.NORMAL] = new ImageAttributes { ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_transparentbg.png") };
			// NORMAL and SELECTED use the same transparent background, and FOCUSED and DISABLED
			// use the same focus image.
			att.BackgroundImageAttributes[(int)States.SELECTED] = new ImageAttributes { ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_transparentbg.png") };
			att.BackgroundImageAttributes[(int)States.FOCUSED] = new ImageAttributes { ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png") };

			att.BackgroundImageSpritSize[(int)States.FOCUSED] = new float[] { 20, 0, 10, 10 };
			att.BackgroundImageAttributes[(int)States.DISABLED] = new ImageAttributes { ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png") };
			att.BackgroundImageSpritSize[(int)States.DISABLED] = new float[] { 20, 0, 10, 10 };

			// One TextAttributes instance fills all four slots, so a change made through any slot
			// is seen by every state.
			TextAttributes ta = GetTextAttributes();
			att.TextAttributes = new TextAttributes[4];
			att.TextAttributes[(int)States.NORMAL] = ta;
			att.TextAttributes[(int)States.FOCUSED] = ta;
			att.TextAttributes[(int)States.SELECTED] = ta;
			att.TextAttributes[(int)States.DISABLED] = ta;

			// Because all slots share one object, each pass sets the same property on that one
			// object.
			for (int idx = 0; idx < 4; idx++)
			{
				att.TextAttributes[idx].EnableAutoScroll = false;
			}

			// The same Size object is reused by all four check images.
			att.CheckImageAttributes = new ImageAttributes
			{
				ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_check.png"),
				Size = size
			};

			att.UnCheckImageAttributes = new ImageAttributes
			{
				ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_uncheck.png"),
				Size = size
			};

			att.DisabledCheckImageAttributes = new ImageAttributes
			{
				ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_disable_check.png"),
				Size = size
			};

			att.DisabledUnCheckImageAttributes = new ImageAttributes
			{
				ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_disable_uncheck.png"),
				Size = size
			};

			return att;
		}
	}
}
