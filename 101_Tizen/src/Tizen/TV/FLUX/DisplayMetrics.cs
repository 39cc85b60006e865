using System;
using Tizen.NUI;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// FLUX's grid: the screen is 240 units wide (135 high on a 16:9 screen), so a unit is PPU pixels
    /// (8 on a 1920-pixel window). ScaleFactor is the window's width against 1920.
    /// </summary>
    public class DisplayMetrics
    {
        public class ScaleFactorChangedEventArgs : EventArgs
        {
            public float ScaleFactor { get; set; }
        }

        public const int ScreenUnitWidth = 240;

        private const float BaseWidth = 1920f;

        private static DisplayMetrics instance;

        private float scaleFactor;

        private DisplayMetrics()
        {
            scaleFactor = Window.Instance.WindowSize.Width / BaseWidth;
            Window.Instance.Resized += (s, e) =>
            {
                float changed = e.WindowSize.Width / BaseWidth;
                if (changed != scaleFactor)
                {
                    scaleFactor = changed;
                    ScaleFactorChanged?.Invoke(this, new ScaleFactorChangedEventArgs { ScaleFactor = changed });
                }
            };
        }

        public static DisplayMetrics Instance => instance ?? (instance = new DisplayMetrics());

        public event EventHandler<ScaleFactorChangedEventArgs> ScaleFactorChanged;

        public float ScaleFactor { get => scaleFactor; set => scaleFactor = value; }

        /// <summary>
        /// Pixels per unit.
        /// </summary>
        public float PPU => BaseWidth / ScreenUnitWidth * scaleFactor;

        public int UnitToPixel(int unit) => (int)Math.Round(unit * PPU);

        public int UnitToPixel(float unit) => (int)Math.Round(unit * PPU);

        /// <summary>
        /// Whole units (rounded down).
        /// </summary>
        public int PixelToUnit(int pixel) => (int)Math.Floor(pixel / PPU);

        public int PixelToUnit(float pixel) => (int)Math.Floor(pixel / PPU);
    }
}
