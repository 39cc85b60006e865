/*
 * Adds two interactive modes on top of a shared list layer. In move mode, a tile registered with
 * the view model is shifted left or right by keys within its group's editable range. In menu mode,
 * a per-tile menu is shown while list focus is limited to that range. Keys from the list arrive at
 * OnLayerKeyEvent, which sends arrows to moving or menu handling, sends Return to the menu, to
 * move confirmation or to a click or long press, and sends back-type keys to cancelling whichever
 * mode is on. StartMoveMode enters list edit mode, and FinishMoveMode and CancelMoveMode both end
 * in OnMoveModeFinished, which settles the view model, refocuses, clears the dim and announces by
 * TTS. Hiding, relayout and some focus transitions cancel the active modes, and destroy unhooks
 * the key handler and disposes both timers.
 */
using System;
using System.Collections.Generic;
using global::System.Globalization;
using System.IO;
using static Tizen.TV.Service.CoBA.Common.FSSystemProperty;
using NUIView = Tizen.NUI.BaseComponents.View;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;
using FSSystemProperty = Tizen.TV.Service.CoBA.Common.FSSystemProperty;
using RemoteType = Tizen.TV.Service.CoBA.BPI.RemoteType;
using Timer = Tizen.NUI.Timer;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX.Component.Extension;
using static Tizen.TV.FLUX.Component.Extension.NList;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.Core;
using Key = Tizen.NUI.Key;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Subclasses customise the long-press action, menu and page focus types, the menu check and
    /// the menu display through the virtual hooks below.
    /// </summary>
    class EditModeNListLayerView : CommonNListLayerView
    {
        /// <summary>
        /// Menu shown for the current tile. HideMenu disposes it and resets it to null, and
        /// FocusToMenu skips the menu while it is null.
        /// </summary>
        protected BaseMenu menu;
        /// <summary>
        /// Move-mode timeout: 30000 ms in debug mode, 10000 ms otherwise. StartMoveFinishTimer
        /// starts it only when useMoveTimeout is set, and its tick cancels the move.
        /// </summary>
        Timer moveFinishTimer = new Timer(FSSystemProperty.IsDebugMode ? 30000u : 10000u);
        /// <summary>
        /// Separates a long press of Return from a short one. ProcessKeyReturn starts it on key
        /// down, and any later key down or a Return key up stops it, so the tick only runs if
        /// Return is held for a full second.
        /// </summary>
        Timer longPressTimer = new Timer(1000);
        /// <summary>
        /// Set when the long-press timer is armed. The tick acts only while it is still true, and
        /// StopLongPressTimer clears it.
        /// </summary>
        bool returnKeyPressed = false;
        /// <summary>
        /// Copied from RequestMove. StartMoveFinishTimer needs it, and StopMoveFinishTimer clears
        /// it when it stops a running timer.
        /// </summary>
        bool useMoveTimeout = false;
        protected override bool ListMotionEnable { get { return true; } }

        (int, int) editmodeCancelPosition = (-1, -1);
        /// <summary>
        /// True between StartMenuMode and CancelMenuMode. While it is set, Left and Right are
        /// swallowed, gestures are not dispatched, and list focus changes rebuild the menu.
        /// </summary>
        protected bool movableMenuMode = false;
        /// <summary>
        /// Position given to the last ShowMenu call. SetMenuModeRange uses the group, and
        /// ListFocusChange compares both indexes with the new focus.
        /// </summary>
        int showMenuGroupIndex = 0;
        int showMenuItemIndex = 0;
        /// <summary>
        /// Set by ListFocusChange when, in menu mode, focus lands on a tile other than the one
        /// whose menu is shown. OnItemClickEvent reads and clears it, so the first Execute after
        /// such a move does not push focus into the menu.
        /// </summary>
        bool updateMenu = false;
        /// <summary>
        /// Starts true and becomes false once CheckStopVideo reads an uptime above 120 seconds.
        /// After that, CheckStopVideo returns at once without reading /proc/uptime again.
        /// </summary>
        bool IsNeedStopVideo = true;

        /// <summary>
        /// Builds the tag from Serial and wires both timer ticks. The handlers stay attached until
        /// OnDestroy disposes the timers.
        /// </summary>
        public EditModeNListLayerView(MultiLayerViewModel vm) : base(vm)
        {
            tag = "LayerEdit_" + Serial;
            moveFinishTimer.Tick += (source, args) =>
            {
                FSLogger.InfoC("Tick in moveFinishTimer !!!");
                // On timeout the move is cancelled, so the tile goes back to its origin instead of
                // being confirmed.
                CancelMoveMode();
                // Returning false keeps the timer from repeating.
                return false;
            };

            longPressTimer.Tick += (source, args) =>
            {
                FSLogger.InfoC("Tick in longPressTimer (Return key)");
                // Acts only if Return is still held, because a key up or another key down in the
                // meantime stops the timer and clears the flag.
                if (returnKeyPressed)
                {
                    returnKeyPressed = false;

                    // If focus left the layer during the second, the press is dropped.
                    if (!Focused)
                        return false;

                    baseList.GetFocusedItemIndex(out int focusedGroupIndex, out int focusedItemIndex);
                    // The base LongPressAction returns false, so unless a subclass handles it, a
                    // long press falls back to an ordinary click.
                    if (!LongPressAction(focusedGroupIndex, focusedItemIndex))
                        OnItemClick(focusedGroupIndex, focusedItemIndex);
                }

                return false;
            };
        }
        
        /// <summary>
        /// Factory that takes a description, which this implementation does not read.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new EditModeNListLayerView(vm);
        }


        /// <summary>
        /// After the base exit, confirms any move that is still active. FinishMoveMode does nothing
        /// when the list is no longer in edit mode.
        /// </summary>
        public override void ListEditModeExit()
        {
            base.ListEditModeExit();
            FinishMoveMode();
        }

        /// <summary>
        /// Attaches OnLayerKeyEvent to the list once the base has created it, so every list key
        /// passes through this class. It then sets the edit-mode opacity and the sizes of the two
        /// edit-mode arrows.
        /// </summary>
        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);

            baseList.KeyEvent += OnLayerKeyEvent;
            baseList.EditModeOpacity = 0.1f;

            (baseList.EditModeArrowNext as FluxView).UnitSizeWidth = 4;
            (baseList.EditModeArrowNext as FluxView).UnitSizeHeight = 4;
            (baseList.EditModeArrowPrev as FluxView).UnitSizeWidth = 4;
            (baseList.EditModeArrowPrev as FluxView).UnitSizeHeight = 4;
        }

        /// <summary>
        /// The key handler is detached before the timers are disposed and the base is destroyed.
        /// baseList is checked because it may be null here.
        /// </summary>
        public override void OnDestroy()
        {
            if (baseList != null)
            {
                baseList.KeyEvent -= OnLayerKeyEvent;
            }
            EraseUtil.DisposeAndEraseTimer(ref moveFinishTimer);
            EraseUtil.DisposeAndEraseTimer(ref longPressTimer);
            base.OnDestroy();
        }

        /// <summary>
        /// An active move is cancelled, which moves the tile back, before the base rebuilds the
        /// views, so edit mode does not carry into the reset list.
        /// </summary>
        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            if (baseList.EditModeEnabled)
                CancelMoveMode();
            base.ResetViews(needDefaultFocus, defaultFocus);
        }

        /// <summary>
        /// Gets the count of focused layers. If the view model holds a moving tile, focus goes to
        /// it and move mode starts (returns true). Otherwise, menu mode is cancelled without
        /// popping focus when the count differs from this layer's layerCount, and false is
        /// returned.
        /// </summary>
        public override bool TryStartMoveMode(int focusedLayerCount)
        {
            if (vm.IsExistMovingTile())
            {
                // When not yet in edit mode, last focus is set to the position returned for true,
                // which MoveOrigin treats as the origin, or to 0,0 when that is null, so that
                // TrySetFocus lands on the tile.
                if (!baseList.EditModeEnabled)
                {
                    var currentPos = vm.GetMovingPosition(true);
                    SetLastFocusIndex(currentPos?.Group ?? 0, currentPos?.Item ?? 0, LastFocusOffset);
                }
                TrySetFocus();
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
        /// Focuses the given tile, asks for its menu in movable form, and enters menu mode only
        /// when both succeed. A null tile or either failure gives false.
        /// </summary>
        public override bool RequestMenu(Tile tile)
        {
            FSLogger.InfoC("RequestMenu tile = %s1", tile?.ID);
            if (tile != null)
            {
                if (SetFocus(false, tile))
                {
                    if (ShowFocusedItemMenu(true))
                    {
                        StartMenuMode();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Hook for a long press. Returning false makes callers fall back to OnItemClick.
        /// </summary>
        protected virtual bool LongPressAction(int groupIndex, int itemIndex)
        {
            return false;
        }

        /// <summary>
        /// Focus type pushed when focus enters a menu. UpDownKeyProcess handles Up and Down
        /// differently for MenuR1F1 and MenuR2F1, and OnFocusTransition keeps menu mode only for
        /// this type or the page type.
        /// </summary>
        protected virtual FocusType GetMenuFocusType()
        {
            return FocusType.MenuR1F2;
        }

        /// <summary>
        /// Page focus type. A move survives focus transitions only to this type, and menu mode
        /// survives transitions to this type or the menu type.
        /// </summary>
        protected virtual FocusType GetPageFocusType()
        {
            return FocusType.PageControlC;
        }
        
        /// <summary>
        /// A second call while menu mode is on does nothing. Otherwise it turns off gesture
        /// dispatch, sends Dim On, narrows the focusable range to the editable tiles of the menu's
        /// group, and refreshes the indicator.
        /// </summary>
        private void StartMenuMode()
        {
            FSLogger.InfoC("MenuDisplayed:%s1", movableMenuMode ? "T" : "F");
            if (!movableMenuMode)
            {
                movableMenuMode = true;
                CurrentState.MenuDisplayed = true;
                baseList.DispatchGestureEvents = false;
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Dim, new ViewEventArgs("Dim","On"));
                SetMenuModeRange(true);
                UpdateIndicator();
            }
        }

        /// <summary>
        /// Reverses StartMenuMode and returns whether menu mode was on, which lets key handlers
        /// chain it with CancelMoveMode. popFocus pairs with the RequestPushFocus sent by
        /// FocusToMenu. Passing withDimOff as false keeps the dim and also keeps SetMenuModeRange
        /// from exiting list edit mode, which RequestMove relies on before starting a move.
        /// </summary>
        protected bool CancelMenuMode(bool popFocus = true, bool withDimOff = true)
        {
            FSLogger.InfoC("MenuDisplayed:%s1", movableMenuMode ? "T" : "F");
            if (movableMenuMode)
            {
                SetMenuModeRange(false, withDimOff);
                baseList.DispatchGestureEvents = true;
                movableMenuMode = false;
                CurrentState.MenuDisplayed = false;

                if (popFocus)
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.RequestPopFocus);

                if (withDimOff)
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Dim, new ViewEventArgs("Dim", "Off"));
                HideMenu();

                // Clears the selected mark that FocusToMenu set on the menu's tile.
                UnSelected();
                UpdateIndicator();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks every group and item but touches only tiles whose views are loaded. A selected
        /// tile is deselected, and unless it is the last focused tile it also gets OnUnfocused, so
        /// it loses its focus look.
        /// </summary>
        private void UnSelected() {
            for (int groupIndex = 0; groupIndex < bridge.GetGroupCount(); groupIndex ++) {
                for (int itemIndex = 0; itemIndex < bridge.GetItemCount(groupIndex); itemIndex ++) {
                    var item = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
                    if (item != null) {
                        if (item.Selected) {
                            item.Selected = false;
                            if (groupIndex != LastFocusGroupIndex || itemIndex != LastFocusItemIndex) {
                                item.OnUnfocused(null, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both modes end on hide: the menu pops focus, and a move in progress is rolled back.
        /// </summary>
        public override void OnHide()
        {
            CancelMenuMode(true);
            CancelMoveMode();
            base.OnHide();
        }

        /// <summary>
        /// Returns true whenever menu mode is on, so Return and Up stop here. Outside menu mode, it
        /// hides any leftover menu and returns false, so callers try the next handler.
        /// </summary>
        protected bool FocusToMenu()
        {
            FSLogger.InfoC("MenuDisplayed:%s1", movableMenuMode ? "T" : "F");
            if (movableMenuMode)
            {
                if (menu != null)
                {
                    var item = bridge.GetDataItem(LastFocusGroupIndex, LastFocusItemIndex);
                    if (item != null)
                    {
                        // The tile stays marked as selected while focus is in its menu, and
                        // UnSelected clears the mark when menu mode ends.
                        if (this.baseList.GetLoadedItemView(LastFocusGroupIndex, LastFocusItemIndex) is TileView tileView)
                        {
                            tileView.Selected = true;
                        }
                        menu.TrySetFocus();
                        // Pushes a menu focus state carrying the tile. A later RequestPopFocus
                        // from CancelMenuMode is its counterpart.
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.RequestPushFocus, new MenuState(GetMenuFocusType(), item.Tile));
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
        /// Registers the tile as the moving tile and starts move mode only while the app is shown.
        /// Otherwise the tile stays registered, so TryStartMoveMode can start the move later.
        /// Returns true in both cases.
        /// </summary>
        public override bool RequestMove(Tile tile, bool useTimeout)
        {
            FSLogger.InfoC("RequestMove tile = %s1", tile?.ID);
            // Menu mode ends with focus popped but the dim kept, since StartMoveMode sends its own
            // Dim On.
            CancelMenuMode(true, false);

            useMoveTimeout = useTimeout;
            vm.AddMoveTile(tile);
            if (CurrentState.Shown)
            {
                StartMoveMode();
            }
            else
            {
                FSLogger.ErrorC("App is not shown, don't start move mode now");
            }

            // Raises the parent layout to the top of its siblings while the move is set up.
            parentLayout.RaiseToTop();
            return true;
        }

        /// <summary>
        /// Confirms the move: leaves edit mode and passes the tile's current position to
        /// OnMoveModeFinished with Done. When the list is not in edit mode it does nothing and
        /// returns false, so the Return handler can fall through.
        /// </summary>
        internal bool FinishMoveMode()
        {
            FSLogger.InfoC("EditModeEnabled = %s1", baseList.EditModeEnabled ? "T" : "F");
            if (baseList.EditModeEnabled)
            {
                baseList.ExitEditMode(true);
                DisableOutsideTouchEvent();
                var currentPosition = vm.GetMovingPosition(false);
                // With no moving position left, the focused index is used instead. EditMode Done
                // and Dim Off are sent here, and sent again by OnMoveModeFinished.
                if (currentPosition == null)
                {
                    FSLogger.DebugC("Moving tiles are all removed!");
                    baseList.GetFocusedItemIndex(out int g, out int i);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EditMode, MoveMode.Done);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Dim, new ViewEventArgs("Dim", "Off"));
                    currentPosition = new ListViewModel.Position(g, i);
                }
                OnMoveModeFinished(currentPosition.Group, currentPosition.Item, MoveMode.Done);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Puts the moving tile back at its origin index in the focused group and refocuses it.
        /// Returns false only when nothing is focused. When the origin is null or out of range, the
        /// list is left as it is and true is still returned.
        /// </summary>
        private bool MoveOrigin()
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (groupIndex < 0 || itemIndex < 0)
            {
                // maybe all focused tile is removed 
                FSLogger.ErrorC("GetFocusedItemIndex - Not found");
                return false;
            }

            //move movingtile to previous index.
            var movingTile = vm.GetMovingPosition(true);

            if (movingTile != null && movingTile.Item >= 0 && movingTile.Item < bridge.GetItemCount(groupIndex))
            {
                // Moves the item from the focused index back to the origin index. Example: a tile
                // that started at 2 and is focused at 5 is moved from 5 to 2, and last focus and
                // list focus follow it to 2.
                bridge.Move(movingTile.Group, itemIndex, movingTile.Item);
                SetLastFocusIndex(groupIndex, movingTile.Item, LastFocusOffset);
                baseList.SetFocusTo(LastFocusGroupIndex, LastFocusItemIndex);
            }
            return true;
        }

        /// <summary>
        /// Rolls the move back and reports the resulting focused index to OnMoveModeFinished with
        /// Cancel. Returns true whenever edit mode was active, even when MoveOrigin found no focus
        /// and the report is skipped.
        /// </summary>
        public override bool CancelMoveMode()
        {
            FSLogger.InfoC("EditModeEnabled = %s1", baseList.EditModeEnabled ? "T" : "F");
            if (baseList.EditModeEnabled)
            {
                baseList.ExitEditMode(true);
                DisableOutsideTouchEvent();
                //move origin position
                if (MoveOrigin())
                {
                    // The focus left by MoveOrigin is stored in editmodeCancelPosition and used as
                    // the final position.
                    baseList.GetFocusedItemIndex(out editmodeCancelPosition.Item1, out editmodeCancelPosition.Item2);
                    OnMoveModeFinished(editmodeCancelPosition.Item1, editmodeCancelPosition.Item2, MoveMode.Cancel);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared end of move mode. The view model settles the move and returns the tile's
        /// position; when that is null, item 0 of the same group gets focus. It then sends the
        /// EditMode and Dim Off events, stops the timeout, and speaks a message chosen by mode,
        /// followed by the tile title.
        /// </summary>
        void OnMoveModeFinished(int groupIndex, int itemIndex, MoveMode moveMode)
        {
            FSLogger.InfoC("LauncherView.OnMoveModeFinished group=%d1 item=%d2 mode=%s1", groupIndex, itemIndex, moveMode.GetEnumName());

            var moveCurrentPos = vm.FinishMoving(groupIndex, itemIndex, moveMode);
            if (moveCurrentPos == null)
            {
                moveCurrentPos = new ListViewModel.Position(groupIndex, 0);
            }
            MoveModeSetFocus(moveCurrentPos.Group, moveCurrentPos.Item);

            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EditMode, moveMode);
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Dim, new ViewEventArgs("Dim", "Off"));

            StopMoveFinishTimer();

            var tts = moveMode == MoveMode.Done ? ResourceTts.Text(ResourceTts.TextType.Text0057) : ResourceTts.Text(ResourceTts.TextType.Text0056);
            var tileViewModel = vm.GetTileViewModel(moveCurrentPos.Group, moveCurrentPos.Item);
            // A null title is concatenated as empty, which leaves the mode message followed by a
            // space.
            tts += " " + tileViewModel?.Tile?.CurrentElement?.Title;
            TtsPlayer.Play(tts);
            UpdateIndicator();
        }
        
        /// <summary>
        /// In edit mode, a dim request only switches the layout's background chip and skips the
        /// base dimming. Otherwise the base dims only when menu mode is off, and the chip returns
        /// to CC_BG200.
        /// </summary>
        internal override void SetDim(bool isDim)
        {
            if (baseList.EditModeEnabled && isDim)
            {
                flexHLayout.ThemeBackgroundColorChip = "CC_Dim50";
            }
            else
            {
                var on = isDim && !movableMenuMode;
                base.SetDim(on);
                flexHLayout.ThemeBackgroundColorChip = "CC_BG200";                
            }
        }
        /// <summary>
        /// Focuses the moving tile, then tries to enter list edit mode over its group's editable
        /// range. If the list is not movable, the range fails, or edit mode did not turn on, the
        /// move is settled at once as Done. Otherwise it sends the move-start and dim events, arms
        /// the timeout, announces the tile and enables outside touches.
        /// </summary>
        private void StartMoveMode()
        {
            var position = vm.GetMovingPosition(false);
            if (position == null)
            {
                FSLogger.DebugC("Can't start move mode, moving item is empty");
                return;
            }
            FSLogger.InfoC("StartMoveMode at groupIndex=%d1 itemIndex=%d2", position.Group, position.Item);
            if (!baseList.HasFocus())
            {
                SetLastFocusIndex(position.Group, position.Item, LastFocusOffset);
                TrySetFocus();
            }
            else
            {
                baseList.SetFocusTo(position.Group, position.Item);
            }

            // When already in edit mode, only the focus above is refreshed, so a repeated start
            // does not re-arm the timer or announce again.
            if (baseList.EditModeEnabled)
            {
                return; // when sound becon or timeout
            }

            // EditModeEnabled is checked again after SetEditableRange has called EnterEditMode.
            if (!vm.MoveableList() || !SetEditableRange(position.Group, position.Item)
                || !baseList.EditModeEnabled)
            {
                FSLogger.InfoC("StopMoveMode");
                vm.FinishMoving(position.Group, position.Item, MoveMode.Done);
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Dim, new ViewEventArgs("Dim", "off"));
                baseList.ExitEditMode(true);
                DisableOutsideTouchEvent();
            }
            else
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EditMode, MoveMode.Start);
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Dim, new ViewEventArgs("Dim", "On"));
                StartMoveFinishTimer();

                var tileViewModel = vm.GetTileViewModel(position.Group, position.Item);
                PlayTtsByMoveMode(tileViewModel);
                UpdateIndicator();
                // Outside touches are enabled for the moving period only, and the exit paths in
                // this class disable them again.
                EnableOutsideTouchEvent();
            }
        }

        /// <summary>
        /// Focus is placed through the tile model found at the given indexes.
        /// </summary>
        private void MoveModeSetFocus(int group, int item)
        {
            var tileViewModel = vm.GetTileViewModel(group, item);
            SetFocus(false, tileViewModel?.Tile, true);
        }

        /// <summary>
        /// Returns false when start equals end, leaving edit mode off. Example: five items with
        /// only item 0 fixed give start 1 and end 4, and EnterEditMode(group, 1, 4).
        /// </summary>
        private bool SetEditableRange(int group, int item)
        {
            GetEditableIndex(group, out int startIndex, out int endIndex);
            FSLogger.InfoC("group = %d1, start=%d2, end=%d3", group, startIndex, endIndex);
            if (startIndex == endIndex)
                return false;
            baseList.EnterEditMode(group, startIndex, endIndex);
            return true;
        }

        /// <summary>
        /// Trims fixed tiles from both ends of the group. The leading scan stops at the first tile
        /// that is not fixed. The trailing scan also stops at a MultiTileView, so that type is
        /// never trimmed from the end. Example: six items with 0, 1 and 5 fixed give start 2 and
        /// end 4. An empty group gives start 0 and end -1.
        /// </summary>
        private void GetEditableIndex(int group, out int startIndex, out int endIndex)
        {
            var count = bridge.GetItemCount(group);
            startIndex = 0;
            endIndex = count - 1;

            for (int i = 0; i < count; i++)
            {
                var tileModel = bridge.GetDataItem(group, i);
                if (tileModel?.CurrentElement?.FixedPosition == true)
                {
                    startIndex = i + 1;
                }
                else
                {
                    break;
                }
            }

            for (int i = count - 1; i >= 0; i--)
            {
                var tileModel = bridge.GetDataItem(group, i);
                FSLogger.DebugC("Tile = %s1, FixedPosition  = %s2",
                    tileModel?.Tile?.ID,
                    tileModel?.CurrentElement?.FixedPosition == true ? "T" : "F"
                );
                if (tileModel?.Type != "MultiTileView" && tileModel?.CurrentElement?.FixedPosition == true)
                {
                    endIndex = i - 1;
                }
                else
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Arms the timeout only while the state reports moving and the move was requested with a
        /// timeout.
        /// </summary>
        private void StartMoveFinishTimer()
        {
            if (CurrentState.MovingState && useMoveTimeout)
            {
                FSLogger.InfoC("Starting moveFinishTimer");
                moveFinishTimer.Start();
            }
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        /// <summary>
        /// Stopping a running timer also clears useMoveTimeout, so a later StartMoveMode does not
        /// re-arm it until RequestMove sets it again. Each Left or Right step in edit mode calls
        /// this, so the first key step ends the timeout.
        /// </summary>
        private void StopMoveFinishTimer()
        {
            if (moveFinishTimer.IsRunning())
            {
                FSLogger.DebugC("Stop moveFinishTimer");
                moveFinishTimer.Stop();
                useMoveTimeout = false;
            }
        }

        /// <summary>
        /// Handles key downs on the list. Returning true consumes the key. Every key down first
        /// stops the long-press timer. Key ups, and key downs that break out of the switch, go to
        /// CheckKeyUpEvent, which returns false.
        /// </summary>
        bool OnLayerKeyEvent(object source, NUIView.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.InfoC("keyname = %s1", e.Key.KeyPressedName);
                var keyName = e.Key.KeyPressedName;

                StopLongPressTimer();

                switch (keyName)
                {
                    case "Right":
                        // Menu mode swallows Left and Right; otherwise edit mode moves the tile.
                        // Right counts as forward in left-to-right layouts, and Left counts as
                        // forward in RTL.
                        if (movableMenuMode || AppsKeyProcessing(keyName, SystemProperty.Instance.UIDirection != UIDirection.RTL))
                            return true;
                        break;
                    case "Left":
                        if (movableMenuMode || AppsKeyProcessing(keyName, SystemProperty.Instance.UIDirection == UIDirection.RTL))
                            return true;
                        break;
                    case "Return":
                        // Return goes to an open menu first, then confirms a move, and only after
                        // that becomes a click or long press through ProcessKeyReturn, which
                        // returns true.
                        if (FocusToMenu() || FinishMoveMode())
                            return true;
                        return ProcessKeyReturn();
                    case "XF86Home":
                    case "XF86Back":
                    case "XF86Exit":
                    case "XF86AndroidMenu":
                    case "XF86KeyQuickSetting":
                        // These keys cancel menu mode with a focus pop, or else cancel the move.
                        // The key is consumed only when one of the two was active; otherwise it
                        // falls through unconsumed.
                        if (CancelMenuMode(true) || CancelMoveMode())
                        {
                            // Only for Home in the system edit layer: stores the hide_toast custom
                            // key and sends HideToast.
                            if (keyName == "XF86Home" && this is SystemEditNListLayerView)
                            {
                                Vdb.GetInstance().SetCustomKey("hide_toast", true);
                                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideToast, true);
                            }
                            return true;
                        }
                        break;
                    case "Down":
                    case "Up":
                        if (UpDownKeyProcess(keyName))
                            return true;
                        break;
                    default:
                        // Any other key is swallowed while the list is in edit mode, so only the
                        // keys above act during a move.
                        if (baseList.EditModeEnabled)
                            return true;
                        break;
                }
            }
            return CheckKeyUpEvent(e);
        }

        /// <summary>
        /// Returns whether Up or Down is consumed. For MenuR1F1 and MenuR2F1, Down asks for the
        /// focused tile's menu with isMovableMenu false, unless a menu or move is active, in which
        /// case the key is blocked; Up enters an open menu. For other types, Down enters an open
        /// menu and Up is consumed only in menu mode. Either key is consumed while moving.
        /// </summary>
        bool UpDownKeyProcess(string key)
        {
            if (GetMenuFocusType() == FocusType.MenuR1F1 || GetMenuFocusType() == FocusType.MenuR2F1)
            {
                if (key == "Down")
                {
                    if (movableMenuMode || CurrentState.MovingState) {  // block the key event when moving mode
                        return true;
                    }
                    else
                    {
                        return ShowFocusedItemMenu(false);
                    }
                }
                else
                {
                    return FocusToMenu() || CurrentState.MovingState;
                }
            }
            else
            {
                return (key == "Down" ? FocusToMenu() : movableMenuMode) || CurrentState.MovingState;
            }
        }

        /// <summary>
        /// Completes a short press of Return. If the long-press timer is still running at key up,
        /// the second has not passed, so the timer is stopped and an ordinary click follows. Always
        /// returns false.
        /// </summary>
        protected bool CheckKeyUpEvent(NUIView.KeyEventArgs e)
        {
            if (e?.Key?.State == Key.StateType.Up)
            {
                using (new CheckTime("CT:CheckKeyUpEvent:" + e.Key.State + "/" + e.Key.KeyPressedName))
                {
                    switch (e.Key.KeyPressedName)
                    {
                        case "Return":
                            if (longPressTimer.IsRunning())
                            {
                                StopLongPressTimer();

                                FSLogger.CheckTimeC("Press Return");
                                baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                                OnItemClick(groupIndex, itemIndex);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clearing returnKeyPressed as well turns a tick that was already due into a no-op.
        /// </summary>
        void StopLongPressTimer()
        {
            longPressTimer.Stop();
            returnKeyPressed = false;
        }

        /// <summary>
        /// Forces isPrecreation to true for every inserted tile, whatever the caller passed.
        /// </summary>
        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile, true);
        }

        /// <summary>
        /// In menu mode an item update reapplies the focusable range, because GetEditableIndex
        /// depends on the tiles' fixed positions.
        /// </summary>
        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnUpdateItem(groupIndex, itemIndex, tile);
            if (movableMenuMode)
            {
                SetMenuModeRange(true);
            }
        }

        /// <summary>
        /// A cancelled move request also ends an active move by rolling it back.
        /// </summary>
        protected override void OnCancelRequestMove()
        {
            base.OnCancelRequestMove();
            FSLogger.DebugC("EditModeView.OnCancelRequestMove");
            CancelMoveMode();
        }

        /// <summary>
        /// While moving, or on B2B setups where apps are not downloadable or this is the system
        /// edit layer, Return clicks at once. Otherwise it arms the 1000 ms long-press timer, and
        /// the result comes from the key up (click) or the tick (long press). Always returns true.
        /// </summary>
        bool ProcessKeyReturn()
        {
            FSLogger.DebugC("IsB2BSupport=%s1, IsAppDownloadable=%s2",
                IsB2BSupport ? "T" : "F", IsAppDownloadable ? "T" : "F");
            if (CurrentState.MovingState ||
                (IsB2BSupport && (!IsAppDownloadable || this is SystemEditNListLayerView)))
            {
                FSLogger.CheckTimeC("Press Return");
                baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                OnItemClick(groupIndex, itemIndex);
            }
            else
            {
                if (!longPressTimer.IsRunning())
                {
                    returnKeyPressed = true;
                    longPressTimer.Start();
                }
            }
            return true;
        }

        /// <summary>
        /// Before a click, deactivates the TV source when the clicked view is a loaded
        /// WebAppLauncher and the system has been up no more than 120 seconds. Views that are not
        /// loaded skip the type check. A read or parse failure skips the deactivation for this
        /// click only.
        /// </summary>
        void CheckStopVideo(int group, int item)
        {
            if (!IsNeedStopVideo)
            {
                FSLogger.DebugC("more 120 seconds");
                return;
            }

            if (baseList.GetLoadedItemView(group, item) is TileView tileView)
            {
                if ((string)tileView.TileType != "WebAppLauncher")
                {
                    FSLogger.InfoC("no webapp");
                    return;
                }
            }

            using (StreamReader reader = new StreamReader("/proc/uptime"))
            {
                try
                {
                    string text = reader.ReadToEnd();
                    // /proc/uptime holds seconds since boot, then idle seconds, separated by a
                    // space. The first field is parsed with invariant culture, so the decimal
                    // point reads the same in every locale. Example: "95.32 310.10" gives 95.32,
                    // which is not above 120, so DeactivateSource runs.
                    string[] split = text.Split(' ');
                    float uptime = float.Parse(split[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                    FSLogger.InfoC("current uptime = %f1", uptime);

                    if (uptime > 120f)
                    {
                        /*
                            The uptime since boot is read from /proc/uptime.
                            If "uptime" value is larger than 120, CSFS don't stop HDMI video when the app is launched.
                        */
                        IsNeedStopVideo = false;
                        FSLogger.InfoC("more 120 seconds");
                        return;
                    }
                }
                catch (global::System.Exception)
                {
                    FSLogger.ErrorC("Read /proc/uptime - fail");
                    return;
                }
            }
            TVServiceController.GetInstance().DeactivateSource();
        }

        /// <summary>
        /// Click events are ignored. Execute and LongPressExecute set the last input to the movable
        /// remote type. In menu mode both are absorbed and enter the menu unless focus just moved
        /// to another tile. Otherwise Execute confirms a move or clicks, and LongPressExecute tries
        /// LongPressAction and then clicks.
        /// </summary>
        protected override void OnItemClickEvent(object sender, ItemClickEventArgs e)
        {
            FSLogger.DebugC("[%s1].%s2 Group = %d1, item = %d2", e.GroupIndex, e.ItemIndex, tag, e.Type);
            // updateMenu is read and then cleared, so it affects one click only.
            var isLastInputMovable = !updateMenu;
            updateMenu = false;
            if (e.Type == "Click")
            {
            }
            else if (e.Type == "Execute")
            {
                KeyChecker.GetInstance().LastInputRemoteType = RemoteType.Movable;
                if (ExecuteMoveableFocusToMenu(isLastInputMovable) || FinishMoveMode())
                    return;
                OnItemClick(e.GroupIndex, e.ItemIndex);
            }
            else if (e.Type == "LongPressExecute")
            {
                KeyChecker.GetInstance().LastInputRemoteType = RemoteType.Movable;
                if (ExecuteMoveableFocusToMenu(isLastInputMovable))
                    return;
                if (!LongPressAction(e.GroupIndex, e.ItemIndex))
                    OnItemClick(e.GroupIndex, e.ItemIndex);
            }
        }


        /// <summary>
        /// Returns true whenever menu mode is on, so the click never reaches the tile. focusToMenu
        /// only decides whether focus also enters the menu.
        /// </summary>
        private bool ExecuteMoveableFocusToMenu(bool focusToMenu)
        {
            if (movableMenuMode)
            {
                if (focusToMenu && FocusToMenu())
                    return true;
                // Ignore the click event of menu when meny mode
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every click path in this class goes through here, so the video check always runs before
        /// ItemClick.
        /// </summary>
        void OnItemClick(int groupIndex, int itemIndex)
        {
            CheckStopVideo(groupIndex, itemIndex);
            ItemClick(groupIndex, itemIndex);
        }

        /// <summary>
        /// In edit mode, moves the focused item one place through the bridge, lets
        /// EditModeLauncherNavigation update the view model and announce, then redraws the list and
        /// consumes the key. Outside edit mode it returns false.
        /// </summary>
        bool AppsKeyProcessing(string keyName, bool isForward)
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
                baseList?.NotifyDataChanged(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the focused item one place forward unless it is last or its neighbour in keyName's
        /// direction is fixed. Example: focus at 3 of 6 moves the item to 4 and sets last focus to
        /// 4.
        /// </summary>
        private void MoveForward(string keyName)
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (itemIndex >= 0 && !IsLastItem(groupIndex, itemIndex) && !IsNextItemFixed(groupIndex, itemIndex, keyName))
            {
                bridge.Move(groupIndex, itemIndex, itemIndex + 1);
                SetLastFocusIndex(groupIndex, itemIndex + 1, LastFocusOffset);
            }
        }

        /// <summary>
        /// Same as MoveForward in the other direction. Index 0 cannot move back.
        /// </summary>
        private void MoveBackward(string keyName)
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (itemIndex > 0 && !IsNextItemFixed(groupIndex, itemIndex, keyName))
            {
                bridge.Move(groupIndex, itemIndex, itemIndex - 1);
                SetLastFocusIndex(groupIndex, itemIndex - 1, LastFocusOffset);
            }
        }

        /// <summary>
        /// The view model finds the neighbour for the given direction, and the result is whether
        /// that neighbour has a fixed position.
        /// </summary>
        internal bool IsNextItemFixed(int groupIndex, int itemIndex, string direction)
        {
            var nextTile = vm.GetNextTile(groupIndex, itemIndex, out _, out _, direction);
            return nextTile?.CurrentElement?.FixedPosition == true;
        }

        /// <summary>
        /// True only when the item is the last in its group.
        /// </summary>
        internal bool IsLastItem(int groupIndex, int itemIndex)
        {
            if (itemIndex + 1 == bridge.GetItemCount(groupIndex))
            {
                return true;
            }
            return false;
        }

        protected override void CreateLayerView()
        {
            base.CreateLayerView();
        }

        /// <summary>
        /// Runs only while moving and shown. It moves the view-model entry one step in the given
        /// direction and speaks the result: blocked by a fixed neighbour, blocked at an end, or the
        /// new neighbours on both sides. Every call ends by stopping the move timeout.
        /// </summary>
        void EditModeLauncherNavigation(string direction)
        {
            FSLogger.DebugC("LauncherNavigation %s1 CurrentState.MovingState %s2 CurrentState.Shown %s3", direction, CurrentState.MovingState ? "T" : "F", CurrentState.Shown ? "T" : "F");
            if (CurrentState.MovingState && CurrentState.Shown)
            {
                var movingTile = vm.GetMovingPosition(false);
                if (movingTile == null)
                {
                    FSLogger.ErrorC("moving position is null");
                    return;
                }
                var tileViewModel = vm.GetTileViewModel(movingTile.Group, movingTile.Item);
                var title = GetTtsTitle(tileViewModel?.Tile);
                if (IsNextItemFixed(movingTile.Group, movingTile.Item, direction))
                {
                    // fixed item. can't move
                    FSLogger.DebugC("Next item is fixed, don't move");
                    // A fixed neighbour blocks the step. The message is picked by direction, and
                    // the view model is left unchanged.
                    var msg = string.Format((direction == "Left" ? ResourceTts.Text(ResourceTts.TextType.Text0012) : ResourceTts.Text(ResourceTts.TextType.Text0013)), title);
                    TtsPlayer.Play(msg);
                    return;
                }

                // The view model computes the target index. A value below zero, or at or past the
                // item count, means the tile is already at an end.
                var nextIndex = vm.GetNextItemIndex(movingTile.Item, direction);
                FSLogger.DebugC("nextIndex = %d1", nextIndex);
                if (nextIndex < 0)
                {
                    var msg = string.Format(ResourceTts.Text(ResourceTts.TextType.Text0012), title);
                    TtsPlayer.Play(msg);
                }

                if (!(nextIndex < this.bridge.GetItemCount(movingTile.Group)))
                {
                    var msg = string.Format(ResourceTts.Text(ResourceTts.TextType.Text0013), title);
                    TtsPlayer.Play(msg);
                }

                // Only an in-range target moves the entry in the view model.
                if (nextIndex >= 0 && nextIndex < bridge.GetItemCount(movingTile.Group))
                {
                    vm.ItemMoved(movingTile.Group, movingTile.Item, nextIndex);
                    var nextTileViewModel = vm.GetTileViewModel(movingTile.Group, nextIndex);

                    // After the move the tile is checked again. If it now borders a fixed tile or
                    // an end in the same direction, the edge message plays instead of the
                    // neighbours. Example: with 5 items, if the next index after 3 is 4, the
                    // neighbours are named; if it is 5, the edge message plays.
                    if (IsNextItemFixed(movingTile.Group, nextIndex, direction) ||
                        vm.GetNextItemIndex(nextIndex, direction) >= this.bridge.GetItemCount(movingTile.Group)
                        || vm.GetNextItemIndex(nextIndex, direction) < 0)
                    {
                        // first or last item. can't move
                        var msg = string.Format((direction == "Left" ? ResourceTts.Text(ResourceTts.TextType.Text0012) : ResourceTts.Text(ResourceTts.TextType.Text0013)), title);
                        TtsPlayer.Play(msg);
                    }
                    else
                    {
                        // Neighbour titles fall back to subtitles through GetTtsTitle.
                        var left = vm.GetNextTile(movingTile.Group, nextIndex, out _, out _, "Left");
                        string leftTitle = GetTtsTitle(left);

                        var right = vm.GetNextTile(movingTile.Group, nextIndex, out _, out _, "Right");
                        string rightTitle = GetTtsTitle(right);

                        var msg = string.Format(ResourceTts.Text(ResourceTts.TextType.Text0011), title, leftTitle, rightTitle);
                        TtsPlayer.Play(msg);
                    }
                }
                baseList?.NotifyDataChanged(true);
           }
           StopMoveFinishTimer();
        }

        /// <summary>
        /// Returns false when either focused index is -1. Otherwise it defers to ShowMenu, whose
        /// base only records the position and returns false, so a menu appears only when a subclass
        /// overrides it.
        /// </summary>
        public override bool ShowFocusedItemMenu(bool isMovableMenu)
        {
            FSLogger.DebugC();
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (groupIndex == -1 || itemIndex == -1)
            {
                FSLogger.ErrorC("ShowMenu is FAIL. groupIndex = %d1,itemIndex = %d2", groupIndex, itemIndex);
                return false;
            }

            return ShowMenu(groupIndex, itemIndex, isMovableMenu);
        }

        /// <summary>
        /// Reads the menu items from the tile's current element, and a null or empty list gives
        /// false. isMovableMenu is not read here.
        /// </summary>
        protected virtual bool HasMenu(Tile tile, out List<MenuItemData> menuItems, bool isMovableMenu = true)
        {
            menuItems = tile?.CurrentElement?.MenuData;
            if (menuItems == null || !(menuItems.Count > 0))
            {
                FSLogger.ErrorC("has no menu item!");
                return false;
            }
            FSLogger.DebugC("menuItems count : %d1", menuItems.Count);
            return true;
        }

        /// <summary>
        /// Records the position in showMenuGroupIndex and showMenuItemIndex, which SetMenuModeRange
        /// and ListFocusChange read.
        /// </summary>
        protected virtual bool ShowMenu(int groupIndex, int itemIndex, bool isMovableMenu, bool withAni = true)
        {
            showMenuGroupIndex = groupIndex;
            showMenuItemIndex = itemIndex;
            return false;
        }

        /// <summary>
        /// For Left and Right, moves last focus to the neighbouring tile when it has a menu and
        /// returns true. A neighbour without a menu, or none at all, gives false. Other directions
        /// return true and change nothing.
        /// </summary>
        protected bool CheckNextItemMenu(string direction)
        {
            if (direction == "Right" || direction == "Left")
            {
                var nxtGrpIdx = LastFocusGroupIndex;
                var nxtItmIdx = LastFocusItemIndex;

                // The neighbour's indexes come back through the out parameters and overwrite the
                // starting values.
                var tile = vm.GetNextTile(LastFocusGroupIndex, LastFocusItemIndex, out nxtGrpIdx, out nxtItmIdx, direction);

                if (tile != null && HasMenu(tile, out var menus))
                {
                    SetLastFocusIndex(nxtGrpIdx, nxtItmIdx, LastFocusOffset);
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hides, disposes and clears the field, so a second call does nothing.
        /// </summary>
        protected void HideMenu()
        {
            if(menu != null)
            {
                menu.HideMenu(false);
                menu.Dispose();
                menu = null;
            }
        }

        /// <summary>
        /// On: limits focus to the editable range of the menu's group, provided the group exists
        /// and is not empty. Off, or when that group is missing or empty: drops the range and, when
        /// the list is not in edit mode and withDimOff is set, exits edit mode and disables outside
        /// touches.
        /// </summary>
        private void SetMenuModeRange(bool on, bool withDimOff = true)
        {
            FSLogger.InfoC("menuMode[%s1] EditMode[%s2]", on ? "On" : "Off", baseList.EditModeEnabled ? "True" : "False");
            if (on == true && bridge.GetGroupCount() > showMenuGroupIndex && bridge.GetItemCount(showMenuGroupIndex) > 0 )
            {
                /*
                    Editmode의 True/False 여부에 따라 Menu의 첫 focus ~ 마지막 focus index가 달라진다. 
                    즉, Menu 진입시 Editmode 성립 여부로 Menu 구성 기준을 잡아야 한다.
                    Editmode가 본인인 상황에선 prepare_editMode로, 
                    Editmode가 본인이 아닌 상황에서는 prepare_menuMode로 경우를 나누어 수행하도록 개선한다.
                    EditModeDListLayerView.cs만 Editmode가 항상 true인 상황임.
                */
                GetEditableIndex(showMenuGroupIndex, out int start, out int last);
                // Happens when every tile in the group is fixed, and the existing range is left as
                // it was.
                if ( start > last) {
                    FSLogger.ErrorC("StartIndex[%d1] > lastIndex[%d2]", start, last);
                    return;
                }
                baseList.PrepareEditMode(showMenuGroupIndex, start, last);
                baseList.SetFocusableRange(showMenuGroupIndex, start, last);
            }
            else
            {
                if (!baseList.EditModeEnabled && withDimOff)
                {
                    baseList.ExitEditMode(true);
                    DisableOutsideTouchEvent();
                }
                baseList.ClearFocusableRange();
            }
        }

        /// <summary>
        /// In menu mode, sets updateMenu when focus lands on a different tile than the shown menu,
        /// reapplies the range, and calls ShowMenu for the new tile with withAni false. A false
        /// result hides the old menu. The base is notified last.
        /// </summary>
        internal override void ListFocusChange(int groupIndex, int itemIndex) {
            FSLogger.DebugC("ListFocusChange");
            updateMenu = false;
            if (movableMenuMode)
            {
                FSLogger.DebugC("ListFocusChange %d1, %d2", groupIndex, itemIndex);
                if (showMenuGroupIndex != groupIndex || showMenuItemIndex != itemIndex)
                    updateMenu = true;

                SetMenuModeRange(true);
                if (!ShowMenu(groupIndex, itemIndex, movableMenuMode, false))
                {
                    HideMenu();
                }
            }
            base.ListFocusChange(groupIndex, itemIndex);
        }

        /// <summary>
        /// Stops any pending long press. Ends menu mode without popping focus unless focus moves to
        /// the menu or page type, and ends a move unless focus moves to the page type. Only outside
        /// menu mode does the menu receive the transition.
        /// </summary>
        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            FSLogger.DebugC("oldFocus.Type = %s1 newFocus.Type = %s2", oldFocus.Type.GetEnumName(), newFocus.Type.GetEnumName());

            StopLongPressTimer();

            if (!(newFocus.Type == GetMenuFocusType() || newFocus.Type == GetPageFocusType()))
            {
                CancelMenuMode(false);
            }

            if (newFocus.Type != GetPageFocusType() && CurrentState.MovingState)
            {
                CancelMoveMode();
            }

            if (!movableMenuMode)
            {
                menu?.OnFocusTransition(oldFocus, newFocus, animate);
            }
        }

        /// <summary>
        /// A relayout cancels a move, which rolls it back, and cancels menu mode with a focus pop
        /// before the base lays out again.
        /// </summary>
        internal override void OnRelayout()
        {
            if (CurrentState.MovingState)
            {
                CancelMoveMode();
            }
            if (movableMenuMode)
            {
                CancelMenuMode(true);
            }
            base.OnRelayout();
        }

        /// <summary>
        /// Refreshes the indicator on the last focused tile, but only when its view is loaded and
        /// is a TileViewWrapper.
        /// </summary>
        private void UpdateIndicator()
        {
            if (baseList?.GetLoadedItemView(LastFocusGroupIndex, LastFocusItemIndex) is TileViewWrapper tileView)
            {
                tileView.UpdateIndicator();
            }
        }

        /// <summary>
        /// Speaks the move-start message for the tile, chosen by tile type. The first format
        /// receives the title twice.
        /// </summary>
        private void PlayTtsByMoveMode(TileViewModel tileViewModel)
        {
            var title = GetTtsTitle(tileViewModel?.Tile);
            var type = tileViewModel?.Type ?? "";

            string tts;
            if (GetTtsModeFromType(type) == TtsPlayer.Mode.OnlyOrderChange)
            {
                tts = string.Format(ResourceTts.Text(ResourceTts.TextType.Text0006), title, title);
            }
            else
            {
                tts = string.Format(ResourceTts.Text(ResourceTts.TextType.Text0007), title);
            }

            TtsPlayer.Play(tts);
        }

        /// <summary>
        /// Returns the title, or the subtitle when the title is null or empty, or an empty string
        /// when both are missing.
        /// </summary>
        private string GetTtsTitle(Tile tile)
        {
            var title = tile?.CurrentElement?.Title;
            var subtitle = tile?.CurrentElement?.Subtitle ?? "";
            return String.IsNullOrEmpty(title) ? subtitle : title;
        }

        /// <summary>
        /// Only SourceLauncherMovable maps to OnlyOrderChange. Every other type string maps to
        /// OnlyPageIndicator.
        /// </summary>
        private TtsPlayer.Mode GetTtsModeFromType(string type)
        {
            return type == "SourceLauncherMovable"
                ? TtsPlayer.Mode.OnlyOrderChange
                : TtsPlayer.Mode.OnlyPageIndicator;
        }

    }
}
