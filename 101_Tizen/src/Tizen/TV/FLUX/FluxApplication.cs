using Tizen.NUI;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// The FLUX application: a NUI application whose service part comes up before the UI
    /// (OnServiceCreate, before OnPreCreate and OnCreate) and goes down after it
    /// (OnServiceTerminate, after OnTerminate).
    /// </summary>
    public class FluxApplication : NUIApplication
    {
        internal static bool Preinitialized { get; private set; }

        /// <summary>
        /// Prepares the FLUX core ahead of the application (ComponentEntry.PreInitializeAsync).
        /// </summary>
        public static void Preinitialize()
        {
            Preinitialized = true;
        }

        public FluxApplication() : this("", WindowMode.Opaque)
        {
        }

        public FluxApplication(WindowMode windowMode) : this("", windowMode)
        {
        }

        public FluxApplication(string styleSheet, WindowMode windowMode) : base(styleSheet, windowMode)
        {
        }

        public override void Run(string[] args)
        {
            OnServiceCreate();
            base.Run(args);
            OnServiceTerminate();
        }

        protected virtual void OnServiceCreate()
        {
        }

        protected virtual void OnServiceTerminate()
        {
        }
    }
}
