/*
 * Drives a radio button as a frame animation over frames 0 to 19 of one image. Setup points the
 * image at the first frame. Checking plays that range with the last flag false, and unchecking
 * plays the same range with the flag true. Each toggle stops the running playback before setting
 * the range and playing again.
 */
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset class to create a RadioButton component.
    /// </summary>
    public class CRadioButton01 : SelectionPresetBase
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CRadioButton01"/>.
        /// </summary>
        public CRadioButton01() : base()
        {
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);

            if (component is Selection selection)
            {
                selection.ResourceURL = ResourceUtility.GetCommonResourcePath("i_img_radiobutton_nf");
                // Frame 0 is the first frame of the range both toggles play.
                selection.CurrentFrameIndex = 0;
            }
        }

        internal override void SetChecked(Selection selection)
        {
            // Stopping first ends any playback left over from a previous toggle before the new
            // range is applied.
            selection.Stop(FrameImageBox.EndActions.StopFinal);
            selection.SetMinandMaxFrame(0, 19, false);
            selection.Play();
        }

        internal override void SetUnChecked(Selection selection)
        {
            selection.Stop(FrameImageBox.EndActions.StopFinal);
            selection.SetMinandMaxFrame(0, 19, true);
            selection.Play();
        }
    }
}
