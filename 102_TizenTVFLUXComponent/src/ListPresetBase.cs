/*
 * Shared base for the list and grid presets. It holds the element references that each preset
 * fills in: the root layout, the main and clip roots, the scrollable list, two scroll shadows and
 * a scroll bar. It also holds the hooks a preset overrides. CreateScrollBar, OnCreateGroupDivider
 * and OnCreateItemDivider do nothing or return null here, and the subclasses replace them with
 * orientation-specific versions. The class also builds group title text boxes and direction
 * arrows.
 */
using System.Collections.Generic;

using Tizen.NUI;
using Tizen.NUI.Xaml;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PresetBase class used by ListLayout Components.
    /// </summary>
    public class ListPresetBase : PresetBase
    {
        internal Layout RootLayout;
        internal ComponentBase MainRoot;
        internal ComponentBase ClipRoot;

        internal ScrollableBase List;
        internal ScrollShadow ScrollShadow1;
        internal ScrollShadow ScrollShadow2;
        internal ScrollBar ScrollBar;
        /// <summary>
        /// False unless a preset sets it; PGridH01 and PListH01 set it in Mouse pointing mode.
        /// </summary>
        internal bool MouseArrowEnabled = false;
        /// <summary>
        /// Runs base.Destroy first and then clears every element reference.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            // Elements
            RootLayout = null;
            MainRoot = null;
            ClipRoot = null;
            List = null;
            ScrollShadow1 = null;
            ScrollShadow2 = null;
            ScrollBar = null;
        }

        /// <summary>
        /// Returns a new, unregistered text box on each call; its 6-unit height matches
        /// GroupTitleHeight.
        /// </summary>
        internal TextBox OnCreateGroupTitle()
        {
            TextBox groupTitle = new TextBox("C_TextBoxSingleLine_01")
            {
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T28,
                ThemeTextColorChip = "CC_Basic170",
                TextWeight = "QuavilorOneUI_500",
                UnitSizeWidth = 20,
                UnitSizeHeight = 6,
            };
            groupTitle.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            return groupTitle;
        }

        /// <summary>
        /// When the 'ListLayout.SwitchPreset()' called, the ScrollBar should be re-created with the specific ScrollBar control by checking whether scrollbar can be touched or not.
        /// </summary>
        /// <param name="touchable">The value whether the ScrollBar can be touched or not.</param>
        internal virtual void CreateScrollBar(bool touchable)
        {
        }
        /// <summary>
        /// Returns null here; the grid and list presets override this to return a Divider sized for
        /// their orientation.
        /// </summary>
        internal virtual Divider OnCreateGroupDivider(int groupIndex)
        {
            return null;
        }

        internal virtual Divider OnCreateItemDivider(int groupIndex)
        {
            return null;
        }

        /// <summary>
        /// <value lang="en">Create a FrameImageBox with moving arrow.</value>
        /// </summary>
        internal FrameImageBox CreateMovingArrow(string direction)
        {
            // Left uses the image as is, while Right, Up and Down rotate it about Z by 180, 90 and
            // 270 degrees. Any other string also leaves it unrotated. The name becomes, for
            // example, MovingArrowUp.
            FrameImageBox imgArrow = new FrameImageBox()
            {
                Name = "MovingArrow" + direction,
                UnitSizeWidth = 6,
                UnitSizeHeight = 6,
                FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s"),
                BackgroundColor = Color.Transparent,
            };

            if (direction == "Left")
            {
                // Do nothing
            }
            else if (direction == "Right")
            {
                imgArrow.Orientation = new Rotation(new Radian(new Degree(180f)), Tizen.NUI.PositionAxis.Z);
            }
            else if (direction == "Up")
            {
                imgArrow.Orientation = new Rotation(new Radian(new Degree(90f)), Tizen.NUI.PositionAxis.Z);
            }
            else if (direction == "Down")
            {
                imgArrow.Orientation = new Rotation(new Radian(new Degree(270f)), Tizen.NUI.PositionAxis.Z);
            }

            // Starts the arrow on its last frame.
            imgArrow.CurrentFrameIndex = imgArrow.LastFrameIndex;

            return imgArrow;
        }
        
        /// <summary>
        /// Six units, the same as the height OnCreateGroupTitle gives its text box; subclasses may
        /// override it.
        /// </summary>
        internal virtual int GroupTitleHeight
        {
            get => 6;
        }


    }
}
