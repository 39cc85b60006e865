/*
 * Static helpers that read and write ProgressBar values, label text, label color, layout
 * parameters and bar colors, reached through a lazily created singleton. Each helper does nothing
 * when its target is null. Getters then return 0, null or an empty string. The layout setters
 * write straight into the layout's LayoutParam.
 */
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using FluxColor = Tizen.NUI.Color;
using FluxVector4 = Tizen.NUI.Vector4;

namespace Tizen.TV.FLUX.Component
{
    internal class ProgressBarCommonUtility
    {
        /// <summary>
        /// Created on the first Instance access; Dispose clears it so the next access builds a new
        /// instance.
        /// </summary>
        private static ProgressBarCommonUtility instance = null;

        public static ProgressBarCommonUtility Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProgressBarCommonUtility();
                }

                return instance;
            }
        }

        public static void Dispose()
        {
            instance = null;
        }

        /// <summary>
        /// Maps "MinValue", "MaxValue" and "CurrentValue" to the matching property. Any other name
        /// logs a fatal message and returns 0, the same value a null progressBar gives, so callers
        /// cannot tell these cases apart.
        /// </summary>
        public int GetNumberValue(ProgressBar progressBar, string valueType)
        {
            int returnValue = 0;
            if (progressBar != null)
            {
                switch (valueType)
                {
                    case "MinValue":
                        returnValue = progressBar.MinValue;
                        break;
                    case "MaxValue":
                        returnValue = progressBar.MaxValue;
                        break;
                    case "CurrentValue":
                        returnValue = progressBar.CurrentValue;
                        break;
                    default:
                        FluxLogger.Fatal("wrong value type used : " + valueType);
                        break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Accepts the same three names as GetNumberValue; any other name logs a fatal message and
        /// sets nothing.
        /// </summary>
        public void SetNumberValue(ProgressBar progressBar, int value, string valueType)
        {
            if (progressBar != null)
            {
                switch (valueType)
                {
                    case "MinValue":
                        progressBar.MinValue = value;
                        break;
                    case "MaxValue":
                        progressBar.MaxValue = value;
                        break;
                    case "CurrentValue":
                        progressBar.CurrentValue = value;
                        break;
                    default:
                        FluxLogger.Fatal("wrong value type used : " + valueType);
                        break;
                }
            }
        }

        /// <summary>
        /// Setting text on a hidden textbox also shows it and its View parent, then re-runs the
        /// root layout so the label gets space. A visible textbox only receives the text.
        /// </summary>
        public void SetTextValue(TextBox textbox, string value, Layout RootLayout)
        {
            if (textbox != null)
            {
                textbox.Text = value;
                if (textbox.Visibility == false)
                {
                    textbox.Show();
                    if (textbox.GetParent() is View viewParent)
                        viewParent.Show();
                    RootLayout?.UpdateLayout();
                }
            }
        }

        public string GetLabelThemeTextColorChip(TextBox textObj)
        {
            if (textObj != null)
            {
                // Reads the color chip of the "TextColor" theme entry.
                return textObj.ThemeColor["TextColor"].ColorChip;
            }

            return string.Empty;
        }

        public void SetLabelThemeTextColorChip(TextBox textObj, string colorChip)
        {
            if (textObj != null)
            {
                textObj.ThemeColor["TextColor"].ColorChip = colorChip;
            }
        }

        /// <summary>
        /// Padding, item gap and alignment setters write into LayoutParam and ignore a null layout.
        /// </summary>
        internal void SetLayoutPadding(Layout layout, Padding padding)
        {
            if (layout != null)
            {
                layout.LayoutParam.Padding = padding;
            }
        }

        internal void SetLayoutItemGap(Layout layout, int itemGap)
        {
            if (layout != null)
            {
                layout.LayoutParam.ItemGap = itemGap;
            }
        }

        internal void SetLayoutAlignment(Layout layout, Aligns alignment)
        {
            if (layout != null)
            {
                layout.LayoutParam.Align = alignment;
            }
        }

        /// <summary>
        /// Keys the textbox reports as unchangeable are dropped from the caller's map before the
        /// remaining entries are applied, so the caller sees the trimmed map afterwards.
        /// </summary>
        internal void SetLabelProperty(TextBox textObj, Dictionary<string, object> propertMap)
        {
            if (textObj != null)
            {
                foreach (KeyValuePair<string, object> propertyPair in propertMap)
                {
                    if (!textObj.CanBeChanged(propertyPair.Key))
                    {
                        propertMap.Remove(propertyPair.Key);
                    }
                }

                textObj.SetProperty(propertMap);
            }
        }

        internal FluxColor GetLabelTextColor(TextBox textObj)
        {
            if (textObj != null)
            {
                return textObj.TextColor;
            }

            return null;
        }

        internal void SetLabelTextColor(TextBox textObj, FluxColor textColor)
        {
            if (textObj != null)
            {
                textObj.TextColor = textColor;
            }
        }

        /// <summary>
        /// The indicator and track color getters return null when the bar or that part is missing,
        /// and the matching setters then do nothing.
        /// </summary>
        internal FluxColor GetIndicatorColor(ProgressBar progressBar)
        {
            if (progressBar == null || progressBar.indicator == null)
            {
                return null;
            }

            return progressBar.indicator.BarColor;
        }

        internal void SetIndicatorColor(ProgressBar progressBar, FluxColor value)
        {
            if (progressBar == null || progressBar.indicator == null)
            {
                return;
            }

            progressBar.indicator.BarColor = value;
        }

        internal FluxColor GetTrackColor(ProgressBar progressBar)
        {
            if (progressBar == null || progressBar.track == null)
            {
                return null;

            }

            return progressBar.track.BarColor;
        }

        internal void SetTrackColor(ProgressBar progressBar, FluxColor value)
        {
            if (progressBar == null || progressBar.track == null)
            {
                return;
            }

            progressBar.track.BarColor = value;
        }
    }

}
