/*
 * Builds a linear layout from its markup resource and exposes the loaded elements through public
 * fields: two Layouts, a TextBox and two ButtonBasicText. Construction loads the markup, fills the
 * fields by name, then runs fixed setup steps. Explicit disposal detaches events, disposes the
 * loaded elements and clears the fields before the base Layout is disposed.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;
using System.ComponentModel;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.NUI.EXaml;
namespace Tizen.TV.Prism.CH_List {
	[global::Tizen.NUI.Xaml.XamlFilePath("res/layout/Add_channels_L_FlexV_5F52E707.xaml"), global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
	public partial class Add_channels_L_FlexV_5F52E707 : Tizen.TV.FLUX.Component.Layout {
		/// <summary>
		/// Set from the element of this exact name in __InitComponentRuntime; this field and the
		/// next four are null before that lookup and again after ExitXaml.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout mAdd_channels_L_FlexV_5F52E707;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxMultiLine_01_99143306;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _buttonsL_FlexV_15CDDFA7;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_4804E9D9;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_EDD2801B;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] private object eXamlData;
		/// <summary>
		/// InitializeAppLogic is virtual and runs inside this constructor, so a subclass override
		/// executes before the subclass's own constructor body; UpdateLayout runs last.
		/// </summary>
		public Add_channels_L_FlexV_5F52E707 () : base(LayoutTypes.Linear){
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
		/// The Disposed check turns a repeated call into a no-op; only an Explicit dispose runs
		/// ExitXaml, while base.Dispose runs for every type.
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
		/// Always returns null, and that null is the path passed to the loader in
		/// __InitComponentRuntime.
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
		___Info_Of_RemoveEvent___?.Call();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml(){
			// Events are detached before DisposeXamlElements, while the elements still exist;
			// clearing the fields afterwards drops the references to the disposed elements.
			RemoveEventsInXaml();
			this.DisposeXamlElements();
			eXamlData = null;
			mAdd_channels_L_FlexV_5F52E707 = null;
			_componentC_TextBoxMultiLine_01_99143306 = null;
			_buttonsL_FlexV_15CDDFA7 = null;
			_componentC_ButtonBasicText_01_4804E9D9 = null;
			_componentC_ButtonBasicText_01_EDD2801B = null;

		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Generated code.")]
		private void __InitComponentRuntime(){
			eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_List.Add_channels_L_FlexV_5F52E707>(this,GetEXamlPath());
			// Each lookup key is a string literal equal to the field name, so renaming the field
			// leaves the key unchanged.
			mAdd_channels_L_FlexV_5F52E707 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mAdd_channels_L_FlexV_5F52E707");
			_componentC_TextBoxMultiLine_01_99143306 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxMultiLine_01_99143306");
			_buttonsL_FlexV_15CDDFA7 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_buttonsL_FlexV_15CDDFA7");
			_componentC_ButtonBasicText_01_4804E9D9 = this.FindByName<global::Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_4804E9D9");
			_componentC_ButtonBasicText_01_EDD2801B = this.FindByName<global::Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_EDD2801B");
		}
	
	}
}
