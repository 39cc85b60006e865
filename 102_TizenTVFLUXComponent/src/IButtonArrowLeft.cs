/*
 * Button arrow rotated 180 degrees about the Z axis, applied when the IButtonArrow constructor
 * calls UpdateArrowAngle.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IButtonArrowLeft : IButtonArrow
    {
        public IButtonArrowLeft() : base()
        {
        }

        internal override void UpdateArrowAngle()
        {
            if (ArrowIcon != null)
                ArrowIcon.Orientation = new Rotation(new Radian(new Degree(180)), Vector3.ZAxis);
        }
    }
}
