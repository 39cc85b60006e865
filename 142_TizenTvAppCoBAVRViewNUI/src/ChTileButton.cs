/*
 * Builds one focusable channel tile: a relative layout holding a hidden up-arrow image and an
 * ImageTileBottom whose inner "AdditionalInfo2" tile shows either a channel number text or a
 * channel icon. OnCreate runs from the constructor and builds the fixed parts. OnUpdate then fills
 * the tile from a ChannelData, switching between text and image and writing the spoken string into
 * that data's Tts. On focus the tile restarts the exit timer and reads the ItemData field's Tts
 * aloud. When IsMostChannel is set, focus also shows the arrow and subscribes to the channel-up
 * event, which opens a Menu above the tile; focus loss and OnDestory remove that subscription.
 */
using System;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using VirtualRemoteTextResources;

using static Tizen.Tv.App.CoBA.VRView.NUI.ResourceDef;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// ChannelTileButton
    /// </summary>
    class ChTileButton : Component
    {
        /// <summary>
        /// Current Focus Item
        /// </summary>
        public int CurrentFocusItem { get; set; } = 0;

        /// <summary>
        /// Item Index
        /// </summary>
        public int ItemIndex { get; set; } = 0;

        /// <summary>
        /// menu Component
        /// </summary>
        public Menu menu { get; set; } = null;

        /// <summary>
        /// Arrow shown only while a focused tile's data has IsMostChannel set; it stays in the
        /// layout and only its opacity changes.
        /// </summary>
        public ImageBox upArrow = null;
        /// <summary>
        /// Data read on focus for the voice guide and handed to the Menu; OnUpdate takes its data
        /// as a parameter and does not assign this field.
        /// </summary>
        public ChannelData ItemData = null;

        /// <summary>
        /// Relative layout holding the arrow and Button; UpdateLayout keeps its size equal to this
        /// component's.
        /// </summary>
        private Layout rootLayout = null;
        /// <summary>
        /// Main tile; its "AdditionalInfo2" element is the inner tile that OnUpdate fills with text
        /// or an image.
        /// </summary>
        public ImageTileBottom Button = null;
        /// <summary>
        /// Text shown in the inner tile when the data has no IconUrl; OnUpdate keeps at most one of
        /// textBox and imgBox attached.
        /// </summary>
        public TextBox textBox = null;

        //将最高台换成大数字小名称，将大数字换成图片;
        public ImageBox imgBox = null;

        /// <summary>
        /// ChannelTileButton
        /// </summary>
        public ChTileButton()
        {
            // All child views are built here, so Button and upArrow exist before OnUpdate or any
            // focus handler uses them.
            OnCreate();
        }

        /// <summary>
        /// Refills the tile for the given data and position, reading the parameter rather than the
        /// ItemData field. If Button has no "AdditionalInfo2" inner tile, nothing changes, not even
        /// ItemIndex.
        /// </summary>
        public void OnUpdate(ChannelData ItemData, int itemIndex)
        {
            ImageTileBasic img = Button.GetElement("AdditionalInfo2") as ImageTileBasic;

            if (img != null)
            {
                ItemIndex = itemIndex;
                // For non-null data with IsMostChannel false the arrow is hidden and the
                // channel-up handler removed. For null data the lifted negation gives null, so ??
                // false routes it to the else branch, which only logs.
                if (!ItemData?.IsMostChannel ?? false) // MostChannel
                {
                    upArrow.Opacity = 0.0f;
                    EventMgr.Instance.ChannelUpKeyPressedEvent -= OnChannelUpKeyPressed;
                }
                else
                {
                    CommLogger.Error("Add Channel Up Key Pressed Event!!");
                }

                //将最高台换成大数字小名称，将大数字换成图片
                if (ItemData?.IconUrl == null)
                {
                    // Text branch, taken when the data or its IconUrl is null: a previous image is
                    // detached and disposed first so text and image never share the inner tile.
                    if (imgBox != null)
                    {
                        img.Detach(imgBox);
                        imgBox.Dispose();
                        imgBox = null;
                    }
                    if (textBox == null)
                    {
                        CommLogger.Error("OnCreate Text Box.......");
                        // Created once and reused on later updates; it is a square of
                        // ItemTileBasicWidth centred in the inner tile.
                        textBox = new TextBox("C_TextBoxSingleLine_01")
                        {
                            UnitSize = new UnitSize(XmlParse.Instance.ChLayout.ItemTileBasicWidth, XmlParse.Instance.ChLayout.ItemTileBasicWidth)
                        };
                        textBox.HorizontalAlign = HorizontalAlignment.Center;
                        textBox.VerticalAlign = VerticalAlignment.Center;
                        textBox.ParentOrigin = ParentOrigin.Center;
                        textBox.PivotPoint = PivotPoint.Center;
                        textBox.PositionUsesPivotPoint = true;
                        textBox.PointSize = Constant.T42;
                        textBox.ThemeTextColorPreset = "CP_Info1100";
                        img.Attach(textBox); //将textbox添加到img中
                    }
                    CommLogger.Error($"---------------------->>>> {ItemData?.Title}, {ItemData?.SubTitle}, {ItemData?.ChMajor}, {ItemData?.ChMinor}");
                    // The large number text is ChMajorStr, while SubText1 below gets ChNumber.
                    textBox.Text = ItemData?.ChMajorStr;
                    // MainText falls back to an empty string when there is no data or no ChName.
                    if (ItemData is null || ItemData?.ChName is null)
                    {
                        Button.MainText = "";
                    }
                    else
                    {
                        Button.MainText = ItemData?.ChName;
                    }
                    Button.SubText1 = ItemData?.ChNumber;
                    if (ItemData != null)
                    {
                        // Spoken string is number then name, e.g. SubText1 "7-1" and MainText
                        // "News" give "7-1 News"; ConvertTTSStr later turns the dash into a spoken
                        // word.
                        ItemData.Tts = Button?.SubText1 + " " + Button?.MainText;
                    }
                    CommLogger.Error("--------------------------->>>> " + Button?.SubText1);
                }
                else
                {
                    // Image branch: a previous text box is detached and disposed so it cannot
                    // remain under the icon.
                    if (textBox != null) //覆盖成图片
                    {
                        img.Detach(textBox);
                        textBox.Dispose();
                        textBox = null;
                    }
                    if (imgBox == null)
                    {
                        CommLogger.Error("OnCreate Image Box.......");
                        // Same 12 by 12 size that OnCreate gives the inner tile in TVPlus mode.
                        imgBox = new ImageBox()
                        {
                            UnitSize = new UnitSize(12, 12)
                        };
                    }
                    imgBox.ParentOrigin = ParentOrigin.Center;
                    imgBox.PivotPoint = PivotPoint.Center;
                    imgBox.PositionUsesPivotPoint = true;
                    imgBox.ResourceUrl = ItemData?.IconUrl;
                    CommLogger.Error("========>  " + imgBox.ResourceUrl);
                    img.Attach(imgBox);
                    // Title is preferred over ChName here, while the text branch uses only ChName.
                    if (ItemData?.Title != null)
                    {
                        Button.MainText = ItemData?.Title;
                    }
                    else
                    {
                        Button.MainText = ItemData?.ChName;
                    }
                    CommLogger.Error($"---------------------->>>> {ItemData?.Title}, {ItemData?.SubTitle}, {ItemData?.ChMajor}, {ItemData?.ChMinor}");
                    Button.SubText1 = ItemData?.ChNumber;
                    if (ItemData != null)
                    {
                        ItemData.Tts = Button?.SubText1 + " " + Button?.MainText;
                    }
                    CommLogger.Error("--------------------------->>>> " + Button.SubText1);
                }
                // Lays out the inner tile again after its child may have been swapped.
                img.UpdateLayout();
            }
        }

        private ImageBox CreateUpArrow(Layout parent)
        {
            // A 2 by 2 image added to the given layout and started fully transparent; focus
            // handling shows it by raising its opacity.
            upArrow = new ImageBox()
            {
                UnitSize = new UnitSize(2, 2)
            };

            upArrow.ResourceUrl = XmlParse.Instance.LocalImgPath + "indicator/" + ResourceDef.UP_ARROW_IMG;

            parent.Add(upArrow);

            upArrow.Opacity = 0.0f;
            return upArrow;
        }

        /// <summary>
        /// create Menu
        /// </summary>
        private void CreateMenu(int itemIndex)
        {
            CommLogger.Error($"==>> {itemIndex}");
            // Menu gets this tile, the index and the ItemData field. A top-centre parent origin
            // with a bottom-centre pivot puts the menu's bottom edge at the tile's top, so it
            // opens above the tile.
            menu = new Menu(this, itemIndex, ItemData)
            {
                UnitSize = new UnitSize(25, 12),
                ParentOrigin = ParentOrigin.TopCenter,
                PivotPoint = PivotPoint.BottomCenter,
                PositionUsesPivotPoint = true
            };

            Add(menu);
            menu.UpdateLayout();

            // Focus moves into the new menu, and the exit timer restarts with ExitSeconds.
            menu.SetFocus();

            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
        }
        /// <summary>
        /// Creates the menu for the pressed item and moves focus to it.
        /// </summary>
        /// <param name="gpIndex"></param>
        /// <param name="itmIdx"></param>
        private void OnChannelUpKeyPressed(int gpIndex, int itmIdx)
        {
            CommLogger.Error($"Channel Up Key Pressed {gpIndex}, {itmIdx}!!");
            // gpIndex is only logged; the menu uses itmIdx, and EventMgr is then told that menu
            // focus is on for that index.
            CreateMenu(itmIdx);
            EventMgr.Instance?.OnFocusMenuEventHandler(EventMgr.FocusState.On, itmIdx);
        }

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
        /// Override for creating main button and additional texts.
        /// </summary>
        public void OnCreate()
        {
            // Width comes from SetLayout.ItemWidth; the Button below is 7 units taller than
            // SetLayout.ItemHeight.
            UnitSizeWidth = XmlParse.Instance.SetLayout.ItemWidth;
            Focusable = true;

            rootLayout = new Layout(LayoutTypes.RelativeLayout);
            rootLayout.LayoutParam.Align = Aligns.Center;
            this.Add(rootLayout);

            // The arrow is added to rootLayout before Button.
            upArrow = CreateUpArrow(rootLayout);

            Button = new ImageTileBottom("C_ImageTileBottom_06")
            {
                UnitSize = new UnitSize(XmlParse.Instance.SetLayout.ItemWidth, XmlParse.Instance.SetLayout.ItemHeight + 7),
                VisibleMainInfoOnFocusedStateOnly = false,
            };

            ImageTileBasic additionalInfo2 = Button.GetElement("AdditionalInfo2") as ImageTileBasic;
            if (additionalInfo2 != null)
            {
                // In TVPlus mode the inner plate becomes "Rect" and shrinks to 12 by 12. Otherwise
                // it is a square of ItemTileBasicWidth, the same size as the text box OnUpdate
                // creates.
                if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
                {
                    UIPlate up = additionalInfo2.GetElement("UIPlate") as UIPlate;
                    if (up != null)
                    {
                        up.PlateType = "Rect";
                    }
                    additionalInfo2.UnitSize = new UnitSize(12, 12); //缩小Plate的size
                }
                else
                {
                    additionalInfo2.UnitSize = new UnitSize(XmlParse.Instance.ChLayout.ItemTileBasicWidth, XmlParse.Instance.ChLayout.ItemTileBasicWidth);
                }
            }
            rootLayout.Add(Button);
        }

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // Root layout takes this component's current size before laying out, so its centred
            // children follow any resize.
            rootLayout.UnitSize = UnitSize;
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// 是不数据类型：数字-名称
        /// </summary>
        /// <param name="ttsIn"></param>
        /// <param name="ttsOut"></param>
        private void ConvertTTSStr(in string ttsIn, out string ttsOut)
        {
            // Returns the input unchanged unless it holds a dash. Every "-" becomes the localized
            // TV_SID_DASH_TTS word with spaces around it, so "7-1" is read as "7", the word, then
            // "1". ttsIn must not be null, since Contains is called on it.
            ttsOut = ttsIn;

            if (ttsIn.Contains("-")) // 判断 频道- 的时候输出
            {
                string strDash = Resources.ResourceManager.GetString("TV_SID_DASH_TTS", Resources.Culture);
                ttsOut = ttsIn.Replace("-", " " + strDash + " ");
            }
        }

        /// <summary>
        /// When the ListItem gains focus, it will be called.
        /// </summary>
        public override void OnFocusGained()
        {
            CommLogger.Error("Focus Gained!!!");
            // Each focus gain restarts the exit timer with KeyPressSeconds.
            ExitTimer.Instance.OnStartTimer(ResourceDef.KeyPressSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);

            Button.SetFocus();

            CurrentFocusItem = ItemIndex;
            CommLogger.Error($"Current Focus Item: {CurrentFocusItem}");

            // With no ItemData the voice guide is given an empty string.
            string ttsStr = "";

            if (ItemData != null)
            {
                ConvertTTSStr(ItemData.Tts, out ttsStr);
            }

            TTSHelper.Instance.PlayVoiceGuide(ttsStr);

            // Add onchannelUpkeyPressEvent
            if (ItemData?.IsMostChannel ?? false) // MostChannel
            {
                // Subscribed only while focused, so the channel-up key acts on the focused
                // IsMostChannel tile; OnFocusLost removes the handler again.
                upArrow.Opacity = 1f;
                EventMgr.Instance.ChannelUpKeyPressedEvent += OnChannelUpKeyPressed;
            }

            CommLogger.Error("Focus Gained!!!");

            base.OnFocusGained();

            CommLogger.Error("Focus Gained!!!");
        }

        /// <summary>
        /// When the ListItem lost focus, it will be called.
        /// </summary>
        public override void OnFocusLost()
        {
            CommLogger.Error("Focus Lost!!!");
            if (ItemData?.IsMostChannel ?? false) // MostChannel
            {
                // Mirrors OnFocusGained: hides the arrow and removes the channel-up handler.
                upArrow.Opacity = 0f;
                EventMgr.Instance.ChannelUpKeyPressedEvent -= OnChannelUpKeyPressed;
            }
            Button.KillFocus();
            base.OnFocusLost();
        }
        public void OnDestory()
        {
            CommLogger.Error("OnDestory.............");
            // Child views are destroyed before rootLayout; each field is passed by ref so the
            // helper can reset it.
            if (ItemData != null) ItemData = null;
            DestroyUtility.DestroyView(ref upArrow);
            DestroyUtility.DestroyView(ref textBox);
            DestroyUtility.DestroyView(ref imgBox);
            DestroyUtility.DestroyView(ref Button);
            DestroyUtility.DestroyView(ref rootLayout);

            // EventMgr is notified, then the channel-up handler is removed in case the tile is
            // destroyed while still subscribed.
            EventMgr.Instance.OnDestoryTileButtonEventHandler();
            EventMgr.Instance.ChannelUpKeyPressedEvent -= OnChannelUpKeyPressed;
        }
    }
}
