/*
 * Button arrow with no UpdateArrowAngle override, so ArrowIcon keeps the orientation it was
 * created with.
 */
namespace Tizen.TV.FLUX.Component
{
    public class IButtonArrowRight : IButtonArrow
    {
        public IButtonArrowRight() : base()
        {
        }
    }
}
