/*
 * Displays one bottom popup message box on its own window layer, built from a MessageBox's title,
 * contents, optional content image, optional icon and buttons, and tears it all down again on
 * hide. Show calls CreatePopup, which chooses a plain layout (text in the popup's message area
 * plus an optional image) or, when an icon is given, a custom layout of nested horizontal and
 * vertical layouts holding icon, text and image. SetContentImage, SetPopup and SetButton then fill
 * it in. Button and key events come back through two handlers that hide the popup and then run the
 * stored button handler or pass exit keys on. All views live in fields shared by CreatePopup and
 * DestroyPopup, and views still present from an earlier Show are reused as they are.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Window;
using Tizen.TV.Device.Terms;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.UIFW.UIConfig.View.Layout;
using Tizen.TV.UIFW.UIConfig.Locator.SystemBarTop;
using Tizen.TV.UIFW.UIConfig.View.Grid;
using Tizen.TV.UIFW.UIConfig.View.Resource;
using Tizen.TV.UIFW.UIConfig.View.Behavior;
using Tizen.TV.UIFW.UIConfig.View.ItemStyle;
using Tizen.TV.UIFW.UIConfig.View.Scroller;
using Tizen.TV.UIFW.UIConfig.View.AppBar;
using Tizen.TV.UIFW.UIConfig.Util;
using System.Collections.Generic;
using Tizen.TV.NUI.Component;
using System;
using Tizen.TV.UIFW.UIConfig.Locator;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class CbMessageBox
    {

        /// <summary>
        /// Created on first access to Instance; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static CbMessageBox instance;
        public static CbMessageBox Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CbMessageBox();
                }
                return instance;
            }
        }

        /// <summary>
        /// Sizes in layout units: popupSize is for a plain box without image, popupSizeWithImage
        /// for a plain box with a content image, and customPopupSize for the icon layout.
        /// </summary>
        readonly UnitSize popupSize = new UnitSize(119, 50);
        readonly UnitSize popupSizeWithImage = new UnitSize(141, 93);
        readonly UnitSize customPopupSize = new UnitSize(121, 70);
        /// <summary>
        /// Index-aligned with the popup's buttons: SetButton refills it, and OnStateChangeEvent
        /// looks up the entry at the pressed button's index.
        /// </summary>
        readonly List<MessageBox.Button.ButtonSelectHandler> selectHandler = new List<MessageBox.Button.ButtonSelectHandler>();

        Layer layer = null;
        PopupBottom popup = null;
        ImageBox imageBox = null;
        ImageBox iconImageBox = null;
        TextBox customTextBox = null;
        Layout customFlexH = null;
        Layout customFlexV = null;

        /// <summary>
        /// Set by each CreatePopup from whether an icon is present; DestroyPopup and
        /// SetContentImage read it to know which layout is in use.
        /// </summary>
        private bool customPopup = false;
        /// <summary>
        /// Height of the custom layout including extra text lines, computed in CreatePopup and
        /// passed to the popup only when a content image is shown.
        /// </summary>
        private int customHeight = 33;
        /// <summary>
        /// Set to true just before a button handler runs; nothing here resets it.
        /// </summary>
        public bool IsWaitToastPopup { get; set; } = false;

        private CbMessageBox()
        {
        }

        /// <summary>
        /// Builds or reuses the views, shows the popup, raises its layer above other layers, then
        /// gives it focus so the key handler receives remote keys. The voice guide reads title,
        /// contents and the focused button's text plus the localized button word, so
        /// FocusButtonIndex must be a valid index into ListButtons.
        /// </summary>
        public void Show(MessageBox msgBox)
        {
            CommLogger.Debug("start");

            CreatePopup(msgBox);

            popup.Show();

            layer.RaiseToTop();
            popup.UpdateLayout();
            FocusManager.Instance.SetCurrentFocusView(popup);

            string str = VirtualRemoteTextResources.Resources.ResourceManager.GetString("COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
            TTSHelper.Instance.PlayVoiceGuide(msgBox.Title() + ", " + msgBox.Contents() + ", " + msgBox.ListButtons()[msgBox.FocusButtonIndex()].Text() + " " + str);

            CommLogger.Debug("end");
        }

        public void Hide()
        {
            DestroyPopup();
        }

        /// <summary>
        /// Tears down innermost views first: each child is removed from its container before the
        /// container goes, the popup's handlers are detached before it is disposed, and the layer
        /// is removed from the window last. Every step checks for null and clears its field, so a
        /// call with nothing built does nothing and the next Show builds everything afresh.
        /// </summary>
        private void DestroyPopup()
        {
            if (iconImageBox != null)
            {
                customFlexH?.Remove(iconImageBox);
                iconImageBox.Dispose();
                iconImageBox = null;
            }

            if (customTextBox != null)
            {
                customFlexV?.Remove(customTextBox);
                customTextBox.Dispose();
                customTextBox = null;
            }

            if (imageBox != null)
            {
                // The image box's parent depends on the mode of the last CreatePopup: the vertical
                // layout in icon mode, the popup's custom area otherwise.
                if (customPopup)
                {
                    customFlexV?.Remove(imageBox);
                }
                else
                {
                    popup?.RemoveFromCustom(imageBox);
                }
                imageBox.Dispose();
                imageBox = null;
            }

            if (customFlexV != null)
            {
                customFlexH?.Remove(customFlexV);
                customFlexV.Dispose();
                customFlexV = null;
            }

            if (customFlexH != null)
            {
                popup?.RemoveFromCustom(customFlexH);
                customFlexH.Dispose();
                customFlexH = null;
            }

            if (popup != null)
            {
                popup.ButtonEvent -= OnStateChangeEvent;
                popup.KeyEvent -= KeyEventHandler;
                layer?.Remove(popup);
                popup.Dispose();
                popup = null;
            }

            if (layer != null)
            {
                Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
        }

        private void CreatePopup(MessageBox msgBox)
        {

            // A non-blank icon URL selects the icon layout; null, empty or whitespace selects the
            // plain one.
            if (string.IsNullOrWhiteSpace(msgBox.Icon()))
            {
                customPopup = false;
            }
            else
            {
                customPopup = true;
            }

            // Created once and reused until DestroyPopup removes it from the window.
            if (layer == null)
            {
                layer = new Layer();
                Window.Instance.AddLayer(layer);
            }

            if (popup == null)
            {
                // The size is picked only when the popup is created; in plain mode SetContentImage
                // overwrites it afterwards.
                popup = new PopupBottom("P_PopupBasicBottom_01")
                {
                    Name = "EdenMessage",
                    UnitSize = (customPopup == true) ? customPopupSize : popupSize,
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center
                };
                layer.Add(popup);
                // Kept hidden while its content is filled; Show makes it visible at the end.
                popup.Hide();

                popup.ButtonEvent += OnStateChangeEvent;
                popup.KeyEvent += KeyEventHandler;

                popup.UpdateLayout();
            }

            if (customPopup)
            {
                if (customFlexH == null)
                {
                    customFlexH = new Layout(LayoutTypes.HORIZONTAL)
                    {
                        Name = "customFlexH",
                        ParentOrigin = ParentOrigin.Center,
                        PivotPoint = PivotPoint.Center,
                        UnitSize = new UnitSize(100, 33),
                        PositionUsesPivotPoint = true
                    };


                    // AUTO sizing lets the row follow its icon and text column instead of the
                    // fixed 100-by-33 unit size.
                    customFlexH.LayoutParam.WidthResizePolicy = ResizePolicyTypes.AUTO;
                    customFlexH.LayoutParam.HeightResizePolicy = ResizePolicyTypes.AUTO;

                    customFlexH.LayoutParam.ItemGap = 3;
                    customFlexH.LayoutParam.Padding.All = 0;
                    customFlexH.LayoutParam.Padding.Top = 1;

                }

                if (iconImageBox == null)
                {
                    // The icon is added first, so it sits at the start of the row, left of the
                    // text column.
                    iconImageBox = new ImageBox()
                    {
                        Name = "iconImageBox",
                        UnitSize = new UnitSize(7 * 1, 7 * 1),
                        ScaleType = ImageBox.ScaleTypes.CROP_TO_KEEP_ASPECT_RATIO
                    };
                    customFlexH.Add(iconImageBox);
                    iconImageBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FIXED;
                    iconImageBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIXED;
                }

                if (customFlexV == null)
                {
                    // The column holds the text and, below it, the content image.
                    customFlexV = new Layout(LayoutTypes.VERTICAL)
                    {
                        Name = "customFlexV",
                        UnitSize = new UnitSize(89, 33)

                    };

                    customFlexV.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                    customFlexV.LayoutParam.HeightResizePolicy = ResizePolicyTypes.AUTO;

                    customFlexV.LayoutParam.ItemGap = 2;
                    customFlexV.LayoutParam.Padding.All = 0;
                    customFlexH.Add(customFlexV);
                }

                if (customTextBox == null)
                {
                    // The text is set only when the box is created; a box left from an earlier
                    // Show keeps its old text.
                    customTextBox = new TextBox("C_TextBoxMultiLine_01")
                    {
                        Name = "customTextBox",
                        MultiLine = true,
                        PointSize = Constant.T28,
                        HorizontalAlign = HorizontalAlignment.Begin,
                        UnitSize = new UnitSize(89, 18),
                        LineGap = 2,
                        ThemeTextColorPreset = "CP_Info1100",
                        Text = msgBox.Contents(),
                        TextWeight = "QuavilorOneUI_500",
                        OverflowOption = 3,

                    };

                    customTextBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                    customTextBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.AUTO;

                    customFlexV.Add(customTextBox);
                }

                // Lines beyond two add height. Example: LineCount 4 gives maxLine 2 and
                // additionalHeight 10, or 14 when Enlarge is on, so the row and column become 43
                // (47) units tall and the text box 28 (32); two lines or fewer add nothing.
                int maxLine = (customTextBox.LineCount > 2) ?customTextBox.LineCount - 2 : 0;
                int additionalHeight = (5 * maxLine) + ((SystemProperty.Instance.Enlarge == true) ? (2 * maxLine) : 0);
                customFlexH.UnitSize = new UnitSize(100, 33 + additionalHeight);
                customFlexV.UnitSize = new UnitSize(89, 33 + additionalHeight);
                customTextBox.UnitSize = new UnitSize(89, 18 + additionalHeight);


                // Kept for SetContentImage, which hands it to the popup as its custom area height.
                customHeight = 33 + additionalHeight;
                customTextBox.UpdateLayout();

                if (imageBox == null)
                {
                    // Added after the text box, so it appears under the text in the column.
                    imageBox = new ImageBox()
                    {
                        Name = "ImageBox",
                        UnitSize = new UnitSize(89, 13),
                        ScaleType = ImageBox.ScaleTypes.CROP_TO_KEEP_ASPECT_RATIO
                    };
                    imageBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIXED;
                    imageBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.AUTO;
                    customFlexV.Add(imageBox);
                    imageBox.UpdateLayout();
                }

                customFlexV.UpdateLayout();
                customFlexH.UpdateLayout();

                // Runs after the layouts exist because SetIconImage writes into iconImageBox.
                SetIconImage(msgBox.Icon());
            }
            else
            {
                // In plain mode the image fills its parent; it joins the popup only when
                // SetContentImage gets a URL.
                if (imageBox == null)
                {
                    imageBox = new ImageBox()
                    {
                        WidthResizePolicy = ResizePolicyType.FillToParent,
                        HeightResizePolicy = ResizePolicyType.FillToParent,
                        ParentOrigin = ParentOrigin.Center,
                        PivotPoint = PivotPoint.Center,
                        PositionUsesPivotPoint = true
                    };
                }
                popup.MessageText = msgBox.Contents();
            }

            // Must follow the view creation above, since it uses imageBox and, in icon mode,
            // customFlexH.
            SetContentImage(msgBox.Image());
            SetPopup(msgBox.Title());
            SetButton(msgBox.ListButtons(), msgBox.FocusButtonIndex());
        }

        /// <summary>
        /// Only key-down is handled. Back and Exit hide the box and ask EventMgr to restore focus
        /// with index 1. A set of shortcut keys hides the box, on AOT models sends the Android menu
        /// key again, reports the key name to OnPlayExitEvent and sets the pad-show value to 2.
        /// Returning true consumes the key; every other key returns false and is passed on.
        /// </summary>
        private bool KeyEventHandler(Object source, View.KeyEventArgs e)
        {
            if (e.Key == null)
            {
                CommLogger.Error("key is null");
                return false;
            }


            if (e.Key.State == Key.StateType.Down)
            {
                CommLogger.Debug(e.Key.KeyPressedName + " is pressed");

                if (e.Key.KeyPressedName == "XF86Back" || e.Key.KeyPressedName == "XF86Exit")
                {
                    Hide();
                    EventMgr.Instance.OnSettingFocusInEventHandler(1);
                    return true;
                }
                else if (e.Key.KeyPressedName == "XF86Netflix" || e.Key.KeyPressedName == "XF86Amazon" || e.Key.KeyPressedName == "XF86WWW"
                    || e.Key.KeyPressedName == "XF86ChannelGuide" || e.Key.KeyPressedName == "XF86Home" || e.Key.KeyPressedName == "XF86KeyTVPlus"
                    || e.Key.KeyPressedName == "XF86AndroidMenu")
                {
                    Hide();
                    if (TVProductCheck.IsAOTModel() && e.Key.KeyPressedName == ResourceDef.AndroidMenu)
                    {
                        KeyMap.Instance.SendKey(ResourceDef.AndroidMenu, false);
                    }
                    EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                    CheckApi.SetPadShowVconf(2);
                    return true;
                }
            }
            return false;
        }

        public bool IsVisible()
        {
            // False when no popup has been created.
            return popup?.Visibility ?? false;
        }

        public void FocusToSelf()
        {
            if (IsVisible())
            {
            }
        }

        /// <summary>
        /// ENTER hides the box before running the handler, so a handler that calls Show again gets
        /// a newly built popup rather than the one being removed. The index is checked only against
        /// the handler count, and the same index is then passed to OnSettingFocusInEventHandler.
        /// </summary>
        private void OnStateChangeEvent(object sender, PopupBase.ButtonEventArgs e)
        {
            // The local variable shadows the field; after Hide the field is null, but the sender
            // still refers to the popup that raised the event.
            PopupBase popup = sender as PopupBase;

            CommLogger.Error(string.Format("event={0}, focusedIndex={1}", e.EventType, e.ButtonIndex));
            switch (e.EventType)
            {
                case PopupBase.EventTypes.ENTER:
                    {
                        CommLogger.Error(string.Format("-------------{0}---------------", e.EventType));

                        Hide();

                        int input = (int)e.ButtonIndex;
                        if (input < selectHandler.Count)
                        {
                            CommLogger.Error(string.Format("--------------{0}, {1}--------------", input, selectHandler.Count));
                            IsWaitToastPopup = true;

                            selectHandler[input]?.Invoke();
                            CommLogger.Error(string.Format("----------{0}------------------", input));

                            EventMgr.Instance.OnSettingFocusInEventHandler(input);
                        }
                    }
                    break;

                case PopupBase.EventTypes.FOCUS_CHANGED:
                    {
                        // An index of -1 is skipped; otherwise the focused button's text is read
                        // aloud followed by the localized button word, and empty text is not read.
                        if (e.ButtonIndex != -1)
                        {
                            string str = VirtualRemoteTextResources.Resources.ResourceManager.GetString("COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
                            string focusButtonText = popup?.GetButtonText(e.ButtonIndex);
                            if (!String.IsNullOrEmpty(focusButtonText))
                            {
                                TTSHelper.Instance.PlayVoiceGuide(focusButtonText + ", " + str);
                            }
                        }
                    }
                    break;
            }
        }

        private void SetPopup(string title)
        {
            CommLogger.Debug("title = " + title);
            popup.TitleText = title;
        }

        /// <summary>
        /// In icon mode with a URL, the popup's custom area gets customHeight and the whole row.
        /// Without a URL the image is detached and the row and column shrink by 15 units, e.g. 33
        /// to 18, and the popup takes that height. In plain mode a URL enlarges the popup to
        /// popupSizeWithImage with a 39-unit custom area; no URL removes the image and restores
        /// popupSize.
        /// </summary>
        private void SetContentImage(string url)
        {
            CommLogger.Debug("content_url = " + url);
            if (customPopup)
            {
                if (!string.IsNullOrEmpty(url))
                {
                    imageBox.ResourceUrl = url;
                    popup.CustomHeight = customHeight;
                    popup.AddToCustom(customFlexH);
                    imageBox.UpdateLayout();
                }
                else
                {
                    imageBox.Unparent();
                    customFlexH.UnitSizeHeight = customFlexH.UnitSizeHeight - 15;
                    customFlexV.UnitSizeHeight = customFlexV.UnitSizeHeight - 15;
                    customFlexV.UpdateLayout();
                    popup.CustomHeight = customFlexH.UnitSizeHeight;
                    popup.AddToCustom(customFlexH);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(url))
                {
                    imageBox.ResourceUrl = url;
                    popup.UnitSize = popupSizeWithImage;
                    popup.AddToCustom(imageBox);

                    popup.CustomHeight = 39;
                }
                else
                {
                    popup.RemoveFromCustom(imageBox);
                    popup.UnitSize = popupSize;
                }
            }
        }

        /// <summary>
        /// Has an effect only in icon mode; an empty URL leaves the icon's current image unchanged.
        /// </summary>
        private void SetIconImage(string url)
        {
            CommLogger.Debug("icon_url = " + url);
            if (customPopup)
            {
                if (!string.IsNullOrEmpty(url))
                {
                    iconImageBox.ResourceUrl = url;
                }
            }
        }

        /// <summary>
        /// Sets the count before the texts so indices 0 to Count-1 exist, enables every button, and
        /// rebuilds selectHandler so entry i belongs to button i. focusIndex is passed through
        /// without checks.
        /// </summary>
        private void SetButton(List<MessageBox.Button> listButtons, int focusIndex)
        {
            CommLogger.Debug(String.Format("button_count = {0}", listButtons.Count));

            popup.ButtonCount = listButtons.Count;
            popup.FocusedButtonIndex = focusIndex;

            selectHandler.Clear();
            for (int i = 0; i < listButtons.Count; i++)
            {
                CommLogger.Debug("button_text = " + listButtons[i].Text());
                popup.SetButtonText(i, listButtons[i].Text());
                popup.DisableButton(i, false);
                selectHandler.Add(listButtons[i].Handler());
            }
        }
        /// <summary>
        /// Releases the same views as Hide.
        /// </summary>
        public void Dispose()
        {
            DestroyPopup();
        }
    }
}
