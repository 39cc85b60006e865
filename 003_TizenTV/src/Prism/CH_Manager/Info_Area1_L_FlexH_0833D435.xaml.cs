/*
 * Builds a fixed horizontal flex row, rooted at this object, made of a wide text box, an empty
 * frame layout, a short separator text box and a nested flex row of four SVG icons. The
 * constructor runs InitializeComponent, which creates every child, registers each one by name in a
 * new NameScope, stores it in a public field, sets its sizing and content, and adds it to its
 * parent. After that come the SetProperties and InitializeAppLogic hooks, and finally
 * UpdateLayout. An explicit Dispose calls ExitXaml, which tears the elements down and sets every
 * field to null.
 */
namespace Tizen.TV.Prism.CH_Manager
{
    using System.Reflection;
    using Tizen.NUI;
    using Tizen.NUI.Binding;
    using Tizen.NUI.Binding.Internals;
    using Tizen.NUI.EXaml;
    using Tizen.NUI.Xaml;
    using Tizen.TV.FLUX;
    using Tizen.TV.FLUX.Component;
    using Tizen.TV.UIFW.UIConfig;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("res/layout/Info_Area1_L_FlexH_0833D435.xaml")]
    public class Info_Area1_L_FlexH_0833D435 : Layout
    {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout mInfo_Area1_L_FlexH_0833D435;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public TextBox _componentC_TextBoxSingleLine_01_8CAF4A89;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _progress_barL_Frame_CD00462A;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public TextBox _componentC_TextBoxSingleLine_01_3AA40F10;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _componentL_FlexH_89681EAA;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentC_ImageBox_01_8EC0C258;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentC_ImageBox_01_BB12023A;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentC_ImageBox_01_C59C8CA2;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentC_ImageBox_01_5DAEDA32;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        /// <summary>
        /// The order matters: fields are only assigned inside InitializeComponent, so an
        /// InitializeAppLogic override that touches them must run after it. UpdateLayout comes last
        /// so that it sees the finished tree.
        /// </summary>
        public Info_Area1_L_FlexH_0833D435() : base(LayoutTypes.FlexLayout)
        {
            InitializeComponent();
            SetProperties();

            InitializeAppLogic();

            UpdateLayout();
        }

        /// <summary>
        /// Empty extension point for subclasses; when it runs, all children already exist and are
        /// attached.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }

        void SetProperties()
        {
        }

        /// <summary>
        /// The Disposed check makes repeated calls return early. Only Explicit disposal runs
        /// ExitXaml; any other type goes straight to the base class and leaves the fields set.
        /// </summary>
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


        /// <summary>
        /// Children are added in the order text box, frame, separator, icon row, and that order is
        /// their order in the root flex row. A StyleId is filled with the registered name only when
        /// none is set yet.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            var mInfo_Area1_L_FlexH_0833D435 = this;
            mInfo_Area1_L_FlexH_0833D435.IsCreateByXaml = true;
            var _componentC_TextBoxSingleLine_01_8CAF4A89 = new TextBox("C_TextBoxSingleLine_01") { IsCreateByXaml = true };
            var _progress_barL_Frame_CD00462A = new Layout(LayoutTypes.FrameLayout) { IsCreateByXaml = true };
            var _componentC_TextBoxSingleLine_01_3AA40F10 = new TextBox("C_TextBoxSingleLine_01") { IsCreateByXaml = true };
            var _componentL_FlexH_89681EAA = new Layout(LayoutTypes.FlexLayout) { IsCreateByXaml = true };
            var _componentC_ImageBox_01_8EC0C258 = new ImageBox { IsCreateByXaml = true };
            var _componentC_ImageBox_01_BB12023A = new ImageBox { IsCreateByXaml = true };
            var _componentC_ImageBox_01_C59C8CA2 = new ImageBox { IsCreateByXaml = true };
            var _componentC_ImageBox_01_5DAEDA32 = new ImageBox { IsCreateByXaml = true };
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(mInfo_Area1_L_FlexH_0833D435, nameScope);
            nameScope.RegisterName("mInfo_Area1_L_FlexH_0833D435", mInfo_Area1_L_FlexH_0833D435);
            if (mInfo_Area1_L_FlexH_0833D435.StyleId is null) mInfo_Area1_L_FlexH_0833D435.StyleId = "mInfo_Area1_L_FlexH_0833D435";
            nameScope.RegisterName("_componentC_TextBoxSingleLine_01_8CAF4A89", _componentC_TextBoxSingleLine_01_8CAF4A89);
            if (_componentC_TextBoxSingleLine_01_8CAF4A89.StyleId is null) _componentC_TextBoxSingleLine_01_8CAF4A89.StyleId = "_componentC_TextBoxSingleLine_01_8CAF4A89";
            nameScope.RegisterName("_progress_barL_Frame_CD00462A", _progress_barL_Frame_CD00462A);
            if (_progress_barL_Frame_CD00462A.StyleId is null) _progress_barL_Frame_CD00462A.StyleId = "_progress_barL_Frame_CD00462A";
            nameScope.RegisterName("_componentC_TextBoxSingleLine_01_3AA40F10", _componentC_TextBoxSingleLine_01_3AA40F10);
            if (_componentC_TextBoxSingleLine_01_3AA40F10.StyleId is null) _componentC_TextBoxSingleLine_01_3AA40F10.StyleId = "_componentC_TextBoxSingleLine_01_3AA40F10";
            nameScope.RegisterName("_componentL_FlexH_89681EAA", _componentL_FlexH_89681EAA);
            if (_componentL_FlexH_89681EAA.StyleId is null) _componentL_FlexH_89681EAA.StyleId = "_componentL_FlexH_89681EAA";
            nameScope.RegisterName("_componentC_ImageBox_01_8EC0C258", _componentC_ImageBox_01_8EC0C258);
            if (_componentC_ImageBox_01_8EC0C258.StyleId is null) _componentC_ImageBox_01_8EC0C258.StyleId = "_componentC_ImageBox_01_8EC0C258";
            nameScope.RegisterName("_componentC_ImageBox_01_BB12023A", _componentC_ImageBox_01_BB12023A);
            if (_componentC_ImageBox_01_BB12023A.StyleId is null) _componentC_ImageBox_01_BB12023A.StyleId = "_componentC_ImageBox_01_BB12023A";
            nameScope.RegisterName("_componentC_ImageBox_01_C59C8CA2", _componentC_ImageBox_01_C59C8CA2);
            if (_componentC_ImageBox_01_C59C8CA2.StyleId is null) _componentC_ImageBox_01_C59C8CA2.StyleId = "_componentC_ImageBox_01_C59C8CA2";
            nameScope.RegisterName("_componentC_ImageBox_01_5DAEDA32", _componentC_ImageBox_01_5DAEDA32);
            if (_componentC_ImageBox_01_5DAEDA32.StyleId is null) _componentC_ImageBox_01_5DAEDA32.StyleId = "_componentC_ImageBox_01_5DAEDA32";
            this.mInfo_Area1_L_FlexH_0833D435 = mInfo_Area1_L_FlexH_0833D435;
            this._componentC_TextBoxSingleLine_01_8CAF4A89 = _componentC_TextBoxSingleLine_01_8CAF4A89;
            this._progress_barL_Frame_CD00462A = _progress_barL_Frame_CD00462A;
            this._componentC_TextBoxSingleLine_01_3AA40F10 = _componentC_TextBoxSingleLine_01_3AA40F10;
            this._componentL_FlexH_89681EAA = _componentL_FlexH_89681EAA;
            this._componentC_ImageBox_01_8EC0C258 = _componentC_ImageBox_01_8EC0C258;
            this._componentC_ImageBox_01_BB12023A = _componentC_ImageBox_01_BB12023A;
            this._componentC_ImageBox_01_C59C8CA2 = _componentC_ImageBox_01_C59C8CA2;
            this._componentC_ImageBox_01_5DAEDA32 = _componentC_ImageBox_01_5DAEDA32;
            {
                mInfo_Area1_L_FlexH_0833D435.Name = "Info_Area1_L_FlexH_0833D435";
                mInfo_Area1_L_FlexH_0833D435.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("182, 5");
                mInfo_Area1_L_FlexH_0833D435.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("182, -99999");
                mInfo_Area1_L_FlexH_0833D435.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("182, -99999");
                mInfo_Area1_L_FlexH_0833D435.LayoutParam = new RootLayoutParam(LayoutTypes.FlexLayout)
                {
                    Align = Aligns.VCenter,
                    ItemGap = 1,
                    WidthResizePolicy = ResizePolicyTypes.FillToFlexLayout,
                    HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                    ExpandWidthToUIArea = false,
                    Rearrange = RearrangeRules.NoVStretch,
                    Omission = OmissionRules.Default,
                    Padding = new Padding
                    {
                        Top = 0,
                        Right = 0,
                        Bottom = 0,
                        Left = 0
                    }
                };
            }
            {
                _componentC_TextBoxSingleLine_01_8CAF4A89.Name = "_componentC_TextBoxSingleLine_01_8CAF4A89";
                _componentC_TextBoxSingleLine_01_8CAF4A89.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("78, 5");
                _componentC_TextBoxSingleLine_01_8CAF4A89.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                _componentC_TextBoxSingleLine_01_8CAF4A89.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                _componentC_TextBoxSingleLine_01_8CAF4A89.Text = "Program Info Area | Program Info Area | Program Info Area | ";
                _componentC_TextBoxSingleLine_01_8CAF4A89.PointSize = 24;
                _componentC_TextBoxSingleLine_01_8CAF4A89.ThemeTextColorChip = "CC_Basic160";
                _componentC_TextBoxSingleLine_01_8CAF4A89.TextWeight = "QuavilorOneUI_400";
                _componentC_TextBoxSingleLine_01_8CAF4A89.HorizontalAlign = HorizontalAlignment.Begin;
                _componentC_TextBoxSingleLine_01_8CAF4A89.VerticalAlign = VerticalAlignment.Center;
                _componentC_TextBoxSingleLine_01_8CAF4A89.OverflowOption = 1;
                _componentC_TextBoxSingleLine_01_8CAF4A89.LayoutParam = new LayoutItemParam
                {
                    WidthResizePolicy = ResizePolicyTypes.FillToFlexLayout,
                    HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                    Omission = OmissionRules.Default
                };
                _componentC_TextBoxSingleLine_01_8CAF4A89.UnitPadding = new Extents
                {
                    Start = (ushort)0,
                    End = (ushort)0,
                    Top = (ushort)0,
                    Bottom = (ushort)0
                };
                mInfo_Area1_L_FlexH_0833D435.Add(_componentC_TextBoxSingleLine_01_8CAF4A89);
            }
            {
                _progress_barL_Frame_CD00462A.Name = "_progress_barL_Frame_CD00462A";
                _progress_barL_Frame_CD00462A.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("18, 1");
                _progress_barL_Frame_CD00462A.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
                _progress_barL_Frame_CD00462A.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
                _progress_barL_Frame_CD00462A.LayoutParam = new RootLayoutParam(LayoutTypes.FrameLayout)
                {
                    Align = Aligns.Center,
                    ItemGap = 0,
                    WidthResizePolicy = ResizePolicyTypes.FitToChildren,
                    HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                    ExpandWidthToUIArea = false,
                    Rearrange = RearrangeRules.NoVStretch,
                    Omission = OmissionRules.Default,
                    Padding = new Padding
                    {
                        Top = 0,
                        Right = 0,
                        Bottom = 0,
                        Left = 0
                    }
                };
                mInfo_Area1_L_FlexH_0833D435.Add(_progress_barL_Frame_CD00462A);
            }
            {
                _componentC_TextBoxSingleLine_01_3AA40F10.Name = "_componentC_TextBoxSingleLine_01_3AA40F10";
                _componentC_TextBoxSingleLine_01_3AA40F10.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("2, 5");
                _componentC_TextBoxSingleLine_01_3AA40F10.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                _componentC_TextBoxSingleLine_01_3AA40F10.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                _componentC_TextBoxSingleLine_01_3AA40F10.Text = " | ";
                _componentC_TextBoxSingleLine_01_3AA40F10.PointSize = 24;
                _componentC_TextBoxSingleLine_01_3AA40F10.ThemeTextColorChip = "CC_Basic160";
                _componentC_TextBoxSingleLine_01_3AA40F10.TextWeight = "QuavilorOneUI_400";
                _componentC_TextBoxSingleLine_01_3AA40F10.HorizontalAlign = HorizontalAlignment.Begin;
                _componentC_TextBoxSingleLine_01_3AA40F10.VerticalAlign = VerticalAlignment.Center;
                _componentC_TextBoxSingleLine_01_3AA40F10.OverflowOption = 1;
                _componentC_TextBoxSingleLine_01_3AA40F10.LayoutParam = new LayoutItemParam
                {
                    WidthResizePolicy = ResizePolicyTypes.FillToFlexLayout,
                    HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                    Omission = OmissionRules.Default
                };
                _componentC_TextBoxSingleLine_01_3AA40F10.UnitPadding = new Extents
                {
                    Start = (ushort)0,
                    End = (ushort)0,
                    Top = (ushort)0,
                    Bottom = (ushort)0
                };
                mInfo_Area1_L_FlexH_0833D435.Add(_componentC_TextBoxSingleLine_01_3AA40F10);
            }
            {
                _componentL_FlexH_89681EAA.Name = "_componentL_FlexH_89681EAA";
                _componentL_FlexH_89681EAA.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("24, 5");
                _componentL_FlexH_89681EAA.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
                _componentL_FlexH_89681EAA.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
                _componentL_FlexH_89681EAA.LayoutParam = new RootLayoutParam(LayoutTypes.FlexLayout)
                {
                    Align = Aligns.VCenter,
                    ItemGap = 1,
                    WidthResizePolicy = ResizePolicyTypes.Fixed,
                    HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                    ExpandWidthToUIArea = false,
                    Rearrange = RearrangeRules.NoVStretch,
                    Omission = OmissionRules.Default,
                    Padding = new Padding
                    {
                        Top = 0,
                        Right = 0,
                        Bottom = 0,
                        Left = 0
                    }
                };
                {
                    _componentC_ImageBox_01_8EC0C258.Name = "_componentC_ImageBox_01_8EC0C258";
                    _componentC_ImageBox_01_8EC0C258.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
                    _componentC_ImageBox_01_8EC0C258.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_8EC0C258.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_8EC0C258.ResourceUrl = ((IMarkupExtension<string>)new XamlResourceUtility { FileName = "i_icon_info_dynamicadd.svg", IsAppResource = true }).ProvideValue(CreateResourceServiceProvider(new object[] { _componentC_ImageBox_01_8EC0C258, _componentL_FlexH_89681EAA, mInfo_Area1_L_FlexH_0833D435, }, 67));
                    _componentC_ImageBox_01_8EC0C258.ScaleType = ImageBox.ScaleTypes.Empty;
                    _componentC_ImageBox_01_8EC0C258.LayoutParam = new LayoutItemParam
                    {
                        WidthResizePolicy = ResizePolicyTypes.Fixed,
                        HeightResizePolicy = ResizePolicyTypes.FitToChildren
                    };
                    _componentL_FlexH_89681EAA.Add(_componentC_ImageBox_01_8EC0C258);
                    _componentC_ImageBox_01_BB12023A.Name = "_componentC_ImageBox_01_BB12023A";
                    _componentC_ImageBox_01_BB12023A.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
                    _componentC_ImageBox_01_BB12023A.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_BB12023A.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_BB12023A.ResourceUrl = ((IMarkupExtension<string>)new XamlResourceUtility { FileName = "i_icon_info_169.svg", IsAppResource = true }).ProvideValue(CreateResourceServiceProvider(new object[] { _componentC_ImageBox_01_BB12023A, _componentL_FlexH_89681EAA, mInfo_Area1_L_FlexH_0833D435, }, 72));
                    _componentC_ImageBox_01_BB12023A.ScaleType = ImageBox.ScaleTypes.Empty;
                    _componentC_ImageBox_01_BB12023A.LayoutParam = new LayoutItemParam
                    {
                        WidthResizePolicy = ResizePolicyTypes.Fixed,
                        HeightResizePolicy = ResizePolicyTypes.FitToChildren
                    };
                    _componentL_FlexH_89681EAA.Add(_componentC_ImageBox_01_BB12023A);
                    _componentC_ImageBox_01_C59C8CA2.Name = "_componentC_ImageBox_01_C59C8CA2";
                    _componentC_ImageBox_01_C59C8CA2.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
                    _componentC_ImageBox_01_C59C8CA2.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_C59C8CA2.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_C59C8CA2.ResourceUrl = ((IMarkupExtension<string>)new XamlResourceUtility { FileName = "i_icon_info_1080p.svg", IsAppResource = true }).ProvideValue(CreateResourceServiceProvider(new object[] { _componentC_ImageBox_01_C59C8CA2, _componentL_FlexH_89681EAA, mInfo_Area1_L_FlexH_0833D435, }, 77));
                    _componentC_ImageBox_01_C59C8CA2.ScaleType = ImageBox.ScaleTypes.Empty;
                    _componentC_ImageBox_01_C59C8CA2.LayoutParam = new LayoutItemParam
                    {
                        WidthResizePolicy = ResizePolicyTypes.Fixed,
                        HeightResizePolicy = ResizePolicyTypes.FitToChildren
                    };
                    _componentL_FlexH_89681EAA.Add(_componentC_ImageBox_01_C59C8CA2);
                    _componentC_ImageBox_01_5DAEDA32.Name = "_componentC_ImageBox_01_5DAEDA32";
                    _componentC_ImageBox_01_5DAEDA32.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
                    _componentC_ImageBox_01_5DAEDA32.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_5DAEDA32.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
                    _componentC_ImageBox_01_5DAEDA32.ResourceUrl = ((IMarkupExtension<string>)new XamlResourceUtility { FileName = "i_icon_info_hd.svg", IsAppResource = true }).ProvideValue(CreateResourceServiceProvider(new object[] { _componentC_ImageBox_01_5DAEDA32, _componentL_FlexH_89681EAA, mInfo_Area1_L_FlexH_0833D435, }, 82));
                    _componentC_ImageBox_01_5DAEDA32.ScaleType = ImageBox.ScaleTypes.Empty;
                    _componentC_ImageBox_01_5DAEDA32.LayoutParam = new LayoutItemParam
                    {
                        WidthResizePolicy = ResizePolicyTypes.Fixed,
                        HeightResizePolicy = ResizePolicyTypes.FitToChildren
                    };
                    _componentL_FlexH_89681EAA.Add(_componentC_ImageBox_01_5DAEDA32);
                }
                mInfo_Area1_L_FlexH_0833D435.Add(_componentL_FlexH_89681EAA);
            }
        }

        /// <summary>
        /// Builds the context the resource extension needs: the targets, with the property always
        /// set to ImageBox.ResourceUrlProperty, are registered under both IProvideValueTarget and
        /// IReferenceProvider. It adds a type resolver over this class's assembly using the prefix
        /// table below, and an XmlLineInfo made from lineNumber and a fixed second value.
        /// </summary>
        private XamlServiceProvider CreateResourceServiceProvider(object[] targets, int lineNumber)
        {
            var serviceProvider = new XamlServiceProvider();
            var valueTargetProvider = new SimpleValueTargetProvider(targets, ImageBox.ResourceUrlProperty);
            serviceProvider.Add(typeof(IProvideValueTarget), valueTargetProvider);
            serviceProvider.Add(typeof(IReferenceProvider), valueTargetProvider);
            var namespaceResolver = new XmlNamespaceResolver();
            namespaceResolver.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
            namespaceResolver.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            namespaceResolver.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            namespaceResolver.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            namespaceResolver.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            namespaceResolver.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            namespaceResolver.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            namespaceResolver.Add("l", "clr-namespace:Tizen.TV.Prism.CH_Manager");
            namespaceResolver.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            namespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(Info_Area1_L_FlexH_0833D435).GetTypeInfo().Assembly));
            serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(lineNumber, 163)));
            return serviceProvider;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            return null;
        }

        /// <summary>
        /// The null check covers a call made before InitializeComponent has created the helper; its
        /// Call method is empty, so nothing is detached.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        void RemoveEventsInXaml()
        {
            if (___Info_Of_RemoveEvent___ != null)
                ___Info_Of_RemoveEvent___.Call();
        }

        /// <summary>
        /// Events are removed before the elements are disposed, and the fields are cleared
        /// afterwards, so after an explicit Dispose every named field reads null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;
            mInfo_Area1_L_FlexH_0833D435 = null;
            _componentC_TextBoxSingleLine_01_8CAF4A89 = null;
            _progress_barL_Frame_CD00462A = null;
            _componentC_TextBoxSingleLine_01_3AA40F10 = null;
            _componentL_FlexH_89681EAA = null;
            _componentC_ImageBox_01_8EC0C258 = null;
            _componentC_ImageBox_01_BB12023A = null;
            _componentC_ImageBox_01_C59C8CA2 = null;
            _componentC_ImageBox_01_5DAEDA32 = null;
        }

        /// <summary>
        /// Loads from the path given by GetEXamlPath, which returns null here, and then resolves
        /// each field with FindByName. These lookups only succeed for the exact names that
        /// InitializeComponent registers.
        /// </summary>
        private void __InitComponentRuntime()
        {
            eXamlData = this.LoadFromEXamlByRelativePath<Info_Area1_L_FlexH_0833D435>(GetEXamlPath());
            mInfo_Area1_L_FlexH_0833D435 = this.FindByName<Layout>("mInfo_Area1_L_FlexH_0833D435");
            _componentC_TextBoxSingleLine_01_8CAF4A89 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_8CAF4A89");
            _progress_barL_Frame_CD00462A = this.FindByName<Layout>("_progress_barL_Frame_CD00462A");
            _componentC_TextBoxSingleLine_01_3AA40F10 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_3AA40F10");
            _componentL_FlexH_89681EAA = this.FindByName<Layout>("_componentL_FlexH_89681EAA");
            _componentC_ImageBox_01_8EC0C258 = this.FindByName<ImageBox>("_componentC_ImageBox_01_8EC0C258");
            _componentC_ImageBox_01_BB12023A = this.FindByName<ImageBox>("_componentC_ImageBox_01_BB12023A");
            _componentC_ImageBox_01_C59C8CA2 = this.FindByName<ImageBox>("_componentC_ImageBox_01_C59C8CA2");
            _componentC_ImageBox_01_5DAEDA32 = this.FindByName<ImageBox>("_componentC_ImageBox_01_5DAEDA32");
        }

        /// <summary>
        /// Holder for event removal; its Call method has an empty body.
        /// </summary>
        private sealed class ___Type___For___RemoveEvent___
        {
            public void Call()
            {
            }
        }
    }
}
