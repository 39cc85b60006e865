using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// Class to indicate the horizontal tab.
	/// <br />User can easily change the property and size for each color chip.
	/// </summary>
	public class PTabH02 : TabPresetBase
	{
		/// <summary>
		/// Constructor to include default resources and layout of horizontal tab
		/// </summary>
		public PTabH02() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// Same as PTabH01, except that the tile preset is 02 and its first sub-text is hidden.
		/// </summary>
		internal override TextTileSingleLine CreateTabItemView()
		{
			TextTileSingleLine item = new TextTileSingleLine("C_TextTileSingleLine_02", true)
			{
				UnitSize = this.TabItemSize,
			};
			item.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
			item.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
			TextTileSingleLinePresetBase itemPreset = item.preset as TextTileSingleLinePresetBase;
			// The null-conditional calls skip hiding when the preset is of another type or has no
			// sub-text.
			itemPreset?.SubText1?.Hide();
			return item;
		}

		private void Initialize()
		{
			this.UnitSize = new UnitSize(0, 10);
			this.MinimumUnitSize = new UnitSize(0, 8);

			if (Background != null)
			{
				Background.ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter;
				Background.PivotPoint = Tizen.NUI.PivotPoint.TopCenter;
				Background.PositionUsesPivotPoint = true;
			}

			Layout mainLayout = new Layout(LayoutTypes.FlexH);
			mainLayout.LayoutParam.Align = Aligns.Center;
			mainLayout.LayoutParam.Rearrange = RearrangeRules.Off;
			this.AddToElementTree("1-2", mainLayout, "MainLayout");
			this.AddToElementTree("1-2", mainLayout, "TabArea");
			this.CreateTabList("1-2-1", "Horizontal");

			// Set TabItemSize
			this.TabItemSize = new UnitSize(49, 9);
		}
	}
}
