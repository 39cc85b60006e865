using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Five
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuidanceForPanelButtonsUI : RootLayout
    {
        /// <summary>
        /// GuidanceForPanelButtonsUI
        /// </summary>
        public GuidanceForPanelButtonsUI(Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
        {
            // Builds the XAML view tree first; SetProperties and InitializeAppLogic run after it,
            // so they can reach the named layouts and text boxes.
            InitializeComponent();
            SetProperties();
            // Virtual hook called from the base constructor, so a subclass override runs before
            // its own constructor body and field initializers.
            InitializeAppLogic();
            UpdateLayout();;
        }
        
        protected virtual void InitializeAppLogic()
        {
        }
        
        private void SetProperties()
        {
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }
            // ExitXaml runs only on explicit disposal; finalizer-driven disposal skips it and goes
            // straight to the base.
            if (type == DisposeTypes.Explicit)
            {   //Called by User
                //Release your own managed resources here.
                //You should release all of your own disposable objects here.
                ExitXaml();
            }
            //Release your own unmanaged resources here.
            //You should not access any managed member here except static instance.
            //because the execution order of Finalizes is non-deterministic.
            //Call Dispose on your base class.
            base.Dispose(type);
        }
    }
}
