/*
 * Builds a circular on-screen number pad from the parsed XML nodes and drives it with the remote's
 * arrow, OK and special keys. OnStart creates one highlight image and one layout per node, kept
 * both in buttonImgDictionary by name and in buttonList. It then shows the center highlight and
 * subscribes to window key events and the play-exit event; OnDestory disposes those views and
 * removes the handlers. Each key event passes through ProcessKeyUp and then ProcessKeyDown, which
 * move the highlight, turn the focused button into a number key sent through EventMgr, or raise
 * exit and view-change events. On the secure circle layout the PlayBack key swaps between a 1–5
 * and a 6–0 digit set, changing images, background and key mapping together.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using System.Collections;
using System.Collections.Generic;

using Tizen.TV.Logger;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// Reached as a singleton through Instance; the views and event subscriptions made in OnStart
    /// are released again in OnDestory.
    /// </summary>
    internal class KeyPadCircleLayout : KeyPadBase
    {
        private static KeyPadCircleLayout instance = null;

        /// <summary>
        /// Created lazily on first read. Assigning null drops the instance and forces a collection,
        /// so the next read builds a fresh pad with empty button collections.
        /// </summary>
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
            set
            {
                instance = value;
                if (instance == null)
                {
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Removed from RemoteView and disposed in OnDestory when it is set.
        /// </summary>
        ImageBox colorBtnsImgBox;

        /// <summary>
        /// Holds the same ButtonCompment objects as buttonImgDictionary, in creation order;
        /// OnRelayout and OnDestory walk it.
        /// </summary>
        private ArrayList buttonList = null;

        /// <summary>
        /// Views for one button: highlight is a sibling on RemoteView at the same position as
        /// layout, while imgBox and textBox are children of layout and either may stay null.
        /// </summary>
        class ButtonCompment {
            public string name;
            public ImageBox highlight;
            public Layout layout;
            public ImageBox imgBox;
            public TextBox textBox;
        }

        /// <summary>
        /// Keyed by XML node name; the indexer is used directly, so a name that was never added
        /// throws instead of giving null.
        /// </summary>
        private Dictionary<string, ButtonCompment> buttonImgDictionary = null;

        /* Current Focus*/
        private string currentFocus = null;

        /// <summary>
        /// Set after a press is handled and cleared by any release, so auto-repeated presses of a
        /// held key are ignored.
        /// </summary>
        private bool keyDownFlag = false;

        /// <summary>
        /// True while arrows and Return map to 1–5. OnUpdate flips it to select the 6–0 set, and
        /// OnCreate resets it to true.
        /// </summary>
        private bool display15Nums = true;

        /// <summary>
        /// Private, so instances come only from Instance; both button collections start empty.
        /// </summary>
        private KeyPadCircleLayout()
        {
            CommLogger.Error("KeyPadCircleLayout");

            if (buttonList != null)
            {
                buttonList.Clear();
                buttonList = null;
                System.GC.Collect();
            }
            buttonList = new ArrayList();

            if (buttonImgDictionary != null)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
                GC.Collect();
            }
            buttonImgDictionary = new Dictionary<string, ButtonCompment>();
        }

        /// <summary>
        /// Makes a free-positioned container at the node's unit position and size, centering its
        /// children with no gap, and attaches it directly to RemoteView.
        /// </summary>
        private Layout CreateLayout(int x, int y, int width, int height)
        {
            Layout layout = new Layout(LayoutTypes.None)
            {
                UnitSize = new UnitSize(width, height),
                UnitPosition = new UnitPosition(x, y)
            };
            layout.LayoutParam.ItemGap = 0;
            layout.LayoutParam.Align = Aligns.Middle;
            RemoteView.Add(layout);
            return layout;
        }

        /// <summary>
        /// Size-only image for a layout child; its position comes from the parent's middle
        /// alignment. A null image leaves ResourceUrl unset.
        /// </summary>
        private ImageBox CreateImageBox(Layout parent, string image, int width, int height)
        {
            ImageBox img = new ImageBox
            {
                UnitSize = new UnitSize(width, height)
            };
            if (image != null)
            {
                img.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
            }
            parent.Add(img);
            return img;
        }

        /// <summary>
        /// Name must be a key in buttonImgDictionary, and the button must have an imgBox, which
        /// CreateButtons only makes when the node has an image.
        /// </summary>
        private void UpdateImageBox(string name, string image)
        {
            if (buttonImgDictionary[name] == null)
                return;
            ButtonCompment node = buttonImgDictionary[name];
            node.imgBox.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
        }
        /// <summary>
        /// Same preconditions as UpdateImageBox, but the highlight exists for every button.
        /// </summary>
        private void UpdateHighLight(string name, string image)
        {
            if (buttonImgDictionary[name] == null)
                return;
            ButtonCompment node = buttonImgDictionary[name];
            node.highlight.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
        }

        /// <summary>
        /// Changes the background only while the secure circle layout is active and SecNumImage
        /// exists; otherwise the call does nothing.
        /// </summary>
        private void UpdateBg(string image)
        {

            if (SecNumImage != null && XmlParse.Instance.CircLayoutMV.Name == ResourceDef.LayoutBlackSecureCircle)
            {
                SecNumImage.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
                CommLogger.Error(SecNumImage.ResourceUrl ?? string.Empty);

            }

        }

        /// <summary>
        /// Single-line label, centered horizontally and top-aligned, four points smaller than
        /// Constant.T16.
        /// </summary>
        private TextBox CreateTextBox(Layout parent, string text, Color textColor, int width, int height)
        {
            TextBox txt = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = new UnitSize(width, height),
                PointSize = Constant.T16 - 4,
                Text = text,
                TextColor = textColor,
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Top,
            };
            parent.Add(txt);
            return txt;
        }

        /// <summary>
        /// Absolutely positioned, named image added to any view. Highlights use it because they sit
        /// on RemoteView rather than inside a button layout.
        /// </summary>
        private ImageBox CreateImageBox(View parent,string name,int x,int y,int width,int height, string image)
        {
            ImageBox img = new ImageBox();
            img.UnitPosition = new UnitPosition(x, y);
            img.UnitSize = new UnitSize(width, height);
            if (image != null)
            {
                img.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
            }
            CommLogger.Error(img.ResourceUrl ?? string.Empty);
            img.Name = name;
            parent.Add(img);
            return img;
        }

        /// <summary>
        /// The highlight covers the node's full position and size but starts invisible;
        /// DisplayHighlight reveals it by setting its opacity to 1.
        /// </summary>
        private ImageBox CreateBtnImg(View parent, XmlParse.CXmlElment node, string name,string image)
        {
            CommLogger.Error("----------------- " + image);
            ImageBox img = CreateImageBox(parent, name, node.UnitPosX, node.UnitPosY, node.Width, node.Height, image);
            img.Opacity = 0.0f;
            return img;
        }

        /// <summary>
        /// Builds one button from an XML node. Example: a node with an image and text_width 120,
        /// text_height 40 gets a highlight, layout, image and label. With the default zeros it gets
        /// no label, and with an empty Image it gets neither image nor label.
        /// </summary>
        private void CreateButtons(XmlParse.CXmlElment node,int text_width = 0,int text_height = 0)
        {
            CommLogger.Error(string.Empty);
            // The handler is removed before it is added, so one Relayout runs OnRelayout once and
            // it updates all the layouts; OnDestory removes it.
            RemoteView.Relayout -= new EventHandler(OnRelayout);
            RemoteView.Relayout += new EventHandler(OnRelayout);

            ButtonCompment btn = new ButtonCompment();
            btn.name = node.Name;
            
            btn.highlight = CreateBtnImg(RemoteView, node, node.Name + "HIGHLIGHT", node.HightlightImage);
            btn.layout = CreateLayout(node.UnitPosX, node.UnitPosY, node.Width, node.Height);

            // A null, empty or single-space Image skips both the image and the label, so imgBox
            // stays null for that button.
            if(node.Image != null && node.Image != "" && node.Image != " ")
            {
                btn.imgBox = CreateImageBox(btn.layout, node.Image, node.ImageWidth, node.ImageHeight);
                if (text_width > 0 && text_height > 0)
                {
                    btn.textBox = CreateTextBox(btn.layout, node.Text, node.TextColor, text_width, text_height);
                }
            }


            // Dictionary.Add throws on a repeated key, so every node name in NodeList must be
            // unique.
            buttonImgDictionary.Add(node.Name,btn);
            buttonList.Add(btn);
        }

        /// <summary>
        /// Chooses the remote-view variant by layout name and adds the color toggle only for the
        /// color circle on non-lite devices. It then creates one button per XML node.
        /// </summary>
        protected override void OnCreate()
        {
            CommLogger.Error("OnCreate");
            BaseLayout.BackgroundColor = Color.Transparent;
            BaseLayout.LayoutParam.Align = Aligns.Top;
            if (XmlParse.Instance.CircLayoutMV.Name == ResourceDef.LayoutBlackColorCircle)
            {
                OnCreateRemoteView(0, 12);
                if (!CheckApi.IsTizenLite())
                {
                    CreateColorToggleLayout(47, 13, true);
                }
            }
            else
            {
                OnCreateRemoteView(2, 12);

            }

            foreach (XmlParse.CXmlElment Node in XmlParse.Instance.NodeList)
            {
                CommLogger.Error("--------------------" + Node.Text + "-----------------");
                // A node without text passes no label size, so CreateButtons makes no TextBox for
                // it.
                if (Node.Text == null)
                {
                    CreateButtons(Node);
                }
                else
                {
                    CreateButtons(Node, Node.TextWidth, Node.TextHeight);
                }
            }

            // Every freshly built pad starts on the 1–5 set.
            display15Nums = true;
        }

        /// <summary>
        /// Shows the new button's highlight, then hides the one that had focus, but only when a
        /// highlight image is configured. currentFocus is updated either way, and
        /// GetCurFocNumberKey reads it. A null name changes nothing.
        /// </summary>
        private void DisplayHighlight(string button)
        {
            CommLogger.Error("------------------------> " + button);
            if (button == null)
                return;
            if (XmlParse.Instance.HighLight != null)
            {
                ButtonCompment node = buttonImgDictionary[button];
                node.highlight.Opacity = 1.0f;
                CommLogger.Error("----------------" + currentFocus + "- " + node.name + "-------------");
                if (currentFocus != null)
                {
                    node = buttonImgDictionary[currentFocus];
                    node.highlight.Opacity = 0.0f;
                    CommLogger.Error("------------------------------");

                }
            }
            currentFocus = button;
            CommLogger.Error("----------------" + currentFocus + "--------------");

        }

        /// <summary>
        /// Re-runs layout for every button container whenever RemoteView relayouts.
        /// </summary>
        private void OnRelayout(object sender, EventArgs e)
        {
            CommLogger.Error("OnRelayout");
            foreach (ButtonCompment node in buttonList)
            {
                node.layout.UpdateLayout();
            }
        }

        /// <summary>
        /// Each highlight is removed from RemoteView, and each image and label from its layout,
        /// before being disposed; the layout itself goes last. Both collections are then dropped,
        /// and the handlers added in CreateButtons and OnStart are unsubscribed.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error("OnDestory");

            CheckApi.SetPadShowVconf(0);

            if (buttonList != null)
            {
                foreach (ButtonCompment node in buttonList)
                {
                    if (node.highlight != null)
                    {
                        RemoteView.Remove(node.highlight);
                        node.highlight.Dispose();
                        node.highlight = null;
                    }
                    if (node.imgBox != null)
                    {
                        node.layout.Remove(node.imgBox);
                        node.imgBox.Dispose();
                        node.imgBox = null;
                    }

                    if (node.textBox != null)
                    {
                        node.layout.Remove(node.textBox);
                        node.textBox.Dispose();
                        node.textBox = null;
                    }

                    if (node.layout != null)
                    {
                        RemoteView.Remove(node.layout);
                        node.layout.Dispose();
                        node.layout = null;
                    }

                }
                buttonList.Clear();
                buttonList = null;
                GC.Collect();
            }

            if (colorBtnsImgBox != null)
            {
                RemoteView.Remove(colorBtnsImgBox);
                colorBtnsImgBox.Dispose();
                colorBtnsImgBox = null;
            }

            if (buttonImgDictionary != null)
            {
                buttonImgDictionary.Clear();
                buttonImgDictionary = null;
                GC.Collect();
            }

            /* Remove PlayExit Event Handlel*/
            EventMgr.Instance.PlayExitEvent -= new EventMgr.PlayExitEventHandler(OnPlayExit);

            /* Remove Key Event Listener */
           Window.Instance.KeyEvent -= new EventHandler<Window.KeyEventArgs>(OnKeyEventHandler);
            RemoteView.Relayout -= new EventHandler(OnRelayout);

            // The base teardown runs only after this class has released its own views and
            // handlers.
            base.OnDestory();
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// While display15Nums is still true it picks Image1 and HightlightImage1, otherwise the
        /// plain images. A null, empty or single-space name keeps the old image. It also plays the
        /// voice guide for the set being switched to.
        /// </summary>
        private void UpdateButton(string name)
        {
            if (XmlParse.Instance.ElmentDictionary[name] == null)
                return;
            XmlParse.CXmlElment node = XmlParse.Instance.ElmentDictionary[name];

            if (display15Nums)
            {
                TTSHelper.Instance.PlayVoiceGuide(VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ENTER_NUMBER_6_TO_0_EXAMPLE_MSG", VirtualRemoteTextResources.Resources.Culture));
            }
            else
            {
                TTSHelper.Instance.PlayVoiceGuide(VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ENTER_NUMBER_1_TO_5_EXAMPLE_MSG", VirtualRemoteTextResources.Resources.Culture));
            }

            var Image = display15Nums ? node.Image1 : node.Image;
            CommLogger.Error("-------------> " + Image);
            if (Image != null && Image != "" && Image != " ")
            {
                UpdateImageBox(name, Image);
            }

            var Highlight = display15Nums ? node.HightlightImage1 : node.HightlightImage;
            CommLogger.Error("-------------> " + Highlight);
            if (Highlight != null && Highlight != "" && Highlight != " ")
            {
                UpdateHighLight(name, Highlight);
            }
        }

        /// <summary>
        /// Acts only while the secure circle pad is current. Assets are chosen from the flag before
        /// the flip at the end: with display15Nums true it loads Bg2 and the "1" images, then sets
        /// the flag to false so that arrows map to 6–0.
        /// </summary>
        protected override void OnUpdate()
        {
            CommLogger.Error("OnUpdate");
            if (KeyPadMgr.Instance.CurKeyPadName != ResourceDef.LayoutBlackSecureCircle)
                return;

            var Bg = display15Nums ? XmlParse.Instance.CircLayoutMV.Bg2 : XmlParse.Instance.CircLayoutMV.Bg1;
            UpdateBg(Bg);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Center);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Left);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Right);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Up);
            UpdateButton(XmlParse.Instance.CircLayoutMV.Down);
            // The numbers button is refreshed together with the five direction buttons.
            UpdateButton(ResourceDef.BtnCircleNumbers);

            display15Nums = display15Nums ? false : true;

        }

        /// <summary>
        /// Handles EventMgr's play-exit event, which the exit keys in ProcessKeyDown raise. It
        /// passes RemoteLayout, a target opacity of 0 and ProgressFinished to OnShowOpcAnimation.
        /// </summary>
        private void OnPlayExit()
        {
            CommLogger.Error("OnPlayExit");
            OnShowOpcAnimation(RemoteLayout, 0.0f, ProgressFinished);
        }
        /// <summary>
        /// Full shutdown: releases this pad's views and handlers, then removes the root base.
        /// </summary>
        public override void OnEnd()
        {
            CommLogger.Error("OnEnd");
            OnDestory();
            OnRemoveRootBase();
            GC.Collect();
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// OnCreate runs first because DisplayHighlight indexes buttonImgDictionary; focus starts
        /// on the center button. The handlers added here are removed in OnDestory.
        /// </summary>
        public override void OnStart()
        {
            CommLogger.Error("OnStart");

            Window.Instance.SetAcceptFocus(false);

            OnCreate();
            CommLogger.Error("==============>  " + XmlParse.Instance.CircLayoutMV.Center);
            DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
            OnUpdateLayout();

            /* Add PlayExit Event Handler */
            EventMgr.Instance.PlayExitEvent += new EventMgr.PlayExitEventHandler(OnPlayExit);

            /* Add Key Event Listener */
            Window.Instance.KeyEvent += new EventHandler<Window.KeyEventArgs>(OnKeyEventHandler);

        }

        /// <summary>
        /// Runs for every key event but acts only on releases. Any arrow release returns the
        /// highlight to the center button, and any release clears keyDownFlag so the next press is
        /// handled.
        /// </summary>
        private void ProcessKeyUp(Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                return;
            }
            string name = e.Key.KeyPressedName;

            switch (name)
            {
                case "Left":
                case "Right":
                case "Up":
                case "Down":
                    DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);
                    break;
                case "Return":
                    break;
                case "XF86Exit":
                case "XF86Back":
                    break;
                case "XF86More":
                    break;
                default:
                    break;
            }
            keyDownFlag = false;

        }

        /// <summary>
        /// Maps an arrow key name to the configured button for that direction; any other name gives
        /// the center button.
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
            else
            {
                return XmlParse.Instance.CircLayoutMV.Center;
            }
        }

        /// <summary>
        /// Center, left, right, up and down give 5, 2, 4, 1, 3 on the 1–5 set and 0, 7, 9, 6, 8 on
        /// the 6–0 set. A focus matching none of the five literal names is returned unchanged, so a
        /// null focus returns null.
        /// </summary>
        private string GetCurFocNumberKey()
        {
            if (display15Nums)
            {
                switch (currentFocus)
                {
                    case "CIRCLE_CENTER_BTN":
                        return ResourceDef.BtnNum5;
                    case "CIRCLE_LEFT_BTN":
                        return ResourceDef.BtnNum2;
                    case "CIRCLE_RIGHT_BTN":
                        return ResourceDef.BtnNum4;
                    case "CIRCLE_UP_BTN":
                        return ResourceDef.BtnNum1;
                    case "CIRCLE_DOWN_BTN":
                        return ResourceDef.BtnNum3;
                    default:
                        return currentFocus;
                }
            }
            else
            {
                switch (currentFocus)
                {
                    case "CIRCLE_CENTER_BTN":
                        return ResourceDef.BtnNum0;
                    case "CIRCLE_LEFT_BTN":
                        return ResourceDef.BtnNum7;
                    case "CIRCLE_RIGHT_BTN":
                        return ResourceDef.BtnNum9;
                    case "CIRCLE_UP_BTN":
                        return ResourceDef.BtnNum6;
                    case "CIRCLE_DOWN_BTN":
                        return ResourceDef.BtnNum8;
                    default:
                        return currentFocus;
                }
            }
        }

        /// <summary>
        /// Handles one press per hold. It returns while keyDownFlag is set or for a release, and it
        /// sets the flag at the end for every press it gets past those checks, including keys that
        /// fall to default.
        /// </summary>
        private void ProcessKeyDown(Window.KeyEventArgs e)
        {
            if (keyDownFlag == true)
                return;
            if (e.Key.State == Key.StateType.Up)
            {
                return;
            }

		    string number = null;
            string buttonName;
            
            switch (e.Key.KeyPressedName)
            {
                // Example: if the configured Up button is named CIRCLE_UP_BTN, pressing Up on the
                // 1–5 set highlights it and sends BtnNum1. Releasing the key moves the highlight
                // back to center.
                case "Left":
                case "Right":
                case "Up":
                case "Down":
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    buttonName = getButtonName(e.Key.KeyPressedName);
                    DisplayHighlight(buttonName);
                    number = GetCurFocNumberKey();
                    EventMgr.Instance.OnKeyPressedEvent(number);
                    break;
                // Swaps the digit set; OnUpdate returns at once unless the secure circle pad is
                // current.
                case "XF86PlayBack":
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    OnUpdate();
                    break;
                // All of these keys end the pad by raising the play-exit event, which reaches
                // OnPlayExit.
                case "XF86Netflix":
                case "XF86Amazon":
                case "XF86WWW":
                case "XF86Home":
                case "XF86ChannelGuide":
                case "XF86RaiseChannel":
                case "XF86LowerChannel":
                case "XF86Exit":
                case "XF86Back":
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    EventMgr.Instance.OnPlayExitEvent();
                    break;
                // From the secret view, More switches to the number view. From any other view it
                // switches to options only when default color mode is supported on a non-lite
                // device; otherwise only the sound plays.
                case "XF86More":
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_SECRET)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Secret2Number);
                    }
                    else
                    {
                        if (CheckApi.isSupportDefaultColorMode && !CheckApi.IsTizenLite())
                        {
                            EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Color2Option);
                        }
                    }
   
                    break;
                // On the color view Return sends nothing. Elsewhere it sends the focused button's
                // number, and after an arrow release that is the center button.
                case "Return":
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR)
                    {
                        if (CheckApi.isSupportDefaultColorMode)
                        {
                            CommLogger.Error("not support. ");
                        }
                    }
                    else
                    {
                        number = GetCurFocNumberKey();
                        EventMgr.Instance.OnKeyPressedEvent(number);
                    }
                    break;
                default:
                    break;
            }
            keyDownFlag = true;
		}

        /// <summary>
        /// Every event goes to both methods. Each ignores the state it does not handle, so a press
        /// is acted on only by ProcessKeyDown and a release only by ProcessKeyUp.
        /// </summary>
        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            CommLogger.Error("OnKeyEventHandler [" + e.Key.KeyPressedName + "].");
            ProcessKeyUp(e);
            ProcessKeyDown(e);
        }

    }
}
