/*
 * Builds a fixed TV frame view entirely in code: a relative-layout root holding a virtual screen,
 * a dimming frame image, a lock icon area and an info area with an icon and two single-line text
 * boxes. The constructor builds the tree first, then runs the property and app-logic hooks, then
 * lays everything out. Every named element is registered in a name scope and kept in a public
 * field. An explicit dispose clears those fields through ExitXaml.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Reflection;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;
using Tizen.NUI.EXaml;

using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI.Binding.Internals;

namespace Tizen.TV.Prism.CH_Manager
{
    /// <summary>
    /// Root is a relative layout sized 48 by 27 units. Its own layout parameters fill the parent
    /// with zero padding and zero item gap.
    /// </summary>
    [global::Tizen.NUI.Xaml.XamlFilePath("res/layout/PIG_Program3_L_Frame_FD338BE3.xaml"), global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public class PIG_Program3_L_Frame_FD338BE3 : Layout
    {

        /// <summary>
        /// Refers to this instance itself, so it stays valid exactly as long as the object's other
        /// fields.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout mPIG_Program3_L_Frame_FD338BE3;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public VirtualScreenComponent _componentC_VirtualScreen_01_D92ED8D8;

        /// <summary>
        /// Sized 48 by 27 units with Crop scaling. Its overlay color comes from the theme chip
        /// CC_Basic2100, the same chip as the root background.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public FrameImageBox _i_img_dimC_FrameImageBox_01_A2F4290C;

        /// <summary>
        /// Vertical layout aligned bottom-right with one unit of top and right padding. Its only
        /// child is the 6 by 6 lock icon image box.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _lockL_FlexV_EE588CFF;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentC_ImageBox_01_227C1F75;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _group2L_FlexV_0ADA143F;

        /// <summary>
        /// Has the CC_BG2100 background chip. It is aligned bottom-left with one unit of bottom
        /// padding and two units of left padding, and it holds the 37 by 9 horizontal group.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _infoAreaL_FlexV_E1523C35;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _groupL_FlexH_F553D54D;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _iconL_FlexV_789070F6;

        /// <summary>
        /// Minimum, maximum and nominal sizes are all 6 by 6, so the icon keeps that size while its
        /// Fit scaling and weight of 1 apply inside it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _mainImageC_ImageBox_01_F2C337DF;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _nameL_FlexV_CCAD036B;

        /// <summary>
        /// Horizontal row with a one-unit item gap holding the 10-wide and 26-wide text boxes, in
        /// that order.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _channel_NumL_FlexH_F292A75A;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public TextBox _componentC_TextBoxSingleLine_01_EE43B383;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public TextBox _componentC_TextBoxSingleLine_01_C10E2BBE;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;

        /// <summary>
        /// Created at the start of InitializeComponent and invoked by RemoveEventsInXaml during
        /// teardown.
        /// </summary>
        ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        public PIG_Program3_L_Frame_FD338BE3() 
            : base(LayoutTypes.RelativeLayout)
        {
            // Must run first, because the hooks below may read the element fields, which are only
            // assigned here.
            InitializeComponent();
            SetProperties();
            InitializeAppLogic();
            // Runs last, after every child and property has been set by the steps above.
            UpdateLayout();
        }

        /// <summary>
        /// Override point for subclasses. It runs after the whole tree exists and every field is
        /// assigned.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {

        }

        private void SetProperties()
        {

        }

        protected override void Dispose(DisposeTypes type)
        {
            // Guards against a second dispose repeating the teardown.
            if (Disposed)
                return;

            // Only an explicit dispose tears down the XAML elements. Other dispose types go
            // straight to the base class.
            if (type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }
            // Base disposal always runs after the local teardown.
            base.Dispose(type);
        }

        /// <summary>
        /// Creates all objects, registers each in a new name scope, and gives each a StyleId equal
        /// to its name when none is set. It then stores them in fields, configures sizes and layout
        /// parameters, and adds children in order. Image URLs are resolved through a
        /// XamlResourceUtility markup extension, whose service provider supplies the target object
        /// chain and a namespace resolver.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            var padding = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.RelativeLayout);
            var _componentC_VirtualScreen_01_D92ED8D8 = new global::Tizen.TV.FLUX.Component.VirtualScreenComponent("C_VirtualScreenComponent_01", 0, "", false){IsCreateByXaml = true} ;
            var layoutItemParam = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            var keyValueOfThemeColor = new global::Tizen.TV.FLUX.Component.KeyValueOfThemeColor();
            var _i_img_dimC_FrameImageBox_01_A2F4290C = new global::Tizen.TV.FLUX.Component.FrameImageBox(){IsCreateByXaml = true} ;
            var padding_Property = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam_ = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical);
            var resourceUtility_Property = new XamlResourceUtility();
            var layoutItemParam2 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            var _componentC_ImageBox_01_227C1F75 = new global::Tizen.TV.FLUX.Component.ImageBox(){IsCreateByXaml = true} ;
            var _lockL_FlexV_EE588CFF = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexVertical){IsCreateByXaml = true} ;
            var padding_2 = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam_2 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical);
            var padding_3 = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam_3 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical);
            var padding_4 = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam_4 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal);
            var padding_5 = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam_5 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical);
            var resourceUtility_Property2 = new XamlResourceUtility();
            var layoutItemParam3 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            var _mainImageC_ImageBox_01_F2C337DF = new global::Tizen.TV.FLUX.Component.ImageBox(){IsCreateByXaml = true} ;
            var _iconL_FlexV_789070F6 = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexVertical){IsCreateByXaml = true} ;
            var padding_6 = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam_6 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical);
            var padding_7 = new global::Tizen.TV.FLUX.Component.Padding();
            var layoutParam_7 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal);
            var name = "C_TextBoxSingleLine_01";
            var layoutItemParam_ = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            var unitPadding = new global::Tizen.NUI.Extents();
            var _componentC_TextBoxSingleLine_01_EE43B383 = new global::Tizen.TV.FLUX.Component.TextBox(name){IsCreateByXaml = true} ;
            var name_2 = "C_TextBoxSingleLine_01";
            var layoutItemParam_2 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            var unitPadding_2 = new global::Tizen.NUI.Extents();
            var _componentC_TextBoxSingleLine_01_C10E2BBE = new global::Tizen.TV.FLUX.Component.TextBox(name_2){IsCreateByXaml = true} ;
            var _channel_NumL_FlexH_F292A75A = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexHorizontal){IsCreateByXaml = true} ;
            var _nameL_FlexV_CCAD036B = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexVertical){IsCreateByXaml = true} ;
            var _groupL_FlexH_F553D54D = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexHorizontal){IsCreateByXaml = true} ;
            var _infoAreaL_FlexV_E1523C35 = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexVertical){IsCreateByXaml = true} ;
            var _group2L_FlexV_0ADA143F = new global::Tizen.TV.FLUX.Component.Layout(LayoutTypes.FlexVertical){IsCreateByXaml = true} ;
            var view = this;
            view.IsCreateByXaml = true;
            {
                global::Tizen.NUI.Binding.Internals.INameScope nameScope = new global::Tizen.NUI.Binding.Internals.NameScope();
                NameScope.SetNameScope(view, nameScope);

                nameScope.RegisterName("mPIG_Program3_L_Frame_FD338BE3", view);
                if (view.StyleId == null)
                    view.StyleId = "mPIG_Program3_L_Frame_FD338BE3";
                nameScope.RegisterName("_componentC_VirtualScreen_01_D92ED8D8", _componentC_VirtualScreen_01_D92ED8D8);
                if (_componentC_VirtualScreen_01_D92ED8D8.StyleId == null)
                    _componentC_VirtualScreen_01_D92ED8D8.StyleId = "_componentC_VirtualScreen_01_D92ED8D8";
                nameScope.RegisterName("_i_img_dimC_FrameImageBox_01_A2F4290C", _i_img_dimC_FrameImageBox_01_A2F4290C);
                if (_i_img_dimC_FrameImageBox_01_A2F4290C.StyleId == null)
                    _i_img_dimC_FrameImageBox_01_A2F4290C.StyleId = "_i_img_dimC_FrameImageBox_01_A2F4290C";
                nameScope.RegisterName("_lockL_FlexV_EE588CFF", _lockL_FlexV_EE588CFF);
                if (_lockL_FlexV_EE588CFF.StyleId == null)
                    _lockL_FlexV_EE588CFF.StyleId = "_lockL_FlexV_EE588CFF";
                nameScope.RegisterName("_componentC_ImageBox_01_227C1F75", _componentC_ImageBox_01_227C1F75);
                if (_componentC_ImageBox_01_227C1F75.StyleId == null)
                    _componentC_ImageBox_01_227C1F75.StyleId = "_componentC_ImageBox_01_227C1F75";
                nameScope.RegisterName("_group2L_FlexV_0ADA143F", _group2L_FlexV_0ADA143F);
                if (_group2L_FlexV_0ADA143F.StyleId == null)
                    _group2L_FlexV_0ADA143F.StyleId = "_group2L_FlexV_0ADA143F";
                nameScope.RegisterName("_infoAreaL_FlexV_E1523C35", _infoAreaL_FlexV_E1523C35);
                if (_infoAreaL_FlexV_E1523C35.StyleId == null)
                    _infoAreaL_FlexV_E1523C35.StyleId = "_infoAreaL_FlexV_E1523C35";
                nameScope.RegisterName("_groupL_FlexH_F553D54D", _groupL_FlexH_F553D54D);
                if (_groupL_FlexH_F553D54D.StyleId == null)
                    _groupL_FlexH_F553D54D.StyleId = "_groupL_FlexH_F553D54D";
                nameScope.RegisterName("_iconL_FlexV_789070F6", _iconL_FlexV_789070F6);
                if (_iconL_FlexV_789070F6.StyleId == null)
                    _iconL_FlexV_789070F6.StyleId = "_iconL_FlexV_789070F6";
                nameScope.RegisterName("_mainImageC_ImageBox_01_F2C337DF", _mainImageC_ImageBox_01_F2C337DF);
                if (_mainImageC_ImageBox_01_F2C337DF.StyleId == null)
                    _mainImageC_ImageBox_01_F2C337DF.StyleId = "_mainImageC_ImageBox_01_F2C337DF";
                nameScope.RegisterName("_nameL_FlexV_CCAD036B", _nameL_FlexV_CCAD036B);
                if (_nameL_FlexV_CCAD036B.StyleId == null)
                    _nameL_FlexV_CCAD036B.StyleId = "_nameL_FlexV_CCAD036B";
                nameScope.RegisterName("_channel_NumL_FlexH_F292A75A", _channel_NumL_FlexH_F292A75A);
                if (_channel_NumL_FlexH_F292A75A.StyleId == null)
                    _channel_NumL_FlexH_F292A75A.StyleId = "_channel_NumL_FlexH_F292A75A";
                nameScope.RegisterName("_componentC_TextBoxSingleLine_01_EE43B383", _componentC_TextBoxSingleLine_01_EE43B383);
                if (_componentC_TextBoxSingleLine_01_EE43B383.StyleId == null)
                    _componentC_TextBoxSingleLine_01_EE43B383.StyleId = "_componentC_TextBoxSingleLine_01_EE43B383";
                nameScope.RegisterName("_componentC_TextBoxSingleLine_01_C10E2BBE", _componentC_TextBoxSingleLine_01_C10E2BBE);
                if (_componentC_TextBoxSingleLine_01_C10E2BBE.StyleId == null)
                    _componentC_TextBoxSingleLine_01_C10E2BBE.StyleId = "_componentC_TextBoxSingleLine_01_C10E2BBE";

                mPIG_Program3_L_Frame_FD338BE3 = view;
                this._componentC_VirtualScreen_01_D92ED8D8 = _componentC_VirtualScreen_01_D92ED8D8;
                this._i_img_dimC_FrameImageBox_01_A2F4290C = _i_img_dimC_FrameImageBox_01_A2F4290C;
                this._lockL_FlexV_EE588CFF = _lockL_FlexV_EE588CFF;
                this._componentC_ImageBox_01_227C1F75 = _componentC_ImageBox_01_227C1F75;
                this._group2L_FlexV_0ADA143F = _group2L_FlexV_0ADA143F;
                this._infoAreaL_FlexV_E1523C35 = _infoAreaL_FlexV_E1523C35;
                this._groupL_FlexH_F553D54D = _groupL_FlexH_F553D54D;
                this._iconL_FlexV_789070F6 = _iconL_FlexV_789070F6;
                this._mainImageC_ImageBox_01_F2C337DF = _mainImageC_ImageBox_01_F2C337DF;
                this._nameL_FlexV_CCAD036B = _nameL_FlexV_CCAD036B;
                this._channel_NumL_FlexH_F292A75A = _channel_NumL_FlexH_F292A75A;
                this._componentC_TextBoxSingleLine_01_EE43B383 = _componentC_TextBoxSingleLine_01_EE43B383;
                this._componentC_TextBoxSingleLine_01_C10E2BBE = _componentC_TextBoxSingleLine_01_C10E2BBE;
            }
            view.Name = "PIG_Program3_L_Frame_FD338BE3";
            view.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
            view.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            view.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            view.ThemeBackgroundColorChip = "CC_Basic2100";
            layoutParam.Align = global::Tizen.TV.FLUX.Component.Aligns.Fill;
            layoutParam.ItemGap = 0;
            layoutParam.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam.ExpandWidthToUIArea = false;
            layoutParam.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding.Top = 0;
            padding.Right = 0;
            padding.Bottom = 0;
            padding.Left = 0;
            layoutParam.Padding = padding;
            view.LayoutParam = layoutParam;
            _componentC_VirtualScreen_01_D92ED8D8.Name = "_componentC_VirtualScreen_01_D92ED8D8";
            _componentC_VirtualScreen_01_D92ED8D8.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
            _componentC_VirtualScreen_01_D92ED8D8.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_VirtualScreen_01_D92ED8D8.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
            view.Add(_componentC_VirtualScreen_01_D92ED8D8);
            _i_img_dimC_FrameImageBox_01_A2F4290C.Name = "_i_img_dimC_FrameImageBox_01_A2F4290C";
            _i_img_dimC_FrameImageBox_01_A2F4290C.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
            _i_img_dimC_FrameImageBox_01_A2F4290C.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _i_img_dimC_FrameImageBox_01_A2F4290C.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _i_img_dimC_FrameImageBox_01_A2F4290C.ScaleType = global::Tizen.TV.FLUX.Component.FrameImageBox.ScaleTypes.Crop;
            layoutItemParam.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Specified;
            layoutItemParam.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Specified;
            _i_img_dimC_FrameImageBox_01_A2F4290C.LayoutParam = layoutItemParam;
            keyValueOfThemeColor.PropertyName = "OverlayColor";
            keyValueOfThemeColor.ColorType = global::Tizen.TV.FLUX.Component.ThemeColorType.ChipName;
            keyValueOfThemeColor.ColorValue = "CC_Basic2100";
            ((global::Tizen.TV.FLUX.Component.ThemeColor)_i_img_dimC_FrameImageBox_01_A2F4290C.GetValue(global::Tizen.TV.FLUX.Component.Component.ThemeColorProperty)).Add(keyValueOfThemeColor);
            view.Add(_i_img_dimC_FrameImageBox_01_A2F4290C);
            _lockL_FlexV_EE588CFF.Name = "_lockL_FlexV_EE588CFF";
            _lockL_FlexV_EE588CFF.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
            _lockL_FlexV_EE588CFF.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _lockL_FlexV_EE588CFF.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            layoutParam_.Align = global::Tizen.TV.FLUX.Component.Aligns.BottomRight;
            layoutParam_.ItemGap = 0;
            layoutParam_.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_.ExpandWidthToUIArea = false;
            layoutParam_.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam_.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding_Property.Top = 1;
            padding_Property.Right = 1;
            padding_Property.Bottom = 0;
            padding_Property.Left = 0;
            layoutParam_.Padding = padding_Property;
            _lockL_FlexV_EE588CFF.LayoutParam = layoutParam_;
            _componentC_ImageBox_01_227C1F75.Name = "_componentC_ImageBox_01_227C1F75";
            _componentC_ImageBox_01_227C1F75.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            _componentC_ImageBox_01_227C1F75.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_ImageBox_01_227C1F75.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            resourceUtility_Property.FileName = "i_icon_info_lock.svg";
            resourceUtility_Property.IsAppResource = false;
            global::Tizen.NUI.Xaml.IMarkupExtension<string> resourceUtility_Property_value = resourceUtility_Property;
            var xamlServiceProvider_Property = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var xamlServiceProvider_Property_service = xamlServiceProvider_Property;
            var valueTargetProvider = new SimpleValueTargetProvider(new object[]{_componentC_ImageBox_01_227C1F75, _lockL_FlexV_EE588CFF, view}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            xamlServiceProvider_Property_service.Add(typeof(IProvideValueTarget), valueTargetProvider);
            xamlServiceProvider_Property.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), valueTargetProvider);
            var namespaceResolver = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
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
            xamlServiceProvider_Property.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(PIG_Program3_L_Frame_FD338BE3).GetTypeInfo().Assembly));
            xamlServiceProvider_Property_service.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(43, 163)));
            var Property_value = resourceUtility_Property_value.ProvideValue(xamlServiceProvider_Property);
            _componentC_ImageBox_01_227C1F75.ResourceUrl = Property_value;
            _componentC_ImageBox_01_227C1F75.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.Crop;
            layoutItemParam2.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutItemParam2.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            _componentC_ImageBox_01_227C1F75.LayoutParam = layoutItemParam2;
            _lockL_FlexV_EE588CFF.Add(_componentC_ImageBox_01_227C1F75);
            view.Add(_lockL_FlexV_EE588CFF);
            _group2L_FlexV_0ADA143F.Name = "_group2L_FlexV_0ADA143F";
            _group2L_FlexV_0ADA143F.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
            _group2L_FlexV_0ADA143F.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _group2L_FlexV_0ADA143F.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            layoutParam_2.Align = global::Tizen.TV.FLUX.Component.Aligns.Fill;
            layoutParam_2.ItemGap = 0;
            layoutParam_2.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_2.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_2.ExpandWidthToUIArea = false;
            layoutParam_2.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam_2.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding_2.Top = 0;
            padding_2.Right = 0;
            padding_2.Bottom = 0;
            padding_2.Left = 0;
            layoutParam_2.Padding = padding_2;
            _group2L_FlexV_0ADA143F.LayoutParam = layoutParam_2;
            _infoAreaL_FlexV_E1523C35.Name = "_infoAreaL_FlexV_E1523C35";
            _infoAreaL_FlexV_E1523C35.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27");
            _infoAreaL_FlexV_E1523C35.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _infoAreaL_FlexV_E1523C35.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _infoAreaL_FlexV_E1523C35.ThemeBackgroundColorChip = "CC_BG2100";
            layoutParam_3.Align = global::Tizen.TV.FLUX.Component.Aligns.BottomLeft;
            layoutParam_3.ItemGap = 0;
            layoutParam_3.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_3.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_3.ExpandWidthToUIArea = false;
            layoutParam_3.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam_3.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding_3.Top = 0;
            padding_3.Right = 0;
            padding_3.Bottom = 1;
            padding_3.Left = 2;
            layoutParam_3.Padding = padding_3;
            _infoAreaL_FlexV_E1523C35.LayoutParam = layoutParam_3;
            _groupL_FlexH_F553D54D.Name = "_groupL_FlexH_F553D54D";
            _groupL_FlexH_F553D54D.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9");
            _groupL_FlexH_F553D54D.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _groupL_FlexH_F553D54D.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            layoutParam_4.Align = global::Tizen.TV.FLUX.Component.Aligns.CenterToLeft;
            layoutParam_4.ItemGap = 2;
            layoutParam_4.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_4.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_4.ExpandWidthToUIArea = false;
            layoutParam_4.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam_4.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding_4.Top = 0;
            padding_4.Right = 0;
            padding_4.Bottom = 0;
            padding_4.Left = 0;
            layoutParam_4.Padding = padding_4;
            _groupL_FlexH_F553D54D.LayoutParam = layoutParam_4;
            _iconL_FlexV_789070F6.Name = "_iconL_FlexV_789070F6";
            _iconL_FlexV_789070F6.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            _iconL_FlexV_789070F6.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _iconL_FlexV_789070F6.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            layoutParam_5.Align = global::Tizen.TV.FLUX.Component.Aligns.Fill;
            layoutParam_5.ItemGap = 0;
            layoutParam_5.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_5.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_5.ExpandWidthToUIArea = false;
            layoutParam_5.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam_5.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding_5.Top = 0;
            padding_5.Right = 0;
            padding_5.Bottom = 0;
            padding_5.Left = 0;
            layoutParam_5.Padding = padding_5;
            _iconL_FlexV_789070F6.LayoutParam = layoutParam_5;
            _mainImageC_ImageBox_01_F2C337DF.Name = "_mainImageC_ImageBox_01_F2C337DF";
            _mainImageC_ImageBox_01_F2C337DF.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            _mainImageC_ImageBox_01_F2C337DF.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            _mainImageC_ImageBox_01_F2C337DF.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6");
            resourceUtility_Property2.FileName = "i_img_sw_error";
            resourceUtility_Property2.IsAppResource = false;
            global::Tizen.NUI.Xaml.IMarkupExtension<string> resourceUtility_Property_value_2 = resourceUtility_Property2;
            var xamlServiceProvider_Property_3 = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var xamlServiceProvider_Property_service_3 = xamlServiceProvider_Property_3;
            var valueTargetProvider_2 = new SimpleValueTargetProvider(new object[]{_mainImageC_ImageBox_01_F2C337DF, _iconL_FlexV_789070F6, _groupL_FlexH_F553D54D, _infoAreaL_FlexV_E1523C35, _group2L_FlexV_0ADA143F, view}, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            xamlServiceProvider_Property_service_3.Add(typeof(IProvideValueTarget), valueTargetProvider_2);
            xamlServiceProvider_Property_3.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), valueTargetProvider_2);
            var namespaceResolver_2 = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
            namespaceResolver_2.Add("", "http://tizen.org/Tizen.NUI/2018/XAML");
            namespaceResolver_2.Add("nui", "clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            namespaceResolver_2.Add("b", "clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            namespaceResolver_2.Add("bd", "clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            namespaceResolver_2.Add("fl", "clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            namespaceResolver_2.Add("flc", "clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            namespaceResolver_2.Add("uic", "clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            namespaceResolver_2.Add("l", "clr-namespace:Tizen.TV.Prism.CH_Manager");
            namespaceResolver_2.Add("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            namespaceResolver_2.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            xamlServiceProvider_Property_3.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new XamlTypeResolver(namespaceResolver_2, typeof(PIG_Program3_L_Frame_FD338BE3).GetTypeInfo().Assembly));
            xamlServiceProvider_Property_service_3.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(105, 169)));
            var Property_value_2 = resourceUtility_Property_value_2.ProvideValue(xamlServiceProvider_Property_3);
            _mainImageC_ImageBox_01_F2C337DF.ResourceUrl = Property_value_2;
            _mainImageC_ImageBox_01_F2C337DF.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.Fit;
            layoutItemParam3.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutItemParam3.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutItemParam3.Weight = 1;
            _mainImageC_ImageBox_01_F2C337DF.LayoutParam = layoutItemParam3;
            _iconL_FlexV_789070F6.Add(_mainImageC_ImageBox_01_F2C337DF);
            _groupL_FlexH_F553D54D.Add(_iconL_FlexV_789070F6);
            _nameL_FlexV_CCAD036B.Name = "_nameL_FlexV_CCAD036B";
            _nameL_FlexV_CCAD036B.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9");
            _nameL_FlexV_CCAD036B.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _nameL_FlexV_CCAD036B.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            layoutParam_6.Align = global::Tizen.TV.FLUX.Component.Aligns.CenterToLeft;
            layoutParam_6.ItemGap = 0;
            layoutParam_6.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_6.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_6.ExpandWidthToUIArea = false;
            layoutParam_6.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam_6.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding_6.Top = 0;
            padding_6.Right = 0;
            padding_6.Bottom = 0;
            padding_6.Left = 0;
            layoutParam_6.Padding = padding_6;
            _nameL_FlexV_CCAD036B.LayoutParam = layoutParam_6;
            _channel_NumL_FlexH_F292A75A.Name = "_channel_NumL_FlexH_F292A75A";
            _channel_NumL_FlexH_F292A75A.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("36, 4");
            _channel_NumL_FlexH_F292A75A.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            _channel_NumL_FlexH_F292A75A.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
            layoutParam_7.Align = global::Tizen.TV.FLUX.Component.Aligns.Fill;
            layoutParam_7.ItemGap = 1;
            layoutParam_7.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_7.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutParam_7.ExpandWidthToUIArea = false;
            layoutParam_7.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None;
            layoutParam_7.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            padding_7.Top = 0;
            padding_7.Right = 0;
            padding_7.Bottom = 0;
            padding_7.Left = 0;
            layoutParam_7.Padding = padding_7;
            _channel_NumL_FlexH_F292A75A.LayoutParam = layoutParam_7;
            _componentC_TextBoxSingleLine_01_EE43B383.Name = "_componentC_TextBoxSingleLine_01_EE43B383";
            _componentC_TextBoxSingleLine_01_EE43B383.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("10, 4");
            _componentC_TextBoxSingleLine_01_EE43B383.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_EE43B383.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_EE43B383.Text = "8888-88";
            _componentC_TextBoxSingleLine_01_EE43B383.PointSize = 20;
            _componentC_TextBoxSingleLine_01_EE43B383.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxSingleLine_01_EE43B383.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
            _componentC_TextBoxSingleLine_01_EE43B383.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_EE43B383.OverflowOption = 1;
            layoutItemParam_.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutItemParam_.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutItemParam_.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _componentC_TextBoxSingleLine_01_EE43B383.LayoutParam = layoutItemParam_;
            unitPadding.Start = 0;
            unitPadding.End = 0;
            unitPadding.Top = 0;
            unitPadding.Bottom = 0;
            _componentC_TextBoxSingleLine_01_EE43B383.UnitPadding = unitPadding;
            _channel_NumL_FlexH_F292A75A.Add(_componentC_TextBoxSingleLine_01_EE43B383);
            _componentC_TextBoxSingleLine_01_C10E2BBE.Name = "_componentC_TextBoxSingleLine_01_C10E2BBE";
            _componentC_TextBoxSingleLine_01_C10E2BBE.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("26, 4");
            _componentC_TextBoxSingleLine_01_C10E2BBE.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_C10E2BBE.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
            _componentC_TextBoxSingleLine_01_C10E2BBE.Text = "Text32 Text32 Text32 Text32";
            _componentC_TextBoxSingleLine_01_C10E2BBE.PointSize = 20;
            _componentC_TextBoxSingleLine_01_C10E2BBE.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxSingleLine_01_C10E2BBE.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
            _componentC_TextBoxSingleLine_01_C10E2BBE.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_C10E2BBE.OverflowOption = 1;
            layoutItemParam_2.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutItemParam_2.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillParent;
            layoutItemParam_2.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _componentC_TextBoxSingleLine_01_C10E2BBE.LayoutParam = layoutItemParam_2;
            unitPadding_2.Start = (ushort)0;
            unitPadding_2.End = (ushort)0;
            unitPadding_2.Top = (ushort)0;
            unitPadding_2.Bottom = (ushort)0;
            _componentC_TextBoxSingleLine_01_C10E2BBE.UnitPadding = unitPadding_2;
            _channel_NumL_FlexH_F292A75A.Add(_componentC_TextBoxSingleLine_01_C10E2BBE);
            _nameL_FlexV_CCAD036B.Add(_channel_NumL_FlexH_F292A75A);
            _groupL_FlexH_F553D54D.Add(_nameL_FlexV_CCAD036B);
            _infoAreaL_FlexV_E1523C35.Add(_groupL_FlexH_F553D54D);
            _group2L_FlexV_0ADA143F.Add(_infoAreaL_FlexV_E1523C35);
            view.Add(_group2L_FlexV_0ADA143F);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            return null;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        void RemoveEventsInXaml()
        {
            // The null-conditional call tolerates the holder not having been created yet.
            ___Info_Of_RemoveEvent___?.Call();
        }

        /// <summary>
        /// Removes events, disposes the XAML elements, then nulls every field. After an explicit
        /// dispose, subclass code must not use any of these fields.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            EXamlExtensions.DisposeXamlElements(this);
            eXamlData = null;
            mPIG_Program3_L_Frame_FD338BE3 = null;
            _componentC_VirtualScreen_01_D92ED8D8 = null;
            _i_img_dimC_FrameImageBox_01_A2F4290C = null;
            _lockL_FlexV_EE588CFF = null;
            _componentC_ImageBox_01_227C1F75 = null;
            _group2L_FlexV_0ADA143F = null;
            _infoAreaL_FlexV_E1523C35 = null;
            _groupL_FlexH_F553D54D = null;
            _iconL_FlexV_789070F6 = null;
            _mainImageC_ImageBox_01_F2C337DF = null;
            _nameL_FlexV_CCAD036B = null;
            _channel_NumL_FlexH_F292A75A = null;
            _componentC_TextBoxSingleLine_01_EE43B383 = null;
            _componentC_TextBoxSingleLine_01_C10E2BBE = null;
        }

        void __InitComponentRuntime()
        {
            eXamlData = this.LoadFromEXamlByRelativePath<PIG_Program3_L_Frame_FD338BE3>(GetEXamlPath());
            mPIG_Program3_L_Frame_FD338BE3 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mPIG_Program3_L_Frame_FD338BE3");
            _componentC_VirtualScreen_01_D92ED8D8 = this.FindByName<global::Tizen.TV.FLUX.Component.VirtualScreenComponent>("_componentC_VirtualScreen_01_D92ED8D8");
            _i_img_dimC_FrameImageBox_01_A2F4290C = this.FindByName<global::Tizen.TV.FLUX.Component.FrameImageBox>("_i_img_dimC_FrameImageBox_01_A2F4290C");
            _lockL_FlexV_EE588CFF = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_lockL_FlexV_EE588CFF");
            _componentC_ImageBox_01_227C1F75 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_227C1F75");
            _group2L_FlexV_0ADA143F = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_group2L_FlexV_0ADA143F");
            _infoAreaL_FlexV_E1523C35 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_infoAreaL_FlexV_E1523C35");
            _groupL_FlexH_F553D54D = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_groupL_FlexH_F553D54D");
            _iconL_FlexV_789070F6 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_iconL_FlexV_789070F6");
            _mainImageC_ImageBox_01_F2C337DF = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_mainImageC_ImageBox_01_F2C337DF");
            _nameL_FlexV_CCAD036B = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_nameL_FlexV_CCAD036B");
            _channel_NumL_FlexH_F292A75A = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_channel_NumL_FlexH_F292A75A");
            _componentC_TextBoxSingleLine_01_EE43B383 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_EE43B383");
            _componentC_TextBoxSingleLine_01_C10E2BBE = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_C10E2BBE");
        }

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
