using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW;
using Tizen.NUI.Xaml;
using Tizen.NUI.EXaml;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;


namespace Tizen.TV.Prism.CH_Manager
{
    [global::Tizen.NUI.Xaml.XamlFilePathAttribute("res/layout/Component_L_FlexV_59E1A330.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilationAttribute(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public class Component_L_FlexV_59E1A330 : global::Tizen.TV.FLUX.Component.Layout
    {
        [System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout mComponent_L_FlexV_59E1A330;
        [System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxMultiLine_01_56677EC4;
        [System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        public Component_L_FlexV_59E1A330 () : base(global::Tizen.TV.FLUX.Component.LayoutTypes.LayoutFlexV) {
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
        private void InitializeComponent() {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            global::Tizen.TV.FLUX.Component.LayoutTypes layoutTypes = global::Tizen.TV.FLUX.Component.LayoutTypes.LayoutFlexV;
            global::Tizen.TV.FLUX.Component.LayoutTypes parLayoutTypes = global::Tizen.TV.FLUX.Component.LayoutTypes.LayoutFlexV;
            global::Tizen.TV.FLUX.Component.Padding struct_root_padding = new global::Tizen.TV.FLUX.Component.Padding();
            global::Tizen.TV.FLUX.Component.RootLayoutParam param_com_1 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(parLayoutTypes);
            string id_com_2 = "C_TextBoxMultiLine_01";
            global::Tizen.TV.FLUX.Component.LayoutItemParam layoutParam_com_2 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            global::Tizen.NUI.Extents struct_com_2_UnitPadding = new global::Tizen.NUI.Extents();

            global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxMultiLine_01_56677EC4;
            _componentC_TextBoxMultiLine_01_56677EC4 = new global::Tizen.TV.FLUX.Component.TextBox(id_com_2){IsCreateByXaml=true};
            global::Tizen.TV.Prism.CH_Manager.Component_L_FlexV_59E1A330 mComponent_L_FlexV_59E1A330;
            mComponent_L_FlexV_59E1A330  = this;
            mComponent_L_FlexV_59E1A330.IsCreateByXaml = true;
            global::Tizen.NUI.Binding.Internals.INameScope ns;
            global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope (this, ns = new global::Tizen.NUI.Binding.Internals.NameScope ());
            ns.RegisterName ("mComponent_L_FlexV_59E1A330", mComponent_L_FlexV_59E1A330);
            if (mComponent_L_FlexV_59E1A330.StyleId is null) mComponent_L_FlexV_59E1A330.StyleId = "mComponent_L_FlexV_59E1A330";
            ns.RegisterName ("_componentC_TextBoxMultiLine_01_56677EC4", _componentC_TextBoxMultiLine_01_56677EC4);
            if (_componentC_TextBoxMultiLine_01_56677EC4.StyleId is null) _componentC_TextBoxMultiLine_01_56677EC4.StyleId = "_componentC_TextBoxMultiLine_01_56677EC4";
            this.mComponent_L_FlexV_59E1A330  = mComponent_L_FlexV_59E1A330;
            this._componentC_TextBoxMultiLine_01_56677EC4  = _componentC_TextBoxMultiLine_01_56677EC4;
            mComponent_L_FlexV_59E1A330.Name = "Component_L_FlexV_59E1A330";
            mComponent_L_FlexV_59E1A330.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("67, 118");
            mComponent_L_FlexV_59E1A330.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            mComponent_L_FlexV_59E1A330.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            mComponent_L_FlexV_59E1A330.ThemeBackgroundColorChip = "CC_BG200";
            param_com_1.Align = global::Tizen.TV.FLUX.Component.Aligns.LeftBottom;
            param_com_1.ItemGap = 0;
            param_com_1.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize;
            param_com_1.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize;
            param_com_1.Weight = 0;
            param_com_1.ExpandWidthToUIArea = false;
            param_com_1.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.NoRule;
            param_com_1.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.No;
            struct_root_padding.Top = 0;
            struct_root_padding.Right = 0;
            struct_root_padding.Bottom = 0;
            struct_root_padding.Left = 0;
            param_com_1.Padding = struct_root_padding;
            mComponent_L_FlexV_59E1A330.LayoutParam = param_com_1;
            _componentC_TextBoxMultiLine_01_56677EC4.Name = "_componentC_TextBoxMultiLine_01_56677EC4";
            _componentC_TextBoxMultiLine_01_56677EC4.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("73, 28");
            _componentC_TextBoxMultiLine_01_56677EC4.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxMultiLine_01_56677EC4.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxMultiLine_01_56677EC4.PointSize = 32;
            _componentC_TextBoxMultiLine_01_56677EC4.ThemeTextColorPreset = "CP_Info180";
            _componentC_TextBoxMultiLine_01_56677EC4.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxMultiLine_01_56677EC4.HorizontalAlign= global::Tizen.NUI.HorizontalAlignment.Center;
            _componentC_TextBoxMultiLine_01_56677EC4.VerticalAlign= global::Tizen.NUI.VerticalAlignment.Top;
            _componentC_TextBoxMultiLine_01_56677EC4.OverflowOption = 3;
            _componentC_TextBoxMultiLine_01_56677EC4.Text = "Text32 Text32 Text32 Text32\nText32 Text32 Text32 Text32\nText32 Text32 Text32 Text32\nText32 Text32 Text32 Text32";
            layoutParam_com_2.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fixed;
            layoutParam_com_2.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fixed;
            layoutParam_com_2.Weight = 0;
            layoutParam_com_2.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.No;
            _componentC_TextBoxMultiLine_01_56677EC4.LayoutParam = layoutParam_com_2;
            struct_com_2_UnitPadding.End = 0;
            struct_com_2_UnitPadding.Start = 0;
            struct_com_2_UnitPadding.Bottom = 0;
            struct_com_2_UnitPadding.Top = 0;
            _componentC_TextBoxMultiLine_01_56677EC4.UnitPadding = struct_com_2_UnitPadding;
            mComponent_L_FlexV_59E1A330.Add(_componentC_TextBoxMultiLine_01_56677EC4);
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
            mComponent_L_FlexV_59E1A330 = null;
            _componentC_TextBoxMultiLine_01_56677EC4 = null;
        }
        private void __InitComponentRuntime()
        {
            eXamlData = this.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_Manager.Component_L_FlexV_59E1A330>(GetEXamlPath());
            mComponent_L_FlexV_59E1A330 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mComponent_L_FlexV_59E1A330");
            _componentC_TextBoxMultiLine_01_56677EC4 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxMultiLine_01_56677EC4");
        }
        private global::Tizen.TV.Prism.CH_Manager.Component_L_FlexV_59E1A330.___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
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
