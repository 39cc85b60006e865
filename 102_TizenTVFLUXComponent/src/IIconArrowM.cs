/*
 * Icon arrow sized 10 by 10 units that loads the i_icon_arrow_m resource when the IArrowBase
 * constructor calls LoadResource.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IIconArrowM : IIconArrow
    {
        public IIconArrowM() : base()
        {
        }

        internal override void SetComponentProperty(Component component)
        {
            // Called first so that these sizes replace any set by the base.
            base.SetComponentProperty(component);

            component.UnitSizeWidth = 10;
            component.UnitSizeHeight = 10;
        }

        internal override void LoadResource()
        {
            if (ArrowIcon != null) ArrowIcon.FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_m");
        }
    }
}
