using System.CodeDom.Compiler;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager {
	[Tizen.NUI.Xaml.XamlFilePath("res/layout/Main_List2_L_FlexH_CFA77D25.xaml")]
	[Tizen.NUI.Xaml.XamlCompilation(Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
	public partial class Main_List2_L_FlexH_CFA77D25 : Layout {
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout mMain_List2_L_FlexH_CFA77D25;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ListV _componentP_ListV_01_6FD0AC9B;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private object eXamlData;
		private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

		public Main_List2_L_FlexH_CFA77D25() : base(LayoutTypes.FlexH)
		{
			InitializeComponent();
			SetProperties();
			InitializeAppLogic();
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
			var rootLayout1 = _componentP_ListV_01_6FD0AC9B.GetElement("RootLayout") as Layout;
			if (rootLayout1 != null)
			{
				rootLayout1.LayoutParam.Align = Aligns.Center;
				rootLayout1.LayoutParam.Rearrange = RearrangeRules.On;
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
			if (Disposed)
			{
				// Do nothing if already Disposed
				return;
			}

			if (type == DisposeTypes.Explicit)
			{
				// Release your own managed resources.
				ExitXaml();
			}
			base.Dispose(type);
		}
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private string GetEXamlPath()
		{
			return null;
		}
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private void RemoveEventsInXaml()
		{
			___Info_Of_RemoveEvent___?.Call();
		}
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml()
		{
			RemoveEventsInXaml();
			this.DisposeXamlElements();
			eXamlData = null;
			mMain_List2_L_FlexH_CFA77D25 = null;
			_componentP_ListV_01_6FD0AC9B = null;
		}
		private void __InitComponentRuntime()
		{
			eXamlData = this.LoadFromEXamlByRelativePath<Main_List2_L_FlexH_CFA77D25>(GetEXamlPath());
			mMain_List2_L_FlexH_CFA77D25 = this.FindByName<Layout>("mMain_List2_L_FlexH_CFA77D25");
			_componentP_ListV_01_6FD0AC9B = this.FindByName<ListV>("_componentP_ListV_01_6FD0AC9B");
		}
		private sealed class ___Type___For___RemoveEvent___
		{
			public ___Type___For___RemoveEvent___()
			{
			}

			public void Call()
			{
			}
		}


	}
}
