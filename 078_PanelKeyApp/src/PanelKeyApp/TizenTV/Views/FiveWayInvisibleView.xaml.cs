/*
 * Root overlay view on the window's default layer. Its content is built from XAML in the
 * constructor and released through ExitXaml when the view is disposed explicitly.
 */
using System.Runtime.CompilerServices;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace PanelKeyApp.TizenTV.Views
{
    [global::Tizen.NUI.Xaml.XamlFilePath("Views/FiveWayInvisibleView.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class FiveWayInvisibleView : RootLayout
    {
        public FiveWayInvisibleView() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, false)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns early if the view is already disposed, so teardown runs only once. Any
        /// non-explicit disposal skips ExitXaml and goes straight to the base.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
                return;

            if (type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }

            base.Dispose(type);
        }
    }
}
