/*
 * Draws a circular on-screen remote pad from parsed XML layout nodes and keeps one button lit as
 * remote keys and taps arrive. A lazily created singleton builds the images in OnCreate and stores
 * them by name, so each button's highlight image (its name plus "HIGHLIGHT") can be shown or
 * hidden through its opacity, with currentFocus naming the lit button. OnStart waits for the XML
 * parse thread, builds the views and subscribes the key, resume, rotation and play-exit handlers,
 * which OnDestory unsubscribes after disposing the images. Every window key event goes through
 * ProcessKeyUp and then ProcessKeyDown, which forward button names to EventMgr, while a tap sets a
 * flag that changes how the next key release moves the highlight.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class KeyPadCirclePostion : KeyPadBase
    {
        private static KeyPadCirclePostion instance;
        /// <summary>
        /// Created on first read; assigning null makes the next read build a new pad with empty
        /// image collections.
        /// </summary>
        public static KeyPadCirclePostion Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadCirclePostion();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        /// <summary>
        /// Set by any tap, and cleared by the next arrow or Return release; while set, arrow
        /// presses leave the highlight alone and the release moves it instead.
        /// </summary>
        private bool isTapBtns = false;
        private Tap tap = null;

        /// <summary>
        /// Written by the play/pause toggle but not read in this class.
        /// </summary>
        private bool isPlayBtn = true;

        /// <summary>
        /// save all button img for changing img source
        /// </summary>
        private ArrayList buttonList = null;
        /// <summary>
        /// Keys are image names; normal images use the node name, and highlight images add the
        /// "HIGHLIGHT" suffix.
        /// </summary>
        private Dictionary<String, ImageBox> buttonImgDictionary = null;
        /// <summary>
        /// Name of the button whose highlight image is shown; null until the first DisplayHighlight
        /// or DisplayTapHighlight call.
        /// </summary>
        private String currentFocus = null;

        /// <summary>
        /// Set after a handled press and cleared on any release, so repeated down events of a held
        /// key do nothing until it is let go.
        /// </summary>
        private bool keyDownFlag=false;//If it is pressed, press for more than two consecutive times to ignore

        private KeyPadCirclePostion()
        {
            CommLogger.Error("KeyPadCirclePostion");
            if (buttonImgDictionary != null)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
            }
            buttonImgDictionary = new Dictionary<String, ImageBox>();

            if (buttonList != null)
            {
                buttonList.Clear();
                buttonList = null;
            }
            buttonList = new ArrayList();
        }

        /// <summary>
        /// Builds one image at the node's unit position and size, named and sourced from the
        /// optional arguments or else from the node. It adds the image to the parent, the list used
        /// for disposal and the name dictionary. Dictionary.Add throws if the name is already
        /// present, so two nodes with the same name cannot both be built.
        /// </summary>
        private ImageBox CreateBtnImg(View parent, XmlParse.CXmlElment node, String name = null, String image = null)
        {
            ImageBox img = new ImageBox()
            {
                UnitPosition = new UnitPosition(node.UnitPosX, node.UnitPosY),
                UnitSize = new UnitSize(node.Width, node.Height),
            };

            if (image == null)
            {
                //bgimg
                img.ResourceUrl = XmlParse.Instance.LocalImgPath + node.Image;
            }
            else
            {
                img.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
            }

            if (name == null)
            {
                img.Name = node.Name;
            }
            else
            {
                img.Name = name;
            }

            // Highlight images start fully transparent and only become visible through the Display
            // methods.
            if (img.Name == node.Name + "HIGHLIGHT")
            {
                img.Opacity = 0.0f;
            }

            parent.Add(img);

            //save view
            buttonList.Add(img);
            buttonImgDictionary.Add(img.Name, img);
            return img;
        }

        /// <summary>
        /// Hides the highlight of the current focus if it has one, then shows the new button's if
        /// it has one. currentFocus is set even when the new button has no highlight image, so
        /// Return later sends that name.
        /// </summary>
        private void DisplayTapHighlight(String button)
        {
            if (button == null)
            {
                CommLogger.Error("button is Null!!");
                return;
            }
            CommLogger.Error("" + currentFocus + ", " + button);
            if ((null != currentFocus) && buttonImgDictionary.ContainsKey(currentFocus + "HIGHLIGHT"))
            {
                ImageBox img = buttonImgDictionary[currentFocus + "HIGHLIGHT"];
                img.Opacity = 0.0f;
            }

            if (buttonImgDictionary.ContainsKey(button + "HIGHLIGHT"))
            {
                ImageBox img = buttonImgDictionary[button + "HIGHLIGHT"];
                img.Opacity = 1.0f;
            }

            currentFocus = button;
        }

        /// <summary>
        /// Returns early, leaving currentFocus unchanged, when the button has no highlight image.
        /// Otherwise it shows the new highlight first and then hides the one named by currentFocus,
        /// which it looks up without a ContainsKey check.
        /// </summary>
        private void DisplayHighlight(String button)
        {
            if (button == null)
            {
                CommLogger.Error("button is Null!!");
                return;
            }

            if ((buttonImgDictionary == null) || (!buttonImgDictionary.ContainsKey(button + "HIGHLIGHT")))
            {
                CommLogger.Error("Not contains key !!");
                return;
            }

            ImageBox img = buttonImgDictionary[button + "HIGHLIGHT"];
            img.Opacity = 1.0f;

            if (currentFocus != null)
            {
                img = buttonImgDictionary[currentFocus + "HIGHLIGHT"];
                img.Opacity = 0.0f;
            }

            currentFocus = button;
        }

        /// <summary>
        /// Create the buttons from xml node
        /// </summary>
        private void CreateBtns()
        {
            // For node "X" this adds "XHIGHLIGHT" from HightlightImage and, when X has an image
            // that is not null, empty or a single space, a plain "X" image too.
            foreach (XmlParse.CXmlElment node in XmlParse.Instance.NodeList)
            {
                CommLogger.Error("===>> " + node.Name);
                // Play and pause nodes get no images here.
                if (node.Name == ResourceDef.BtnPlay ||
                    node.Name == ResourceDef.BtnPause)
                {
                    continue;
                }

                CreateBtnImg(RemoteView, node, (node.Name + "HIGHLIGHT"), node.HightlightImage);
                if (node.Image != null && node.Image != "" && node.Image != " ")
                {
                    CreateBtnImg(RemoteView, node);
                }
            }
            // After building, the layout's centre button starts as the focus.
            DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
        }

        #region  Universal event processing
        private void OnPlayExit(String reason)
        {
            CommLogger.Error("OnPlayExit");
            // Passes 0.0 as the target opacity for RemoteLayout, with ProgressFinished as the
            // callback.
            OnShowOpcAnimation(RemoteLayout, 0.0f, ProgressFinished);
        }

        protected override void OnCreate()
        {
            CommLogger.Error("OnCreate");

            // One gesture detector serves every attached view, and all its taps arrive in
            // OnDetected.
            tap = new Tap(OnDetected);

            BaseLayout.BackgroundColor = Color.Transparent;
            BaseLayout.LayoutParam.Align = Aligns.Left | Aligns.Bottom;
            // Taps on the base layout are only wired up when a mouse is supported.
            if (EnviromentCheck.IsSupportMouse())
            {
                tap?.Attach(BaseLayout);
            }
            //Create the virtual remote layout and stack all components on to it
            if (XmlParse.Instance.CircLayoutMV.Name == ResourceDef.LayoutBlackCirclePlayBack
                )
            {
                // Only the black circle playback layout gets the remote view, playback guide and
                // the extra tap targets.
                OnCreateRemoteView(1, 17);

                //create Playback guide UIS
                CreatePlaybackGuide(47, 13, true);
                //Create tap interface to the pseudo remote control
                if (EnviromentCheck.IsSupportMouse())
                {
                    tap?.Attach(RemoteLayout);
                    tap?.Attach(ColorToggleLayout);
                }
            }

            // Buttons are built before the tap areas are attached to RemoteView, and the layout
            // update comes last.
            CreateBtns();
            CreateTapArea();
            OnUpdateLayout();
        }

        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Error("OnDetected");
            // The tap flag is raised before the view check, so it is set even when the tapped view
            // is not a Layout.
            this.isTapBtns = true;
            Tizen.TV.FLUX.Component.Layout view = e.View as Tizen.TV.FLUX.Component.Layout;
            if (null == view)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }
            CommLogger.Error("" + view.Name + " click");

            // Taps do nothing unless the pad is in playback view.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                // On a smart monitor, a tap on the background outside the pad ends playback with
                // the "etc" reason and stores a vconf value of 0.
                if (view.Name == "baseLayout")
                {
                    if (TVProductCheck.IsSmartMonitor())
                    {
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);

                        //close pad
                        CheckApi.SetPadShowVconf(0);
                    }
                }
                else if (view.Name == "remoteLayout" || view.Name == "playbackGuide")
                {
                    CommLogger.Error("Tap: " + view.Name);
                }
                else
                {
                    // Any other named view, such as a button tap area, is forwarded to KeyMap
                    // under its view name.
                    KeyMap.Instance.SendKey(view.Name, true);
                }
            }
        }

        protected override void OnUpdate()
        {
            CommLogger.Error("OnUpdate");
        }

        /// <summary>
        /// Rotation and app resume both only reset the input region.
        /// </summary>
        private void OnRotationEvent(bool isLandscape)
        {
            SetInputRegion();
        }

        private void OnAppResume()
        {
            SetInputRegion();
        }
        #endregion Universal event processing

        #region Override or extend virtual functions
        /// <summary>
        /// Stores a vconf value of 0, disposes the tap detector, removes and disposes every image
        /// built by CreateBtnImg, drops both collections and unsubscribes the handlers added in
        /// OnStart. Each OnStart has to be paired with this call, or a second OnStart attaches
        /// every handler twice.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error("OnDestory");
            CheckApi.SetPadShowVconf(0);
            tap?.Dispose();
            if (buttonList != null)
            {
                foreach (ImageBox img in buttonList)
                {
                    RemoteView.Remove(img);
                    img.Dispose();
                }
                buttonList.Clear();
                buttonList = null;
            }

            if (buttonImgDictionary != null)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
            }
            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            Tizen.NUI.Window.Instance.KeyEvent -= OnKeyEventHandler;
            EventMgr.Instance.AppResumeHandlerEvent -= OnAppResume;
            EventMgr.Instance.RotationEvent -= OnRotationEvent;
            base.OnDestory();
        }

        public override void OnEnd()
        {
            CommLogger.Error("OnEnd");
            // Destroys the pad's contents before removing the root base.
            OnDestory();
            OnRemoveRootBase();
        }

        public override void OnStart()
        {
            CommLogger.Error("OnStart");
            // XmlParse's node list and circle layout are read by OnCreate, so the parse thread
            // must finish before the views are built.
            if (WorkThread.xmlParseThread != null)
            {
                WorkThread.xmlParseThread.Join();
            }

            OnCreate();
            // Runs again after OnCreate's own call, this time just before the event handlers are
            // attached.
            OnUpdateLayout();
            //Respond to the end of the player
            EventMgr.Instance.PlayExitEvent += OnPlayExit;
            Tizen.NUI.Window.Instance.KeyEvent += OnKeyEventHandler;
            EventMgr.Instance.AppResumeHandlerEvent += OnAppResume;
            EventMgr.Instance.RotationEvent += OnRotationEvent;
            // Reports a SHOW KPI event once the pad is up.
            EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.SHOW, "", null);
        }

        private void CreateTapArea()
        {
            // Each call attaches one named area on RemoteView: enter, the four directions and
            // return.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                tap?.Attach(RemoteView, ResourceDef.BtnEnter, 15, 10, 9, 9);
                tap?.Attach(RemoteView, ResourceDef.BtnUp, 17, 3, 6, 6);
                tap?.Attach(RemoteView, ResourceDef.BtnDown, 17, 20, 6, 6);
                tap?.Attach(RemoteView, ResourceDef.BtnLeft, 8, 12, 6, 6);
                tap?.Attach(RemoteView, ResourceDef.BtnRight, 25, 12, 6, 6);
                tap?.Attach(RemoteView, ResourceDef.BtnCReturn, 8, 25, 6, 6);
            }
        }

        /// <summary>
        /// Maps an arrow key name to the layout's button for that direction; any other name, Return
        /// included, gives the centre button.
        /// </summary>
        private string getButtonName(string mv)
        {
            if (ResourceDef.UpKey == mv)
            {
                return XmlParse.Instance.CircLayoutMV.Up;
            }
            else if (ResourceDef.DownKey == mv)
            {
                return XmlParse.Instance.CircLayoutMV.Down;
            }
            else if (ResourceDef.LeftKey == mv)
            {
                return XmlParse.Instance.CircLayoutMV.Left;
            }
            else if (ResourceDef.RightKey == mv)
            {
                return XmlParse.Instance.CircLayoutMV.Right;
            }
            else
            {
                return XmlParse.Instance.CircLayoutMV.Center;
            }
        }
        /// <summary>
        /// Handles every state other than Down. After a tap, releasing an arrow moves the highlight
        /// to that direction's button and ends tap mode; otherwise the release puts the highlight
        /// back on the centre. Example: press Left, and ProcessKeyDown lights the left button;
        /// release it, and the centre is lit again.
        /// </summary>
        private void ProcessKeyUp(Window.KeyEventArgs e)
        {
            if (e.Key.State != Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case "Left":
                    case "Right":
                    case "Up":
                    case "Down":
                        if (isTapBtns)
                        {
                            string str = getButtonName(e.Key.KeyPressedName);
                            DisplayTapHighlight(str);
                            isTapBtns = false;
                        }
                        else
                        {
                            DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
                        }
                        break;
                    case "Return":
                        if (isTapBtns)
                        {
                            DisplayTapHighlight(XmlParse.Instance.CircLayoutMV.Center);
                            isTapBtns = false;
                        }
                        break;
                    case "XF86Exit":
                    case "XF86Back":
                        break;
                }
                // Any release, whatever the key, re-enables ProcessKeyDown.
                keyDownFlag = false;
            }
        }

        /// <summary>
        /// Handles every state other than Up, once per press.
        /// </summary>
        private void ProcessKeyDown(Window.KeyEventArgs e)
        {
            if (keyDownFlag) return;
            //Respond only to push events
            if (e.Key.State != Key.StateType.Up)
            {
                switch (e.Key.KeyPressedName)
                {
                    case "Left":
                    case "Right":
                    case "Up":
                    case "Down":
                        // Arrow presses play feedback and send the mapped button name to EventMgr;
                        // the highlight moves on the press only when not in tap mode.
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        string name = getButtonName(e.Key.KeyPressedName);
                        if (!isTapBtns)
                        {
                            DisplayHighlight(name);
                        }
                        EventMgr.Instance.OnKeyPressedEvent(name);
                        break;
                    case "XF86More":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        // The grab on XF86More is released before the key is sent and restored
                        // afterwards, and then the window is hidden.
                        KeyMap.Instance.UnGrabKey("XF86More", TVKeyGrabModes.Default);
                        KeyMap.Instance.SendKey(148u);
                        KeyMap.Instance.GrabKey("XF86More", TVKeyGrabModes.Default);
                        Tizen.NUI.Window.Instance.Hide();
                        break;
                    case "Return":
                    case "XF86PlayBack":
                        // Return and playback keys sound on every view except the colour view.
                        if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_COLOR)
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                        }
                        // On the play/pause button, the stored state decides what is sent: if it
                        // reads Play, Pause is sent and saved; otherwise, including on first use,
                        // Play is sent and saved. Elsewhere the focused button's name is sent.
                        if (ResourceDef.BtnCPlayPause == currentFocus)
                        {
                            if (ResourceDef.BtnPlay == KeyPlayPause.Read())
                            {
                                EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnPause);
                                KeyPlayPause.Save(ResourceDef.BtnPause);
                                isPlayBtn = false;
                            }
                            else
                            {
                                EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnPlay);
                                KeyPlayPause.Save(ResourceDef.BtnPlay);
                                isPlayBtn = true;
                            }
                        }
                        else
                        {
                            EventMgr.Instance.OnKeyPressedEvent(currentFocus);
                        }
                        break;
                    case "XF86Netflix":
                    case "XF86Amazon":
                    case "XF86WWW":
                    case "XF86Home":
                    case "XF86ChannelGuide":
                    case "XF86RaiseChannel":
                    case "XF86LowerChannel":
                    case "XF86Exit":
                    case "XF86Back":
                    case "XF86KeyTVPlus":
                    case "XF86AndroidMenu":
                    case "XF86BTVoice":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        // Each of these keys ends playback with the key name as the reason. Exit
                        // also sends a key with the XF86AudioStop grab released around it, and on
                        // AOT models a key equal to ResourceDef.AndroidMenu is forwarded through
                        // KeyMap.
                        if ("XF86Exit" == e.Key.KeyPressedName)
                        {
                            KeyMap.Instance.UnGrabKey("XF86AudioStop", TVKeyGrabModes.Default);
                            KeyMap.Instance.SendKey(174u);
                            KeyMap.Instance.GrabKey("XF86AudioStop", TVKeyGrabModes.Default);
                        }
                        else if (TVProductCheck.IsAOTModel() && ResourceDef.AndroidMenu == e.Key.KeyPressedName)
                        {
                            KeyMap.Instance.SendKey(ResourceDef.AndroidMenu, false);
                        }
                        EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                        break;
                }
                // Set for any key in a Down state, even one no case handles.
                keyDownFlag = true;
            }
        }
        //Define processing procedure, define to event dialog, external hard keyboard can be processed
        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            CommLogger.Error("OnKeyEventHandler [" + e.Key.KeyPressedName + "].");
            // Release handling runs first, so a release clears keyDownFlag before ProcessKeyDown,
            // which skips Up events, looks at it.
            ProcessKeyUp(e);
            ProcessKeyDown(e);
        }
        #endregion Overriding or extending a virtual function
    }
}
