/*
 * Builds a fixed tree of FLUX layouts, two images, a virtual screen and three single-line text
 * boxes inside this Layout, all set up in code. The constructor runs InitializeComponent,
 * SetProperties, the InitializeAppLogic hook and UpdateLayout in that order, so the hook sees
 * every element field already filled. InitializeComponent first creates every element, then
 * registers each one in a name scope and stores it in its public field, and only then sets sizes,
 * layout parameters and image URLs and adds children. Explicit disposal calls ExitXaml, which
 * clears every element field.
 */
using System;
using System.Reflection;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.Applications;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager
{
    /// <summary>
    /// The root holds the virtual screen, the shadow image and the info area. The info area holds a
    /// group with an icon layout and a name layout, and the name layout holds one text row of one
    /// box and one of two boxes.
    /// </summary>
    [global::Tizen.NUI.Xaml.XamlFilePath("res/layout/PIG_Program1_sero_L_Frame_BAA3AF09.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public class PIG_Program1_sero_L_Frame_BAA3AF09 : global::Tizen.TV.FLUX.Component.Layout
    {
        /// <summary>
        /// Each element field is assigned in InitializeComponent and set to null in ExitXaml. Its
        /// name matches the key registered in the name scope, which FindByName relies on in
        /// __InitComponentRuntime.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout mPIG_Program1_sero_L_Frame_BAA3AF09;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.VirtualScreenComponent _componentC_VirtualScreen_01_52A76CD9;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _i_img_shadow_seroC_ImageBox_01_F20638AA;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _infoAreaL_FlexV_CC5EDD71;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _groupL_FlexH_17FE29A6;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _iconL_FlexV_0B21E13F;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _mainImageC_ImageBox_01_77EA1549;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _nameL_FlexV_7A20191C;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _channel_NameL_FlexH_EF65423B;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_C13C8373;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _channel_NumL_FlexH_73692CE2;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_D199845B;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_8C0BBA81;
        /// <summary>
        /// Only assigned by __InitComponentRuntime and cleared in ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        /// <summary>
        /// Replaced with a fresh instance at the start of InitializeComponent; RemoveEventsInXaml
        /// invokes its Call.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___ = null;

        /// <summary>
        /// The same LayoutTypes value is passed again to the root layout parameter in
        /// InitializeComponent.
        /// </summary>
        public PIG_Program1_sero_L_Frame_BAA3AF09 () :
            base ((Tizen.TV.FLUX.Component.LayoutTypes)3)
        {
            InitializeComponent ();
            // SetProperties has an empty body, so the hook runs right after the tree is built.
            SetProperties();
            InitializeAppLogic();
            // Runs last, so layout is computed after the hook has had a chance to change elements.
            UpdateLayout();
        }
        
        /// <summary>
        /// Subclasses override this to attach logic; the base does nothing.
        /// </summary>
        protected virtual void InitializeAppLogic() {}

        private void SetProperties()
        {
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Returning early keeps ExitXaml and base disposal from running twice.
            if(this.Disposed)
            {
                return;
            }
            // Other dispose types skip ExitXaml and go straight to the base class.
            if(type == DisposeTypes.Explicit){   //Called by User
                ExitXaml();
            }
            //Call the base class implementation.
            base.Dispose(type);
        }

        /// <summary>
        /// A StyleId is assigned only when it is still null. Each ImageBox URL comes from a
        /// XamlResourceUtility markup extension given a file name and an app-resource flag. The
        /// shadow uses i_img_shadow.svg with the flag true, and the icon uses i_img_sw_error with
        /// the flag false. Children are added inner-first, and the info area joins the root last.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at_PIG_Program1_sero_L_Frame_BAA3AF09_1 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)3;
            var __RootPadding_1 = new Tizen.TV.FLUX.Component.Padding
            ();
            var __RootLayoutParam_1 = new Tizen.TV.FLUX.Component.RootLayoutParam (
            __ResourceKey_at_PIG_Program1_sero_L_Frame_BAA3AF09_1)
            ;
            var __ResourceKey_at__componentC_VirtualScreen_01_52A76CD9_1 = "C_VirtualScreenComponent_01";
            var __VirtualScreenComponent_1 = new Tizen.TV.FLUX.Component.VirtualScreenComponent 
            (__ResourceKey_at__componentC_VirtualScreen_01_52A76CD9_1, 0, "", false)
            {IsCreateByXaml = true };
            var __XamlResourceUtility_1 = new Tizen.TV.UIFW.UIConfig.XamlResourceUtility
            ();
            var __LayoutItemParam_1 = new Tizen.TV.FLUX.Component.LayoutItemParam
            ();
            var __ImageBox_1 = new Tizen.TV.FLUX.Component.ImageBox
            {IsCreateByXaml = true };
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at_PIG_Program1_sero_L_FrameImageFrame_1 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)0;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at_PIG_Program1_sero_L_FrameImageFrame_3 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)0;
            var __RootPadding_2 = new Tizen.TV.FLUX.Component.Padding
            ();
            var __RootLayoutParam_2 = new Tizen.TV.FLUX.Component.RootLayoutParam (
            __ResourceKey_at_PIG_Program1_sero_L_FrameImageFrame_3)
            ;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__groupL_FlexH_17FE29A6_1 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)1;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__groupL_FlexH_17FE29A6_2 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)1;
            var __RootPadding_3 = new Tizen.TV.FLUX.Component.Padding
            ();
            var __RootLayoutParam_3 = new Tizen.TV.FLUX.Component.RootLayoutParam (
            __ResourceKey_at__groupL_FlexH_17FE29A6_2)
            ;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__iconL_FlexV_0B21E13F_1 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)0;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__iconL_FlexV_0B21E13F_3 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)0;
            var __RootPadding_4 = new Tizen.TV.FLUX.Component.Padding
            ();
            var __RootLayoutParam_4 = new Tizen.TV.FLUX.Component.RootLayoutParam (
            __ResourceKey_at__iconL_FlexV_0B21E13F_3)
            ;
            var __XamlResourceUtility_2 = new Tizen.TV.UIFW.UIConfig.XamlResourceUtility
            ();
            var __LayoutItemParam_2 = new Tizen.TV.FLUX.Component.LayoutItemParam
            ();
            var __ImageBox_2 = new Tizen.TV.FLUX.Component.ImageBox
            {IsCreateByXaml = true };
            var __Layout_1 = new Tizen.TV.FLUX.Component.Layout
            (__ResourceKey_at__iconL_FlexV_0B21E13F_1)
            {IsCreateByXaml = true };
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__nameL_FlexV_7A20191C_1 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)0;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__nameL_FlexV_7A20191C_3 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)0;
            var __RootPadding_5 = new Tizen.TV.FLUX.Component.Padding
            ();
            var __RootLayoutParam_5 = new Tizen.TV.FLUX.Component.RootLayoutParam (
            __ResourceKey_at__nameL_FlexV_7A20191C_3)
            ;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__channel_NameL_FlexH_EF65423B_1 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)1;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__channel_NameL_FlexH_EF65423B_2 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)1;
            var __RootPadding_6 = new Tizen.TV.FLUX.Component.Padding
            ();
            var __RootLayoutParam_6 = new Tizen.TV.FLUX.Component.RootLayoutParam (
            __ResourceKey_at__channel_NameL_FlexH_EF65423B_2)
            ;
            var __ResourceKey_at__componentC_TextBoxSingleLine_01_C13C8373_1 = "C_TextBoxSingleLine_01";
            var __LayoutItemParam_3 = new Tizen.TV.FLUX.Component.LayoutItemParam
            ();
            var __UnitPadding_1 = new Tizen.NUI.Extents
            ();
            var _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1 = new Tizen.TV.FLUX.Component.TextBox
            (__ResourceKey_at__componentC_TextBoxSingleLine_01_C13C8373_1)
            {IsCreateByXaml = true };
            var __Layout_2 = new Tizen.TV.FLUX.Component.Layout
            (__ResourceKey_at__channel_NameL_FlexH_EF65423B_1)
            {IsCreateByXaml = true };
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__channel_NumL_FlexH_73692CE2_1 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)1;
            global::Tizen.TV.FLUX.Component.LayoutTypes __ResourceKey_at__channel_NumL_FlexH_73692CE2_2 = 
            (global::Tizen.TV.FLUX.Component.LayoutTypes)1;
            var __RootPadding_7 = new Tizen.TV.FLUX.Component.Padding
            ();
            var __RootLayoutParam_7 = new Tizen.TV.FLUX.Component.RootLayoutParam (
            __ResourceKey_at__channel_NumL_FlexH_73692CE2_2)
            ;
            var __ResourceKey_at__componentC_TextBoxSingleLine_01_D199845B_1 = "C_TextBoxSingleLine_01";
            var __LayoutItemParam_4 = new Tizen.TV.FLUX.Component.LayoutItemParam
            ();
            var __UnitPadding_2 = new Tizen.NUI.Extents
            ();
            var _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1 = new Tizen.TV.FLUX.Component.TextBox
            (__ResourceKey_at__componentC_TextBoxSingleLine_01_D199845B_1)
            {IsCreateByXaml = true };
            var __ResourceKey_at__componentC_TextBoxSingleLine_01_8C0BBA81_1 = "C_TextBoxSingleLine_01";
            var __LayoutItemParam_5 = new Tizen.TV.FLUX.Component.LayoutItemParam
            ();
            var __UnitPadding_3 = new Tizen.NUI.Extents
            ();
            var _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1 = new Tizen.TV.FLUX.Component.TextBox
            (__ResourceKey_at__componentC_TextBoxSingleLine_01_8C0BBA81_1)
            {IsCreateByXaml = true };
            var __Layout_3 = new Tizen.TV.FLUX.Component.Layout
            (__ResourceKey_at__channel_NumL_FlexH_73692CE2_1)
            {IsCreateByXaml = true };
            var __Layout_4 = new Tizen.TV.FLUX.Component.Layout
            (__ResourceKey_at__nameL_FlexV_7A20191C_1)
            {IsCreateByXaml = true };
            var __Layout_5 = new Tizen.TV.FLUX.Component.Layout
            (__ResourceKey_at__groupL_FlexH_17FE29A6_1)
            {IsCreateByXaml = true };
            var __Layout_6 = new Tizen.TV.FLUX.Component.Layout
            (__ResourceKey_at_PIG_Program1_sero_L_FrameImageFrame_1)
            {IsCreateByXaml = true };
            var __Layout_7 = this;
            __Layout_7.IsCreateByXaml = true;
            var __root_nameScope = new global::Tizen.NUI.Binding.Internals.NameScope ();
            global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope ((global::Tizen.NUI.Binding.BindableObject)__Layout_7, 
            (global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope);
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("mPIG_Program1_sero_L_Frame_BAA3AF09", 
            (global::System.Object)__Layout_7);
            if(__Layout_7.StyleId == null)
                __Layout_7.StyleId = "mPIG_Program1_sero_L_Frame_BAA3AF09";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_componentC_VirtualScreen_01_52A76CD9", 
            (global::System.Object)__VirtualScreenComponent_1);
            if(__VirtualScreenComponent_1.StyleId == null)
                __VirtualScreenComponent_1.StyleId = "_componentC_VirtualScreen_01_52A76CD9";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_i_img_shadow_seroC_ImageBox_01_F20638AA", 
            (global::System.Object)__ImageBox_1);
            if(__ImageBox_1.StyleId == null)
                __ImageBox_1.StyleId = "_i_img_shadow_seroC_ImageBox_01_F20638AA";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_infoAreaL_FlexV_CC5EDD71", 
            (global::System.Object)__Layout_6);
            if(__Layout_6.StyleId == null)
                __Layout_6.StyleId = "_infoAreaL_FlexV_CC5EDD71";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_groupL_FlexH_17FE29A6", 
            (global::System.Object)__Layout_5);
            if(__Layout_5.StyleId == null)
                __Layout_5.StyleId = "_groupL_FlexH_17FE29A6";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_iconL_FlexV_0B21E13F", 
            (global::System.Object)__Layout_1);
            if(__Layout_1.StyleId == null)
                __Layout_1.StyleId = "_iconL_FlexV_0B21E13F";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_mainImageC_ImageBox_01_77EA1549", 
            (global::System.Object)__ImageBox_2);
            if(__ImageBox_2.StyleId == null)
                __ImageBox_2.StyleId = "_mainImageC_ImageBox_01_77EA1549";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_nameL_FlexV_7A20191C", 
            (global::System.Object)__Layout_4);
            if(__Layout_4.StyleId == null)
                __Layout_4.StyleId = "_nameL_FlexV_7A20191C";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_channel_NameL_FlexH_EF65423B", 
            (global::System.Object)__Layout_2);
            if(__Layout_2.StyleId == null)
                __Layout_2.StyleId = "_channel_NameL_FlexH_EF65423B";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_componentC_TextBoxSingleLine_01_C13C8373", 
            (global::System.Object)_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1);
            if(_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.StyleId == null)
                _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.StyleId = "_componentC_TextBoxSingleLine_01_C13C8373";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_channel_NumL_FlexH_73692CE2", 
            (global::System.Object)__Layout_3);
            if(__Layout_3.StyleId == null)
                __Layout_3.StyleId = "_channel_NumL_FlexH_73692CE2";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_componentC_TextBoxSingleLine_01_D199845B", 
            (global::System.Object)_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1);
            if(_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.StyleId == null)
                _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.StyleId = "_componentC_TextBoxSingleLine_01_D199845B";
            ((global::Tizen.NUI.Binding.Internals.INameScope)__root_nameScope).RegisterName ("_componentC_TextBoxSingleLine_01_8C0BBA81", 
            (global::System.Object)_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1);
            if(_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.StyleId == null)
                _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.StyleId = "_componentC_TextBoxSingleLine_01_8C0BBA81";
            mPIG_Program1_sero_L_Frame_BAA3AF09 = 
            __Layout_7;
            _componentC_VirtualScreen_01_52A76CD9 = __VirtualScreenComponent_1;
            _i_img_shadow_seroC_ImageBox_01_F20638AA = __ImageBox_1;
            _infoAreaL_FlexV_CC5EDD71 = __Layout_6;
            _groupL_FlexH_17FE29A6 = __Layout_5;
            _iconL_FlexV_0B21E13F = __Layout_1;
            _mainImageC_ImageBox_01_77EA1549 = __ImageBox_2;
            _nameL_FlexV_7A20191C = __Layout_4;
            _channel_NameL_FlexH_EF65423B = __Layout_2;
            _componentC_TextBoxSingleLine_01_C13C8373 = _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1;
            _channel_NumL_FlexH_73692CE2 = __Layout_3;
            _componentC_TextBoxSingleLine_01_D199845B = _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1;
            _componentC_TextBoxSingleLine_01_8C0BBA81 = _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1;
            __Layout_7.Name = "PIG_Program1_sero_L_Frame_BAA3AF09";
            __Layout_7.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            __Layout_7.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __Layout_7.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __RootLayoutParam_1.Align = (global::Tizen.TV.FLUX.Component.Aligns)1;
            __RootLayoutParam_1.ItemGap = 0;
            __RootLayoutParam_1.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_1.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_1.ExpandWidthToUIArea = false;
            __RootLayoutParam_1.Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)1;
            __RootLayoutParam_1.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            __RootPadding_1.Top = 0;
            __RootPadding_1.Right = 0;
            __RootPadding_1.Bottom = 0;
            __RootPadding_1.Left = 0;
            __RootLayoutParam_1.Padding = __RootPadding_1;
            __Layout_7.LayoutParam = __RootLayoutParam_1;
            __VirtualScreenComponent_1.Name = "_componentC_VirtualScreen_01_52A76CD9";
            __VirtualScreenComponent_1.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            __VirtualScreenComponent_1.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            __VirtualScreenComponent_1.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            __Layout_7.Add(__VirtualScreenComponent_1);
            __ImageBox_1.Name = "_i_img_shadow_seroC_ImageBox_01_F20638AA";
            __ImageBox_1.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            __ImageBox_1.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            __ImageBox_1.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            __XamlResourceUtility_1.FileName = "i_img_shadow.svg";
            __XamlResourceUtility_1.IsAppResource = true;
            var bindingContext = (global::Tizen.NUI.Xaml.IMarkupExtension<string>)(__XamlResourceUtility_1);
            var valueProvider = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var service_valueProvider = (global::Tizen.NUI.Xaml.IProvideValueTarget)(new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[] {__ImageBox_1,
            __Layout_7}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty));
            object valueProviderVar = service_valueProvider;
            valueProvider.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), service_valueProvider);
            valueProvider.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), valueProviderVar);
            var xamlTypeResolver = new global::Tizen.NUI.Xaml.XamlTypeResolver (new global::Tizen.NUI.Xaml.XmlNamespaceResolver
            {
                {
                    "", "http://tizen.org/Tizen.NUI/2018/XAML"
                },
                {
                    "nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI"
                },
                {
                    "b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI"
                },
                {
                    "bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI"
                },
                {
                    "fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX"
                },
                {
                    "flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component"
                },
                {
                    "uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig"
                },
                {
                    "l", "clr-namespace:Tizen.TV.Prism.CH_Manager"
                },
                {
                    "scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib"
                },
                {
                    "x", "http://schemas.microsoft.com/winfx/2009/xaml"
                },
            }
            , typeof(global::Tizen.TV.Prism.CH_Manager.PIG_Program1_sero_L_Frame_BAA3AF09).GetTypeInfo().Assembly);
            valueProvider.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), xamlTypeResolver);
            valueProvider.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider
            (new global::Tizen.NUI.Xaml.XmlLineInfo((int)21, (int)180)));
            string __rp_ResourceUrl_1 = (global::System.String)((global::Tizen.NUI.Xaml.IMarkupExtension<string>)bindingContext).
            ProvideValue (valueProvider);
            __ImageBox_1.ResourceUrl = __rp_ResourceUrl_1;
            __ImageBox_1.ScaleType = (Tizen.TV.FLUX.Component.ImageBox.ScaleTypes)0;
            __LayoutItemParam_1.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)2;
            __LayoutItemParam_1.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)2;
            __LayoutItemParam_1.Weight = 0;
            __ImageBox_1.LayoutParam = __LayoutItemParam_1;
            __Layout_7.Add(__ImageBox_1);
            __Layout_6.Name = "_infoAreaL_FlexV_CC5EDD71";
            __Layout_6.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            __Layout_6.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __Layout_6.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __RootLayoutParam_2.Align = (global::Tizen.TV.FLUX.Component.Aligns)7;
            __RootLayoutParam_2.ItemGap = 0;
            __RootLayoutParam_2.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_2.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_2.ExpandWidthToUIArea = false;
            __RootLayoutParam_2.Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)1;
            __RootLayoutParam_2.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            __RootPadding_2.Top = 0;
            __RootPadding_2.Right = 0;
            __RootPadding_2.Bottom = 2;
            __RootPadding_2.Left = 5;
            __RootLayoutParam_2.Padding = __RootPadding_2;
            __Layout_6.LayoutParam = __RootLayoutParam_2;
            __Layout_5.Name = "_groupL_FlexH_17FE29A6";
            __Layout_5.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9");
            __Layout_5.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __Layout_5.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __RootLayoutParam_3.Align = (global::Tizen.TV.FLUX.Component.Aligns)4;
            __RootLayoutParam_3.ItemGap = 2;
            __RootLayoutParam_3.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_3.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_3.ExpandWidthToUIArea = false;
            __RootLayoutParam_3.Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)1;
            __RootLayoutParam_3.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            __RootPadding_3.Top = 0;
            __RootPadding_3.Right = 0;
            __RootPadding_3.Bottom = 0;
            __RootPadding_3.Left = 0;
            __RootLayoutParam_3.Padding = __RootPadding_3;
            __Layout_5.LayoutParam = __RootLayoutParam_3;
            __Layout_1.Name = "_iconL_FlexV_0B21E13F";
            __Layout_1.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            __Layout_1.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __Layout_1.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __RootLayoutParam_4.Align = (global::Tizen.TV.FLUX.Component.Aligns)1;
            __RootLayoutParam_4.ItemGap = 0;
            __RootLayoutParam_4.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_4.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_4.ExpandWidthToUIArea = false;
            __RootLayoutParam_4.Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)1;
            __RootLayoutParam_4.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            __RootPadding_4.Top = 0;
            __RootPadding_4.Right = 0;
            __RootPadding_4.Bottom = 0;
            __RootPadding_4.Left = 0;
            __RootLayoutParam_4.Padding = __RootPadding_4;
            __Layout_1.LayoutParam = __RootLayoutParam_4;
            __ImageBox_2.Name = "_mainImageC_ImageBox_01_77EA1549";
            __ImageBox_2.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            __ImageBox_2.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            __ImageBox_2.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            __XamlResourceUtility_2.FileName = "i_img_sw_error";
            __XamlResourceUtility_2.IsAppResource = false;
            var bindingContext_1 = (global::Tizen.NUI.Xaml.IMarkupExtension<string>)(__XamlResourceUtility_2);
            var valueProvider_1 = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var service_valueProvider_1 = (global::Tizen.NUI.Xaml.IProvideValueTarget)(new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[] {__ImageBox_2,
            __Layout_1,
            __Layout_5,
            __Layout_6,
            __Layout_7}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty));
            object valueProviderVar_1 = service_valueProvider_1;
            valueProvider_1.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), service_valueProvider_1);
            valueProvider_1.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), valueProviderVar_1);
            var xamlTypeResolver_1 = new global::Tizen.NUI.Xaml.XamlTypeResolver (new global::Tizen.NUI.Xaml.XmlNamespaceResolver
            {
                {
                    "", "http://tizen.org/Tizen.NUI/2018/XAML"
                },
                {
                    "nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI"
                },
                {
                    "b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI"
                },
                {
                    "bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI"
                },
                {
                    "fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX"
                },
                {
                    "flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component"
                },
                {
                    "uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig"
                },
                {
                    "l", "clr-namespace:Tizen.TV.Prism.CH_Manager"
                },
                {
                    "scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib"
                },
                {
                    "x", "http://schemas.microsoft.com/winfx/2009/xaml"
                },
            }
            , typeof(global::Tizen.TV.Prism.CH_Manager.PIG_Program1_sero_L_Frame_BAA3AF09).GetTypeInfo().Assembly);
            valueProvider_1.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), xamlTypeResolver_1);
            valueProvider_1.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider
            (new global::Tizen.NUI.Xaml.XmlLineInfo((int)68, (int)167)));
            string __rp_ResourceUrl_2 = (global::System.String)((global::Tizen.NUI.Xaml.IMarkupExtension<string>)bindingContext_1).
            ProvideValue (valueProvider_1);
            __ImageBox_2.ResourceUrl = __rp_ResourceUrl_2;
            __ImageBox_2.ScaleType = (Tizen.TV.FLUX.Component.ImageBox.ScaleTypes)0;
            __LayoutItemParam_2.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_2.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_2.Weight = 1;
            __ImageBox_2.LayoutParam = __LayoutItemParam_2;
            __Layout_1.Add(__ImageBox_2);
            __Layout_5.Add(__Layout_1);
            __Layout_4.Name = "_nameL_FlexV_7A20191C";
            __Layout_4.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9");
            __Layout_4.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __Layout_4.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __RootLayoutParam_5.Align = (global::Tizen.TV.FLUX.Component.Aligns)1;
            __RootLayoutParam_5.ItemGap = 0;
            __RootLayoutParam_5.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_5.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_5.ExpandWidthToUIArea = false;
            __RootLayoutParam_5.Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)1;
            __RootLayoutParam_5.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            __RootPadding_5.Top = 0;
            __RootPadding_5.Right = 0;
            __RootPadding_5.Bottom = 0;
            __RootPadding_5.Left = 0;
            __RootLayoutParam_5.Padding = __RootPadding_5;
            __Layout_4.LayoutParam = __RootLayoutParam_5;
            __Layout_2.Name = "_channel_NameL_FlexH_EF65423B";
            __Layout_2.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("119, 5");
            __Layout_2.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __Layout_2.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __RootLayoutParam_6.Align = (global::Tizen.TV.FLUX.Component.Aligns)1;
            __RootLayoutParam_6.ItemGap = 0;
            __RootLayoutParam_6.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_6.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_6.ExpandWidthToUIArea = false;
            __RootLayoutParam_6.Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)1;
            __RootLayoutParam_6.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            __RootPadding_6.Top = 0;
            __RootPadding_6.Right = 0;
            __RootPadding_6.Bottom = 0;
            __RootPadding_6.Left = 0;
            __RootLayoutParam_6.Padding = __RootPadding_6;
            __Layout_2.LayoutParam = __RootLayoutParam_6;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.Name = "_componentC_TextBoxSingleLine_01_C13C8373";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("119, 5");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.Text = "Program Name";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.PointSize = 24;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.TextWeight = "QuavilorOneUI_600";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.VerticalAlign = Tizen.NUI.VerticalAlignment.Center;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.OverflowOption = 1;
            __LayoutItemParam_3.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_3.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_3.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.LayoutParam = __LayoutItemParam_3;
            __UnitPadding_1.Start = (ushort)0;
            __UnitPadding_1.End = (ushort)0;
            __UnitPadding_1.Top = (ushort)0;
            __UnitPadding_1.Bottom = (ushort)0;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1.UnitPadding = __UnitPadding_1;
            __Layout_2.Add(_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_C13C8373_1);
            __Layout_4.Add(__Layout_2);
            __Layout_3.Name = "_channel_NumL_FlexH_73692CE2";
            __Layout_3.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("36, 4");
            __Layout_3.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __Layout_3.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            __RootLayoutParam_7.Align = (global::Tizen.TV.FLUX.Component.Aligns)1;
            __RootLayoutParam_7.ItemGap = 1;
            __RootLayoutParam_7.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_7.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __RootLayoutParam_7.ExpandWidthToUIArea = false;
            __RootLayoutParam_7.Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)1;
            __RootLayoutParam_7.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            __RootPadding_7.Top = 0;
            __RootPadding_7.Right = 0;
            __RootPadding_7.Bottom = 0;
            __RootPadding_7.Left = 0;
            __RootLayoutParam_7.Padding = __RootPadding_7;
            __Layout_3.LayoutParam = __RootLayoutParam_7;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.Name = "_componentC_TextBoxSingleLine_01_D199845B";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("11, 4");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.Text = "8888-88";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.PointSize = 20;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.TextWeight = "QuavilorOneUI_400";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.VerticalAlign = Tizen.NUI.VerticalAlignment.Center;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.OverflowOption = 1;
            __LayoutItemParam_4.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_4.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_4.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.LayoutParam = __LayoutItemParam_4;
            __UnitPadding_2.Start = (ushort)0;
            __UnitPadding_2.End = (ushort)0;
            __UnitPadding_2.Top = (ushort)0;
            __UnitPadding_2.Bottom = (ushort)0;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1.UnitPadding = __UnitPadding_2;
            __Layout_3.Add(_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_D199845B_1);
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.Name = "_componentC_TextBoxSingleLine_01_8C0BBA81";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.UnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("108, 4");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.MinimumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.MaximumUnitSize = (Tizen.TV.FLUX.UnitSize)new Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.Text = "Text32 Text32 Text32 Text32";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.PointSize = 20;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.TextWeight = "QuavilorOneUI_400";
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.VerticalAlign = Tizen.NUI.VerticalAlignment.Center;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.OverflowOption = 1;
            __LayoutItemParam_5.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_5.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)1;
            __LayoutItemParam_5.Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)0;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.LayoutParam = __LayoutItemParam_5;
            __UnitPadding_3.Start = (ushort)0;
            __UnitPadding_3.End = (ushort)0;
            __UnitPadding_3.Top = (ushort)0;
            __UnitPadding_3.Bottom = (ushort)0;
            _fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1.UnitPadding = __UnitPadding_3;
            __Layout_3.Add(_fixed_StackInfo_Value_Of__componentC_TextBoxSingleLine_01_8C0BBA81_1);
            __Layout_4.Add(__Layout_3);
            __Layout_5.Add(__Layout_4);
            __Layout_6.Add(__Layout_5);
            __Layout_7.Add(__Layout_6);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            
            // __InitComponentRuntime passes this result to LoadFromEXamlByRelativePath.
            return null;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            // The ?. skips the call while the hook object is still null.
            ___Info_Of_RemoveEvent___?.Call();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            // Events are removed before DisposeXamlElements runs, then every handle is nulled so
            // later reads see null rather than disposed elements.
            RemoveEventsInXaml ();
            this.DisposeXamlElements ();
            eXamlData = null;
            mPIG_Program1_sero_L_Frame_BAA3AF09 = null;
            _componentC_VirtualScreen_01_52A76CD9 = null;
            _i_img_shadow_seroC_ImageBox_01_F20638AA = null;
            _infoAreaL_FlexV_CC5EDD71 = null;
            _groupL_FlexH_17FE29A6 = null;
            _iconL_FlexV_0B21E13F = null;
            _mainImageC_ImageBox_01_77EA1549 = null;
            _nameL_FlexV_7A20191C = null;
            _channel_NameL_FlexH_EF65423B = null;
            _componentC_TextBoxSingleLine_01_C13C8373 = null;
            _channel_NumL_FlexH_73692CE2 = null;
            _componentC_TextBoxSingleLine_01_D199845B = null;
            _componentC_TextBoxSingleLine_01_8C0BBA81 = null;
        }


        private void __InitComponentRuntime()
        {
            // Each FindByName string below must match a RegisterName key from InitializeComponent,
            // or that field stays null.
            eXamlData = this.LoadFromEXamlByRelativePath<PIG_Program1_sero_L_Frame_BAA3AF09> (GetEXamlPath());
            mPIG_Program1_sero_L_Frame_BAA3AF09 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout> ("mPIG_Program1_sero_L_Frame_BAA3AF09");
            _componentC_VirtualScreen_01_52A76CD9 = this.FindByName<global::Tizen.TV.FLUX.Component.VirtualScreenComponent> ("_componentC_VirtualScreen_01_52A76CD9");
            _i_img_shadow_seroC_ImageBox_01_F20638AA = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox> ("_i_img_shadow_seroC_ImageBox_01_F20638AA");
            _infoAreaL_FlexV_CC5EDD71 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout> ("_infoAreaL_FlexV_CC5EDD71");
            _groupL_FlexH_17FE29A6 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout> ("_groupL_FlexH_17FE29A6");
            _iconL_FlexV_0B21E13F = this.FindByName<global::Tizen.TV.FLUX.Component.Layout> ("_iconL_FlexV_0B21E13F");
            _mainImageC_ImageBox_01_77EA1549 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox> ("_mainImageC_ImageBox_01_77EA1549");
            _nameL_FlexV_7A20191C = this.FindByName<global::Tizen.TV.FLUX.Component.Layout> ("_nameL_FlexV_7A20191C");
            _channel_NameL_FlexH_EF65423B = this.FindByName<global::Tizen.TV.FLUX.Component.Layout> ("_channel_NameL_FlexH_EF65423B");
            _componentC_TextBoxSingleLine_01_C13C8373 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox> ("_componentC_TextBoxSingleLine_01_C13C8373");
            _channel_NumL_FlexH_73692CE2 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout> ("_channel_NumL_FlexH_73692CE2");
            _componentC_TextBoxSingleLine_01_D199845B = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox> ("_componentC_TextBoxSingleLine_01_D199845B");
            _componentC_TextBoxSingleLine_01_8C0BBA81 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox> ("_componentC_TextBoxSingleLine_01_8C0BBA81");
        }

        /// <summary>
        /// Holds the removal hook; its Call body is empty.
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
    }
}
