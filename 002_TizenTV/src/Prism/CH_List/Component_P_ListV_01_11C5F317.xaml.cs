/*
 * Builds a list view from its markup resource, passing the string P_ListV_01 to the ListV base
 * constructor, and keeps the loaded list in a public field. Explicit disposal detaches events,
 * disposes the loaded elements, and clears that field and the loader result before the base list
 * is disposed.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;
using System.ComponentModel;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.NUI.EXaml;
namespace Tizen.TV.Prism.CH_List {
	[global::Tizen.NUI.Xaml.XamlFilePath("res/layout/Component_P_ListV_01_11C5F317.xaml"), global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
	public partial class Component_P_ListV_01_11C5F317 : Tizen.TV.FLUX.Component.ListV {
		/// <summary>
		/// Null until the name lookup in __InitComponentRuntime, and null again after ExitXaml.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ListV mComponent_P_ListV_01_11C5F317;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] private object eXamlData;
		/// <summary>
		/// InitializeAppLogic is a virtual hook run inside this constructor, so a subclass override
		/// runs before the subclass constructor body; UpdateLayout runs after it.
		/// </summary>
		public Component_P_ListV_01_11C5F317 () : base("P_ListV_01"){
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
		/// A repeated call returns at once; only Explicit disposal runs ExitXaml before
		/// base.Dispose.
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
			// Events are detached while the elements still exist, then the elements are disposed
			// and the references cleared.
			RemoveEventsInXaml();
			this.DisposeXamlElements();
			eXamlData = null;
			mComponent_P_ListV_01_11C5F317 = null;

		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Generated code.")]
		private void __InitComponentRuntime(){
			eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_List.Component_P_ListV_01_11C5F317>(this,GetEXamlPath());
			mComponent_P_ListV_01_11C5F317 = this.FindByName<global::Tizen.TV.FLUX.Component.ListV>("mComponent_P_ListV_01_11C5F317");
		}
	
	}
}
