/*
 * Runs a five-button panel-key menu. OnCreate picks one of three view variants from the system
 * info manager and collects that view's image tiles into _btnTiles in the order of the view
 * model's MenuItemIds; GetLayout and OnDestroy follow the same three-way branch. Direction keys
 * move focus through NextIndexTable, and a center release runs the focused item's command. A held
 * center key, or a held touch on the smart monitor, runs the item's long command once a 450 ms
 * timer fires. _currFocusIndex is the cursor that keys, touch and timer callbacks all read to find
 * the current item.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.TizenTV.Infrastructures;
using PanelKeyApp.TizenTV.Views;
using PanelKeyApp.Core.ViewModels;
using PanelKeyApp.Core.Shared;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.ContentPages
{
    public class FiveWayMenuContentPage : ContentPage
    {
        /// <summary>
        /// Passed to the base constructor: 10000 ms, compared with the 3000 ms used by the guidance
        /// and lock pages.
        /// </summary>
        private const uint LIFECYCLE_DURATION_IN_MS = 10000;
        /// <summary>
        /// Hold time shared by the key long-press timer and the touch long-press timer; a shorter
        /// press stays a normal command.
        /// </summary>
        private const uint LONG_CLICKED_DURATION_IN_MS = 450;
        private FiveWayMenuViewModel _model;
        /// <summary>
        /// Only one of these three views is created in OnCreate and the other two stay null, so
        /// every use repeats the same device check.
        /// </summary>
        private PanelButtonMenuEx _view;
        private PanelButtonMenuForMonitorEx _monitorView;
        private PanelButtonMenuForSmartMonitorEx _smartmonitorView;
        /// <summary>
        /// Filled in MenuItemIds order, so tile i and MenuItemIds[i] refer to the same item.
        /// </summary>
        private readonly List<ImageTileBottom> _btnTiles;
        /// <summary>
        /// Index into _btnTiles of the focused tile. It starts at 2, the center of the cross, and
        /// keeps its value across hide and show because only the constructor sets it to 2.
        /// </summary>
        private int _currFocusIndex;
        private readonly ITimer _longPressTimer;

        /// <summary>
        /// Set by OnMousePressTimeOut when a touch is held past 450 ms. Touch Up reads it and
        /// clears it to choose between the long command and the normal command.
        /// </summary>
        private bool bIsMouseLongPress;
        private readonly ITimer _mousePressTimer;

        private const int DirectionUp = 0;
        private const int DirectionDown = 1;
        private const int DirectionLeft = 2;
        private const int DirectionRight = 3;
        /// <summary>
        /// Rows are the current focus index and columns are the direction constants, laying out a
        /// cross: 0 top, 1 left, 2 center, 3 right, 4 bottom. Moves off an edge wrap around, e.g.
        /// left from 1 gives 3 and up from 0 gives 4. Every entry lies in 0 to 4, so five tiles are
        /// needed.
        /// </summary>
        private static readonly int[,] NextIndexTable = new int[,]
        {
            // up, down, left, right
            { 4, 2, 1, 3 },
            { 0, 4, 3, 2 },
            { 0, 4, 1, 3 },
            { 0, 4, 2, 1 },
            { 2, 0, 1, 3 },
        };

        public FiveWayMenuContentPage(ILogger logger, ISystemInfoManager sysMgr, ITtsService tts, INavigation navi)
            : base(logger, sysMgr, tts, navi, LIFECYCLE_DURATION_IN_MS)
        {
            _longPressTimer = new TizenTVTimer(_logger);
            _mousePressTimer = new TizenTVTimer(_logger);
            _btnTiles = new List<ImageTileBottom>();
            _currFocusIndex = 2;
        }

        protected override void OnCreate()
        {
            // Both timers get their duration and callback here, but they only run after Start is
            // called by the key or touch handlers.
            _longPressTimer.Create(LONG_CLICKED_DURATION_IN_MS, OnLongPressTimeOut);
            _mousePressTimer.Create(LONG_CLICKED_DURATION_IN_MS, OnMousePressTimeOut);
            bIsMouseLongPress = false;
            _model = new FiveWayMenuViewModel(_logger, _sysMgr, _navi);
            // The non-smart check comes first, so a device reporting both kinds of monitor gets
            // the plain monitor view.
            if (_sysMgr.IsNonSmartMonitor())
            {
                _monitorView = new PanelButtonMenuForMonitorEx();
            }
            else if(_sysMgr.IsSmartMonitor())
            {
                _smartmonitorView = new PanelButtonMenuForSmartMonitorEx(_logger, _durationTimer);
            }
            else
            {
                _view = new PanelButtonMenuEx();
            }
            // count pairs each menu id with the view tile at the same index, so each view must
            // supply at least as many ImageTiles as there are menu items.
            var count = 0;
            foreach (var id in _model.MenuItemIds)
            {
                var overlay = GetItemImageOverlay(id);
                if (_sysMgr.IsNonSmartMonitor())
                {
                    _btnTiles.Add(_monitorView.ImageTiles[count]);
                }
                else if(_sysMgr.IsSmartMonitor())
                {
                    _btnTiles.Add(_smartmonitorView.ImageTiles[count]);
                    // Only smart-monitor tiles take touch input. OnDestroy detaches these handlers
                    // before it disposes the view.
                    _btnTiles[count].TouchEvent += OnTouchEvent;
                }
                else
                {
                    _btnTiles.Add(_view.ImageTiles[count]);
                }
                // Every item except AirplayOnOff gets this overlay color preset.
                if (overlay)
                    _btnTiles[count].AdditionalInfo2MainImageThemeOverlayColorPreset = "CP_Info1100";
                count++;
            }
        }

        protected override void OnDestroy()
        {
            _longPressTimer.Destroy();
            _mousePressTimer.Destroy();
            if (_sysMgr.IsNonSmartMonitor())
            {
                _monitorView.Dispose();
            }
            else if(_sysMgr.IsSmartMonitor())
            {
                for (var i = 0; i < _btnTiles.Count; i++)
                    _btnTiles[i].TouchEvent -= OnTouchEvent;
                _smartmonitorView.Dispose();
            }
            else
            {
                _view.Dispose();
            }
        }

        protected override void OnShow()
        {
            // Texts are refreshed on each show, so the model's current text appears every time the
            // page is shown.
            for (var buttonIndex = 0; buttonIndex < _btnTiles.Count; buttonIndex++)
            {
                var menuItemId = _model.MenuItemIds[buttonIndex];
                _btnTiles[buttonIndex].MainText = _model.GetItemText(menuItemId);
            }
            if(_sysMgr.IsSmartMonitor())
            {
                _smartmonitorView.HintText = _model.HintText;
                // The hint area shows only when the model reports a game-setting hint.
                // UpdateLayout runs after the toggle so the view is laid out again.
                if (_model.HasGameSettingHint())
                {
                    _smartmonitorView.ShowHintArea();
                }
                else
                {
                    _smartmonitorView.HideHintArea();
                }
                _smartmonitorView.UpdateLayout();
            }

            // Restores focus to the remembered tile, which is 2 on the first show.
            _btnTiles[_currFocusIndex].SetFocus();

            _tts.Read(_model.AppearTTSText);
        }

        protected override void OnHide()
        {
            _tts.Stop();
        }

        protected override void OnKeyPressed(PanelKeyId keyId)
        {
            switch (keyId)
            {
                case PanelKeyId.GAMEPAD_UP:
                case PanelKeyId.GAMEPAD_DOWN:
                case PanelKeyId.GAMEPAD_LEFT:
                case PanelKeyId.GAMEPAD_RIGHT:
                    // Focus moves first, so the TTS text read next belongs to the newly focused
                    // item.
                    var dir = GetDirectionByPanelKeyId(keyId);
                    MoveFocus(dir);
                    var menuItemId = _model.MenuItemIds[_currFocusIndex];
                    _tts.Read(_model.GetItemTTSText(menuItemId));
                    break;
                // Starts the 450 ms timer only if the focused item allows a long press and a
                // game-setting hint exists. If the timer fires, OnLongPressTimeOut runs the long
                // command. If the matching release reaches OnKeyReleased first, the timer stops
                // and nothing runs.
                case PanelKeyId.GAMEPAD_CENTER_LONG_RELEASED:
                    // long press handling
                    var menuItemIdOfCenter = _model.MenuItemIds[_currFocusIndex];
                    if (_model.CanLongPress(menuItemIdOfCenter) && _model.HasGameSettingHint())
                    {
                        _longPressTimer.Start();
                    }
                    break;
            }
        }

        protected override void OnKeyReleased(PanelKeyId keyId)
        {
            switch (keyId)
            {
                case PanelKeyId.GAMEPAD_CENTER:
                    var menuItemId = _model.MenuItemIds[_currFocusIndex];
                    _model.OnCommand(menuItemId);
                    break;
                case PanelKeyId.GAMEPAD_CENTER_LONG_RELEASED:
                    _longPressTimer.Stop();
                    break;
            }
        }

        /// <summary>
        /// Handles touches on smart-monitor tiles. Down focuses the touched tile, speaks its text,
        /// starts the press timer and stops _durationTimer. Up restarts _durationTimer and picks
        /// the long or normal command. Both return true; other touch states return false.
        /// </summary>
        private bool OnTouchEvent(object source, View.TouchEventArgs e)
        {
            var button = source as ImageTileBottom;
            if(null == button)
            {
                _logger.Info("not a button!");
                return false;
            }
            var touchState = e.Touch.GetState(0);
            if(touchState == PointStateType.Down)
            {
                _logger.Info("mouse click down!");
                for(int i=0; i< _btnTiles.Count; i++)
                {
                    if (button == _btnTiles[i])
                    {
                        if (_currFocusIndex != i)
                        {
                            _btnTiles[_currFocusIndex].KillFocus();
                            _currFocusIndex = i;
                            _btnTiles[_currFocusIndex].SetFocus();
                        }
                        var menuItemId = _model.MenuItemIds[_currFocusIndex];
                        _tts.Read(_model.GetItemText(menuItemId));
                        _mousePressTimer.Start();
                        _durationTimer.Stop();
                    }
                }
                // Cleared on each Down so that a long press from an earlier touch cannot carry
                // over.
                bIsMouseLongPress = false;
                return true;
            }
            else if(touchState == PointStateType.Up)
            {
                _logger.Info("mouse click up!");
                _durationTimer.Start();
                _mousePressTimer.Stop();
                // Up acts on the focused item, which Down set to the touched tile.
                var menuItemId = _model.MenuItemIds[_currFocusIndex];
                if (bIsMouseLongPress)
                {
                    // A held touch on an item that can't long press, or held while no hint exists,
                    // runs no command at all, not even the normal one.
                    if (_model.CanLongPress(menuItemId) && _model.HasGameSettingHint())
                    {
                        _model.OnLongCommand(menuItemId);
                    }
                    bIsMouseLongPress = false;
                }
                else
                {
                    _model.OnCommand(menuItemId);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the view that OnCreate built, using the same branch order.
        /// </summary>
        public override object GetLayout()
        {
            if (_sysMgr.IsNonSmartMonitor())
            {
                return _monitorView;
            }
            else if(_sysMgr.IsSmartMonitor())
            {
                return _smartmonitorView;
            }
            return _view;
        }

        /// <summary>
        /// Example: from focus 2, direction right gives NextIndexTable[2,3] = 3. The old tile loses
        /// focus before the new one gains it.
        /// </summary>
        private void MoveFocus(int dir)
        {
            _btnTiles[_currFocusIndex].KillFocus();
            _currFocusIndex = NextIndexTable[_currFocusIndex, dir];
            _btnTiles[_currFocusIndex].SetFocus();
        }

        /// <summary>
        /// Any key other than the four directions throws; OnKeyPressed only calls this for those
        /// four.
        /// </summary>
        private int GetDirectionByPanelKeyId(PanelKeyId keyId)
        {
            return keyId switch
            {
                PanelKeyId.GAMEPAD_UP => DirectionUp,
                PanelKeyId.GAMEPAD_DOWN => DirectionDown,
                PanelKeyId.GAMEPAD_LEFT => DirectionLeft,
                PanelKeyId.GAMEPAD_RIGHT => DirectionRight,
                _ => throw new ArgumentOutOfRangeException($"{keyId}"),
            };
        }

        private bool GetItemImageOverlay(MenuItemId id)
        {
            return id != MenuItemId.AirplayOnOff ? true : false;
        }

        protected override void OnDurationTimeOut()
        {
            _sysMgr.QuitApp();
        }

        /// <summary>
        /// The timer is stopped here so the long command runs once per hold.
        /// </summary>
        private void OnLongPressTimeOut()
        {
            _logger.Info("long press PanelKeyExit");
            var menuItemId = _model.MenuItemIds[_currFocusIndex];
            if (_longPressTimer != null)
            {
                _longPressTimer.Stop();
            }
            _model.OnLongCommand(menuItemId);
        }

        /// <summary>
        /// Only records the long press. The command waits for touch Up.
        /// </summary>
        private void OnMousePressTimeOut()
        {
            _logger.Info("mouse long press!");
            if (_mousePressTimer != null)
            {
                _mousePressTimer.Stop();
            }
            bIsMouseLongPress = true;
        }

        /// <summary>
        /// Repeats OnShow's hint-area step for the smart monitor after the window rotates.
        /// </summary>
        public override void OnWindowRotated()
        {
            if (_sysMgr.IsSmartMonitor())
            {
                if (_model.HasGameSettingHint())
                {
                    _smartmonitorView.ShowHintArea();
                }
                else
                {
                    _smartmonitorView.HideHintArea();
                }
                _smartmonitorView.UpdateLayout();
            }
        }
    }
}
