/*
 * Builds and drives a circular number keypad in which a center and four directional positions each
 * stand for one digit, with two digit sets that can be swapped. OnStart waits for the XML parse
 * thread, then OnCreate builds one ButtonCompment (highlight image, layout, image and optional
 * text) per parsed node, stores it in a name-keyed dictionary and a list, and attaches tap
 * detection. Window key events pass through ProcessKeyUp and then ProcessKeyDown, which move the
 * highlight, turn the focused position into a digit key and raise EventMgr events. OnUpdate swaps
 * the images and the active digit set, and OnDestory unhooks the handlers and disposes the button
 * views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.NUI.Components;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Keypad view over KeyPadBase; the base supplies BaseLayout, RemoteLayout, RemoteView,
    /// ColorToggleLayout, SecNumImage and the layout and animation helpers used here.
    /// </summary>
    class KeyPadCircleLayout : KeyPadBase
    {
        /// <summary>
        /// Holds the views belonging to one button, keyed by the XML node name: a highlight image
        /// placed directly on RemoteView, plus a layout that holds an optional image box and text
        /// box.
        /// </summary>
        class ButtonCompment
        {
            public string name;
            public ImageBox highlight;
            public Layout layout;
            public ImageBox imgBox;
            public TextBox textBox;
        }

        public string KeyPadType { get; set; }

        /// <summary>
        /// Created lazily on first read of Instance, so every caller shares one keypad object and
        /// its focus and digit-set state.
        /// </summary>
        private static KeyPadCircleLayout instance = null;
        public static KeyPadCircleLayout Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadCircleLayout();
                }
                return instance;
            }
            // for test
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Created in OnCreate with OnDetected as its callback; before that it is null and the
        /// null-conditional Attach calls do nothing.
        /// </summary>
        private Tap tap = null;
        private ArrayList buttonList = null;
        /// <summary>
        /// Maps a node name to its components, so later lookups by name (highlight, image updates)
        /// need the name to have been built by CreateButtons, or the indexer throws.
        /// </summary>
        private Dictionary<string, ButtonCompment> buttonImgDictionary = null;
        private ImageBox colorBtnsImgBox;
        /// <summary>
        /// Name of the button whose highlight is on; null until the first DisplayHighlight, and
        /// GetCurFocNumberKey turns it into a digit.
        /// </summary>
        private string currentFocus = null;

        /// <summary>
        /// Set once a key-down has been handled and cleared on the next key-up, so held-key repeats
        /// fire only once per press.
        /// </summary>
        private bool keyDownFlag = false;
        /// <summary>
        /// True while the positions map to digits 1 to 5 and false while they map to 6 to 9 and 0;
        /// OnUpdate flips it.
        /// </summary>
        private bool display15Nums = true;

        /// <summary>
        /// Private so that instances only come from the Instance property. The two containers are
        /// created only here, and OnDestory clears them and sets them to null.
        /// </summary>
        private KeyPadCircleLayout()
        {
            CommLogger.Error("KeyPadCircleLayout");
            if (null != buttonList)
            {
                buttonList.Clear();
                buttonList = null;
            }
            buttonList = new ArrayList();

            if (null != buttonImgDictionary)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
            }
            buttonImgDictionary = new Dictionary<string, ButtonCompment>();
        }

        /// <summary>
        /// Adds a sized image to a layout, letting the layout place it. With a null image the box
        /// is still added but has no ResourceUrl.
        /// </summary>
        private ImageBox CreateImageBox(Layout parent, string image, int width, int height)
        {
            ImageBox imageBox = new ImageBox()
            {
                UnitSize = new UnitSize(width, height)
            };
            if (null != image)
            {
                // Image names from the XML are relative, so the parser's local image directory is
                // put in front of them.
                imageBox.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
            }
            parent.Add(imageBox);
            return imageBox;
        }

        /// <summary>
        /// Swaps the main image of a built button; the name must already be a key in
        /// buttonImgDictionary.
        /// </summary>
        private void UpdateImageBox(string name, string image)
        {
            if (null == buttonImgDictionary[name]) return;
            ButtonCompment bc = buttonImgDictionary[name];
            bc.imgBox.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
        }

        /// <summary>
        /// Swaps a button's highlight image. In the secret view the highlight is kept hidden by
        /// forcing opacity to 0 after the swap.
        /// </summary>
        private void UpdateHighLight(string name, string image)
        {
            if (null == buttonImgDictionary[name]) return;
            ButtonCompment bc = buttonImgDictionary[name];
            bc.highlight.ResourceUrl = XmlParse.Instance.LocalImgPath + image;

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
            {
                bc.highlight.Opacity = 0;
            }
        }

        /// <summary>
        /// Changes the secret-number background only when SecNumImage exists and the parsed layout
        /// is the black secure circle; in any other case the call does nothing.
        /// </summary>
        private void UpdateBg(string image)
        {
            if (null != SecNumImage && XmlParse.Instance.CircLayoutMV.Name == ResourceDef.LayoutBlackSecureCircle)
            {
                SecNumImage.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
                CommLogger.Error(SecNumImage.ResourceUrl);
            }
        }

        private TextBox CreateTextBox(Layout parent, string text, Color textColor, int width, int height)
        {
            // Single-line text box, horizontally centered and top aligned, with a font four points
            // smaller than Constant.T16.
            TextBox textBox = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = new UnitSize(width, height),
                PointSize = Constant.T16 - 4,
                Text = text,
                TextColor = textColor,
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Top
            };
            parent.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Places a named image at an absolute unit position inside a view, unlike the
        /// layout-managed overload above.
        /// </summary>
        private ImageBox CreateImageBox(View parent, string name, int x, int y, int width, int height, string image)
        {
            ImageBox imageBox = new ImageBox()
            {
                UnitPosition = new UnitPosition(x, y),
                UnitSize = new UnitSize(width, height)
            };
            if (null != image)
            {
                imageBox.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
            }
            imageBox.Name = name;
            parent.Add(imageBox);

            return imageBox;
        }

        /// <summary>
        /// Highlight overlays share the node's position and size on RemoteView so they sit over the
        /// button. They start invisible, and DisplayHighlight is what shows them.
        /// </summary>
        private ImageBox CreateBtnImg(View parent, XmlParse.CXmlElment node, string name, string image)
        {
            ImageBox highlight = CreateImageBox(parent, name, node.UnitPosX, node.UnitPosY, node.Width, node.Height, image);
            highlight.Opacity = 0;
            return highlight;
        }

        /// <summary>
        /// Runs once per parsed node. Text is only added when the node has an image and both text
        /// sizes are above zero, so the default zeros mean no text box.
        /// </summary>
        private void CreateButtons(XmlParse.CXmlElment node, int text_width = 0, int text_height = 0)
        {
            // Unsubscribing before subscribing keeps a single OnRelayout handler even though this
            // runs for every node.
            RemoteView.Relayout -= OnRelayout;
            RemoteView.Relayout += OnRelayout;

            ButtonCompment bc = new ButtonCompment();
            bc.name = node.Name;

            // On AOT models in the secret view, the numbers button takes its alternate highlight
            // image. UpdateButton keeps the same rule.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET && TVProductCheck.IsAOTModel()
                && node.Name == ResourceDef.BtnCircleNumbers) {
                bc.highlight = CreateBtnImg(RemoteView, node, node.Name + "HIGHLIGHT", node.HightlightImage1);
            } else {
                bc.highlight = CreateBtnImg(RemoteView, node, node.Name + "HIGHLIGHT", node.HightlightImage);
            }

            bc.layout = CreateLayout(node.UnitPosX, node.UnitPosY, node.Width, node.Height);
            // An empty string or a single space counts as no image, so the layout is left empty.
            if (null != node.Image && node.Image != "" && node.Image != " ")
            {
                bc.imgBox = CreateImageBox(bc.layout, node.Image, node.ImageWidth, node.ImageHeight);
                if (text_width > 0 && text_height > 0)
                {
                    bc.textBox = CreateTextBox(bc.layout, node.Text, node.TextColor, text_width, text_height);
                }
            }

            // A repeated node name replaces the earlier dictionary entry, and the newest
            // components win name lookups.
            if (buttonImgDictionary.ContainsKey(node.Name))
            {
                buttonImgDictionary.Remove(node.Name);
            }
            buttonImgDictionary.Add(node.Name, bc);

            if (buttonList.Contains(bc))
            {
                buttonList.Remove(bc);
            }
            buttonList.Add(bc);
        }

        /// <summary>
        /// Adds tap areas for the four arrows, plus the more-info button when the default color
        /// mode is supported, on top of RemoteView. The secret view gets none, and a color view
        /// that meets neither condition gets none either.
        /// </summary>
        private void CreateTapArea()
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
            {
                // do nothing
            } else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR) {
                // With the default color mode the arrow areas sit 5 units lower than in the
                // separated-color-key case (for example Up at y 12 instead of 7), and a more-info
                // area is added.
                if (CheckApi.isSupportDefaultColorMode) {
                    // give a little padding
                    tap?.Attach(RemoteView, ResourceDef.BtnUp, 17, 12, 6, 6);
                    tap?.Attach(RemoteView, ResourceDef.BtnDown, 17, 29, 6, 6);
                    tap?.Attach(RemoteView, ResourceDef.BtnLeft, 8, 21, 6, 6);
                    tap?.Attach(RemoteView, ResourceDef.BtnRight, 25, 21, 6, 6);
                    tap?.Attach(RemoteView, ResourceDef.BtnCMoreInfo, 8, 5, 6, 6);
                } else if (TVProductCheck.HasSeparatedColorKey()) {
                    tap?.Attach(RemoteView, ResourceDef.BtnUp, 17, 7, 6, 6);
                    tap?.Attach(RemoteView, ResourceDef.BtnDown, 17, 25, 6, 6);
                    tap?.Attach(RemoteView, ResourceDef.BtnLeft, 8, 16, 6, 6);
                    tap?.Attach(RemoteView, ResourceDef.BtnRight, 25, 16, 6, 6);
                }
            }
        }

        /// <summary>
        /// Builds the view tree from XmlParse data, so it must run after parsing; OnStart joins the
        /// parse thread before calling it.
        /// </summary>
        protected override void OnCreate()
        {
            CommLogger.Error("OnCreate");
            //must execute after getting info from XmlParse
            tap = new Tap(OnDetected);

            BaseLayout.BackgroundColor = Color.Transparent;
            BaseLayout.LayoutParam.Align = Aligns.Center;
            // Taps on the background, color toggle and remote layouts are only detected when a
            // mouse is supported; OnDetected uses a background tap as the exit action.
            if (EnviromentCheck.IsSupportMouse()) {
                tap?.Attach(BaseLayout);
            }

            // The black color circle layout gets a different remote-view origin from the others
            // and, on models with a separated color key, a color toggle layout as well.
            if (XmlParse.Instance.CircLayoutMV.Name == ResourceDef.LayoutBlackColorCircle)
            {
                OnCreateRemoteView(0, 12);
                if (TVProductCheck.HasSeparatedColorKey()) {
                    CreateColorToggleLayout(47, 13, true);

					if (EnviromentCheck.IsSupportMouse())
					{
						tap?.Attach(ColorToggleLayout);
					}
                }
            } else
            {
                OnCreateRemoteView(2, 12);
            }

			if (EnviromentCheck.IsSupportMouse())
			{
				tap?.Attach(RemoteLayout);
			}

            // Nodes with no Text use the default text size of 0, so CreateButtons gives them no
            // text box.
            foreach (XmlParse.CXmlElment node in XmlParse.Instance.NodeList)
            {
                if (null == node.Text)
                {
                    CreateButtons(node);
                }
                else
                {
                    CreateButtons(node, node.TextWidth, node.TextHeight);
                }
            }
            CreateTapArea();
            // Starts each creation on the 1-to-5 digit set, so GetCurFocNumberKey and OnUpdate
            // begin from a known state.
            display15Nums = true;
            OnUpdateLayout();
        }

        /// <summary>
        /// Handles taps only in the secret and color views, choosing the action from the name of
        /// the tapped layout.
        /// </summary>
        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Error("OnDetected");

            // The tapped view must be a Layout, since only layouts carry the names compared below;
            // anything else is logged and ignored.
            Layout layout = e.View as Layout;
            if (null == layout)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }
            CommLogger.Error(layout.Name + " click");

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
            {
                // A tap on the background outside the remote exits the keypad and resets the
                // pad-shown vconf to 0, but only when a mouse is supported.
                if (layout.Name == "baseLayout")
                {
                    if (EnviromentCheck.IsSupportMouse())
					{
						EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                        CheckApi.SetPadShowVconf(0);
                    }
                }
                else if(layout.Name == "remoteLayout" || layout.Name == "colorToggle")
				{
					CommLogger.Error("tap: " + layout.Name);
				}
                else {
                    // Any other named area is sent as a key with the area's name. More-info is
                    // sent with false and all other names with true.
                    if (layout.Name == ResourceDef.BtnCMoreInfo) {
                        KeyMap.Instance.SendKey(layout.Name, false);
                    } else {
                        KeyMap.Instance.SendKey(layout.Name, true);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the highlight to the named button and records it as current focus. Both the new
        /// and the previous name must be in buttonImgDictionary.
        /// </summary>
        private void DisplayHighlight(string button)
        {
            if (null == button ||
                null == buttonImgDictionary)
            {
                return;
            }
            // When XmlParse has no HighLight, opacities are left alone, but the focus is still
            // recorded below.
            if (null != XmlParse.Instance.HighLight)
            {
                ButtonCompment bc = buttonImgDictionary[button];
                bc.highlight.Opacity = 0;

                // In the secret and color views the new highlight stays hidden, so focus moves
                // without anything being shown.
                if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SECRET && ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_COLOR) {
                    bc.highlight.Opacity = 1;
                }
                // The previous focus is hidden after the new one is shown.
                if (null != currentFocus)
                {
                    bc = buttonImgDictionary[currentFocus];
                    bc.highlight.Opacity = 0;
                }
            }
            // Recorded even when nothing was drawn, so GetCurFocNumberKey still follows arrow
            // presses.
            currentFocus = button;
        }

        /// <summary>
        /// Subscribed by CreateButtons. When RemoteView relays out, each button layout is asked to
        /// lay out again so its image and text follow.
        /// </summary>
        private void OnRelayout(object sender, EventArgs e)
        {
            CommLogger.Error("OnRelayout");
            foreach (ButtonCompment bc in buttonList)
            {
                bc.layout.UpdateLayout();
            }
        }

        /// <summary>
        /// Reverses OnStart and OnCreate: it unhooks the event handlers, disposes the tap detector,
        /// then removes each view from its parent before disposing it, and finally calls the base
        /// teardown.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error("OnDestory");
            CheckApi.SetPadShowVconf(0);
            EventMgr.Instance.AppResumeHandlerEvent -= OnAppResume;
            EventMgr.Instance.RotationEvent -= OnRotationEvent;
            RemoteView.Relayout -= OnRelayout;
            tap?.Dispose();
            if (null != buttonList)
            {
                foreach (ButtonCompment bc in buttonList)
                {
                    if(null != bc.highlight)
                    {
                        RemoteView.Remove(bc.highlight);
                        bc.highlight.Dispose();
                        bc.highlight = null;
                    }
                    if (null != bc.imgBox)
                    {
                        // The image and text boxes are removed from their layout while bc.layout
                        // is still set; the layout itself is removed and disposed after them.
                        bc.layout.Remove(bc.imgBox);
                        bc.imgBox.Dispose();
                        bc.imgBox = null;
                    }
                    if (null != bc.textBox)
                    {
                        bc.layout.Remove(bc.textBox);
                        bc.textBox.Dispose();
                        bc.textBox = null;
                    }
                    if (null != bc.layout)
                    {
                        RemoteView.Remove(bc.layout);
                        bc.layout.Dispose();
                        bc.layout = null;
                    }
                }
                buttonList.Clear();
                buttonList = null;
            }
            if (null != colorBtnsImgBox)
            {
                RemoteView.Remove(colorBtnsImgBox);
                colorBtnsImgBox.Dispose();
                colorBtnsImgBox = null;
            }
            if (null != buttonImgDictionary)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
            }
            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            Window.Instance.KeyEvent -= OnKeyEventHandler;
            // The base teardown comes last, after this class has released the views it placed on
            // RemoteView.
            base.OnDestory();
        }

        /// <summary>
        /// Refreshes one button for the digit set being switched to and plays the matching voice
        /// guide. The name must be present in ElmentDictionary.
        /// </summary>
        private void UpdateButton(string name)
        {
            if (null == XmlParse.Instance.ElmentDictionary[name]) return;
            XmlParse.CXmlElment cxe = XmlParse.Instance.ElmentDictionary[name];
            // Called before OnUpdate flips the flag, so a true value means the keypad is moving to
            // the 6-to-0 set, and the guide for that set is spoken.
            if (display15Nums)
            {
                TTSHelper.Instance.PlayVoiceGuide(VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ENTER_NUMBER_6_TO_0_EXAMPLE_MSG",
                                                               VirtualRemoteTextResources.Resources.Culture));
            } else
            {
                TTSHelper.Instance.PlayVoiceGuide(VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ENTER_NUMBER_1_TO_5_EXAMPLE_MSG",
                                                               VirtualRemoteTextResources.Resources.Culture));
            }
            // Image1 and HightlightImage1 go with the 6-to-0 set, and Image and HightlightImage
            // with the 1-to-5 set.
            string image = display15Nums ? cxe.Image1 : cxe.Image;
            if (null != image && image != "" && image != " ")
            {
                UpdateImageBox(name, image);
            }
            string highlight = display15Nums ? cxe.HightlightImage1 : cxe.HightlightImage;
            // On AOT models in the secret view, the numbers button keeps HightlightImage1
            // whichever set is active, matching CreateButtons.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET && TVProductCheck.IsAOTModel()
                && cxe.Name == ResourceDef.BtnCircleNumbers)
            {
               highlight = cxe.HightlightImage1;
            }
            // As with images, an empty or single-space highlight name leaves the current highlight
            // unchanged.
            if (null != highlight && highlight != "" && highlight != " ")
            {
                UpdateHighLight(name, highlight);
            }
        }

        /// <summary>
        /// Swaps the digit set. It picks the background for the current secret color and AOT model,
        /// refreshes the five positions and the numbers button, then flips display15Nums.
        /// </summary>
        protected override void OnUpdate()
        {
            CommLogger.Error("OnUpdate " + ViewTypes.realPadType);
            // Outside the secret pad type, nothing changes and the flag does not flip.
            if (ViewTypes.realPadType != ResourceDef.LayoutSecret) return;
            KeyPadCheck.SCColorType color = CheckApi.GetScType();
            string image = "";
            // For a color that is neither white nor black, image stays empty; UpdateBg is still
            // called with it.
            if (color == KeyPadCheck.SCColorType.EColor_White)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET && TVProductCheck.IsAOTModel())
                {
                    image = display15Nums ? ResourceDef.WHITE_SECRET_NUMBER2_AOT_IMG : ResourceDef.WHITE_SECRET_NUMBER1_AOT_IMG;
                }
                else
                {
                    image = display15Nums ? ResourceDef.WHITE_SECRET_NUMBER2_IMG : ResourceDef.WHITE_SECRET_NUMBER1_IMG;
                }
            }
            else if (color == KeyPadCheck.SCColorType.EColor_Black)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET && TVProductCheck.IsAOTModel())
                {
                    image = display15Nums ? ResourceDef.BLACK_SECRET_NUMBER2_AOT_IMG : ResourceDef.BLACK_SECRET_NUMBER1_AOT_IMG;
                }
                else
                {
                    image = display15Nums ? ResourceDef.BLACK_SECRET_NUMBER2_IMG : ResourceDef.BLACK_SECRET_NUMBER1_IMG;
                }
            }

            // If display15Nums is true the NUMBER2 backgrounds and Image1 assets load, and then
            // the flag becomes false, so a center press gives BtnNum0 rather than BtnNum5.
            UpdateBg(image);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Center);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Left);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Right);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Up);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Down);
            UpdateButton(ResourceDef.BtnCircleNumbers);
            display15Nums = !display15Nums;
        }

        /// <summary>
        /// On an exit request, the remote layout fades to opacity 0 with ProgressFinished as the
        /// callback.
        /// </summary>
        private void OnPlayExit(string reason)
        {
            CommLogger.Error("OnPlayExit");
            OnShowOpcAnimation(RemoteLayout, 0f, ProgressFinished);
        }

        /// <summary>
        /// Tears down this keypad's views and handlers, then has the base remove the root view.
        /// </summary>
        public override void OnEnd()
        {
            CommLogger.Error("OnEnd");
            OnDestory();
            OnRemoveRootBase();
        }

        /// <summary>
        /// Joins the XML parse thread first, so that OnCreate and the center lookup below see
        /// parsed data.
        /// </summary>
        public override void OnStart()
        {
            CommLogger.Error("OnStart");
            if (null != WorkThread.xmlParseThread)
            {
                WorkThread.xmlParseThread.Join();
            }
            OnCreate();
            CommLogger.Error("==============>  " + XmlParse.Instance.CircLayoutMV.Center);

            // Focus starts on the center position, so a Return before any arrow sends the center
            // digit.
            DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
            OnUpdateLayout();

            // These subscriptions are paired with the unsubscriptions in OnDestory.
            EventMgr.Instance.PlayExitEvent += OnPlayExit;
            Window.Instance.KeyEvent += OnKeyEventHandler;
            EventMgr.Instance.AppResumeHandlerEvent += OnAppResume;
            EventMgr.Instance.RotationEvent += OnRotationEvent;
            EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.SHOW, "");
        }

        /// <summary>
        /// After a rotation, and likewise after an app resume below, the base recalculates the
        /// input region.
        /// </summary>
        private void OnRotationEvent(bool isLandscape)
        {
            SetInputRegion();
        }

        private void OnAppResume()
        {
            SetInputRegion();
        }

        /// <summary>
        /// Handles only key releases. Releasing an arrow sends the highlight back to center, and
        /// every handled release clears keyDownFlag.
        /// </summary>
        private void ProcessKeyUp(Window.KeyEventArgs e)
        {
            // Presses are left to ProcessKeyDown, and keyDownFlag stays set so that repeats are
            // ignored.
            if (e.Key.State == Key.StateType.Down)
            {
                return;
            }
            switch (e.Key.KeyPressedName)
            {
                case "Left":
                case "Right":
                case "Up":
                case "Down":
                    // Left and right from the wheel device return before the flag is cleared,
                    // which mirrors ProcessKeyDown, where they also return without setting it.
                    if (e.Key.DeviceName == ResourceDef.WHEEL_DEVICE_NAME && (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right"))
                    {
                        CommLogger.Error("Wheel device rotation!!");
                        return;
                    }
                    DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
                    break;
                case "Return":
                    break;
                case "XF86Exit":
                case "XF86Back":
                    break;
				case "XF86More":
					break;
            }
            keyDownFlag = false;
        }

        /// <summary>
        /// Maps an arrow key name to the button name of that position. Any other key maps to the
        /// center button.
        /// </summary>
        string getButtonName(string mv)
        {
            if (mv == ResourceDef.UpKey)
            {
                return XmlParse.Instance.CircLayoutMV.Up;
            } else if (mv == ResourceDef.DownKey)
            {
                return XmlParse.Instance.CircLayoutMV.Down;
            } else if (mv == ResourceDef.LeftKey)
            {
                return XmlParse.Instance.CircLayoutMV.Left;
            } else if (mv == ResourceDef.RightKey)
            {
                return XmlParse.Instance.CircLayoutMV.Right;
            } else
            {
                return XmlParse.Instance.CircLayoutMV.Center;
            }
        }

        /// <summary>
        /// Turns the focused position into a digit key: center, up, left, down and right give 5, 1,
        /// 2, 3, 4 in the first set and 0, 6, 7, 8, 9 in the second. Any other focus name is
        /// returned unchanged.
        /// </summary>
        string GetCurFocNumberKey()
        {
            if (display15Nums)
            {
                if (currentFocus == ResourceDef.BtnCenter)
                    return ResourceDef.BtnNum5;
                else if (currentFocus == ResourceDef.BtnLeft)
                    return ResourceDef.BtnNum2;
                else if (currentFocus == ResourceDef.BtnRight)
                    return ResourceDef.BtnNum4;
                else if (currentFocus == ResourceDef.BtnUp)
                    return ResourceDef.BtnNum1;
                else if (currentFocus == ResourceDef.BtnDown)
                    return ResourceDef.BtnNum3;
                else
                    return currentFocus;
            }
            else
            {
                if (currentFocus == ResourceDef.BtnCenter)
                    return ResourceDef.BtnNum0;
                else if (currentFocus == ResourceDef.BtnLeft)
                    return ResourceDef.BtnNum7;
                else if (currentFocus == ResourceDef.BtnRight)
                    return ResourceDef.BtnNum9;
                else if (currentFocus == ResourceDef.BtnUp)
                    return ResourceDef.BtnNum6;
                else if (currentFocus == ResourceDef.BtnDown)
                    return ResourceDef.BtnNum8;
                else
                    return currentFocus;
            }
        }

        /// <summary>
        /// Handles key presses once per press. Arrows move the focus and send a digit, PlayBack and
        /// Menu swap digit sets, some keys exit, More changes view, and Return sends the focused
        /// digit.
        /// </summary>
        private void ProcessKeyDown(Window.KeyEventArgs e)
        {
            // A press is ignored until ProcessKeyUp clears the flag. Holding Up therefore sends
            // the digit only once.
            if (keyDownFlag)
                return;
            if (e.Key.State == Key.StateType.Up)
            {
                return;
            }

            string btnName = null;

            switch (e.Key.KeyPressedName)
            {
                case "Left":
                case "Right":
                case "Up":
                case "Down":
                    // Wheel left and right are ignored. They return before keyDownFlag is set, so
                    // they never block the next press.
                    if (e.Key.DeviceName == ResourceDef.WHEEL_DEVICE_NAME && (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right"))
                    {
                        CommLogger.Error("Wheel device rotation!!");
                        return;
                    }
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    // The highlight moves first, and GetCurFocNumberKey then reads the new
                    // currentFocus. For example, Up in the first set highlights the up button and
                    // sends BtnNum1.
                    btnName = getButtonName(e.Key.KeyPressedName);
                    DisplayHighlight(btnName);
                    btnName = GetCurFocNumberKey();
                    EventMgr.Instance.OnKeyPressedEvent(btnName);
                    break;
                // Restarts the exit timer, then swaps the digit set through OnUpdate.
                case "XF86PlayBack":
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    OnUpdate();
                    break;
                // In the color view this key is passed on as the Android menu key and closes the
                // keypad; in other views it acts like PlayBack.
                case "XF86AndroidMenu":
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                    {
                        KeyMap.Instance.SendKey(ResourceDef.AndroidMenu, false);
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_KEY_EXIT);
                    }
                    else
                    {
                        ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        OnUpdate();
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
                case "XF86BTVoice":
                    // Each of these keys closes the keypad, using the key name as the exit reason.
                    if (e.Key.KeyPressedName == "XF86Back" && ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
                    {
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                        // The shared-on-top grab on XF86More is released while key code 148 is
                        // sent and is taken back right after.
                        KeyMap.Instance.UnGrabKey("XF86More", TVKeyGrabModes.SharedOnTop);
                        KeyMap.Instance.SendKey(148);
                        KeyMap.Instance.GrabKey("XF86More", TVKeyGrabModes.SharedOnTop);
                    } else {
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                    }
                    break;
                // In the secret view, More switches to the number view. In a color view it either
                // closes and sends more-info (with a separated color key) or switches to the pads
                // view (with default color mode); otherwise it does nothing.
                case "XF86More":
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET) {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Secret2Number, e.Key.KeyPressedName);
                    } else {
                        if (TVProductCheck.HasSeparatedColorKey()) {
                            EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                            KeyMap.Instance.SendKey(ResourceDef.BtnCMoreInfo, false);
                        } else if (CheckApi.isSupportDefaultColorMode) {
                            EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Color2Pads, e.Key.KeyPressedName);
                        }
					}
                    break;
                // Return sends the digit for the current focus, except in the color view, where it
                // only logs when the default color mode is supported.
                case "Return":
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                    {
                        if (CheckApi.isSupportDefaultColorMode) {
                            CommLogger.Error("not support. ");
                        }
                    }
                    else
					{
						btnName = GetCurFocNumberKey();
						EventMgr.Instance.OnKeyPressedEvent(btnName);
					}
                    break;
            }
            // Set for every press that gets this far, unlisted keys included, so the next press
            // needs a release first.
            keyDownFlag = true;
        }

        /// <summary>
        /// Each window key event goes to both handlers, each of which ignores the wrong key state.
        /// </summary>
        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            CommLogger.Error("OnKeyEventHandler [" + e.Key.KeyPressedName + "].");
            // The release handler runs first, so keyDownFlag is already cleared when an up event
            // reaches ProcessKeyDown, which then returns on the Up state.
            ProcessKeyUp(e);
            ProcessKeyDown(e);
        }
    }
}
