/*
 * Builds and drives one channel tile in the virtual remote: a centred linear layout holding a
 * hidden up-arrow image above an ImageTileBottom button. OnCreate builds the views once, and
 * OnUpdate fills them from a ChannelData, showing either a channel-number text box or an icon
 * image inside the tile's "AdditionalInfo2" element, and stores a speech string in the data's Tts.
 * On focus, the tile restarts the keypad timer, speaks that string, and for most-watched channels
 * shows the arrow and listens for channel-up, which opens a Menu above the tile. OnFocusLost
 * reverses this, and OnDestory releases every view and event subscription.
 */
using System;
using System.Text;

using Tizen;
using Tizen.TV;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;


namespace Com.Quavilor.TV.VirtualRemote
{
    class ChTileButton : Component
    {
        /// <summary>
        /// Copied from ItemIndex each time the tile gains focus.
        /// </summary>
        public int CurrentFocusItem { get; set; } = 0;
        /// <summary>
        /// Set only by OnUpdate, and only when the tile has its "AdditionalInfo2" element.
        /// </summary>
        public int ItemIndex { get; set; } = 0;

        public Menu menu { get; set; } = null;

        public ImageBox upArrow = null;
        /// <summary>
        /// Read by OnFocusGained, OnFocusLost and CreateMenu; OnUpdate does not assign it, because
        /// its parameter of the same name hides this field.
        /// </summary>
        public ChannelData ItemData = null;
        private Layout rootLayout = null;
        public ImageTileBottom Button = null;
        public TextBox textBox = null;
        public ImageBox imgBox = null;

        /// <summary>
        /// Views are built immediately, so Button and rootLayout exist before any OnUpdate or focus
        /// call.
        /// </summary>
        public ChTileButton()
        {
            // Make Button
            OnCreate();
        }

        public void OnUpdate(ChannelData ItemData, int itemIndex)
        {
            // If the element is missing or is not an ImageTileBasic, the whole update is skipped,
            // including ItemIndex.
            var infoCombination = this.Button.GetElement(@"AdditionalInfo2") as ImageTileBasic;

            if (infoCombination != null)
            {
                ItemIndex = itemIndex;
                // True only for non-null data whose IsMostChannel is false; null data falls to the
                // else branch and leaves the arrow and subscription untouched.
                if(!((ItemData?.IsMostChannel) ?? true))
                {
                    // TVPLUS채널 활성화될때...
                    upArrow.Opacity = 0.0f;
                    // Detaches the channel-up handler that OnFocusGained attaches for most-watched
                    // channels.
                    EventMgr.Instance.ChannelUpKeyPressedEvent -= OnChannelUpKeyPressed;
                }
                else
                {
                    // Only logs; the subscription itself is made in OnFocusGained.
                    CommLogger.Error($"Add Channel Up Key Pressed Event!!");
                }

                // Show Ch number
                if (ItemData?.IconUrl == null)
                {
                    // Switching to text mode: the image box from an earlier icon update is
                    // detached and disposed first, so only one of the two views sits in the tile.
                    if(imgBox != null)
                    {
                        infoCombination.Detach(imgBox);
                        imgBox.Dispose();
                        imgBox = null;
                    }

                    // The text box is created once and reused on later updates; only its text
                    // changes.
                    if(textBox == null)
                    {
                        CommLogger.Error($"OnCreate Text Box.......");

                        textBox = new TextBox(@"C_TextBoxSingleLine_01")
                        {
                            UnitSize = new UnitSize(Convert.ToInt32(XmlParse.Instance.ChLayout.ItemTileBasicWidth), Convert.ToInt32(XmlParse.Instance.ChLayout.ItemTileBasicWidth)),
                        };

                        textBox.HorizontalAlign = HorizontalAlignment.Center;
                        textBox.VerticalAlign = VerticalAlignment.Center;

                        textBox.ParentOrigin = ParentOrigin.Center;
                        textBox.PivotPoint = PivotPoint.Center;
                        textBox.PositionUsesPivotPoint = true;

                        textBox.PointSize = Constant.T42;
                        textBox.ThemeTextColorPreset = "CP_Info1100";
                        infoCombination.Attach(textBox);
                    }

                    CommLogger.Error($"---------------------->>>> {ItemData?.Title}, {ItemData?.SubTitle}" +
                       $", {ItemData?.ChMajor}, {ItemData?.ChMinor}");

                    textBox.Text = ItemData?.ChMajorStr;
                    // Both null data and a null channel name give an empty main text.
                    if (ItemData == null || ItemData?.ChName == null)
                    {
                        this.Button.MainText = "";
                    }
                    else
                    {
                        this.Button.MainText = ItemData?.ChName;
                    }

                    this.Button.SubText1 = ItemData?.ChNumber;

                    if (ItemData != null)
                    {
                        // For example, ChNumber "7-1" and ChName "News" give Tts "7-1 News", which
                        // OnFocusGained later converts for speech.
                        ItemData.Tts = this.Button.SubText1 + " " + this.Button.MainText;
                    }

                    CommLogger.Error("--------------------------->>>> " + this.Button?.SubText1);
                }
                else    // 부가방송에서 가져온 이미지(사진)..
                {
                    // Icon mode mirrors text mode: the text box is removed and disposed before the
                    // image box is used.
                    if(textBox != null)
                    {
                        infoCombination.Detach(textBox);
                        textBox.Dispose();
                        textBox = null;
                    }

                    if (imgBox == null)
                    {
                        CommLogger.Error($"OnCreate Image Box.......");

                        // Created once at 12 by 12 units and reused; its centring and URL are
                        // reapplied on every update.
                        imgBox = new ImageBox
                        {
                            UnitSize = new UnitSize(12, 12)
                        };
                    }

                    imgBox.ParentOrigin = ParentOrigin.Center;
                    imgBox.PivotPoint = PivotPoint.Center;
                    imgBox.PositionUsesPivotPoint = true;

                    imgBox.ResourceUrl = ItemData?.IconUrl;

                    CommLogger.Error($"========>  " + imgBox.ResourceUrl);
                    infoCombination.Attach(imgBox);

                    // Title is preferred; the channel name is the fallback, which may itself be
                    // null.
                    if (ItemData?.Title != null)
                    {
                        this.Button.MainText = ItemData?.Title;
                    }
                    else
                    {
                        this.Button.MainText = ItemData?.ChName;
                    }

                    CommLogger.Error($"---------------------->>>> {ItemData?.Title}, {ItemData?.SubTitle}" +
                        $", {ItemData?.ChMajor}, {ItemData?.ChMinor}");

                    this.Button.SubText1 = ItemData?.ChNumber;

                    if (ItemData != null)
                    {
                        ItemData.Tts = this.Button.SubText1 + " " + this.Button.MainText;
                    }

                    CommLogger.Error("--------------------------->>>> " + this.Button.SubText1);
                }

                // Relayout after swapping or changing the child view so the new content is placed.
                infoCombination.UpdateLayout();
            }
        }

        private ImageBox CreateUpArrow(Layout parent)
        {
            // The arrow is added to the parent and then hidden, so it takes its place in the
            // layout but is visible only while a most-watched channel has focus.
            upArrow = new ImageBox()
            {
                UnitSize = new UnitSize(2, 2),
            };

            upArrow.ResourceUrl = XmlParse.Instance.LocalImgPath + @"indicator/" + ResourceDef.UP_ARROW_IMG;

            parent.Add(upArrow);
            upArrow.Opacity = 0.0f;

            return upArrow;
        }

        private void CreateMenu(int itemIndex)
        {
            CommLogger.Error(string.Format("==>> {0}", itemIndex));
            // A top-centre origin with a bottom-centre pivot places the menu's bottom edge at the
            // tile's top, so it appears above the tile.
            menu = new Menu(this, itemIndex, ItemData)
            {
                UnitSize = new UnitSize(25, 12),
                ParentOrigin = ParentOrigin.TopCenter,
                PivotPoint = PivotPoint.BottomCenter,
                PositionUsesPivotPoint = true,
            };

            this.Add(menu);
            menu.UpdateLayout();
            // Focus moves into the new menu, then the exit timer is restarted with ExitSeconds
            // rather than the KeyPressSeconds used on focus gain.
            menu.SetFocus();

            KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
        }

        /// <summary>
        /// gpIndex is only logged; itmIdx chooses the menu item and is passed to the focus-menu
        /// event.
        /// </summary>
        private void OnChannelUpKeyPressed(int gpIndex, int itmIdx)
        {
            CommLogger.Error(string.Format("Channel Up Key Pressed {0}, {1}!!", gpIndex, itmIdx));

            CreateMenu(itmIdx);

            // currentmanager 에서 설정
            EventMgr.Instance?.OnFocusMenuEventHandler(EventMgr.FocusState.On, itmIdx);
        }

        /// <summary>
        /// Destroys the open menu, if any, and clears the reference so a later CreateMenu starts
        /// fresh.
        /// </summary>
        private void OnDestoryMenuEvent()
        {
            CommLogger.Error("");

            if (menu != null)
            {
                menu.OnDestory();
                menu = null;
            }
        }

        /// <summary>
        /// Width comes from SetLayout.ItemWidth, while the button is ItemWidth wide and ItemHeight
        /// plus 7 units high.
        /// </summary>
        public void OnCreate()
        {
            UnitSizeWidth = XmlParse.Instance.SetLayout.ItemWidth;
            Focusable = true;

            rootLayout = new Layout(LayoutTypes.LinearLayout);
            rootLayout.LayoutParam.Align = Aligns.Center;

            this.Add(rootLayout);
            upArrow = CreateUpArrow(rootLayout);

            Button = new ImageTileBottom(@"C_ImageTileBottom_06")
            {
                UnitSize = new UnitSize(Convert.ToInt32(XmlParse.Instance.SetLayout.ItemWidth),
                                        Convert.ToInt32(XmlParse.Instance.SetLayout.ItemHeight) + 7),

                VisibleMainInfoOnFocusedStateOnly = false,
            };

            var infoCombination = this.Button.GetElement(@"AdditionalInfo2") as ImageTileBasic;
            if (infoCombination != null)
            {
                // In TVPlus mode the info element gets a rectangular plate at a fixed 12 by 12
                // units; otherwise it is a square sized by ChLayout.ItemTileBasicWidth.
                if ((TvSourceMgr.CurrentTVMode) == TvSourceMgr.TvMode.TVPlus)
                {
                    var uiPlate = infoCombination.GetElement(@"UIPlate") as UIPlate;
                    if (uiPlate != null)
                    {
                        uiPlate.PlateType = "Rect";
                    }
                    infoCombination.UnitSize = new UnitSize(12, 12);
                }
                else
                {
                    infoCombination.UnitSize = new UnitSize(XmlParse.Instance.ChLayout.ItemTileBasicWidth,
                                                       XmlParse.Instance.ChLayout.ItemTileBasicWidth);
                }
            }

            rootLayout.Add(Button);
        }

        /// <summary>
        /// After the base layout runs, the root layout is given this tile's size so the arrow and
        /// button are laid out within it.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();

            rootLayout.UnitSize = this.UnitSize;
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// ttsIn must not be null, since Contains is called on it. Each '-' becomes the localized
        /// TV_SID_DASH_TTS word with spaces around it; for "7-1 News" that yields "7 " + word + " 1
        /// News".
        /// </summary>
        private void ConvertTTSStr(in string ttsIn, out string ttsOut)
        {
            ttsOut = ttsIn;

            if(ttsIn.Contains('-'))
            {
                string tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString(@"TV_SID_DASH_TTS",
                    VirtualRemoteTextResources.Resources.Culture);
                ttsOut = ttsIn.Replace("-", " " + tts + " ");
            }
        }

        /// <summary>
        /// Restarts the keypad timer, focuses the inner button, records the focused index and
        /// speaks the tile's Tts. For most-watched channels it also shows the arrow and subscribes
        /// to channel-up, which OnFocusLost undoes.
        /// </summary>
        public override void OnFocusGained()
        {
            CommLogger.Error("Focus Gained!!!");
            KeyPadMgr.Instance.OnStartTimer(ResourceDef.KeyPressSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
            this.Button.SetFocus();

            CurrentFocusItem = ItemIndex;
            CommLogger.Error($"Current Focus Item: {CurrentFocusItem}");

            // With no data an empty string is passed to the voice guide.
            string str = "";
            if (ItemData != null)
            {
                ConvertTTSStr(ItemData.Tts, out str);
            }

            TTSHelper.Instance.PlayVoiceGuide(str);

            if (ItemData?.IsMostChannel ?? false)
            {
                upArrow.Opacity = 1.0f;
                EventMgr.Instance.ChannelUpKeyPressedEvent += OnChannelUpKeyPressed;
            }
            CommLogger.Error("Focus Gained!!!");
            
            base.OnFocusGained();
            CommLogger.Error("Focus Gained!!!");
        }

        /// <summary>
        /// Hides the arrow and drops the channel-up subscription only under the same IsMostChannel
        /// test used on focus gain, keeping the two calls paired.
        /// </summary>
        public override void OnFocusLost()
        {
            CommLogger.Error("Focus Lost!!!");
            if (ItemData?.IsMostChannel ?? false)
            {
                upArrow.Opacity = 0.0f;
                EventMgr.Instance.ChannelUpKeyPressedEvent -= OnChannelUpKeyPressed;
            }
            this.Button.KillFocus();
            base.OnFocusLost();
        }

        public void OnDestory()
        {
            /*
             *  Attach 시킨 view 들은, onDestroy 에서 Delete 시켜야 함.
             *  단, 그전에 각 객체의 상위객체와의 detach 시킬 것. 1208
             **/
            CommLogger.Error("OnDestory.............");

            // Child views are released before the button, and the button before the root layout
            // that holds them.
            if (ItemData != null) ItemData = null;
            DestroyUtility.DestroyView<ImageBox>(ref upArrow);
            DestroyUtility.DestroyView<TextBox>(ref textBox);
            DestroyUtility.DestroyView<ImageBox>(ref imgBox);
            DestroyUtility.DestroyView<ImageTileBottom>(ref Button);
            DestroyUtility.DestroyView<Layout>(ref rootLayout);
            // After the views are released, EventMgr is notified and the channel-up handler is
            // removed whatever IsMostChannel was.
            EventMgr.Instance.OnDestoryTileButtonEventHandler();
            EventMgr.Instance.ChannelUpKeyPressedEvent -= OnChannelUpKeyPressed;
        }
    } // End of class ChTileButton
} // End of namespace Com.Quavilor.TV.VirtualRemote
