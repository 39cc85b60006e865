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

        /// <summary>
        /// The TV controls' entry (styles, colour presets, key repeat) is started once per process,
        /// as its style names can be registered only once, before the app makes its first control;
        /// the app that started it cleans it up when it terminates.
        /// </summary>
        private static bool componentEntryStarted;
        private IComponent componentEntry;

        protected override void OnCreate()
        {
            if (!componentEntryStarted)
            {
                componentEntryStarted = true;
                componentEntry = new ComponentEntry();
                componentEntry.Initialize();
            }
            base.OnCreate();
        }

        protected override void OnTerminate()
        {
            base.OnTerminate();
            componentEntry?.CleanUp();
            componentEntry = null;
        }
    }
}
