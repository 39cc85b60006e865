/*
 * Pagination preset whose steps are two-by-two unit frame animations loaded from a common resource
 * folder. Each CreateImage call appends one image to both the root layout and Steps. SetFocused
 * and SetNormal then replay a different frame range on a given step image.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Common pagination preset
    /// </summary>
    public class CPagination01 : PaginationPresetBase
    {
        /// <summary>
        /// CPagination01 constructor
        /// </summary>
        public CPagination01()
        { }

        /// <summary>
        /// add child to Preset
        /// </summary>
        /// <param name="index">index of image</param>
        internal override void CreateImage(int index)
        {
            // CreateStep calls this with the current step count and then returns the last entry of
            // Steps, so the image must be appended to Steps here.
            FrameImageBox imageIndex = new FrameImageBox();
            imageIndex.FolderPath = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_img_pagination_nf");
            imageIndex.UnitSizeWidth = 2;
            imageIndex.UnitSizeHeight = 2;
            imageIndex.CurrentFrameIndex = 0;
            this.RootLayout.Add(imageIndex);
            this.Steps.Add(imageIndex);
        }

        internal override void SetFocused(Component step)
        {
            // Steps that are not a FrameImageBox are left untouched.
            if (step as FrameImageBox is FrameImageBox imageIndex)
            {
                // Stopping first ends a range that may still be playing before the new range is
                // set and started.
                imageIndex.Stop(FrameImageBox.EndActions.StopFinal);
                imageIndex.SetMinandMaxFrame(0, 19);
                imageIndex.Play();
            }
        }
        internal override void SetNormal(Component step)
        {
            if (step as FrameImageBox is FrameImageBox imageIndex)
            {
                imageIndex.Stop(FrameImageBox.EndActions.StopFinal);
                // Normal state plays frames 19 to 35, so it starts at the frame where the focus
                // range (0 to 19) ends.
                imageIndex.SetMinandMaxFrame(19, 35);
                imageIndex.Play();
            }
        }
    }
}
