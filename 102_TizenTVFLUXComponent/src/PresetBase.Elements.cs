using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The elements the presets make most often: a text box and a plate.
    /// </summary>
    public partial class PresetBase
    {
        /// <summary>
        /// A text box of the text preset, coloured by the colour chip ("CC_...") or colour preset
        /// ("CP_..."), at the point size and alignment.
        /// </summary>
        internal TextBox CreateTextBox(string textBoxPreset, string textColor, int pointSize, HorizontalAlignment alignment)
        {
            TextBox textBox = new TextBox(textBoxPreset);
            if (textColor != null && textColor.StartsWith("CC_"))
            {
                textBox.ThemeTextColorChip = textColor;
            }
            else
            {
                textBox.ThemeTextColorPreset = textColor;
            }
            textBox.PointSize = pointSize;
            textBox.HorizontalAlign = alignment;
            return textBox;
        }

        /// <summary>
        /// A plate of the type ("Rect", "RoundRect", "Round"), its corners rounded by the shader
        /// when asked.
        /// </summary>
        internal UIPlate CreateUIPlate(string plateType, bool shaderRoundCorner)
        {
            return new UIPlate(plateType == "Rect" ? "I_UIPlate" : "I_UIPlate" + plateType, shaderRoundCorner);
        }

        /// <summary>
        /// Adds the element to the element at its parent tree index, unless it is there already.
        /// </summary>
        internal void AddToParent(View view)
        {
            foreach (var element in elements)
            {
                if (element.Value == view)
                {
                    AddToParentIndex(element.Key, view);
                    return;
                }
            }
        }
    }
}
