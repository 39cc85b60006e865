/*
 * Builds the shared row of a step indicator under a horizontal root: left arrow, left text, a
 * stretchable page area, right text and right arrow, keyed "1-1" to "1-5". The page area at "1-3"
 * stays empty here. CreateComponentAreaChild is called as the last step of Initialize and lets
 * subclasses put their pagination control inside that area and store it in pagination. Destroy
 * drops every reference before calling the base Destroy.
 */
using System.ComponentModel;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
	public class StepIndicatorPresetBase : PresetBase
	{
		internal PaginationBase pagination = null;

		internal Layout RootLayout = null;

		internal FrameImageBox ArrowL = null;
		internal FrameImageBox ArrowR = null;
		internal TextBox TextL = null;
		internal TextBox TextR = null;

		public StepIndicatorPresetBase() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// Runs from the base constructor, so overrides execute before the derived constructor
		/// body; by then every element from "1" to "1-5" exists.
		/// </summary>
		internal virtual void CreateComponentAreaChild() { }

		internal override void Destroy()
		{
			this.RootLayout = null;
			ArrowL = null;
			ArrowR = null;
			TextL = null;
			TextR = null;
			pagination = null;

			base.Destroy();
		}

		private void Initialize()
		{
			this.RootLayout = new Layout(LayoutTypes.FlexH);
			this.RootLayout.LayoutParam.ItemGap = 1;
			this.RootLayout.LayoutParam.Align = Aligns.Center;
			this.RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
			this.AddToElementTree("1", this.RootLayout, "RootLayout");

			ArrowL = new FrameImageBox()
			{
				UnitSizeWidth = 4,
				UnitSizeHeight = 4,
				ThemeOverlayColorChip = "CC_Basic150",
				FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_m"),
				PressedStateEnabled = true,
			};
			ArrowL.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
			// Playing and then stopping with StopFinal leaves the arrow showing its final frame
			// without waiting for the animation.
			ArrowL.Play();
			ArrowL.Stop(FrameImageBox.EndActions.StopFinal);
			this.AddToElementTree("1-1", ArrowL, "ArrowL");

			TextL = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic160", Constant.T24, HorizontalAlignment.Begin);
			TextL.MinimumUnitSize = new UnitSize(13, 0);
			TextL.UnitSizeWidth = 38;
			TextL.UnitSizeHeight = 5;
			TextL.TextWeight = "QuavilorOneUI_400";
			this.AddToElementTree("1-2", TextL, "TextL");

			Layout pageArea = new Layout(LayoutTypes.FlexH);
			pageArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
			// Shared width with weight 1 lets the page area take the space left between the two
			// texts.
			pageArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
			pageArea.LayoutParam.Weight = 1;
			pageArea.LayoutParam.ItemGap = 1;
			pageArea.LayoutParam.Align = Aligns.Center;
			this.AddToElementTree("1-3", pageArea, "1-3");

			TextR = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic160", Constant.T24, HorizontalAlignment.End);
			TextR.MinimumUnitSize = new UnitSize(13, 0);
			TextR.UnitSizeWidth = 38;
			TextR.UnitSizeHeight = 5;
			TextR.TextWeight = "QuavilorOneUI_400";
			this.AddToElementTree("1-4", TextR, "TextR");

			// Same icon as ArrowL, turned 180 degrees.
			ArrowR = new FrameImageBox()
			{
				UnitSizeWidth = 4,
				UnitSizeHeight = 4,
				ThemeOverlayColorChip = "CC_Basic150",
				FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_m"),
				Orientation = new Rotation(new Radian(new Degree(180.0f)), Tizen.NUI.Vector3.ZAxis),
				PressedStateEnabled = true,
			};
			ArrowR.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
			ArrowR.Play();
			ArrowR.Stop(FrameImageBox.EndActions.StopFinal);
			this.AddToElementTree("1-5", ArrowR, "ArrowR");

			this.CreateComponentAreaChild();
		}
	}
}
