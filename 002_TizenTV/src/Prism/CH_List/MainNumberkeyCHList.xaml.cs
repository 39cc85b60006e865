/*
 * Builds a channel-list root layout from its compiled XAML markup. The constructor loads the
 * markup, applies properties, runs the app-logic hook and then lays out the view. Disposal
 * releases the XAML resources before the base class cleans up.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Binding.Internals;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
namespace Tizen.TV.Prism.CH_List
{
	[XamlFilePathAttribute("res/layout/MainNumberkeyCHList.xaml")]
	[XamlCompilationAttribute(XamlCompilationOptions.Compile)]
	public partial class MainNumberkeyCHList : global::Tizen.TV.FLUX.Component.RootLayout
	{
		public MainNumberkeyCHList(Tizen.NUI.Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
		{
			this.InitializeComponent();
			SetProperties();
			// Runs after the markup is loaded, so an override can use its views, but before any
			// subclass constructor body.
			InitializeAppLogic();
			this.UpdateLayout();
		}

		protected virtual void InitializeAppLogic()
		{
		}

		private void SetProperties()
		{
		}

		protected override void Dispose(DisposeTypes type)
		{
			// Makes repeated Dispose calls do nothing.
			if (Disposed)
			{
				return;
			}

			// XAML resources are released only on explicit disposal, not on other dispose types.
			if(type == DisposeTypes.Explicit)
			{
				//Called by User

				// Release XAML Resources
				ExitXaml();
			}

			// Call Base class Dispose().
			base.Dispose(type);
		}
	}
}
