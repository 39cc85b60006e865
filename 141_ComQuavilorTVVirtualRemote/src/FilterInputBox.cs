/*
 * Builds a horizontal number-entry row: a fixed frame with a background image and a centered text
 * box, followed by a text-only done button made from CustomButton. The row is attached to the
 * given parent during construction. The window key handler is active only while the done button
 * has focus. ChDoneFocusInEvent subscribes it and focuses the button, and leaving with Down or
 * Right detaches it again. OnDestory removes the subscriptions and disposes the views.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;

namespace Com.Quavilor.TV.VirtualRemote
{
    class FilterInputBox : Component
    {
        public Layout rootLayout = null;
        public Layout InputBgLayout = null;
        public CustomButton doneKey = null;
        private Layout InputBoxLayout = null;
        public ImageBox InputBoxImg = null;
        public TextBox InputBox = null;
        public TextBox Label = null;
        public FilterInputBox(Layout parent, bool isChannelEmpty = false)
        {
            OnCreate(parent, isChannelEmpty);
        }
        public void OnCreate(Layout parnet, bool isChannelEmpty)
        {
            // Row layout: items vertically centered and left-aligned with a 4-unit gap, height 39,
            // padding 6 left and 4 right, width filling the parent.
            rootLayout = new Layout(LayoutTypes.LinearLayout);
            rootLayout.LayoutParam.Align = Aligns.VerticalCenter | Aligns.Left;
            rootLayout.LayoutParam.ItemGap = 4;
            rootLayout.UnitSizeHeight = 39;
            rootLayout.LayoutParam.Padding.Left = 6;
            rootLayout.LayoutParam.Padding.Right = 4;
            rootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;

            // Fixed 35x10-unit frame; the image and the text box both fill it, so the entered text
            // is drawn over the background image.
            InputBgLayout = new Layout(LayoutTypes.FrameLayout)
            {
                UnitSize = new UnitSize(35, 10)
            };
            rootLayout.Add(InputBgLayout);

            InputBoxImg = new ImageBox();
            InputBoxImg.ResourceUrl = XmlParse.Instance.LocalImgPath + ResourceDef.NUM_INPUT_BG_IMG;
            InputBoxImg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            InputBoxImg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            InputBgLayout.Add(InputBoxImg);

            InputBox = new TextBox("C_TextBoxSingleLine_01")
            {
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T40,
                TextColor = Color.White
            };
            InputBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            InputBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            InputBgLayout.Add(InputBox);

            string done_text = VirtualRemoteTextResources.Resources.ResourceManager.GetString("COM_SID_SIGANGE_ENTER_NUMBER", VirtualRemoteTextResources.Resources.Culture);
            // The done button is 32x8 units with a 32x8 text area at point size 28, and it grows
            // to 1.1 times its size on focus.
            doneKey = createDoneButton(rootLayout, done_text, 32, 8, 32, 8, 28, 1.1f);
            // Subscribed once here and removed in OnDestory.
            EventMgr.Instance.ChDoneFocusInEvent += OnChDoneFocusInEvent;
            if (!isChannelEmpty)
            {
                rootLayout.Add(doneKey);
            }
            if (parnet != null)
            {
                parnet.Add(rootLayout);
            }

        }

        /// <summary>
        /// Key-up events are only logged; every action happens on key down.
        /// </summary>
        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Up)
            {
                CommLogger.Error("Key: " + e.Key.KeyPressedName + " Up.");
            }
            else
            {
                CommLogger.Error("Key: " + e.Key.KeyPressedName + " Down.");
                switch (e.Key.KeyPressedName)
                {
                    case "Up":
                        break;
                    // Removes focus from the done key, reports focus-out, detaches this handler so
                    // that later keys are no longer handled here, then passes focus on.
                    case "Down":
                        doneKey?.OnSetFocus(doneKey, false);
                        EventMgr.Instance.OnFocusEvent(ResourceDef.BtnDone, EventMgr.FocusState.Out);
                        Window.Instance.KeyEvent -= OnKeyEventHandler;
                        EventMgr.Instance.OnChDoneFocusOutEvent(ResourceDef.BtnDone);
                        break;
                    case "Right":
                        // Right moves on only when the channel list has at least one entry;
                        // otherwise the key is ignored and focus stays on the done key.
                        if (BtnFocMgr.currentChannelListCount > 0)
                        {
                            doneKey?.OnSetFocus(doneKey, false);
                            EventMgr.Instance.OnFocusEvent(ResourceDef.BtnDone, EventMgr.FocusState.Out);
                            Window.Instance.KeyEvent -= OnKeyEventHandler;
                            EventMgr.Instance.OnChFocusGetEvent(ResourceDef.BtnDone);
                        }
                        break;
                    case "Return":
                        // When CheckApi.IsChannelInput holds, it plays feedback, ends the keypad
                        // timer and sends the collected input. Otherwise it writes 0 through
                        // SetPadShowVconf and exits.
                        if (CheckApi.IsChannelInput)
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                            KeyPadMgr.Instance.OnEndTimer();
                            KeyProcess.Instance.OnSendMbrInputKeys();
                        }
                        else
                        {
                            CommLogger.Error("No input number. Exit directly");
                            CheckApi.SetPadShowVconf(0);
                            EventMgr.Instance.OnPlayExitEvent();
                        }
                        break;
                    // Each of these keys plays its feedback sound and then exits.
                    case "XF86Exit":
                    case "XF86Back":
                    case "XF86Netflix":
                    case "XF86Amazon":
                    case "XF86WWW":
                    case "XF86Home":
                    case "XF86ChannelGuide":
                    case "XF86RaiseChannel":
                    case "XF86LowerChannel":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnPlayExitEvent();
                        break;
                }
            }
        }
        /// <summary>
        /// Attaches the key handler on every focus-in; the Down and Right cases are the matching
        /// removals.
        /// </summary>
        private void OnChDoneFocusInEvent(string name)
        {
            Window.Instance.KeyEvent += OnKeyEventHandler;
            doneKey?.OnSetFocus(doneKey, true);
            EventMgr.Instance.OnFocusEvent(ResourceDef.BtnDone, EventMgr.FocusState.On);
        }
        /// <summary>
        /// Icon sizes are 0 because the style is TEXT. Style is set in the initializer, before
        /// btn.Text is assigned, so the text box exists by then. The title is wrapped in two color
        /// markups, and the button starts with the normal one.
        /// </summary>
        private CustomButton createDoneButton(Layout parent, string title, int width, int height, int text_width, int text_height,int text_size, float focusScale)
        {
            CommLogger.Error(String.Format("====>>>> {0}, {1}, {2}, {3}, {4}", width, height, text_width, text_height, text_size));
            CustomButton btn = new CustomButton("RoundRect", CustomButton.Align.Horizontal, 0, 0, text_width, text_height,text_size,focusScale, true)
            {
                Name = ResourceDef.BtnDone,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(1f, 1f, 1f),
                Style = CustomButton.Styles.TEXT
            };
            btn.FocusText = "<color value='0xFF000000'>" + title + "</color>";
            btn.NormalText = "<color value='0xFFFFFFFF'>" + title + "</color>";
            btn.Text = btn.NormalText;
            parent.Add(btn);
            return btn;
        }

        /// <summary>
        /// Copies this component's UnitSize to the root row before relaying it out.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
            rootLayout.UnitSize = this.UnitSize;
            this.rootLayout.UpdateLayout();
        }

        /// <summary>
        /// The event unsubscriptions run only while doneKey is non-null, so a second call skips
        /// them and only the view cleanup runs again.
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
            DestroyUtility.DestroyView(ref InputBoxImg);
            DestroyUtility.DestroyView(ref InputBox);
            DestroyUtility.DestroyView(ref InputBoxLayout);
            DestroyUtility.DestroyView(ref Label);
            DestroyUtility.DestroyView(ref InputBgLayout);
            DestroyUtility.DestroyView(ref rootLayout);
        }
    }
}
