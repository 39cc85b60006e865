/*
 * Builds a number-entry row and runs the done button's key handling. A linear root layout holds a
 * fixed-size background area, in which an image and a centered text box overlap, followed by the
 * done button. Nothing reacts to keys until EventMgr raises ChDoneFocusInEvent. That handler
 * attaches a window-wide key handler and shows the button as focused. From then on, Up, Down and
 * Right detach the handler before passing focus to another view. Return either sends the channel
 * input or exits. OnDestory disposes the button, drops both subscriptions and destroys the
 * layouts.
 */
using System.Text;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.Runtime.InteropServices;
using Tizen.NUI.Components;
using Tizen.TV.NUI.Component;
using Tizen.TV.NUI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Number-pad channel input row: a background image with a centered text field, followed by a
    /// done button, also when the channel list is empty.
    /// </summary>
    class FilterInputBox : Tizen.TV.FLUX.Component.Component
    {
        /// <summary>
        /// Besides holding the button, a non-null value is what lets OnDestory know the event
        /// subscriptions still need removing.
        /// </summary>
        public CustomButton doneKey = null;
        public Layout rootLayout = null;
        public Layout InputBgLayout = null;
        Layout InputBoxLayout = null;
        public ImageBox InputBoxImg = null;
        public TextBox InputBox = null;
        public TextBox Label = null;
        /// <summary>
        /// All construction happens in OnCreate. If parent is null, the row is built but left
        /// unattached, and the caller must add rootLayout itself.
        /// </summary>
        public FilterInputBox(Layout parent, bool isChannelEmpty = false)
        {
            OnCreate(parent, isChannelEmpty);
        }

        public void OnCreate(Layout parnet, bool isChannelEmpty)
        {
            // Children sit 4 units apart, centered vertically, in a row 39 units high that
            // stretches to the parent's width.
            rootLayout = new Layout(LayoutTypes.LayoutLinear);
            rootLayout.LayoutParam.Align = Aligns.VCenter;
            rootLayout.LayoutParam.ItemGap = 4;
            rootLayout.UnitSizeHeight = 39;
            rootLayout.LayoutParam.Padding.Left = 6;
            rootLayout.LayoutParam.Padding.Right = 4;
            rootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;

            // An absolute layout lets the background image and the text box both fill the same 35
            // by 10 unit area instead of being placed side by side.
            InputBgLayout = new Layout(LayoutTypes.LayoutAbsolute)
            {
                UnitSize = new UnitSize(35, 10)
            };
            rootLayout.Add(InputBgLayout);

            InputBoxImg = new ImageBox()
            {
                ResourceUrl = XmlParse.Instance.LocalImgPath + ResourceDef.NUM_INPUT_BG_IMG
            };
            InputBoxImg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
            InputBoxImg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToParent;
            InputBgLayout.Add(InputBoxImg);

            InputBox = new TextBox("C_TextBoxSingleLine_01")
            {
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                PointSize = Constant.T40,
                TextColor = Color.White
            };
            InputBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
            InputBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToParent;
            InputBgLayout.Add(InputBox);
            
            // The button caption comes from the text resources in the current culture.
            var done = VirtualRemoteTextResources.Resources.ResourceManager.GetString("COM_SID_SIGANGE_ENTER_NUMBER", VirtualRemoteTextResources.Resources.Culture);
            // createDoneButton already adds the button to rootLayout, so an empty channel list shows
            // it too; the Add below finds it attached already and does not add it a second time.
            doneKey = createDoneButton(rootLayout, done, 34, 8, 34, 8, 28, 1.1f);
            // The window key handler is only attached from OnChDoneFocusInEvent, so keys are
            // handled only after something else hands focus to the done button.
            EventMgr.Instance.ChDoneFocusInEvent += OnChDoneFocusInEvent;
            if(!isChannelEmpty) {
                this.rootLayout.Add(doneKey);
            }
            
            if (parnet != null)
            {
                parnet.Add(rootLayout);
            }
        }

        /// <summary>
        /// Key-up events are logged and ignored, so each action fires once, on key down. Keys not
        /// listed in the switch are ignored and focus stays on the button.
        /// </summary>
        void OnKeyEventHandler( object sender, Tizen.NUI.Window.KeyEventArgs e)
        {
            
            if (e.Key.State == Key.StateType.Up)
            {
                CommLogger.Error("Key: " + e.Key.KeyPressedName + " Up.");
                return;
            }

            CommLogger.Error("Key: " + e.Key.KeyPressedName + " Down.");
            switch (e.Key.KeyPressedName)
            {
                case "Up":
                    // Moving up hands control to the settings view; this handler is unsubscribed first.
                    Window.Instance.KeyEvent -= OnKeyEventHandler;
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Setting, "Up");
                    break;
                // The button is unfocused and the handler detached before ChDoneFocusOutEvent is
                // raised, so the view taking focus does not share keys with this handler.
                case "Down":
                    doneKey?.OnSetFocus(doneKey, false);
                    EventMgr.Instance.OnFocusEvent(ResourceDef.BtnDone, EventMgr.FocusState.Out);
                    Window.Instance.KeyEvent -= OnKeyEventHandler;
                    EventMgr.Instance.OnChDoneFocusOutEvent(ResourceDef.BtnDone);
                    break;
                case "Right":
                    // With zero channels in the list, Right does nothing and the done button keeps
                    // focus and the key handler.
                    if (BtnFocMgr.currentChannelListCount > 0)
                    {
                        doneKey?.OnSetFocus(doneKey, false);
                        EventMgr.Instance.OnFocusEvent(ResourceDef.BtnDone, EventMgr.FocusState.Out);
                        Window.Instance.KeyEvent -= OnKeyEventHandler;
                        EventMgr.Instance.OnChFocusGetEvent(ResourceDef.BtnDone);
                    }
                    break;
                case "Return":
                    // When channel input is pending, the exit timer is ended and an empty string
                    // is sent to ChannelInput. Otherwise the pad-shown setting is set to 0 and the
                    // app exits with the Return reason. In both cases the key handler stays
                    // attached.
                    if (CheckApi.IsChannelInput == true)
                    {
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        ExitTimer.Instance.OnEndTimer();
                        ChannelInput.Instance.OnSendMbrInputKeys("");
                    }
                    else
                    {
                        CommLogger.Error("No input number. Exit directly");
                        CheckApi.SetPadShowVconf(0);
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_KEY_RETURN);
                    }
                    break;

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
                    // On an AOT model the Android menu key is also passed on through KeyMap before
                    // the exit. The pressed key name itself is used as the exit reason.
                    if (TVProductCheck.IsAOTModel() && e.Key.KeyPressedName == ResourceDef.AndroidMenu)
                    {
                        KeyMap.Instance.SendKey(ResourceDef.AndroidMenu, false);
                    }
                    FeedBack.PlaySound(e.Key.KeyPressedName);
                    EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                    break;
            }
        }

        /// <summary>
        /// The name argument is not used. The Up, Down and Right branches of the key handler remove
        /// this subscription, so each new focus-in adds it back.
        /// </summary>
        void OnChDoneFocusInEvent(string name)
        {
            Window.Instance.KeyEvent += OnKeyEventHandler;
            doneKey?.OnSetFocus(doneKey, true);
            EventMgr.Instance.OnFocusEvent(ResourceDef.BtnDone, EventMgr.FocusState.On);
        }
        
        
        /// <summary>
        /// Creates a rounded horizontal text button named BtnDone, with a unit size of width by
        /// height and a text area of text_width by text_height. Its caption is wrapped in color
        /// markup: black when focused and white otherwise. It starts with the white text. The
        /// button is added to parent before it is returned.
        /// </summary>
        private CustomButton createDoneButton(Layout parent, string title, int width, int height, int text_width, int text_height, int text_size, float focusScale)
        {

            CommLogger.Error("====>>>> " + width + ", " + height + ", " + text_width + ", " + text_height + ", " + text_size);
            CustomButton btnCh = new CustomButton("RoundRect", CustomButton.Align.Horizontal, 0, 0, text_width,
            text_height, text_size, focusScale,
            CustomButton.TextAlign.Left, false)
            {
                Name = ResourceDef.BtnDone,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(1.0f, 1.0f, 1.0f),
                Style = CustomButton.Styles.TEXT,
            };

            btnCh.FocusText = "<color value='0xFF000000'>" + title + "</color>";
            btnCh.NormalText = "<color value='0xFFFFFFFF'>" + title + "</color>";
            btnCh.Text = btnCh.NormalText;

            parent.Add(btnCh);

            return btnCh;
        }
        /// <summary>
        /// The root layout takes the unit size given to this component, so resizing the component
        /// resizes the row.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();

            rootLayout.UnitSize = UnitSize;
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// The event unsubscriptions are inside the doneKey check, so a second call skips them.
        /// Child views are destroyed before their containing layouts, with rootLayout last.
        /// </summary>
        public void OnDestory()
        {
            if (doneKey != null)
            {
                doneKey.Dispose();
                doneKey = null;
                EventMgr.Instance.ChDoneFocusInEvent -= OnChDoneFocusInEvent;
                Window.Instance.KeyEvent -= OnKeyEventHandler;
            }
            DestroyUtility.DestroyView<ImageBox>(ref InputBoxImg);
            DestroyUtility.DestroyView<TextBox>(ref InputBox);
            DestroyUtility.DestroyView<Layout>(ref InputBoxLayout);
            DestroyUtility.DestroyView<TextBox>(ref Label);
            DestroyUtility.DestroyView<Layout>(ref InputBgLayout);
            DestroyUtility.DestroyView<Layout>(ref rootLayout);
        }
    }
}
