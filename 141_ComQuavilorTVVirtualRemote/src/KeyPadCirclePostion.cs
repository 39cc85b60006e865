/*
 * Draws the circular keypad of a virtual remote from parsed XML nodes, lighting one button at a
 * time and turning hardware key presses into button events. Each node yields a hidden highlight
 * image and, when it names an image, a normal image; all of them are held in a list for teardown
 * and in a dictionary keyed by name for highlight lookups. OnStart builds the view and then
 * subscribes to window key events and the play-exit event, and OnDestory removes the images and
 * unsubscribes those same handlers. Key handling tracks the focused button in currentFocus and
 * blocks repeated key-downs until a key is released.
 */
using System.Collections;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Constants;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.Settings;
using Tizen.NUI.Accessibility;
using Tizen.NUI;
using Tizen.TV.Broadcast.TVService;
using static Com.Quavilor.TV.VirtualRemote.XmlParse;
namespace Com.Quavilor.TV.VirtualRemote
{
    class KeyPadCirclePostion : KeyPadBase
    {
        private static KeyPadCirclePostion instance = null;

        private bool isPlayBtn = true;

        /// <summary>
        /// Lazily creates the single keypad on first read; assigning null drops the instance and
        /// forces a garbage collection.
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
                if (instance == null)
                {
                    System.GC.Collect();
                }
            }
        }

        private ArrayList buttonList = null;

        /// <summary>
        /// Maps each image's Name to its ImageBox; DisplayHighlight finds highlight images here by
        /// button name plus "HIGHLIGHT".
        /// </summary>
        private Dictionary<string, ImageBox> buttonImgDictionary = null;

        /// <summary>
        /// Name of the button whose highlight is shown, without the "HIGHLIGHT" suffix; null until
        /// the first DisplayHighlight call.
        /// </summary>
        private string currentFocus = null;

        /// <summary>
        /// Set after any key-down is handled and cleared on any release, so a held or second key is
        /// ignored until something is released.
        /// </summary>
        private bool keyDownFlag = false;

        private KeyPadCirclePostion()
        {
            CommLogger.Error("KeyPadCirclePostion");

            if (buttonImgDictionary != null)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
                System.GC.Collect();
            }

            buttonImgDictionary = new Dictionary<string, ImageBox>();


            if (buttonList != null)
            {
                buttonList.Clear();
                buttonList = null;
                System.GC.Collect();
            }

            buttonList = new ArrayList();
        }

        /// <summary>
        /// The node supplies position and size, while name and image fall back to the node's own
        /// values when not given. An image named node.Name + "HIGHLIGHT" starts fully transparent.
        /// Dictionary.Add throws if two images share a name.
        /// </summary>
        private ImageBox CreateBtnImg(View parent, CXmlElment node,string name = null, string image = null)
        {
            ImageBox btn = new ImageBox()
            {
                UnitPosition = new UnitPosition(node.UnitPosX, node.UnitPosY),
                UnitSize = new UnitSize(node.Width, node.Height),
            };

            if (image == null)
            {
                btn.ResourceUrl = (XmlParse.Instance.LocalImgPath) + node.Image;
            }
            else
            {
                btn.ResourceUrl = (XmlParse.Instance.LocalImgPath) + image;
            }
            if (name == null)
            {
                btn.Name = node.Name;
            }
            else
            {
                btn.Name = name;
            }

            if (btn.Name == (node.Name + "HIGHLIGHT"))
            {
                btn.Opacity = 0.0f;
            }

            parent.Add(btn);

            buttonList.Add(btn);

            buttonImgDictionary.Add(btn.Name, btn);

            return btn;
        }

        /// <summary>
        /// Shows the highlight for button and hides the previous one. For example, with
        /// currentFocus "A" and button "B", B's highlight goes to opacity 1, A's goes to 0, and
        /// currentFocus becomes "B". If the same button is passed again, its highlight simply stays
        /// visible. The indexer throws if no image is named button + "HIGHLIGHT".
        /// </summary>
        private void DisplayHighlight(string button)
        {
            if (button == null)
                return;

            ImageBox newHighlight = buttonImgDictionary[button + "HIGHLIGHT"];

            newHighlight.Opacity = 1.0f;

            if (currentFocus != null && currentFocus != button)
            {
                ImageBox oldHighlight = buttonImgDictionary[currentFocus + "HIGHLIGHT"];

                oldHighlight.Opacity = 0.0f;
            }
            currentFocus = button;
        }

        /// <summary>
        /// Play and pause nodes are skipped, so they get no images and no highlight entry.
        /// </summary>
        private void CreateBtns()
        {
            foreach (CXmlElment node in XmlParse.Instance.NodeList)
            {
                CommLogger.Error("===>> " + node.Name);

                if (node.Name == ResourceDef.BtnPlay || node.Name == ResourceDef.BtnPause)
                {
                    continue;
                }

                CreateBtnImg(RemoteView, node, node.Name + "HIGHLIGHT", node.HightlightImage);

                // A node whose Image is null, empty or a single space gets only its highlight
                // image.
                if (node.Image != null && node.Image != "" && node.Image != " ")
                {
                    CreateBtnImg(RemoteView, node);
                }
            }

            // The centre button starts focused, so Return works before any arrow key is pressed.
            DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
        }

        /// <summary>
        /// Runs on the play-exit event, which ProcessKeyDown raises for exit-type keys, and fades
        /// the remote layout to opacity 0.
        /// </summary>
        private void OnPlayExit()
        {
            CommLogger.Error("OnPlayExit");
            OnShowOpcAnimation(RemoteLayout, 0.0f, ProgressFinished);
        }

        protected override void OnCreate()
        {
            CommLogger.Error("OnCreate");

            BaseLayout.BackgroundColor = Color.Transparent;

            BaseLayout.LayoutParam.Align = Aligns.TopLeft;

            // The remote view and playback guide are created only for the playback circle layout.
            // CreateBtns adds its images to RemoteView in every case.
            if (XmlParse.Instance.CircLayoutMV.Name == ResourceDef.LayoutBlackCirclePlayBack)
            {
                OnCreateRemoteView(1, 17);
                CreatePlaybackGuide(47, 13, true);
            }
            CreateBtns();
            OnUpdateLayout();
        }

        protected override void OnUpdate()
        {
            CommLogger.Error("OnUpdate");
        }

        public override void OnDestory()
        {
            CommLogger.Error("OnDestory");
            // Resets the pad-shown setting to 0 before the images are torn down.
            CheckApi.SetPadShowVconf(0);

            if (buttonList != null)
            {
                // Each image is detached from RemoteView before it is disposed. The list holds
                // both highlight and normal images.
                foreach (ImageBox btn in buttonList)
                {
                    RemoteView.Remove(btn);
                    btn.Dispose();
                }

                buttonList.Clear();
                buttonList = null;

                System.GC.Collect();
            };

            if (buttonImgDictionary != null)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
                System.GC.Collect();
            }

            // These unsubscriptions match the subscriptions made in OnStart.
            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            Window.Instance.KeyEvent -= OnKeyEventHandler;
            base.OnDestory();
            System.GC.Collect();
            System.GC.SuppressFinalize(this);
        }

        public override void OnEnd()
        {
            CommLogger.Error("OnEnd");
            // Tears down the buttons and handlers first, then removes the root base.
            OnDestory();
            OnRemoveRootBase();
            System.GC.Collect();
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handlers are attached only after OnCreate has built the buttons, because
        /// DisplayHighlight needs the dictionary filled.
        /// </summary>
        public override void OnStart()
        {
            CommLogger.Error("OnStart");
            Window.Instance.SetAcceptFocus(false);
            OnCreate();
            OnUpdateLayout();
            EventMgr.Instance.PlayExitEvent += OnPlayExit;
            Window.Instance.KeyEvent += OnKeyEventHandler;
        }

        /// <summary>
        /// Maps a key name to the layout's button for that direction; any name that matches none of
        /// the four direction keys maps to the centre button.
        /// </summary>
        private string getButtonName(string mv)
        {
            if (mv == ResourceDef.UpKey)
            {
                return XmlParse.Instance.CircLayoutMV.Up;
            }
            else if (mv == ResourceDef.DownKey)
            {
                return XmlParse.Instance.CircLayoutMV.Down;
            }
            else if (mv == ResourceDef.LeftKey)
            {
                return XmlParse.Instance.CircLayoutMV.Left;
            }
            else if (mv == ResourceDef.RightKey)
            {
                return XmlParse.Instance.CircLayoutMV.Right;
            }

            return XmlParse.Instance.CircLayoutMV.Center;
        }

        private void ProcessKeyUp(Window.KeyEventArgs e)
        {
            // Only releases are handled here, since OnKeyEventHandler passes every event to both
            // handlers.
            if (e.Key.State == Key.StateType.Down)
            {
                return;
            }

            string originalKeyName = e.Key.KeyPressedName;
            switch (originalKeyName)
            {
                case "Up":
                case "Down":
                case "Left":
                case "Right":
                    // The arrow's button was pressed on key-down; on release focus returns to
                    // the centre.
                    DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
                    break;
                case "Return":
                    break;
                case "XF86Exit":
                case "XF86Back":
                    break;
                default:
                    break;
            }

            // Runs on every release, whatever the key, which unblocks ProcessKeyDown.
            keyDownFlag = false;
        }

        private void ProcessKeyDown(Window.KeyEventArgs e)
        {
            // Drops auto-repeat and any second key pressed while the first is still held.
            if (keyDownFlag)
                return;

            if (e.Key.State == Key.StateType.Up)
            {
                return;
            }

            string originalKeyName = e.Key.KeyPressedName;
            switch (originalKeyName)
            {
                case "Up":
                case "Down":
                case "Left":
                case "Right":
                {
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    // The arrow selects and fires its direction button at once; ProcessKeyUp moves
                    // the highlight back to the centre on release.
                    string mv = getButtonName(e.Key.KeyPressedName);
                    DisplayHighlight(mv);
                    EventMgr.Instance.OnKeyPressedEvent(mv);
                    break;
                }
                case "Return":
                case "XF86PlayBack":
                    {
                        if (!(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR))
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                        }
                    	// The combined play/pause button toggles using the state saved by
                    	// KeyPlayPause rather than isPlayBtn. If the saved value is Play, it sends
                    	// Pause and saves Pause; any other value sends Play and saves Play. Every
                    	// other focused button sends its own name.
                    	if (currentFocus == ResourceDef.BtnCPlayPause)
					    {
						    if(KeyPlayPause.Read() == ResourceDef.BtnPlay)
						    {
							    EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnPause);
							    KeyPlayPause.Save(ResourceDef.BtnPause);
							    isPlayBtn = false;
						    }else{
							    EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnPlay);
							    KeyPlayPause.Save(ResourceDef.BtnPlay);
							    isPlayBtn = true;
						    }
					    }else{
						    EventMgr.Instance.OnKeyPressedEvent(currentFocus);
					    }
                        break;
                    }
                case "XF86Netflix":
                case "XF86Amazon":
                case "XF86WWW":
                case "XF86Home":
                case "XF86ChannelGuide":
                case "XF86RaiseChannel":
                case "XF86LowerChannel":
                case "XF86Exit":
                case "XF86Back":
                {
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    // XF86Exit also sends key 174 to the system, releasing the XF86AudioStop grab
                    // around the send and taking it back afterwards.
                    if (e.Key.KeyPressedName == "XF86Exit")
                    {
                        KeyMap.Instance.UnGrabKey("XF86AudioStop");
                        KeyMap.Instance.SendKey(174u);
                        KeyMap.Instance.GrabKey("XF86AudioStop");
                    }

                    // Every key in this group ends in the play-exit event, which triggers
                    // OnPlayExit through the OnStart subscription.
                    EventMgr.Instance.OnPlayExitEvent();
                    break;
                }
                default:
                    break;
            }

            // Also set for keys that fall to the default case, so an unhandled key-down blocks
            // further key-downs until a release.
            keyDownFlag = true;
        }

        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            CommLogger.Error("OnKeyEventHandler [" + e.Key.KeyPressedName + "].");

            // ProcessKeyUp runs first, but each handler ignores the other state, so an event does
            // work in only one of them.
            ProcessKeyUp(e);
            ProcessKeyDown(e);
        }
    }
}
