/*
 * Icon arrow sized 15 by 15 units that loads the i_icon_arrow_l resource when the IArrowBase
 * constructor calls LoadResource.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IIconArrowL : IIconArrow
    {
        public IIconArrowL() : base()
        {
        }

        internal override void SetComponentProperty(Component component)
        {
            // Called first so that these sizes replace any set by the base.
            base.SetComponentProperty(component);

            component.UnitSizeWidth = 15;
            component.UnitSizeHeight = 15;
        }

        internal override void LoadResource()
        {
            if (ArrowIcon != null) ArrowIcon.FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_l");
        }
    }
}
