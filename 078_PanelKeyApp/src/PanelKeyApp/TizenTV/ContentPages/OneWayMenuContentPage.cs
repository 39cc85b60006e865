/*
 * Shows a one-way menu of image tiles and lets the panel keys or touch pick and run an item.
 * OnCreate chooses one of three views by system type, binds its tiles in order to the view model's
 * menu items, and hides the spare tiles. OnShow fills the texts, restores focus and speaks the
 * page. The key and touch handlers move focus and send commands to the model, and a held Enter on
 * a repeatable item starts continuous switching after a delay. OnCreate must run before the other
 * handlers, which index the tiles and views it builds.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;
using PanelKeyApp.Core.ViewModels;
using PanelKeyApp.TizenTV.Infrastructures;
using PanelKeyApp.TizenTV.Views;
using System.Collections.Generic;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace PanelKeyApp.TizenTV.ContentPages
{
    /// <summary>
    /// 一方向メニューコンテンツページのクラスです。
    /// </summary>
    public class OneWayMenuContentPage : ContentPage
    {
        /// <summary>
        /// Ten seconds, passed to the base page as its lifecycle duration; OnDurationTimeOut quits
        /// the app when that timer expires.
        /// </summary>
        private const uint LIFECYCLE_DURATION_IN_MS = 10000u;
        /// <summary>
        /// Delay of 1.2 seconds between an Enter press on a repeatable item and the call to
        /// OnRepeatTimeOut.
        /// </summary>
        private const uint REPEAT_START_DELAY_IN_MS = 1200u;

        /// <summary>
        /// Only one of the three view fields is set, the one chosen by the system-type checks in
        /// OnCreate; the later methods repeat the same checks, so they only touch that view.
        /// </summary>
        private OneWayMenuViewModel _model;
        private ControlMenuForScreenEx _screenView;
        private ControlMenuForScreenForRotationEx _screenRotationView;
        private ControlMenuForSignageEx _signageView;
        /// <summary>
        /// Tiles in use, in menu-item order; the tile at index i runs the item stored in
        /// _indexToIdMap under key i.
        /// </summary>
        private readonly List<ImageTileBottom> _btnTiles = new List<ImageTileBottom>();
        private readonly Dictionary<int, MenuItemId> _indexToIdMap = new Dictionary<int, MenuItemId>();
        /// <summary>
        /// Starts at 0 and stays within _btnTiles, because MoveFocus wraps and touch sets it to a
        /// found index; OnShow expects at least one menu item.
        /// </summary>
        private int _focusedIndex;
        /// <summary>
        /// Built here, but its delay and callback are bound only in OnCreate.
        /// </summary>
        private readonly ITimer _repeatTimer;

        /// <summary>
        /// OneWayMenuContentPage Constructor
        /// </summary>
        /// <param name="logger"><see cref="ILogger"/></param>
        /// <param name="sysMgr"><see cref="ISystemInfoManager"/></param>
        /// <param name="tts"><see cref="ITtsService"/></param>
        /// <param name="navi"><see cref="INavigation"/></param>
        public OneWayMenuContentPage(ILogger logger, ISystemInfoManager sysMgr, ITtsService tts, INavigation navi)
            : base(logger, sysMgr, tts, navi, LIFECYCLE_DURATION_IN_MS)
        {
            _repeatTimer = new TizenTVTimer(_logger);
        }

        protected override void OnCreate()
        {
            _logger.TraceBegin();

            // Binds the delay and callback; OnKeyPressed starts the timer and OnKeyReleased stops
            // it.
            _repeatTimer.Create(REPEAT_START_DELAY_IN_MS, OnRepeatTimeOut);

            _model = new OneWayMenuViewModel(_logger, _sysMgr, _navi);
            List<ImageTileBottom> imageTiles;
            // Signage is checked before IsSero, and every later branch keeps this order, so the
            // same view is used throughout.
            if (_sysMgr.IsSignage())
            {
                _signageView = new ControlMenuForSignageEx();
                imageTiles = _signageView.ImageTiles;
            }
            else if (_sysMgr.IsSero())
            {
                _screenRotationView = new ControlMenuForScreenForRotationEx();
                imageTiles = _screenRotationView.ImageTiles;
            }
            else
            {
                // Only this view receives the logger and the base duration timer.
                _screenView = new ControlMenuForScreenEx(_logger, _durationTimer);
                imageTiles = _screenView.ImageTiles;
            }

            // Item i takes tile i, so the view needs at least as many tiles as there are items.
            // For example, with 3 items and 5 tiles, tiles 0 to 2 are bound and tiles 3 and 4 are
            // hidden.
            int tempIndex = 0;
            foreach(var itemId in _model.MenuItems)
            {
                // Every item except Gear360 gets the overlay colour preset.
                var isOverlayImage = GetItemImageOverlay(itemId);

                _btnTiles.Add(imageTiles[tempIndex]);

                if(isOverlayImage)
                {
                    // add info1100 color to main image for override.
                    _btnTiles[tempIndex].AdditionalInfo2MainImageThemeOverlayColorPreset = "CP_Info1100";
                }

                // Keys come from the rising tempIndex, so Add never sees a duplicate.
                _indexToIdMap.Add(tempIndex, itemId);
                _btnTiles[tempIndex].TouchEvent += OnTouchEvent;
                ++tempIndex;
            }

            // Continues from the first unbound tile.
            for(;tempIndex < imageTiles.Count; ++tempIndex)
            {
                imageTiles[tempIndex].Hide();
            }

            _logger.TraceEnd();
        }

        protected override void OnDestroy()
        {
            _logger.TraceBegin();

            _repeatTimer.Destroy();

            // Unhooks the touch handlers so the tiles no longer call back into this page once the
            // view is disposed.
            for(var index =0; index < _btnTiles.Count; ++index)
            {
                _btnTiles[index].TouchEvent -= OnTouchEvent;
            }
            // Same branch order as OnCreate, so the view that was created is the one disposed.
            if(_sysMgr.IsSignage())
            {
                _signageView.Dispose();
            }
            else if(_sysMgr.IsSero())
            {
                _screenRotationView.Dispose();
            }
            else
            {
                _screenView.Dispose();
            }

            _logger.TraceEnd();
        }

        protected override void OnShow()
        {
            // Texts are read again on each show, so changes in the model's text appear.
            for(var index = 0; index < _btnTiles.Count; ++index)
            {
                if(_indexToIdMap.TryGetValue(index, out var itemId))
                {
                    _btnTiles[index].MainText = _model.GetItemText(itemId);
                }
            }
            // Restores the last focused tile, so returning to the page keeps the selection.
            _btnTiles[_focusedIndex].SetFocus();

            if(_sysMgr.IsSignage())
            {
                _signageView.Hint1Text = _model.Hint1Text;
                _signageView.Hint2Text = _model.Hint2Text;
                _signageView.UpdateLayout();
            }
            else if(_sysMgr.IsSero())
            {
                _screenRotationView.Hint1Text = _model.Hint1Text;
                _screenRotationView.Hint2Text = _model.Hint2Text;
                _screenRotationView.UpdateLayout();
            }
            else
            {
                _screenView.Hint1Text = _model.Hint1Text;
                _screenView.Hint2Text = _model.Hint2Text;
                _screenView.UpdateLayout();
                // If no layout with that name exists, the null-conditional skips the update.
                _screenView.FindByName<Layout>("_layouts1122L_FlexH_E3847684")?.UpdateLayout();
            }

            // 画面表示時に画面表示音声の読み上げを行う
            _tts.Read(_model.AppearTTSText);
        }

        protected override void OnHide()
        {
            // Stops any speech still running when the page is hidden.
            _tts.Stop();
        }

        /// <summary>
        /// Called when <see cref="PanelKeyId"/> is pressed.
        /// </summary>
        /// <param name="keyId">digiKey</param>
        protected override void OnKeyPressed(PanelKeyId keyId)
        {
            // The command runs at once on press. For a repeatable item the timer starts, and a
            // release before 1200 ms stops it, so continuous switching never begins.
            if(keyId == PanelKeyId.Enter)
            {
                var itemId = _indexToIdMap[_focusedIndex];
                _model.OnCommand(itemId);

                // シーケンススイッチング
                if(_model.CanRepeat(itemId))
                {
                    // タイマーでディレイ時間後にリピート処理を開始
                    _repeatTimer.Start();
                }
            }
        }

        /// <summary>
        /// Called when <see cref="PanelKeyId"/> is released.
        /// </summary>
        /// <param name="keyId">digiKey</param>
        protected override void OnKeyReleased(PanelKeyId keyId)
        {
            // Releasing Source cycles focus forward and then speaks the new item's text.
            if(keyId == PanelKeyId.Source)
            {
                MoveFocus();

                // カーソル移動したら、移動先項目名を読んで欲しい
                if(_indexToIdMap.TryGetValue(_focusedIndex, out var itemId))
                {
                    _tts.Read(_model.GetItemText(itemId));
                }
            }
            else if(keyId == PanelKeyId.Enter)
            {
                // 現在のフォーカス位置からコマンドを取得
                var itemId = _indexToIdMap[_focusedIndex];

                // The model is told of the release whether or not continuous switching began.
                _model.OnLongRelease(itemId);

                // シーケンススイッチ終了
                _repeatTimer.Stop();
            }
        }

        private bool OnTouchEvent(object source, View.TouchEventArgs e)
        {
            // Events from anything but a tile are logged and returned unconsumed.
            if(!(source is ImageTileBottom child))
            {
                _logger.Info("not a button!");
                return false;
            }

            // Only the first touch point is read.
            var state = e.Touch.GetState(0); // use only one touch
            if(state == Tizen.NUI.PointStateType.Down)
            {
                _logger.Info("mouse click down!");

                // A linear search finds the touched tile's index. On Down the duration timer is
                // stopped, so the page cannot quit while a finger is held.
                for(var index = 0; index < _btnTiles.Count; ++index)
                {
                    if(child == _btnTiles[index])
                    {
                        // Loss of focus of the current button and move to the button pressed by the mouse
                        if(_focusedIndex != index)
                        {
                            _btnTiles[_focusedIndex].KillFocus();
                            _focusedIndex = index;
                            _btnTiles[_focusedIndex].SetFocus();
                        }

                        // カーソル移動したら、移動先項目名を読んで欲しい
                        if(_indexToIdMap.TryGetValue(_focusedIndex, out var itemId))
                        {
                            _tts.Read(_model.GetItemText(itemId));
                        }

                        // タイマー停止
                        _durationTimer.Stop();
                    }
                }

                // Down is consumed; the command runs only on Up.
                return true;
            }
            else if(state == Tizen.NUI.PointStateType.Up)
            {
                // Up restarts the duration timer and runs the item that Down focused.
                _logger.Info("mouse click up!");

                // タイマー開始
                _durationTimer.Start();

                // 現在のフォーカス位置からコマンドを取得
                if(_indexToIdMap.TryGetValue(_focusedIndex, out var itemId))
                {
                    _model.OnCommand(itemId);
                }

                return true;
            }

            // Other touch states are not consumed.
            return false;
        }

        /// <summary>
        /// 画面レイアウトデザイン情報を返却する
        /// </summary>
        /// <returns></returns>
        public override object GetLayout()
        {
            // Returns the one view created in OnCreate; all three fields are null before it runs.
            if(_sysMgr.IsSignage())
            {
                return _signageView;
            }
            else if(_sysMgr.IsSero())
            {
                return _screenRotationView;
            }
            else
            {
                return _screenView;
            }
        }

        /// <summary>
        /// 指定したIDのメニュー項目にオーバーレイ画像の表示が必要か。
        /// </summary>
        /// <param name="id">メニュー項目ID</param>
        /// <returns>オーバーレイ画像を表示するならtrue、しないならfalse</returns>
        private bool GetItemImageOverlay(MenuItemId id)
        {
            // Gear360 is the only item whose main image gets no overlay.
            switch(id)
            {
                case MenuItemId.Gear360:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Wraps to the first tile. For example, with 3 tiles and focus at 2, the index becomes 3,
        /// which equals Count, so it resets to 0.
        /// </summary>
        private void MoveFocus()
        {
            _btnTiles[_focusedIndex].KillFocus();

            _focusedIndex++;
            if(_focusedIndex == _btnTiles.Count)
            {
                _focusedIndex = 0;
            }

            _btnTiles[_focusedIndex].SetFocus();
        }

        /// <summary>
        /// Expiry of the duration timer ends the app, not just this page.
        /// </summary>
        protected override void OnDurationTimeOut()
        {
            _sysMgr.QuitApp();
        }

        /// <summary>
        /// リピートタイマータイムアウトコールバック
        /// </summary>
        /// <remarks>
        /// リピートテスト中ボタンを離すとシーケンススイッチの停止をしている。
        /// それでも念の為シーケンス終了処理を入れている。
        /// </remarks>
        private void OnRepeatTimeOut()
        {
            _logger.Info("start consecutive switch!");

            // 現在のフォーカス位置からコマンドを取得
            var itemId = _indexToIdMap[_focusedIndex];

            // Uses the item focused when the timer fires, then stops the timer so continuous start
            // is sent once per press.
            _model.OnContinousStart(itemId);

            // タイマー停止
            _repeatTimer.Stop();
        }
    }
}
