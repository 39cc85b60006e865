/*
 * Builds a Layout from its compiled XAML, runs the property and app-logic hooks in that order,
 * then lays it out; an explicit Dispose also exits the XAML first.
 */
using Tizen.NUI.Xaml;

namespace Tizen.TV.Prism.CH_List
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class no_channel_L_FlexV_7714C5F6 : Tizen.TV.FLUX.Component.Layout
	{
		public no_channel_L_FlexV_7714C5F6() : base(default(Tizen.TV.FLUX.Component.LayoutTypes))
		{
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

		protected override void Dispose(Tizen.NUI.DisposeTypes type)
		{
			// An already-disposed object returns here without calling ExitXaml again.
			if (Disposed)
			{
				return;
			}

			if (type == Tizen.NUI.DisposeTypes.Explicit)
			{
				ExitXaml();
			}

			base.Dispose(type);
		}
	}
}
