/*
 * Builds, in code, a horizontal flex row that is its own root layout, and exposes its children as
 * fields. The constructor runs InitializeComponent, SetProperties, the virtual InitializeAppLogic
 * hook and then UpdateLayout. InitializeComponent fills the row in order with a logo image, a text
 * box, an empty vertical frame, a separator text box and a nested horizontal layout holding four
 * icon images. On explicit disposal, ExitXaml releases the elements and clears every field.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Linq;
using global::System.Reflection;
using global::System.Text;
using global::System.Threading.Tasks;
using global::Tizen.TV.Prism.CH_Manager;
using global::Tizen.NUI;
using global::Tizen.NUI.BaseComponents;
using global::Tizen.NUI.Binding;
using global::Tizen.NUI.Binding.Internals;
using global::Tizen.NUI.EXaml;
using global::Tizen.NUI.Xaml;
using global::Tizen.TV.UIFW.UIConfig;
using global::Tizen.TV.FLUX;
using global::Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager {
    /// <summary>
    /// The root layout is this instance itself, so mInfo_Area2_L_FlexH_61D87E63 ends up referring
    /// to this. The other public fields give callers direct handles to the text boxes, images and
    /// frames once construction finishes.
    /// </summary>
    [XamlFilePath("res/layout/Info_Area2_L_FlexH_61D87E63.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class Info_Area2_L_FlexH_61D87E63 : global::Tizen.TV.FLUX.Component.Layout {
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout mInfo_Area2_L_FlexH_61D87E63;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_F73C3C4A;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_ABDC2642;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _progress_barL_Frame_C466FE90;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_1878E83A;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_5B7F7189;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_1BE1B6BC;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_2A4C461D;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_46CB547C;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_B008CC83;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private global::System.Object eXamlData;

        /// <summary>
        /// Created at the start of InitializeComponent. Until then it is null, and the
        /// null-conditional call in RemoveEventsInXaml does nothing.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        /// <summary>
        /// InitializeComponent must run first, because the later steps rely on the fields it
        /// assigns. UpdateLayout runs last, so it sees any changes made by SetProperties or by a
        /// subclass in InitializeAppLogic.
        /// </summary>
        public Info_Area2_L_FlexH_61D87E63() : base(LayoutTypes.FlexH) {
            InitializeComponent();
            SetProperties();

            InitializeAppLogic();
            UpdateLayout();
        }

        /// <summary>
        /// Called from the base part of construction, so a subclass constructor body has not yet
        /// run when this executes. Child fields are already assigned at this point.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }
        private void SetProperties()
        {

        }

        /// <summary>
        /// The Disposed check makes a second call return at once. Only explicit disposal runs
        /// ExitXaml. Implicit disposal goes straight to the base class.
        /// </summary>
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

        /// <summary>
        /// Builds the context that a resource markup extension receives when it resolves an
        /// ImageBox ResourceUrl. It supplies the target object chain with the child first and then
        /// its parents, the namespace prefixes, a type resolver bound to this class's assembly, and
        /// the given line and position. For the logo the chain is [image, root]. For each icon it
        /// is [image, inner layout, root].
        /// </summary>
        private static XamlServiceProvider CreateResourceServiceProvider(object[] objectAndParents, int lineNumber, int linePosition)
        {
            var serviceProvider = new XamlServiceProvider();
            var valueTargetProvider = new SimpleValueTargetProvider(objectAndParents, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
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
            serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(Info_Area2_L_FlexH_61D87E63).GetTypeInfo().Assembly));
            serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(lineNumber, linePosition)));
            return serviceProvider;
        }

        /// <summary>
        /// Creates every element before configuring any of them. It then registers all names in a
        /// new NameScope attached to the root, and sets StyleId only where it is still null. Next
        /// it copies the locals into the fields, then sets each element's size, content and layout
        /// parameters before adding it. The order of the Add calls fixes the child order. The four
        /// icons go into the inner layout first, and that layout is added to the root last.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent() {
			___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
			global::Tizen.TV.FLUX.Component.RootLayoutParam layoutParam0 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(LayoutTypes.FlexH);
			global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_F73C3C4A = new global::Tizen.TV.FLUX.Component.ImageBox { IsCreateByXaml = true };
			global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility resource1 = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility();
			global::Tizen.TV.FLUX.Component.LayoutItemParam layoutItemParam2 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_ABDC2642 = new global::Tizen.TV.FLUX.Component.TextBox ("C_TextBoxSingleLine_01") { IsCreateByXaml = true };
			global::Tizen.TV.FLUX.Component.LayoutItemParam layoutItemParam3 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.NUI.Extents unitpadding0 = new global::Tizen.NUI.Extents ();
			global::Tizen.TV.FLUX.Component.Layout _progress_barL_Frame_C466FE90 = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexV) { IsCreateByXaml = true };
			global::Tizen.TV.FLUX.Component.RootLayoutParam layoutParam1 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(LayoutTypes.FlexV);
			global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_1878E83A = new global::Tizen.TV.FLUX.Component.TextBox ("C_TextBoxSingleLine_01") { IsCreateByXaml = true };
			global::Tizen.TV.FLUX.Component.LayoutItemParam layoutItemParam4 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.NUI.Extents unitpadding1 = new global::Tizen.NUI.Extents ();
			global::Tizen.TV.FLUX.Component.RootLayoutParam layoutParam2 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(LayoutTypes.FlexH);
			global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_1BE1B6BC = new global::Tizen.TV.FLUX.Component.ImageBox { IsCreateByXaml = true };
			global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility resource2 = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility();
			global::Tizen.TV.FLUX.Component.LayoutItemParam layoutItemParam5 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_2A4C461D = new global::Tizen.TV.FLUX.Component.ImageBox { IsCreateByXaml = true };
			global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility resource3 = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility();
			global::Tizen.TV.FLUX.Component.LayoutItemParam layoutItemParam6 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_46CB547C = new global::Tizen.TV.FLUX.Component.ImageBox { IsCreateByXaml = true };
			global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility resource4 = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility();
			global::Tizen.TV.FLUX.Component.LayoutItemParam layoutItemParam7 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_B008CC83 = new global::Tizen.TV.FLUX.Component.ImageBox { IsCreateByXaml = true };
			global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility resource5 = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility();
			global::Tizen.TV.FLUX.Component.LayoutItemParam layoutItemParam8 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_5B7F7189 = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexH) { IsCreateByXaml = true };
			global::Tizen.TV.FLUX.Component.Layout mInfo_Area2_L_FlexH_61D87E63 = this;
			mInfo_Area2_L_FlexH_61D87E63.IsCreateByXaml = true;
			INameScope nsmanager = new NameScope();
			NameScope.SetNameScope (mInfo_Area2_L_FlexH_61D87E63, nsmanager);
			nsmanager.RegisterName ("mInfo_Area2_L_FlexH_61D87E63", mInfo_Area2_L_FlexH_61D87E63);
			if (mInfo_Area2_L_FlexH_61D87E63.StyleId == null) mInfo_Area2_L_FlexH_61D87E63.StyleId = "mInfo_Area2_L_FlexH_61D87E63";
			nsmanager.RegisterName ("_componentC_ImageBox_01_F73C3C4A", _componentC_ImageBox_01_F73C3C4A);
			if (_componentC_ImageBox_01_F73C3C4A.StyleId == null) _componentC_ImageBox_01_F73C3C4A.StyleId = "_componentC_ImageBox_01_F73C3C4A";
			nsmanager.RegisterName ("_componentC_TextBoxSingleLine_01_ABDC2642", _componentC_TextBoxSingleLine_01_ABDC2642);
			if (_componentC_TextBoxSingleLine_01_ABDC2642.StyleId == null) _componentC_TextBoxSingleLine_01_ABDC2642.StyleId = "_componentC_TextBoxSingleLine_01_ABDC2642";
			nsmanager.RegisterName ("_progress_barL_Frame_C466FE90", _progress_barL_Frame_C466FE90);
			if (_progress_barL_Frame_C466FE90.StyleId == null) _progress_barL_Frame_C466FE90.StyleId = "_progress_barL_Frame_C466FE90";
			nsmanager.RegisterName ("_componentC_TextBoxSingleLine_01_1878E83A", _componentC_TextBoxSingleLine_01_1878E83A);
			if (_componentC_TextBoxSingleLine_01_1878E83A.StyleId == null) _componentC_TextBoxSingleLine_01_1878E83A.StyleId = "_componentC_TextBoxSingleLine_01_1878E83A";
			nsmanager.RegisterName ("_componentL_FlexH_5B7F7189", _componentL_FlexH_5B7F7189);
			if (_componentL_FlexH_5B7F7189.StyleId == null) _componentL_FlexH_5B7F7189.StyleId = "_componentL_FlexH_5B7F7189";
			nsmanager.RegisterName ("_componentC_ImageBox_01_1BE1B6BC", _componentC_ImageBox_01_1BE1B6BC);
			if (_componentC_ImageBox_01_1BE1B6BC.StyleId == null) _componentC_ImageBox_01_1BE1B6BC.StyleId = "_componentC_ImageBox_01_1BE1B6BC";
			nsmanager.RegisterName ("_componentC_ImageBox_01_2A4C461D", _componentC_ImageBox_01_2A4C461D);
			if (_componentC_ImageBox_01_2A4C461D.StyleId == null) _componentC_ImageBox_01_2A4C461D.StyleId = "_componentC_ImageBox_01_2A4C461D";
			nsmanager.RegisterName ("_componentC_ImageBox_01_46CB547C", _componentC_ImageBox_01_46CB547C);
			if (_componentC_ImageBox_01_46CB547C.StyleId == null) _componentC_ImageBox_01_46CB547C.StyleId = "_componentC_ImageBox_01_46CB547C";
			nsmanager.RegisterName ("_componentC_ImageBox_01_B008CC83", _componentC_ImageBox_01_B008CC83);
			if (_componentC_ImageBox_01_B008CC83.StyleId == null) _componentC_ImageBox_01_B008CC83.StyleId = "_componentC_ImageBox_01_B008CC83";
			this.mInfo_Area2_L_FlexH_61D87E63 = mInfo_Area2_L_FlexH_61D87E63;
			this._componentC_ImageBox_01_F73C3C4A = _componentC_ImageBox_01_F73C3C4A;
			this._componentC_TextBoxSingleLine_01_ABDC2642 = _componentC_TextBoxSingleLine_01_ABDC2642;
			this._progress_barL_Frame_C466FE90 = _progress_barL_Frame_C466FE90;
			this._componentC_TextBoxSingleLine_01_1878E83A = _componentC_TextBoxSingleLine_01_1878E83A;
			this._componentL_FlexH_5B7F7189 = _componentL_FlexH_5B7F7189;
			this._componentC_ImageBox_01_1BE1B6BC = _componentC_ImageBox_01_1BE1B6BC;
			this._componentC_ImageBox_01_2A4C461D = _componentC_ImageBox_01_2A4C461D;
			this._componentC_ImageBox_01_46CB547C = _componentC_ImageBox_01_46CB547C;
			this._componentC_ImageBox_01_B008CC83 = _componentC_ImageBox_01_B008CC83;
			Name = "Info_Area2_L_FlexH_61D87E63";
			UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("182, 5");
			MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("182, -99999");
			MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("182, -99999");
			layoutParam0.Align = Aligns.HorizontalCenter;
			layoutParam0.ItemGap = 1;
			layoutParam0.WidthResizePolicy = ResizePolicyTypes.FillToParent;
			layoutParam0.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			layoutParam0.ExpandWidthToUIArea = false;
			layoutParam0.Rearrange = RearrangeRules.VerticalFirst;
			layoutParam0.Omission = OmissionRules.UserDefined;
			global::Tizen.TV.FLUX.Component.Padding Padding0 = new Padding();
			Padding0.Top = 0;
			Padding0.Right = 0;
			Padding0.Bottom = 0;
			Padding0.Left = 0;
			layoutParam0.Padding = Padding0;
			this.LayoutParam = layoutParam0;
			_componentC_ImageBox_01_F73C3C4A.Name = "_componentC_ImageBox_01_F73C3C4A";
			_componentC_ImageBox_01_F73C3C4A.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("15, 4");
			_componentC_ImageBox_01_F73C3C4A.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_ImageBox_01_F73C3C4A.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			resource1.FileName = "epg_logo_title_nextgentv.png";
			resource1.IsAppResource = true;
			_componentC_ImageBox_01_F73C3C4A.ResourceUrl = ((IMarkupExtension<string>)resource1).ProvideValue(CreateResourceServiceProvider(new object[]{ _componentC_ImageBox_01_F73C3C4A, mInfo_Area2_L_FlexH_61D87E63, }, 16, 162));
			_componentC_ImageBox_01_F73C3C4A.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.Fit;
			layoutItemParam2.WidthResizePolicy = ResizePolicyTypes.UseNaturalSize;
			layoutItemParam2.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			_componentC_ImageBox_01_F73C3C4A.LayoutParam = layoutItemParam2;
			mInfo_Area2_L_FlexH_61D87E63.Add(_componentC_ImageBox_01_F73C3C4A);
			_componentC_TextBoxSingleLine_01_ABDC2642.Name = "_componentC_TextBoxSingleLine_01_ABDC2642";
			_componentC_TextBoxSingleLine_01_ABDC2642.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("78, 5");
			_componentC_TextBoxSingleLine_01_ABDC2642.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_TextBoxSingleLine_01_ABDC2642.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_TextBoxSingleLine_01_ABDC2642.Text = "Program Info Area | Program Info Area | Program Info Area | ";
			_componentC_TextBoxSingleLine_01_ABDC2642.PointSize = 24;
			_componentC_TextBoxSingleLine_01_ABDC2642.ThemeTextColorChip = "CC_Basic160";
			_componentC_TextBoxSingleLine_01_ABDC2642.TextWeight = "QuavilorOneUI_400";
			_componentC_TextBoxSingleLine_01_ABDC2642.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
			_componentC_TextBoxSingleLine_01_ABDC2642.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
			_componentC_TextBoxSingleLine_01_ABDC2642.OverflowOption = 1;
			layoutItemParam3.WidthResizePolicy = ResizePolicyTypes.FillToParent;
			layoutItemParam3.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			layoutItemParam3.Omission = OmissionRules.UserDefined;
			_componentC_TextBoxSingleLine_01_ABDC2642.LayoutParam = layoutItemParam3;
			unitpadding0.Start = (ushort)0;
			unitpadding0.End = (ushort)0;
			unitpadding0.Top = (ushort)0;
			unitpadding0.Bottom = (ushort)0;
			_componentC_TextBoxSingleLine_01_ABDC2642.UnitPadding = unitpadding0;
			mInfo_Area2_L_FlexH_61D87E63.Add(_componentC_TextBoxSingleLine_01_ABDC2642);
			_progress_barL_Frame_C466FE90.Name = "_progress_barL_Frame_C466FE90";
			_progress_barL_Frame_C466FE90.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("18, 1");
			_progress_barL_Frame_C466FE90.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_progress_barL_Frame_C466FE90.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			layoutParam1.Align = Aligns.TopBegin;
			layoutParam1.ItemGap = 0;
			layoutParam1.WidthResizePolicy = ResizePolicyTypes.UseNaturalSize;
			layoutParam1.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			layoutParam1.ExpandWidthToUIArea = false;
			layoutParam1.Rearrange = RearrangeRules.VerticalFirst;
			layoutParam1.Omission = OmissionRules.UserDefined;
			global::Tizen.TV.FLUX.Component.Padding Padding1 = new Padding();
			Padding1.Top = 0;
			Padding1.Right = 0;
			Padding1.Bottom = 0;
			Padding1.Left = 0;
			layoutParam1.Padding = Padding1;
			_progress_barL_Frame_C466FE90.LayoutParam = layoutParam1;
			mInfo_Area2_L_FlexH_61D87E63.Add(_progress_barL_Frame_C466FE90);
			_componentC_TextBoxSingleLine_01_1878E83A.Name = "_componentC_TextBoxSingleLine_01_1878E83A";
			_componentC_TextBoxSingleLine_01_1878E83A.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("2, 5");
			_componentC_TextBoxSingleLine_01_1878E83A.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_TextBoxSingleLine_01_1878E83A.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_TextBoxSingleLine_01_1878E83A.Text = " | ";
			_componentC_TextBoxSingleLine_01_1878E83A.PointSize = 24;
			_componentC_TextBoxSingleLine_01_1878E83A.ThemeTextColorChip = "CC_Basic160";
			_componentC_TextBoxSingleLine_01_1878E83A.TextWeight = "QuavilorOneUI_400";
			_componentC_TextBoxSingleLine_01_1878E83A.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
			_componentC_TextBoxSingleLine_01_1878E83A.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
			_componentC_TextBoxSingleLine_01_1878E83A.OverflowOption = 1;
			layoutItemParam4.WidthResizePolicy = ResizePolicyTypes.FillToParent;
			layoutItemParam4.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			layoutItemParam4.Omission = OmissionRules.UserDefined;
			_componentC_TextBoxSingleLine_01_1878E83A.LayoutParam = layoutItemParam4;
			unitpadding1.Start = (ushort)0;
			unitpadding1.End = (ushort)0;
			unitpadding1.Top = (ushort)0;
			unitpadding1.Bottom = (ushort)0;
			_componentC_TextBoxSingleLine_01_1878E83A.UnitPadding = unitpadding1;
			mInfo_Area2_L_FlexH_61D87E63.Add(_componentC_TextBoxSingleLine_01_1878E83A);
			_componentL_FlexH_5B7F7189.Name = "_componentL_FlexH_5B7F7189";
			_componentL_FlexH_5B7F7189.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("24, 5");
			_componentL_FlexH_5B7F7189.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_componentL_FlexH_5B7F7189.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			layoutParam2.Align = Aligns.HorizontalCenter;
			layoutParam2.ItemGap = 1;
			layoutParam2.WidthResizePolicy = ResizePolicyTypes.WrapContent;
			layoutParam2.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			layoutParam2.ExpandWidthToUIArea = false;
			layoutParam2.Rearrange = RearrangeRules.VerticalFirst;
			layoutParam2.Omission = OmissionRules.UserDefined;
			global::Tizen.TV.FLUX.Component.Padding Padding2 = new Padding();
			Padding2.Top = 0;
			Padding2.Right = 0;
			Padding2.Bottom = 0;
			Padding2.Left = 0;
			layoutParam2.Padding = Padding2;
			_componentL_FlexH_5B7F7189.LayoutParam = layoutParam2;
			_componentC_ImageBox_01_1BE1B6BC.Name = "_componentC_ImageBox_01_1BE1B6BC";
			_componentC_ImageBox_01_1BE1B6BC.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
			_componentC_ImageBox_01_1BE1B6BC.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_ImageBox_01_1BE1B6BC.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			resource2.FileName = "i_icon_info_dynamicadd.svg";
			resource2.IsAppResource = true;
			_componentC_ImageBox_01_1BE1B6BC.ResourceUrl = ((IMarkupExtension<string>)resource2).ProvideValue(CreateResourceServiceProvider(new object[]{ _componentC_ImageBox_01_1BE1B6BC, _componentL_FlexH_5B7F7189, mInfo_Area2_L_FlexH_61D87E63, }, 72, 163));
			_componentC_ImageBox_01_1BE1B6BC.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.Fit;
			layoutItemParam5.WidthResizePolicy = ResizePolicyTypes.WrapContent;
			layoutItemParam5.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			_componentC_ImageBox_01_1BE1B6BC.LayoutParam = layoutItemParam5;
			_componentL_FlexH_5B7F7189.Add(_componentC_ImageBox_01_1BE1B6BC);
			_componentC_ImageBox_01_2A4C461D.Name = "_componentC_ImageBox_01_2A4C461D";
			_componentC_ImageBox_01_2A4C461D.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
			_componentC_ImageBox_01_2A4C461D.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_ImageBox_01_2A4C461D.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			resource3.FileName = "i_icon_info_169.svg";
			resource3.IsAppResource = true;
			_componentC_ImageBox_01_2A4C461D.ResourceUrl = ((IMarkupExtension<string>)resource3).ProvideValue(CreateResourceServiceProvider(new object[]{ _componentC_ImageBox_01_2A4C461D, _componentL_FlexH_5B7F7189, mInfo_Area2_L_FlexH_61D87E63, }, 77, 163));
			_componentC_ImageBox_01_2A4C461D.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.Fit;
			layoutItemParam6.WidthResizePolicy = ResizePolicyTypes.WrapContent;
			layoutItemParam6.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			_componentC_ImageBox_01_2A4C461D.LayoutParam = layoutItemParam6;
			_componentL_FlexH_5B7F7189.Add(_componentC_ImageBox_01_2A4C461D);
			_componentC_ImageBox_01_46CB547C.Name = "_componentC_ImageBox_01_46CB547C";
			_componentC_ImageBox_01_46CB547C.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
			_componentC_ImageBox_01_46CB547C.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_ImageBox_01_46CB547C.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			resource4.FileName = "i_icon_info_1080p.svg";
			resource4.IsAppResource = true;
			_componentC_ImageBox_01_46CB547C.ResourceUrl = ((IMarkupExtension<string>)resource4).ProvideValue(CreateResourceServiceProvider(new object[]{ _componentC_ImageBox_01_46CB547C, _componentL_FlexH_5B7F7189, mInfo_Area2_L_FlexH_61D87E63, }, 82, 163));
			_componentC_ImageBox_01_46CB547C.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.Fit;
			layoutItemParam7.WidthResizePolicy = ResizePolicyTypes.WrapContent;
			layoutItemParam7.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			_componentC_ImageBox_01_46CB547C.LayoutParam = layoutItemParam7;
			_componentL_FlexH_5B7F7189.Add(_componentC_ImageBox_01_46CB547C);
			_componentC_ImageBox_01_B008CC83.Name = "_componentC_ImageBox_01_B008CC83";
			_componentC_ImageBox_01_B008CC83.UnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("5, 3");
			_componentC_ImageBox_01_B008CC83.MinimumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_ImageBox_01_B008CC83.MaximumUnitSize = (UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			resource5.FileName = "i_icon_info_hd.svg";
			resource5.IsAppResource = true;
			_componentC_ImageBox_01_B008CC83.ResourceUrl = ((IMarkupExtension<string>)resource5).ProvideValue(CreateResourceServiceProvider(new object[]{ _componentC_ImageBox_01_B008CC83, _componentL_FlexH_5B7F7189, mInfo_Area2_L_FlexH_61D87E63, }, 87, 163));
			_componentC_ImageBox_01_B008CC83.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.Fit;
			layoutItemParam8.WidthResizePolicy = ResizePolicyTypes.WrapContent;
			layoutItemParam8.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
			_componentC_ImageBox_01_B008CC83.LayoutParam = layoutItemParam8;
			_componentL_FlexH_5B7F7189.Add(_componentC_ImageBox_01_B008CC83);
			mInfo_Area2_L_FlexH_61D87E63.Add(_componentL_FlexH_5B7F7189);
		}

        /// <summary>
        /// Supplies the path that __InitComponentRuntime passes to LoadFromEXamlByRelativePath. It
        /// returns no path.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath() {
            return null;
        }
        
        /// <summary>
        /// Runs whatever the removal helper's Call holds. The helper's Call has an empty body, so
        /// nothing is removed through it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml() {
            ___Info_Of_RemoveEvent___?.Call();
        }

        /// <summary>
        /// Detaches events first, then disposes the elements while the tree is still reachable,
        /// then clears eXamlData and every field. After an explicit Dispose, all of these fields
        /// read null, so code that touches them must check for that.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml() {
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;
            mInfo_Area2_L_FlexH_61D87E63 = null;
            _componentC_ImageBox_01_F73C3C4A = null;
            _componentC_TextBoxSingleLine_01_ABDC2642 = null;
            _progress_barL_Frame_C466FE90 = null;
            _componentC_TextBoxSingleLine_01_1878E83A = null;
            _componentL_FlexH_5B7F7189 = null;
            _componentC_ImageBox_01_1BE1B6BC = null;
            _componentC_ImageBox_01_2A4C461D = null;
            _componentC_ImageBox_01_46CB547C = null;
            _componentC_ImageBox_01_B008CC83 = null;
        }

        /// <summary>
        /// Builds the tree from eXaml data instead and then looks up each field by name. Each
        /// lookup string must match a name registered in InitializeComponent, or the field stays
        /// unresolved.
        /// </summary>
        private void __InitComponentRuntime() {
            eXamlData = this.LoadFromEXamlByRelativePath<Info_Area2_L_FlexH_61D87E63>(GetEXamlPath());
            mInfo_Area2_L_FlexH_61D87E63 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mInfo_Area2_L_FlexH_61D87E63");
            _componentC_ImageBox_01_F73C3C4A = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_F73C3C4A");
            _componentC_TextBoxSingleLine_01_ABDC2642 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_ABDC2642");
            _progress_barL_Frame_C466FE90 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_progress_barL_Frame_C466FE90");
            _componentC_TextBoxSingleLine_01_1878E83A = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_1878E83A");
            _componentL_FlexH_5B7F7189 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_5B7F7189");
            _componentC_ImageBox_01_1BE1B6BC = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_1BE1B6BC");
            _componentC_ImageBox_01_2A4C461D = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_2A4C461D");
            _componentC_ImageBox_01_46CB547C = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_46CB547C");
            _componentC_ImageBox_01_B008CC83 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_B008CC83");
        }

 		/// <summary>
 		/// Target type for the removal helper. Its Call method is empty.
 		/// </summary>
 		private sealed class ___Type___For___RemoveEvent___ 
            {
            public void Call()
            {
            }
            }
    }
}
