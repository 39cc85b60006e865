/*
 * Builds a layout from compiled XAML, then runs property setup, an overridable app-logic hook and
 * a layout update, in that order, while it is being constructed; explicit disposal also calls
 * ExitXaml.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Prism.Five
{
    [Tizen.NUI.Xaml.XamlCompilationAttribute(Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]public partial class GuidanceForPanelButtonsSource : global::Tizen.TV.FLUX.Component.RootLayout
    {
        public GuidanceForPanelButtonsSource(Tizen.NUI.Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
        {
            InitializeComponent();

            SetProperties();
            // Because this is a virtual call from the constructor, an override runs before the
            // body of any subclass constructor.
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
            // A repeated Dispose call returns here and does nothing.
            if (Disposed)
            {
                return;
            }
            // ExitXaml runs only for explicit disposal, not for implicit disposal.
            if (type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }
            base.Dispose(type);
        }
    }
}
