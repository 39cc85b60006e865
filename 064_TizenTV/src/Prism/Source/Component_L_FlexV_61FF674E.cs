/*
 * Builds a fixed view tree in code and exposes a few methods to fill it. The root is a vertical
 * layout of 205x33 units holding a horizontal row and a title text box. The row starts with one
 * vertical template column, an icon frame above a name text, which is hidden at start. The
 * constructor builds the tree, binds private aliases to parts of it, hides the template and two
 * images, blanks the title, then lets subclasses add logic before the first layout pass.
 * AddSourceItem appends layouts to the row, and explicit disposal drops the references to every
 * named element.
 */
using System.ComponentModel;

using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Source
{
    [XamlFilePath("res/layout/Component_L_FlexV_61FF674E.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class Component_L_FlexV_61FF674E : Layout
    {
        /// <summary>
        /// Alias of the 205x8 text box added last to the root; assigned in Initialize and not
        /// cleared by ExitXaml.
        /// </summary>
        private TextBox title;
        private TextBox sourceName;
        private ImageBox sourceIcon;
        /// <summary>
        /// Alias of the horizontal row (205x24); AddSourceItem appends into it, after the hidden
        /// template column.
        /// </summary>
        private Layout sourceLayout;
        /// <summary>
        /// Alias of the 34x24 vertical column holding the icon frame and the "Source name" text;
        /// Initialize hides it.
        /// </summary>
        private Layout sourceTemplate;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout mComponent_L_FlexV_61FF674E;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _componentL_FlexH_50CC3901;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _componentL_FlexV_D66A8041;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _layoutsL_Frame_ECEECAA1;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _loadingL_Frame_CE0814FE;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_7206B5EA;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _loadingL_FlexV_271C4678;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Loading _loadingC_Loading_01_D4B7AD60;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.Layout _groupL_Frame_57780AA6;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_B6F3DE79;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_7C49B2E4;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_CB8E1A9D;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_C39E1389;
        /// <summary>
        /// Assigned only by __InitComponentRuntime and set to null again in ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] private object eXamlData;
        #pragma warning disable 0169, 0414
private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
#pragma warning restore 0169, 0414
        /// <summary>
        /// InitializeComponent must run first because Initialize calls Hide on the fields it
        /// creates and would hit null references otherwise; UpdateLayout runs last so the first
        /// layout already reflects the hidden template and the blank title.
        /// </summary>
        public Component_L_FlexV_61FF674E() : base(0)
        {
            InitializeComponent();
            Initialize();
            SetProperties();
            InitializeAppLogic();
            UpdateLayout();
        }

        /// <summary>
        /// If sourceLayout is null nothing is added, yet UpdateLayout still runs; each call
        /// triggers its own layout pass, so adding n items one by one costs n passes.
        /// </summary>
        public void AddSourceItem(Layout layout)
        {
            sourceLayout?.Add(layout);
            UpdateLayout();
        }

        /// <summary>
        /// Writes only when title.IsEmpty() returns false, and does not call UpdateLayout, so the
        /// fixed 205x8 box keeps its size whatever the string length.
        /// </summary>
        public void SetLoadingTitle(string str)
        {
            if (!title.IsEmpty())
            {
                title.Text = str;
            }
        }

        /// <summary>
        /// Same guard as SetLoadingTitle, but always writes the fixed scanning text.
        /// </summary>
        public void HiLoadingTitle()
        {
            if (!title.IsEmpty())
            {
                title.Text = "Scanning for devices...";
            }
        }

        /// <summary>
        /// Hides the loading background image and the device icon, while the group background image
        /// stays visible inside the template; the template itself is then hidden, and the "Title"
        /// placeholder is replaced by an empty string.
        /// </summary>
        protected void Initialize()
        {
            _componentsC_ImageBox_01_7C49B2E4.Hide();
            _componentsC_ImageBox_01_7206B5EA.Hide();

            title = _componentC_TextBoxSingleLine_01_C39E1389;
            sourceName = _componentC_TextBoxSingleLine_01_CB8E1A9D;

            sourceLayout = _componentL_FlexH_50CC3901;
            sourceTemplate = _componentL_FlexV_D66A8041;

            if (!sourceTemplate.IsEmpty())
            {
                sourceTemplate.Hide();
            }

            if (!title.IsEmpty())
            {
                title.Text = "";
            }
        }

        /// <summary>
        /// Runs after Initialize, so overrides can use title, sourceLayout and sourceTemplate; it
        /// runs before the first UpdateLayout.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {            
        }

        private void SetProperties()
        {
        }

        /// <summary>
        /// The Disposed check makes a second call return at once; only Explicit disposal runs
        /// ExitXaml, and base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }

            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                ExitXaml();
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Creates every element, registers each in a new name scope under its field name and
        /// copies that name into StyleId when none is set. It then sizes each element and nests
        /// them: row, template column, a 16x16 frame with a loading frame (image plus spinner
        /// column) and a group frame (background plus device icon), then the name text. The title
        /// box is added to the root last.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();

            IsCreateByXaml = true;
            mComponent_L_FlexV_61FF674E = this;
            _componentL_FlexH_50CC3901 = new Layout(LayoutTypes.Horizontal) { IsCreateByXaml = true };
            _componentL_FlexV_D66A8041 = new Layout(LayoutTypes.Vertical) { IsCreateByXaml = true };
            _layoutsL_Frame_ECEECAA1 = new Layout(LayoutTypes.Frame) { IsCreateByXaml = true };
            _loadingL_Frame_CE0814FE = new Layout(LayoutTypes.Frame) { IsCreateByXaml = true };
            _componentsC_ImageBox_01_7206B5EA = new ImageBox { IsCreateByXaml = true };
            _loadingL_FlexV_271C4678 = new Layout(LayoutTypes.Vertical) { IsCreateByXaml = true };
            _loadingC_Loading_01_D4B7AD60 = new Loading("C_Loading_01") { IsCreateByXaml = true };
            _groupL_Frame_57780AA6 = new Layout(LayoutTypes.Frame) { IsCreateByXaml = true };
            _componentsC_ImageBox_01_B6F3DE79 = new ImageBox { IsCreateByXaml = true };
            _componentsC_ImageBox_01_7C49B2E4 = new ImageBox { IsCreateByXaml = true };
            _componentC_TextBoxSingleLine_01_CB8E1A9D = new TextBox("C_TextBoxSingleLine_01") { IsCreateByXaml = true };
            _componentC_TextBoxSingleLine_01_C39E1389 = new TextBox("C_TextBoxSingleLine_01") { IsCreateByXaml = true };

            var nameScope = new Tizen.NUI.Binding.Internals.NameScope();
            Tizen.NUI.Binding.Internals.NameScope.SetNameScope(this, nameScope);
            var namedElements = new (string Name, Tizen.NUI.BaseComponents.View Element)[]
            {
                ("mComponent_L_FlexV_61FF674E", this),
                ("_componentL_FlexH_50CC3901", _componentL_FlexH_50CC3901),
                ("_componentL_FlexV_D66A8041", _componentL_FlexV_D66A8041),
                ("_layoutsL_Frame_ECEECAA1", _layoutsL_Frame_ECEECAA1),
                ("_loadingL_Frame_CE0814FE", _loadingL_Frame_CE0814FE),
                ("_componentsC_ImageBox_01_7206B5EA", _componentsC_ImageBox_01_7206B5EA),
                ("_loadingL_FlexV_271C4678", _loadingL_FlexV_271C4678),
                ("_loadingC_Loading_01_D4B7AD60", _loadingC_Loading_01_D4B7AD60),
                ("_groupL_Frame_57780AA6", _groupL_Frame_57780AA6),
                ("_componentsC_ImageBox_01_B6F3DE79", _componentsC_ImageBox_01_B6F3DE79),
                ("_componentsC_ImageBox_01_7C49B2E4", _componentsC_ImageBox_01_7C49B2E4),
                ("_componentC_TextBoxSingleLine_01_CB8E1A9D", _componentC_TextBoxSingleLine_01_CB8E1A9D),
                ("_componentC_TextBoxSingleLine_01_C39E1389", _componentC_TextBoxSingleLine_01_C39E1389),
            };
            foreach (var (name, element) in namedElements)
            {
                ((Tizen.NUI.Binding.Internals.INameScope)nameScope).RegisterName(name, element);
                if (element.StyleId == null)
                {
                    element.StyleId = name;
                }
            }

            var namespaceResolver = new XmlNamespaceResolver();
            namespaceResolver.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
            namespaceResolver.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            namespaceResolver.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            namespaceResolver.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            namespaceResolver.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            namespaceResolver.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            namespaceResolver.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            namespaceResolver.Add("l", "clr-namespace:Tizen.TV.Prism.Source");
            namespaceResolver.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            namespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            var xamlAssembly = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(Component_L_FlexV_61FF674E)).Assembly;

            Name = "Component_L_FlexV_61FF674E";
            UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("205, 33");
            LayoutParam = new FluxLayoutParam(LayoutTypes.Vertical) { Align = Aligns.TopCenter, ItemGap = 1, WidthResizePolicy = ResizePolicyTypes.WrapContent, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Default, Omission = OmissionRules.None, Padding = new Padding { Top = 0, Right = 0, Bottom = 0, Left = 0 } };

            _componentL_FlexH_50CC3901.Name = "_componentL_FlexH_50CC3901";
            _componentL_FlexH_50CC3901.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("205, 24");
            _componentL_FlexH_50CC3901.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _componentL_FlexH_50CC3901.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _componentL_FlexH_50CC3901.LayoutParam = new FluxLayoutParam(LayoutTypes.Horizontal) { Align = Aligns.Center, ItemGap = 1, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Default, Omission = OmissionRules.None, Padding = new Padding { Top = 0, Right = 0, Bottom = 0, Left = 0 } };

            _componentL_FlexV_D66A8041.Name = "_componentL_FlexV_D66A8041";
            _componentL_FlexV_D66A8041.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("34, 24");
            _componentL_FlexV_D66A8041.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _componentL_FlexV_D66A8041.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _componentL_FlexV_D66A8041.LayoutParam = new FluxLayoutParam(LayoutTypes.Vertical) { Align = Aligns.TopCenter, ItemGap = 1, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Default, Omission = OmissionRules.None, Padding = new Padding { Top = 0, Right = 0, Bottom = 0, Left = 0 } };

            _layoutsL_Frame_ECEECAA1.Name = "_layoutsL_Frame_ECEECAA1";
            _layoutsL_Frame_ECEECAA1.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            _layoutsL_Frame_ECEECAA1.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _layoutsL_Frame_ECEECAA1.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _layoutsL_Frame_ECEECAA1.LayoutParam = new FluxLayoutParam(LayoutTypes.Frame) { Align = Aligns.TopLeft, ItemGap = 0, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Default, Omission = OmissionRules.None, Padding = new Padding { Top = 0, Right = 0, Bottom = 0, Left = 0 } };

            _loadingL_Frame_CE0814FE.Name = "_loadingL_Frame_CE0814FE";
            _loadingL_Frame_CE0814FE.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            _loadingL_Frame_CE0814FE.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _loadingL_Frame_CE0814FE.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _loadingL_Frame_CE0814FE.LayoutParam = new FluxLayoutParam(LayoutTypes.Frame) { Align = Aligns.Center, ItemGap = 0, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Default, Omission = OmissionRules.None, Padding = new Padding { Top = 0, Right = 0, Bottom = 0, Left = 0 } };

            _componentsC_ImageBox_01_7206B5EA.Name = "_componentsC_ImageBox_01_7206B5EA";
            _componentsC_ImageBox_01_7206B5EA.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            _componentsC_ImageBox_01_7206B5EA.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentsC_ImageBox_01_7206B5EA.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            var loadingIconTarget = new SimpleValueTargetProvider(new object[] { _componentsC_ImageBox_01_7206B5EA, _loadingL_Frame_CE0814FE, _layoutsL_Frame_ECEECAA1, _componentL_FlexV_D66A8041, _componentL_FlexH_50CC3901, this }, ImageBox.ResourceUrlProperty);
            var loadingIconServices = new XamlServiceProvider();
            loadingIconServices.Add(typeof(IProvideValueTarget), loadingIconTarget);
            loadingIconServices.Add(typeof(IReferenceProvider), loadingIconTarget);
            loadingIconServices.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, xamlAssembly));
            loadingIconServices.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(72, 173)));
            _componentsC_ImageBox_01_7206B5EA.ResourceUrl = ((IMarkupExtension<string>)new Tizen.TV.UIFW.UIConfig.XamlResourceUtility { FileName = "i_icon_circle_bg.svg", IsAppResource = true }).ProvideValue(loadingIconServices);
            _componentsC_ImageBox_01_7206B5EA.ScaleType = ImageBox.ScaleTypes.Fill;
            _componentsC_ImageBox_01_7206B5EA.LayoutParam = new FluxLayoutParam { WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0 };
            _loadingL_Frame_CE0814FE.Add(_componentsC_ImageBox_01_7206B5EA);

            _loadingL_FlexV_271C4678.Name = "_loadingL_FlexV_271C4678";
            _loadingL_FlexV_271C4678.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            _loadingL_FlexV_271C4678.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _loadingL_FlexV_271C4678.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _loadingL_FlexV_271C4678.LayoutParam = new FluxLayoutParam(LayoutTypes.Vertical) { Align = Aligns.Center, ItemGap = 0, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Default, Omission = OmissionRules.None, Padding = new Padding { Top = 0, Right = 0, Bottom = 0, Left = 0 } };

            _loadingC_Loading_01_D4B7AD60.Name = "_loadingC_Loading_01_D4B7AD60";
            _loadingC_Loading_01_D4B7AD60.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("13, 13");
            _loadingC_Loading_01_D4B7AD60.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _loadingC_Loading_01_D4B7AD60.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _loadingC_Loading_01_D4B7AD60.RootLayoutAlignment = Aligns.Center;
            _loadingC_Loading_01_D4B7AD60.RootLayoutItemGap = 0;
            _loadingC_Loading_01_D4B7AD60.LayoutParam = new FluxLayoutParam { WidthResizePolicy = ResizePolicyTypes.WrapContent, HeightResizePolicy = ResizePolicyTypes.WrapContent, Weight = 0, ExpandWidthToUIArea = false };
            _loadingL_FlexV_271C4678.Add(_loadingC_Loading_01_D4B7AD60);

            _loadingL_Frame_CE0814FE.Add(_loadingL_FlexV_271C4678);

            _layoutsL_Frame_ECEECAA1.Add(_loadingL_Frame_CE0814FE);

            _groupL_Frame_57780AA6.Name = "_groupL_Frame_57780AA6";
            _groupL_Frame_57780AA6.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            _groupL_Frame_57780AA6.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _groupL_Frame_57780AA6.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _groupL_Frame_57780AA6.LayoutParam = new FluxLayoutParam(LayoutTypes.Frame) { Align = Aligns.Center, ItemGap = 0, WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, ExpandWidthToUIArea = false, Rearrange = RearrangeRules.Default, Omission = OmissionRules.None, Padding = new Padding { Top = 0, Right = 0, Bottom = 0, Left = 0 } };

            _componentsC_ImageBox_01_B6F3DE79.Name = "_componentsC_ImageBox_01_B6F3DE79";
            _componentsC_ImageBox_01_B6F3DE79.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            _componentsC_ImageBox_01_B6F3DE79.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentsC_ImageBox_01_B6F3DE79.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            var backgroundIconTarget = new SimpleValueTargetProvider(new object[] { _componentsC_ImageBox_01_B6F3DE79, _groupL_Frame_57780AA6, _layoutsL_Frame_ECEECAA1, _componentL_FlexV_D66A8041, _componentL_FlexH_50CC3901, this }, ImageBox.ResourceUrlProperty);
            var backgroundIconServices = new XamlServiceProvider();
            backgroundIconServices.Add(typeof(IProvideValueTarget), backgroundIconTarget);
            backgroundIconServices.Add(typeof(IReferenceProvider), backgroundIconTarget);
            backgroundIconServices.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, xamlAssembly));
            backgroundIconServices.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(115, 173)));
            _componentsC_ImageBox_01_B6F3DE79.ResourceUrl = ((IMarkupExtension<string>)new Tizen.TV.UIFW.UIConfig.XamlResourceUtility { FileName = "i_icon_circle_bg.svg", IsAppResource = true }).ProvideValue(backgroundIconServices);
            _componentsC_ImageBox_01_B6F3DE79.ScaleType = ImageBox.ScaleTypes.Fill;
            _componentsC_ImageBox_01_B6F3DE79.LayoutParam = new FluxLayoutParam { WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0 };
            _groupL_Frame_57780AA6.Add(_componentsC_ImageBox_01_B6F3DE79);

            _componentsC_ImageBox_01_7C49B2E4.Name = "_componentsC_ImageBox_01_7C49B2E4";
            _componentsC_ImageBox_01_7C49B2E4.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            _componentsC_ImageBox_01_7C49B2E4.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentsC_ImageBox_01_7C49B2E4.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            var deviceIconTarget = new SimpleValueTargetProvider(new object[] { _componentsC_ImageBox_01_7C49B2E4, _groupL_Frame_57780AA6, _layoutsL_Frame_ECEECAA1, _componentL_FlexV_D66A8041, _componentL_FlexH_50CC3901, this }, ImageBox.ResourceUrlProperty);
            var deviceIconServices = new XamlServiceProvider();
            deviceIconServices.Add(typeof(IProvideValueTarget), deviceIconTarget);
            deviceIconServices.Add(typeof(IReferenceProvider), deviceIconTarget);
            deviceIconServices.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, xamlAssembly));
            deviceIconServices.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(120, 173)));
            _componentsC_ImageBox_01_7C49B2E4.ResourceUrl = ((IMarkupExtension<string>)new Tizen.TV.UIFW.UIConfig.XamlResourceUtility { FileName = "i_icon_device_m_pc.svg", IsAppResource = false }).ProvideValue(deviceIconServices);
            _componentsC_ImageBox_01_7C49B2E4.ScaleType = ImageBox.ScaleTypes.Fill;
            _componentsC_ImageBox_01_7C49B2E4.LayoutParam = new FluxLayoutParam { WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0 };
            _groupL_Frame_57780AA6.Add(_componentsC_ImageBox_01_7C49B2E4);

            _layoutsL_Frame_ECEECAA1.Add(_groupL_Frame_57780AA6);

            _componentL_FlexV_D66A8041.Add(_layoutsL_Frame_ECEECAA1);

            _componentC_TextBoxSingleLine_01_CB8E1A9D.Name = "_componentC_TextBoxSingleLine_01_CB8E1A9D";
            _componentC_TextBoxSingleLine_01_CB8E1A9D.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("34, 7");
            _componentC_TextBoxSingleLine_01_CB8E1A9D.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_CB8E1A9D.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_CB8E1A9D.Text = "Source name";
            _componentC_TextBoxSingleLine_01_CB8E1A9D.PointSize = 32;
            _componentC_TextBoxSingleLine_01_CB8E1A9D.ThemeTextColorPreset = "CP_Info190";
            _componentC_TextBoxSingleLine_01_CB8E1A9D.TextWeight = "QuavilorOneUI_500";
            _componentC_TextBoxSingleLine_01_CB8E1A9D.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
            _componentC_TextBoxSingleLine_01_CB8E1A9D.VerticalAlign = Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_CB8E1A9D.OverflowOption = 2;
            _componentC_TextBoxSingleLine_01_CB8E1A9D.LayoutParam = new FluxLayoutParam { WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, Omission = OmissionRules.None };
            _componentC_TextBoxSingleLine_01_CB8E1A9D.UnitPadding = new Tizen.NUI.Extents { Start = 0, End = 0, Top = 0, Bottom = 0 };
            _componentL_FlexV_D66A8041.Add(_componentC_TextBoxSingleLine_01_CB8E1A9D);

            _componentL_FlexH_50CC3901.Add(_componentL_FlexV_D66A8041);

            Add(_componentL_FlexH_50CC3901);

            _componentC_TextBoxSingleLine_01_C39E1389.Name = "_componentC_TextBoxSingleLine_01_C39E1389";
            _componentC_TextBoxSingleLine_01_C39E1389.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("205, 8");
            _componentC_TextBoxSingleLine_01_C39E1389.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_C39E1389.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_C39E1389.Text = "Title";
            _componentC_TextBoxSingleLine_01_C39E1389.PointSize = 44;
            _componentC_TextBoxSingleLine_01_C39E1389.ThemeTextColorPreset = "CP_Info190";
            _componentC_TextBoxSingleLine_01_C39E1389.TextWeight = "QuavilorOneUI_600";
            _componentC_TextBoxSingleLine_01_C39E1389.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
            _componentC_TextBoxSingleLine_01_C39E1389.VerticalAlign = Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_C39E1389.OverflowOption = 2;
            _componentC_TextBoxSingleLine_01_C39E1389.LayoutParam = new FluxLayoutParam { WidthResizePolicy = ResizePolicyTypes.Fixed, HeightResizePolicy = ResizePolicyTypes.Fixed, Weight = 0, Omission = OmissionRules.None };
            _componentC_TextBoxSingleLine_01_C39E1389.UnitPadding = new Tizen.NUI.Extents { Start = 0, End = 0, Top = 0, Bottom = 0 };
            Add(_componentC_TextBoxSingleLine_01_C39E1389);
        }

        /// <summary>
        /// Returns null as written; __InitComponentRuntime passes this value straight to
        /// LoadFromEXamlByRelativePath.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        private string GetEXamlPath()
        {
            string filepath = null;

            return filepath;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        private void RemoveEventsInXaml()
        {
            // Call has an empty body, so this step does no work.
            ___Info_Of_RemoveEvent___?.Call();
        }
        /// <summary>
        /// An instance is created at the start of InitializeComponent and kept in
        /// ___Info_Of_RemoveEvent___.
        /// </summary>
        private sealed class ___Type___For___RemoveEvent___
        {
            public ___Type___For___RemoveEvent___()
            {
            }
            public void Call()
            {
            }
        }

        /// <summary>
        /// Removes events, disposes the elements, then nulls every public named field and
        /// eXamlData; the private aliases such as title and sourceLayout keep their references.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;
            mComponent_L_FlexV_61FF674E = null;
            _componentL_FlexH_50CC3901 = null;
            _componentL_FlexV_D66A8041 = null;
            _layoutsL_Frame_ECEECAA1 = null;
            _loadingL_Frame_CE0814FE = null;
            _componentsC_ImageBox_01_7206B5EA = null;
            _loadingL_FlexV_271C4678 = null;
            _loadingC_Loading_01_D4B7AD60 = null;
            _groupL_Frame_57780AA6 = null;
            _componentsC_ImageBox_01_B6F3DE79 = null;
            _componentsC_ImageBox_01_7C49B2E4 = null;
            _componentC_TextBoxSingleLine_01_CB8E1A9D = null;
            _componentC_TextBoxSingleLine_01_C39E1389 = null;
        }
        /// <summary>
        /// Loads the tree from the path returned by GetEXamlPath, then looks up each element by the
        /// same names that InitializeComponent registers.
        /// </summary>
        private void __InitComponentRuntime()
        {
            this.eXamlData = this.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.Source.Component_L_FlexV_61FF674E>(GetEXamlPath());
            mComponent_L_FlexV_61FF674E = this.FindByName<Tizen.TV.FLUX.Component.Layout>("mComponent_L_FlexV_61FF674E");
            _componentL_FlexH_50CC3901 = this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_50CC3901");
            _componentL_FlexV_D66A8041 = this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_FlexV_D66A8041");
            _layoutsL_Frame_ECEECAA1 = this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layoutsL_Frame_ECEECAA1");
            _loadingL_Frame_CE0814FE = this.FindByName<Tizen.TV.FLUX.Component.Layout>("_loadingL_Frame_CE0814FE");
            _componentsC_ImageBox_01_7206B5EA = this.FindByName<Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_7206B5EA");
            _loadingL_FlexV_271C4678 = this.FindByName<Tizen.TV.FLUX.Component.Layout>("_loadingL_FlexV_271C4678");
            _loadingC_Loading_01_D4B7AD60 = this.FindByName<Tizen.TV.FLUX.Component.Loading>("_loadingC_Loading_01_D4B7AD60");
            _groupL_Frame_57780AA6 = this.FindByName<Tizen.TV.FLUX.Component.Layout>("_groupL_Frame_57780AA6");
            _componentsC_ImageBox_01_B6F3DE79 = this.FindByName<Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_B6F3DE79");
            _componentsC_ImageBox_01_7C49B2E4 = this.FindByName<Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_7C49B2E4");
            _componentC_TextBoxSingleLine_01_CB8E1A9D = this.FindByName<Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_CB8E1A9D");
            _componentC_TextBoxSingleLine_01_C39E1389 = this.FindByName<Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_C39E1389");
        }
    }
}
