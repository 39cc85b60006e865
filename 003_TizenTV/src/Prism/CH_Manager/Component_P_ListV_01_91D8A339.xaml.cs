using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW;
using Tizen.NUI.Xaml;
using Tizen.NUI.EXaml;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;


namespace Tizen.TV.Prism.CH_Manager
{
    [global::Tizen.NUI.Xaml.XamlFilePathAttribute("res/layout/Component_P_ListV_01_91D8A339.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilationAttribute(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class Component_P_ListV_01_91D8A339 : global::Tizen.TV.FLUX.Component.ListV
    {
        [System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ListV mComponent_P_ListV_01_91D8A339;
        [System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        public Component_P_ListV_01_91D8A339 () : base ("P_ListV_01" ) {
			InitializeComponent();
			SetProperties();
			InitializeAppLogic();
			this.UpdateLayout();
		}
		protected virtual void InitializeAppLogic() {
        }

		private void SetProperties() {

		}

		protected override void Dispose(Tizen.NUI.DisposeTypes type)
		{
			if (Disposed)
				return;

			if (type == Tizen.NUI.DisposeTypes.Explicit)
			{
				ExitXaml();
			}
			base.Dispose(type);
		}
		[System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            return null;
        }
        [System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            ___Info_Of_RemoveEvent___?.Call();
        }
        [System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;
            mComponent_P_ListV_01_91D8A339 = null;
        }
        private void __InitComponentRuntime()
        {
            eXamlData = this.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_Manager.Component_P_ListV_01_91D8A339>(GetEXamlPath());
            mComponent_P_ListV_01_91D8A339 = this.FindByName<global::Tizen.TV.FLUX.Component.ListV>("mComponent_P_ListV_01_91D8A339");
        }
        private global::Tizen.TV.Prism.CH_Manager.Component_P_ListV_01_91D8A339.___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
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
