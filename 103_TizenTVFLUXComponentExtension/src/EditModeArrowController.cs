using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// NListControllerView will contain and handle this class instance, as a class field member.
    /// This class manages moving arrow indicators, in EditMode Item moving context.
    /// This class also handles pressed feedbacks from two arrows, and emits the special signal to NListControllerView,
    /// to trigger the item move.
    /// internal
    /// </summary>
    internal class EditModeArrowController : IDisposable
    {
        // Members
        Component editArrowPrev = null;
        Component editArrowNext = null;
        bool isDefaultEditArrowPrev = false;
        bool isDefaultEditArrowNext = false;
        Key key = null;

        /// <summary>
        /// This class has default key arrow ui, and app can set various arrow ui Component instances. Here are properties.
        /// For application, please use it in Initilalization body.
        /// </summary>
        public Component EditModeArrowNext
        {
            get
            {
                // The getter never returns null, because reading it lazily creates a default arrow
                // that this class owns and disposes.
                if (editArrowNext == null)
                {
                    editArrowNext = CreateDefaultArrow(ArrowDirection.Right);
                    isDefaultEditArrowNext = true;
                }
                return editArrowNext;
            }
            // Assigning either arrow, null included, ends ownership: an app-supplied arrow is
            // never disposed here, and only a default created by the getter is disposed when
            // replaced.
            set
            {
                if (editArrowNext != null)
                {
                    if (isDefaultEditArrowNext)
                        editArrowNext.Dispose();
                }
                isDefaultEditArrowNext = false;
                editArrowNext = value;
            }
        }

        /// <summary>
        /// This class has default key arrow ui, and app can set various arrow ui Component instances. Here are properties.
        /// For application, please use it in Initilalization body.
        /// </summary>
        public Component EditModeArrowPrev
        {
            get
            {
                if (editArrowPrev == null)
                {
                    editArrowPrev = CreateDefaultArrow(ArrowDirection.Left);
                    isDefaultEditArrowPrev = true;
                }
                return editArrowPrev;
            }
            set
            {
                if (editArrowPrev != null)
                {
                    if (isDefaultEditArrowPrev)
                        editArrowPrev.Dispose();
                }

                isDefaultEditArrowPrev = false;
                editArrowPrev = value;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (editArrowNext != null)
            {
                if (isDefaultEditArrowNext)
                    editArrowNext.Dispose();
            }
            if (editArrowPrev != null)
            {
                if (isDefaultEditArrowPrev)
                    editArrowPrev.Dispose();
            }
            editArrowNext = null;
            editArrowPrev = null;
            if (key != null)
            {
                key.Dispose();
                key = null;
            }
        }

        /// <summary>
        /// View will set internally, before the whole initialization sequence.
        /// internal
        /// </summary>
        internal UIDirection UIDirection { get; set; } = UIDirection.LTR;

        /// <summary>
        /// app can configure the range of index to apploy the moving animation
        /// </summary>
        public int EditItemRangeStart { get; set; } = 0;

        /// <summary>
        /// app can configure the range of index to apploy the moving animation
        /// </summary>
        public int EditItemRangeEnd { get; set; } = 0;

        /// <summary>
        /// app can configure the edit mode item gap from the NList Component, default is 12DP. internal
        /// </summary>
        public int EditModeFocusedItemUnitGap { get; set; } = 12;

        /// <summary>
        /// app can configure the edit mode indicator gap from the NList Component, default is 0DP. internal
        /// </summary>
        public int EditModeIndicatorUnitGap { get; set; } = 0;

        // Attach
        /// <summary>
        /// Reveal Arrows
        /// </summary>
        /// <param name="focusedComp"></param>
        /// <param name="focusedLinearIndex"></param>
        public void AttachArrows(Component focusedComp, int focusedLinearIndex)
        {
            if (focusedComp == null)
                return;
            FluxExLogger.DebugP("Comp id [%d1] focusedLinearIndex [%d2]", focusedComp.ID, focusedLinearIndex);
            RePositionArrows(focusedComp, focusedLinearIndex);

            // Each call adds another Execute handler, so attaching twice without DetachArrows
            // makes one tap feed the key twice.
            EditModeArrowPrev.InputEnabler["Touch"] = true;
            EditModeArrowPrev.InputEnabler["Tap"] = true;
            EditModeArrowPrev.Execute += EditArrowPrev_Execute;

            EditModeArrowNext.InputEnabler["Touch"] = true;
            EditModeArrowNext.InputEnabler["Tap"] = true;
            EditModeArrowNext.Execute += EditModeArrowNext_Execute;
        }

        /// <summary>
        /// event for the item position change (maybe item size update.)
        /// </summary>
        /// <param name="focusedComp"></param>
        /// <param name="focusedLinearIndex"></param>
        public void RePositionArrows(Component focusedComp, int focusedLinearIndex)
        {
            // Unparent first so the arrows move off the previously focused item before attaching
            // to the new one.
            EditModeArrowPrev.Unparent();
            EditModeArrowNext.Unparent();
            focusedComp.Attach(EditModeArrowPrev);
            focusedComp.Attach(EditModeArrowNext);
            // The gap is in DP units and converted to pixels, so with the default of 0 the arrows
            // sit flush against the item's edges.
            int iGap = DisplayMetrics.Instance.UnitToPixel(EditModeIndicatorUnitGap);
            // Positions are relative to the focused item: for example, a 6-pixel arrow with a gap
            // of 0 sits at X = -6, just left of the item.
            EditModeArrowPrev.PositionX = -EditModeArrowPrev.SizeWidth - iGap;
            // Vertically centred: a 100-pixel item with a 6-pixel arrow gives Y = (100 - 6) / 2 =
            // 47.
            EditModeArrowPrev.PositionY = (focusedComp.SizeHeight - EditModeArrowPrev.SizeHeight) / 2.0f;

            EditModeArrowNext.PositionX = focusedComp.SizeWidth + iGap;
            EditModeArrowNext.PositionY = (focusedComp.SizeHeight - EditModeArrowNext.SizeHeight) / 2.0f;
            FluxExLogger.DebugP("Comp ID [%d1] Comp Size [%d2,%d3] EditModeArrowPrev position [%f1,%f2]", d1: focusedComp.ID, d2: (int)focusedComp.SizeWidth, d3: (int)focusedComp.SizeHeight, f1: EditModeArrowPrev.PositionX, f2: EditModeArrowPrev.PositionY);
            // Visibility is recomputed on every reposition because the focused index may have
            // moved to an end of the range.
            UpdateVisiblity(focusedLinearIndex);
        }

        /// <summary>
        /// Feed Left, Right Key directly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditArrowPrev_Execute(object sender, Component.ExecuteEventArgs e)
        {
            FeedKeyEvent("Left");
        }

        private void EditModeArrowNext_Execute(object sender, Component.ExecuteEventArgs e)
        {
            FeedKeyEvent("Right");
        }

        /// <summary>
        /// A single Key object is reused for every tap and is disposed in Dispose; only a Down
        /// state is fed, never an Up.
        /// </summary>
        private void FeedKeyEvent(string keyPressedName)
        {
            if (key == null)
            {
                key = new Key();
            }
            key.KeyPressedName = keyPressedName;
            key.State = Key.StateType.Down;
            // The tap becomes an ordinary direction key, so the list moves the item through its
            // usual key handling.
            Window.Instance.FeedKey(key);
        }

        // Detach
        /// <summary>
        /// Detach Arrows
        /// </summary>
        public void DetachArrows()
        {
            // These checks never fail, since the getters create defaults; detaching before any
            // attach creates both default arrows.
            if (EditModeArrowPrev != null)
            {
                EditModeArrowPrev.Unparent();
                EditModeArrowPrev.InputEnabler["Touch"] = false;
                EditModeArrowPrev.InputEnabler["Tap"] = false;
                EditModeArrowPrev.Execute -= EditArrowPrev_Execute;
            }

            if (EditModeArrowNext != null)
            {
                EditModeArrowNext.Unparent();
                EditModeArrowNext.InputEnabler["Touch"] = false;
                EditModeArrowNext.InputEnabler["Tap"] = false;
                EditModeArrowNext.Execute -= EditModeArrowNext_Execute;
            }
        }

        /// <summary>
        /// update ouside arrow Indicator instances visiblities
        /// </summary>
        /// <param name="linearIndex">focused module index</param>
        public void UpdateVisiblity(int linearIndex)
        {
            Component editArrowLeft, editArrowRight;
            // In right-to-left layouts the next arrow is on the left side, so the range checks
            // below apply to screen sides, not to prev and next.
            if (UIDirection == UIDirection.LTR)
            {
                editArrowLeft = EditModeArrowPrev;
                editArrowRight = EditModeArrowNext;
            }
            else
            {
                editArrowLeft = EditModeArrowNext;
                editArrowRight = EditModeArrowPrev;
            }

            if (editArrowLeft != null)
            {
                // Both range ends are inclusive: at EditItemRangeStart the left arrow hides, and
                // at EditItemRangeEnd the right arrow hides. With both defaults at 0, both arrows
                // stay hidden unless the range is set.
                if (linearIndex <= EditItemRangeStart)
                {
                    editArrowLeft.Hide();
                }
                else
                {
                    editArrowLeft.Show();
                }
            }

            if (editArrowRight != null)
            {
                if (linearIndex >= EditItemRangeEnd)
                {
                    editArrowRight.Hide();

                }
                else
                {
                    editArrowRight.Show();
                }
            }
        }

        enum ArrowDirection
        {
            Left,
            Right,
            Up,
            Down
        }

        /// <summary>
        /// UIConfig arrow creation from the common "i_icon_arrow_s" resource
        /// </summary>
        /// <param name="arrowDirection">arrow direction</param>
        /// <returns></returns>
        private FrameImageBox CreateDefaultArrow(ArrowDirection arrowDirection)
        {
            FrameImageBox editArrow = new FrameImageBox()
            {
                Name = "MovingArrow" + arrowDirection.ToString(),
                UnitSizeWidth = 6 /* DP */,
                UnitSizeHeight = 6 /* DP */,
                FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s"),
                BackgroundColor = Color.Transparent,
                LoopCount = -1
            };
            editArrow.ThemeColor["PlaneColorInternal"].ColorPreset = "CP_Internal_TransparentPressedBG";
            StateUtility.UpdatePressedOpacityValue(editArrow, Constant.OPACITY_PRESSED);
            if (arrowDirection == ArrowDirection.Left)
            {
                // One arrow resource serves every direction; only the Z rotation differs, with 0
                // degrees for left and 180 for right.
                editArrow.Orientation = new Rotation(new Radian(new Degree(0.0f)), PositionAxis.Z);
            }
            else if (arrowDirection == ArrowDirection.Right)
            {
                editArrow.Orientation = new Rotation(new Radian(new Degree(180.0f)), PositionAxis.Z);
            }
            else if (arrowDirection == ArrowDirection.Up)
            {
                editArrow.Orientation = new Rotation(new Radian(new Degree(90.0f)), PositionAxis.Z);
            }
            else if (arrowDirection == ArrowDirection.Down)
            {
                editArrow.Orientation = new Rotation(new Radian(new Degree(270.0f)), PositionAxis.Z);
            }
            // Showing the last frame makes the looping frame animation open on its final image.
            editArrow.CurrentFrameIndex = editArrow.LastFrameIndex;
            return editArrow;
        }
    }
}
