using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;

namespace Tizen.TV.Prism.Source
{
    [Tizen.NUI.Xaml.XamlCompilationAttribute(Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class loading_L_Frame_CE0814FE : Layout
    {
        /// <summary>
        /// Frame layout whose children come from the XAML: a circle icon with a loading spinner
        /// centred over it.
        /// </summary>
        public loading_L_Frame_CE0814FE() : base(LayoutTypes.Frame)
        {
            // InitializeComponent must run first so the named XAML children exist before
            // properties and app logic touch them.
            InitializeComponent();
            SetProperties();
            InitializeAppLogic();

            // Layout is recalculated last, after every property has been set.
            UpdateLayout();
        }

        protected virtual void InitializeAppLogic()
        {

        }

        void SetProperties()
        {

        }

        protected override void Dispose(DisposeTypes type)
        {
            // Guard keeps a second Dispose call from releasing the XAML tree twice.
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                //Called by User
                //Release your own managed resources here.
                //You should release all of your own disposable objects here.
                ExitXaml();

            }

            //Release your own unmanaged resources here.
            //You should not access any managed member here except static instance.

            base.Dispose(type);
        }
    }
}
