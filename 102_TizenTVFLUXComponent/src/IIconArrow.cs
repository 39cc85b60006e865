/*
 * Icon-style arrow preset that tints ArrowIcon with CC_Basic1100 and rotates it on request by
 * direction name. It sets no image folder itself; the sized subclasses supply one through
 * LoadResource.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class IIconArrow : IArrowBase
    {
        public IIconArrow() : base()
        {
        }

        internal override void UpdateOverlayColor()
        {
            if (ArrowIcon != null)
            {
                ArrowIcon.ThemeColor["OverlayColor"].ColorChip = "CC_Basic1100";
            }
        }

        internal override void UpdateArrowDirection(string direction)
        {
            // Matching is exact and case-sensitive: Right gives 180, Down 270, Left 0 and Up 90
            // degrees about Z. Any other string leaves the orientation unchanged, and a null
            // direction throws.
            if (direction.Equals("Right"))
            {
                ArrowIcon.Orientation = new Rotation(new Radian(new Degree(180)), Vector3.ZAxis);
            }
            else if (direction.Equals("Down"))
            {
                ArrowIcon.Orientation = new Rotation(new Radian(new Degree(270)), Vector3.ZAxis);
            }
            else if (direction.Equals("Left"))
            {
                ArrowIcon.Orientation = new Rotation(new Radian(new Degree(0)), Vector3.ZAxis);
            }
            else if (direction.Equals("Up"))
            {
                ArrowIcon.Orientation = new Rotation(new Radian(new Degree(90)), Vector3.ZAxis);
            }
        }
    }
}
