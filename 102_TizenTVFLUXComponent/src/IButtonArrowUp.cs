/*
 * Button arrow rotated 270 degrees about the Z axis, applied when the IButtonArrow constructor
 * calls UpdateArrowAngle.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    public class IButtonArrowUp : IButtonArrow
    {
        public IButtonArrowUp() : base()
        {
        }

        internal override void UpdateArrowAngle()
        {
            if (ArrowIcon != null)
                ArrowIcon.Orientation = new Rotation(new Radian(new Degree(270)), Vector3.ZAxis);
        }
    }
}
