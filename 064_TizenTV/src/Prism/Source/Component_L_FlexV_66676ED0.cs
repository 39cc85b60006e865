using System.CodeDom.Compiler;
using System.Reflection;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI.Binding;
using Tizen.NUI.Binding.Internals;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;


namespace Tizen.TV.Prism.Source
{
    [XamlFilePath("res/layout/Component_L_FlexV_66676ED0.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class Component_L_FlexV_66676ED0 : Layout
    {
        private Layout iconLayout;
        private ImageBox deviceIcon;
        private TextBox title;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout mComponent_L_FlexV_66676ED0;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _componentL_FlexV_77DD81A2;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layoutsL_Frame_70F2344A;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentsC_ImageBox_01_4BC1F3A6;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _loadingL_FlexV_8E335E72;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Loading _loadingC_Loading_01_C9A06003;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public TextBox _componentC_TextBoxSingleLine_01_46C9FB65;

        [GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        public Component_L_FlexV_66676ED0() : base(LayoutTypes.VERTICAL)
        {
            InitializeComponent();

            Initialize();
            SetProperties();

            InitializeAppLogic();

            UpdateLayout();
        }

        public void Initialize()
        {
            iconLayout = _layoutsL_Frame_70F2344A;
            deviceIcon = _componentsC_ImageBox_01_4BC1F3A6;
            title = _componentC_TextBoxSingleLine_01_46C9FB65;

            if (title)
            {
                title.Text = "Scanning for devices...";
            }
        }

        public void SetDeviceIconPath(string strPath)
        {
            if (strPath != "")
            {
                deviceIcon.ResourceUrl = strPath;
            }
        }

        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
            if (deviceIcon)
            {
                deviceIcon.Hide();
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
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

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            var __self = this;
            __self.IsCreateByXaml = true;
            var _componentL_FlexV_77DD81A2 = new Layout(LayoutTypes.VERTICAL) {IsCreateByXaml=true};
            var _layoutsL_Frame_70F2344A = new Layout(LayoutTypes.FRAME) {IsCreateByXaml=true};
            var _componentsC_ImageBox_01_4BC1F3A6 = new ImageBox() {IsCreateByXaml=true};
            var _loadingL_FlexV_8E335E72 = new Layout(LayoutTypes.VERTICAL) {IsCreateByXaml=true};
            var _loadingC_Loading_01_C9A06003 = new Loading("C_Loading_01") {IsCreateByXaml=true};
            var _componentC_TextBoxSingleLine_01_46C9FB65 = new TextBox("C_TextBoxSingleLine_01") {IsCreateByXaml=true};

            // Register names
            INameScope __nameScope = new NameScope();
            NameScope.SetNameScope(__self, __nameScope);
            __nameScope.RegisterName("mComponent_L_FlexV_66676ED0", __self);
            __nameScope.RegisterName("_componentL_FlexV_77DD81A2", _componentL_FlexV_77DD81A2);
            __nameScope.RegisterName("_layoutsL_Frame_70F2344A", _layoutsL_Frame_70F2344A);
            __nameScope.RegisterName("_componentsC_ImageBox_01_4BC1F3A6", _componentsC_ImageBox_01_4BC1F3A6);
            __nameScope.RegisterName("_loadingL_FlexV_8E335E72", _loadingL_FlexV_8E335E72);
            __nameScope.RegisterName("_loadingC_Loading_01_C9A06003", _loadingC_Loading_01_C9A06003);
            __nameScope.RegisterName("_componentC_TextBoxSingleLine_01_46C9FB65", _componentC_TextBoxSingleLine_01_46C9FB65);

            __self.Name = "Component_L_FlexV_66676ED0";
            __self.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("205, 33") as UnitSize;
            var __self_LayoutParam = new FluxLayoutParam(LayoutTypes.VERTICAL) {Align=Aligns.Left
            , ItemGap=0, WidthResizePolicy=ResizePolicyTypes.FillToParent, HeightResizePolicy=ResizePolicyTypes.FillToParent, Weight=0.0f, ExpandWidthToUIArea=false, Rearrange=RearrangeRules.HORIZONTAL
            , Omission=OmissionRules.NONE, Padding=new Padding{Top = 0, Right = 0, Bottom = 0, Left = 0} };
            __self.LayoutParam = __self_LayoutParam;
            _componentL_FlexV_77DD81A2.Name = "_componentL_FlexV_77DD81A2";
            _componentL_FlexV_77DD81A2.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("205, 33") as UnitSize;
            _componentL_FlexV_77DD81A2.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("205, 33") as UnitSize;
            _componentL_FlexV_77DD81A2.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("205, 33") as UnitSize;
            var _componentL_FlexV_77DD81A2_LayoutParam = new FluxLayoutParam(LayoutTypes.VERTICAL) {Align=Aligns.Center
            , ItemGap=9, WidthResizePolicy=ResizePolicyTypes.FillToParent, HeightResizePolicy=ResizePolicyTypes.FillToParent, Weight=0.0f, ExpandWidthToUIArea=false, Rearrange=RearrangeRules.HORIZONTAL
            , Omission=OmissionRules.NONE, Padding=new Padding{Top = 0, Right = 0, Bottom = 0, Left = 0} };
            _componentL_FlexV_77DD81A2.LayoutParam = _componentL_FlexV_77DD81A2_LayoutParam;
            _layoutsL_Frame_70F2344A.Name = "_layoutsL_Frame_70F2344A";
            _layoutsL_Frame_70F2344A.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16") as UnitSize;
            _layoutsL_Frame_70F2344A.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as UnitSize;
            _layoutsL_Frame_70F2344A.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as UnitSize;
            var _layoutsL_Frame_70F2344A_LayoutParam = new FluxLayoutParam(LayoutTypes.FRAME) {Align=Aligns.Middle
            , ItemGap=0, WidthResizePolicy=ResizePolicyTypes.FitWithChildren, HeightResizePolicy=ResizePolicyTypes.FitWithChildren, Weight=0.0f, ExpandWidthToUIArea=false, Rearrange=RearrangeRules.HORIZONTAL
            , Omission=OmissionRules.NONE, Padding=new Padding{Top = 0, Right = 0, Bottom = 0, Left = 0} };
            _layoutsL_Frame_70F2344A.LayoutParam = _layoutsL_Frame_70F2344A_LayoutParam;
            _componentsC_ImageBox_01_4BC1F3A6.Name = "_componentsC_ImageBox_01_4BC1F3A6";
            _componentsC_ImageBox_01_4BC1F3A6.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16") as UnitSize;
            _componentsC_ImageBox_01_4BC1F3A6.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as UnitSize;
            _componentsC_ImageBox_01_4BC1F3A6.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as UnitSize;
            var _componentsC_ImageBox_01_4BC1F3A6_Resource = new XamlResourceUtility() {FileName = "i_icon_circle_bg.svg", IsAppResource = true};
            var _componentsC_ImageBox_01_4BC1F3A6_ServiceProvider = new XamlServiceProvider();
            var _componentsC_ImageBox_01_4BC1F3A6_TargetProvider = new SimpleValueTargetProvider(new [] {(object)_componentsC_ImageBox_01_4BC1F3A6, (object)_layoutsL_Frame_70F2344A, (object)_componentL_FlexV_77DD81A2, (object)__self}, ImageBox.ResourceUrlProperty);
            _componentsC_ImageBox_01_4BC1F3A6_ServiceProvider.Add(typeof(IProvideValueTarget), _componentsC_ImageBox_01_4BC1F3A6_TargetProvider);
            _componentsC_ImageBox_01_4BC1F3A6_ServiceProvider.Add(typeof(IReferenceProvider), _componentsC_ImageBox_01_4BC1F3A6_TargetProvider);
            _componentsC_ImageBox_01_4BC1F3A6_ServiceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(new XmlNamespaceResolver() {
                    { "", "http://tizen.org/Tizen.NUI/2018/XAML" },
                    { "nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI" },
                    { "b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI" },
                    { "bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI" },
                    { "fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX" },
                    { "flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component" },
                    { "uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig" },
                    { "l", "clr-namespace:Tizen.TV.Prism.Source" },
                    { "scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib" },
                    { "x", "http://schemas.microsoft.com/winfx/2009/xaml" },
                }, typeof(Component_L_FlexV_66676ED0).GetTypeInfo().Assembly));
            _componentsC_ImageBox_01_4BC1F3A6_ServiceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(44, 169)));
            _componentsC_ImageBox_01_4BC1F3A6.ResourceUrl = ((IMarkupExtension<string>)_componentsC_ImageBox_01_4BC1F3A6_Resource).ProvideValue(_componentsC_ImageBox_01_4BC1F3A6_ServiceProvider);
            _componentsC_ImageBox_01_4BC1F3A6.ScaleType = ImageBox.ScaleTypes.Fit;
            var _componentsC_ImageBox_01_4BC1F3A6_LayoutParam = new FluxLayoutParam() {WidthResizePolicy=ResizePolicyTypes.FitWithChildren, HeightResizePolicy=ResizePolicyTypes.FitWithChildren, Weight=0.0f};
            _componentsC_ImageBox_01_4BC1F3A6.LayoutParam = _componentsC_ImageBox_01_4BC1F3A6_LayoutParam;
            _loadingL_FlexV_8E335E72.Name = "_loadingL_FlexV_8E335E72";
            _loadingL_FlexV_8E335E72.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16") as UnitSize;
            _loadingL_FlexV_8E335E72.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as UnitSize;
            _loadingL_FlexV_8E335E72.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as UnitSize;
            var _loadingL_FlexV_8E335E72_LayoutParam = new FluxLayoutParam(LayoutTypes.VERTICAL) {Align=Aligns.Middle
            , ItemGap=0, WidthResizePolicy=ResizePolicyTypes.FitWithChildren, HeightResizePolicy=ResizePolicyTypes.FitWithChildren, Weight=0.0f, ExpandWidthToUIArea=false, Rearrange=RearrangeRules.HORIZONTAL
            , Omission=OmissionRules.NONE, Padding=new Padding{Top = 0, Right = 0, Bottom = 0, Left = 0} };
            _loadingL_FlexV_8E335E72.LayoutParam = _loadingL_FlexV_8E335E72_LayoutParam;
            _loadingC_Loading_01_C9A06003.Name = "_loadingC_Loading_01_C9A06003";
            _loadingC_Loading_01_C9A06003.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("13, 13") as UnitSize;
            _loadingC_Loading_01_C9A06003.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as UnitSize;
            _loadingC_Loading_01_C9A06003.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as UnitSize;
            _loadingC_Loading_01_C9A06003.RootLayoutAlignment = Aligns.Middle;
            _loadingC_Loading_01_C9A06003.RootLayoutItemGap = 0;
            var _loadingC_Loading_01_C9A06003_LayoutParam = new FluxLayoutParam() {WidthResizePolicy=ResizePolicyTypes.FillToParent, HeightResizePolicy=ResizePolicyTypes.FillToParent, Weight=0.0f
            , ExpandWidthToUIArea=false};
            _loadingC_Loading_01_C9A06003.LayoutParam = _loadingC_Loading_01_C9A06003_LayoutParam;
            _loadingL_FlexV_8E335E72.Add(_loadingC_Loading_01_C9A06003);
            _layoutsL_Frame_70F2344A.Add(_componentsC_ImageBox_01_4BC1F3A6);
            _layoutsL_Frame_70F2344A.Add(_loadingL_FlexV_8E335E72);
            _componentL_FlexV_77DD81A2.Add(_layoutsL_Frame_70F2344A);
            _componentC_TextBoxSingleLine_01_46C9FB65.Name = "_componentC_TextBoxSingleLine_01_46C9FB65";
            _componentC_TextBoxSingleLine_01_46C9FB65.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("205, 8") as UnitSize;
            _componentC_TextBoxSingleLine_01_46C9FB65.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as UnitSize;
            _componentC_TextBoxSingleLine_01_46C9FB65.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as UnitSize;
            _componentC_TextBoxSingleLine_01_46C9FB65.Text = "Title";
            _componentC_TextBoxSingleLine_01_46C9FB65.PointSize = 44;
            _componentC_TextBoxSingleLine_01_46C9FB65.ThemeTextColorPreset = "CP_Info190";
            _componentC_TextBoxSingleLine_01_46C9FB65.TextWeight = "QuavilorOneUI_600";
            _componentC_TextBoxSingleLine_01_46C9FB65.HorizontalAlign = HorizontalAlignment.Center;
            _componentC_TextBoxSingleLine_01_46C9FB65.VerticalAlign = VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_46C9FB65.OverflowOption = 3;
            var _componentC_TextBoxSingleLine_01_46C9FB65_LayoutParam = new FluxLayoutParam() {WidthResizePolicy=ResizePolicyTypes.FillToParent, HeightResizePolicy=ResizePolicyTypes.FillToParent, Weight=0.0f
            , Omission=OmissionRules.NONE};
            _componentC_TextBoxSingleLine_01_46C9FB65.LayoutParam = _componentC_TextBoxSingleLine_01_46C9FB65_LayoutParam;
            _componentC_TextBoxSingleLine_01_46C9FB65.UnitPadding = new Extents {Start = 0, End = 0, Top = 0, Bottom = 0};
            _componentL_FlexV_77DD81A2.Add(_componentC_TextBoxSingleLine_01_46C9FB65);
            __self.Add(_componentL_FlexV_77DD81A2);

            // Set references
            this.mComponent_L_FlexV_66676ED0 = __self;
            this._componentL_FlexV_77DD81A2 = _componentL_FlexV_77DD81A2;
            this._layoutsL_Frame_70F2344A = _layoutsL_Frame_70F2344A;
            this._componentsC_ImageBox_01_4BC1F3A6 = _componentsC_ImageBox_01_4BC1F3A6;
            this._loadingL_FlexV_8E335E72 = _loadingL_FlexV_8E335E72;
            this._loadingC_Loading_01_C9A06003 = _loadingC_Loading_01_C9A06003;
            this._componentC_TextBoxSingleLine_01_46C9FB65 = _componentC_TextBoxSingleLine_01_46C9FB65;
            // Set StyleId
            if (__self.StyleId == null) __self.StyleId = "mComponent_L_FlexV_66676ED0";
            if (_componentL_FlexV_77DD81A2.StyleId == null) _componentL_FlexV_77DD81A2.StyleId = "_componentL_FlexV_77DD81A2";
            if (_layoutsL_Frame_70F2344A.StyleId == null) _layoutsL_Frame_70F2344A.StyleId = "_layoutsL_Frame_70F2344A";
            if (_componentsC_ImageBox_01_4BC1F3A6.StyleId == null) _componentsC_ImageBox_01_4BC1F3A6.StyleId = "_componentsC_ImageBox_01_4BC1F3A6";
            if (_loadingL_FlexV_8E335E72.StyleId == null) _loadingL_FlexV_8E335E72.StyleId = "_loadingL_FlexV_8E335E72";
            if (_loadingC_Loading_01_C9A06003.StyleId == null) _loadingC_Loading_01_C9A06003.StyleId = "_loadingC_Loading_01_C9A06003";
            if (_componentC_TextBoxSingleLine_01_46C9FB65.StyleId == null) _componentC_TextBoxSingleLine_01_46C9FB65.StyleId = "_componentC_TextBoxSingleLine_01_46C9FB65";
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            return null;
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            ___Info_Of_RemoveEvent___?.Call();
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;

            mComponent_L_FlexV_66676ED0 = null;
            _componentL_FlexV_77DD81A2 = null;
            _layoutsL_Frame_70F2344A = null;
            _componentsC_ImageBox_01_4BC1F3A6 = null;
            _loadingL_FlexV_8E335E72 = null;
            _loadingC_Loading_01_C9A06003 = null;
            _componentC_TextBoxSingleLine_01_46C9FB65 = null;
        }
        private void __InitComponentRuntime()
        {
            eXamlData = this.LoadFromEXamlByRelativePath(GetEXamlPath());
            mComponent_L_FlexV_66676ED0 = this.FindByName<Layout>("mComponent_L_FlexV_66676ED0");
            _componentL_FlexV_77DD81A2 = this.FindByName<Layout>("_componentL_FlexV_77DD81A2");
            _layoutsL_Frame_70F2344A = this.FindByName<Layout>("_layoutsL_Frame_70F2344A");
            _componentsC_ImageBox_01_4BC1F3A6 = this.FindByName<ImageBox>("_componentsC_ImageBox_01_4BC1F3A6");
            _loadingL_FlexV_8E335E72 = this.FindByName<Layout>("_loadingL_FlexV_8E335E72");
            _loadingC_Loading_01_C9A06003 = this.FindByName<Loading>("_loadingC_Loading_01_C9A06003");
            _componentC_TextBoxSingleLine_01_46C9FB65 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_46C9FB65");
        }

        private sealed class ___Type___For___RemoveEvent___
        {
            public void Call()
            {
            }
        }
    }
}
