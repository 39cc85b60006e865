/*
 * Builds a fixed-size frame whose tree holds a virtual screen, a shadow image and an info area
 * with an icon and three single-line text boxes showing placeholder program name and number text.
 * The constructor runs InitializeComponent to create, name and nest every element and store it in
 * the public fields, then InitializeAppLogic, then UpdateLayout. On explicit disposal ExitXaml
 * detaches recorded events, disposes the elements and nulls the fields. __InitComponentRuntime is
 * a second way to fill the same fields, by loading the tree from a path and looking each element
 * up by its registered name.
 */
using System.ComponentModel;
using System.Reflection;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.Xaml;
using System.CodeDom.Compiler;
namespace Tizen.TV.Prism.CH_Manager
{
/// <summary>
/// The root is itself a Layout built with LayoutTypes.Fluxml, and it is registered as the first
/// named element, so mPIG_Program1_L_Frame_DBD03CD2 refers to this very instance.
/// </summary>
[XamlFilePath("res/layout/PIG_Program1_L_Frame_DBD03CD2.xaml")]
[XamlCompilation(XamlCompilationOptions.Compile)]
public class PIG_Program1_L_Frame_DBD03CD2 : Layout
{
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout mPIG_Program1_L_Frame_DBD03CD2;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.VirtualScreenComponent _componentC_VirtualScreen_01_FC3F51FF;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.ImageBox _i_img_shadowC_ImageBox_01_C930D0CF;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout _infoAreaL_FlexV_12B8D135;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout _groupL_FlexH_CE798A62;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout _iconL_FlexV_23002B78;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.ImageBox _mainImageC_ImageBox_01_0947AF7C;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout _nameL_FlexV_DF321040;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout _channel_NameL_FlexH_5CB0942F;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_D3C03900;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout _channel_NumL_FlexH_5B546004;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_2866EC46;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_FE6E06C3;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private object eXamlData;
		/// <summary>
		/// Its Call is invoked by RemoveEventsInXaml during ExitXaml; it is created at the start of
		/// InitializeComponent.
		/// </summary>
		private  ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
		/// <summary>
		/// Order matters: InitializeAppLogic and UpdateLayout run only after InitializeComponent
		/// has filled every element field, so an override can use them; being virtual and called
		/// from the constructor, an override runs before any derived constructor body.
		/// </summary>
		public PIG_Program1_L_Frame_DBD03CD2() : base(LayoutTypes.Fluxml)
		{
			InitializeComponent();
            SetProperties();
            InitializeAppLogic();
            UpdateLayout();
        }

        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }
		/// <summary>
		/// The Disposed check makes a repeated call do nothing, and ExitXaml runs only on Explicit
		/// disposal; other dispose types go straight to the base.
		/// </summary>
		protected override void Dispose(DisposeTypes type)
		{
			if(this.Disposed)
			{
				return;
			}

			if(type == DisposeTypes.Explicit)
			{
				ExitXaml();
			}

			base.Dispose(type);
		}

		/// <summary>
		/// Creates all elements and their layout params first, then registers each under a name in
		/// a new name scope, setting StyleId to that name only when none is set, and copies them to
		/// the fields. Sizes and content are set next and children are added bottom-up: text boxes
		/// into their rows, rows into the name column, icon and name column into the group, group
		/// into the info area, info area into the root. Each image URL comes from
		/// XamlResourceUtility used as a markup extension, given a provider that lists the target
		/// ImageBox and its ancestors.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private void InitializeComponent()
		{
			___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
			var _PIG_Program1_L_Frame_ROOT_PARAM = new RootLayoutParam(LayoutTypes.Fluxml) {  Align = Aligns.Top, ItemGap = (int)0, Padding = new Padding() { Top = (int)0, Right = (int)0, Bottom = (int)0, Left = (int)0 }, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Horizontal, Omission = OmissionRules.None };
			var _componentC_VirtualScreen_01 = new VirtualScreenComponent("C_VirtualScreenComponent_01",0,"",false) { IsCreateByXaml = true};
			var _i_img_shadow_SVG = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility
			{
				FileName = "i_img_shadow.svg",
				IsAppResource = true,
			};
			var _C_ImageBox_01_ITEM_INFO = new LayoutItemParam{ WidthResizePolicy = ResizePolicyTypes.FitToChild, HeightResizePolicy = ResizePolicyTypes.FitToChild, Weight = 0};
			var _C_ImageBox_01 = new ImageBox() { IsCreateByXaml = true};
			var _infoAreaL_ROOT_PARAM = new RootLayoutParam(LayoutTypes.FlexV) {  Align = Aligns.Bottom, ItemGap = (int)0, Padding = new Padding() { Top = (int)0, Right = (int)0, Bottom = (int)1, Left = (int)2 }, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Horizontal, Omission = OmissionRules.None };
			var _infoAreaL = new Layout(LayoutTypes.FlexV) { IsCreateByXaml = true};
			var _i_img_sw_error_SVG = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility
			{
				FileName = "i_img_sw_error",
				IsAppResource = false,
			};
			var _iconL_LayoutParam = new LayoutItemParam{ WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 1};
			var _mainImageC_ImageBox_01 = new ImageBox() { IsCreateByXaml = true};
			var _groupL_ROOT_PARAM = new RootLayoutParam(LayoutTypes.FlexH) {  Align = Aligns.VerticalCenter, ItemGap = (int)2, Padding = new Padding() { Top = (int)0, Right = (int)0, Bottom = (int)0, Left = (int)0 }, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Horizontal, Omission = OmissionRules.None };
			var _groupL = new Layout(LayoutTypes.FlexH) { IsCreateByXaml = true};
			var _iconL_ROOT_PARAM = new RootLayoutParam(LayoutTypes.FlexV) {  Align = Aligns.Top, ItemGap = (int)0, Padding = new Padding() { Top = (int)0, Right = (int)0, Bottom = (int)0, Left = (int)0 }, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Horizontal, Omission = OmissionRules.None };
			var _iconL = new Layout(LayoutTypes.FlexV) { IsCreateByXaml = true};
			var _nameL_ROOT_PARAM = new RootLayoutParam(LayoutTypes.FlexV) {  Align = Aligns.Top, ItemGap = (int)0, Padding = new Padding() { Top = (int)0, Right = (int)0, Bottom = (int)0, Left = (int)0 }, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Horizontal, Omission = OmissionRules.None };
			var _nameL = new Layout(LayoutTypes.FlexV) { IsCreateByXaml = true};
			var _channel_NameL_ROOT_PARAM = new RootLayoutParam(LayoutTypes.FlexH) {  Align = Aligns.Top, ItemGap = (int)0, Padding = new Padding() { Top = (int)0, Right = (int)0, Bottom = (int)0, Left = (int)0 }, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Horizontal, Omission = OmissionRules.None };
			var _channel_NameL = new Layout(LayoutTypes.FlexH) { IsCreateByXaml = true};
			var _C_TextBoxSingleLine_01_ITEM_INFO = new LayoutItemParam{ WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Omission = OmissionRules.None};
			var _C_TextBoxSingleLine_01_UnitPadding = new global::Tizen.NUI.Extents() { Start = (ushort)0, End = (ushort)0, Top = (ushort)0, Bottom = (ushort)0 };
			var _C_TextBoxSingleLine_01 = new TextBox("C_TextBoxSingleLine_01") { IsCreateByXaml = true};
			var _channel_NumL_ROOT_PARAM = new RootLayoutParam(LayoutTypes.FlexH) {  Align = Aligns.Top, ItemGap = (int)1, Padding = new Padding() { Top = (int)0, Right = (int)0, Bottom = (int)0, Left = (int)0 }, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Horizontal, Omission = OmissionRules.None };
			var _channel_NumL = new Layout(LayoutTypes.FlexH) { IsCreateByXaml = true};
			var _C_TextBoxSingleLine_01_ITEM_INFO_1 = new LayoutItemParam{ WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Omission = OmissionRules.None};
			var _C_TextBoxSingleLine_01_UnitPadding_1 = new global::Tizen.NUI.Extents() { Start = (ushort)0, End = (ushort)0, Top = (ushort)0, Bottom = (ushort)0 };
			var _C_TextBoxSingleLine_01_1 = new TextBox("C_TextBoxSingleLine_01") { IsCreateByXaml = true};
			var _C_TextBoxSingleLine_01_ITEM_INFO_2 = new LayoutItemParam{ WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Omission = OmissionRules.None};
			var _C_TextBoxSingleLine_01_UnitPadding_2 = new global::Tizen.NUI.Extents() { Start = (ushort)0, End = (ushort)0, Top = (ushort)0, Bottom = (ushort)0 };
			var _C_TextBoxSingleLine_01_2 = new TextBox("C_TextBoxSingleLine_01") { IsCreateByXaml = true};
			PIG_Program1_L_Frame_DBD03CD2 PIG_Program1_L_Frame_DBD03CD2 = this;
			PIG_Program1_L_Frame_DBD03CD2.IsCreateByXaml = true;
			
			var __nameScope = new global::Tizen.NUI.Binding.Internals.NameScope();
			global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope((global::Tizen.NUI.Binding.BindableObject)PIG_Program1_L_Frame_DBD03CD2, (global::Tizen.NUI.Binding.Internals.INameScope)__nameScope);
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("mPIG_Program1_L_Frame_DBD03CD2", PIG_Program1_L_Frame_DBD03CD2);
			if (PIG_Program1_L_Frame_DBD03CD2.StyleId == null)
				PIG_Program1_L_Frame_DBD03CD2.StyleId = "mPIG_Program1_L_Frame_DBD03CD2";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_componentC_VirtualScreen_01_FC3F51FF", _componentC_VirtualScreen_01);
			if (_componentC_VirtualScreen_01.StyleId == null)
				_componentC_VirtualScreen_01.StyleId = "_componentC_VirtualScreen_01_FC3F51FF";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_i_img_shadowC_ImageBox_01_C930D0CF", _C_ImageBox_01);
			if (_C_ImageBox_01.StyleId == null)
				_C_ImageBox_01.StyleId = "_i_img_shadowC_ImageBox_01_C930D0CF";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_infoAreaL_FlexV_12B8D135", _infoAreaL);
			if (_infoAreaL.StyleId == null)
				_infoAreaL.StyleId = "_infoAreaL_FlexV_12B8D135";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_groupL_FlexH_CE798A62", _groupL);
			if (_groupL.StyleId == null)
				_groupL.StyleId = "_groupL_FlexH_CE798A62";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_iconL_FlexV_23002B78", _iconL);
			if (_iconL.StyleId == null)
				_iconL.StyleId = "_iconL_FlexV_23002B78";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_mainImageC_ImageBox_01_0947AF7C", _mainImageC_ImageBox_01);
			if (_mainImageC_ImageBox_01.StyleId == null)
				_mainImageC_ImageBox_01.StyleId = "_mainImageC_ImageBox_01_0947AF7C";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_nameL_FlexV_DF321040", _nameL);
			if (_nameL.StyleId == null)
				_nameL.StyleId = "_nameL_FlexV_DF321040";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_channel_NameL_FlexH_5CB0942F", _channel_NameL);
			if (_channel_NameL.StyleId == null)
				_channel_NameL.StyleId = "_channel_NameL_FlexH_5CB0942F";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_componentC_TextBoxSingleLine_01_D3C03900", _C_TextBoxSingleLine_01);
			if (_C_TextBoxSingleLine_01.StyleId == null)
				_C_TextBoxSingleLine_01.StyleId = "_componentC_TextBoxSingleLine_01_D3C03900";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_channel_NumL_FlexH_5B546004", _channel_NumL);
			if (_channel_NumL.StyleId == null)
				_channel_NumL.StyleId = "_channel_NumL_FlexH_5B546004";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_componentC_TextBoxSingleLine_01_2866EC46", _C_TextBoxSingleLine_01_1);
			if (_C_TextBoxSingleLine_01_1.StyleId == null)
				_C_TextBoxSingleLine_01_1.StyleId = "_componentC_TextBoxSingleLine_01_2866EC46";
			((global::Tizen.NUI.Binding.Internals.INameScope)__nameScope).RegisterName("_componentC_TextBoxSingleLine_01_FE6E06C3", _C_TextBoxSingleLine_01_2);
			if (_C_TextBoxSingleLine_01_2.StyleId == null)
				_C_TextBoxSingleLine_01_2.StyleId = "_componentC_TextBoxSingleLine_01_FE6E06C3";

			mPIG_Program1_L_Frame_DBD03CD2 = PIG_Program1_L_Frame_DBD03CD2;
			_componentC_VirtualScreen_01_FC3F51FF = _componentC_VirtualScreen_01;
			_i_img_shadowC_ImageBox_01_C930D0CF = _C_ImageBox_01;
			_infoAreaL_FlexV_12B8D135 = _infoAreaL;
			_groupL_FlexH_CE798A62 = _groupL;
			_iconL_FlexV_23002B78 = _iconL;
			_mainImageC_ImageBox_01_0947AF7C = _mainImageC_ImageBox_01;
			_nameL_FlexV_DF321040 = _nameL;
			_channel_NameL_FlexH_5CB0942F = _channel_NameL;
			_componentC_TextBoxSingleLine_01_D3C03900 = _C_TextBoxSingleLine_01;
			_channel_NumL_FlexH_5B546004 = _channel_NumL;
			_componentC_TextBoxSingleLine_01_2866EC46 = _C_TextBoxSingleLine_01_1;
			_componentC_TextBoxSingleLine_01_FE6E06C3 = _C_TextBoxSingleLine_01_2;
			PIG_Program1_L_Frame_DBD03CD2.Name = "PIG_Program1_L_Frame_DBD03CD2";
			PIG_Program1_L_Frame_DBD03CD2.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
			PIG_Program1_L_Frame_DBD03CD2.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			PIG_Program1_L_Frame_DBD03CD2.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			PIG_Program1_L_Frame_DBD03CD2.LayoutParam = _PIG_Program1_L_Frame_ROOT_PARAM;
			_componentC_VirtualScreen_01.Name = "_componentC_VirtualScreen_01_FC3F51FF";
			_componentC_VirtualScreen_01.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
			_componentC_VirtualScreen_01.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_componentC_VirtualScreen_01.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
			PIG_Program1_L_Frame_DBD03CD2.Add(_componentC_VirtualScreen_01);
			_C_ImageBox_01.Name = "_i_img_shadowC_ImageBox_01_C930D0CF";
			_C_ImageBox_01.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
			_C_ImageBox_01.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_C_ImageBox_01.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			var _i_img_shadow_Provider = new global::Tizen.NUI.Xaml.XamlServiceProvider();
			var _i_img_shadow_Target = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[]
			{
				_C_ImageBox_01,
				PIG_Program1_L_Frame_DBD03CD2,
			}, ImageBox.ResourceUrlProperty);
			_i_img_shadow_Provider.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), _i_img_shadow_Target);
			_i_img_shadow_Provider.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), _i_img_shadow_Target);
			var _i_img_shadow_Namespaces = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
			_i_img_shadow_Namespaces.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
			_i_img_shadow_Namespaces.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
			_i_img_shadow_Namespaces.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
			_i_img_shadow_Namespaces.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
			_i_img_shadow_Namespaces.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
			_i_img_shadow_Namespaces.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
			_i_img_shadow_Namespaces.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
			_i_img_shadow_Namespaces.Add("l", "clr-namespace:Tizen.TV.Prism.CH_Manager");
			_i_img_shadow_Namespaces.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
			_i_img_shadow_Namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			_i_img_shadow_Provider.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(_i_img_shadow_Namespaces, typeof(PIG_Program1_L_Frame_DBD03CD2).GetTypeInfo().Assembly));
			_i_img_shadow_Provider.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(21, 169)));
			_C_ImageBox_01.ResourceUrl = ((global::Tizen.NUI.Xaml.IMarkupExtension<string>)_i_img_shadow_SVG).ProvideValue(_i_img_shadow_Provider);
			_C_ImageBox_01.ScaleType = ImageBox.ScaleTypes.Fit;
			_C_ImageBox_01.LayoutParam = _C_ImageBox_01_ITEM_INFO;
			PIG_Program1_L_Frame_DBD03CD2.Add(_C_ImageBox_01);
			_infoAreaL.Name = "_infoAreaL_FlexV_12B8D135";
			_infoAreaL.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
			_infoAreaL.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_infoAreaL.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_infoAreaL.LayoutParam = _infoAreaL_ROOT_PARAM;
			_groupL.Name = "_groupL_FlexH_CE798A62";
			_groupL.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9");
			_groupL.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_groupL.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_groupL.LayoutParam = _groupL_ROOT_PARAM;
			_iconL.Name = "_iconL_FlexV_23002B78";
			_iconL.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
			_iconL.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_iconL.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_iconL.LayoutParam = _iconL_ROOT_PARAM;
			_mainImageC_ImageBox_01.Name = "_mainImageC_ImageBox_01_0947AF7C";
			_mainImageC_ImageBox_01.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
			_mainImageC_ImageBox_01.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
			_mainImageC_ImageBox_01.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
			var _i_img_sw_error_Provider = new global::Tizen.NUI.Xaml.XamlServiceProvider();
			var _i_img_sw_error_Target = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[]
			{
				_mainImageC_ImageBox_01,
				_iconL,
				_groupL,
				_infoAreaL,
				PIG_Program1_L_Frame_DBD03CD2,
			}, ImageBox.ResourceUrlProperty);
			_i_img_sw_error_Provider.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), _i_img_sw_error_Target);
			_i_img_sw_error_Provider.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), _i_img_sw_error_Target);
			var _i_img_sw_error_Namespaces = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
			_i_img_sw_error_Namespaces.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
			_i_img_sw_error_Namespaces.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
			_i_img_sw_error_Namespaces.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
			_i_img_sw_error_Namespaces.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
			_i_img_sw_error_Namespaces.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
			_i_img_sw_error_Namespaces.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
			_i_img_sw_error_Namespaces.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
			_i_img_sw_error_Namespaces.Add("l", "clr-namespace:Tizen.TV.Prism.CH_Manager");
			_i_img_sw_error_Namespaces.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
			_i_img_sw_error_Namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			_i_img_sw_error_Provider.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(_i_img_sw_error_Namespaces, typeof(PIG_Program1_L_Frame_DBD03CD2).GetTypeInfo().Assembly));
			_i_img_sw_error_Provider.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(68, 167)));
			_mainImageC_ImageBox_01.ResourceUrl = ((global::Tizen.NUI.Xaml.IMarkupExtension<string>)_i_img_sw_error_SVG).ProvideValue(_i_img_sw_error_Provider);
			_mainImageC_ImageBox_01.ScaleType = ImageBox.ScaleTypes.Fit;
			_mainImageC_ImageBox_01.LayoutParam = _iconL_LayoutParam;
			_iconL.Add(_mainImageC_ImageBox_01);
			_groupL.Add(_iconL);
			_nameL.Name = "_nameL_FlexV_DF321040";
			_nameL.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9");
			_nameL.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_nameL.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_nameL.LayoutParam = _nameL_ROOT_PARAM;
			_channel_NameL.Name = "_channel_NameL_FlexH_5CB0942F";
			_channel_NameL.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 5");
			_channel_NameL.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_channel_NameL.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_channel_NameL.LayoutParam = _channel_NameL_ROOT_PARAM;
			_C_TextBoxSingleLine_01.Name = "_componentC_TextBoxSingleLine_01_D3C03900";
			_C_TextBoxSingleLine_01.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 5");
			_C_TextBoxSingleLine_01.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_C_TextBoxSingleLine_01.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_C_TextBoxSingleLine_01.Text = "Program Name";
			_C_TextBoxSingleLine_01.PointSize = 24;
			_C_TextBoxSingleLine_01.TextWeight = "QuavilorOneUI_600";
			_C_TextBoxSingleLine_01.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
			_C_TextBoxSingleLine_01.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
			_C_TextBoxSingleLine_01.OverflowOption = (int)1;
			_C_TextBoxSingleLine_01.LayoutParam = _C_TextBoxSingleLine_01_ITEM_INFO;
			_C_TextBoxSingleLine_01.UnitPadding = _C_TextBoxSingleLine_01_UnitPadding;
			_channel_NameL.Add(_C_TextBoxSingleLine_01);
			_nameL.Add(_channel_NameL);
			_channel_NumL.Name = "_channel_NumL_FlexH_5B546004";
			_channel_NumL.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("36, 4");
			_channel_NumL.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_channel_NumL.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
			_channel_NumL.LayoutParam = _channel_NumL_ROOT_PARAM;
			_C_TextBoxSingleLine_01_1.Name = "_componentC_TextBoxSingleLine_01_2866EC46";
			_C_TextBoxSingleLine_01_1.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("10, 4");
			_C_TextBoxSingleLine_01_1.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_C_TextBoxSingleLine_01_1.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_C_TextBoxSingleLine_01_1.Text = "8888-88";
			_C_TextBoxSingleLine_01_1.PointSize = 20;
			_C_TextBoxSingleLine_01_1.TextWeight = "QuavilorOneUI_400";
			_C_TextBoxSingleLine_01_1.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
			_C_TextBoxSingleLine_01_1.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
			_C_TextBoxSingleLine_01_1.OverflowOption = (int)1;
			_C_TextBoxSingleLine_01_1.LayoutParam = _C_TextBoxSingleLine_01_ITEM_INFO_1;
			_C_TextBoxSingleLine_01_1.UnitPadding = _C_TextBoxSingleLine_01_UnitPadding_1;
			_channel_NumL.Add(_C_TextBoxSingleLine_01_1);
			_C_TextBoxSingleLine_01_2.Name = "_componentC_TextBoxSingleLine_01_FE6E06C3";
			_C_TextBoxSingleLine_01_2.UnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("26, 4");
			_C_TextBoxSingleLine_01_2.MinimumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_C_TextBoxSingleLine_01_2.MaximumUnitSize = (UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			_C_TextBoxSingleLine_01_2.Text = "Text32 Text32 Text32 Text32";
			_C_TextBoxSingleLine_01_2.PointSize = 20;
			_C_TextBoxSingleLine_01_2.TextWeight = "QuavilorOneUI_400";
			_C_TextBoxSingleLine_01_2.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
			_C_TextBoxSingleLine_01_2.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
			_C_TextBoxSingleLine_01_2.OverflowOption = (int)1;
			_C_TextBoxSingleLine_01_2.LayoutParam = _C_TextBoxSingleLine_01_ITEM_INFO_2;
			_C_TextBoxSingleLine_01_2.UnitPadding = _C_TextBoxSingleLine_01_UnitPadding_2;
			_channel_NumL.Add(_C_TextBoxSingleLine_01_2);
			_nameL.Add(_channel_NumL);
			_groupL.Add(_nameL);
			_infoAreaL.Add(_groupL);
			PIG_Program1_L_Frame_DBD03CD2.Add(_infoAreaL);
		}

		/// <summary>
		/// Supplies the relative path that __InitComponentRuntime loads from; here it returns null.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private string GetEXamlPath ()
		{
			return null;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		void RemoveEventsInXaml()
		{
			// The null-conditional call does nothing if InitializeComponent has not created the
			// holder yet.
			___Info_Of_RemoveEvent___?.Call();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml()
		{
			RemoveEventsInXaml();
			this.DisposeXamlElements();
			eXamlData = null;

			// Clearing every field drops the references to elements that DisposeXamlElements has
			// just disposed.
			mPIG_Program1_L_Frame_DBD03CD2 = null;
			_componentC_VirtualScreen_01_FC3F51FF = null;
			_i_img_shadowC_ImageBox_01_C930D0CF = null;
			_infoAreaL_FlexV_12B8D135 = null;
			_groupL_FlexH_CE798A62 = null;
			_iconL_FlexV_23002B78 = null;
			_mainImageC_ImageBox_01_0947AF7C = null;
			_nameL_FlexV_DF321040 = null;
			_channel_NameL_FlexH_5CB0942F = null;
			_componentC_TextBoxSingleLine_01_D3C03900 = null;
			_channel_NumL_FlexH_5B546004 = null;
			_componentC_TextBoxSingleLine_01_2866EC46 = null;
			_componentC_TextBoxSingleLine_01_FE6E06C3 = null;
		}

		/// <summary>
		/// Each lookup uses the same name InitializeComponent registers, so renaming an element
		/// means changing both places.
		/// </summary>
		private void __InitComponentRuntime()
		{
			eXamlData = this.LoadFromEXamlByRelativePath<PIG_Program1_L_Frame_DBD03CD2>(GetEXamlPath());

			mPIG_Program1_L_Frame_DBD03CD2 = this
				.FindByName<global::Tizen.TV.FLUX.Component.Layout>(
					"mPIG_Program1_L_Frame_DBD03CD2");
			_componentC_VirtualScreen_01_FC3F51FF = this
				.FindByName<global::Tizen.TV.FLUX.Component.VirtualScreenComponent>(
					"_componentC_VirtualScreen_01_FC3F51FF");
			_i_img_shadowC_ImageBox_01_C930D0CF = this
				.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>(
					"_i_img_shadowC_ImageBox_01_C930D0CF");
			_infoAreaL_FlexV_12B8D135 = this
				.FindByName<global::Tizen.TV.FLUX.Component.Layout>(
					"_infoAreaL_FlexV_12B8D135");
			_groupL_FlexH_CE798A62 = this
				.FindByName<global::Tizen.TV.FLUX.Component.Layout>(
					"_groupL_FlexH_CE798A62");
			_iconL_FlexV_23002B78 = this
				.FindByName<global::Tizen.TV.FLUX.Component.Layout>(
					"_iconL_FlexV_23002B78");
			_mainImageC_ImageBox_01_0947AF7C = this
				.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>(
					"_mainImageC_ImageBox_01_0947AF7C");
			_nameL_FlexV_DF321040 = this
				.FindByName<global::Tizen.TV.FLUX.Component.Layout>(
					"_nameL_FlexV_DF321040");
			_channel_NameL_FlexH_5CB0942F = this
				.FindByName<global::Tizen.TV.FLUX.Component.Layout>(
					"_channel_NameL_FlexH_5CB0942F");
			_componentC_TextBoxSingleLine_01_D3C03900 = this
				.FindByName<global::Tizen.TV.FLUX.Component.TextBox>(
					"_componentC_TextBoxSingleLine_01_D3C03900");
			_channel_NumL_FlexH_5B546004 = this
				.FindByName<global::Tizen.TV.FLUX.Component.Layout>(
					"_channel_NumL_FlexH_5B546004");
			_componentC_TextBoxSingleLine_01_2866EC46 = this
				.FindByName<global::Tizen.TV.FLUX.Component.TextBox>(
					"_componentC_TextBoxSingleLine_01_2866EC46");
			_componentC_TextBoxSingleLine_01_FE6E06C3 = this
				.FindByName<global::Tizen.TV.FLUX.Component.TextBox>(
					"_componentC_TextBoxSingleLine_01_FE6E06C3");
		}
		/// <summary>
		/// Call has an empty body, so RemoveEventsInXaml detaches nothing through it.
		/// </summary>
		sealed class ___Type___For___RemoveEvent___
		{
			public ___Type___For___RemoveEvent___ () {}
			public 
			void Call (
				)
			{
			}
		}
	}
} // Namespace
