/*
 * Builds a XAML-compiled root layout, runs its setup hooks in a fixed order, and releases its XAML
 * only on explicit disposal.
 */
using Tizen.NUI;
using Tizen.NUI.Xaml;
using RootLayout = Tizen.TV.FLUX.Component.RootLayout;
using LayoutTypes = Tizen.TV.FLUX.Component.LayoutTypes;


namespace Tizen.TV.Prism.Five
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GuidanceForPanelButtonsSourcePC : RootLayout

	{
		public GuidanceForPanelButtonsSourcePC (Layer parent, LayoutTypes type, bool enableDefaultBackground) : base (parent, type, enableDefaultBackground)
		{
			InitializeComponent ();
			SetProperties ();
			// Being virtual, a subclass override runs here, before that subclass's constructor
			// body.
			InitializeAppLogic ();
			this.UpdateLayout ();

		}
		protected virtual void InitializeAppLogic()
		{
		}

		private void SetProperties ()
		{
		}

		protected override void Dispose(DisposeTypes type)
		{
			// Repeat calls return early, skipping ExitXaml and base disposal.
			if (Disposed)
			{
				return;
			}

			if (type == DisposeTypes.Explicit)
			{
				ExitXaml();
			}
			base.Dispose(type);
		}
	}
}
