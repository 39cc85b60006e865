/*
 * Icon arrow sized 6 by 6 units that loads the i_icon_arrow_s resource when the IArrowBase
 * constructor calls LoadResource.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IIconArrowS : IIconArrow
    {
        public IIconArrowS() : base()
        {
        }

        internal override void SetComponentProperty(Component component)
        {
            // Called first so that these sizes replace any set by the base.
            base.SetComponentProperty(component);

            component.UnitSizeWidth = 6;
            component.UnitSizeHeight = 6;
        }

        internal override void LoadResource()
        {
            if (ArrowIcon != null) ArrowIcon.FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s");
        }
    }
}
