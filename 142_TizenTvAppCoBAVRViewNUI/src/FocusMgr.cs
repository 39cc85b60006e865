/*
 * Turns remote-control key events into focus movement and application events. OnCreate sets the
 * starting focus, subscribes OnKeyEventHandler to the window's key events and grabs keys again;
 * OnDestory ungrabs keys and removes the subscription, so the two should be called in pairs. The
 * handler acts on key releases only for Left and Right, and on all other key states for presses.
 * One shared instance is reached through Instance.
 */
using Tizen.NUI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Class of manage focus movement
    /// </summary>
    internal class FocusMgr : Focus
    {
        /// <summary>
        /// Backing field for Instance. It is created on the first get, and if it is set to null the
        /// next get creates a new one.
        /// </summary>
        private static FocusMgr instance;

        /// <summary>
        /// Method for initializing button focus movement settings
        /// </summary>
        public void OnCreate()
        {
            SetFocusBtn();
            // Each call to OnCreate adds the handler again, so a second OnCreate without OnDestory
            // in between would run the handler twice for every key.
            Window.Instance.KeyEvent += OnKeyEventHandler;
            // UnGrabKey runs before GrabKey, so a repeated OnCreate grabs keys only after
            // releasing them.
            KeyMap.Instance.UnGrabKey();
            KeyMap.Instance.GrabKey();
        }

        /// <summary>
        /// Method for clearing button focus movement settings.
        /// </summary>
        public void OnDestory()
        {
            KeyMap.Instance.UnGrabKey();
            Window.Instance.KeyEvent -= OnKeyEventHandler;
        }

        /// <summary>
        /// A method of handling a key event.
        /// </summary>
        /// <param name="sender">KeyEvent Sender</param>
        /// <param name="e">event class.</param>
        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            // Any state other than Up, not only Down, goes to the press branch.
            if (e.Key.State == Key.StateType.Up)
            {
                CommLogger.Error("Key: " + e.Key.KeyPressedName + " Up.");

                switch (e.Key.KeyPressedName)
                {
                    // Left and Right are handled twice: MoveFocus runs on the press, and
                    // SetLoopFocus runs on the release.
                    case "Left":
                        SetLoopFocus();
                        break;
                    case "Right":
                        SetLoopFocus();
                        break;
                }
            }
            else
            {
                CommLogger.Error("Key: " + e.Key.KeyPressedName + " Down.");

                switch (e.Key.KeyPressedName)
                {
                    // The order matters: the key-pressed event gets the focus from before the
                    // toggle update is raised.
                    case "Return":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnKeyPressedEvent(CurrentFocus);
                        EventMgr.Instance.OnToggleUpdateEventHandler();
                        break;
                    case "Left":
                        MoveFocus(TypeDef.Move.Left);
                        break;
                    case "Right":
                        MoveFocus(TypeDef.Move.Right);
                        break;
                    case "Up":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        MoveFocus(TypeDef.Move.Up);
                        EventMgr.Instance.OnKeyPressedEvent("Up");
                        break;
                    // All of these keys fall through to the same exit handling, and the key name
                    // is recorded in CheckApi.ExitByKeys.
                    case "XF86Exit":
                    case "XF86Back":
                    case "XF86Netflix":
                    case "XF86Amazon":
                    case "XF86WWW":
                    case "XF86Home":
                    case "XF86ChannelGuide":
                    case "XF86RaiseChannel":
                    case "XF86LowerChannel":
                    case "XF86KeyTVPlus":
                    case "XF86AndroidMenu":
                    case "XF86BTVoice":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                        CheckApi.ExitByKeys = e.Key.KeyPressedName;
                        // The pad vconf is set to inactive in every case except when the browser
                        // app is in front and the pad type is LayoutNumPin.
                        if (!(CheckApi.CurrentFullAppId == "org.tizen.browser" && ViewTypes.realPadType == ResourceDef.LayoutNumPin))
                        {
                        CheckApi.SetPadShowVconf((int)ResourceDef.ShowKeByAct.VrviewInactive);
                        }
                        break;
                    case "XF86More":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        // In the channel view with no filter input box, the key only plays its
                        // sound, and the toggle-color event is skipped.
                        if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL && CheckApi.IsFilterInputBoxCreate == false)
                        {
                            break;
                        }

                        EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnToggleColor);
                        break;

                }
            }
        }

        /// <summary>
        /// Gets the singleton instance of the <see cref="FocusMgr" />
        /// </summary>
        public new static FocusMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FocusMgr();
                }

                return instance;
            }
            set
            {
                instance = value;
            }
        }
    }
}
