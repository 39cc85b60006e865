/*
 * Base popup preset: the constructor builds a centered frame root "1" holding a background image
 * "1-1" and a padded vertical info area "1-2". The info area holds a title "1-2-1" and a hidden
 * multi-line message "1-2-2". Subclasses set Custom and ButtonLayout and create buttons in
 * CreateButton, registering them with AddToPopupElementTree and keeping them in ButtonList.
 * DestroyButton removes one button by its 1-based number, and Destroy releases every listed button
 * before dropping the part references.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.Application;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// popup base preset class
    /// </summary>
    public class PopupPresetBase : PresetBase
    {
        internal TextBox Title;
        internal TextBox Message;
        internal Layout Custom;
        internal Layout ButtonLayout;
        internal ImageBox Background;

        /// <summary>
        /// button list
        /// </summary>
        public List<ButtonBasicText> ButtonList { get; set; } = new List<ButtonBasicText>();
        /// <summary>
        /// constructor of popup preset base
        /// </summary>
        public PopupPresetBase()
        {
            Initialize();
        }

        internal virtual void CreateButton(int index)
        {
        }

        void Initialize()
        {
            Layout popupRootLayout = new Layout(LayoutTypes.Frame);
            popupRootLayout.LayoutParam.Align = Aligns.Center;
            popupRootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            popupRootLayout.ParentOrigin = ParentOrigin.Center;
            popupRootLayout.PivotPoint = PivotPoint.Center;
            // With PositionUsesPivotPoint set, the center pivot on the center parent origin keeps
            // the popup centered in its parent.
            popupRootLayout.PositionUsesPivotPoint = true;
            AddToElementTree("1", popupRootLayout, "RootLayout");

            Background = new ImageBox();
            Background.ResourceUrl = ResourceUtility.GetCommonResourcePath("i_img_popup_bg.9.webp");
            // The image loads synchronously, so the background is in place when the popup first
            // appears.
            Background.SynchronousLoading = true;
            AddToElementTree("1-1", Background, "BackgroundImage");

            Title = new TextBox("C_TextBoxSingleLine_01")
            {
                VerticalAlign = VerticalAlignment.Center,
                HorizontalAlign = HorizontalAlignment.Center,
                ThemeTextColorChip = "CC_Basic1100",
                PointSize = Constant.T36,
                TextWeight = "QuavilorOneUI_700",
                IsTextEnlarge = false,
                OverflowOption = 5,
                UnitPadding = new Extents(0, 0, 0, 2),
                UnitSizeWidth = 109,
                UnitSizeHeight = 9
            };
            Title.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            Title.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            AddToElementTree("1-2-1", Title, "Title");
            // The message starts hidden, with its height held between 18 and 78 units.
            Message = new TextBox("C_TextBoxMultiLine_01")
            {
                Name = "1-2-2",
                VerticalAlign = VerticalAlignment.Center,
                HorizontalAlign = HorizontalAlignment.Begin,
                ThemeTextColorChip = "CC_Basic180",
                PointSize = Constant.T28,
                TextWeight = "QuavilorOneUI_500",
                IsTextEnlarge = false,
                OverflowOption = 3,
                AutoHorizontalAlignmentEnabled = true,
                UnitSizeWidth = 109,
                UnitSizeHeight = 18,
                MinimumUnitSize = new UnitSize(0, 18),
                MaximumUnitSize = new UnitSize(240, 78)
            };
            Message.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            Message.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            Message.Hide();
            AddToElementTree("1-2-2", Message, "Message");

            Layout infoArea = new Layout(LayoutTypes.FlexV);
            Padding infoAreaPadding = new Padding() { Left = 6, Right = 6, Top = 5, Bottom = 7 };
            infoArea.LayoutParam.Padding = infoAreaPadding;
            infoArea.LayoutParam.ItemGap = 3;
            infoArea.LayoutParam.Align = Aligns.Center;
            infoArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            AddToElementTree("1-2", infoArea, "FlexV");
            // The info area is registered under two names, FlexV and InfoArea.
            AddToElementTree("1-2", infoArea, "InfoArea");
        }

        internal override void Destroy()
        {
            // Each listed button is destroyed before the list is cleared, so ButtonList is null
            // after Destroy.
            if (ButtonList != null)
            {
                // Remove custom button List
                for (int i = 0; i < ButtonList.Count; i++)
                {
                    ButtonBasicText button = ButtonList[i];
                    DestroyUtility.DestroyView(ref button);
                }
                ButtonList.Clear();
                ButtonList = null;
            }
            Title = null;
            Message = null;
            Custom = null;
            ButtonLayout = null;
            Background = null;
            base.Destroy();
        }

        /// <summary>
        /// index is 1-based: DestroyButton(2) removes ButtonList[1] and the element named Button2.
        /// Later buttons move down one slot in ButtonList, while their element names keep their
        /// numbers.
        /// </summary>
        internal void DestroyButton(int index)
        {
            if (ButtonList.Count >= index)
            {
                ButtonList.RemoveAt(index - 1);
            }
            string elementName_Button = "Button" + index.ToString();
            // The name and tree entries are removed whenever the name is mapped, even when no view
            // is stored under that tree index.
            if (ElementName.TryGetValue(elementName_Button, out var tree_IndexButton))
            {
                if (elements.TryGetValue(tree_IndexButton, out var buttonView))
                {
                    DestroyUtility.DestroyView(ref buttonView);
                }

                elements.Remove(tree_IndexButton);
                ElementName.Remove(elementName_Button);
            }
        }

        /// <summary>
        /// A null elementName falls back to treeIndex, so ("1-2-4-1", button) registers the name
        /// "1-2-4-1". Existing entries under the same name or index are overwritten, and a non-null
        /// button's Name is set to its tree index.
        /// </summary>
        internal void AddToPopupElementTree(string treeIndex, ButtonBasicText element, string elementName = null)
        {
            if (elementName == null)
            {
                elementName = treeIndex;
            }
            ElementName[elementName] = treeIndex;
            elements[treeIndex] = element;
            if (element != null)
            {
                element.Name = treeIndex;
            }
        }
    }
}
