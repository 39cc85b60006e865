/*
 * Builds a fixed frame layout: a virtual screen, a shadow image and an info area, where the info
 * area nests a row holding a 6x6-unit icon and a name column, and the name column holds a row of
 * two single-line text boxes. The constructor first builds and wires this tree, then runs
 * SetProperties, the overridable InitializeAppLogic hook and UpdateLayout, in that order. Public
 * fields keep a reference to each named child so later code can reach it. On explicit disposal,
 * ExitXaml tears the tree down and clears those fields.
 */
using Tizen.NUI.Binding;

namespace Tizen.TV.Prism.CH_Manager
{
    [global::Tizen.NUI.Xaml.XamlFilePath("res/layout/PIG_Program2_L_Frame_F6290AD2.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public class PIG_Program2_L_Frame_F6290AD2 : global::Tizen.TV.FLUX.Component.Layout
    {
        
        /// <summary>
        /// Holds this same instance, assigned from `this` while the tree is built, so the root can
        /// be reached under its registered name like any child.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout mPIG_Program2_L_Frame_F6290AD2;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.VirtualScreenComponent _componentC_VirtualScreen_01_62B9EDAD;
        
        /// <summary>
        /// Takes the root's full 48x27 units and fills them with an app-resource image; its fixed
        /// resize policy and zero weight keep it out of flex sharing.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _i_img_shadowC_ImageBox_01_655ABE33;
        
        /// <summary>
        /// Aligns its content right and bottom. Its padding is 2 units on the left and 1 at the
        /// bottom, so the group sits just inside that corner.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _infoAreaL_FlexV_C8C20424;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _groupL_FlexH_D97FAE51;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _iconL_FlexV_4632FDD2;
        
        /// <summary>
        /// Unit, minimum and maximum sizes are all 6x6, so flex layout cannot stretch or shrink it.
        /// Weight 1 lets it fill its icon column.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _mainImageC_ImageBox_01_EF867899;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _nameL_FlexV_0673977B;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _channel_NumL_FlexH_5557006E;
        
        /// <summary>
        /// This box and the next are added in this order to the same horizontal row with a 1-unit
        /// gap, at widths of 10 and 26 units.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_8E68B468;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_83AFF19F;
        
        /// <summary>
        /// Set only by __InitComponentRuntime and cleared in ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private global::System.Object eXamlData;
        
        /// <summary>
        /// Stays null until InitializeComponent creates it, which is why RemoveEventsInXaml calls
        /// through it with `?.`.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
        
        public PIG_Program2_L_Frame_F6290AD2() : 
                base(global::Tizen.TV.FLUX.Component.LayoutTypes.Frame)
        {
            // The order matters: the fields must be assigned before an override of
            // InitializeAppLogic reads them, and UpdateLayout runs last so it sees the finished
            // tree.
            this.InitializeComponent();
            SetProperties();
            InitializeAppLogic();
            UpdateLayout();
        }
        
        /// <summary>
        /// Empty here; a subclass can override it to attach behaviour once every child field is
        /// set.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }
        
        private void SetProperties()
        {
        }
        
        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            // A second Dispose call returns here, so ExitXaml and base disposal run at most once.
            if (Disposed)
            {
                return;
            }
            // Only explicit disposal tears down the child tree and clears the fields; other
            // dispose types go straight to the base class.
            if (type == global::Tizen.NUI.DisposeTypes.Explicit)
            {
                this.ExitXaml();
            }
            base.Dispose(type);
        }
        
        /// <summary>
        /// Creates every node as a local, registers each name in a NameScope on the root (setting
        /// StyleId only when it is unset), and copies the locals into the fields. It then sizes
        /// each branch, resolves image URLs through a service provider whose target chain runs from
        /// the image up to the root, and adds children bottom-up so each subtree is complete before
        /// its parent joins the root.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType1 = global::Tizen.TV.FLUX.Component.LayoutTypes.Frame;
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType2 = global::Tizen.TV.FLUX.Component.LayoutTypes.Frame;
            global::Tizen.TV.FLUX.Component.Padding _innerLayoutPadding1 = new global::Tizen.TV.FLUX.Component.Padding();
            global::Tizen.TV.FLUX.Component.RootLayoutParam _innerLayoutParam1 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(_innerLayoutType2);
            string _mScreenId3;
            global::Tizen.TV.FLUX.Component.VirtualScreenComponent _componentC_VirtualScreen_01_62B9EDAD = new global::Tizen.TV.FLUX.Component.VirtualScreenComponent(_mScreenId3 = "C_VirtualScreenComponent_01", 0, "", false); _componentC_VirtualScreen_01_62B9EDAD.IsCreateByXaml = true; 
            global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility res_uri4 = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility();
            global::Tizen.TV.FLUX.Component.LayoutItemParam _componentC_ImageBox_01_63AB3B53Param6 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            global::Tizen.TV.FLUX.Component.ImageBox _i_img_shadowC_ImageBox_01_655ABE33 = new global::Tizen.TV.FLUX.Component.ImageBox(); _i_img_shadowC_ImageBox_01_655ABE33.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType7 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexV;
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType8 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexV;
            global::Tizen.TV.FLUX.Component.Padding _innerLayoutPadding7 = new global::Tizen.TV.FLUX.Component.Padding();
            global::Tizen.TV.FLUX.Component.RootLayoutParam _innerLayoutParam7 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(_innerLayoutType8);
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType9 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexH;
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType10 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexH;
            global::Tizen.TV.FLUX.Component.Padding _innerLayoutPadding8 = new global::Tizen.TV.FLUX.Component.Padding();
            global::Tizen.TV.FLUX.Component.RootLayoutParam _innerLayoutParam8 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(_innerLayoutType10);
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType11 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexV;
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType12 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexV;
            global::Tizen.TV.FLUX.Component.Padding _innerLayoutPadding9 = new global::Tizen.TV.FLUX.Component.Padding();
            global::Tizen.TV.FLUX.Component.RootLayoutParam _innerLayoutParam9 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(_innerLayoutType12);
            global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility res_uri10 = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility();
            global::Tizen.TV.FLUX.Component.LayoutItemParam _componentC_ImageBox_01_3A929CFEParam13 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            global::Tizen.TV.FLUX.Component.ImageBox _mainImageC_ImageBox_01_EF867899 = new global::Tizen.TV.FLUX.Component.ImageBox(); _mainImageC_ImageBox_01_EF867899.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.Layout _iconL_FlexV_4632FDD2 = new global::Tizen.TV.FLUX.Component.Layout(_innerLayoutType11); _iconL_FlexV_4632FDD2.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType20 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexV;
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType21 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexV;
            global::Tizen.TV.FLUX.Component.Padding _innerLayoutPadding19 = new global::Tizen.TV.FLUX.Component.Padding();
            global::Tizen.TV.FLUX.Component.RootLayoutParam _innerLayoutParam19 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(_innerLayoutType21);
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType22 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexH;
            global::Tizen.TV.FLUX.Component.LayoutTypes _innerLayoutType23 = global::Tizen.TV.FLUX.Component.LayoutTypes.FlexH;
            global::Tizen.TV.FLUX.Component.Padding _innerLayoutPadding20 = new global::Tizen.TV.FLUX.Component.Padding();
            global::Tizen.TV.FLUX.Component.RootLayoutParam _innerLayoutParam20 = new global::Tizen.TV.FLUX.Component.RootLayoutParam(_innerLayoutType23);
            string _mScreenId24;
            global::Tizen.TV.FLUX.Component.LayoutItemParam _componentC_TextBoxSingleLine_01_8E68B468Param25 = new global::Tizen.TV.FLUX.Component.LayoutItemParam(); global::Tizen.NUI.Extents _componentC_TextBoxSingleLine_01_8E68B468Padding26 = new global::Tizen.NUI.Extents(); 
            global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_8E68B468 = new global::Tizen.TV.FLUX.Component.TextBox(_mScreenId24 = "C_TextBoxSingleLine_01"); _componentC_TextBoxSingleLine_01_8E68B468.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.LayoutItemParam _componentC_TextBoxSingleLine_01_83AFF19FParam27 = new global::Tizen.TV.FLUX.Component.LayoutItemParam(); global::Tizen.NUI.Extents _componentC_TextBoxSingleLine_01_83AFF19FPadding28 = new global::Tizen.NUI.Extents(); 
            global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_83AFF19F = new global::Tizen.TV.FLUX.Component.TextBox(_mScreenId24 = "C_TextBoxSingleLine_01"); _componentC_TextBoxSingleLine_01_83AFF19F.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.Layout _channel_NumL_FlexH_5557006E = new global::Tizen.TV.FLUX.Component.Layout(_innerLayoutType22); _channel_NumL_FlexH_5557006E.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.Layout _nameL_FlexV_0673977B = new global::Tizen.TV.FLUX.Component.Layout(_innerLayoutType20); _nameL_FlexV_0673977B.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.Layout _groupL_FlexH_D97FAE51 = new global::Tizen.TV.FLUX.Component.Layout(_innerLayoutType9); _groupL_FlexH_D97FAE51.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.Layout _infoAreaL_FlexV_C8C20424 = new global::Tizen.TV.FLUX.Component.Layout(_innerLayoutType7); _infoAreaL_FlexV_C8C20424.IsCreateByXaml = true; 
            global::Tizen.TV.FLUX.Component.Layout mPIG_Program2_L_Frame_F6290AD2 = this; mPIG_Program2_L_Frame_F6290AD2.IsCreateByXaml = true; 
            var nameScope = new global::Tizen.NUI.Binding.Internals.NameScope();
            global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope(mPIG_Program2_L_Frame_F6290AD2, nameScope);
            nameScope.RegisterName("mPIG_Program2_L_Frame_F6290AD2", mPIG_Program2_L_Frame_F6290AD2);
            if (mPIG_Program2_L_Frame_F6290AD2.StyleId == null)
                mPIG_Program2_L_Frame_F6290AD2.StyleId = "mPIG_Program2_L_Frame_F6290AD2";
            nameScope.RegisterName("_componentC_VirtualScreen_01_62B9EDAD", _componentC_VirtualScreen_01_62B9EDAD);
            if (_componentC_VirtualScreen_01_62B9EDAD.StyleId == null)
                _componentC_VirtualScreen_01_62B9EDAD.StyleId = "_componentC_VirtualScreen_01_62B9EDAD";
            nameScope.RegisterName("_i_img_shadowC_ImageBox_01_655ABE33", _i_img_shadowC_ImageBox_01_655ABE33);
            if (_i_img_shadowC_ImageBox_01_655ABE33.StyleId == null)
                _i_img_shadowC_ImageBox_01_655ABE33.StyleId = "_i_img_shadowC_ImageBox_01_655ABE33";
            nameScope.RegisterName("_infoAreaL_FlexV_C8C20424", _infoAreaL_FlexV_C8C20424);
            if (_infoAreaL_FlexV_C8C20424.StyleId == null)
                _infoAreaL_FlexV_C8C20424.StyleId = "_infoAreaL_FlexV_C8C20424";
            nameScope.RegisterName("_groupL_FlexH_D97FAE51", _groupL_FlexH_D97FAE51);
            if (_groupL_FlexH_D97FAE51.StyleId == null)
                _groupL_FlexH_D97FAE51.StyleId = "_groupL_FlexH_D97FAE51";
            nameScope.RegisterName("_iconL_FlexV_4632FDD2", _iconL_FlexV_4632FDD2);
            if (_iconL_FlexV_4632FDD2.StyleId == null)
                _iconL_FlexV_4632FDD2.StyleId = "_iconL_FlexV_4632FDD2";
            nameScope.RegisterName("_mainImageC_ImageBox_01_EF867899", _mainImageC_ImageBox_01_EF867899);
            if (_mainImageC_ImageBox_01_EF867899.StyleId == null)
                _mainImageC_ImageBox_01_EF867899.StyleId = "_mainImageC_ImageBox_01_EF867899";
            nameScope.RegisterName("_nameL_FlexV_0673977B", _nameL_FlexV_0673977B);
            if (_nameL_FlexV_0673977B.StyleId == null)
                _nameL_FlexV_0673977B.StyleId = "_nameL_FlexV_0673977B";
            nameScope.RegisterName("_channel_NumL_FlexH_5557006E", _channel_NumL_FlexH_5557006E);
            if (_channel_NumL_FlexH_5557006E.StyleId == null)
                _channel_NumL_FlexH_5557006E.StyleId = "_channel_NumL_FlexH_5557006E";
            nameScope.RegisterName("_componentC_TextBoxSingleLine_01_8E68B468", _componentC_TextBoxSingleLine_01_8E68B468);
            if (_componentC_TextBoxSingleLine_01_8E68B468.StyleId == null)
                _componentC_TextBoxSingleLine_01_8E68B468.StyleId = "_componentC_TextBoxSingleLine_01_8E68B468";
            nameScope.RegisterName("_componentC_TextBoxSingleLine_01_83AFF19F", _componentC_TextBoxSingleLine_01_83AFF19F);
            if (_componentC_TextBoxSingleLine_01_83AFF19F.StyleId == null)
                _componentC_TextBoxSingleLine_01_83AFF19F.StyleId = "_componentC_TextBoxSingleLine_01_83AFF19F";
            this.mPIG_Program2_L_Frame_F6290AD2 = mPIG_Program2_L_Frame_F6290AD2;
            this._componentC_VirtualScreen_01_62B9EDAD = _componentC_VirtualScreen_01_62B9EDAD;
            this._i_img_shadowC_ImageBox_01_655ABE33 = _i_img_shadowC_ImageBox_01_655ABE33;
            this._infoAreaL_FlexV_C8C20424 = _infoAreaL_FlexV_C8C20424;
            this._groupL_FlexH_D97FAE51 = _groupL_FlexH_D97FAE51;
            this._iconL_FlexV_4632FDD2 = _iconL_FlexV_4632FDD2;
            this._mainImageC_ImageBox_01_EF867899 = _mainImageC_ImageBox_01_EF867899;
            this._nameL_FlexV_0673977B = _nameL_FlexV_0673977B;
            this._channel_NumL_FlexH_5557006E = _channel_NumL_FlexH_5557006E;
            this._componentC_TextBoxSingleLine_01_8E68B468 = _componentC_TextBoxSingleLine_01_8E68B468;
            this._componentC_TextBoxSingleLine_01_83AFF19F = _componentC_TextBoxSingleLine_01_83AFF19F;
            this.Name = "PIG_Program2_L_Frame_F6290AD2";
            this.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27") as global::Tizen.TV.FLUX.UnitSize;
            this.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            this.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _innerLayoutParam1.Align = global::Tizen.TV.FLUX.Component.Aligns.Left;
            _innerLayoutParam1.ItemGap = 0;
            _innerLayoutParam1.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam1.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam1.ExpandWidthToUIArea = false;
            _innerLayoutParam1.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.RearrangeAndReset;
            _innerLayoutParam1.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _innerLayoutPadding1.Top = 0;
            _innerLayoutPadding1.Right = 0;
            _innerLayoutPadding1.Bottom = 0;
            _innerLayoutPadding1.Left = 0;
            _innerLayoutParam1.Padding = _innerLayoutPadding1;
            mPIG_Program2_L_Frame_F6290AD2.LayoutParam = _innerLayoutParam1;
            _componentC_VirtualScreen_01_62B9EDAD.Name = "_componentC_VirtualScreen_01_62B9EDAD";
            _componentC_VirtualScreen_01_62B9EDAD.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_VirtualScreen_01_62B9EDAD.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_VirtualScreen_01_62B9EDAD.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76") as global::Tizen.TV.FLUX.UnitSize;
            mPIG_Program2_L_Frame_F6290AD2.Add(_componentC_VirtualScreen_01_62B9EDAD);
            _i_img_shadowC_ImageBox_01_655ABE33.Name = "_i_img_shadowC_ImageBox_01_655ABE33";
            _i_img_shadowC_ImageBox_01_655ABE33.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27") as global::Tizen.TV.FLUX.UnitSize;
            _i_img_shadowC_ImageBox_01_655ABE33.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _i_img_shadowC_ImageBox_01_655ABE33.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as global::Tizen.TV.FLUX.UnitSize;
            res_uri4.FileName = "i_img_shadow.svg";
            res_uri4.IsAppResource = true;
            var service_provider5 = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var service_provider = service_provider5;
            var type6 = typeof(global::Tizen.NUI.Xaml.IProvideValueTarget);
            object[] params_array5; 
            params_array5 = new object[2];
            params_array5[0] = _i_img_shadowC_ImageBox_01_655ABE33;
            params_array5[1] = mPIG_Program2_L_Frame_F6290AD2;
            var value7 = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(params_array5, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            var iProvideValueTarget4 = value7;
            service_provider.Add(type6, value7);
            service_provider5.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), iProvideValueTarget4);
            var _componentC_ImageBox_01_63AB3B53PathResourceUrl = global::Tizen.NUI.Xaml.Extensions.ProvideValue(res_uri4, (service_provider5 as global::System.IServiceProvider)); _i_img_shadowC_ImageBox_01_655ABE33.ResourceUrl = _componentC_ImageBox_01_63AB3B53PathResourceUrl;
            _i_img_shadowC_ImageBox_01_655ABE33.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.ScaleToFill;
            _componentC_ImageBox_01_63AB3B53Param6.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fixed;
            _componentC_ImageBox_01_63AB3B53Param6.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fixed;
            _componentC_ImageBox_01_63AB3B53Param6.Weight = 0;
            _i_img_shadowC_ImageBox_01_655ABE33.LayoutParam = _componentC_ImageBox_01_63AB3B53Param6;
            mPIG_Program2_L_Frame_F6290AD2.Add(_i_img_shadowC_ImageBox_01_655ABE33);
            _infoAreaL_FlexV_C8C20424.Name = "_infoAreaL_FlexV_C8C20424";
            _infoAreaL_FlexV_C8C20424.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("48, 27") as global::Tizen.TV.FLUX.UnitSize;
            _infoAreaL_FlexV_C8C20424.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _infoAreaL_FlexV_C8C20424.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _innerLayoutParam7.Align = global::Tizen.TV.FLUX.Component.Aligns.Right | global::Tizen.TV.FLUX.Component.Aligns.Bottom;
            _innerLayoutParam7.ItemGap = 0;
            _innerLayoutParam7.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam7.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam7.ExpandWidthToUIArea = false;
            _innerLayoutParam7.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.RearrangeAndReset;
            _innerLayoutParam7.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _innerLayoutPadding7.Top = 0;
            _innerLayoutPadding7.Right = 0;
            _innerLayoutPadding7.Bottom = 1;
            _innerLayoutPadding7.Left = 2;
            _innerLayoutParam7.Padding = _innerLayoutPadding7;
            _infoAreaL_FlexV_C8C20424.LayoutParam = _innerLayoutParam7;
            _groupL_FlexH_D97FAE51.Name = "_groupL_FlexH_D97FAE51";
            _groupL_FlexH_D97FAE51.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9") as global::Tizen.TV.FLUX.UnitSize;
            _groupL_FlexH_D97FAE51.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _groupL_FlexH_D97FAE51.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _innerLayoutParam8.Align = global::Tizen.TV.FLUX.Component.Aligns.Top;
            _innerLayoutParam8.ItemGap = 2;
            _innerLayoutParam8.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam8.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam8.ExpandWidthToUIArea = false;
            _innerLayoutParam8.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.RearrangeAndReset;
            _innerLayoutParam8.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _innerLayoutPadding8.Top = 0;
            _innerLayoutPadding8.Right = 0;
            _innerLayoutPadding8.Bottom = 0;
            _innerLayoutPadding8.Left = 0;
            _innerLayoutParam8.Padding = _innerLayoutPadding8;
            _groupL_FlexH_D97FAE51.LayoutParam = _innerLayoutParam8;
            _iconL_FlexV_4632FDD2.Name = "_iconL_FlexV_4632FDD2";
            _iconL_FlexV_4632FDD2.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6") as global::Tizen.TV.FLUX.UnitSize;
            _iconL_FlexV_4632FDD2.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _iconL_FlexV_4632FDD2.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _innerLayoutParam9.Align = global::Tizen.TV.FLUX.Component.Aligns.Left;
            _innerLayoutParam9.ItemGap = 0;
            _innerLayoutParam9.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam9.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam9.ExpandWidthToUIArea = false;
            _innerLayoutParam9.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.RearrangeAndReset;
            _innerLayoutParam9.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _innerLayoutPadding9.Top = 0;
            _innerLayoutPadding9.Right = 0;
            _innerLayoutPadding9.Bottom = 0;
            _innerLayoutPadding9.Left = 0;
            _innerLayoutParam9.Padding = _innerLayoutPadding9;
            _iconL_FlexV_4632FDD2.LayoutParam = _innerLayoutParam9;
            _mainImageC_ImageBox_01_EF867899.Name = "_mainImageC_ImageBox_01_EF867899";
            _mainImageC_ImageBox_01_EF867899.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6") as global::Tizen.TV.FLUX.UnitSize;
            _mainImageC_ImageBox_01_EF867899.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6") as global::Tizen.TV.FLUX.UnitSize;
            _mainImageC_ImageBox_01_EF867899.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6") as global::Tizen.TV.FLUX.UnitSize;
            res_uri10.FileName = "i_img_sw_error";
            res_uri10.IsAppResource = false;
            var service_provider11 = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            var service_provider8 = service_provider11;
            var type12 = typeof(global::Tizen.NUI.Xaml.IProvideValueTarget);
            object[] params_array11; 
            params_array11 = new object[5];
            params_array11[0] = _mainImageC_ImageBox_01_EF867899;
            params_array11[1] = _iconL_FlexV_4632FDD2;
            params_array11[2] = _groupL_FlexH_D97FAE51;
            params_array11[3] = _infoAreaL_FlexV_C8C20424;
            params_array11[4] = mPIG_Program2_L_Frame_F6290AD2;
            var value13 = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(params_array11, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            var iProvideValueTarget11 = value13;
            service_provider8.Add(type12, value13);
            service_provider11.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), iProvideValueTarget11);
            var _componentC_ImageBox_01_3A929CFEPathResourceUrl = global::Tizen.NUI.Xaml.Extensions.ProvideValue(res_uri10, (service_provider11 as global::System.IServiceProvider)); _mainImageC_ImageBox_01_EF867899.ResourceUrl = _componentC_ImageBox_01_3A929CFEPathResourceUrl;
            _mainImageC_ImageBox_01_EF867899.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.ScaleToFill;
            _componentC_ImageBox_01_3A929CFEParam13.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _componentC_ImageBox_01_3A929CFEParam13.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _componentC_ImageBox_01_3A929CFEParam13.Weight = 1;
            _mainImageC_ImageBox_01_EF867899.LayoutParam = _componentC_ImageBox_01_3A929CFEParam13;
            _iconL_FlexV_4632FDD2.Add(_mainImageC_ImageBox_01_EF867899);
            _groupL_FlexH_D97FAE51.Add(_iconL_FlexV_4632FDD2);
            _nameL_FlexV_0673977B.Name = "_nameL_FlexV_0673977B";
            _nameL_FlexV_0673977B.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9") as global::Tizen.TV.FLUX.UnitSize;
            _nameL_FlexV_0673977B.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _nameL_FlexV_0673977B.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _innerLayoutParam19.Align = global::Tizen.TV.FLUX.Component.Aligns.Top;
            _innerLayoutParam19.ItemGap = 0;
            _innerLayoutParam19.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam19.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam19.ExpandWidthToUIArea = false;
            _innerLayoutParam19.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.RearrangeAndReset;
            _innerLayoutParam19.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _innerLayoutPadding19.Top = 0;
            _innerLayoutPadding19.Right = 0;
            _innerLayoutPadding19.Bottom = 0;
            _innerLayoutPadding19.Left = 0;
            _innerLayoutParam19.Padding = _innerLayoutPadding19;
            _nameL_FlexV_0673977B.LayoutParam = _innerLayoutParam19;
            _channel_NumL_FlexH_5557006E.Name = "_channel_NumL_FlexH_5557006E";
            _channel_NumL_FlexH_5557006E.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("36, 4") as global::Tizen.TV.FLUX.UnitSize;
            _channel_NumL_FlexH_5557006E.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _channel_NumL_FlexH_5557006E.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _innerLayoutParam20.Align = global::Tizen.TV.FLUX.Component.Aligns.Left;
            _innerLayoutParam20.ItemGap = 1;
            _innerLayoutParam20.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam20.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _innerLayoutParam20.ExpandWidthToUIArea = false;
            _innerLayoutParam20.Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.RearrangeAndReset;
            _innerLayoutParam20.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _innerLayoutPadding20.Top = 0;
            _innerLayoutPadding20.Right = 0;
            _innerLayoutPadding20.Bottom = 0;
            _innerLayoutPadding20.Left = 0;
            _innerLayoutParam20.Padding = _innerLayoutPadding20;
            _channel_NumL_FlexH_5557006E.LayoutParam = _innerLayoutParam20;
            _componentC_TextBoxSingleLine_01_8E68B468.Name = "_componentC_TextBoxSingleLine_01_8E68B468";
            _componentC_TextBoxSingleLine_01_8E68B468.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("10, 4") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_8E68B468.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_8E68B468.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_8E68B468.Text = "8888-88";
            _componentC_TextBoxSingleLine_01_8E68B468.PointSize = (int)(20);
            _componentC_TextBoxSingleLine_01_8E68B468.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxSingleLine_01_8E68B468.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
            _componentC_TextBoxSingleLine_01_8E68B468.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_8E68B468.OverflowOption = 1;
            _componentC_TextBoxSingleLine_01_8E68B468Param25.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _componentC_TextBoxSingleLine_01_8E68B468Param25.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _componentC_TextBoxSingleLine_01_8E68B468Param25.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _componentC_TextBoxSingleLine_01_8E68B468.LayoutParam = _componentC_TextBoxSingleLine_01_8E68B468Param25;
            _componentC_TextBoxSingleLine_01_8E68B468Padding26.Start = (ushort)(0);
            _componentC_TextBoxSingleLine_01_8E68B468Padding26.End = (ushort)(0);
            _componentC_TextBoxSingleLine_01_8E68B468Padding26.Top = (ushort)(0);
            _componentC_TextBoxSingleLine_01_8E68B468Padding26.Bottom = (ushort)(0);
            _componentC_TextBoxSingleLine_01_8E68B468.UnitPadding = _componentC_TextBoxSingleLine_01_8E68B468Padding26;
            _channel_NumL_FlexH_5557006E.Add(_componentC_TextBoxSingleLine_01_8E68B468);
            _componentC_TextBoxSingleLine_01_83AFF19F.Name = "_componentC_TextBoxSingleLine_01_83AFF19F";
            _componentC_TextBoxSingleLine_01_83AFF19F.UnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("26, 4") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_83AFF19F.MinimumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_83AFF19F.MaximumUnitSize = new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_83AFF19F.Text = "Text32 Text32 Text32 Text32";
            _componentC_TextBoxSingleLine_01_83AFF19F.PointSize = (int)(20);
            _componentC_TextBoxSingleLine_01_83AFF19F.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxSingleLine_01_83AFF19F.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin;
            _componentC_TextBoxSingleLine_01_83AFF19F.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_83AFF19F.OverflowOption = 1;
            _componentC_TextBoxSingleLine_01_83AFF19FParam27.WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _componentC_TextBoxSingleLine_01_83AFF19FParam27.HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToParent;
            _componentC_TextBoxSingleLine_01_83AFF19FParam27.Omission = global::Tizen.TV.FLUX.Component.OmissionRules.None;
            _componentC_TextBoxSingleLine_01_83AFF19F.LayoutParam = _componentC_TextBoxSingleLine_01_83AFF19FParam27;
            _componentC_TextBoxSingleLine_01_83AFF19FPadding28.Start = (ushort)(0);
            _componentC_TextBoxSingleLine_01_83AFF19FPadding28.End = (ushort)(0);
            _componentC_TextBoxSingleLine_01_83AFF19FPadding28.Top = (ushort)(0);
            _componentC_TextBoxSingleLine_01_83AFF19FPadding28.Bottom = (ushort)(0);
            _componentC_TextBoxSingleLine_01_83AFF19F.UnitPadding = _componentC_TextBoxSingleLine_01_83AFF19FPadding28;
            _channel_NumL_FlexH_5557006E.Add(_componentC_TextBoxSingleLine_01_83AFF19F);
            _nameL_FlexV_0673977B.Add(_channel_NumL_FlexH_5557006E);
            _groupL_FlexH_D97FAE51.Add(_nameL_FlexV_0673977B);
            _infoAreaL_FlexV_C8C20424.Add(_groupL_FlexH_D97FAE51);
            mPIG_Program2_L_Frame_F6290AD2.Add(_infoAreaL_FlexV_C8C20424);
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
        /// After this runs, every child field is null, so code must not use them once the object
        /// has been explicitly disposed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
            this.eXamlData = null;
            this.mPIG_Program2_L_Frame_F6290AD2 = null;
            this._componentC_VirtualScreen_01_62B9EDAD = null;
            this._i_img_shadowC_ImageBox_01_655ABE33 = null;
            this._infoAreaL_FlexV_C8C20424 = null;
            this._groupL_FlexH_D97FAE51 = null;
            this._iconL_FlexV_4632FDD2 = null;
            this._mainImageC_ImageBox_01_EF867899 = null;
            this._nameL_FlexV_0673977B = null;
            this._channel_NumL_FlexH_5557006E = null;
            this._componentC_TextBoxSingleLine_01_8E68B468 = null;
            this._componentC_TextBoxSingleLine_01_83AFF19F = null;
        }
        
        private void __InitComponentRuntime()
        {
            // Loads the tree from the path that GetEXamlPath returns, then looks up each field by
            // name. The names must match the ones InitializeComponent registers, or FindByName
            // finds nothing for that field.
            this.eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<PIG_Program2_L_Frame_F6290AD2>(this, GetEXamlPath());
            this.mPIG_Program2_L_Frame_F6290AD2 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("mPIG_Program2_L_Frame_F6290AD2");
            this._componentC_VirtualScreen_01_62B9EDAD = this.FindByName<global::Tizen.TV.FLUX.Component.VirtualScreenComponent>("_componentC_VirtualScreen_01_62B9EDAD");
            this._i_img_shadowC_ImageBox_01_655ABE33 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_i_img_shadowC_ImageBox_01_655ABE33");
            this._infoAreaL_FlexV_C8C20424 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_infoAreaL_FlexV_C8C20424");
            this._groupL_FlexH_D97FAE51 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_groupL_FlexH_D97FAE51");
            this._iconL_FlexV_4632FDD2 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_iconL_FlexV_4632FDD2");
            this._mainImageC_ImageBox_01_EF867899 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_mainImageC_ImageBox_01_EF867899");
            this._nameL_FlexV_0673977B = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_nameL_FlexV_0673977B");
            this._channel_NumL_FlexH_5557006E = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_channel_NumL_FlexH_5557006E");
            this._componentC_TextBoxSingleLine_01_8E68B468 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_8E68B468");
            this._componentC_TextBoxSingleLine_01_83AFF19F = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_83AFF19F");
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
