using System;
using System.Runtime.CompilerServices;
using Tizen.Multimedia;
using Tizen.TV.NUI.VideoWindowControl;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The TV's video window control of a player's display: where on the screen, and in which window,
    /// the player's video is shown (one control per display settings).
    /// </summary>
    public static class PlayerDisplaySettingsExtensions
    {
        private static readonly ConditionalWeakTable<PlayerDisplaySettings, DisplayWindowControl> controls = new ConditionalWeakTable<PlayerDisplaySettings, DisplayWindowControl>();

        public static IVideoWindowControl GetVideoWindowControl(this PlayerDisplaySettings settings) => controls.GetValue(settings, _ => new DisplayWindowControl());

        private class DisplayWindowControl : IVideoWindowControl
        {
            public (int X, int Y, int Width, int Height) DisplayArea { get; private set; }

            public IntPtr WindowHandle { get; private set; }

            public void SetDisplayArea(int x, int y, int width, int height) => DisplayArea = (x, y, width, height);

            public void SetEcoreWindowHandle(IntPtr handle) => WindowHandle = handle;
        }
    }
}
