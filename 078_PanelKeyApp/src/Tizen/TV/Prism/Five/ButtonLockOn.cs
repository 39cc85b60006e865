/*
 * Builds a compiled-markup root layout whose constructor loads the markup, runs an overridable
 * logic hook, then lays itself out; disposal releases the markup only when explicit.
 */
namespace Tizen.TV.Prism.Five
{
	[global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
	public partial class ButtonLockOn : global::Tizen.TV.FLUX.Component.RootLayout
	{
		public ButtonLockOn (Tizen.NUI.Layer parent, Tizen.TV.FLUX.Component.LayoutTypes type, bool enableDefaultBackground) : base (parent, type, enableDefaultBackground)
		{
			this.InitializeComponent ();
			SetProperties ();
			// Runs after markup loading, so an override sees the built elements.
			this.InitializeAppLogic ();

			this.UpdateLayout ();
		}

		protected virtual void InitializeAppLogic ()
		{
		}

		private void SetProperties ()
		{
		}

		protected override void Dispose (global::Tizen.NUI.DisposeTypes type)
		{
			if (Disposed)
			{
				return;
			}

			// Implicit disposal skips ExitXaml and goes straight to the base cleanup.
			if (type == global::Tizen.NUI.DisposeTypes.Explicit)
			{
				ExitXaml ();
			}

			base.Dispose (type);
		}
	}
}
