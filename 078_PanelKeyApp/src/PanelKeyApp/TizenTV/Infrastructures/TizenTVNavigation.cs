/*
 * Owns the app window and the single current content page. It configures the window as a
 * transparent, non-focusable notification window, grabs the hardware panel keys and routes their
 * key events to the page as PanelKeyId presses and releases. Create must run before pages or
 * toasts are used, because it sets up components, the default layer and event handlers; Destroy
 * undoes these steps. SwitchTo replaces the page by hiding and destroying the old one and building
 * the next through ContentPageFactory. Toasts are drawn on a popup layer created on first use, and
 * a touch on a page's root layout exits the application.
 */
using System;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using PanelKeyApp.TizenTV.ContentPages;
using PanelKeyApp.TizenTV.Views;
using PanelKeyApp.Core.Shared;
using PanelKeyApp.Core.Infrastructures;

namespace PanelKeyApp.TizenTV.Infrastructures
{
    public class TizenTVNavigation : INavigation
    {
        readonly ILogger _logger;
        readonly ISystemInfoManager _sysMgr;
        readonly TizenTVTtsService _tts;
        readonly ContentPageFactory _pageFactory;
        
        ContentPage _currentPage;

        Layer _mainLayer;
        Layer _popupLayer;
        ToastView _toastView;

        readonly Utils.PanelKeyIdConverter _keyConverter;

        /// <summary>
        /// Only builds collaborators; no window work happens until Create. The factory receives
        /// this instance so that pages can call back into navigation.
        /// </summary>
        public TizenTVNavigation(ILogger logger, ISystemInfoManager sysMgr)
        {
            _logger = logger;
            _sysMgr = sysMgr;

            _tts = new TizenTVTtsService(_logger);
            _keyConverter = new Utils.PanelKeyIdConverter(_sysMgr);
            _pageFactory = new ContentPageFactory(_logger, _sysMgr, this, _tts);
        }
        
        public void Create()
        {
            _logger.TraceBegin();
            
            _tts.Create();
            
            ComponentEntry.Initialize();

            ConfigWindow();

            _mainLayer = Window.Instance.GetDefaultLayer();

            Window.Instance.KeyEvent += WindowInstance_KeyEvent;
            Window.Instance.Resized += WindowInstance_Resized;
            
            // Keys are grabbed only when the device is not a flip model; Destroy checks the same
            // condition to ungrab, so IsFlip must give the same answer at both times.
            if(!_sysMgr.IsFlip())
            {
                GrabKeys();
            }

            _logger.TraceEnd();
        }

        public void Destroy()
        {
            _logger.TraceBegin();

            // The toast view is disposed before the popup layer that holds it is removed.
            DestroyToastView();
            DestroyPopupLayer();

            if(!_sysMgr.IsFlip())
            {
                UngrabKeys();
            }

            Window.Instance.Resized -= WindowInstance_Resized;
            Window.Instance.KeyEvent -= WindowInstance_KeyEvent;

            ComponentEntry.CleanUp();

            _tts.Destroy();

            _logger.TraceEnd();
        }

        public void OnWindowShow()
        {
            _currentPage?.StartDurationTimer();
        }

        public void OnWindowHide()
        {
            _currentPage?.StopDurationTimer();
        }

        public void OpenToast(string text, uint durationInSeconds)
        {
            // The layer must exist before the toast view, because ToastView is constructed with
            // _popupLayer. Both are kept and reused by later toasts until Destroy.
            CreatePopupLayer();
            CreateToastView();
            
            _toastView.ShowToast(text, durationInSeconds);
        }

        public void CloseToast()
        {
            _toastView?.HideToast();
        }

        public void SwitchTo(string pageName)
        {
            // Popping first keeps only one page, and one touch handler, alive at a time.
            Pop();
            Push(pageName);
        }

        void Push(string pageName)
        {
            _logger.TraceBegin();

            // Overwrites _currentPage without releasing the old page; SwitchTo calls Pop first.
            _currentPage = _pageFactory.CreateContentPage(pageName); 
            RootLayout rootView = _currentPage.GetLayout() as RootLayout;
            if(rootView != null)
            {
                // The touch handler is attached only when the layout is a RootLayout; Pop detaches
                // it under the same check.
                rootView.TouchEvent += OnRootViewTouched;
            }
            _currentPage.Show();

            _logger.TraceEnd();
        }

        void Pop()
        {
            _logger.TraceBegin();
            if(_currentPage != null)
            {
                _currentPage.Hide();

                RootLayout rootview = _currentPage.GetLayout() as RootLayout;
                if(rootview != null)
                {
                    rootview.TouchEvent -= OnRootViewTouched;
                }
                // The layout is removed from the main layer before the page is destroyed.
                _mainLayer.Remove(_currentPage.GetLayout() as View);

                _currentPage.Destroy();
            }
            _logger.TraceEnd();
        }

        void ConfigWindow()
        {
            _logger.TraceBegin();
            
            Window.Instance.Type = WindowType.Notification;
            Window.Instance.SetNotificationLevel(NotificationLevel.Base);

            // to support multi-resolution
            uint hintId = Window.Instance.AddAuxiliaryHint("wm.policy.win.zone.desk.layout.mode", "fullscreen");
            Window.Instance.SetAuxiliaryHintValue(hintId, "id_startup_by");

            // to disable screen rotation effect if wm's zone enabled
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "0");

            // to set for ambient supported
            Window.Instance.AddAuxiliaryHint("wm.ambient.app.type", "overlay");

            // The window takes no focus and has a transparent background, so only the page's own
            // views are visible over whatever lies beneath.
            Window.Instance.SetAcceptFocus(false);
            Window.Instance.SetTransparency(true);
            
            Window.Instance.BackgroundColor = Color.Transparent;
            Window.Instance.Title = "PanelKeyApp";

            _logger.TraceEnd();
        }

        void WindowInstance_KeyEvent(object sender, Window.KeyEventArgs e)
        {
            _logger.TraceBegin();

            _logger?.Info($"{e.Key.KeyPressedName} {e.Key.KeyCode} {e.Key.State}");

            // DO NOT handling non-panel key
            if(_keyConverter.TryConvert((uint)e.Key.KeyCode, out PanelKeyId panelKeyId))
            {

                // Only a key-down can change the page. The page switch runs before
                // ProcessKeyPressed, so the press is delivered to the newly created page.
                if(e.Key.State == Key.StateType.Down)
                {
                    // Toggles between the two invisible guidance pages according to whether an OSD
                    // is on screen. When neither condition holds, the current page is kept.
                    if(_pageFactory.GetCurrentPagename == "FiveWayUIGuidanceInvisibleContentPage" && !_sysMgr.IsOsdDisplaying())
                    {
                        SwitchTo("FiveWayGuidanceInvisibleContentPage");
                    }
                    else if(_pageFactory.GetCurrentPagename == "FiveWayGuidanceInvisibleContentPage" && _sysMgr.IsOsdDisplaying())
                    {
                        SwitchTo("FiveWayUIGuidanceInvisibleContentPage");
                    }
                    _currentPage?.ProcessKeyPressed(panelKeyId);
                }
                else if(e.Key.State == Key.StateType.Up)
                {
                    // A release goes to whichever page is current when it arrives, which may
                    // differ from the page that received the press.
                    _currentPage?.ProcessKeyReleased(panelKeyId);
                }

            }

            _logger.TraceEnd();
        }

        /// <summary>
        /// Simulates a full press and release for a named key. It skips the OSD-based page
        /// switching done for real key events.
        /// </summary>
        public void HandleKeyOnContentPage(string KeyName)
        {
            if(_keyConverter.TryConvert(KeyName, out PanelKeyId panelKeyId))
            {
                _currentPage?.ProcessKeyPressed(panelKeyId);
                _currentPage?.ProcessKeyReleased(panelKeyId);
            }
        }

        void WindowInstance_Resized(object sender, Window.ResizedEventArgs e)
        {
            _logger.TraceBegin();
            _logger.Info($"width:{e.WindowSize.Width}, height:{e.WindowSize.Height}");

            Window.WindowOrientation orientation = Window.Instance.GetCurrentOrientation();
            _logger.Info($"{orientation}");
            // The page is notified on every resize; the orientation is only logged.
            _currentPage?.OnWindowRotated();

            _logger.TraceEnd();
        }

        void GrabKeys()
        {
            _logger.TraceBegin();

            // Six panel keys are grabbed exclusively; UngrabKeys releases the same six.
            TVWindow.GrabKey(Window.Instance, "XF86PanelEnter", TVKeyGrabModes.Exclusive);
            TVWindow.GrabKey(Window.Instance, "XF86PanelExit", TVKeyGrabModes.Exclusive);
            TVWindow.GrabKey(Window.Instance, "XF86PanelUp", TVKeyGrabModes.Exclusive);
            TVWindow.GrabKey(Window.Instance, "XF86PanelDown", TVKeyGrabModes.Exclusive);
            TVWindow.GrabKey(Window.Instance, "XF86PanelMinus", TVKeyGrabModes.Exclusive);
            TVWindow.GrabKey(Window.Instance, "XF86PanelPlus", TVKeyGrabModes.Exclusive);

            _logger.TraceEnd();
        }


        void UngrabKeys()
        {
            _logger.TraceBegin();

            TVWindow.UnGrabKey(Window.Instance, "XF86PanelEnter", TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Window.Instance, "XF86PanelExit", TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Window.Instance, "XF86PanelUp", TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Window.Instance, "XF86PanelDown", TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Window.Instance, "XF86PanelMinus", TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Window.Instance, "XF86PanelPlus", TVKeyGrabModes.Exclusive);

            _logger.TraceEnd();
        }

        void CreatePopupLayer()
        {
            // Idempotent: the layer is created and added to the window only once until
            // DestroyPopupLayer clears it.
            if (_popupLayer == null)
            {
                _popupLayer = new Layer
                {
                    Name = "popupLayer",
                };

                Window.Instance.AddLayer(_popupLayer);
            }
        }

        void DestroyPopupLayer()
        {
            if (_popupLayer != null)
            {
                Window.Instance.RemoveLayer(_popupLayer);

                _popupLayer.Dispose();
                _popupLayer = null;
            }
        }

        void CreateToastView()
        {
            if(_toastView == null)
            {
                _toastView = new ToastView(_popupLayer);
            }
        }

        void DestroyToastView()
        {
            if(_toastView != null)
            {
                _toastView.Dispose();
                _toastView = null;
            }
        }
        
        bool OnRootViewTouched(object source, View.TouchEventArgs e)
        {
            // Only the first touch point's Down state is checked. It exits the application and
            // returns true to mark the touch as consumed; other states return false.
            if (e.Touch.GetState(0) == PointStateType.Down)
            {
                _logger.Info("OnRootViewTouched");
                Tizen.Applications.Application.Current.Exit();
                    
                return true;
            }
            return false;
        }

    }
}
