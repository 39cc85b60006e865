using System;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// The class to manage Tab related functions and member variables.
	/// </summary>
	public class TabPresetBase : PresetBase
	{
		internal Component Background;
		internal ListBase List;
		/// <summary>
		/// This is the tile preset used by the default CreateTabItemView and by PTabH03.
		/// </summary>
		internal string TextTilePreset { get; set; } = "C_TextTileSingleLine_01";
		internal bool EnableItemDivider;
		internal Divider Underline;

		/// <summary>
		/// The item divider's height.
		/// </summary>
		internal int ItemDividerUnitHeight = 0;

		/// <summary>
		/// Constructor to include default resources and layout of tab
		/// </summary>
		public TabPresetBase() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// Free all resources used by this class.
		/// </ br >Do not call this manually.
		/// </summary>
		internal override void Destroy()
		{
			base.Destroy();

			this.Background = null;
			this.List = null;
		}

		/// <summary>
		/// The unit size of whole tab item.
		/// </br>If this isn't set by the preset class, the tab uses unit size of item directly.
		/// </summary>
		internal UnitSize TabItemSize { get; set; }

		/// <summary>
		/// Create a tab item.
		/// </summary>
		/// <returns> Tab item </returns>
		internal virtual TextTileSingleLine CreateTabItemView()
		{
			return new TextTileSingleLine(this.TextTilePreset, true);
		}

		/// <summary> Make a tab list. </summary>
		/// <param name="treeIndex"> Tree index </param>
		/// <param name="type"> Type of tab list. (Horizontal / Vertical) </param>
		internal void CreateTabList(string treeIndex, string type)
		{
			// Any type other than "Horizontal" or "Vertical" creates no list, and List stays null.
			switch (type)
			{
				case "Horizontal":
				{
					List = new ListH("P_ListH_01")
					{
						ColumnGap = 0,
						Padding = new Tizen.NUI.Extents(0, 0, 0, 0),
						BounceBackEnabled = false,
						PushedBackEnabled = false,
						RemindEnabled = false,
						LongPressMotionEnabled = false,
						EnableWheelScroll = false,
						MouseArrowEnabled = false,
					};
					// The clipping area is widened by two units at the top and the bottom.
					List.ExpandingClippingArea = new ListBase.ClippingArea()
					{
						ExpandingType = "ScreenArea",
						ClippingUnitArea = new Tizen.NUI.Extents(0, 0, 2, 2),
					};
					(List.preset as ListPresetBase)?.ScrollBar?.Hide();
					this.AddToElementTree(treeIndex, List, "List");
					break;
				}
				case "Vertical":
				{
					List = new ListV("P_ListV_01")
					{
						RowGap = 2,
						BounceBackEnabled = false,
						PushedBackEnabled = false,
						LongPressMotionEnabled = false,
						Padding = new Tizen.NUI.Extents(8, 7, 3, 3),
						EnableWheelScroll = false,
					};
					(List.preset as ListPresetBase)?.ScrollBar?.Hide();
					this.AddToElementTree(treeIndex, List, "List");
					break;
				}
			}
		}

		/// <summary>
		/// Initialize the elements; Layout, background component and list.
		/// </summary>
		private void Initialize()
		{
			Layout root = new Layout(LayoutTypes.Frame);
			this.AddToElementTree("1", root, "RootLayout");
			// An empty view at "1-1" that sits as the parent of the background.
			ComponentBase dummy = new ComponentBase();
			this.AddToElementTree("1-1", dummy, "BGDummyRoot");
			Background = new Component();
			Background.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG210";
			this.AddToElementTree("1-1-1", Background, "Background");
			// The background is registered under two names, "Background" and "TabBackground",
			// which refer to the same view.
			this.AddToElementTree("1-1-1", Background, "TabBackground");

			this.EnableItemDivider = false;
		}
	}
}
