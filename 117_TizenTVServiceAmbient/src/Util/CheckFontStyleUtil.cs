using System;
using Tizen.NUI;

namespace Tizen.TV.Service.Ambient.Util
{
    internal class CheckFontStyleUtil
    {

        /// <summary>
        /// HSL  hue , saturation , lightness struct  
        /// </summary>
        struct HSL
        {
            private int _h;
            private float _s;
            private float _l;

            public HSL(int h, float s, float l)
            {
                _h = h;
                _s = s;
                _l = l;
            }
            public int H
            {
                get { return _h; }
                set { _h = value; }
            }
            public float S
            {
                get { return _s; }
                set { _s = value; }
            }
            public float L
            {
                get { return _l; }
                set { _l = value; }
            }
            public bool Equals(HSL hsl)
            {
                return (this.H == hsl.H) && (this.S == hsl.S) && (this.L == hsl.L);
            }
        }

        /// <summary>
        /// Convert RGB(red, green, blue) to HSL (hue, saturation, lightness)
        /// </summary>
        /// <param name="rgb">NUI.Color.Rgb</param>
        /// <returns>HSL (hue, saturation, lightness)</returns>
        private static HSL RGBToHSL(Color rgb)
        {
            HSL hsl = new HSL();

            float r, g, b;
            r = rgb.R;
            g = rgb.G;
            b = rgb.B;
            SerialLog.E("[" + r.ToString() + "," + g.ToString() + "," + b.ToString() + "]");

            float cmin = Math.Min(Math.Min(r, g), b);
            float cmax = Math.Max(Math.Max(r, g), b);
            float diff = cmax - cmin;

            // Lightness is the midpoint of the largest and smallest channel, e.g. (1.0, 0.6, 0.2)
            // gives L = 0.6.
            hsl.L = (cmax + cmin) / 2;

            // Grey input (all channels equal) has no hue or saturation and would otherwise divide
            // by zero.
            if (diff == 0)
            {
                hsl.H = 0;
                hsl.S = 0;
            }
            else
            {
                // Example: for (1.0, 0.6, 0.2), L = 0.6, so S = 0.8 / (2 - 1.2) = 1.0.
                hsl.S = (hsl.L <= 0.5) ? diff / (cmax + cmin) : diff / (2 - cmax - cmin);

                float _hue;
                // Hue is in turns (0 to 1) and is wrapped back into that range below; for (1.0,
                // 0.6, 0.2), (0.6 - 0.2) / 6 / 0.8 ≈ 0.083, which gives H = 30 degrees.
                if (r == cmax) _hue = (g - b) / 6 / diff;
                else if (g == cmax) _hue = ((float)1 / 3) + (b - r) / 6 / diff;
                else _hue = ((float)2 / 3) + (r - g) / 6 / diff;
                if (_hue < 0) _hue++;
                if (_hue > 1) _hue--;

                hsl.H = (int)(_hue * 360);
            }
            return hsl;
        }

        /// <summary>
        /// Get color check by hsl  
        /// </summary>
        /// <param name="bgimagePath">BG background image path </param>
        /// <returns>return EFontStyle </returns>
        internal static EFontStyle GetFontStyle(string bgimagePath)
        {
            // White is the default and is also returned when the image cannot be read.
            EFontStyle retColor = EFontStyle.E_WHITE_FONT;

            //get rgb from image
            try
            {
                Color imageRGB = Tizen.TV.NUI.ImageColorPicker.Instance.GetImageColorPick(bgimagePath);
                var hsl = RGBToHSL(imageRGB);
                SerialLog.E("L : " + hsl.L.ToString() + " S : " + hsl.S.ToString() + " H : " + hsl.H.ToString());
                // Only lightness decides the result: truncated to a whole percent, values of 61
                // and above give black text, so L = 0.6 still gives white.
                if ((int)(hsl.L * 100) > 60)
                {
                    retColor = EFontStyle.E_BLACK_FONT;
                }
            }
            catch (Exception event_exception)
            {
                SerialLog.E("BG Image file Error : " + event_exception.ToString());
            }
            SerialLog.E(" Font Style : " + retColor.ToString());
            return retColor;
        }

        /// <summary>
        /// Converts the message receive from font style change request message to EFontStyle 
        /// If string parameter is not an EFontStyle then EFontStyle.E_BLACK_FONT is returned.
        /// </summary>
        /// <param name="stringColor">String color from message </param>
        /// <returns>return EFontStyle </returns>
        internal static EFontStyle ConverFontStyle(string stringColor)
        {
            // Any string other than "Black" or "White", null included, gives black.
            EFontStyle retColor = EFontStyle.E_BLACK_FONT;
            if (stringColor == "Black")
            {
                retColor = EFontStyle.E_BLACK_FONT;
            }
            else if (stringColor == "White")
            {
                retColor = EFontStyle.E_WHITE_FONT;
            }
            return retColor;
        }

    } // end of CheckFontStyleUtil

} // end of namespace
