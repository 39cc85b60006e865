using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The application base of the TV's UI apps: a NUI application whose window is opaque or
    /// transparent as the app asks.
    /// </summary>
    public class TVUIApplication : NUIApplication
    {
        public TVUIApplication() : this(WindowMode.Opaque)
        {
        }

        public TVUIApplication(WindowMode windowMode) : base("", windowMode)
        {
        }

        public TVUIApplication(string styleSheet, WindowMode windowMode) : base(styleSheet, windowMode)
        {
        }
    }
}
