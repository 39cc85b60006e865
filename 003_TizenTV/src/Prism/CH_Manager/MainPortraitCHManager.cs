using Tizen.Applications;
using Tizen.NUI;

using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager
{
    [Tizen.NUI.Xaml.XamlFilePath("res/layout/MainPortraitCHManager.xaml")]
    [Tizen.NUI.Xaml.XamlCompilation(Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class MainPortraitCHManager : RootLayout
    {
        public MainPortraitCHManager(Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent,type,enableDefaultBackground)
        {
            // Builds the XAML elements first; SetProperties reads the list fields, so calling it
            // earlier would dereference fields that are still null.
            InitializeComponent();
            SetProperties();
            InitializeAppLogic();
            // Re-runs layout after the manual property changes so they take effect at
            // construction.
            this.UpdateLayout();
        }

        /// <summary>
        /// Implement the necessary Logic code for application, where need to be initialized before called.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }

        /// <summary>
        /// This function used to set individual properties of the Components manually which are created in C# side.
        /// </summary>
        private void SetProperties()
        {
            // Each list may not expose a "RootLayout" element; the as-cast and null check skip
            // that list instead of throwing.
            var rootLayout1 = _componentP_ListV_01_6E745AF7.GetElement("RootLayout") as Layout;
            if (rootLayout1 != null)
            {
                rootLayout1.LayoutParam.Align = Aligns.Center;
                // Rearranges the list content so items stack from the top rather than being
                // centred.
                rootLayout1.LayoutParam.Rearrange = RearrangeRules.On;
            }
            var rootLayout2 = _componentP_ListV_01_FA6015E8.GetElement("RootLayout") as Layout;
            if (rootLayout2 != null)
            {
                rootLayout2.LayoutParam.Align = Aligns.Center;
                rootLayout2.LayoutParam.Rearrange = RearrangeRules.On;
            }
        }

        /// <summary>
        /// Dispose all of components.
        /// </summary>
        /// <remarks>
        /// Only in this function, EXamlExtensions.DisposeXamlElements(this) can be called.
        /// Please dont call this in other place cause CA.
        /// </remarks>
        /// <param name="type"></param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call returns early, so ExitXaml never runs twice.
            if (Disposed)
            {
                // Do nothing if already Disposed
                return;
            }

            // Only an explicit dispose releases the XAML elements; other dispose types go straight
            // to the base.
            if (type == DisposeTypes.Explicit)
            {
                // Release your own managed resources.
                ExitXaml();
            }
            base.Dispose(type);
        }
    }
}
