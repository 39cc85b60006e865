namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Tizen.TV.FLUX.Component;
    using Tizen.NUI;
    using Tizen.NUI.BaseComponents;
    using Tizen.TV.FLUX;


    /// <summary>
    /// The KeyPadCircleSpecial class.
    /// </summary>
    internal class KeyPadCircleSpecial : KeyPadBase
    {
        /// <summary>
        /// The Instance of KeyPadCircleSpecial.
        /// </summary>
        private static KeyPadCircleSpecial instance = null;

        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        public static KeyPadCircleSpecial Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadCircleSpecial();
                }

                return instance;
            }

            set
            {
                instance = value;
                // Setting the instance to null means the next get creates a fresh keypad with
                // empty button collections.
                if (instance == null)
                {
                    // release resources which are not controlled by GC explicitly
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// The ImageBox of colorbtn.
        /// </summary>
        private ImageBox colorBtnsImgBox;

        /// <summary>
        /// The buttonList of KeyPadCircleSpecial.
        /// </summary>
        private ArrayList buttonList = null;

        /// <summary>
        /// The buttonImgDictionary of KeyPadCircleSpecial.
        /// </summary>
        private Dictionary<string, ButtonCompment> buttonImgDictionary = null;

        /// <summary>
        /// The currentFocus of KeyPadCircleSpecial.
        /// </summary>
        private string currentFocus = null;

        /// <summary>
        /// The Flag that KeyDown preceed.
        /// </summary>
        private bool keyDownFlag = false;

        /// <summary>
        /// The name of the key whose press set keyDownFlag.
        /// </summary>
        private string keyDownName = null;

        /// <summary>
        /// The structure of ButtonCompments.
        /// </summary>
        private class ButtonCompment
        {
            public string name;
            public ImageBox highlight;
            public Layout layout;
            public ImageBox imgBox;
            public TextBox textBox;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="KeyPadCircleSpecial"/> class from being created.
        /// </summary>
        private KeyPadCircleSpecial()
        {
            CommLogger.Error("KeyPadCircleSpecial");

            if (this.buttonList != null)
            {
                this.buttonList.Clear();
                this.buttonList = null;
                GC.Collect();
            }

            this.buttonList = new ArrayList();

            if (this.buttonImgDictionary != null)
            {
                this.buttonImgDictionary.Clear();
                this.buttonImgDictionary = null;
                GC.Collect();
            }

            this.buttonImgDictionary = new Dictionary<string, ButtonCompment>();
        }

        /// <summary>
        /// Create a Layout and attach to parent.
        /// </summary>
        /// <param name="x">The X coordinate of Layout.</param>
        /// <param name="y">The Y coordinate of Layout.</param>
        /// <param name="width">The width of Layout.</param>
        /// <param name="height">The height of Layout.</param>
        /// <returns>The Layout.</returns>
        private Layout CreateLayout(int x, int y, int width, int height)
        {
            Layout layout = new Layout(LayoutTypes.LinearHorizontal);
            layout.UnitSize = new UnitSize(width, height);
            layout.UnitPosition = new UnitPosition(x, y);

            Layout vlayout = layout;
            // With no gap and vertical centring, the image and the text sit side by side, centred
            // on the button's height.
            vlayout.LayoutParam.ItemGap = 0;
            vlayout.LayoutParam.Align = Aligns.VCenter;

            this.RemoteView.Add(vlayout);
            return vlayout;
        }

        /// <summary>
        /// Create a imgbox and attach to parent.
        /// </summary>
        /// <param name="parent">The parent Layout of this button.</param>
        /// <param name="image">The image name.</param>
        /// <param name="width">The width of imgbox.</param>
        /// <param name="height">The height of imgbox.</param>
        /// <returns>The ImageBox.</returns>
        private ImageBox CreateImageBox(Layout parent, string image, int width, int height)
        {
            ImageBox imgBox = new ImageBox();
            imgBox.UnitSize = new UnitSize(width, height);

            ImageBox vimgBox = imgBox;
            // With a null image, no ResourceUrl is set and the box stays empty.
            if (image != null)
            {
                // The path is built by plain concatenation, so any separator must already be in
                // LocalImgPath or in the image name.
                vimgBox.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
            }

            parent.Add(vimgBox);
            return vimgBox;
        }

        /// <summary>
        /// Create a textbox and attach to parent.
        /// </summary>
        /// <param name="parent">The parent Layout of this button.</param>
        /// <param name="text">The button text.</param>
        /// <param name="textColor">The text color.</param>
        /// <param name="width">The width of textbox.</param>
        /// <param name="height">The height of textbox.</param>
        /// <returns>The TextBox.</returns>
        private TextBox CreateTextBox(Layout parent, string text, Color textColor, int width, int height)
        {
            TextBox textBox = new TextBox("C_TextBoxSingleLine_01");
            textBox.UnitSize = new UnitSize(width, height);
            textBox.PointSize = Constant.T28;
            textBox.Text = text;
            textBox.TextColor = textColor;
            textBox.HorizontalAlign = HorizontalAlignment.Center;
            textBox.VerticalAlign = VerticalAlignment.Center;

            TextBox vtextBox = textBox;
            parent.Add(vtextBox);
            return vtextBox;
        }

        /// <summary>
        /// Create a imgbox and attach to parent.
        /// </summary>
        /// <param name="parent">The parent Layout of this button.</param>
        /// <param name="name">The name of imgbox.</param>
        /// <param name="x">The X coordinate of imgbox.</param>
        /// <param name="y">The Y coordinate of imgbox.</param>
        /// <param name="width">The width of imgbox.</param>
        /// <param name="height">The height of imgbox.</param>
        /// <param name="image">The image name.</param>
        /// <returns>The ImageBox.</returns>
        private ImageBox CreateImageBox(View parent, string name, int x, int y, int width, int height, string image)
        {
            ImageBox imgBox = new ImageBox();
            imgBox.UnitPosition = new UnitPosition(x, y);
            imgBox.UnitSize = new UnitSize(width, height);

            ImageBox vimgBox = imgBox;
            if (image != null)
            {
                vimgBox.ResourceUrl = XmlParse.Instance.LocalImgPath + image;
            }

            vimgBox.Name = name;
            parent.Add(vimgBox);
            return vimgBox;
        }

        /// <summary>
        /// Create a highlight button and attach to parent.
        /// </summary>
        /// <param name="parent">The parent view of buttons.</param>
        /// <param name="node">The basic node from xml.</param>
        /// <param name="name">The name of imgbox.</param>
        /// <param name="image">The image name.</param>
        /// <returns>The ImageBox.</returns>
        private ImageBox CreateBtnImg(View parent, XmlParse.CXmlElment node, string name, string image)
        {
            ImageBox imgBox = CreateImageBox(parent, name, node.UnitPosX, node.UnitPosY, node.Width, node.Height, image);
            // Every highlight starts hidden. DisplayHighlight shows one at a time by switching
            // opacity between 0 and 1.
            imgBox.Opacity = 0;
            return imgBox;
        }

        /// <summary>
        /// Create buttons that include highlight for specail keypad.
        /// </summary>
        /// <param name="node">The basic node from xml.</param>
        private void CreateButtons(XmlParse.CXmlElment node)
        {
            this.RemoteView.Relayout -= OnRelayout;
            this.RemoteView.Relayout += OnRelayout;

            ButtonCompment button = new ButtonCompment();
            button.name = node.Name;
            // The highlight takes the node's position and size, so it sits exactly behind the
            // button's layout. Its name is the node name with "HIGHLIGHT" appended.
            button.highlight = this.CreateBtnImg(this.RemoteView, node, node.Name + "HIGHLIGHT", XmlParse.Instance.HighLight);

            button.layout = this.CreateLayout(node.UnitPosX, node.UnitPosY, node.Width, node.Height);

            // The image is only created when it is named and both image dimensions are positive.
            // Otherwise the button has no imgBox, and OnDestory skips it.
            if (node.Image != null && node.ImageWidth > 0 && node.ImageHeight > 0)
            {
                button.imgBox = this.CreateImageBox(button.layout, node.Image, node.ImageWidth, node.ImageHeight);
            }

            // The text box depends only on its size. A node with a null Text but a positive size
            // still gets an empty text box.
            if (node.TextWidth > 0 && node.TextHeight > 0)
            {
                button.textBox = this.CreateTextBox(button.layout, node.Text, node.TextColor, node.TextWidth, node.TextHeight);
            }

            // Dictionary.Add throws ArgumentException on a duplicate node name, after the button's
            // views have already been added to RemoteView.
            this.buttonImgDictionary.Add(node.Name, button);
            this.buttonList.Add(button);
        }

        /// <summary>
        /// Register buttons that include highlight for specail keypad.
        /// </summary>
        protected override void OnCreate()
        {
            this.BaseLayout.BackgroundColor = Color.Transparent;
            this.BaseLayout.LayoutParam.Align = Aligns.HCenter;

            // The remote view must exist before the buttons are created, because every button adds
            // its views to it.
            OnCreateRemoteView();

            foreach (XmlParse.CXmlElment node in XmlParse.Instance.NodeList)
            {
                CreateButtons(node);
            }
        }

        /// <summary>
        /// Display the button highlight.
        /// </summary>
        /// <param name="button">The string name of the button.</param>
        private void DisplayHighlight(string button)
        {
            // A null name leaves both the highlight and currentFocus unchanged.
            if (button == null)
                return;

            if (XmlParse.Instance.HighLight != null)
            {
                ButtonCompment buttonComment;
                // The indexer throws KeyNotFoundException if the name doesn't match any node name
                // from the layout description.
                buttonComment = this.buttonImgDictionary[button];
                buttonComment.highlight.Opacity = 1;

                // The new highlight is shown before the old one is hidden. If button equals
                // currentFocus, the same highlight is shown and then hidden again.
                if (this.currentFocus != null)
                {
                    buttonComment = this.buttonImgDictionary[this.currentFocus];
                    buttonComment.highlight.Opacity = 0;
                }
            }

            // currentFocus is updated even when there is no highlight image, so Enter still sends
            // the right button without a visible highlight.
            this.currentFocus = button;
        }

        /// <summary>
        /// Update all the button layouts when the view is laid out again.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void OnRelayout(object sender, EventArgs e)
        {
            CommLogger.Error("OnRelayout");
            foreach (ButtonCompment buttonComment in this.buttonList)
            {
                // Each button layout is refreshed so its image and text follow the view's new
                // geometry.
                buttonComment.layout.UpdateLayout();
            }
        }

        /// <summary>
        /// The overrided Ondestory function.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error("OnDestory");
            // Child views are removed from each layout before the layout itself is removed from
            // RemoteView and disposed.
            foreach (ButtonCompment buttonComment in this.buttonList)
            {
                if (buttonComment.highlight != null)
                {
                    this.RemoteView.Remove(buttonComment.highlight);
                    buttonComment.highlight.Dispose();
                    buttonComment.highlight = null;
                }

                if (buttonComment.imgBox != null)
                {
                    buttonComment.layout.Remove(buttonComment.imgBox);
                    buttonComment.imgBox.Dispose();
                    buttonComment.imgBox = null;
                }

                if (buttonComment.textBox != null)
                {
                    buttonComment.layout.Remove(buttonComment.textBox);
                    buttonComment.textBox.Dispose();
                    buttonComment.textBox = null;
                }

                if (buttonComment.layout != null)
                {
                    this.RemoteView.Remove(buttonComment.layout);
                    buttonComment.layout.Dispose();
                    buttonComment.layout = null;
                }
            }

            if (colorBtnsImgBox != null)
            {
                this.RemoteView.Remove(colorBtnsImgBox);
                colorBtnsImgBox.Dispose();
                colorBtnsImgBox = null;
            }

            if (this.buttonList != null)
            {
                this.buttonList.Clear();
                // After this, buttonList and buttonImgDictionary are null. A second OnDestory, or
                // any key handling that reaches the dictionary, throws NullReferenceException.
                this.buttonList = null;
                GC.Collect();
            }

            if (this.buttonImgDictionary != null)
            {
                this.buttonImgDictionary.Clear();
                this.buttonImgDictionary = null;
                GC.Collect();
            }

            // Unsubscribing here stops key and exit events from reaching views that have already
            // been disposed.
            EventMgr.Instance.PlayExitEvent -= this.OnPlayExit;
            Tizen.NUI.Window.Instance.KeyEvent -= this.OnKeyEventHandler;
            this.RemoteView.Relayout -= OnRelayout;

            base.OnDestory();

            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Update the button.
        /// </summary>
        /// <param name="name">The string name of the button.</param>
        private void UpdateButton(string name)
        {
        }

        /// <summary>
        /// The overridden OnUpdate function.
        /// </summary>
        protected override void OnUpdate()
        {
            CommLogger.Error("OnUpdate");
        }

        /// <summary>
        /// Event when the play exits.
        /// </summary>
        private void OnPlayExit()
        {
            CommLogger.Error("OnPlayExit");

            this.OnShowOpcAnimation(this.RemoteLayout, 0, this.ProgressFinished);
        }

        /// <summary>
        /// The overridden OnEnd function.
        /// </summary>
        public override void OnEnd()
        {
            CommLogger.Error("OnEnd");
            // OnDestory runs before the root is removed, so each button view is detached from
            // RemoteView while RemoteView is still attached.
            OnDestory();

            this.OnRemoveRootBase();
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The overridden OnStart function.
        /// </summary>
        public override void OnStart()
        {
            CommLogger.Error("OnStart");
            Tizen.NUI.Window.Instance.SetAcceptFocus(false);

            this.OnCreate();
            // Buttons must be created first, or the dictionary lookup in DisplayHighlight fails.
            // The centre button is highlighted from the start.
            this.DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);

            OnUpdateLayout();

            // Handlers are attached last, so no key or exit event arrives before the buttons and
            // the first highlight exist.
            EventMgr.Instance.PlayExitEvent += this.OnPlayExit;
            Tizen.NUI.Window.Instance.KeyEvent += this.OnKeyEventHandler;
        }

        /// <summary>
        /// Return the string name by the direction of the key.
        /// </summary>
        /// <param name="mv">The direction of the key.</param>
        /// <returns> The string name of the button.</returns>
        private string getButtonName(string mv)
        {
            // Only the four arrow keys reach this method. Any other name maps to the centre
            // button.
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
        /// Process the key up.
        /// </summary>
        /// <param name="e"> The KeyEventArgs.</param>
        private void ProcessKeyUp(Tizen.NUI.Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                return;
            }

            if (e.Key.KeyPressedName != this.keyDownName)
            {
                return;
            }

            switch (e.Key.KeyPressedName)
            {
                case "Left":
                case "Up":
                case "Right":
                case "Down":
                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Down && e.Key.KeyPressedName == ResourceDef.DownKey)
                    { // Don't move the focus
                        break;
                    }

                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Up && e.Key.KeyPressedName == ResourceDef.UpKey)
                    { // Don't move the focus
                        break;
                    }

                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Left && e.Key.KeyPressedName == ResourceDef.LeftKey)
                    { // Don't move the focus
                        break;
                    }

                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Right && e.Key.KeyPressedName == ResourceDef.RightKey)
                    { // Don't move the focus
                        break;
                    }

                    // This sends the button chosen on the matching key press. The highlight then
                    // returns to the centre, so every arrow press and release acts as a single
                    // tap.
                    EventMgr.Instance.OnKeyPressedEvent(this.currentFocus);

                    // Restore the highlight display to the defaut button
                    this.DisplayHighlight(XmlParse.Instance.CircLayoutMV.Center);

                    break;

                // Enter, Exit and Back are handled on key press only. Their release just falls
                // through to clear keyDownFlag.
                case "Return":
                    break;

                case "XF86Exit":
                case "XF86Back":
                    break;
            }

            this.keyDownName = null;
            this.keyDownFlag = false;
        }

        /// <summary>
        /// Process the key down.
        /// </summary>
        /// <param name="e"> The KeyEventArgs.</param>
        private void ProcessKeyDown(Tizen.NUI.Window.KeyEventArgs e)
        {
            // Auto-repeat Down events for a held key are ignored until an Up event clears this
            // flag. The flag is set for every key pressed, not only the handled ones, so holding
            // any key blocks the others.
            if (this.keyDownFlag)
                return;

            if (e.Key.State == Key.StateType.Up)
            {
                return;
            }

            switch (e.Key.KeyPressedName)
            {
                case "Left":
                case "Up":
                case "Right":
                case "Down":
                    // When the centre button is also the neighbour in this direction, the press is
                    // ignored. Nothing is highlighted, and the matching release sends nothing.
                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Down && e.Key.KeyPressedName == ResourceDef.DownKey)
                    { // Don't move the focus
                        break;
                    }

                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Up && e.Key.KeyPressedName == ResourceDef.UpKey)
                    { // Don't move the focus
                        break;
                    }

                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Left && e.Key.KeyPressedName == ResourceDef.LeftKey)
                    { // Don't move the focus
                        break;
                    }

                    if (XmlParse.Instance.CircLayoutMV.Center == XmlParse.Instance.CircLayoutMV.Right && e.Key.KeyPressedName == ResourceDef.RightKey)
                    { // Don't move the focus
                        break;
                    }

                    // The highlight only moves on press. The command is sent on release, from
                    // whatever currentFocus holds then.
                    string name = this.getButtonName(e.Key.KeyPressedName);
                    this.DisplayHighlight(name);

                    break;
                case "Return":
                    // Enter acts on key press, not release. It sends whichever button is currently
                    // highlighted, which is the centre unless an arrow is being held.
                    EventMgr.Instance.OnKeyPressedEvent(this.currentFocus);
                    break;

                case "XF86Exit":
                case "XF86Back":
                    // This raises the same event that OnPlayExit is subscribed to, so Back or Exit
                    // goes through the same path as a play exit.
                    EventMgr.Instance.OnPlayExitEvent();
                    break;
            }

            // This is reached for any Down event, including unhandled keys. It is reached even
            // when a guard below breaks early.
            this.keyDownName = e.Key.KeyPressedName;
            this.keyDownFlag = true;
        }

        /// <summary>
        /// Event that is brought when a key event occurs.
        /// </summary>
        /// <param name="sender"> The sender of the event.</param>
        /// <param name="e"> The KeyEventArgs.</param>
        private void OnKeyEventHandler(object sender, Tizen.NUI.Window.KeyEventArgs e)
        {
            CommLogger.Error("OnKeyEventHandler [" + e.Key.KeyPressedName + "].");

            // Every key event goes through both handlers. Each one returns early on the state it
            // doesn't handle, so only one of them acts. Up runs first so that it clears
            // keyDownFlag before the next press is checked.
            ProcessKeyUp(e);
            ProcessKeyDown(e);
        }
    } // class KeyPadCircleSpecial

} // namespace Tizen.Tv.App.CoBA.VRView.NUI
