/*
 * Lays out and fills four parts of a TextItem from textItemAttrs: the second sub text, the icon
 * text, the main text and the check icon. The text parts follow one pattern. Each method returns
 * early when its view or attributes are missing, and size and position start from the attribute
 * values. For certain style type states they are then recomputed from gaps, the main icon width
 * and the check box space. Content set at runtime takes precedence over attribute text, and
 * alignment and background are applied before either a style object or the generic ApplyAttributes
 * path. The scroll updaters turn auto-scroll on only when the item is focused, not enlarged or in
 * high contrast, and the text is wider than its view. MainIconWidthUsed gives the horizontal space
 * the main icon and its gap occupy for each type state.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.NUI;
using Tizen.TV.NUI.GUIComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// @if NOT_Support_Korean
    /// Item that being able to mainText and subText.
    /// @endif
    /// @if Support_Korean
    /// Item that being able to main text and sub text.
    /// @endif
    /// </summary>
    public partial class TextItem : Control
    {
        #region subText2 attributes
        /// <summary>
        /// Starts from SubText2Attrs.Size, or 0 by 0 when it is absent. WhiteMultiline02 and
        /// WhiteMultiline03 then recompute only the width, and the height always comes from the
        /// attributes. Other type states keep the attribute size unchanged.
        /// </summary>
        private void ApplySubText2Size()
        {
            // Returning here leaves any size subText2 already has untouched, both when the view
            // has not been created and when no attributes exist.
            if (subText2 == null || textItemAttrs.SubText2Attrs == null) return;

            TNLog.I("Apply SubText2 Size");

            float width = 0f;
            float height = 0f;
            if (textItemAttrs.SubText2Attrs.Size != null)
            {
                width = textItemAttrs.SubText2Attrs.Size.Width;
                height = textItemAttrs.SubText2Attrs.Size.Height;
                TNLog.I("SubText2Attrs.Size, width = " + width + ", height = " + height);
            }

            float offsetWidth = 0f;

            var typeState = StyleTypeState();
            // WhiteMultiline02 removes the space used by the style, then keeps only the share not
            // given to the text area ratio. For example, width 1000, offset 200 and ratio 0.6 give
            // (1000 - 200) * 0.4 = 320. When textAreaRatio is unset the ratio stays 1, so the
            // width becomes 0.
            if (typeState == TextItem.TypeState.WhiteMultiline02)
            {
                offsetWidth = UsedSpaceForStyle2(typeState);
                TNLog.I("offsetWidth = " + offsetWidth);
                float ratio = 1f;
                if (textItemAttrs.textAreaRatio.HasValue)
                {
                    ratio = textItemAttrs.textAreaRatio.Value;
                }
                width = (width - offsetWidth) * (1f - ratio);
                TNLog.I("ratio = " + ratio + ", width = " + width);
            }
            else if (typeState == TextItem.TypeState.WhiteMultiline03)
            {
                // WhiteMultiline03 subtracts the main icon space and the check box space. For
                // example, width 900, main icon space 120 and check box 60 give 720.
                offsetWidth = (UsedSpaceByMainIcon(typeState) + UsedSpaceByCheckBox());
                TNLog.I("offsetWidth = " + offsetWidth + ", width = " + width);
                width = width - offsetWidth;
            }

            TNLog.I("result Size, width = " + width + ", height = " + height);

            // Size2D takes integers, so the fractional part is truncated. A width of 320.8 becomes
            // 320.
            subText2.Size2D = new Size2D((int)width, (int)height);
        }

        /// <summary>
        /// The y coordinate always comes from the attributes, or 0. Only x is recomputed, and only
        /// for WhiteMultiline02 and WhiteMultiline03.
        /// </summary>
        private void ApplySubText2Position()
        {
            if (subText2 == null || textItemAttrs.SubText2Attrs == null) return;

            TNLog.I("Apply SubText2 Position");

            float x = 0f;
            float y = 0f;
            if (textItemAttrs.SubText2Attrs.Position != null)
            {
                x = textItemAttrs.SubText2Attrs.Position.X;
                y = textItemAttrs.SubText2Attrs.Position.Y;
                TNLog.I("SubText2Attrs.Position, x = " + x + ", y = " + y);
            }

            var typeState = StyleTypeState();
            if (typeState == TextItem.TypeState.WhiteMultiline02)
            {
                float siblingGap = 0f;
                if (textItemAttrs.siblingGap.HasValue)
                {
                    siblingGap = textItemAttrs.siblingGap.Value;
                }
                // Places subText2 directly after subText1 on the same line. subText1PosX and
                // subText1Width are not assigned in this method, so they must already hold
                // subText1's current layout. For example, 40 + 300 + gap 16 puts subText2 at x =
                // 356.
                x = subText1PosX + subText1Width + siblingGap;
            }
            else if (typeState == TextItem.TypeState.WhiteMultiline03)
            {
                float parentGap = 0f;
                if (textItemAttrs.parentGap.HasValue)
                {
                    parentGap = textItemAttrs.parentGap.Value;
                }
                float siblingGap2 = 0f;
                if (textItemAttrs.siblingGap2.HasValue)
                {
                    siblingGap2 = textItemAttrs.siblingGap2.Value;
                }
                // The runtime mainIconSize is preferred over MainIconAttrs.Size, and the width is
                // 0 when neither is set. For example, parentGap 24, icon 80, siblingGap2 12 and no
                // check box space give x = 116.
                float mainIconWidth = 0f;
                if (mainIconSize != null)
                {
                    mainIconWidth = mainIconSize.Width;
                }
                else
                {
                    if (textItemAttrs.MainIconAttrs != null)
                    {
                        if (textItemAttrs.MainIconAttrs.Size != null)
                        {
                            mainIconWidth = textItemAttrs.MainIconAttrs.Size.Width;
                        }
                    }
                }
                x = parentGap + mainIconWidth + siblingGap2 + UsedSpaceByCheckBox();
            }

            TNLog.I("result Position, x = " + x + ", y = " + y);

            subText2.Position = new Position(x, y, 0);

            // The position is computed in left-to-right terms first. RelayoutSubText2 is then
            // called for right-to-left layouts, so the position must already be assigned when it
            // runs.
            if (uiDirection == UIDirection.Rtl)
            {
                RelayoutSubText2();
            }
        }


        /// <summary>
        /// Alignment and background are copied only when the attributes provide them, so unset
        /// values keep the view's current ones. Afterwards exactly one of the two paths runs: the
        /// style object or ApplyAttributes.
        /// </summary>
        private void ApplySubText2CommonAttrs()
        {
            if (subText2 == null || textItemAttrs.SubText2Attrs == null) return;

            TNLog.I("Apply SubText2 FontStyle");

            if (textItemAttrs.SubText2Attrs.HorizontalAlignment.HasValue)
            {
                var hAlign = textItemAttrs.SubText2Attrs.HorizontalAlignment.Value;
                TNLog.I("hAlign = " + hAlign);
                subText2.HorizontalAlignment = hAlign;
            }

            if (textItemAttrs.SubText2Attrs.VerticalAlignment.HasValue)
            {
                TNLog.I("VerticalAlign = " + textItemAttrs.SubText2Attrs.VerticalAlignment);
                subText2.VerticalAlignment = textItemAttrs.SubText2Attrs.VerticalAlignment ?? subText1.VerticalAlignment;
            }

            if (textItemAttrs.SubText2Attrs.BackgroundColor != null)
            {
                var r = textItemAttrs.SubText2Attrs.BackgroundColor.R;
                var g = textItemAttrs.SubText2Attrs.BackgroundColor.G;
                var b = textItemAttrs.SubText2Attrs.BackgroundColor.B;
                var a = textItemAttrs.SubText2Attrs.BackgroundColor.A;
                TNLog.I("BackgroundColor, r = " + r + ", g = " + g + ", b = " + b + ", a = " + a);
                subText2.BackgroundColor = new Color(r, g, b, a);
            }

            // A non-null subText2Style means ApplyAttributes is skipped for subText2, and the
            // remaining properties come from the style path instead.
            if (textItemAttrs.subText2Style != null)
            {
                ApplySubText2WithStyle();
            }
            else
            {
                ApplyAttributes(subText2, textItemAttrs.SubText2Attrs);
            }

        }

        /// <summary>
        /// Enlarge or high-contrast mode forces auto-scroll off whatever the text length. Otherwise
        /// scrolling is enabled only while focused and only when the text is too wide. For example,
        /// natural width 450 against a view width of 320 scrolls when focused and stops when
        /// unfocused.
        /// </summary>
        private void UpdateSubText2Scroll()
        {
            // When sub text sliding is disabled the method returns without writing
            // EnableAutoScroll, so whatever value it had before is kept.
            if (subText2 == null || isSubTextSlidingEnabled == false) return;

            bool enlarge = false;
            bool highContrast = false;

            if (textItemAttrs != null)
            {
                if (textItemAttrs.enlargeState.HasValue)
                {
                    enlarge = textItemAttrs.enlargeState.Value;
                }
                if (textItemAttrs.highContrastState.HasValue)
                {
                    highContrast = textItemAttrs.highContrastState.Value;
                }
            }

            if (enlarge || highContrast)
            {
                subText2.EnableAutoScroll = false;
            }
            else
            {
                TNLog.I("subText2.Text = " + subText2.Text + ", isFocused = " + isFocused);
                // NaturalSize2D depends on the current text and SizeWidth on the applied size.
                // Both therefore need to be set before this comparison gives a meaningful answer.
                var naturalWidth = subText2.NaturalSize2D.Width;
                var settingWidth = subText2.SizeWidth;
                TNLog.I("naturalWidth = " + naturalWidth + ", settingWidth = " + settingWidth);

                if (isFocused)
                {
                    // The test is strictly greater than. Text exactly as wide as the view does not
                    // scroll.
                    if (naturalWidth > settingWidth)
                    {
                        subText2.EnableAutoScroll = true;
                    }
                    else
                    {
                        subText2.EnableAutoScroll = false;
                    }
                }
                else
                {
                    subText2.EnableAutoScroll = false;
                }
            }
        }

        /// <summary>
        /// subText2Content, set at runtime, wins over SubText2Attrs.Text. If both are null the
        /// existing text stays. An empty string is not null, so it replaces the text with nothing.
        /// </summary>
        private void ApplySubText2Content()
        {
            if (subText2 == null) return;

            TNLog.I("Apply SubText2 content");

            if (subText2Content != null)
            {
                TNLog.I("subText2Content = " + subText2Content);
                subText2.Text = subText2Content;
            }
            else
            {
                if (textItemAttrs.SubText2Attrs != null)
                {
                    if (textItemAttrs.SubText2Attrs.Text != null)
                    {
                        var subText2AttrsText = textItemAttrs.SubText2Attrs.Text;
                        TNLog.I("SubText2Attrs.Text = " + subText2AttrsText);
                        subText2.Text = subText2AttrsText;
                    }
                }
            }
        }
        #endregion

        #region iconText attributes
        /// <summary>
        /// Without IconTextAttrs nothing is initialized or changed. InitializeIconText runs before
        /// the four steps, each of which returns early when iconText is still null. Size is applied
        /// before position.
        /// </summary>
        private void ApplyIconText()
        {
            if (textItemAttrs.IconTextAttrs == null) return;

            InitializeIconText();

            TNLog.I("Apply IconText");

            ApplyIconTextSize();
            ApplyIconTextPosition();
            ApplyIconTextContent();
            ApplyIconTextCommonAttrs();
        }

        private void ApplyIconTextSize()
        {
            if (iconText == null || textItemAttrs.IconTextAttrs == null) return;

            TNLog.I("Apply IconText Size");

            float width = 0f;
            float height = 0f;
            if (textItemAttrs.IconTextAttrs.Size != null)
            {
                width = textItemAttrs.IconTextAttrs.Size.Width;
                height = textItemAttrs.IconTextAttrs.Size.Height;
            }

            var typeState = StyleTypeState();
            // For every specified type state the width is derived from the main icon area: the
            // icon width minus iconTextGap on both sides. For example, an icon 100 wide with gap 8
            // gives 84. The height still comes from the attributes.
            if (typeState != TextItem.TypeState.Unspecified)
            {
                float textareaWidth = 0f;
                // Same source order as elsewhere: the runtime mainIconSize first, then
                // MainIconAttrs.Size, otherwise 0.
                if (mainIconSize != null)
                {
                    textareaWidth = mainIconSize.Width;
                }
                else
                {
                    if (textItemAttrs.MainIconAttrs != null)
                    {
                        if (textItemAttrs.MainIconAttrs.Size != null)
                        {
                            textareaWidth = textItemAttrs.MainIconAttrs.Size.Width;
                        }
                    }
                }
                float iconTextGap = 0f;
                if (textItemAttrs.iconTextGap.HasValue)
                {
                    iconTextGap = textItemAttrs.iconTextGap.Value;
                }
                width = textareaWidth - (iconTextGap * 2);
            }

            TNLog.I("result Size, iconTextWidth = " + width + ", iconTextHeight = " + height);

            iconText.Size2D = new Size2D((int)width, (int)height);
        }

        /// <summary>
        /// For specified type states, x starts after the parent gap and the check box space, then
        /// steps in by iconTextGap, matching the inset used for the width. For example, 24 + 8 + 0
        /// gives 32. The y coordinate stays as given by the attributes.
        /// </summary>
        private void ApplyIconTextPosition()
        {
            if (iconText == null || textItemAttrs.IconTextAttrs == null) return;

            TNLog.I("Apply IconText Size");

            float x = 0f;
            float y = 0f;
            if (textItemAttrs.IconTextAttrs.Position != null)
            {
                x = textItemAttrs.IconTextAttrs.Position.X;
                y = textItemAttrs.IconTextAttrs.Position.Y;
            }

            var typeState = StyleTypeState();
            if (typeState != TextItem.TypeState.Unspecified)
            {
                float parentGap = 0f;
                if (textItemAttrs.parentGap.HasValue)
                {
                    parentGap = textItemAttrs.parentGap.Value;
                }
                float iconTextGap = 0f;
                if (textItemAttrs.iconTextGap.HasValue)
                {
                    iconTextGap = textItemAttrs.iconTextGap.Value;
                }

                x = parentGap + iconTextGap + UsedSpaceByCheckBox();
            }

            TNLog.I("result Position, iconTextX = " + x + ", iconTextY = " + y);

            iconText.Position = new Position(x, y, 0);

            // As with subText2, the right-to-left relayout runs after the left-to-right position
            // has been set.
            if (uiDirection == UIDirection.Rtl)
            {
                RelayoutIconText();
            }
        }


        /// <summary>
        /// Follows the same pattern as ApplySubText2CommonAttrs but sets no background colour.
        /// iconTextStyle, when present, replaces the ApplyAttributes path.
        /// </summary>
        private void ApplyIconTextCommonAttrs()
        {
            if (iconText == null || textItemAttrs.IconTextAttrs == null) return;

            TNLog.I("Apply IconText FontStyle");

            if (textItemAttrs.IconTextAttrs.HorizontalAlignment.HasValue)
            {
                var hAlign = textItemAttrs.IconTextAttrs.HorizontalAlignment.Value;
                TNLog.I("hAlign = " + hAlign);
                iconText.HorizontalAlignment = hAlign;
            }

            if (textItemAttrs.IconTextAttrs.VerticalAlignment.HasValue)
            {
                TNLog.I("VerticalAlign = " + textItemAttrs.IconTextAttrs.VerticalAlignment);
                iconText.VerticalAlignment = textItemAttrs.IconTextAttrs.VerticalAlignment ?? subText1.VerticalAlignment;
            }

            if (textItemAttrs.iconTextStyle != null)
            {
                ApplyIconTextWithStyle();
            }
            else
            {
                ApplyAttributes(iconText, textItemAttrs.IconTextAttrs);
            }
        }

        /// <summary>
        /// iconTextContent takes precedence over IconTextAttrs.Text. Null in both leaves the text
        /// unchanged.
        /// </summary>
        private void ApplyIconTextContent()
        {
            if (iconText == null) return;

            TNLog.I("Apply IconText content");

            if (iconTextContent != null)
            {
                TNLog.I("iconTextContent = " + iconTextContent);
                iconText.Text = iconTextContent;
            }
            else
            {
                if (textItemAttrs.IconTextAttrs != null)
                {
                    if (textItemAttrs.IconTextAttrs.Text != null)
                    {
                        var iconTextAttrsText = textItemAttrs.IconTextAttrs.Text;
                        TNLog.I("IconTextAttrs.Text = " + iconTextAttrsText);
                        iconText.Text = iconTextAttrsText;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when MainIconAttrs is null, whatever the state. Singleline01,
        /// Singleline01_Expand, Singleline03, Singleline05, Singleline06, and Multiline01 and its
        /// expanded form with a Normal icon count the icon only when isMainIconEnabled is true.
        /// Singleline02, Singleline02_Expand, Singleline04, Multiline01 and its expanded form with
        /// a Large icon, Multiline02 and Multiline03 count it regardless of that flag. Other states
        /// return 0.
        /// </summary>
        private float MainIconWidthUsed(TextItem.TypeState state)
        {
            TNLog.I("isMainIconEnabled = " + isMainIconEnabled + ", state = " + state);
            float usedWidth = 0f;

            if (textItemAttrs.MainIconAttrs == null) return usedWidth;

            if ((isMainIconEnabled &&
                (state == TextItem.TypeState.WhiteSingleline01 ||
                state == TextItem.TypeState.WhiteSingleline01_Expand ||
                state == TextItem.TypeState.WhiteSingleline03 ||
                state == TextItem.TypeState.WhiteSingleline05 ||
                state == TextItem.TypeState.WhiteSingleline06 ||
                ((state == TextItem.TypeState.WhiteMultiline01 ||
                  state == TextItem.TypeState.WhiteMultiline01_Expand) &&
                  mainIconType == TextItem.MainIconTypes.Normal))) ||
                state == TextItem.TypeState.WhiteSingleline02 ||
                state == TextItem.TypeState.WhiteSingleline02_Expand ||
                state == TextItem.TypeState.WhiteSingleline04 ||
                ((state == TextItem.TypeState.WhiteMultiline01 ||
                  state == TextItem.TypeState.WhiteMultiline01_Expand) &&
                  mainIconType == TextItem.MainIconTypes.Large) ||
                state == TextItem.TypeState.WhiteMultiline02 ||
                state == TextItem.TypeState.WhiteMultiline03)
            {
                float siblingGap = 0f;
                // Because && binds tighter than ||, the Large check applies only to the
                // Multiline01 pair. Those states, Multiline02 and Multiline03 use siblingGap2,
                // while every other counted state uses siblingGap. An unset gap counts as 0.
                if ((state == TextItem.TypeState.WhiteMultiline01 ||
                      state == TextItem.TypeState.WhiteMultiline01_Expand) &&
                      mainIconType == TextItem.MainIconTypes.Large ||
                      state == TextItem.TypeState.WhiteMultiline02 ||
                      state == TextItem.TypeState.WhiteMultiline03)
                {
                    if (textItemAttrs.siblingGap2.HasValue)
                    {
                        siblingGap = textItemAttrs.siblingGap2.Value;
                    }
                }
                else
                {
                    if (textItemAttrs.siblingGap.HasValue)
                    {
                        siblingGap = textItemAttrs.siblingGap.Value;
                    }
                }
                TNLog.I("siblingGap = " + siblingGap);

                float mainIconWidth = 0f;
                if (mainIconSize != null)
                {
                    mainIconWidth = mainIconSize.Width;
                    TNLog.I("mainIconWidth = " + mainIconWidth);
                }
                else
                {
                    // MainIconAttrs is known to be non-null here because of the early return, so
                    // only Size needs checking.
                    if (textItemAttrs.MainIconAttrs.Size != null)
                    {
                        mainIconWidth = textItemAttrs.MainIconAttrs.Size.Width;
                        TNLog.I("mainIconWidth = " + mainIconWidth);
                    }
                }

                // For example, WhiteMultiline02 with an icon 80 wide and siblingGap2 of 12 yields
                // 92, while WhiteSingleline01 with the icon disabled yields 0.
                usedWidth = mainIconWidth + siblingGap;
                TNLog.I("usedWidth = " + usedWidth);
            }

            return usedWidth;
        }
        #endregion

        #region mainText attributes
        /// <summary>
        /// Returns early unless both the attributes and the view exist. Alignment and background
        /// are copied only when given, then either mainTextStyle or ApplyAttributes supplies the
        /// rest.
        /// </summary>
        private void ApplyMainTextCommonAttrs()
        {
            if (textItemAttrs.MainTextAttrs == null || mainText == null) return;

            TNLog.I("Apply MainText FontStyle");

            if (textItemAttrs.MainTextAttrs.HorizontalAlignment.HasValue)
            {
                var hAlign = textItemAttrs.MainTextAttrs.HorizontalAlignment.Value;
                TNLog.I("hAlign = " + hAlign);
                mainText.HorizontalAlignment = hAlign;
            }

            if (textItemAttrs.MainTextAttrs.VerticalAlignment.HasValue)
            {
                TNLog.I("VerticalAlign = " + textItemAttrs.MainTextAttrs.VerticalAlignment);
                mainText.VerticalAlignment = textItemAttrs.MainTextAttrs.VerticalAlignment ?? mainText.VerticalAlignment;
            }

            if (textItemAttrs.MainTextAttrs.BackgroundColor != null)
            {
                var r = textItemAttrs.MainTextAttrs.BackgroundColor.R;
                var g = textItemAttrs.MainTextAttrs.BackgroundColor.G;
                var b = textItemAttrs.MainTextAttrs.BackgroundColor.B;
                var a = textItemAttrs.MainTextAttrs.BackgroundColor.A;
                TNLog.I("BackgroundColor, r = " + r + ", g = " + g + ", b = " + b + ", a = " + a);
                mainText.BackgroundColor = new Color(r, g, b, a);
            }

            if (textItemAttrs.mainTextStyle != null)
            {
                ApplyMainTextWithStyle();
            }
            else
            {
                ApplyAttributes(mainText, textItemAttrs.MainTextAttrs);
            }
        }


        /// <summary>
        /// Unlike the subText2 version there is no sliding flag. Only a missing mainText stops the
        /// update, and the same rules apply: it is off when enlarged or in high contrast, and on
        /// only when focused with text wider than the view.
        /// </summary>
        private void UpdateMainTextScroll()
        {
            if (mainText == null) return;

            bool enlarge = false;
            bool highContrast = false;

            if (textItemAttrs != null)
            {
                if (textItemAttrs.enlargeState.HasValue)
                {
                    enlarge = textItemAttrs.enlargeState.Value;
                }
                if (textItemAttrs.highContrastState.HasValue)
                {
                    highContrast = textItemAttrs.highContrastState.Value;
                }
            }

            if (enlarge || highContrast)
            {
                mainText.EnableAutoScroll = false;
            }
            else
            {
                TNLog.I("mainText.Text = " + mainText.Text + ", isFocused = " + isFocused);
                var naturalWidth = mainText.NaturalSize2D.Width;
                var settingWidth = mainText.SizeWidth;
                TNLog.I("naturalWidth = " + naturalWidth + ", settingWidth = " + settingWidth);

                if (isFocused)
                {
                    if (naturalWidth > settingWidth)
                    {
                        mainText.EnableAutoScroll = true;
                    }
                    else
                    {
                        mainText.EnableAutoScroll = false;
                    }
                }
                else
                {
                    mainText.EnableAutoScroll = false;
                }
            }
        }

        /// <summary>
        /// mainTextContent overrides MainTextAttrs.Text. When both are null the current text
        /// remains. No log entry is written before the content is chosen, unlike the other content
        /// methods.
        /// </summary>
        private void ApplyMainTextContent()
        {
            if (mainText == null) return;

            if (mainTextContent != null)
            {
                TNLog.I("mainTextContent = " + mainTextContent);
                mainText.Text = mainTextContent;
            }
            else
            {
                if (textItemAttrs.MainTextAttrs != null)
                {
                    if (textItemAttrs.MainTextAttrs.Text != null)
                    {
                        var maintextText = textItemAttrs.MainTextAttrs.Text;
                        TNLog.I("textItemAttrs.MainTextAttrs.Text = " + maintextText);
                        mainText.Text = maintextText;
                    }
                }
            }
        }
        #endregion

        #region checkIcon attributes
        /// <summary>
        /// The check icon is initialized only when CheckIconAttrs exist. Image and size come
        /// straight from the attributes, with no dependence on the type state. The size is
        /// truncated to integers.
        /// </summary>
        private void ApplyCheckIcon()
        {
            if (textItemAttrs.CheckIconAttrs == null) return;

            InitializeCheckIcon();

            TNLog.I("Apply CheckIcon");

            if (textItemAttrs.CheckIconAttrs.ResourceURL != null)
            {
                var url = textItemAttrs.CheckIconAttrs.ResourceURL;
                TNLog.I("URL = " + url);
                checkIcon.SetImage(url);
            }

            if (textItemAttrs.CheckIconAttrs.Size != null)
            {
                var width = textItemAttrs.CheckIconAttrs.Size.Width;
                var height = textItemAttrs.CheckIconAttrs.Size.Height;
                TNLog.I("width = " + width + ", height = " + height);
                checkIcon.Size2D = new Size2D((int)width, (int)height);
            }

            // Position and opacity are applied only after the image and size have been set.
            ApplyCheckIconPosition();
            UpdateCheckIconOpacity();
        }
        #endregion
    }
}
