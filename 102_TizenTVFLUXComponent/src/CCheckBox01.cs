using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset class to create a Checkbox component.
    /// </summary>
    public class CCheckBox01 : SelectionPresetBase
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CCheckBox01"/>.
        /// </summary>
        public CCheckBox01() : base()
        {
        }

        /// <summary>
        /// Starts every checkbox on the unchecked image, so a new component shows unchecked until
        /// SetChecked runs.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            if (component is Selection selection)
            {
                selection.ResourceURL = ResourceUtility.GetCommonResourcePath("i_img_checkbox_unchecked");
            }
        }

        /// <summary>
        /// Checkbox switches a static image rather than playing frames.
        /// </summary>
        internal override void SetChecked(Selection selection)
        {
            selection.ResourceURL = ResourceUtility.GetCommonResourcePath("i_img_checkbox_checked");
        }

        internal override void SetUnChecked(Selection selection)
        {
            selection.ResourceURL = ResourceUtility.GetCommonResourcePath("i_img_checkbox_unchecked");
        }
    }
}
