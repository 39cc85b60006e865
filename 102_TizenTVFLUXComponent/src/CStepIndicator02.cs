/*
 * Step indicator preset whose component area is a 14-by-13-unit Pagination with 3-by-3 dots,
 * placed at "1-3-1" inside the base page area and kept in pagination.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
	public class CStepIndicator02 : StepIndicatorPresetBase
	{

		public CStepIndicator02()
		{
		}

		internal override void CreateComponentAreaChild()
		{
			Pagination pagination = new Pagination("C_Pagination_01")
			{
				UnitSizeWidth = 14,
				UnitSizeHeight = 13,
				DotSize = new UnitSize(3, 3),
			};
			pagination.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
			this.AddToElementTree("1-3-1", pagination, "ComponentArea");
			this.pagination = pagination;
		}

	}
}
