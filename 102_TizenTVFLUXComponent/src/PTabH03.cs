/*
 * Horizontal tab preset whose items are a private tile subclass, with an item divider and an
 * underline added. The base constructor runs first, so Initialize builds on its root, its
 * background and its divider flag. Destroy releases the underline before handing off to the base.
 */
using System;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// Class to indicate the horizontal tab.
	/// <br />It uses Divider and Midle Text Tile widget.
	/// </summary>
	public class PTabH03 : TabPresetBase
	{
		/// <summary>
		/// Tab tile with its own background preset that stops any running motion when it loses
		/// focus.
		/// </summary>
		private class TabItem : TextTileSingleLine
		{
			public TabItem(string preset, bool enableUIPlte = true) : base(preset, enableUIPlte)
			{
				this.ThemeBackgroundColorPreset = "CP_Plane200A";
				FocusLost += OnFocusLost;
			}
			protected override void Dispose(DisposeTypes type)
			{
				if (disposed)
				{
					return;
				}
				// The FocusLost handler is detached only on explicit disposal, matching the
				// subscription made in the constructor.
				if (type == DisposeTypes.Explicit)
				{
					FocusLost -= OnFocusLost;
				}
				base.Dispose(type);
			}
			private void OnFocusLost(object sender, EventArgs e)
			{
				StopPlayingMotion();
			}
		}

		/// <summary>
		/// Constructor to include default resources and layout of horizontal tab
		/// </summary>
		public PTabH03() : base()
		{
			this.Initialize();
		}

		internal override void Destroy()
		{
			if (Underline != null)
			{
				DestroyUtility.DestroyView<Divider>(ref Underline);
			}
			base.Destroy();
		}

		internal override TextTileSingleLine CreateTabItemView()
		{
			// Uses TextTilePreset, which is "C_TextTileSingleLine_01" unless changed.
			TextTileSingleLine item = new TabItem(this.TextTilePreset)
			{
				UnitSize = this.TabItemSize,
			};
			item.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
			item.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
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
			// The same main layout is registered at "1-2" under a second name, so both names
			// resolve to one view.
			this.AddToElementTree("1-2", mainLayout, "TabArea");
			this.CreateTabList("1-2-1", "Horizontal");

			// Set TabItemSize
			this.TabItemSize = new UnitSize(49, 9);

			// Overrides the false value set by the base Initialize, which has already run.
			this.EnableItemDivider = true;
			this.ItemDividerUnitHeight = 3;

			this.CreateUnderline();
		}

		private void CreateUnderline()
		{
			Underline = new Divider("I_DividerH")
			{
				Name = "Underline",
			};
			Underline.ThemeColor["MainColor"].ColorChip = "CC_Point3100";
			Underline.ThemeColor["SubColor"].ColorChip = "CC_Point3100";
		}
	}
}
