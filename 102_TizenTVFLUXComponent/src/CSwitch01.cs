/*
 * Drives a switch as a frame animation. Checking plays frames 0 to 25, and unchecking plays frames
 * 25 to 50. Both calls pass false as the last flag, so the two states play different halves of the
 * image rather than the same range in two ways. Each toggle stops any running playback first.
 * Setup sets only the image path and leaves the frame index alone.
 */
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset class to create a Switch component.
    /// </summary>
    public class CSwitch01 : SelectionPresetBase
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CSwitch01"/>.
        /// </summary>
        public CSwitch01() : base()
        {
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);

            if (component is Selection selection)
            {
                selection.ResourceURL = ResourceUtility.GetCommonResourcePath("i_img_switch_nf");
            }
        }

        internal override void SetChecked(Selection selection)
        {
            selection.Stop(FrameImageBox.EndActions.StopFinal);
            selection.SetMinandMaxFrame(0, 25, false);
            selection.Play();
        }

        internal override void SetUnChecked(Selection selection)
        {
            selection.Stop(FrameImageBox.EndActions.StopFinal);
            // Frame 25 ends the checking range and starts the unchecking range, so the two halves
            // join at the same frame.
            selection.SetMinandMaxFrame(25, 50, false);
            selection.Play();
        }
    }
}
