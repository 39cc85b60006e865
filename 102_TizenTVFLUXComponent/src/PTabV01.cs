using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// The class to manage vertical tab widget.
	/// <br />User can easily change the property and size for each color chip.
	/// </summary>
	public class PTabV01 : TabPresetBase
	{
		/// <summary>
		/// Constructor to include default resources and layout of vertical tab
		/// </summary>
		public PTabV01() : base()
		{
			this.Initialize();
		}

		internal override TextTileSingleLine CreateTabItemView()
		{
			TextTileSingleLine item = new TextTileSingleLine("C_TextTileSingleLine_02", true)
			{
				UnitSize = this.TabItemSize,
			};

			// For vertical tabs the axes swap: the tiles fill the width and reserve their height.
			item.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
			item.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
			TextTileSingleLinePresetBase itemPreset = item.preset as TextTileSingleLinePresetBase;
			itemPreset?.SubText1?.Hide();
			return item;
		}

		private void Initialize()
		{
			// A fixed panel of 59 by 119 units. The background fills this panel but is hidden, so
			// only the tiles show.
			this.UnitSize = new UnitSize(59, 119);
			this.MinimumUnitSize = new UnitSize(0, 8);

			if (Background != null)
			{
				Background.WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent;
				Background.HeightResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent;
				Background.Hide();
			}

			this.CreateTabList("1-2", "Vertical");

			// Set TabItemSize
			this.TabItemSize = new UnitSize(44, 10);
		}
	}
}
