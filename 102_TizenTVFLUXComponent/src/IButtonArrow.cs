/*
 * Button-style arrow preset sized 2 by 2 units. It loads i_img_buttonarrow_01 and tints it with
 * CC_Basic1100 through the base-constructor hooks. Its own constructor then calls
 * UpdateArrowAngle, which direction subclasses override to rotate ArrowIcon, which already exists
 * at that point.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IButtonArrow : IArrowBase
    {
        public IButtonArrow() : base()
        {
            Initialize();
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);

            component.UnitSizeWidth = 2;
            component.UnitSizeHeight = 2;
        }

        internal override void LoadResource()
        {
            if (ArrowIcon != null) ArrowIcon.FolderPath = ResourceUtility.GetCommonResourcePath("i_img_buttonarrow_01");
        }

        internal override void UpdateOverlayColor()
        {
            if (ArrowIcon != null)
            {
                ArrowIcon.ThemeColor["OverlayColor"].ColorChip = "CC_Basic1100";
            }
        }

        internal virtual void UpdateArrowAngle()
        {

        }

        /// <summary>
        /// This method is private to this class, so it runs in addition to IArrowBase's own
        /// Initialize rather than replacing it.
        /// </summary>
        private void Initialize()
        {
            UpdateArrowAngle();
        }
    }
}
