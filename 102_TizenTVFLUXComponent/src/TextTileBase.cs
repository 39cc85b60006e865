using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The base of the text tiles (single, double and triple line): a component built from a
    /// TextTilePreset (main image, main text, sub texts, check box, progress bar). It owns the
    /// main text and what all tiles share; the subclasses name their own sub text tables per line.
    /// </summary>
    public class TextTileBase : Component
    {
        private TextTilePreset textTilePreset;
        private readonly SelectionTypes selectionType;
        private readonly bool enableUIPlate;
        private bool uiPlateShadowEnabled = true;

        public TextTileBase(string preset, bool enableUIPlate = true, SelectionTypes selectionType = SelectionTypes.None) : base(preset)
        {
            textTilePreset = Preset as TextTilePreset;
            this.selectionType = selectionType;
            this.enableUIPlate = enableUIPlate;
        }

        /// <summary>
        /// The main image's url; setting one shows the image.
        /// </summary>
        public string MainImageResourceURL
        {
            get => textTilePreset?.MainImage?.ResourceUrl;
            set
            {
                if (textTilePreset?.MainImage != null)
                {
                    textTilePreset.MainImage.ResourceUrl = value;
                    textTilePreset.MainImage.Show();
                    UpdateLayoutWithoutSize();
                }
            }
        }

        public bool ImageBoxVisibility
        {
            get => textTilePreset?.MainImage?.Visibility ?? false;
            set
            {
                if (textTilePreset?.MainImage != null)
                {
                    if (value)
                    {
                        textTilePreset.MainImage.Show();
                    }
                    else
                    {
                        textTilePreset.MainImage.Hide();
                    }
                    UpdateLayoutWithoutSize();
                }
            }
        }

        /// <summary>
        /// Whether the focused plate of a tile made with one casts its shadows.
        /// </summary>
        public bool UIPlateShadowEnabled
        {
            get => uiPlateShadowEnabled;
            set
            {
                uiPlateShadowEnabled = value;
                if (enableUIPlate && commonUIplate != null)
                {
                    commonUIplate.UpdateStatePropertyInternal(StateUtility.Focused, "Shadow1Visible", value);
                    commonUIplate.UpdateStatePropertyInternal(StateUtility.Focused, "Shadow2Visible", value);
                }
            }
        }

        /// <summary>
        /// Gives the main text and the sub texts the one colour preset.
        /// </summary>
        public void ChangeTextColorPreset(string textColorPreset)
        {
            ChangeTextColorPreset(textColorPreset, textColorPreset);
        }

        /// <summary>
        /// The text of the preset's main text, null without one.
        /// </summary>
        internal string MainTextBase
        {
            get => textTilePreset?.MainText?.Text;
            set
            {
                if (textTilePreset?.MainText != null)
                {
                    textTilePreset.MainText.Text = value;
                }
            }
        }

        public bool CheckBoxVisibility
        {
            get => (textTilePreset?.GetElement(textTilePreset.CHECKBOX) as View)?.Visibility ?? false;
            set
            {
                if (textTilePreset == null)
                {
                    return;
                }
                // Hiding does not make a check box that was never made; showing makes it.
                View checkBox = value ? textTilePreset.CheckBox : textTilePreset.GetElement(textTilePreset.CHECKBOX);
                if (value)
                {
                    checkBox?.Show();
                }
                else
                {
                    checkBox?.Hide();
                }
                UpdateLayoutWithoutSize();
            }
        }

        public bool ProgressBarVisibility
        {
            get => (textTilePreset?.GetElement(textTilePreset.PROGRESSBAR) as View)?.Visibility ?? false;
            set
            {
                if (textTilePreset == null)
                {
                    return;
                }
                View progressBar = value ? textTilePreset.ProgressBar : textTilePreset.GetElement(textTilePreset.PROGRESSBAR);
                if (value)
                {
                    progressBar?.Show();
                }
                else
                {
                    progressBar?.Hide();
                }
                UpdateLayoutWithoutSize();
            }
        }

        public int ProgressBarMinValue
        {
            get => textTilePreset.ProgressBar.MinValue;
            set => textTilePreset.ProgressBar.MinValue = value;
        }

        public int ProgressBarMaxValue
        {
            get => textTilePreset.ProgressBar.MaxValue;
            set => textTilePreset.ProgressBar.MaxValue = value;
        }

        public int ProgressBarCurrentValue
        {
            get => textTilePreset.ProgressBar.CurrentValue;
            set => textTilePreset.ProgressBar.CurrentValue = value;
        }

        public Padding InfoAreaPadding
        {
            set
            {
                if (textTilePreset?.InfoArea != null)
                {
                    textTilePreset.InfoArea.LayoutParam.Padding = value;
                    UpdateLayoutWithoutSize();
                }
            }
        }

        public int InfoAreaItemGap
        {
            set
            {
                if (textTilePreset?.InfoArea != null)
                {
                    textTilePreset.InfoArea.LayoutParam.ItemGap = value;
                    UpdateLayoutWithoutSize();
                }
            }
        }

        public Aligns InfoAreaAlignment
        {
            set
            {
                if (textTilePreset?.InfoArea != null)
                {
                    textTilePreset.InfoArea.LayoutParam.Align = value;
                    UpdateLayoutWithoutSize();
                }
            }
        }

        /// <summary>
        /// Keys the main image refuses are dropped from the given map before the rest is applied.
        /// </summary>
        public Dictionary<string, object> MainImagePropertyMap
        {
            set
            {
                if (value != null && textTilePreset?.MainImage != null)
                {
                    SetChangeableProperty(textTilePreset.MainImage, value);
                }
            }
        }

        public Dictionary<string, object> MainTextPropertyMap
        {
            set
            {
                if (value != null && textTilePreset?.MainText != null)
                {
                    SetChangeableProperty(textTilePreset.MainText, value);
                }
            }
        }

        public HorizontalAlignment MainTextHorizontalAlignment
        {
            get => textTilePreset?.MainText?.HorizontalAlign ?? HorizontalAlignment.Begin;
            set
            {
                if (textTilePreset?.MainText != null)
                {
                    textTilePreset.MainText.HorizontalAlign = value;
                }
            }
        }

        public int MainTextUnitSizeHeight
        {
            set
            {
                if (textTilePreset?.MainText != null)
                {
                    textTilePreset.MainText.UnitSizeHeight = value;
                    UpdateLayoutWithoutSize();
                }
            }
        }

        /// <summary>
        /// The height of SubText1 and of every sub text made so far.
        /// </summary>
        public int SubTextUnitSizeHeight
        {
            set
            {
                if (textTilePreset?.SubText1 != null)
                {
                    textTilePreset.SubText1.UnitSizeHeight = value;
                }
                for (int line = 1; line <= 2; line++)
                {
                    Dictionary<int, TextBox> subTexts = GetCreatedSubTexts(line);
                    if (subTexts == null)
                    {
                        continue;
                    }
                    foreach (TextBox subText in subTexts.Values)
                    {
                        if (subText != null)
                        {
                            subText.UnitSizeHeight = value;
                        }
                    }
                }
                UpdateLayoutWithoutSize();
            }
        }

        internal virtual void ChangeTextColorPreset(string mainTextColorPreset, string subTextColorPreset)
        {
            if (textTilePreset?.MainText != null)
            {
                textTilePreset.MainText.ThemeTextColorPreset = mainTextColorPreset;
            }
            if (textTilePreset?.SubText1 != null)
            {
                textTilePreset.SubText1.ThemeTextColorPreset = subTextColorPreset;
            }
        }

        /// <summary>
        /// The sub texts made so far on the line, by their place on it (1 = SubText1).
        /// </summary>
        internal virtual Dictionary<int, TextBox> GetCreatedSubTexts(int lineIndex) => null;

        /// <summary>
        /// For each number of shown sub texts on the line, their weights in order.
        /// </summary>
        internal virtual Dictionary<int, List<int>> GetSubTextWeights(int lineIndex) => null;

        /// <summary>
        /// For each number of shown sub texts on the line, their alignments in order.
        /// </summary>
        internal virtual Dictionary<int, List<HorizontalAlignment>> GetSubTextHorizontalAlignment(int lineIndex) => null;

        /// <summary>
        /// The main info area takes the width the selection, image and component area leave: the
        /// main text's row gives the main text what its other shown texts don't take.
        /// </summary>
        internal void UpdateUIForMainInfoAreaWidthReserved()
        {
            Layout mainTextLayout = textTilePreset?.MainTextLayout;
            TextBox mainText = textTilePreset?.MainText;
            if (mainTextLayout == null || mainText == null || mainText.GetParent() != mainTextLayout)
            {
                return;
            }
            float reserved = 0;
            for (uint i = 0; i < mainTextLayout.ChildCount; i++)
            {
                View child = mainTextLayout.GetChildAt(i);
                if (child != null && child != mainText && child.Visibility)
                {
                    reserved += child.SizeWidth + mainTextLayout.LayoutParam.ItemGap;
                }
            }
            if (mainTextLayout.SizeWidth > reserved)
            {
                mainText.SizeWidth = mainTextLayout.SizeWidth - reserved;
            }
        }

        /// <summary>
        /// A sub text is shown while it has text. The shown sub texts of its line share the line by
        /// the weights (and alignments) given for their number; the line's layout is hidden when
        /// none is shown. Then the tile is laid out again at its size.
        /// </summary>
        internal void UpdateLayoutAfterSubTextVisibilityChanged(Layout subTextLayout, TextBox subText, int subTextIndex, int lineIndex)
        {
            if (subText != null)
            {
                if (string.IsNullOrEmpty(subText.Text))
                {
                    subText.Hide();
                }
                else
                {
                    subText.Show();
                }
            }

            Dictionary<int, TextBox> subTexts = GetCreatedSubTexts(lineIndex);
            List<TextBox> shown = new List<TextBox>();
            if (subTexts != null)
            {
                List<int> places = new List<int>(subTexts.Keys);
                places.Sort();
                foreach (int place in places)
                {
                    TextBox text = subTexts[place];
                    if (text != null && text.Visibility)
                    {
                        shown.Add(text);
                    }
                }
            }

            List<int> weights = null;
            GetSubTextWeights(lineIndex)?.TryGetValue(shown.Count, out weights);
            List<HorizontalAlignment> alignments = null;
            GetSubTextHorizontalAlignment(lineIndex)?.TryGetValue(shown.Count, out alignments);
            for (int i = 0; i < shown.Count; i++)
            {
                if (weights != null && i < weights.Count)
                {
                    shown[i].LayoutParam.Weight = weights[i];
                }
                if (alignments != null && i < alignments.Count)
                {
                    shown[i].HorizontalAlign = alignments[i];
                }
            }

            if (subTextLayout != null)
            {
                if (shown.Count > 0)
                {
                    subTextLayout.Show();
                }
                else
                {
                    subTextLayout.Hide();
                }
            }
            UpdateLayoutWithoutSize();
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            base.Dispose(type);
            textTilePreset = null;
        }

        internal static void SetChangeableProperty(Component component, Dictionary<string, object> map)
        {
            foreach (string key in new List<string>(map.Keys))
            {
                if (!component.CanBeChanged(key))
                {
                    map.Remove(key);
                }
            }
            component.SetProperty(map);
        }
    }
}
