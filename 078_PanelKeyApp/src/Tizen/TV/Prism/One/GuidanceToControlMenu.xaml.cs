/*
 * Root layout built from compiled XAML: the constructor loads the markup, applies properties, runs
 * the overridable app-logic step, then lays out.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Prism.One
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuidanceToControlMenu : RootLayout
    {
        public GuidanceToControlMenu(Layer parent, LayoutTypes type = LayoutTypes.FlexH, bool enableDefaultBackground = true) : base(parent, type, enableDefaultBackground)
        {
            // Markup loads first, so an override of InitializeAppLogic sees it.
            InitializeComponent();
            SetProperties();
            InitializeAppLogic();
            UpdateLayout();
        }

        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A repeated Dispose returns here, so ExitXaml is not reached twice.
            if (Disposed)
                return;

            if (type == DisposeTypes.Explicit)
            {
                // Only explicit disposal releases the markup; other dispose types go straight to
                // the base.
                ExitXaml();
            }
            base.Dispose(type);
        }
    }

}
