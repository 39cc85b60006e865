/*
 * Creates a linear layout whose child elements are loaded from its markup resource and kept in
 * public fields: two Layouts, a TextBox and two ButtonBasicText. The constructor loads and binds
 * those fields before the setup hooks run. An explicit Dispose undoes this by detaching events,
 * disposing the elements and nulling every field, then disposing the base.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;
using System.ComponentModel;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.NUI.EXaml;
namespace Tizen.TV.Prism.CH_List {
	[global::Tizen.NUI.Xaml.XamlFilePath("res/layout/Add_channels_L_FlexV_F5C011A8.xaml"), global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
	public partial class Add_channels_L_FlexV_F5C011A8 : Tizen.TV.FLUX.Component.Layout {
		/// <summary>
		/// Filled by the name lookup in __InitComponentRuntime; like the four fields after it, it
		/// reads null before loading and after ExitXaml.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout mAdd_channels_L_FlexV_F5C011A8;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxMultiLine_01_BEAFADBE;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _buttonsL_FlexV_DCD4A03C;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_9E66AE32;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_A290B121;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] private object eXamlData;
		/// <summary>
		/// The overridable InitializeAppLogic is called here, before any subclass constructor body
		/// has run, and UpdateLayout follows all the other steps.
		/// </summary>
		public Add_channels_L_FlexV_F5C011A8 () : base(LayoutTypes.Linear){
		InitializeComponent();
		SetProperties();
		InitializeAppLogic();
		UpdateLayout();
		}
		protected virtual void InitializeAppLogic () {
		}
		private void SetProperties () {
		}

		/// <summary>
		/// Returns early when already disposed; a DisposeTypes value other than Explicit skips
		/// ExitXaml and goes straight to base.Dispose.
		/// </summary>
		protected override void Dispose (DisposeTypes type) {
			if (Disposed) {
				return;
			}
			if (type == DisposeTypes.Explicit) {
				ExitXaml();
			}
			base.Dispose(type);
		}

		/// <summary>
		/// Returns null in every case; __InitComponentRuntime passes this result as the resource
		/// path.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]private string GetEXamlPath(){
			return null ;}
		private sealed class ___Type___For___RemoveEvent___ {
			public void Call()
			{
			}
		}
		private  ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]private void RemoveEventsInXaml(){
		// The null-conditional operator skips Call while the field is null.
		___Info_Of_RemoveEvent___?.Call();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml(){
			// Detaching events comes first so it acts on live elements; only after
			// DisposeXamlElements are eXamlData and the element fields set to null.
			RemoveEventsInXaml();
			this.DisposeXamlElements();
			eXamlData = null;
			mAdd_channels_L_FlexV_F5C011A8 = null;
			_componentC_TextBoxMultiLine_01_BEAFADBE = null;
			_buttonsL_FlexV_DCD4A03C = null;
			_componentC_ButtonBasicText_01_9E66AE32 = null;
			_componentC_ButtonBasicText_01_A290B121 = null;

		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Generated code.")]
		private void __InitComponentRuntime(){
			eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_List.Add_channels_L_FlexV_F5C011A8>(this,GetEXamlPath());
			// Lookup keys are string literals matching the field names, so a rename has to change
			// both.
			mAdd_channels_L_FlexV_F5C011A8 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mAdd_channels_L_FlexV_F5C011A8");
			_componentC_TextBoxMultiLine_01_BEAFADBE = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxMultiLine_01_BEAFADBE");
			_buttonsL_FlexV_DCD4A03C = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_buttonsL_FlexV_DCD4A03C");
			_componentC_ButtonBasicText_01_9E66AE32 = this.FindByName<global::Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_9E66AE32");
			_componentC_ButtonBasicText_01_A290B121 = this.FindByName<global::Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_A290B121");
		}
	
	}
}
