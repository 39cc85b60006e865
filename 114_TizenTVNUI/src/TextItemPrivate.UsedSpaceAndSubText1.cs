/*
 * Works out how much horizontal space the main icon, checkbox, information icons and trailing
 * component take in each text item style, and uses those totals to place and size the main text
 * and the first sub text. The width helpers add widths and gaps read from textItemAttrs, and any
 * nullable value that is not set counts as zero. UsedSpaceForStyle and UsedSpaceForStyle2 combine
 * these helpers differently for each TypeState. ApplySubText1 applies size, position, content,
 * common attributes and scroll state in that order. SubText1PosX reads mainTextPosX, which
 * ApplyMainTextPosition stores, so the main text has to be positioned first for single-line styles
 * to place sub text after it. ApplySubText2 drives the same five-step sequence for the second sub
 * text.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using global::System.ComponentModel;

namespace Tizen.TV.NUI
{
    partial class TextItem : Control
    {
        /// <summary>
        /// Update used space for certain TextItemStyle.
        /// </summary>
        private float UsedSpaceForStyle(TypeState state)
        {
            // The base is the main icon width plus its gap, added to the checkbox width plus its
            // gap. Each style branch below adds to this base.
            float widthUsed = 0.0f;

            /**
             * 1. Used by MainIcon
             */
            widthUsed = UsedSpaceByMainIcon(state) + UsedSpaceByCheckBox();

            TNLog.I("add UsedSpaceByMainIcon, widthUsed = " + widthUsed.ToString());

            // WhiteSingleline06 adds the trailing component and one sibling gap, and leaves
            // information icons out. Example: main icon 40 plus gap 20, no checkbox, switch width
            // 80, siblingGap 20 gives 160.
            if (state == TypeState.WhiteSingleline06)
            {
                /**
                 * 2. Used by siblingGap
                 */
                float siblingGap = 0.0f;

                if (textItemAttrs.siblingGap != null)
                {
                    siblingGap = (float)textItemAttrs.siblingGap;
                }

                // An explicit componentWidth replaces the size in the view attributes. Only when
                // it is null is the progress bar, switch or slider size looked up; any other
                // component type adds nothing here.
                if (componentWidth == null)
                {
                    /**
                     * width of the component
                     */
                    if (componentTypes == ComponentTypes.ProgressBar)
                    {
                        if (textItemAttrs.ProgressBarViewAttrs != null)
                        {
                            float progressbarWidth = 0.0f;
                            if (textItemAttrs.ProgressBarViewAttrs.Size != null)
                            {
                                progressbarWidth = textItemAttrs.ProgressBarViewAttrs.Size.Width;
                            }
                            widthUsed += progressbarWidth;
                            TNLog.I("ProgressBar width = " + progressbarWidth.ToString());
                        }
                    }
                    else if (componentTypes == ComponentTypes.Switch)
                    {
                        if (textItemAttrs.SwitchViewAttrs != null)
                        {
                            float switchWidth = 0.0f;
                            if (textItemAttrs.SwitchViewAttrs.Size != null)
                            {
                                switchWidth = textItemAttrs.SwitchViewAttrs.Size.Width;
                            }
                            widthUsed += switchWidth;
                            TNLog.I("Switch width = " + switchWidth.ToString());
                        }
                    }
                    else if (componentTypes == ComponentTypes.Slider)
                    {
                        if (textItemAttrs.SliderViewAttrs != null)
                        {
                            float sliderWidth = 0.0f;
                            if (textItemAttrs.SliderViewAttrs.Size != null)
                            {
                                sliderWidth = textItemAttrs.SliderViewAttrs.Size.Width;
                            }
                            widthUsed += sliderWidth;
                            TNLog.I("Slider width = " + sliderWidth.ToString());
                        }
                    }
                }
                else
                {
                    // An explicit componentWidth counts only while a component type is turned on,
                    // but the sibling gap below is still added either way.
                    if (componentTypes != ComponentTypes.ComponentTypesOff)
                    {
                        widthUsed += (float)componentWidth;
                        TNLog.I("componentWidth = " + componentWidth.ToString());
                    }
                }

                // The sibling gap is added in every WhiteSingleline06 case, even when no component
                // width was found or the component is off.
                widthUsed += siblingGap;
            }
            else
            {
                // Multi-line styles return early, so this method never adds information icons for
                // them. The only extra is a check icon width plus siblingGap for the
                // WhiteMultiline01 variants with a small main icon.
                if (state == TypeState.WhiteMultiline01
                    || state == TypeState.WhiteMultiline01_Expand
                    || state == TypeState.WhiteMultiline02
                    || state == TypeState.WhiteMultiline03)
                {
                    if ((state == TypeState.WhiteMultiline01
                        || state == TypeState.WhiteMultiline01_Expand)
                        && mainIconType == MainIconTypes.Small)
                    {
                        float checkIconWidth = 0.0f;
                        if (textItemAttrs.checkIconWidth != null)
                        {
                            checkIconWidth = (float)textItemAttrs.checkIconWidth;
                        }
                        float siblingGap = 0.0f;
                        if (textItemAttrs.siblingGap != null)
                        {
                            siblingGap = (float)textItemAttrs.siblingGap;
                        }
                        widthUsed += checkIconWidth + siblingGap;
                    }

                    return widthUsed;
                }
                /**
                 * 3. Used by informationIcon
                 */
                else
                {
                    // All other states add the information icon space. For states that match
                    // neither gap list in UsedSpaceByInformationIcon, only the icon widths are
                    // added.
                    widthUsed += UsedSpaceByInformationIcon(state);
                    TNLog.I("add UsedSpaceByInformationIcon, widthUsed = " + widthUsed.ToString());
                }
            }

            return widthUsed;
        }

        /// <summary>
        /// Update standard space of checkbox
        /// </summary>
        private float UsedSpaceByCheckBox()
        {
            // Returns the checkbox width plus one sibling gap only while a checkbox exists and the
            // item is editable, and 0 otherwise. A null textItemAttrs leaves both values at zero.
            // Example: gap 20 and width 48 give 68.
            float widthUsed = 0.0f;
            float siblingGap = 0.0f;
            if (textItemAttrs != null)
            {
                if (textItemAttrs.siblingGap != null)
                {
                    siblingGap = (float)textItemAttrs.siblingGap;
                }
            }
            /**
             * Width of checkbox
             */
            float checkBoxWidth = 0.0f;
            if (textItemAttrs != null)
            {
                if (textItemAttrs.CheckBoxViewAttrs != null)
                {
                    if (textItemAttrs.CheckBoxViewAttrs.Size != null)
                    {
                        checkBoxWidth = textItemAttrs.CheckBoxViewAttrs.Size.Width;
                    }
                }
            }

            // Both conditions are needed. A checkbox that exists on a non-editable item takes no
            // space.
            if (checkBox != null && isEditabled)
            {
                widthUsed = siblingGap + checkBoxWidth;
            }
            else
            {
                widthUsed = 0.0f;
            }

            return widthUsed;
        }

        /// <summary>
        /// Update standard space of main icon
        /// </summary>
        private float UsedSpaceByMainIcon(TypeState state)
        {
            float widthUsed = 0.0f;

            // WhiteSingleline01, 01_Expand, 03, 05, 06 and small-icon WhiteMultiline01 count the
            // icon only while isMainIconEnabled is true. WhiteSingleline02, 02_Expand, 04,
            // large-icon WhiteMultiline01, WhiteMultiline02 and WhiteMultiline03 count it
            // regardless. Every other state returns 0.
            if ((isMainIconEnabled
                && (state == TypeState.WhiteSingleline01
                || state == TypeState.WhiteSingleline01_Expand
                || state == TypeState.WhiteSingleline03
                || state == TypeState.WhiteSingleline05
                || state == TypeState.WhiteSingleline06
                || ((state == TypeState.WhiteMultiline01
                || state == TypeState.WhiteMultiline01_Expand)
                && mainIconType == MainIconTypes.Small)))
                || state == TypeState.WhiteSingleline02
                || state == TypeState.WhiteSingleline02_Expand
                || state == TypeState.WhiteSingleline04
                || ((state == TypeState.WhiteMultiline01
                || state == TypeState.WhiteMultiline01_Expand)
                && mainIconType == MainIconTypes.Large)
                || state == TypeState.WhiteMultiline02
                || state == TypeState.WhiteMultiline03)
            {
                float siblingGapAlt = 0.0f;

                // The large-icon multi-line layouts and WhiteMultiline02/03 use siblingGap2 after
                // the icon. All other counted states use siblingGap.
                if (((state == TypeState.WhiteMultiline01
                    || state == TypeState.WhiteMultiline01_Expand)
                    && mainIconType == MainIconTypes.Large)
                    || state == TypeState.WhiteMultiline02
                    || state == TypeState.WhiteMultiline03)
                {
                    if (textItemAttrs.siblingGap2 != null)
                    {
                        siblingGapAlt = (float)textItemAttrs.siblingGap2;
                    }
                }
                else
                {
                    if (textItemAttrs.siblingGap != null)
                    {
                        siblingGapAlt = (float)textItemAttrs.siblingGap;
                    }
                }

                /**
                 * Width of MainIcon
                 */
                if (mainIconSize != null)
                {
                    // mainIconSize takes precedence over MainIconAttrs.Size. Example: icon width
                    // 96 with siblingGap2 24 gives 120.
                    float mainIconWidth = mainIconSize.Width;
                    widthUsed = mainIconWidth + siblingGapAlt;

                    TNLog.I("mainIconSize != null, mainIconWidth = " + mainIconWidth.ToString() + ", siblingGap = " + siblingGapAlt.ToString() + ", usedSpace = " + widthUsed.ToString());
                }
                else
                {
                    // Falls back to the configured icon size. If neither size is set, the result
                    // stays 0 and the gap is not added either.
                    if (textItemAttrs.MainIconAttrs != null)
                    {
                        if (textItemAttrs.MainIconAttrs.Size != null)
                        {
                            float mainIconWidth = textItemAttrs.MainIconAttrs.Size.Width;
                            widthUsed = mainIconWidth + siblingGapAlt;

                            TNLog.I("MainIconAttrs != null, mainIconWidth = " + mainIconWidth.ToString() + ", siblingGap = " + siblingGapAlt.ToString() + ", usedSpace = " + widthUsed.ToString());
                        }
                    }
                }
            }

            return widthUsed;
        }

        /*
         * Update standard space of information icon
         */
        private float UsedSpaceByInformationIcon(TypeState state)
        {
            float widthUsed = 0.0f;

            // A null array or an empty array contributes no space.
            if (informationIconArray != null)
            {
                int iconArrayLength = informationIconArray.Length;

                TNLog.I("iconArrayLength = " + iconArrayLength.ToString() + ", state = " + state.ToString());

                if (iconArrayLength <= 0)
                {
                    return widthUsed;
                }

                float siblingGap = 0.0f;
                if (textItemAttrs.siblingGap != null)
                {
                    siblingGap = (float)textItemAttrs.siblingGap;
                }

                float informationGap = 0.0f;
                if (textItemAttrs.informationGap != null)
                {
                    informationGap = (float)textItemAttrs.informationGap;
                }

                if (state == TypeState.WhiteSingleline01
                    || state == TypeState.WhiteSingleline01_Expand
                    || state == TypeState.WhiteSingleline03)
                {
                    widthUsed += (iconArrayLength * informationGap);
                }
                else if (state == TypeState.WhiteSingleline02
                    || state == TypeState.WhiteSingleline02_Expand
                    || state == TypeState.WhiteSingleline04
                    || state == TypeState.WhiteSingleline05
                    || state == TypeState.WhiteMultiline01
                    || state == TypeState.WhiteMultiline01_Expand
                    || state == TypeState.WhiteMultiline02
                    || state == TypeState.WhiteMultiline03)
                {
                    widthUsed += (siblingGap + (iconArrayLength - 1) * informationGap);
                }

                TNLog.I("widthUsed = " + widthUsed.ToString());

                // IconAttributesArray is indexed by the position in informationIconArray, so it
                // needs at least as many entries; a shorter array throws IndexOutOfRangeException.
                // Entries with no size add nothing.
                for (int i = 0; i < iconArrayLength; i++)
                {
                    if (textItemAttrs.InformationIconAttrs != null)
                    {
                        if (textItemAttrs.InformationIconAttrs.IconAttributesArray != null)
                        {
                            if (textItemAttrs.InformationIconAttrs.IconAttributesArray[i] != null)
                            {
                                if (textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Size != null)
                                {
                                    float width = textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Size.Width;
                                    widthUsed += width;

                                    TNLog.I("i = " + i.ToString() + ", width = " + width.ToString() + ", usedSpace = " + widthUsed.ToString());
                                }
                            }
                        }
                    }
                }
            }

            return widthUsed;
        }

        /// <summary>
        /// Update position of the mainText.
        /// </summary>
        private void ApplyMainTextPosition()
        {
            // Without a main text view or its attributes, nothing is moved and mainTextPosX keeps
            // its previous value.
            if (mainText == null || textItemAttrs.MainTextAttrs == null)
            {
                return;
            }

            /**
             * 1. Get offset of position x.
             */
            float offsetX = 0.0f;
            TypeState typeState = StyleTypeState();

            TNLog.I("Apply MainText Position, typeState = " + typeState.ToString());

            // For UndefinedType the offset stays 0, so the main text keeps its configured
            // position.
            if (typeState != TypeState.UndefinedType)
            {
                // The checkbox term shifts the text right by siblingGap plus the checkbox width
                // whenever an editable item shows a checkbox.
                offsetX = MainIconWidthUsed(typeState) + UsedSpaceByCheckBox();
                TNLog.I("offsetX = " + offsetX.ToString());
            }

            /**
             * 2. Get original position of the mainText.
             */
            float posX = 0.0f;
            float posY = 0.0f;
            // Without a configured position, the text starts at (0, 0) before the offset is
            // applied.
            if (textItemAttrs.MainTextAttrs.Position != null)
            {
                posX = textItemAttrs.MainTextAttrs.Position.X;
                posY = textItemAttrs.MainTextAttrs.Position.Y;

                TNLog.I("MainTextAttrs.Position, x = " + posX.ToString() + ", y = " + posY.ToString());
            }

            /**
             * 3. Set updated position of the mainText.
             */
            posX += offsetX;
            // SubText1PosX reads this value for single-line styles. Example: configured x 24 plus
            // offset 68 stores 92.
            mainTextPosX = posX;

            TNLog.I("result Position, x = " + posX.ToString() + ", y = " + posY.ToString());

            mainText.Position = new Position(posX, posY, 0.0f);

            // The left-to-right position is set first, and RelayoutMainText runs after it for
            // right-to-left layouts.
            if (uiDirection == UIDirection.RTL)
            {
                RelayoutMainText();
            }
        }

        /**
         * SubText1
         */
        private void ApplySubText1()
        {
            // Without SubText1 attributes, the sub text is not initialized or updated at all.
            if (textItemAttrs.SubText1Attrs == null)
            {
                return;
            }

            InitializeSubText1();

            TNLog.I("Apply SubText1");

            // Size and content come before UpdateSubText1Scroll, which compares the text's natural
            // width with the width set here.
            ApplySubText1Size();
            ApplySubText1Position();
            ApplySubText1Content();
            ApplySubText1CommonAttrs();
            UpdateSubText1Scroll();
        }

        /// <summary>
        /// Set size of sub text.
        /// </summary>
        private void ApplySubText1Size()
        {
            // Returns without change if the view or its attributes are missing, so an earlier size
            // stays.
            if (subText1 == null || textItemAttrs.SubText1Attrs == null)
            {
                return;
            }

            TNLog.I("Apply SubText1 Size");

            float width = 0.0f;
            float height = 0.0f;
            // Starts from the configured size, or 0 by 0 when none is set. The style branches
            // below only change the width.
            if (textItemAttrs.SubText1Attrs.Size != null)
            {
                width = textItemAttrs.SubText1Attrs.Size.Width;
                height = textItemAttrs.SubText1Attrs.Size.Height;

                TNLog.I("SubText1Attrs.Size, width = " + width.ToString() + ", height = " + height.ToString());
            }

            float offsetWidth = 0.0f;

            TypeState typeState = StyleTypeState();
            if (typeState == TypeState.WhiteSingleline03
                || typeState == TypeState.WhiteSingleline04
                || typeState == TypeState.WhiteSingleline05
                )
            {
                offsetWidth = UsedSpaceForStyle(typeState);

                float ratio = 0.0f;
                if (mainTextOccupyRatio != null)
                {
                    ratio = (float)mainTextOccupyRatio;
                }
                else
                {
                    if (textItemAttrs.textAreaRatio != null)
                    {
                        ratio = (float)textItemAttrs.textAreaRatio;
                    }
                }

                TNLog.I("offsetWidth = " + offsetWidth.ToString() + ", ratio = " + ratio.ToString());

                width = (width - offsetWidth) * (1.0f - ratio);
            }
            else if (((typeState == TypeState.WhiteMultiline01
                || typeState == TypeState.WhiteMultiline01_Expand)
                && mainIconType == MainIconTypes.Large)
                || typeState == TypeState.WhiteMultiline02
                || typeState == TypeState.WhiteMultiline03)
            {
                // UsedSpaceForStyle2 adds main icon, checkbox and information icons without the
                // multi-line early return of UsedSpaceForStyle.
                offsetWidth = UsedSpaceForStyle2(typeState);

                TNLog.I("WhiteMultiline01 || WhiteMultiline01_Expand || WhiteMultiline02 || WhiteMultiline03, offsetWidth = " + offsetWidth.ToString());

                // WhiteMultiline01 variants and WhiteMultiline03 subtract the used space.
                // WhiteMultiline02 also scales by textAreaRatio, which defaults to 1. Example: 800
                // wide, 200 used, ratio 0.5 gives 300.
                if (typeState == TypeState.WhiteMultiline01
                    || typeState == TypeState.WhiteMultiline01_Expand
                    || typeState == TypeState.WhiteMultiline03)
                {
                    width -= offsetWidth;
                }
                else if (typeState == TypeState.WhiteMultiline02)
                {
                    float ratio = 1.0f;
                    if (textItemAttrs.textAreaRatio != null)
                    {
                        ratio = (float)textItemAttrs.textAreaRatio;
                    }
                    width = (width - offsetWidth) * ratio;
                }

                // subText1Width is stored only for these layouts; the other branches leave it
                // unchanged.
                subText1Width = width;
            }
            /**
                * Small type of MainIcon
                *  - not include the width of MainIcon
                */
            else if ((typeState == TypeState.WhiteMultiline01
                || typeState == TypeState.WhiteMultiline01_Expand)
                && mainIconType == MainIconTypes.Small)
            {
                // With a small main icon, only information icon and checkbox space are removed,
                // since the icon does not sit beside the sub text.
                width -= (UsedSpaceByInformationIcon(typeState) + UsedSpaceByCheckBox());
            }

            // The width and height are cast to int when applied, so fractions are dropped.
            // Example: 272.8 becomes 272.
            TNLog.I("result Size, width = " + width.ToString() + ", height = " + height.ToString());

            /**
             * Apply Changed Size
             */
            subText1.Size2D = new Size2D((int)width, (int)height);
        }

        /// <summary>
        /// Adds main icon, checkbox and information icon space for the state, and never adds a
        /// trailing component. Example: 120 + 0 + 80 gives 200.
        /// </summary>
        private float UsedSpaceForStyle2(TypeState state)
        {
            float widthUsed = 0.0f;

            /**
             * 1. Used by MainIcon
             */
            widthUsed = UsedSpaceByMainIcon(state);

            /**
             * 1.1 Used by checkbox
             */
            widthUsed += UsedSpaceByCheckBox();

            /**
             * 2. Used by informationIcon
             */
            widthUsed += UsedSpaceByInformationIcon(state);

            return widthUsed;
        }

        /// <summary>
        /// Apply x-position depend on typeState
        /// </summary>
        private void ApplySubText1Position()
        {
            if (subText1 == null || textItemAttrs.SubText1Attrs == null)
            {
                return;
            }

            TNLog.I("Apply SubText1 Position");

            // The configured position is the default, and the Y value is always kept from it.
            float posX = 0.0f;
            float posY = 0.0f;
            if (textItemAttrs.SubText1Attrs.Position != null)
            {
                posX = textItemAttrs.SubText1Attrs.Position.X;
                posY = textItemAttrs.SubText1Attrs.Position.Y;
            }

            TypeState typeState = StyleTypeState();
            // Only the listed styles recompute X and update subText1PosX. Every other state keeps
            // the configured X and leaves subText1PosX as it was.
            switch (typeState)
            {
                case TypeState.WhiteSingleline03:
                case TypeState.WhiteSingleline04:
                case TypeState.WhiteSingleline05:
                case TypeState.WhiteMultiline01:
                case TypeState.WhiteMultiline01_Expand:
                case TypeState.WhiteMultiline02:
                case TypeState.WhiteMultiline03:
                    posX = SubText1PosX(typeState);
                    subText1PosX = posX;
                    break;
            }

            TNLog.I("result Position, x = " + posX.ToString() + ", y = " + posY.ToString());

            subText1.Position = new Position(posX, posY, 0.0f);

            // In right-to-left layouts, RelayoutSubText1 runs after the left-to-right position is
            // set.
            if (uiDirection == UIDirection.RTL)
            {
                RelayoutSubText1();
            }
        }

        private float SubText1PosX(TypeState state)
        {
            float posX = 0.0f;

            // In single-line styles the sub text follows the main text. Example: mainTextPosX 92,
            // mainTextWidth 300 and gap 16 give 408.
            if (state == TypeState.WhiteSingleline03
                || state == TypeState.WhiteSingleline04
                || state == TypeState.WhiteSingleline05)
            {
                float mainSubTextGap = 0.0f;
                if (textItemAttrs.mainSubTextGap != null)
                {
                    mainSubTextGap = (float)textItemAttrs.mainSubTextGap;
                }
                posX = mainTextPosX + mainTextWidth + mainSubTextGap;
            }
            else if (state == TypeState.WhiteMultiline01
                    || state == TypeState.WhiteMultiline01_Expand
                    || state == TypeState.WhiteMultiline02
                    || state == TypeState.WhiteMultiline03)
            {
                // Large-icon layouts start after the parent gap, main icon, siblingGap2 and
                // checkbox space. Example: 24 + 96 + 24 + 0 gives 144.
                if (((state == TypeState.WhiteMultiline01
                    || state == TypeState.WhiteMultiline01_Expand)
                    && mainIconType == MainIconTypes.Large)
                    || state == TypeState.WhiteMultiline02
                    || state == TypeState.WhiteMultiline03)
                {
                    float parentGap = 0.0f;
                    if (textItemAttrs.parentGap != null)
                    {
                        parentGap = (float)textItemAttrs.parentGap;
                    }

                    float siblingGap2 = 0.0f;
                    if (textItemAttrs.siblingGap2 != null)
                    {
                        siblingGap2 = (float)textItemAttrs.siblingGap2;
                    }

                    float mainIconWidth = 0.0f;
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
                    posX = parentGap + mainIconWidth + siblingGap2 + UsedSpaceByCheckBox();
                }
                else if ((state == TypeState.WhiteMultiline01
                        || state == TypeState.WhiteMultiline01_Expand)
                        && mainIconType == MainIconTypes.Small)
                {
                    // With a small icon, the sub text starts after only the parent gap and any
                    // checkbox space.
                    float parentGap = 0.0f;
                    if (textItemAttrs.parentGap != null)
                    {
                        parentGap = (float)textItemAttrs.parentGap;
                    }
                    posX = parentGap + UsedSpaceByCheckBox();
                }
            }

            // States outside both groups return 0, but ApplySubText1Position calls this only for
            // the listed states.
            return posX;
        }

        /// <summary>
        /// Apply common attribute of subtext1
        /// </summary>
        private void ApplySubText1CommonAttrs()
        {
            // Alignment and background are applied first whichever path sets the remaining
            // attributes below.
            if (textItemAttrs.SubText1Attrs == null
                || subText1 == null)
            {
                return;
            }

            TNLog.I("Apply SubText1 FontStyle");

            if (textItemAttrs.SubText1Attrs.HorizontalAlignment != null)
            {
                HorizontalAlignment? hAlign = textItemAttrs.SubText1Attrs.HorizontalAlignment;

                TNLog.I("hAlign = " + hAlign.ToString());

                subText1.HorizontalAlignment = (HorizontalAlignment)hAlign;
            }

            if (textItemAttrs.SubText1Attrs.VerticalAlignment != null)
            {
                VerticalAlignment? vAlign = textItemAttrs.SubText1Attrs.VerticalAlignment;

                TNLog.I("VerticalAlign = " + vAlign.ToString());

                subText1.VerticalAlignment = (VerticalAlignment)vAlign;
            }

            if (textItemAttrs.SubText1Attrs.BackgroundColor != null)
            {
                float r = textItemAttrs.SubText1Attrs.BackgroundColor.R;
                float g = textItemAttrs.SubText1Attrs.BackgroundColor.G;
                float b = textItemAttrs.SubText1Attrs.BackgroundColor.B;
                float a = textItemAttrs.SubText1Attrs.BackgroundColor.A;

                TNLog.I("BackgroundColor, r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString());

                subText1.BackgroundColor = new Color(r, g, b, a);
            }

            // When a sub text style is set, ApplySubText1WithStyle is used instead of the generic
            // ApplyAttributes call.
            if (textItemAttrs.subText1Style != null)
            {
                ApplySubText1WithStyle();
            }
            else
            {
                ApplyAttributes(subText1, textItemAttrs.SubText1Attrs);
            }
        }

        /// <summary>
        /// Update SubText1 scroll status.
        /// </summary>
        private void UpdateSubText1Scroll()
        {
            // Nothing changes when sliding is disabled, so any earlier EnableAutoScroll value
            // stays.
            if (subText1 == null || isSubTextSlidingEnabled == false)
            {
                return;
            }

            bool enlargeState = false;
            bool highContrastState = false;
            if (textItemAttrs != null)
            {
                if (textItemAttrs.enlargeState != null)
                {
                    enlargeState = (bool)textItemAttrs.enlargeState;
                }

                if (textItemAttrs.highContrastState != null)
                {
                    highContrastState = (bool)textItemAttrs.highContrastState;
                }
            }

            /**
             * Disable scroll when high contrast enabled
             */
            if (enlargeState || highContrastState)
            {
                // Enlarge or high contrast mode turns scrolling off whatever the focus or text
                // length.
                subText1.EnableAutoScroll = false;
            }
            else
            {
                TNLog.I("subText1.Text = " + subText1.Text + ", isFocused = " + isFocused.ToString());

                /**
                 * Disable scroll when width is enough
                 */
                float naturalWidth = subText1.NaturalSize2D.Width;
                float settingWidth = subText1.SizeWidth;

                TNLog.I("naturalWidth = " + naturalWidth.ToString() + ", settingWidth = " + settingWidth.ToString());

                // Scrolling runs only while focused and only when the text is wider than its set
                // width; equal widths do not scroll. Example: natural 350 against 272 scrolls.
                if (isFocused)
                {
                    if (naturalWidth > settingWidth)
                    {
                        subText1.EnableAutoScroll = true;
                    }
                    else
                    {
                        subText1.EnableAutoScroll = false;
                    }
                }
                else
                {
                    subText1.EnableAutoScroll = false;
                }
            }
        }

        /// <summary>
        /// Update Text of the subText1
        /// </summary>
        private void ApplySubText1Content()
        {
            // subText1Content takes precedence over SubText1Attrs.Text. When both are null, the
            // current text is left as it is.
            if (subText1 == null)
            {
                return;
            }

            TNLog.I("Apply SubText1 content");

            if (subText1Content != null)
            {
                TNLog.I("subText1Content = " + subText1Content);

                subText1.Text = subText1Content;
            }
            else
            {
                if (textItemAttrs.SubText1Attrs != null)
                {
                    if (textItemAttrs.SubText1Attrs.Text != null)
                    {
                        string text = textItemAttrs.SubText1Attrs.Text;

                        TNLog.I("SubText1Attrs.Text = " + text);

                        subText1.Text = text;
                    }
                }
            }
        }

        /**
         * SubText2
         */
        private void ApplySubText2()
        {
            // Follows the same size, position, content, attributes and scroll order as
            // ApplySubText1, and is skipped when SubText2 attributes are missing.
            if (textItemAttrs.SubText2Attrs == null)
            {
                return;
            }

            InitializeSubText2();

            TNLog.I("Apply SubText2");

            ApplySubText2Size();
            ApplySubText2Position();
            ApplySubText2Content();
            ApplySubText2CommonAttrs();
            UpdateSubText2Scroll();
        }
    }
}
