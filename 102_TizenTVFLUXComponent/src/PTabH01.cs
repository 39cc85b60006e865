using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// Class to indicate the horizontal tab.
	/// <br />User can easily change the property and size for each color chip.
	/// </summary>
	public class PTabH01 : TabPresetBase
	{
		/// <summary>
		/// Constructor to include default resources and layout of horizontal tab
		/// </summary>
		public PTabH01() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// The tile width is Reserved, so each tab keeps TabItemSize along the row.
		/// </summary>
		internal override TextTileSingleLine CreateTabItemView()
		{
			TextTileSingleLine item = new TextTileSingleLine("C_TextTileSingleLine_01", true)
			{
				UnitSize = this.TabItemSize,
			};
			item.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
			item.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
			return item;
		}

		private void Initialize()
		{
			// A width of 0 leaves the width to the layout; the height is 10 units, with a minimum
			// of 8.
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
			// The same layout is registered under both "MainLayout" and "TabArea".
			this.AddToElementTree("1-2", mainLayout, "TabArea");
			this.CreateTabList("1-2-1", "Horizontal");

			// Set TabItemSize
			this.TabItemSize = new UnitSize(49, 9);
		}
	}
}
