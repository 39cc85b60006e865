/*
 * Step indicator preset whose component area at "1-3-1" is a StepIndicatorComponentArea01, plus a
 * pagination preset that draws each step as a StepItem. A StepItem stacks a step number over a
 * hidden checkmark frame image. SetFocused, SetNormal and SetChecked switch between showing the
 * number in accent or basic style and showing the animated checkmark.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
	public class CStepIndicator01 : StepIndicatorPresetBase
	{
		public CStepIndicator01()
		{
		}

		internal override void CreateComponentAreaChild()
		{
			StepIndicatorComponentArea01 pagination = new StepIndicatorComponentArea01("C_StepIndicator_01_ComponentArea")
			{
				UnitSizeWidth = 14,
				UnitSizeHeight = 13,
			};
			pagination.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
			this.AddToElementTree("1-3-1", pagination, "ComponentArea");
			this.pagination = pagination;
		}
	}

	internal class CStepIndicator01ComponentArea : PaginationPresetBase
	{
		public CStepIndicator01ComponentArea()
		{
			if (this.RootLayout != null)
			{
				this.RootLayout.LayoutParam.ItemGap = 1;
			}
		}

		/// <summary>
		/// Numbers steps from 1, so index 0 shows "1", and adds each item both to the visible row
		/// and to Steps.
		/// </summary>
		internal override void CreateImage(int index)
		{
			StepItem component = new StepItem();
			component.UnitSizeWidth = 14;
			component.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
			if (component.Text != null)
			{
				component.Text.Text = (index + 1).ToString();
			}
			this.RootLayout.Add(component);
			Steps.Add(component);
		}

		internal override void SetFocused(Component step)
		{
			if (step is StepItem stepView)
			{
				if (stepView.Image != null)
				{
					stepView.Image.Hide();
				}
				if (stepView.Text != null)
				{
					// Text hidden by an earlier SetChecked is brought back with the appear
					// animation rather than popped in.
					if (!stepView.Text.Visibility)
					{
						stepView.Text.ShowWithAppearAnimation();
					}
					stepView.Text.PointSize = Constant.T48;
					stepView.Text.ThemeTextColorChip = "CC_Point3100";
				}
			}
		}

		internal override void SetNormal(Component step)
		{
			if (step is StepItem stepView)
			{
				if (stepView.Image != null)
				{
					stepView.Image.Hide();
				}
				if (stepView.Text != null)
				{
					if (!stepView.Text.Visibility)
					{
						stepView.Text.ShowWithAppearAnimation();
					}
					// T32 and CC_Basic150 are the values a StepItem starts with, so a normal step
					// looks like a freshly created one.
					stepView.Text.PointSize = Constant.T32;
					stepView.Text.ThemeTextColorChip = "CC_Basic150";
				}
			}
		}

		internal override void SetChecked(Component step)
		{
			if (step is StepItem stepView)
			{
				if (stepView.Text != null)
				{
					stepView.Text.HideWithDisappearAnimation();
				}
				if (stepView.Image != null)
				{
					stepView.Image.Show();
					// Stops any playback at its final frame, limits the range to frames 0 through
					// 19, then replays the checkmark animation over that range.
					stepView.Image.Stop(FrameImageBox.EndActions.StopFinal);
					stepView.Image.SetMinandMaxFrame(0, 19);
					stepView.Image.Play();
				}
			}
		}
	}

	/// <summary>
	/// One step cell: a centered 14-by-9 number text and a centered 4-by-9 checkmark image that
	/// begins hidden.
	/// </summary>
	internal class StepItem : Component
	{
		internal TextBox Text;
		internal FrameImageBox Image;

		public StepItem()
		{
			Text = new TextBox("C_TextBoxSingleLine_01")
			{
				UnitSizeWidth = 14,
				UnitSizeHeight = 9,
				ParentOrigin = ParentOrigin.Center,
				PivotPoint = PivotPoint.Center,
				PositionUsesPivotPoint = true,
				HorizontalAlign = HorizontalAlignment.Center,
				VerticalAlign = VerticalAlignment.Center,
				PointSize = Constant.T32,
				TextWeight = "QuavilorOneUI_400",
				ThemeTextColorChip = "CC_Basic150",
			};
			this.Add(Text);
			Image = new FrameImageBox()
			{
				UnitSizeWidth = 4,
				UnitSizeHeight = 9,
				ParentOrigin = ParentOrigin.Center,
				PivotPoint = PivotPoint.Center,
				PositionUsesPivotPoint = true,
				FolderPath = ResourceUtility.GetCommonResourcePath("i_img_stepindicator_checked"),
				ThemeOverlayColorChip = "CC_Basic150",
			};
			this.Add(Image);
			Image.Hide();
		}

		protected override void Dispose(DisposeTypes type)
		{
			if (disposed)
			{
				return;
			}
			// Child views are destroyed only on explicit disposal.
			if (type == DisposeTypes.Explicit)
			{
				DestroyUtility.DestroyView(ref Text);
				DestroyUtility.DestroyView(ref Image);
			}
			base.Dispose(type);
		}
	}
}
