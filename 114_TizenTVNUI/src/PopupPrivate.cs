/*
 * Builds and lays out the popup's child views: a background image, a color-pick mask with a blend
 * effect, a title label, and a row or column of buttons. Initialize creates the first three once,
 * CreateButton rebuilds the buttons whenever ButtonCount changes, and the Update methods copy
 * values from popupAttrs onto those views. The Update methods read nullable attributes through
 * .Value, so TitleAttrs, ColorPickMaskImageAttrs, ButtonWidth, ButtonHeight, TitleHeight and
 * ButtonGap must be set before they run. Button clicks return through ClickedEvent, focus moves
 * are reported through FocusChangedCallback, and a UI direction change flips rtlEnable and lays
 * the buttons out again.
 */
using static Tizen.TV.NUI.ControlBase;

namespace Tizen.TV.NUI
{
    public partial class Popup : Control
    {
        private void Initialize()
        {
            this.StateModalEnable = true;

            // Children are added in this order, so the background is lowest, the mask sits above
            // it and the title above both; CreateButton later lowers the mask and background again
            // so they stay behind the buttons.
            CreateBackgroundImage();
            CreateColorPickMask();
            CreateTitleText();

            TNLog.D("UI Direction is " + UIDirection);
        }

        private void CreateBackgroundImage()
        {
            bgImage = new Tizen.NUI.BaseComponents.ImageView
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                PivotPoint = Tizen.NUI.PivotPoint.Center
            };
            Add(bgImage);
        }

        private void CreateColorPickMask()
        {
            colorPickMask = new Tizen.NUI.BaseComponents.View
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                PivotPoint = Tizen.NUI.PivotPoint.Center
            };
            Add(colorPickMask);
            // The effect is only configured here; the ColorPickColor setter is what applies it to
            // colorPickMask or removes it.
            colorBlendEffect = new ColorBlendEffect();
        }

        private void UpdateBackgroundImage()
        {
            Control.ApplyAttributes(bgImage, popupAttrs.BgImageAttrs);
        }

        private void UpdateColorPickMask()
        {
            // Image and border are given to the effect, not to the view itself, so nothing shows
            // until ColorPickColor applies the effect.
            colorPickMask.Size = popupAttrs.ColorPickMaskImageAttrs.Size;
            colorBlendEffect.SetImage(popupAttrs.ColorPickMaskImageAttrs.ResourceURL, ColorBlendEffect.ImageTypes.AlphamaskSolidColor);
            colorBlendEffect.SetBorder(popupAttrs.ColorPickMaskImageAttrs.Border);
        }

        private void CreateTitleText()
        {
            titleText = new Tizen.NUI.BaseComponents.TextLabel
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
                VerticalAlignment = Tizen.NUI.VerticalAlignment.Top,
                HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Center,
                MatchSystemLanguageDirection = true,
            };
            Add(titleText);
        }

        private void UpdateTitleText()
        {
            titleText.Position = popupAttrs.TitleAttrs.Position;
            titleText.FontFamily = popupAttrs.TitleAttrs.FontFamily;
            // PointSize and TitleHeight are read with .Value, which throws
            // InvalidOperationException if the style left them unset.
            titleText.PointSize = popupAttrs.TitleAttrs.PointSize.Value;
            titleText.TextColor = popupAttrs.TitleAttrs.TextColor;
            Tizen.TV.UIFW.UIConfig.ThemeHelper.Instance.MapColorChip(titleText, "TextColor", popupAttrs.TitleAttrs.ColorChip);
            titleText.Text = popupAttrs.TitleAttrs.Text;
            // Width leaves the title's X offset as a margin on both sides: a popup 800 wide with
            // title X 40 gives a label 720 wide.
            titleText.Size = new Tizen.NUI.Size(this.Size.Width - popupAttrs.TitleAttrs.Position.X * 2, popupAttrs.TitleHeight.Value, 0);
            // Auto scroll is turned on only when the text is wider than the label and the
            // attribute is set; otherwise it is forced off even if the attribute is true. This
            // relies on the text and size set just above.
            if (titleText.NaturalSize2D.Width > titleText.Size2D.Width && popupAttrs.TitleAttrs.EnableAutoScroll.HasValue)
            {
                titleText.EnableAutoScroll = popupAttrs.TitleAttrs.EnableAutoScroll.Value;
            }
            else
            {
                titleText.EnableAutoScroll = false;
            }
            // Scroll settings are copied only when given, so an unset value keeps whatever the
            // label already had.
            if (popupAttrs.TitleAttrs.AutoScrollGap.HasValue)
            {
                titleText.AutoScrollGap = popupAttrs.TitleAttrs.AutoScrollGap.Value;
            }
            if (popupAttrs.TitleAttrs.AutoScrollLoopCount.HasValue)
            {
                titleText.AutoScrollLoopCount = popupAttrs.TitleAttrs.AutoScrollLoopCount.Value;
            }
            if (popupAttrs.TitleAttrs.AutoScrollLoopDelay.HasValue)
            {
                titleText.AutoScrollLoopDelay = popupAttrs.TitleAttrs.AutoScrollLoopDelay.Value;
            }
            if (popupAttrs.TitleAttrs.AutoScrollSpeed.HasValue)
            {
                titleText.AutoScrollSpeed = popupAttrs.TitleAttrs.AutoScrollSpeed.Value;
            }
            if (popupAttrs.TitleAttrs.AutoScrollStopMode.HasValue)
            {
                titleText.AutoScrollStopMode = popupAttrs.TitleAttrs.AutoScrollStopMode.Value;
            }
        }

        private void CreateButton()
        {
            // With no buttons nothing is allocated, and popupButton keeps whatever array it held
            // before.
            if (buttonCount <= 0) return;

            popupButton = new Button[buttonCount];
            for (int i = 0; i < buttonCount; i++)
            {
                if (popupAttrs.ButtonAttrs != null)
                {
                    popupButton[i] = new Button(popupAttrs.ButtonAttrs)
                    {
                        BackgroundColor = popupAttrs.ButtonAttrs.BGAttrs.BackgroundColor
                    };
                }
                else
                {
                    // Without ButtonAttrs each button falls back to a named style.
                    popupButton[i] = new Button("C_ButtonBasic_WhiteText");
                }
                popupButton[i].Name = "dalibutton" + i;
                // ButtonWidth holds one width per possible button count and is indexed by count
                // minus one: with 3 buttons every button uses ButtonWidth[2]. A shorter array
                // throws IndexOutOfRangeException.
                popupButton[i].Size = new Tizen.NUI.Size(popupAttrs.ButtonWidth[buttonCount - 1].Value, popupAttrs.ButtonHeight.Value, 0);
                Add(popupButton[i]);
                popupButton[i].ClickedEvent += ClickedEvent;
                // Voice control for each button is routed to the popup, with the button's index as
                // its X-axis position.
                popupButton[i].VoiceIndex.TargetControl = this;
                popupButton[i].VoiceIndex.IndexOfXAxis = i;
            }
            // Lowering the mask first and then the background leaves the background at the very
            // bottom and the mask directly above it.
            colorPickMask.LowerToBottom();
            bgImage.LowerToBottom();
        }

        private void UpdateButton()
        {
            if (buttonCount <= 0 || popupButton.Length == 0 || popupAttrs.ButtonWidth == null)
                return;

            // Shrinks buttons when the row plus 48-pixel side paddings does not fit: width 300, 3
            // buttons, gap 20 gives 900+40+96 = 1036; on a 1000-wide popup buttonSize becomes
            // (1000-40-96)/3 = 288.
            if ((popupAttrs.ButtonWidth[buttonCount - 1].Value * buttonCount + (popupAttrs.ButtonGap.Value * (buttonCount - 1)) + leftPadding * 2) > this.Size.Width)
            {
                buttonSize = (this.Size.Width - popupAttrs.ButtonGap.Value * (buttonCount - 1) - leftPadding * 2) / buttonCount;
            }
            else
            {
                buttonSize = popupAttrs.ButtonWidth[buttonCount - 1].Value;
            }

            // startX centers the row: (1000 - 288*3 - 40)/2 = 48. startY centers the column in the
            // space below the title: height 600, title 100, button height 60, 3 buttons, gap 20
            // gives 100 + (600-100-180-40)/2 = 240.
            float startX = (this.Size.Width - buttonSize * buttonCount - popupAttrs.ButtonGap.Value * (buttonCount - 1)) / 2.0f;
            float startY = popupAttrs.TitleHeight.Value + (this.Size.Height - popupAttrs.TitleHeight.Value - popupAttrs.ButtonHeight.Value * buttonCount - popupAttrs.ButtonGap.Value * (buttonCount - 1)) / 2.0f;

            for (int i = 0; i < popupButton.Length; i++)
            {
                if (popupButton[i] != null)
                {
                    if (popupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
                    {
                        int _i = rtlEnable ? buttonCount - i - 1 : i;
                        // Size is set first for its height, then the width is overridden with the
                        // possibly shrunk buttonSize.
                        popupButton[i].Size = new Tizen.NUI.Size(popupAttrs.ButtonWidth[buttonCount - 1].Value, popupAttrs.ButtonHeight.Value, 0);
                        popupButton[i].SizeWidth = buttonSize;
                        popupButton[i].PositionUsesPivotPoint = false;
                        popupButton[i].ParentOrigin = rtlEnable ? Tizen.NUI.ParentOrigin.BottomRight : Tizen.NUI.ParentOrigin.BottomLeft;
                        popupButton[i].PivotPoint = Tizen.NUI.PivotPoint.Center;
                        // With PositionUsesPivotPoint off, X is the button's left edge from the
                        // chosen origin. Left to right from BottomLeft, this gives 48, 384 and 720
                        // in the example above. Right to left, negative X values from BottomRight
                        // step leftwards, so button 0 is the rightmost.
                        popupButton[i].PositionX = rtlEnable ? -(startX + popupButton[0].SizeWidth + i * (popupButton[i].SizeWidth + popupAttrs.ButtonGap.Value))
                            : startX + _i * (popupButton[i].SizeWidth + popupAttrs.ButtonGap.Value);
                        // Y is measured from the bottom edge: an offset of -30 with height 60
                        // gives -90, leaving the button's bottom 30 above the popup's bottom.
                        popupButton[i].PositionY = popupAttrs.ButtonBottomOffsetY.Value - popupAttrs.ButtonHeight.Value;
                    }
                    else if (popupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
                    {
                        popupButton[i].Size = new Tizen.NUI.Size(popupAttrs.ButtonWidth[buttonCount - 1].Value, popupAttrs.ButtonHeight.Value, 0);
                        popupButton[i].PositionUsesPivotPoint = false;
                        popupButton[i].ParentOrigin = rtlEnable ? Tizen.NUI.ParentOrigin.TopLeft : Tizen.NUI.ParentOrigin.TopRight;
                        popupButton[i].PivotPoint = Tizen.NUI.PivotPoint.Center;
                        // Left to right, X is the offset minus the width: an offset of -40 with
                        // width 200 gives -240, so the right edge sits 40 inside the popup's right
                        // edge.
                        popupButton[i].PositionX = rtlEnable ? -popupAttrs.ButtonRightOffsetX.Value : popupAttrs.ButtonRightOffsetX.Value - popupAttrs.ButtonWidth[buttonCount - 1].Value;
                        // Buttons stack downward from startY: 240, 320 and 400 in the example
                        // above.
                        popupButton[i].PositionY = startY + i * (popupAttrs.ButtonHeight.Value + popupAttrs.ButtonGap.Value);
                    }
                }
            }
        }

        /// <summary>
        /// A touch first moves focus to the touched button through FocusedButtonIndex, while a key
        /// click uses the current focusedIndex. Nothing happens at all, not even the focus move,
        /// when no PopupEvent handler is attached, and a disabled focused button raises nothing.
        /// </summary>
        void ClickedEvent(object o, Button.ClickEventArgs e)
        {
            TNLog.D("[-------ClickedEvent--------focusedIndex =" + focusedIndex + "----]");
            if (clickCallbacks != null)
            {
                if (e.clickType == ClickType.Touch)
                {
                    var button = o as Button;
                    for (var i = 0; i < popupButton.Length; i++)
                    {
                        if (popupButton[i] == button)
                        {
                            FocusedButtonIndex = i;
                            break;
                        }
                    }
                }
                if (popupButton[focusedIndex].StateEnable)
                {
                    PopupEventArgs buttonData = new PopupEventArgs
                    {
                        ButtonIndex = focusedIndex,
                        PopupEventType = Popup.EventType.ButtonClicked,
                        Key = e.EventKey
                    };
                    clickCallbacks(this, buttonData);
                }
            }
        }

        /// <summary>
        /// Index -1 stands for no button; OnFocusGained and OnFocusLost pass it as the from or to
        /// side.
        /// </summary>
        private void FocusChangedCallback(int fromIndex, int toIndex)
        {
            if (focusChangedCbs != null)
            {
                FocusChangedEventArgs buttonData = new FocusChangedEventArgs
                {
                    FromIndex = fromIndex,
                    ToIndex = toIndex,
                };
                focusChangedCbs(this, buttonData);
            }
        }

        private void OnUIDirectionChagned(object sender, DirectionChangedEventArgs e)
        {
            global::Tizen.Log.Fatal("test", "ParentDirection: " + e.ParentUIDirection.ToString());
            // Only Ltr and Rtl change the flag; any other value keeps the current one. The buttons
            // are then repositioned without being recreated.
            if (e.ParentUIDirection == UIDirection.Ltr)
            {
                this.rtlEnable = false;
            }
            else if (e.ParentUIDirection == UIDirection.Rtl)
            {
                this.rtlEnable = true;
            }
            UpdateButton();
        }
    }
}
