using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.UIFW.TV_MMI;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// The class to manage valueChanger spincontrol state.
	/// <br />User can easily change the property and size for each color chip.
	/// </summary>
	public class SpinControlPresetBase : PresetBase
	{
		/// <summary>
		/// Two boxes are enough for the slide: one holds the outgoing value and one the incoming
		/// value.
		/// </summary>
		private const int TextArrayCount = 2;

		internal Layout RootLayout = null;

		internal UIPlate Background = null;
		/// <summary> Left or Up indicator component of spincontrol. </summary>
		internal TouchableArrow IndicatorPrev = null;
		/// <summary> Right or Down indicator component of spincontrol. </summary>
		internal TouchableArrow IndicatorNext = null;
		/// <summary>
		/// List of text boxes to show the selected item value.
		/// <br />This array is used for the smooth animation effect.
		/// </summary>
		internal TextBox[] TextArray = null;
		/// <summary> Length of a movement to change a item. </summary>
		internal int OffsetUnit { get; set; } = 3;

		/// <summary>
		/// Constructor to include default resources and layout of valueChanger spincontrol
		/// </summary>
		public SpinControlPresetBase() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// Free all resources used by this class.
		/// <br />Please do not call this manually.
		/// </summary>
		internal override void Destroy()
		{
			base.Destroy();

			TextArray = null;
			this.RootLayout = null;

			Background = null;
			IndicatorPrev = null;
			IndicatorNext = null;
		}

		/// <summary>
		/// The default is horizontal motion; presets override this to choose both the axis and the
		/// sign.
		/// </summary>
		internal virtual void GetAnimationProperty(bool isMovedToPreviousItem, out string property, out int offsetUnit)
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

		/// <summary>
		/// Each box is placed one OffsetUnit further along the axis, starting from -OffsetUnit.
		/// With OffsetUnit 3 the boxes sit at -3 and 0, and index 0 starts hidden. Any direction
		/// other than "Horizontal" or "Vertical" leaves the position unset.
		/// </summary>
		internal void CreateTextArray(string treeIndexPrefix, HorizontalAlignment horizontalAlign, string direction)
		{
			TextArray = new TextBox[TextArrayCount];
			for (int idx = 0; idx < TextArrayCount; idx++)
			{
				string treeIndex = treeIndexPrefix + (idx + 1).ToString();

				TextBox textBox = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info2100", Constant.T28, horizontalAlign);
				textBox.TextWeight = "QuavilorOneUI_500";
				textBox.WidthResizePolicy = ResizePolicyType.FillToParent;
				textBox.HeightResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent;
				if (direction == "Horizontal")
				{
					textBox.UnitPositionX = -this.OffsetUnit + this.OffsetUnit * idx;
					textBox.UnitPositionY = 0;
				}
				else if (direction == "Vertical")
				{
					textBox.UnitPositionX = 0;
					textBox.UnitPositionY = -this.OffsetUnit + this.OffsetUnit * idx;
				}
				if (idx == 0)
				{
					textBox.Opacity = 0.0f;
				}
				TextArray[idx] = textBox;
				this.AddToElementTree(treeIndex, textBox, null);
			}
		}

		/// <summary> Initialize the elements; Layout. </summary>
		private void Initialize()
		{
			// Preset's base theme is plane
			this.ThemeBackgroundColorPreset = "CP_PlaneInputfield";
			this.UnitSize = new UnitSize(20, 9);

			this.RootLayout = new Layout(LayoutTypes.Frame);
			this.RootLayout.LayoutParam.Align = Aligns.Center;
			this.AddToElementTree("1", this.RootLayout, "RootLayout");

			// The plate is rounded with an inner shadow, and its plane colour preset is cleared so
			// the preset's own theme colour applies.
			Background = CreateUIPlate("RoundRect", true);
			Background.ThemeBackgroundPlaneColorPreset = null;
			Background.EnableInnerShadow = true;
			this.AddToElementTree("1-1", Background, "Background");

			Layout valueArea = new Layout(LayoutTypes.FlexH);
			Padding padding = new Padding() { Left = 1, Right = 1, Top = 1, Bottom = 1 };
			valueArea.LayoutParam.Padding = padding;
			valueArea.LayoutParam.ItemGap = 0;
			valueArea.LayoutParam.Align = Aligns.CenterLeft;
			valueArea.LayoutParam.Rearrange = RearrangeRules.Off;
			valueArea.LayoutParam.EnableRTL = false;
			this.AddToElementTree("1-2", valueArea, "1-2");

			// The same layout is registered twice under two names, so both "1-2" and "Value" refer
			// to one view.
			this.AddToElementTree("1-2", valueArea, "Value");
		}
	}
}
