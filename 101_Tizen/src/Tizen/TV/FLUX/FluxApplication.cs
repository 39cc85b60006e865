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
