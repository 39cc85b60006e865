/*
 * Holds the parts shared by every scroll bar preset: the direction, root layout, track, thumb,
 * optional arrow buttons and a touchable flag. The constructor leaves them unset, and the subclass
 * constructors fill them afterwards. Arrow buttons are not built by the presets. CreateArrowFront
 * and CreateArrowBack create them on demand, put them at the start or end of RootLayout, and
 * register them under "1-1" and "1-3", the keys the touch presets reserve with null. Destroy
 * clears the references after the base cleanup.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// It is a parent class of various ScrollBarPreset classes.
    /// </summary>
    public class ScrollBarPreset : PresetBase
    {
        /// <summary>
        /// Both arrow methods read Direction to choose each arrow's rotation and name, so it must
        /// be set before they are called.
        /// </summary>
        internal ScrollBar.DirectionType Direction = ScrollBar.DirectionType.Horizontal;
        internal Layout RootLayout = null;
        internal Bar Background = null;
        internal Bar Scroll = null;
        internal FrameImageBox ArrowFront = null;
        internal FrameImageBox ArrowBack = null;
        /// <summary>
        /// Destroy does not reset this flag or Direction.
        /// </summary>
        internal bool IsTouchable = false;

        /// <summary>
        /// A constructor to create a new instance of <see cref="ScrollBarPreset"/>.
        /// </summary>
        public ScrollBarPreset()
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        internal override void Destroy()
        {
            base.Destroy();
            this.RootLayout = null;
            Background = null;
            Scroll = null;
            ArrowFront = null;
            ArrowBack = null;
        }

        /// <summary>
        /// Needs RootLayout to be set, so call it only after a subclass constructor has run. A
        /// second call adds another arrow to the layout and overwrites the field. A horizontal
        /// front arrow keeps the image's own orientation and is named "ArrowL". A vertical one is
        /// turned 90 degrees and named "ArrowU".
        /// </summary>
        internal void CreateArrowFront()
        {
            ArrowFront = new FrameImageBox() { UnitSizeWidth = 4, UnitSizeHeight = 4, FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s"), PressedStateEnabled = true };
            // Turns on Touch and Tap input for the arrow button.
            ArrowFront.InputEnabler["Touch"] = true;
            ArrowFront.InputEnabler["Tap"] = true;
            ArrowFront.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
            this.RootLayout.AddToFirst(ArrowFront);

            if (Direction == ScrollBar.DirectionType.Horizontal)
            {
                AddToElementTree("1-1", ArrowFront, "ArrowL");
            }
            else
            {
                ArrowFront.Orientation = new Rotation(new Radian(new Degree(90.0f)), Vector3.ZAxis);
                AddToElementTree("1-1", ArrowFront, "ArrowU");
            }
        }

        /// <summary>
        /// Appends the arrow after the track. Because both arrows share one image folder, the
        /// rotations below point them away from the front arrow: 180 degrees for horizontal
        /// ("ArrowR") and 270 for vertical ("ArrowD"), against 0 and 90 at the front.
        /// </summary>
        internal void CreateArrowBack()
        {
            ArrowBack = new FrameImageBox() { UnitSizeWidth = 4, UnitSizeHeight = 4, FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s"), PressedStateEnabled = true };
            ArrowBack.InputEnabler["Touch"] = true;
            ArrowBack.InputEnabler["Tap"] = true;
            ArrowBack.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
            this.RootLayout.Add(ArrowBack);

            if (Direction == ScrollBar.DirectionType.Horizontal)
            {
                ArrowBack.Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis);
                AddToElementTree("1-3", ArrowBack, "ArrowR");
            }
            else
            {
                ArrowBack.Orientation = new Rotation(new Radian(new Degree(270.0f)), Vector3.ZAxis);
                AddToElementTree("1-3", ArrowBack, "ArrowD");
            }
        }
    }
}
