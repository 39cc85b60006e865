/*
 * Builds a vertical FLUX layout component, 205 by 33 units, that stacks a horizontal frame holding
 * two 16 by 16 icons above two centered single-line text boxes reading "Source name" at point size
 * 32 and "Title" at 44. The constructor runs InitializeComponent to create, name and nest the
 * child tree, then the SetProperties and InitializeAppLogic hooks, then UpdateLayout. Each named
 * element is registered in a NameScope under the same name as the public field that holds it.
 * Explicit disposal calls ExitXaml, which runs the event-removal hook, disposes the XAML elements
 * and clears those fields before base disposal.
 */
using System;
using System.Reflection;
using System.Xml;
using Tizen.NUI;
using Tizen.NUI.Xaml;
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Binding.Internals;
using Tizen.TV.UIFW.UIConfig;
using global::System.Reflection;
[assembly: global::Tizen.NUI.EXaml.ElementConstructor(typeof(global::Tizen.TV.Prism.Source.Component_L_FlexV_F607B7D8), XmlNamespace = "")]

namespace Tizen.TV.Prism.Source
{
    [global::Tizen.NUI.Xaml.XamlFilePathAttribute("res/layout/Component_L_FlexV_F607B7D8.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilationAttribute(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public class Component_L_FlexV_F607B7D8 : global::Tizen.TV.FLUX.Component.Layout
    {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout mComponent_L_FlexV_F607B7D8;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layoutsL_Frame_F20C572F;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_9B688AB0;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_2C9980E1;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_74172A3D;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_285CFB81;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        /// <summary>
        /// Set in InitializeComponent and invoked by RemoveEventsInXaml; its Call body is empty
        /// here.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
        /// <summary>
        /// The base receives LinearVertical, the same type as the FluxLayoutParam that
        /// InitializeComponent later assigns to this layout.
        /// </summary>
        public Component_L_FlexV_F607B7D8() : base(global::Tizen.TV.FLUX.Component.LayoutTypes.LinearVertical)
        {
            // InitializeComponent must come first so the named fields are set before the hooks
            // read them, and UpdateLayout runs last so it sees every child and property.
            this.InitializeComponent();
            this.SetProperties();
            this.InitializeAppLogic();

            UpdateLayout();
        }

        /// <summary>
        /// Runs after every named field is assigned, so an override can use the child elements.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Returns early so a second Dispose call does not run ExitXaml again.
            if (Disposed)
            {
                return;
            }

            // Only explicit disposal tears down the XAML elements; other dispose types go straight
            // to the base.
            if (type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Adds the icons to the frame and the frame to this layout before the two text boxes, so
        /// the vertical order is frame, "Source name", then "Title". Each icon's ResourceUrl is
        /// resolved by a XamlResourceUtility markup extension whose target chain is the image, the
        /// frame and the root; the first icon is flagged as an app resource and the second is not.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            this.___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            global::Tizen.TV.FLUX.Component.LayoutTypes __ftb__LayoutTypes_2 = global::Tizen.TV.FLUX.Component.LayoutTypes.LinearVertical;
            global::Tizen.TV.FLUX.Component.LayoutTypes __flc__LayoutTypes_6 = global::Tizen.TV.FLUX.Component.LayoutTypes.LinearVertical;
            global::Tizen.TV.FLUX.Component.Padding __flc__Padding_12 = (global::Tizen.TV.FLUX.Component.Padding)(new global::Tizen.TV.FLUX.Component.Padding());
#pragma warning disable 618
            global::Tizen.TV.FLUX.Component.FluxLayoutParam __flc__FluxLayoutParam_13 = (global::Tizen.TV.FLUX.Component.FluxLayoutParam)new global::Tizen.TV.FLUX.Component.FluxLayoutParam(__flc__LayoutTypes_6);
#pragma warning restore 618
            global::Tizen.TV.FLUX.Component.LayoutTypes __ftb__LayoutTypes_3 = global::Tizen.TV.FLUX.Component.LayoutTypes.LinearHorizontal;
            global::Tizen.TV.FLUX.Component.LayoutTypes __flc__LayoutTypes_7 = global::Tizen.TV.FLUX.Component.LayoutTypes.LinearHorizontal;
            global::Tizen.TV.FLUX.Component.Padding __flc__Padding_13 = (global::Tizen.TV.FLUX.Component.Padding)(new global::Tizen.TV.FLUX.Component.Padding());
#pragma warning disable 618
            global::Tizen.TV.FLUX.Component.FluxLayoutParam __flc__FluxLayoutParam_14 = (global::Tizen.TV.FLUX.Component.FluxLayoutParam)new global::Tizen.TV.FLUX.Component.FluxLayoutParam(__flc__LayoutTypes_7);
#pragma warning restore 618
            global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility __uic__XamlResourceUtility_0 = (global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility)(new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility());
            global::Tizen.TV.FLUX.Component.LayoutItemParam __flc__LayoutItemParam_4 = (global::Tizen.TV.FLUX.Component.LayoutItemParam)(new global::Tizen.TV.FLUX.Component.LayoutItemParam());
#pragma warning disable 618
            global::Tizen.TV.FLUX.Component.ImageBox __flc_ImageBox_1 = (global::Tizen.TV.FLUX.Component.ImageBox)(new global::Tizen.TV.FLUX.Component.ImageBox() { IsCreateByXaml = true });
#pragma warning restore 618
            global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility __uic__XamlResourceUtility_1 = (global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility)(new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility());
            global::Tizen.TV.FLUX.Component.LayoutItemParam __flc__LayoutItemParam_5 = (global::Tizen.TV.FLUX.Component.LayoutItemParam)(new global::Tizen.TV.FLUX.Component.LayoutItemParam());
#pragma warning disable 618
            global::Tizen.TV.FLUX.Component.ImageBox __flc_ImageBox_2 = (global::Tizen.TV.FLUX.Component.ImageBox)(new global::Tizen.TV.FLUX.Component.ImageBox() { IsCreateByXaml = true });
#pragma warning restore 618
            global::Tizen.TV.FLUX.Component.Layout __flc__Layout_3 = (global::Tizen.TV.FLUX.Component.Layout)(global::Tizen.TV.FLUX.Component.Layout) new global::Tizen.TV.FLUX.Component.Layout(__ftb__LayoutTypes_3) { IsCreateByXaml = true };
            global::System.String __flc_TextBox_1_____0 = "C_TextBoxSingleLine_01";
            global::Tizen.TV.FLUX.Component.LayoutItemParam __flc__LayoutItemParam_6 = (global::Tizen.TV.FLUX.Component.LayoutItemParam)(new global::Tizen.TV.FLUX.Component.LayoutItemParam());
            global::Tizen.NUI.Extents __nui__Extents_8 = (global::Tizen.NUI.Extents)(new global::Tizen.NUI.Extents());
#pragma warning disable 618
            global::Tizen.TV.FLUX.Component.TextBox __flc_TextBox_2 = (global::Tizen.TV.FLUX.Component.TextBox)(new global::Tizen.TV.FLUX.Component.TextBox(__flc_TextBox_1_____0) { IsCreateByXaml = true });
#pragma warning restore 618
            global::System.String __flc_TextBox_2_____0 = "C_TextBoxSingleLine_01";
            global::Tizen.TV.FLUX.Component.LayoutItemParam __flc__LayoutItemParam_7 = (global::Tizen.TV.FLUX.Component.LayoutItemParam)(new global::Tizen.TV.FLUX.Component.LayoutItemParam());
            global::Tizen.NUI.Extents __nui__Extents_9 = (global::Tizen.NUI.Extents)(new global::Tizen.NUI.Extents());
#pragma warning disable 618
            global::Tizen.TV.FLUX.Component.TextBox __flc_TextBox_3 = (global::Tizen.TV.FLUX.Component.TextBox)(new global::Tizen.TV.FLUX.Component.TextBox(__flc_TextBox_2_____0) { IsCreateByXaml = true });
#pragma warning restore 618
            global::Tizen.TV.Prism.Source.Component_L_FlexV_F607B7D8 __explicitName = this;
            __explicitName.IsCreateByXaml = true;
            global::Tizen.NUI.Binding.Internals.NameScope __namescope = new global::Tizen.NUI.Binding.Internals.NameScope();
            global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope (this, __namescope);
            ((global::Tizen.NUI.Binding.Internals.INameScope)(__namescope)).RegisterName("mComponent_L_FlexV_F607B7D8", this);
            if ( ((global::Tizen.NUI.Binding.Element)(__explicitName)).StyleId == null) ((global::Tizen.NUI.Binding.Element)(__explicitName)).StyleId = "mComponent_L_FlexV_F607B7D8";
            ((global::Tizen.NUI.Binding.Internals.INameScope)(__namescope)).RegisterName("_layoutsL_Frame_F20C572F", __flc__Layout_3);
            if ( ((global::Tizen.NUI.Binding.Element)(__flc__Layout_3)).StyleId == null) ((global::Tizen.NUI.Binding.Element)(__flc__Layout_3)).StyleId = "_layoutsL_Frame_F20C572F";
            ((global::Tizen.NUI.Binding.Internals.INameScope)(__namescope)).RegisterName("_componentsC_ImageBox_01_9B688AB0", __flc_ImageBox_1);
            if ( ((global::Tizen.NUI.Binding.Element)(__flc_ImageBox_1)).StyleId == null) ((global::Tizen.NUI.Binding.Element)(__flc_ImageBox_1)).StyleId = "_componentsC_ImageBox_01_9B688AB0";
            ((global::Tizen.NUI.Binding.Internals.INameScope)(__namescope)).RegisterName("_componentsC_ImageBox_01_2C9980E1", __flc_ImageBox_2);
            if ( ((global::Tizen.NUI.Binding.Element)(__flc_ImageBox_2)).StyleId == null) ((global::Tizen.NUI.Binding.Element)(__flc_ImageBox_2)).StyleId = "_componentsC_ImageBox_01_2C9980E1";
            ((global::Tizen.NUI.Binding.Internals.INameScope)(__namescope)).RegisterName("_componentC_TextBoxSingleLine_01_74172A3D", __flc_TextBox_2);
            if ( ((global::Tizen.NUI.Binding.Element)(__flc_TextBox_2)).StyleId == null) ((global::Tizen.NUI.Binding.Element)(__flc_TextBox_2)).StyleId = "_componentC_TextBoxSingleLine_01_74172A3D";
            ((global::Tizen.NUI.Binding.Internals.INameScope)(__namescope)).RegisterName("_componentC_TextBoxSingleLine_01_285CFB81", __flc_TextBox_3);
            if ( ((global::Tizen.NUI.Binding.Element)(__flc_TextBox_3)).StyleId == null) ((global::Tizen.NUI.Binding.Element)(__flc_TextBox_3)).StyleId = "_componentC_TextBoxSingleLine_01_285CFB81";
            this.mComponent_L_FlexV_F607B7D8 = __explicitName;
            this._layoutsL_Frame_F20C572F = __flc__Layout_3;
            this._componentsC_ImageBox_01_9B688AB0 = __flc_ImageBox_1;
            this._componentsC_ImageBox_01_2C9980E1 = __flc_ImageBox_2;
            this._componentC_TextBoxSingleLine_01_74172A3D = __flc_TextBox_2;
            this._componentC_TextBoxSingleLine_01_285CFB81 = __flc_TextBox_3;
            __explicitName.Name = "Component_L_FlexV_F607B7D8";
            __explicitName.UnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("205, 33"));
            __flc__FluxLayoutParam_13.Align = global::Tizen.TV.FLUX.Component.Aligns.CenterTop;
            __flc__FluxLayoutParam_13.ItemGap = (int)1;
            __flc__FluxLayoutParam_13.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.SpecificSize;
            __flc__FluxLayoutParam_13.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__FluxLayoutParam_13.Weight = 0;
            __flc__FluxLayoutParam_13.ExpandWidthToUIArea = false;
            __flc__FluxLayoutParam_13.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.AutoExtend;
            __flc__FluxLayoutParam_13.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            __flc__Padding_12.Top = (int)0;
            __flc__Padding_12.Right = (int)0;
            __flc__Padding_12.Bottom = (int)0;
            __flc__Padding_12.Left = (int)0;
            __flc__FluxLayoutParam_13.Padding = __flc__Padding_12;
            __explicitName.LayoutParam = __flc__FluxLayoutParam_13;
            __flc__Layout_3.Name = "_layoutsL_Frame_F20C572F";
            __flc__Layout_3.UnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("16, 16"));
            __flc__Layout_3.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"));
            __flc__Layout_3.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"));
            __flc__FluxLayoutParam_14.Align = global::Tizen.TV.FLUX.Component.Aligns.Center;
            __flc__FluxLayoutParam_14.ItemGap = (int)0;
            __flc__FluxLayoutParam_14.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__FluxLayoutParam_14.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__FluxLayoutParam_14.Weight = 0;
            __flc__FluxLayoutParam_14.ExpandWidthToUIArea = false;
            __flc__FluxLayoutParam_14.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.AutoExtend;
            __flc__FluxLayoutParam_14.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            __flc__Padding_13.Top = (int)0;
            __flc__Padding_13.Right = (int)0;
            __flc__Padding_13.Bottom = (int)0;
            __flc__Padding_13.Left = (int)0;
            __flc__FluxLayoutParam_14.Padding = __flc__Padding_13;
            __flc__Layout_3.LayoutParam = __flc__FluxLayoutParam_14;
            __flc_ImageBox_1.Name = "_componentsC_ImageBox_01_9B688AB0";
            __flc_ImageBox_1.UnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("16, 16"));
            __flc_ImageBox_1.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __flc_ImageBox_1.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __uic__XamlResourceUtility_0.FileName  = "i_icon_circle_bg.svg" ;
            __uic__XamlResourceUtility_0.IsAppResource  = true ;
            var ____XamlResourceRecipe____________ImageBox_1_ResourceUrl_OneWay = __uic__XamlResourceUtility_0;
            var __ProvideValueTarget__________ImageBox_1_ResourceUrl_OneWay = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var __ValueTargetProvider__________ImageBox_1_ResourceUrl_OneWay = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[] {__flc_ImageBox_1, __flc__Layout_3, __explicitName}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            __ProvideValueTarget__________ImageBox_1_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), __ValueTargetProvider__________ImageBox_1_ResourceUrl_OneWay);
            __ProvideValueTarget__________ImageBox_1_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), __ValueTargetProvider__________ImageBox_1_ResourceUrl_OneWay);
            var __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("l", "clr-namespace:Tizen.TV.Prism.Source");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            __NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            __ProvideValueTarget__________ImageBox_1_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(__NamespaceResolver__________ImageBox_1_ResourceUrl_OneWay, typeof(global::Tizen.TV.Prism.Source.Component_L_FlexV_F607B7D8).GetTypeInfo().Assembly));
            __ProvideValueTarget__________ImageBox_1_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)(new global::Tizen.NUI.Xaml.XmlLineInfo(30, 167))));
            var __value_for____flc_ImageBox_1_ResourceUrl_OneWay = ((global::Tizen.NUI.Xaml.IMarkupExtension<global::System.String>)____XamlResourceRecipe____________ImageBox_1_ResourceUrl_OneWay).ProvideValue(__ProvideValueTarget__________ImageBox_1_ResourceUrl_OneWay);
            __flc_ImageBox_1.ResourceUrl  = __value_for____flc_ImageBox_1_ResourceUrl_OneWay;
            __flc_ImageBox_1.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.NoNext;
            __flc__LayoutItemParam_4.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_4.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_4.Weight = 0;
            __flc_ImageBox_1.LayoutParam = __flc__LayoutItemParam_4;
            __flc__Layout_3.Add (__flc_ImageBox_1);
            __flc_ImageBox_2.Name = "_componentsC_ImageBox_01_2C9980E1";
            __flc_ImageBox_2.UnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("16, 16"));
            __flc_ImageBox_2.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __flc_ImageBox_2.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __uic__XamlResourceUtility_1.FileName  = "i_icon_device_m_pc.svg" ;
            __uic__XamlResourceUtility_1.IsAppResource  = false ;
            var ____XamlResourceRecipe____________ImageBox_2_ResourceUrl_OneWay = __uic__XamlResourceUtility_1;
            var __ProvideValueTarget__________ImageBox_2_ResourceUrl_OneWay = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var __ValueTargetProvider__________ImageBox_2_ResourceUrl_OneWay = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[] {__flc_ImageBox_2, __flc__Layout_3, __explicitName}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            __ProvideValueTarget__________ImageBox_2_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), __ValueTargetProvider__________ImageBox_2_ResourceUrl_OneWay);
            __ProvideValueTarget__________ImageBox_2_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), __ValueTargetProvider__________ImageBox_2_ResourceUrl_OneWay);
            var __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("l", "clr-namespace:Tizen.TV.Prism.Source");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            __NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            __ProvideValueTarget__________ImageBox_2_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(__NamespaceResolver__________ImageBox_2_ResourceUrl_OneWay, typeof(global::Tizen.TV.Prism.Source.Component_L_FlexV_F607B7D8).GetTypeInfo().Assembly));
            __ProvideValueTarget__________ImageBox_2_ResourceUrl_OneWay.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)(new global::Tizen.NUI.Xaml.XmlLineInfo(35, 167))));
            var __value_for____flc_ImageBox_2_ResourceUrl_OneWay = ((global::Tizen.NUI.Xaml.IMarkupExtension<global::System.String>)____XamlResourceRecipe____________ImageBox_2_ResourceUrl_OneWay).ProvideValue(__ProvideValueTarget__________ImageBox_2_ResourceUrl_OneWay);
            __flc_ImageBox_2.ResourceUrl  = __value_for____flc_ImageBox_2_ResourceUrl_OneWay;
            __flc_ImageBox_2.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.NoNext;
            __flc__LayoutItemParam_5.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_5.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_5.Weight = 0;
            __flc_ImageBox_2.LayoutParam = __flc__LayoutItemParam_5;
            __flc__Layout_3.Add (__flc_ImageBox_2);
            __explicitName.Add (__flc__Layout_3);
            __flc_TextBox_2.Name = "_componentC_TextBoxSingleLine_01_74172A3D";
            __flc_TextBox_2.UnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("205, 7"));
            __flc_TextBox_2.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __flc_TextBox_2.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __flc_TextBox_2.Text  = (global::System.String) "Source name";
            __flc_TextBox_2.PointSize  = (global::System.Int32) 32;
            __flc_TextBox_2.ThemeTextColorPreset  = (global::System.String) "CP_Info190";
            __flc_TextBox_2.TextWeight  = (global::System.String) "QuavilorOneUI_500";
            __flc_TextBox_2.HorizontalAlign = (global::Tizen.NUI.HorizontalAlignment)(global::Tizen.NUI.HorizontalAlignment.Center);
            __flc_TextBox_2.VerticalAlign = (global::Tizen.NUI.VerticalAlignment)(global::Tizen.NUI.VerticalAlignment.Center);
            __flc_TextBox_2.OverflowOption  = (global::System.Int32) 2 ;
            __flc__LayoutItemParam_6.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_6.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_6.Weight = 0;
            __flc__LayoutItemParam_6.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            __flc_TextBox_2.LayoutParam = __flc__LayoutItemParam_6;
            __nui__Extents_8.Start = 0;
            __nui__Extents_8.End = 0;
            __nui__Extents_8.Top = 0;
            __nui__Extents_8.Bottom = 0;
            __flc_TextBox_2.UnitPadding = __nui__Extents_8;
            __explicitName.Add (__flc_TextBox_2);
            __flc_TextBox_3.Name = "_componentC_TextBoxSingleLine_01_285CFB81";
            __flc_TextBox_3.UnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("205, 8"));
            __flc_TextBox_3.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __flc_TextBox_3.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)(new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"));
            __flc_TextBox_3.Text  = (global::System.String) "Title";
            __flc_TextBox_3.PointSize  = (global::System.Int32) 44;
            __flc_TextBox_3.ThemeTextColorPreset  = (global::System.String) "CP_Info190";
            __flc_TextBox_3.TextWeight  = (global::System.String) "QuavilorOneUI_600";
            __flc_TextBox_3.HorizontalAlign = (global::Tizen.NUI.HorizontalAlignment)(global::Tizen.NUI.HorizontalAlignment.Center);
            __flc_TextBox_3.VerticalAlign = (global::Tizen.NUI.VerticalAlignment)(global::Tizen.NUI.VerticalAlignment.Center);
            __flc_TextBox_3.OverflowOption  = (global::System.Int32) 2 ;
            __flc__LayoutItemParam_7.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_7.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.WrapContent;
            __flc__LayoutItemParam_7.Weight = 0;
            __flc__LayoutItemParam_7.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            __flc_TextBox_3.LayoutParam = __flc__LayoutItemParam_7;
            __nui__Extents_9.Start = 0;
            __nui__Extents_9.End = 0;
            __nui__Extents_9.Top = 0;
            __nui__Extents_9.Bottom = 0;
            __flc_TextBox_3.UnitPadding = __nui__Extents_9;
            __explicitName.Add (__flc_TextBox_3);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath() => null;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            // The null-conditional call makes this a no-op if the field was never set.
            ___Info_Of_RemoveEvent___?.Call();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            // Event handlers are removed before the elements are disposed, and the fields are
            // cleared only afterward.
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;
            mComponent_L_FlexV_F607B7D8 = null;
            _layoutsL_Frame_F20C572F = null;
            _componentsC_ImageBox_01_9B688AB0 = null;
            _componentsC_ImageBox_01_2C9980E1 = null;
            _componentC_TextBoxSingleLine_01_74172A3D = null;
            _componentC_TextBoxSingleLine_01_285CFB81 = null;
        }
        private void __InitComponentRuntime()
        {
            // The names passed to FindByName match the names registered in InitializeComponent, so
            // both paths fill the same fields.
            eXamlData = this.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.Source.Component_L_FlexV_F607B7D8>(GetEXamlPath());
            this.mComponent_L_FlexV_F607B7D8 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mComponent_L_FlexV_F607B7D8");
            this._layoutsL_Frame_F20C572F = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layoutsL_Frame_F20C572F");
            this._componentsC_ImageBox_01_9B688AB0 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_9B688AB0");
            this._componentsC_ImageBox_01_2C9980E1 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_2C9980E1");
            this._componentC_TextBoxSingleLine_01_74172A3D = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_74172A3D");
            this._componentC_TextBoxSingleLine_01_285CFB81 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_285CFB81");
        }
        private sealed class ___Type___For___RemoveEvent___
        {
            public void Call()
            {
            }
        }
    }
}
