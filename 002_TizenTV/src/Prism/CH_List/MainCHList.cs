using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Tizen.NUI.EXaml;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Prism.CH_List
{
    [XamlFilePath("res/layout/MainCHList.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainCHList : RootLayout
    {
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.RootLayout mMainCHList;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _layout11L_FlexH_F9B68E11;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_41B03E4B;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _baseLayoutL_FlexV_DC79055D;
#pragma warning restore CS0169, CS0618

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_5F56C2C1;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_1D3FFF8B;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.ButtonDropDown _componentC_ButtonDropdown_01_400B9194;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.ButtonBasicIcon _componentC_ButtonBasicIcon_01_4985D61E;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_3AC2AE89;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_B35EA650;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_555F4641;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_09D20942;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.ListV _componentP_ListV_01_1872EEAB;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_045AD34E;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_D211876F;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_8095DB62;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_8273339C;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.ListV _componentP_ListV_01_084DAFDE;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_93FB559F;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_6C8635E6;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_8BE3F6B0;
#pragma warning restore CS0169, CS0618

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _baseLayoutL_FlexV_1CDD5059;
#pragma warning restore CS0169, CS0618

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.FLUX.Component.Layout _mainList1L_Frame_AF0BAE28;
#pragma warning restore CS0169, CS0618
        
        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
#pragma warning disable CS0169, CS0618
        public global::Tizen.TV.Prism.CH_List.Component_P_ListV_01_11C5F317 ListV_1;
#pragma warning restore CS0169, CS0618

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;

        public MainCHList(Tizen.NUI.Layer parent, Tizen.TV.FLUX.Component.LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
        {
           this.InitializeComponent();
           this.SetProperties();
           this.InitializeAppLogic();
           UpdateLayout();
        }

        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
         	var layout_1872EEAB = _componentP_ListV_01_1872EEAB.GetElement("RootLayout") as Layout;
            if (layout_1872EEAB != null)
            {
                layout_1872EEAB.LayoutParam.Align = Aligns.TopCenter;
                layout_1872EEAB.LayoutParam.Rearrange = RearrangeRules.On;
            }
         	var layout_084DAFDE = _componentP_ListV_01_084DAFDE.GetElement("RootLayout") as Layout;
            if (layout_084DAFDE != null)
            {
                layout_084DAFDE.LayoutParam.Align = Aligns.TopCenter;
                layout_084DAFDE.LayoutParam.Rearrange = RearrangeRules.On;
            }
        }
        
        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
                return;

            if (type == DisposeTypes.Explicit)
            {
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
            this.___Info_Of_RemoveEvent___?.Call();
        }

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private sealed class ___Type___For___RemoveEvent___
        {
            public void Call()
            {
            }
        }
        private MainCHList.___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            this.RemoveEventsInXaml();
            this.DisposeXamlElements();
            this.eXamlData = null;
            this.mMainCHList = null;
            this._layout11L_FlexH_F9B68E11 = null;
            this._componentL_FlexH_41B03E4B = null;
            this._baseLayoutL_FlexV_DC79055D = null;
            this._componentL_Frame_5F56C2C1 = null;
            this._componentL_FlexH_1D3FFF8B = null;
            this._componentC_ButtonDropdown_01_400B9194 = null;
            this._componentC_ButtonBasicIcon_01_4985D61E = null;
            this._componentL_Frame_3AC2AE89 = null;
            this._componentL_FlexH_B35EA650 = null;
            this._componentC_TextBoxSingleLine_01_555F4641 = null;
            this._componentL_Frame_09D20942 = null;
            this._componentP_ListV_01_1872EEAB = null;
            this._componentL_Frame_045AD34E = null;
            this._componentL_FlexH_D211876F = null;
            this._componentC_TextBoxSingleLine_01_8095DB62 = null;
            this._componentL_Frame_8273339C = null;
            this._componentP_ListV_01_084DAFDE = null;
            this._componentL_Frame_93FB559F = null;
            this._componentL_FlexH_6C8635E6 = null;
            this._componentC_ButtonBasicText_01_8BE3F6B0 = null;
            this._baseLayoutL_FlexV_1CDD5059 = null;
            this._mainList1L_Frame_AF0BAE28 = null;
            this.ListV_1 = null;
        }
        
        private void __InitComponentRuntime()
        {
            
            this.eXamlData = this.LoadFromEXamlByRelativePath<MainCHList>(GetEXamlPath());
            this.mMainCHList = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.RootLayout>(this, "mMainCHList");
            this._layout11L_FlexH_F9B68E11 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_layout11L_FlexH_F9B68E11");
            this._componentL_FlexH_41B03E4B = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_FlexH_41B03E4B");
            this._baseLayoutL_FlexV_DC79055D = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_baseLayoutL_FlexV_DC79055D");
            this._componentL_Frame_5F56C2C1 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_Frame_5F56C2C1");
            this._componentL_FlexH_1D3FFF8B = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_FlexH_1D3FFF8B");
            this._componentC_ButtonDropdown_01_400B9194 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.ButtonDropDown>(this, "_componentC_ButtonDropdown_01_400B9194");
            this._componentC_ButtonBasicIcon_01_4985D61E = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.ButtonBasicIcon>(this, "_componentC_ButtonBasicIcon_01_4985D61E");
            this._componentL_Frame_3AC2AE89 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_Frame_3AC2AE89");
            this._componentL_FlexH_B35EA650 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_FlexH_B35EA650");
            this._componentC_TextBoxSingleLine_01_555F4641 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.TextBox>(this, "_componentC_TextBoxSingleLine_01_555F4641");
            this._componentL_Frame_09D20942 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_Frame_09D20942");
            this._componentP_ListV_01_1872EEAB = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.ListV>(this, "_componentP_ListV_01_1872EEAB");
            this._componentL_Frame_045AD34E = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_Frame_045AD34E");
            this._componentL_FlexH_D211876F = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_FlexH_D211876F");
            this._componentC_TextBoxSingleLine_01_8095DB62 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.TextBox>(this, "_componentC_TextBoxSingleLine_01_8095DB62");
            this._componentL_Frame_8273339C = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_Frame_8273339C");
            this._componentP_ListV_01_084DAFDE = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.ListV>(this, "_componentP_ListV_01_084DAFDE");
            this._componentL_Frame_93FB559F = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_Frame_93FB559F");
            this._componentL_FlexH_6C8635E6 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_componentL_FlexH_6C8635E6");
            this._componentC_ButtonBasicText_01_8BE3F6B0 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>(this, "_componentC_ButtonBasicText_01_8BE3F6B0");
            this._baseLayoutL_FlexV_1CDD5059 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_baseLayoutL_FlexV_1CDD5059");
            this._mainList1L_Frame_AF0BAE28 = NameScopeExtensions.FindByName<Tizen.TV.FLUX.Component.Layout>(this, "_mainList1L_Frame_AF0BAE28");
            this.ListV_1 = NameScopeExtensions.FindByName<Tizen.TV.Prism.CH_List.Component_P_ListV_01_11C5F317>(this, "ListV_1");
        }

    }
}
