/*
 * Builds the attributes for tab headers. It starts from a default set with the header size,
 * transparent colours, a focus highlight background and an offset icon for every tab state. It
 * then applies high-contrast colours, then text attributes from FontStyle for each state, chosen
 * by the style name. An unknown style returns null, but only after the defaults are built. The
 * singleton is created on first read.
 */
using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    internal class TabStyle : Style
    {
        private static TabStyle instance = null;
        public static TabStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TabStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// The base header is 358 by 80. The highlight and text boxes add 14 and 20, giving 372 by
        /// 100, and because they are centred they reach 7 past each side and 10 past the top and
        /// bottom.
        /// </summary>
        private static readonly int tabItemNormalWidth = 358;
        private static readonly int tabItemNormalHeight = 80;

        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // Default Attribute
            Tab.Attributes attributes = new Tab.Attributes()
            {
                HeaderSize = new Size2D(tabItemNormalWidth, tabItemNormalHeight),
                HeaderColor = new Color(0, 0, 0, 0),
                HeaderSelectedColor = new Color(0, 0, 0, 0.15f),
            };

            // Every state up to StateAll, Normal included, gets the same nine-patch highlight
            // image, centred and fixed at 372 by 100.
            for (int i = 0; i < (int)Tab.States.StateAll; i++)
            {
                ImageAttributes attribute = new ImageAttributes()
                {
                    Size = new Size(tabItemNormalWidth + 14, tabItemNormalHeight + 20, 0),
                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    AnchorPoint = PivotPoint.Center,
                    ResourceURL = ResourceUtility.GetCommonResourcePath("/highlight/r_highlight_bg_focus.9.png"),
                    WidthResizePolicy = ResizePolicyType.Fixed,
                    HeightResizePolicy = ResizePolicyType.Fixed,
                };
                attributes.HeaderBackgroundAttrs[i] = attribute;
            }

            // The icon's centre sits at 15% of the width and 25% of the height from the top-left:
            // 358 × 0.15 = 53.7 and 80 × 0.25 = 20.
            for (int i = 0; i < (int)Tab.States.StateAll; i++)
            {
                ImageAttributes attribute = new ImageAttributes()
                {
                    AnchorPoint = PivotPoint.Center,
                    ParentOrigin = ParentOrigin.TopLeft,
                    Position = new Position(tabItemNormalWidth * 0.15f, tabItemNormalHeight * 0.25f, 0),
                };
                attributes.HeaderIconAttrs[i] = attribute;
            }

            // High contrast darkens the headers. Normal alpha goes from 0 to 0.3, and the selected
            // header goes from 0.15 to fully opaque black.
            if (highContrastState)
            {
                attributes.HeaderColor = new Color(0, 0, 0, 0.3f);
                attributes.HeaderSelectedColor = new Color(0, 0, 0, 1f);
            }

            switch (style)
            {
                // Text
                case "C_Tab_White":
                    // For any given i, at most one of the Focused and Selected checks can match.
                    // Each state therefore gets the Normal, Focused or Selected colour chip of the
                    // black-text title style, and every other state keeps Normal.
                    for (int i = 0; i < (int)Tab.States.StateAll; i++)
                    {
                        TextAttributes attribute = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                        if (i == (int)Tab.States.Focused)
                        {
                            attribute = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                        }
                        if (i == (int)Tab.States.Selected)
                        {
                            attribute = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Selected", enlargeState, enlargeType, highContrastState);
                        }
                        // FontStyle creates a new object on each call, so these layout changes
                        // affect only this state's entry. Fill-to-parent resizing is set alongside
                        // the explicit 372 by 100 size.
                        attribute.Size = new Size(tabItemNormalWidth + 14, tabItemNormalHeight + 20, 0);
                        attribute.PositionUsesAnchorPoint = true;
                        attribute.ParentOrigin = ParentOrigin.Center;
                        attribute.AnchorPoint = PivotPoint.Center;
                        attribute.WidthResizePolicy = ResizePolicyType.FillToParent;
                        attribute.HeightResizePolicy = ResizePolicyType.FillToParent;
                        attribute.HorizontalAlignment = HorizontalAlignment.Center;
                        attribute.VerticalAlignment = VerticalAlignment.Center;
                        attributes.HeaderTextAttrs[i] = attribute;
                    }
                    break;

                case "C_Tab_Black":
                    for (int i = 0; i < (int)Tab.States.StateAll; i++)
                    {
                        // The black tab uses white text for every state except Focused, which
                        // takes the black-text Focused chip. Selected gets no chip of its own here
                        // and stays at the white Normal one.
                        TextAttributes attribute = FontStyle.GetAttribute("R_WHITETEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                        if (i == (int)Tab.States.Focused)
                        {
                            attribute = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                        }
                        attribute.Size = new Size(tabItemNormalWidth + 14, tabItemNormalHeight + 20, 0);
                        attribute.PositionUsesAnchorPoint = true;
                        attribute.ParentOrigin = ParentOrigin.Center;
                        attribute.AnchorPoint = PivotPoint.Center;
                        attribute.WidthResizePolicy = ResizePolicyType.FillToParent;
                        attribute.HeightResizePolicy = ResizePolicyType.FillToParent;
                        attribute.HorizontalAlignment = HorizontalAlignment.Center;
                        attribute.VerticalAlignment = VerticalAlignment.Center;
                        attributes.HeaderTextAttrs[i] = attribute;
                    }
                    break;
                default:
                    return null;
            }

            return attributes;
        }

        private TabStyle()
        {
        }
    }
}
