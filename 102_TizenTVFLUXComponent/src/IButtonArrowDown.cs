/*
 * Button arrow rotated 90 degrees about the Z axis, applied when the IButtonArrow constructor
 * calls UpdateArrowAngle.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    public class IButtonArrowDown : IButtonArrow
    {
        public IButtonArrowDown() : base()
        {
        }

        internal override void UpdateArrowAngle()
        {
            if (ArrowIcon != null)
                ArrowIcon.Orientation = new Rotation(new Radian(new Degree(90)), Vector3.ZAxis);
        }
    }
}
