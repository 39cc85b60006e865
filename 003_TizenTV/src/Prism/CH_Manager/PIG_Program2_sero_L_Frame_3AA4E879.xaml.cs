/*
 * Builds a fixed frame view in code out of a tree of layouts, two image boxes, a virtual screen
 * and two single-line text boxes. Each child is registered by name in the frame's name scope and
 * kept in a public field so subclasses and callers can reach it. The frame holds the virtual
 * screen, a full-size shadow image and an info area. The info area nests a horizontal group made
 * of an icon column and a name column, and the name column holds two text boxes side by side.
 * Explicit disposal releases the children through ExitXaml before the base dispose runs.
 */
using System;
using Tizen.NUI.Binding;

namespace Tizen.TV.Prism.CH_Manager
{
    /// <summary>
    /// PIG_Program2_sero_L_Frame_3AA4E879 Layout Code-Behind
    /// </summary>
    [global::Tizen.NUI.Xaml.XamlFilePath("res/layout/PIG_Program2_sero_L_Frame_3AA4E879.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class PIG_Program2_sero_L_Frame_3AA4E879 : global::Tizen.TV.FLUX.Component.Layout
    {
        /// <summary>
        /// After InitializeComponent runs, this field refers to the instance itself, because the
        /// root local is simply this.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout mPIG_Program2_sero_L_Frame_3AA4E879;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.VirtualScreenComponent _componentC_VirtualScreen_01_EB34F41D;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ImageBox _i_img_shadow_seroC_ImageBox_01_BF47A6BC;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _infoAreaL_FlexV_4B408E4B;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _groupL_FlexH_E0FC22E9;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _iconL_FlexV_96544E68;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ImageBox _mainImageC_ImageBox_01_844D9189;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _nameL_FlexV_B4F81277;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _channel_NumL_FlexH_9DB3776A;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_0A1ECA80;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_FDE066D8;

        /// <summary>
        /// Holds the object returned by the load in __InitComponentRuntime; ExitXaml clears it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;

        /// <summary>
        /// The base receives the Frame layout type. The order of the calls below matters: the
        /// children and their fields must exist before InitializeAppLogic can use them, and
        /// UpdateLayout runs last so the layout sees every property already set.
        /// </summary>
        public PIG_Program2_sero_L_Frame_3AA4E879()
            : base(global::Tizen.TV.FLUX.Component.LayoutTypes.Frame)
        {
            this.InitializeComponent();

            this.SetProperties();

            // This virtual call happens inside the constructor, so a subclass override runs before
            // the subclass's own constructor body does.
            this.InitializeAppLogic();

            this.UpdateLayout();
        }

        /// <summary>
        /// Empty hook for subclasses. Overrides can rely on every child field being assigned, but
        /// not on state that a subclass constructor sets.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }

        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            // This early return keeps ExitXaml and the base dispose from running a second time on
            // the same instance.
            if (this.Disposed)
                return;

            // For any other DisposeTypes value, only the base dispose runs, and the child fields
            // keep their references.
            if (type == global::Tizen.NUI.DisposeTypes.Explicit)
            {
                ExitXaml();
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Created at the start of InitializeComponent. RemoveEventsInXaml calls it through a
        /// null-conditional, so disposing before it exists does nothing.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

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
        /// Runs in four steps. It first creates every component, then registers the names and sets
        /// any StyleId that is still null, then copies the locals into the fields, and finally sets
        /// properties and adds children from the inside out. Each inner layout is filled before it
        /// is added to its parent. The info area is added to the frame last, so it follows the
        /// virtual screen and the shadow in child order.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            var mPIG_Program2_sero_L_Frame_3AA4E879 = this;
            mPIG_Program2_sero_L_Frame_3AA4E879.IsCreateByXaml = true;
            var _componentC_VirtualScreen_01_EB34F41D = new global::Tizen.TV.FLUX.Component.VirtualScreenComponent("C_VirtualScreenComponent_01", 0, "", false){IsCreateByXaml = true};
            var _i_img_shadow_seroC_ImageBox_01_BF47A6BC = new global::Tizen.TV.FLUX.Component.ImageBox(){IsCreateByXaml = true};
            var _infoAreaL_FlexV_4B408E4B = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical){IsCreateByXaml = true};
            var _groupL_FlexH_E0FC22E9 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal){IsCreateByXaml = true};
            var _iconL_FlexV_96544E68 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical){IsCreateByXaml = true};
            var _mainImageC_ImageBox_01_844D9189 = new global::Tizen.TV.FLUX.Component.ImageBox(){IsCreateByXaml = true};
            var _nameL_FlexV_B4F81277 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical){IsCreateByXaml = true};
            var _channel_NumL_FlexH_9DB3776A = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal){IsCreateByXaml = true};
            var _componentC_TextBoxSingleLine_01_0A1ECA80 = new global::Tizen.TV.FLUX.Component.TextBox("C_TextBoxSingleLine_01"){IsCreateByXaml = true};
            var _componentC_TextBoxSingleLine_01_FDE066D8 = new global::Tizen.TV.FLUX.Component.TextBox("C_TextBoxSingleLine_01"){IsCreateByXaml = true};
            {
                global::System.Object item0 = mPIG_Program2_sero_L_Frame_3AA4E879;
                global::System.Object item1 = _componentC_VirtualScreen_01_EB34F41D;
                global::System.Object item2 = _i_img_shadow_seroC_ImageBox_01_BF47A6BC;
                global::System.Object item3 = _infoAreaL_FlexV_4B408E4B;
                global::System.Object item4 = _groupL_FlexH_E0FC22E9;
                global::System.Object item5 = _iconL_FlexV_96544E68;
                global::System.Object item6 = _mainImageC_ImageBox_01_844D9189;
                global::System.Object item7 = _nameL_FlexV_B4F81277;
                global::System.Object item8 = _channel_NumL_FlexH_9DB3776A;
                global::System.Object item9 = _componentC_TextBoxSingleLine_01_0A1ECA80;
                global::System.Object item10 = _componentC_TextBoxSingleLine_01_FDE066D8;
                global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879, new global::Tizen.NUI.Binding.Internals.NameScope());
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("mPIG_Program2_sero_L_Frame_3AA4E879", item0);
                if (mPIG_Program2_sero_L_Frame_3AA4E879.StyleId is null)
                    mPIG_Program2_sero_L_Frame_3AA4E879.StyleId = "mPIG_Program2_sero_L_Frame_3AA4E879";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_componentC_VirtualScreen_01_EB34F41D", item1);
                if (_componentC_VirtualScreen_01_EB34F41D.StyleId is null)
                    _componentC_VirtualScreen_01_EB34F41D.StyleId = "_componentC_VirtualScreen_01_EB34F41D";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_i_img_shadow_seroC_ImageBox_01_BF47A6BC", item2);
                if (_i_img_shadow_seroC_ImageBox_01_BF47A6BC.StyleId is null)
                    _i_img_shadow_seroC_ImageBox_01_BF47A6BC.StyleId = "_i_img_shadow_seroC_ImageBox_01_BF47A6BC";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_infoAreaL_FlexV_4B408E4B", item3);
                if (_infoAreaL_FlexV_4B408E4B.StyleId is null)
                    _infoAreaL_FlexV_4B408E4B.StyleId = "_infoAreaL_FlexV_4B408E4B";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_groupL_FlexH_E0FC22E9", item4);
                if (_groupL_FlexH_E0FC22E9.StyleId is null)
                    _groupL_FlexH_E0FC22E9.StyleId = "_groupL_FlexH_E0FC22E9";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_iconL_FlexV_96544E68", item5);
                if (_iconL_FlexV_96544E68.StyleId is null)
                    _iconL_FlexV_96544E68.StyleId = "_iconL_FlexV_96544E68";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_mainImageC_ImageBox_01_844D9189", item6);
                if (_mainImageC_ImageBox_01_844D9189.StyleId is null)
                    _mainImageC_ImageBox_01_844D9189.StyleId = "_mainImageC_ImageBox_01_844D9189";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_nameL_FlexV_B4F81277", item7);
                if (_nameL_FlexV_B4F81277.StyleId is null)
                    _nameL_FlexV_B4F81277.StyleId = "_nameL_FlexV_B4F81277";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_channel_NumL_FlexH_9DB3776A", item8);
                if (_channel_NumL_FlexH_9DB3776A.StyleId is null)
                    _channel_NumL_FlexH_9DB3776A.StyleId = "_channel_NumL_FlexH_9DB3776A";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_componentC_TextBoxSingleLine_01_0A1ECA80", item9);
                if (_componentC_TextBoxSingleLine_01_0A1ECA80.StyleId is null)
                    _componentC_TextBoxSingleLine_01_0A1ECA80.StyleId = "_componentC_TextBoxSingleLine_01_0A1ECA80";
                ((global::Tizen.NUI.Binding.Internals.INameScope)Tizen.NUI.Binding.Internals.NameScope.GetNameScope(mPIG_Program2_sero_L_Frame_3AA4E879)).RegisterName("_componentC_TextBoxSingleLine_01_FDE066D8", item10);
                if (_componentC_TextBoxSingleLine_01_FDE066D8.StyleId is null)
                    _componentC_TextBoxSingleLine_01_FDE066D8.StyleId = "_componentC_TextBoxSingleLine_01_FDE066D8";
            }
            {
                this.mPIG_Program2_sero_L_Frame_3AA4E879 = mPIG_Program2_sero_L_Frame_3AA4E879;
                this._componentC_VirtualScreen_01_EB34F41D = _componentC_VirtualScreen_01_EB34F41D;
                this._i_img_shadow_seroC_ImageBox_01_BF47A6BC = _i_img_shadow_seroC_ImageBox_01_BF47A6BC;
                this._infoAreaL_FlexV_4B408E4B = _infoAreaL_FlexV_4B408E4B;
                this._groupL_FlexH_E0FC22E9 = _groupL_FlexH_E0FC22E9;
                this._iconL_FlexV_96544E68 = _iconL_FlexV_96544E68;
                this._mainImageC_ImageBox_01_844D9189 = _mainImageC_ImageBox_01_844D9189;
                this._nameL_FlexV_B4F81277 = _nameL_FlexV_B4F81277;
                this._channel_NumL_FlexH_9DB3776A = _channel_NumL_FlexH_9DB3776A;
                this._componentC_TextBoxSingleLine_01_0A1ECA80 = _componentC_TextBoxSingleLine_01_0A1ECA80;
                this._componentC_TextBoxSingleLine_01_FDE066D8 = _componentC_TextBoxSingleLine_01_FDE066D8;
            }
            mPIG_Program2_sero_L_Frame_3AA4E879.Name = "PIG_Program2_sero_L_Frame_3AA4E879";
            mPIG_Program2_sero_L_Frame_3AA4E879.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            mPIG_Program2_sero_L_Frame_3AA4E879.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            mPIG_Program2_sero_L_Frame_3AA4E879.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            mPIG_Program2_sero_L_Frame_3AA4E879.LayoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.Frame) {
                Align = global::Tizen.TV.FLUX.Component.Aligns.HCenter,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.Reorder,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly,
                Padding = new global::Tizen.TV.FLUX.Component.Padding() {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0
                }
            };
            _componentC_VirtualScreen_01_EB34F41D.Name = "_componentC_VirtualScreen_01_EB34F41D";
            _componentC_VirtualScreen_01_EB34F41D.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            _componentC_VirtualScreen_01_EB34F41D.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_VirtualScreen_01_EB34F41D.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            mPIG_Program2_sero_L_Frame_3AA4E879.Add(_componentC_VirtualScreen_01_EB34F41D);
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC.Name = "_i_img_shadow_seroC_ImageBox_01_BF47A6BC";
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            var shadowValueTarget = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[] {_i_img_shadow_seroC_ImageBox_01_BF47A6BC, mPIG_Program2_sero_L_Frame_3AA4E879}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            var shadowServiceProvider = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            shadowServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), shadowValueTarget);
            shadowServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), shadowValueTarget);
            var shadowNamespaceResolver = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
            shadowNamespaceResolver.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
            shadowNamespaceResolver.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            shadowNamespaceResolver.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            shadowNamespaceResolver.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            shadowNamespaceResolver.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            shadowNamespaceResolver.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            shadowNamespaceResolver.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            shadowNamespaceResolver.Add("l", "clr-namespace:Tizen.TV.Prism.CH_Manager");
            shadowNamespaceResolver.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            shadowNamespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            shadowServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(shadowNamespaceResolver, typeof(global::Tizen.TV.Prism.CH_Manager.PIG_Program2_sero_L_Frame_3AA4E879).Assembly));
            shadowServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(21, 180)));
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC.ResourceUrl = ((global::Tizen.NUI.Xaml.IMarkupExtension<System.String>)new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility {
                FileName = "i_img_shadow.svg",
                IsAppResource = true
            }).ProvideValue(shadowServiceProvider);
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.None;
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC.LayoutParam = new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.MatchParent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.MatchParent,
                Weight = 0
            };
            mPIG_Program2_sero_L_Frame_3AA4E879.Add(_i_img_shadow_seroC_ImageBox_01_BF47A6BC);
            _infoAreaL_FlexV_4B408E4B.Name = "_infoAreaL_FlexV_4B408E4B";
            _infoAreaL_FlexV_4B408E4B.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            _infoAreaL_FlexV_4B408E4B.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _infoAreaL_FlexV_4B408E4B.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _infoAreaL_FlexV_4B408E4B.LayoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) {
                Align = global::Tizen.TV.FLUX.Component.Aligns.VCenter,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.Reorder,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly,
                Padding = new global::Tizen.TV.FLUX.Component.Padding() {
                    Top = 0,
                    Right = 0,
                    Bottom = 2,
                    Left = 5
                }
            };
            _groupL_FlexH_E0FC22E9.Name = "_groupL_FlexH_E0FC22E9";
            _groupL_FlexH_E0FC22E9.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9");
            _groupL_FlexH_E0FC22E9.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _groupL_FlexH_E0FC22E9.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _groupL_FlexH_E0FC22E9.LayoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) {
                Align = global::Tizen.TV.FLUX.Component.Aligns.Justify,
                ItemGap = 2,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.Reorder,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly,
                Padding = new global::Tizen.TV.FLUX.Component.Padding() {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0
                }
            };
            _iconL_FlexV_96544E68.Name = "_iconL_FlexV_96544E68";
            _iconL_FlexV_96544E68.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            _iconL_FlexV_96544E68.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _iconL_FlexV_96544E68.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _iconL_FlexV_96544E68.LayoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) {
                Align = global::Tizen.TV.FLUX.Component.Aligns.HCenter,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.Reorder,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly,
                Padding = new global::Tizen.TV.FLUX.Component.Padding() {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0
                }
            };
            _mainImageC_ImageBox_01_844D9189.Name = "_mainImageC_ImageBox_01_844D9189";
            _mainImageC_ImageBox_01_844D9189.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            _mainImageC_ImageBox_01_844D9189.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            _mainImageC_ImageBox_01_844D9189.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            var mainImageValueTarget = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[] {_mainImageC_ImageBox_01_844D9189, _iconL_FlexV_96544E68, _groupL_FlexH_E0FC22E9, _infoAreaL_FlexV_4B408E4B, mPIG_Program2_sero_L_Frame_3AA4E879}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            var mainImageServiceProvider = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            mainImageServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), mainImageValueTarget);
            mainImageServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), mainImageValueTarget);
            var mainImageNamespaceResolver = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
            mainImageNamespaceResolver.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
            mainImageNamespaceResolver.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            mainImageNamespaceResolver.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            mainImageNamespaceResolver.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            mainImageNamespaceResolver.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            mainImageNamespaceResolver.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            mainImageNamespaceResolver.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            mainImageNamespaceResolver.Add("l", "clr-namespace:Tizen.TV.Prism.CH_Manager");
            mainImageNamespaceResolver.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            mainImageNamespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            mainImageServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(mainImageNamespaceResolver, typeof(global::Tizen.TV.Prism.CH_Manager.PIG_Program2_sero_L_Frame_3AA4E879).Assembly));
            mainImageServiceProvider.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(68, 167)));
            _mainImageC_ImageBox_01_844D9189.ResourceUrl = ((global::Tizen.NUI.Xaml.IMarkupExtension<System.String>)new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility {
                FileName = "i_img_sw_error",
                IsAppResource = false
            }).ProvideValue(mainImageServiceProvider);
            _mainImageC_ImageBox_01_844D9189.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.None;
            _mainImageC_ImageBox_01_844D9189.LayoutParam = new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                Weight = 1
            };
            _iconL_FlexV_96544E68.Add(_mainImageC_ImageBox_01_844D9189);
            _groupL_FlexH_E0FC22E9.Add(_iconL_FlexV_96544E68);
            _nameL_FlexV_B4F81277.Name = "_nameL_FlexV_B4F81277";
            _nameL_FlexV_B4F81277.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("36, 4");
            _nameL_FlexV_B4F81277.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _nameL_FlexV_B4F81277.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _nameL_FlexV_B4F81277.LayoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) {
                Align = global::Tizen.TV.FLUX.Component.Aligns.HCenter,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.Reorder,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly,
                Padding = new global::Tizen.TV.FLUX.Component.Padding() {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0
                }
            };
            _channel_NumL_FlexH_9DB3776A.Name = "_channel_NumL_FlexH_9DB3776A";
            _channel_NumL_FlexH_9DB3776A.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("36, 4");
            _channel_NumL_FlexH_9DB3776A.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _channel_NumL_FlexH_9DB3776A.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _channel_NumL_FlexH_9DB3776A.LayoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) {
                Align = global::Tizen.TV.FLUX.Component.Aligns.HCenter,
                ItemGap = 1,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.Reorder,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly,
                Padding = new global::Tizen.TV.FLUX.Component.Padding() {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0
                }
            };
            _componentC_TextBoxSingleLine_01_0A1ECA80.Name = "_componentC_TextBoxSingleLine_01_0A1ECA80";
            _componentC_TextBoxSingleLine_01_0A1ECA80.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("11, 4");
            _componentC_TextBoxSingleLine_01_0A1ECA80.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_0A1ECA80.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_0A1ECA80.Text = "8888-88";
            _componentC_TextBoxSingleLine_01_0A1ECA80.PointSize = (int)20;
            _componentC_TextBoxSingleLine_01_0A1ECA80.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxSingleLine_01_0A1ECA80.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
            _componentC_TextBoxSingleLine_01_0A1ECA80.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_0A1ECA80.OverflowOption = 1;
            _componentC_TextBoxSingleLine_01_0A1ECA80.LayoutParam = new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly
            };
            _componentC_TextBoxSingleLine_01_0A1ECA80.UnitPadding = new global::Tizen.NUI.Extents() {
                Start = (ushort)0,
                End = (ushort)0,
                Top = (ushort)0,
                Bottom = (ushort)0
            };
            _channel_NumL_FlexH_9DB3776A.Add(_componentC_TextBoxSingleLine_01_0A1ECA80);
            _componentC_TextBoxSingleLine_01_FDE066D8.Name = "_componentC_TextBoxSingleLine_01_FDE066D8";
            _componentC_TextBoxSingleLine_01_FDE066D8.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("108, 4");
            _componentC_TextBoxSingleLine_01_FDE066D8.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_FDE066D8.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_FDE066D8.Text = "Text32 Text32 Text32 Text32";
            _componentC_TextBoxSingleLine_01_FDE066D8.PointSize = (int)20;
            _componentC_TextBoxSingleLine_01_FDE066D8.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxSingleLine_01_FDE066D8.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
            _componentC_TextBoxSingleLine_01_FDE066D8.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_FDE066D8.OverflowOption = 1;
            _componentC_TextBoxSingleLine_01_FDE066D8.LayoutParam = new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.MergeIndicatorOnly
            };
            _componentC_TextBoxSingleLine_01_FDE066D8.UnitPadding = new global::Tizen.NUI.Extents() {
                Start = (ushort)0,
                End = (ushort)0,
                Top = (ushort)0,
                Bottom = (ushort)0
            };
            _channel_NumL_FlexH_9DB3776A.Add(_componentC_TextBoxSingleLine_01_FDE066D8);
            _nameL_FlexV_B4F81277.Add(_channel_NumL_FlexH_9DB3776A);
            _groupL_FlexH_E0FC22E9.Add(_nameL_FlexV_B4F81277);
            _infoAreaL_FlexV_4B408E4B.Add(_groupL_FlexH_E0FC22E9);
            mPIG_Program2_sero_L_Frame_3AA4E879.Add(_infoAreaL_FlexV_4B408E4B);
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

        /// <summary>
        /// Internal, so other code in the assembly can release the tree. It detaches events first,
        /// then disposes the elements through EXamlExtensions, then clears every field so the
        /// instance no longer holds its children.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            this.RemoveEventsInXaml();
            global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
            eXamlData = null;
            // This clears only the self-reference; the instance remains live until the base
            // dispose.
            mPIG_Program2_sero_L_Frame_3AA4E879 = null;
            _componentC_VirtualScreen_01_EB34F41D = null;
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC = null;
            _infoAreaL_FlexV_4B408E4B = null;
            _groupL_FlexH_E0FC22E9 = null;
            _iconL_FlexV_96544E68 = null;
            _mainImageC_ImageBox_01_844D9189 = null;
            _nameL_FlexV_B4F81277 = null;
            _channel_NumL_FlexH_9DB3776A = null;
            _componentC_TextBoxSingleLine_01_0A1ECA80 = null;
            _componentC_TextBoxSingleLine_01_FDE066D8 = null;
        }

        /// <summary>
        /// Loads the layout from data instead of building it in code. It keeps the load result in
        /// eXamlData and then looks up each child by name. The names passed to FindByName must
        /// match the names registered in InitializeComponent.
        /// </summary>
        void __InitComponentRuntime()
        {
            eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_Manager.PIG_Program2_sero_L_Frame_3AA4E879>(this, GetEXamlPath());
            mPIG_Program2_sero_L_Frame_3AA4E879 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mPIG_Program2_sero_L_Frame_3AA4E879");
            _componentC_VirtualScreen_01_EB34F41D = this.FindByName<global::Tizen.TV.FLUX.Component.VirtualScreenComponent>("_componentC_VirtualScreen_01_EB34F41D");
            _i_img_shadow_seroC_ImageBox_01_BF47A6BC = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_i_img_shadow_seroC_ImageBox_01_BF47A6BC");
            _infoAreaL_FlexV_4B408E4B = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_infoAreaL_FlexV_4B408E4B");
            _groupL_FlexH_E0FC22E9 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_groupL_FlexH_E0FC22E9");
            _iconL_FlexV_96544E68 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_iconL_FlexV_96544E68");
            _mainImageC_ImageBox_01_844D9189 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_mainImageC_ImageBox_01_844D9189");
            _nameL_FlexV_B4F81277 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_nameL_FlexV_B4F81277");
            _channel_NumL_FlexH_9DB3776A = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_channel_NumL_FlexH_9DB3776A");
            _componentC_TextBoxSingleLine_01_0A1ECA80 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_0A1ECA80");
            _componentC_TextBoxSingleLine_01_FDE066D8 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_FDE066D8");
        }
    }
}
