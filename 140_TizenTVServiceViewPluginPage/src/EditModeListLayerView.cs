/*
 * Drives a TV app-list layer where the user can open a per-tile menu or drag a tile to a new slot
 * with the remote. Key presses come in through OnLayerKeyEvent. Return is timed by a long-press
 * timer: holding it opens the focused tile's menu, and a short press clicks the tile. Left and
 * Right move the tile while edit mode is on. Return commits the move through FinishMoveMode, and
 * Back, Home or Exit restore the tile through CancelMoveMode. Both paths converge in
 * OnMoveModeFinished. The flow shares the CurrentState flags, the lastFocus indices, the single
 * live menu and three timers, and it dims neighbouring tiles by distance and speaks each step
 * through TTS.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Text;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.TV.Service.ViewPlugin.Common.MoveModeState;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Layer view for the "applist" layer that adds menu mode and move (edit) mode on top of the
    /// common list layer.
    /// </summary>
    internal class EditModeListLayerView : CommonListLayerView
    {
        /// <summary>
        /// Layer type string returned by GetLayerType.
        /// </summary>
        public static readonly string TYPE = "applist";
        /// <summary>
        /// Menu currently on screen, or null. At most one exists: ShowMenu disposes the old one
        /// before creating another, and HideMenu disposes it and clears the field.
        /// </summary>
        private LauncherMenu menu;
        /// <summary>
        /// Timeout for move mode, 3000 ms. It is started only when the move was requested with
        /// useTimeout and the state is moving; when it fires, the move is cancelled.
        /// </summary>
        private Timer moveFinishTimer = new Timer(3000);
        /// <summary>
        /// Long-press detector for Return, 1000 ms. If Return is still held when it fires, the menu
        /// opens; releasing Return earlier stops it and counts as a click.
        /// </summary>
        private Timer longPressTimer = new Timer(1000);
        /// <summary>
        /// 1 ms timer used by CancelMoveMode, when animation is supported, to run
        /// OnMoveModeFinished on a later tick instead of inside the cancel call.
        /// </summary>
        private Timer editmodeTimer = new Timer(1);
        /// <summary>
        /// Looping breathing animation applied to the moving tile. It is stopped and cleared on
        /// every start, finish and cancel of move mode.
        /// </summary>
        private FluxAnimation moveModeLoopingAni = null;
        /// <summary>
        /// True between a Return key-down that started the long-press timer and either the key-up
        /// or the timer tick, whichever comes first.
        /// </summary>
        private bool returnKeyPressed = false;
        /// <summary>
        /// Set by RequestMove. Cleared only by StopMoveFinishTimer when the timer was actually
        /// running, so the timeout covers a move only until the first Left/Right step.
        /// </summary>
        private bool useMoveTimeout = false;
        /// <summary>
        /// Focus position captured by CancelMoveMode after the tile is put back. The editmodeTimer
        /// tick reads it to finish the cancel.
        /// </summary>
        private (int, int) editmodeCancelPosition = (-1, -1);
        /// <summary>
        /// Compared in StartMoveMode to pick the "added to home" announcement, and reset to (-1,
        /// -1) in OnMoveModeFinished.
        /// </summary>
        private (int, int) insertedPosition = (-1, -1);

        protected override bool ListMotionEnable => true;

        /// <summary>
        /// Builds the looping animation and wires the three timer handlers. No timer is started
        /// here; they run only when the key and move logic start them.
        /// </summary>
        public EditModeListLayerView(MultiLayerViewModel vm)
            : base(vm, null)
        {
            tag = "LayerEdit";
            // Total length of 2000 ms matches the two 1000 ms keyframes added in StartMoveMode, so
            // one loop is one full bob.
            moveModeLoopingAni = new FluxAnimation(2000);
            moveModeLoopingAni.Looping = true;
            // StopFinal makes a stop leave the properties at their end values. The last keyframe
            // ends at the original UnitPositionY, so a stopped tile comes to rest where it
            // started.
            moveModeLoopingAni.EndAction = Animation.EndActions.StopFinal;
            moveModeLoopingAni.DefaultAlphaFunction = VPGUIConfig.ALPHAFUNCTION_FLUX_BREATH_IN;

            // Move-mode timeout: cancels the move, which puts the tile back. Returning false keeps
            // the timer from repeating.
            moveFinishTimer.Tick += (object source, Timer.TickEventArgs args) => {
                FSLogger.Debug("Tick in moveFinishTimer");
                CancelMoveMode();
                return false;
            };
            // Deferred finish of a cancel, using the position stored in editmodeCancelPosition. It
            // returns false so it fires once.
            editmodeTimer.Tick += (object source, Timer.TickEventArgs args) => {
                FSLogger.Debug("Tick in editmodeTimer");
                OnMoveModeFinished(editmodeCancelPosition.Item1, editmodeCancelPosition.Item2, MoveMode.Origin);
                return false;
            };
            // Long-press path for Return. Nothing happens if the key was already released, because
            // CheckKeyUpEvent clears returnKeyPressed. Otherwise the focused tile's menu is opened
            // and focused, and a tile with no menu falls back to a normal click.
            longPressTimer.Tick += (object source, Timer.TickEventArgs args) => {
                FSLogger.Debug("Tick in longPressTimer (Return key)");
                if (returnKeyPressed)
                {
                    returnKeyPressed = false;
                    // Focus is read at tick time, so the tile focused after the one-second hold is
                    // the one that gets the menu.
                    baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                    TileViewModel tileViewModel = vm.GetTileViewModel(groupIndex, itemIndex);
                    if (RequestMenu(tileViewModel?.Tile))
                    {
                        FocusToMenu();
                    }
                    else
                    {
                        OnItemClick();
                    }
                }
                return false;
            };
        }

        /// <summary>
        /// Factory for this layer type. The description argument is not used to build the view.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.Debug("Alloc");
            return new EditModeListLayerView(vm);
        }

        /// <summary>
        /// Creates the base list and then reroutes input. The base click handler is detached, and
        /// key events go to OnLayerKeyEvent, which handles Return itself.
        /// </summary>
        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);
            // Without this detach, a Return press could also trigger the base click handling in
            // addition to the long-press and click logic here.
            baseList.ItemClickEvent -= OnItemClickEvent;
            baseList.KeyEvent += OnLayerKeyEvent;

            var EditArrowL = new FrameImageBox
            {
                Name = "EidtArrowLeft",
                UnitSize = new UnitSize(4, 4),
                FolderPath = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_icon_arrow_xs", ResourceUtility.ResourceSizes.size168x168)
            };
            // Shows the last frame of the arrow frame sequence as its resting image.
            EditArrowL.CurrentFrameIndex = EditArrowL.LastFrameIndex;

            var EditArrowR = new FrameImageBox
            {
                Name = "EditArrowRight",
                UnitSize = new UnitSize(4, 4),
                FolderPath = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_icon_arrow_xs", ResourceUtility.ResourceSizes.size168x168),
                Orientation = new Rotation(new Radian(new Degree(180)), PositionAxis.Z),
            };
            EditArrowR.CurrentFrameIndex = EditArrowR.LastFrameIndex;

            // The list shows these arrows beside the tile while edit mode is on.
            baseList.SetEditArrow(EditArrowL, EditArrowR);
        }

        /// <summary>
        /// Detaches the key handler, then disposes the timers and the animation, and only then
        /// calls the base teardown. Disposing first means a pending tick cannot act on a destroyed
        /// list.
        /// </summary>
        public override void OnDestroy()
        {
            if (baseList != null)
            {
                baseList.KeyEvent -= OnLayerKeyEvent;
            }
            EraseUtil.DisposeAndEraseTimer(ref moveFinishTimer);
            EraseUtil.DisposeAndEraseTimer(ref longPressTimer);
            EraseUtil.DisposeAndEraseTimer(ref editmodeTimer);
            EraseUtil.DisposeAndEraseAni(ref moveModeLoopingAni);

            base.OnDestroy();
        }

        /// <summary>
        /// An active move is cancelled first so the tile is back in its original slot before the
        /// base rebuilds focus and views.
        /// </summary>
        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            if (baseList.EditModeEnabled)
            {
                CancelMoveMode();
            }
            base.ResetViews(needDefaultFocus, defaultFocus);
        }

        /// <summary>
        /// Called to resume a pending move. It returns true and enters move mode when the view
        /// model holds a moving tile. When not yet in edit mode, the last-focus indices are first
        /// set to the moving tile's position so that focus lands on it. With no moving tile, an
        /// open menu is closed without popping focus, but only when the focused layer count differs
        /// from this layer's count.
        /// </summary>
        public bool TryStartMoveMode(int focusedLayerCount)
        {
            if (vm.IsExistMovingTile())
            {
                if (!baseList.EditModeEnabled)
                {
                    var position = vm.GetMovingPosition(true);
                    lastFocusGroupIndex = position.Group;
                    lastFocusItemIndex = position.Item;
                }
                TrySetFocus(false, -1);
                StartMoveMode();
                return true;
            }
            else
            {
                if (focusedLayerCount != layerCount)
                {
                    CancelMenuMode(false);
                }
                return false;
            }
        }

        /// <summary>
        /// Focuses the tile without animation, shows its menu and enters menu mode. It returns
        /// false when the tile is null, focus cannot be set, or the tile has no menu items.
        /// </summary>
        public override bool RequestMenu(Tile tile)
        {
            FSLogger.Debug("RequestMenu tile = " + tile?.ID);

            if (tile != null && SetFocus(false, tile, false))
            {
                if (ShowFocusedItemMenu())
                {
                    StartMenuMode();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Idempotent entry into menu mode. It turns off long-press motion on the list, asks for
        /// the dim overlay, and makes only tiles that have a menu focusable.
        /// </summary>
        private void StartMenuMode()
        {
            if (CurrentState.MenuDisplayed is false)
            {
                CurrentState.MenuDisplayed = true;
                baseList.LongPressMotionEnabled = false;

                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ToggleDim, new ViewEventArgs("Dim", "On"));

                SetMenuModeRange(true);
            }
        }

        /// <summary>
        /// Leaves menu mode, undoing StartMenuMode in the same list. The return value tells whether
        /// menu mode was active, which lets the key handler close the menu before it tries to
        /// cancel a move.
        /// </summary>
        private bool CancelMenuMode(bool popFocus)
        {
            if (CurrentState.MenuDisplayed)
            {
                baseList.LongPressMotionEnabled = true;
                SetMenuModeRange(false);
                SetDimState(false);
                // The flag is cleared before PopFocus and the dim-off event are sent, so handlers
                // reached from those events already see menu mode as off.
                CurrentState.MenuDisplayed = false;

                if (popFocus)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.PopFocus, null);
                }

                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ToggleDim, new ViewEventArgs("Dim", "Off"));
                HideMenu();
                UnSelected();
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Clears the Selected mark on every loaded tile view; tiles that are not loaded are
        /// skipped. Each deselected tile also gets OnUnfocused, except the one at lastFocus, which
        /// keeps its focused look.
        /// </summary>
        private void UnSelected()
        {
            for (int groupIndex = 0; groupIndex < bridge.GetGroupCount(); groupIndex++)
            {
                for (int itemIndex = 0; itemIndex < bridge.GetItemCount(groupIndex); itemIndex++)
                {
                    if (baseList.GetLoadedItemView(groupIndex, itemIndex) is TileView itemView)
                    {
                        if (itemView.Selected)
                        {
                            itemView.Selected = false;
                            if (groupIndex != lastFocusGroupIndex || itemIndex != lastFocusItemIndex)
                            {
                                itemView.OnUnfocused(null, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hiding the layer closes the menu, popping focus, and cancels any move so the tile goes
        /// back to its original slot.
        /// </summary>
        public override void OnHide()
        {
            CancelMenuMode(true);
            CancelMoveMode();
            base.OnHide();
        }

        /// <summary>
        /// Moves focus from the list into the open menu. It returns true whenever menu mode is on,
        /// even if no menu object exists, so Return and Down are consumed. When menu mode is off,
        /// any leftover menu is hidden and false lets the caller try other handling.
        /// </summary>
        private bool FocusToMenu()
        {
            if (CurrentState.MenuDisplayed)
            {
                if (menu != null)
                {
                    var tileItem = bridge.GetDataItem(lastFocusGroupIndex, lastFocusItemIndex);
                    if (tileItem != null)
                    {
                        if (baseList.GetLoadedItemView(lastFocusGroupIndex, lastFocusItemIndex) is TileView itemView)
                        {
                            // prevent dim out when menu focus in.
                            itemView.Selected = true;
                        }
                        menu.TrySetFocus();
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MenuChange, new MenuState(FocusType.MenuFocus, tileItem.Tile));
                    }
                }
                return true;
            }
            else
            {
                HideMenu();
                return false;
            }
        }

        /// <summary>
        /// Closes any menu, records the timeout choice and registers the tile as moving. Move mode
        /// starts now only if the layer is shown; otherwise TryStartMoveMode can start it later. It
        /// always returns true.
        /// </summary>
        public override bool RequestMove(Tile tile, bool useTimeout)
        {
            FSLogger.Info("RequestMove tile = " + tile?.ID);

            CancelMenuMode(true);
            useMoveTimeout = useTimeout;
            vm.AddMoveTile(tile);
            if (CurrentState.Shown)
            {
                StartMoveMode();
            }
            else
            {
                FSLogger.Debug("App is not shown, don't start move mode now");
            }

            return true;
        }

        /// <summary>
        /// Commits the move in edit mode. It stops the breathing animation and exits edit mode with
        /// true, then hands the final position to OnMoveModeFinished as Done. It returns false when
        /// edit mode was not on, so Return can fall through.
        /// </summary>
        internal bool FinishMoveMode()
        {
            FSLogger.Debug("EditModeEnabled = " + baseList.EditModeEnabled.ToString());

            if (baseList.EditModeEnabled)
            {
                moveModeLoopingAni.Stop();
                moveModeLoopingAni.Clear();

                baseList.EditModeExit(true);

                var movingPosition = vm.GetMovingPosition(false);
                // A null position means every moving tile disappeared during the move. The Done
                // and dim-off events are sent here, and the current focus is used as the finish
                // position.
                if (movingPosition == null)
                {
                    FSLogger.Debug("Moving tiles are all removed!");
                    baseList.GetFocusedItemIndex(out int focusGroupIndex, out int focusItemIndex);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ViewMoveMode, MoveMode.Done);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ToggleDim, new ViewEventArgs("Dim", "Off"));

                    movingPosition = new ListViewModel.Position(focusGroupIndex, focusItemIndex, -1);
                }
                OnMoveModeFinished(movingPosition.Group, movingPosition.Item, MoveMode.Done);
                baseList.RemindEnabled = true;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Puts the moving tile back by moving the item at the current focus to the moving tile's
        /// original index. Example: a tile that started at item 2 and is now focused at item 5
        /// becomes bridge.Move(group, 5, 2), and lastFocus becomes (group, 2). It returns false
        /// only when nothing is focused. An original index outside the focused group's item count
        /// skips the move but still returns true.
        /// </summary>
        private bool MoveOrigin()
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (groupIndex < 0 || itemIndex < 0)
            {
                FSLogger.Error("GetFocusedItemIndex - Not found");
                return false;
            }

            var position = vm.GetMovingPosition(true);
            if (position != null && position.Item >= 0 && position.Item < bridge.GetItemCount(groupIndex))
            {
                bridge.Move(position.Group, itemIndex, position.Item);
                lastFocusGroupIndex = groupIndex;
                lastFocusItemIndex = position.Item;
            }
            return true;
        }

        /// <summary>
        /// Cancels move mode. It exits edit mode with false, restores the tile through MoveOrigin
        /// and records the resulting focus. The finish then runs either at once or, when animation
        /// is supported, on the next editmodeTimer tick. It returns true only if edit mode was on.
        /// </summary>
        public override bool CancelMoveMode()
        {
            FSLogger.Debug("EditModeEnabled = " + baseList.EditModeEnabled.ToString());

            if (baseList.EditModeEnabled)
            {
                moveModeLoopingAni.Stop();
                moveModeLoopingAni.Clear();

                baseList.EditModeExit(false);

                if (MoveOrigin())
                {
                    baseList.GetFocusedItemIndex(out editmodeCancelPosition.Item1, out editmodeCancelPosition.Item2);
                    if (FSSystemProperty.IsAnimationSupport == false)
                    {
                        OnMoveModeFinished(editmodeCancelPosition.Item1, editmodeCancelPosition.Item2, MoveMode.Origin);
                    }
                    else
                    {
                        editmodeTimer.Start();
                    }
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Common end of a move, for both Done and Origin. The view model settles the tile and
        /// returns its final position. If none is returned, focus falls back to item 0 of the same
        /// group. Opacity is restored to full, focus and events are updated, the timeout is stopped
        /// and the result is spoken.
        /// </summary>
        private void OnMoveModeFinished(int groupIndex, int itemIndex, MoveMode moveMode)
        {
            FSLogger.Debug($"LauncherView.OnMoveModeFinished group={groupIndex} item={itemIndex} mode={moveMode}");
            var movePosition = vm.FinishMoving(groupIndex, itemIndex, moveMode);
            SetDimState(false);

            if (movePosition == null)
                movePosition = new ListViewModel.Position(groupIndex, 0, -1);
            MoveModeSetFocus(movePosition.Group, movePosition.Item);
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ViewMoveMode, moveMode);
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ToggleDim, new ViewEventArgs("Dim", "Off"));
            StopMoveFinishTimer();

            insertedPosition = (-1, -1);

            string text = moveMode == MoveMode.Done ? ResourceTts.Text(ResourceTts.TextType.MoveCompleted) : ResourceTts.Text(ResourceTts.TextType.MoveCanceled);
            TileViewModel tileViewModel = vm.GetTileViewModel(movePosition.Group, movePosition.Item);
            // The tile title is appended after a space. With no title, the text ends in a trailing
            // space.
            text = text + " " + tileViewModel?.Tile?.CurrentElement?.Title;
            TtsPlayer.Play(text, TtsPlayer.ContentPosition.RecognitionRequired);
        }

        /// <summary>
        /// While edit mode is on, a dim request only switches the layer background colour chip and
        /// the base dim is skipped. Otherwise the base dim is suppressed while the menu is
        /// displayed, and the background returns to its normal chip.
        /// </summary>
        internal override void SetDim(bool isDim)
        {
            if (baseList.EditModeEnabled & isDim)
            {
                layerListBackground.ThemeBackgroundColorChip = "CC_Dim50";
            }
            else
            {
                bool dim = isDim && CurrentState.MenuDisplayed == false;
                base.SetDim(dim);
                layerListBackground.ThemeBackgroundColorChip = "CC_BG200";
            }
        }

        /// <summary>
        /// Enters move mode for the moving tile. It does nothing when there is no moving position
        /// or edit mode is already on, so calling it twice is harmless. It limits the movable
        /// range, turns edit mode on, starts the breathing animation and optional timeout,
        /// announces the move and dims the neighbouring tiles.
        /// </summary>
        private void StartMoveMode()
        {
            var position = vm.GetMovingPosition(false);
            if (position == null || baseList.EditModeEnabled)
            {
                FSLogger.Debug("Can't start move mode, moving item is empty");
                return;
            }

            FSLogger.Debug($"StartMoveMode at groupIndex={position.Group} itemIndex={position.Item}");
            SetEditableRange(position.Group, position.Item);
            baseList.EditModeEnabled = true;
            baseList.RemindEnabled = false;

            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ViewMoveMode, MoveMode.Start);
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ToggleDim, new ViewEventArgs("Dim", "On"));

            moveModeLoopingAni.Stop();
            moveModeLoopingAni.Clear();
            var viewItem = baseList.GetLoadedItemView(position.Group, position.Item);
            if (viewItem != null)
            {
                // Keyframes run from 0 to 1000 ms, raising the tile 3 units, and from 1000 to 2000
                // ms, bringing it back to the Y value read here. With looping, the tile bobs every
                // 2 seconds.
                moveModeLoopingAni.AnimateTo(viewItem, "UnitPositionY", viewItem.UnitPositionY - 3, 0, 1000, VPGUIConfig.ALPHAFUNCTION_FLUX_BREATH_IN);
                moveModeLoopingAni.AnimateTo(viewItem, "UnitPositionY", viewItem.UnitPositionY, 1000, 2000, VPGUIConfig.ALPHAFUNCTION_FLUX_BREATH_IN);
                moveModeLoopingAni.Play();
            }

            StartMoveFinishTimer();

            TileViewModel tileViewModel = vm.GetTileViewModel(position.Group, position.Item);
            string title = tileViewModel?.Tile?.CurrentElement?.Title;
            string text;
            if (insertedPosition.Item1 == position.Group && insertedPosition.Item2 == position.Item)
            {
                // The add-to-home announcement format takes the title twice, so it is passed
                // twice.
                text = string.Format(ResourceTts.Text(ResourceTts.TextType.EnterMoveModeByAddToHome), title, title); // item information
            }
            else
            {
                text = string.Format(ResourceTts.Text(ResourceTts.TextType.EnterMoveModeByMove), title); // item information
            }
            TtsPlayer.Play(text, TtsPlayer.ContentPosition.RecognitionRequired);

            DimListOnMove(position.Group, position.Item);
        }

        private void MoveModeSetFocus(int group, int item)
        {
            TileViewModel tileViewModel = vm.GetTileViewModel(group, item);
            SetFocus(false, tileViewModel?.Tile, true);
        }

        /// <summary>
        /// Computes the slots the moving tile may occupy in the group by skipping fixed-position
        /// tiles at both ends. Example: with 6 items where items 0, 1 and 5 are fixed, start is 2
        /// and end is 4. Each scan stops at the first non-fixed tile. The trailing scan also stops
        /// at a "MultiTileView" tile even if it is fixed. With an empty group the range is 0 to -1.
        /// </summary>
        private void SetEditableRange(int group, int item)
        {
            int count = bridge.GetItemCount(group);
            int start = 0; // start index
            int end = count - 1; // last index
            for (int i = 0; i < count; i++)
            {
                var viewModel = bridge.GetDataItem(group, i);
                if (viewModel?.CurrentElement?.FixedPosition == true)
                {
                    start = i + 1; // next of fixed item
                }
                else
                {
                    break;
                }
            }
            for (int i = count - 1; i >= 0; i--)
            {
                TileViewModel tileViewModel = bridge.GetDataItem(group, i);
                FSLogger.Debug($"Tile = {tileViewModel?.Tile?.ID}, FixedPosition  = {tileViewModel?.CurrentElement?.FixedPosition}");
                if (tileViewModel?.Type != "MultiTileView" && tileViewModel?.CurrentElement?.FixedPosition == true)
                {
                    end = i - 1;
                }
                else
                {
                    break;
                }
            }
            FSLogger.Debug($"count={count} ->group = {group}, start={start}, end={end}");
            baseList.SetEditableRange(group, start, end);
        }

        /// <summary>
        /// The timeout runs only for moves requested with useTimeout while the state is moving.
        /// </summary>
        private void StartMoveFinishTimer()
        {
            if (CurrentState.MovingState && useMoveTimeout)
            {
                FSLogger.Debug("Starting moveFinishTimer");
                moveFinishTimer.Start();
            }
        }
        internal override string GetLayerType()
        {
            return TYPE;
        }

        /// <summary>
        /// Stops the timeout if it is running and then disables it for the rest of this move. A
        /// later StartMoveFinishTimer will not restart it until RequestMove sets useMoveTimeout
        /// again.
        /// </summary>
        private void StopMoveFinishTimer()
        {
            if (moveFinishTimer.IsRunning())
            {
                FSLogger.Debug("Stop moveFinishTimer");
                moveFinishTimer.Stop();
                useMoveTimeout = false;
            }
        }

        /// <summary>
        /// Sets one opacity on every loaded tile view: 0.4 when dimming and 1.0 when restoring.
        /// Callers use false to undo the per-distance dimming of move and menu mode.
        /// </summary>
        internal void SetDimState(bool dim)
        {
            float opacity = dim ? 0.4f : 1.0f;
            for (int groupIndex = 0; groupIndex < bridge.GetGroupCount(); groupIndex++)
            {
                for (int itemIndex = 0; itemIndex < bridge.GetItemCount(groupIndex); itemIndex++)
                {
                    var item = baseList.GetLoadedItemView(groupIndex, itemIndex);
                    if (item != null)
                    {
                        item.Opacity = opacity;
                    }
                }
            }
        }

        /// <summary>
        /// Fades tiles by their distance from the moving tile. In its group, with the tile at 3,
        /// items 0 to 3 get 0.4, 0.6, 0.8 and 1.0, and items 4, 5 and so on get 0.8, 0.6 and so on,
        /// down to a floor of 0.1. Tiles in other groups get 0.1. Only loaded views are changed.
        /// </summary>
        public void DimListOnMove(int focusGroupIndex, int focusItemIndex)
        {
            for (int groupIndex = 0; groupIndex < bridge.GetGroupCount(); groupIndex++)
            {
                if (groupIndex == focusGroupIndex)
                {
                    for (int itemIndex = 0; itemIndex <= focusItemIndex; itemIndex++)
                    {
                        var item = baseList.GetLoadedItemView(groupIndex, itemIndex);
                        if (item != null)
                        {
                            item.Opacity = DimItemByDistance(focusItemIndex - itemIndex);
                        }
                    }
                    for (int itemIndex = focusItemIndex + 1; itemIndex < bridge.GetItemCount(groupIndex); itemIndex++)
                    {
                        var item = baseList.GetLoadedItemView(groupIndex, itemIndex);
                        if (item != null)
                        {
                            item.Opacity = DimItemByDistance(itemIndex - focusItemIndex);
                        }
                    }
                }
                else
                {
                    for (int itemIndex = 0; itemIndex < bridge.GetItemCount(groupIndex); itemIndex++)
                    {
                        var item = baseList.GetLoadedItemView(groupIndex, itemIndex);
                        if (item != null)
                        {
                            item.Opacity = 0.1f; // 90%
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opacity falls by 0.2 per step of distance and is floored at 0.1. Distance 0 gives 1.0
        /// and distance 2 gives 0.6. At distance 5 the formula reaches 0, so 0.1 is used. Callers
        /// pass non-negative distances.
        /// </summary>
        private static float DimItemByDistance(int distance)
        {
            return 1 - (distance * 0.2f) <= 0 ? 0.1f : 1 - (distance * 0.2f);
        }

        /// <summary>
        /// Key handler for the list. Only key-down events go through the switch, and returning true
        /// consumes the key. Menu mode and move mode swallow navigation the list would otherwise
        /// handle. Return tries the menu first, then finishing a move, then the long-press logic.
        /// Back, Home and Exit close the menu first, then cancel a move. Any other key is swallowed
        /// while edit mode is on.
        /// </summary>
        private bool OnLayerKeyEvent(object source, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.Debug("keyname = " + e.Key.KeyPressedName);
                switch (e.Key.KeyPressedName)
                {
                    case "Right":
                        // Forward means a higher item index. Right is forward in left-to-right
                        // layouts and backward in right-to-left ones, and Left is the reverse.
                        if (CurrentState.MenuDisplayed || AppsKeyProcessing(e.Key.KeyPressedName, !(SystemProperty.Instance.UIDirection == UIDirection.RightToLeft)))
                        {
                            return true;
                        }
                        break;
                    case "Left":
                        if (CurrentState.MenuDisplayed || AppsKeyProcessing(e.Key.KeyPressedName, SystemProperty.Instance.UIDirection == UIDirection.RightToLeft))
                        {
                            return true;
                        }
                        break;
                    case "Return":
                        if (FocusToMenu() || FinishMoveMode())
                        {
                            return true;
                        }
                        else
                            return ProcessKeyReturn();
                    case "XF86Home":
                    case "XF86Back":
                    case "XF86Exit":
                        if (CancelMenuMode(true) || CancelMoveMode())
                        {
                            return true;
                        }
                        break;
                    case "Down":
                        if (FocusToMenu() || CurrentState.MovingState)
                            return true;
                        break;
                    case "Up":
                        if (CurrentState.MenuDisplayed || CurrentState.MovingState)
                            return true;
                        break;
                    default:
                        if (baseList.EditModeEnabled)
                        {
                            return true;
                        }
                        break;
                }
            }

            // Key-downs that were not consumed reach this call too, but it only acts on key-up, so
            // they return false.
            return CheckKeyUpEvent(e);
        }

        /// <summary>
        /// Completes a short Return press. If the key comes up while the long-press timer is still
        /// running, the timer is stopped and the focused tile is clicked. It always returns false,
        /// so key-ups are never consumed.
        /// </summary>
        private bool CheckKeyUpEvent(View.KeyEventArgs e)
        {
            if (e?.Key?.State == Key.StateType.Up)
            {
                using (new CheckTime("CT:OnKeyEvent:" + e.Key.State + "/" + e.Key.KeyPressedName))
                {
                    switch (e.Key.KeyPressedName)
                    {
                        case "Return":
                            if (longPressTimer.IsRunning())
                            {
                                longPressTimer.Stop();
                                returnKeyPressed = false;
                                FSLogger.CheckTime("Press Return");
                                OnItemClick();
                            }
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A tile inserted during a move or menu session gets the same distance-based opacity as
        /// its neighbours.
        /// </summary>
        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile);
            UpdateItemOpacity(groupIndex, itemIndex);
        }

        /// <summary>
        /// A refreshed tile view loses its menu-mode focusability and opacity, so they are
        /// reapplied while the menu is displayed, followed by the move-mode opacity.
        /// </summary>
        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnUpdateItem(groupIndex, itemIndex, tile);
            if (CurrentState.MenuDisplayed)
            {
                SetMenuModeRange(true);
            }
            UpdateItemOpacity(groupIndex, itemIndex);
        }

        /// <summary>
        /// An external cancel of a pending move also leaves edit mode and puts the tile back.
        /// </summary>
        protected override void OnCancelRequestMove()
        {
            base.OnCancelRequestMove();
            FSLogger.Debug("EditModeView.OnCancelRequestMove");
            CancelMoveMode();
        }

        /// <summary>
        /// Outside moving state, the first key-down starts the long-press timer; repeated key-downs
        /// while it runs do not restart it. While moving, Return clicks immediately. It always
        /// returns true.
        /// </summary>
        private bool ProcessKeyReturn()
        {
            if (!CurrentState.MovingState)
            {
                if (!longPressTimer.IsRunning())
                {
                    returnKeyPressed = true;
                    longPressTimer.Start();
                }
            }
            else
            {
                FSLogger.CheckTime("Press Return");
                OnItemClick();
            }

            return true;
        }

        /// <summary>
        /// Clicks whatever tile currently has list focus.
        /// </summary>
        private void OnItemClick()
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            ItemClick(groupIndex, itemIndex);
        }

        /// <summary>
        /// Only acts in edit mode. It moves the focused tile one slot in the data, then updates
        /// opacity and announcements. It returns true in edit mode even when the step was blocked,
        /// so the list never moves focus on its own.
        /// </summary>
        private bool AppsKeyProcessing(string keyName, bool isForward)
        {
            if (baseList.EditModeEnabled)
            {
                if (isForward)
                {
                    MoveForward(keyName);
                    EditModeLauncherNavigation(keyName);
                }
                else
                {
                    MoveBackward(keyName);
                    EditModeLauncherNavigation(keyName);
                }

                return true;
            }

            return false;
        }


        /// <summary>
        /// Swaps the focused tile one slot forward unless it is the last item or the next tile is
        /// fixed. Example: item 2 of 5 moves to 3, and lastFocus follows it.
        /// </summary>
        private void MoveForward(string keyName)
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (itemIndex >= 0 && !IsLastItem(groupIndex, itemIndex) && !IsNextItemFixed(groupIndex, itemIndex, keyName))
            {
                bridge.Move(groupIndex, itemIndex, itemIndex + 1);
                lastFocusGroupIndex = groupIndex;
                lastFocusItemIndex = itemIndex + 1;
            }
        }

        /// <summary>
        /// Moves the focused tile one slot back unless it is already at index 0 or the neighbour in
        /// that direction is fixed.
        /// </summary>
        private void MoveBackward(string keyName)
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (itemIndex > 0 && !IsNextItemFixed(groupIndex, itemIndex, keyName))
            {
                bridge.Move(groupIndex, itemIndex, itemIndex - 1);
                lastFocusGroupIndex = groupIndex;
                lastFocusItemIndex = itemIndex - 1;
            }
        }

        /// <summary>
        /// Asks the view model for the neighbouring tile in the given direction and reports whether
        /// it has a fixed position. A missing neighbour counts as not fixed.
        /// </summary>
        internal bool IsNextItemFixed(int groupIndex, int itemIndex, string direction)
        {
            Tile tile = vm.GetNextTile(groupIndex, itemIndex, out int nextGroup, out int nextItem, direction);
            return tile?.CurrentElement?.FixedPosition == true;
        }

        /// <summary>
        /// True when itemIndex is the last valid index of the group.
        /// </summary>
        internal bool IsLastItem(int groupIndex, int itemIndex)
        {
            if (itemIndex + 1 == bridge.GetItemCount(groupIndex))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the move-mode distance fade to one tile. It only acts while moving, shown, and
        /// in edit mode or menu mode, and only when the moving position and a loaded view exist. A
        /// tile in another group is treated as distance 5, which gives 0.1.
        /// </summary>
        private void UpdateItemOpacity(int groupIndex, int itemIndex)
        {
            if (CurrentState.MovingState && CurrentState.Shown && (baseList.EditModeEnabled || CurrentState.MenuDisplayed))
            {
                float opacity = 1.0f;
                var movingPosition = vm.GetMovingPosition(false);
                var viewItem = baseList.GetLoadedItemView(groupIndex, itemIndex);
                if (movingPosition == null || viewItem == null)
                {
                    return;
                }
                if (movingPosition.Group != groupIndex)
                {
                    opacity = DimItemByDistance(5);
                }
                else
                {
                    int distance = Math.Abs(itemIndex - movingPosition.Item);
                    opacity = DimItemByDistance(distance);
                }
                viewItem.Opacity = opacity;
            }
        }

        /// <summary>
        /// Re-fades the up to 5 tiles on each side of the new slot, using distance 1 to 5. The tile
        /// at toItemIndex is not touched, and tiles further away keep their previous opacity.
        /// </summary>
        public void UpdateItemOpacityOnMove(int groupIndex, int toItemIndex)
        {
            const int Range = 5;

            for (int i = 1; i <= Range; i++)
            {
                if (toItemIndex - i >= 0) // prev
                {
                    var item = baseList.GetLoadedItemView(groupIndex, toItemIndex - i);
                    if (item != null)
                    {
                        item.Opacity = DimItemByDistance(i);
                    }
                }
                if (toItemIndex + i < bridge.GetItemCount(groupIndex)) // next
                {
                    var item = baseList.GetLoadedItemView(groupIndex, toItemIndex + i);
                    if (item != null)
                    {
                        item.Opacity = DimItemByDistance(i);
                    }
                }
            }
        }

        /// <summary>
        /// Speaks the result of a Left or Right step in move mode and syncs the view model. A fixed
        /// neighbour gives a "can't move" message. An index before the start or past the end gives
        /// a head or end message. Otherwise the view model is told about the move, opacity is
        /// refreshed and the new neighbours are announced. The timeout is stopped at the end in
        /// every case.
        /// </summary>
        private void EditModeLauncherNavigation(string direction)
        {
            FSLogger.Debug("LauncherNavigation " + direction + " CurrentState.MovingState " + CurrentState.MovingState + " CurrentState.Shown " + CurrentState.Shown);

            if (CurrentState.MovingState && CurrentState.Shown)
            {
                // get tileviewmodel
                var movingPosition = vm.GetMovingPosition(false);
                if (movingPosition == null)
                {
                    FSLogger.Error("moving position is null");
                    return;
                }
                TileViewModel tileViewModel = vm.GetTileViewModel(movingPosition.Group, movingPosition.Item);
                string title = tileViewModel?.Tile?.CurrentElement?.Title;

                if (IsNextItemFixed(movingPosition.Group, movingPosition.Item, direction))
                {
                    FSLogger.Debug("Next item is fixed, don't move");
                    string text1 = string.Format(ResourceTts.Text((direction == "Left") ? ResourceTts.TextType.MoveStateHeadNoMove : ResourceTts.TextType.MoveStateEndNoMove), title); // item information
                    TtsPlayer.Play(text1, TtsPlayer.ContentPosition.RecognitionRequired);
                    return;
                }

                // Index of the neighbouring slot in the given direction. A negative value or one
                // at or above the item count means the tile is already at the edge.
                int nextIndex = vm.GetNextItemIndex(movingPosition.Item, direction);

                FSLogger.Debug($"nextIndex = {nextIndex}");

                if (nextIndex < 0)
                {
                    string text = string.Format(ResourceTts.Text(ResourceTts.TextType.MoveStateHead), title); // item information 
                    TtsPlayer.Play(text, TtsPlayer.ContentPosition.RecognitionRequired);
                }
                if (nextIndex >= bridge.GetItemCount(movingPosition.Group))
                {
                    string text = string.Format(ResourceTts.Text(ResourceTts.TextType.MoveStateEnd), title); // item information
                    TtsPlayer.Play(text, TtsPlayer.ContentPosition.RecognitionRequired);
                }
                if (nextIndex >= 0 && nextIndex < bridge.GetItemCount(movingPosition.Group))
                {
                    vm.ItemMoved(movingPosition.Group, movingPosition.Item, nextIndex);
                    UpdateItemOpacityOnMove(movingPosition.Group, nextIndex);
                    TileViewModel tileViewModel2 = vm.GetTileViewModel(movingPosition.Group, nextIndex);
                    // After the step, the "can't move further" message is chosen when the next
                    // step in the same direction would hit a fixed tile, run past the end or go
                    // below 0. Otherwise the normal move-state message is spoken.
                    if (!(IsNextItemFixed(movingPosition.Group, nextIndex, direction) == false && vm.GetNextItemIndex(nextIndex, direction) < bridge.GetItemCount(movingPosition.Group)) || vm.GetNextItemIndex(nextIndex, direction) < 0)
                    {
                        string text = string.Format(ResourceTts.Text((direction == "Left") ? ResourceTts.TextType.MoveStateHeadNoMove : ResourceTts.TextType.MoveStateEndNoMove), title); // item information
                        TtsPlayer.Play(text, TtsPlayer.ContentPosition.RecognitionRequired);
                    }
                    else
                    {
                        // Both neighbours are looked up by their literal Left and Right names, so
                        // the title order in the message does not depend on layout direction.
                        var nextLeftTile = vm.GetNextTile(movingPosition.Group, nextIndex, out int nextGroup, out int nextItem, "Left");
                        string nextLeftTitle = nextLeftTile?.CurrentElement?.Title;
                        var nextRightTile = vm.GetNextTile(movingPosition.Group, nextIndex, out nextGroup, out nextItem, "Right");
                        string nextRightTitle = nextRightTile?.CurrentElement?.Title;

                        string text2 = string.Format(ResourceTts.Text(ResourceTts.TextType.MoveState), title, nextLeftTitle, nextRightTitle); // item information
                        TtsPlayer.Play(text2, TtsPlayer.ContentPosition.RecognitionRequired);
                    }
                }
            }

            StopMoveFinishTimer();
        }

        /// <summary>
        /// Shows the menu for the focused tile. It returns false when nothing is focused (either
        /// index is -1) or the tile has no menu.
        /// </summary>
        private bool ShowFocusedItemMenu()
        {
            FSLogger.Debug("");
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (groupIndex == -1 || itemIndex == -1)
            {
                FSLogger.Error($"ShowMenu is FAIL. groupIndex = {groupIndex},itemIndex = {itemIndex}");
                return false;
            }

            return ShowMenu(groupIndex, itemIndex);
        }

        /// <summary>
        /// True when the tile's current element has at least one menu item. menuItems receives the
        /// list, which may be null, even when the result is false.
        /// </summary>
        private bool HasMenu(Tile tile, out List<MenuItemData> menuItems)
        {
            menuItems = tile?.CurrentElement?.MenuData;

            if (menuItems == null || menuItems.Count <= 0)
            {
                FSLogger.Debug("has no menu item!");
                return false;
            }
            else
            {
                FSLogger.Debug($"menuItems count : {menuItems.Count}");
            }

            return true;
        }

        /// <summary>
        /// Replaces any existing menu with one built from the tile's menu items and anchored to its
        /// loaded view, which may be null. It returns false, leaving the old menu untouched, when
        /// the tile has no menu items.
        /// </summary>
        private bool ShowMenu(int groupIndex, int itemIndex, bool withAni = true)
        {
            FSLogger.Debug($"Enter {groupIndex}, {itemIndex}");
            var tileItem = bridge.GetDataItem(groupIndex, itemIndex);
            var tile = tileItem?.Tile;

            if (!HasMenu(tile, out var menuItems))
            {
                return false;
            }

            if (menu != null)
            {
                menu.Dispose();
                menu = null;
            }

            TileView itemView = null;
            itemView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
            menu = new LauncherMenu(menuItems, itemView)
            {
                MenuReturned = (type) =>
                {
                    // Keys the menu returns. Up, Left or Right while menu mode is on move back to
                    // the list if CheckNextItemMenu allows it. Any other returned key ends menu
                    // mode and pops focus.
                    switch (type)
                    {
                        case "Up":
                        case "Right":
                        case "Left":
                            if (CurrentState.MenuDisplayed)
                            {
                                if (CheckNextItemMenu(type))
                                {
                                    if (itemView?.Selected == true)
                                    {
                                        itemView.Selected = false;
                                    }
                                    // lastFocus was already moved to the neighbouring tile that
                                    // has a menu by CheckNextItemMenu, so list focus is restored
                                    // there.
                                    TrySetFocus(false, -1);
                                }
                            }
                            else
                            {
                                HideMenu();
                            }
                            break;
                        default:
                            CancelMenuMode(true);
                            break;
                    }
                },
                Destroyed = MenuOnDestroyed
            };
            menu.ShowMenu(withAni);

            return true;
        }

        /// <summary>
        /// Decides whether leaving the menu toward a direction is allowed. Up is always allowed.
        /// Left and Right are allowed only when the neighbouring tile has its own menu, and then
        /// lastFocus is moved to it. Otherwise focus stays in the menu.
        /// </summary>
        private bool CheckNextItemMenu(string direction)
        {
            if (direction != "Up")
            {
                Tile tile = vm.GetNextTile(lastFocusGroupIndex, lastFocusItemIndex, out int nextGroup, out int nextItem, direction);
                if (tile != null)
                {
                    if (HasMenu(tile, out var menu))
                    {
                        lastFocusGroupIndex = nextGroup;
                        lastFocusItemIndex = nextItem;

                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Hides the menu without animation, disposes it and clears the field, so a later ShowMenu
        /// starts from scratch.
        /// </summary>
        private void HideMenu()
        {
            if (menu != null)
            {
                menu.HideMenu(false);
                menu.Dispose();
                menu = null;
            }
        }

        private void MenuOnDestroyed()
        {
        }

        /// <summary>
        /// With on, only tiles that have menu items stay focusable, and the others fade to 0.1.
        /// With off, each tile's own focusability is restored. Opacity is not reset here, which is
        /// why CancelMenuMode calls SetDimState(false) right after. Tiles without a loaded view or
        /// tile data are skipped.
        /// </summary>
        private void SetMenuModeRange(bool on)
        {
            for (int groupIndex = 0; groupIndex < bridge.GetGroupCount(); groupIndex++)
            {
                for (int itemIndex = 0; itemIndex < bridge.GetItemCount(groupIndex); itemIndex++)
                {
                    TileView itemView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
                    var tileItem = bridge.GetDataItem(groupIndex, itemIndex);
                    var tile = tileItem?.Tile;
                    if (itemView != null && tile != null)
                    {
                        if (on)
                        {
                            itemView.Focusable = HasMenu(tile, out _);
                            itemView.Opacity = itemView.Focusable ? 1.0f : 0.1f;
                        }
                        else
                        {
                            itemView.Focusable = tile.CurrentElement.TileFocusable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While menu mode is on, moving list focus re-applies the menu range and swaps in the new
        /// tile's menu without animation. If the new tile has no menu, the old one is hidden.
        /// </summary>
        internal override void ListFocusChange(int groupIndex, int itemIndex)
        {
            FSLogger.Debug("");
            if (CurrentState.MenuDisplayed)
            {
                SetMenuModeRange(true);
                if (!ShowMenu(groupIndex, itemIndex, false))
                {
                    HideMenu();
                }
            }
            base.ListFocusChange(groupIndex, itemIndex);
        }

        /// <summary>
        /// Focus moving anywhere other than the menu or its pre-focus ends menu mode without
        /// popping focus. The menu only receives the transition when menu mode is off; after
        /// CancelMenuMode it has already been disposed and set to null, so the call does nothing.
        /// </summary>
        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            FSLogger.Debug($"oldFocus.Type = {oldFocus.Type} newFocus.Type = {newFocus.Type}");
            if (newFocus.Type != FocusType.MenuFocus && newFocus.Type != FocusType.MenuItemPreFocus)
            {
                CancelMenuMode(false);
            }
            if (CurrentState.MenuDisplayed == false)
            {
                menu?.OnFocusTransition(oldFocus, newFocus, animate);
            }
        }
    }
}
