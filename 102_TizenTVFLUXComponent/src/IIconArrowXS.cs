/*
 * Icon arrow sized 4 by 4 units that loads the i_icon_arrow_xs resource when the IArrowBase
 * constructor calls LoadResource.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IIconArrowXS : IIconArrow
    {
        public IIconArrowXS() : base()
        {
        }

        internal override void SetComponentProperty(Component component)
        {
            // Called first so that these sizes replace any set by the base.
            base.SetComponentProperty(component);

            component.UnitSizeWidth = 4;
            component.UnitSizeHeight = 4;
        }

        internal override void LoadResource()
        {
            if (ArrowIcon != null) ArrowIcon.FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_xs");
        }
    }
}
