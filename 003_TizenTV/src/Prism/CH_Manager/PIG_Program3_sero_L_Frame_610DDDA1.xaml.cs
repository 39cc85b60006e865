/*
 * Builds a program tile as a FLUX frame layout of 135 by 76 units. A virtual screen of the same
 * size comes first. An info area aligned to the center bottom holds a row with a 6 by 6 icon next
 * to a column of name and channel texts. A lock icon aligned to the right bottom follows, and a
 * frame image that fills its parent and carries a theme overlay color is added last. The
 * constructor builds this tree in code, stores each node in a public field and registers it in a
 * name scope under that field's name. Explicit disposal runs ExitXaml, which disposes the XAML
 * elements and clears every field.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Binding.Internals;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager
{
    /// <summary>
    /// A FLUX Layout of frame type whose whole child tree is built by InitializeComponent; derived
    /// classes can add behavior by overriding InitializeAppLogic.
    /// </summary>
    [global::Tizen.NUI.Xaml.XamlFilePath("res/layout/PIG_Program3_sero_L_Frame_610DDDA1.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public class PIG_Program3_sero_L_Frame_610DDDA1 : global::Tizen.TV.FLUX.Component.Layout
    {
        /// <summary>
        /// Refers to this instance itself, because InitializeComponent configures this as the root
        /// (loadFromXaml) and then assigns it here; ExitXaml sets it back to null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout mPIG_Program3_sero_L_Frame_610DDDA1;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.VirtualScreenComponent _componentC_VirtualScreen_01_E7FB0602;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _infoAreaL_FlexV_96244226;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _groupL_FlexH_F0A49AED;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.Layout _iconL_FlexV_EDA3A70F;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.ImageBox _mainImageC_ImageBox_01_AE2EE7DA;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _nameL_FlexV_B645E50E;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.Layout _channel_NameL_FlexH_B6FE0517;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_402ABA05;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _channel_NumL_FlexH_72E12F71;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_08BDB2E2;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_2CAB118D;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.Layout _lockL_FlexV_FFD10403;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_EF40FC2E;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] 
        public global::Tizen.TV.FLUX.Component.FrameImageBox _i_img_dimC_FrameImageBox_01_B3D02B53;

        /// <summary>
        /// Holds what __InitComponentRuntime gets back from the EXaml load; InitializeComponent
        /// never sets it, and ExitXaml clears it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        
        /// <summary>
        /// Passes LayoutTypes.Frame to the base, and the root's own RootLayoutParam in
        /// InitializeComponent names the same type.
        /// </summary>
        public PIG_Program3_sero_L_Frame_610DDDA1() : base(LayoutTypes.Frame) 
        {
            // Must run first, because it creates the child tree and assigns every public field
            // that the later steps may read.
            InitializeComponent();

            SetProperties();
            // This is a virtual call from the constructor, so an override in a derived class runs
            // before that class's own constructor body and cannot rely on fields that body sets.
            InitializeAppLogic();

            // Called after the tree and any app logic are in place, so the layout is computed over
            // the finished content.
            UpdateLayout();
        }

        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }

        
        protected override void Dispose(DisposeTypes type)
        {
            // Returns early on a repeated call, so ExitXaml and base disposal do not run a second
            // time on fields that are already null.
            if (Disposed)
            {
                return;
            }

            // Only explicit disposal tears down the XAML elements; every other dispose type goes
            // straight to the base.
            if (type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }            

            // Runs last on every path past the guard, after ExitXaml has cleared the fields.
            base.Dispose(type);
        } 
        
        /// <summary>
        /// Builds the tree depth first: each node is created, given its own children, then added to
        /// its parent. For example, the info area (t3) is added only after its group, icon and name
        /// subtrees are complete. Image URLs come from GetResourceUrl, which gets the chain from
        /// the image up to this root. Afterward, each node is stored in its field and registered in
        /// a new name scope under that field's name. Its StyleId takes the same name only if it was
        /// still null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            var loadFromXaml = this;
            {
                loadFromXaml.Name = @"PIG_Program3_sero_L_Frame_610DDDA1";
                loadFromXaml.UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76");
                loadFromXaml.MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
                loadFromXaml.MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999");
                loadFromXaml.LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.Frame) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.LeftTop, ItemGap = 0,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 0,Right = 0,Bottom = 0,Left = 0,},
                    });
                
                var t2 = new global::Tizen.TV.FLUX.Component.VirtualScreenComponent(@"C_VirtualScreenComponent_01", 0, @"", false) 
                {
                    Name = @"_componentC_VirtualScreen_01_E7FB0602",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76"),
                };
                loadFromXaml.Add(t2);
                var t3 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) 
                {
                    Name = @"_infoAreaL_FlexV_96244226",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.CenterBottom, ItemGap = 0,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 0,Right = 0,Bottom = 2,Left = 5,},
                    }),
                };
                var t4 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) 
                {
                    Name = @"_groupL_FlexH_F0A49AED",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.CenterCenter, ItemGap = 2,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 0,Right = 0,Bottom = 0,Left = 0,},
                    }),
                };
                var t5 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) 
                {
                    Name = @"_iconL_FlexV_EDA3A70F",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.LeftCenter, ItemGap = 0,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 0,Right = 0,Bottom = 0,Left = 0,},
                    }),
                };
                var t6 = new global::Tizen.TV.FLUX.Component.ImageBox()
                {
                    Name = @"_mainImageC_ImageBox_01_AE2EE7DA",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6"),
                };
                t6.ResourceUrl = GetResourceUrl("i_img_sw_error", new object[] { t6, t5, t4, t3, loadFromXaml });
                t6.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.FitCenter;
                t6.LayoutParam = (new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                        WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit,HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit,Weight = (global::System.Int32)1,
                    });
                t5.Add(t6);
                t4.Add(t5);
                var t7 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) 
                {
                    Name = @"_nameL_FlexV_B645E50E",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("37, 9"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.LeftCenter, ItemGap = 0,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 0,Right = 0,Bottom = 0,Left = 0,},
                    }),
                };
                var t8 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) 
                {
                    Name = @"_channel_NameL_FlexH_B6FE0517",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("119, 5"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.LeftCenter, ItemGap = 0,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 0,Right = 0,Bottom = 0,Left = 0,},
                    }),
                };
                var t9 = new global::Tizen.TV.FLUX.Component.TextBox(@"C_TextBoxSingleLine_01") 
                {
                    Name = @"_componentC_TextBoxSingleLine_01_402ABA05",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("119, 5"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    Text = @"Program Name",
                    PointSize = (global::System.Single)24,
                    TextWeight = @"QuavilorOneUI_600",
                    HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin,
                    VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center,
                    OverflowOption = 1,
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                        WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit,HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                    }),
                    UnitPadding = new Extents {Start = (global::System.UInt16)0,End = (global::System.UInt16)0,Top = (global::System.UInt16)0,Bottom = (global::System.UInt16)0,},
                };
                t8.Add(t9);
                t7.Add(t8);
                var t10 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) 
                {
                    Name = @"_channel_NumL_FlexH_72E12F71",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("36, 4"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.LeftCenter, ItemGap = 1,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 0,Right = 0,Bottom = 0,Left = 0,},
                    }),
                };
                var t11 = new global::Tizen.TV.FLUX.Component.TextBox(@"C_TextBoxSingleLine_01") 
                {
                    Name = @"_componentC_TextBoxSingleLine_01_08BDB2E2",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("11, 4"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    Text = @"8888-88",
                    PointSize = (global::System.Single)20,
                    TextWeight = @"QuavilorOneUI_400",
                    HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin,
                    VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center,
                    OverflowOption = 1,
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                        WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit,HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                    }),
                    UnitPadding = new Extents {Start = (global::System.UInt16)0,End = (global::System.UInt16)0,Top = (global::System.UInt16)0,Bottom = (global::System.UInt16)0,},
                };
                t10.Add(t11);
                var t12 = new global::Tizen.TV.FLUX.Component.TextBox(@"C_TextBoxSingleLine_01") 
                {
                    Name = @"_componentC_TextBoxSingleLine_01_2CAB118D",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("108, 4"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    Text = @"Text32 Text32 Text32 Text32",
                    PointSize = (global::System.Single)20,
                    TextWeight = @"QuavilorOneUI_400",
                    HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Begin,
                    VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center,
                    OverflowOption = 1,
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                        WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit,HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                    }),
                    UnitPadding = new Extents {Start = (global::System.UInt16)0,End = (global::System.UInt16)0,Top = (global::System.UInt16)0,Bottom = (global::System.UInt16)0,},
                };
                t10.Add(t12);
                t7.Add(t10);
                t4.Add(t7);
                t3.Add(t4);
                loadFromXaml.Add(t3);
                var t13 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) 
                {
                    Name = @"_lockL_FlexV_FFD10403",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("-99999, -99999"),
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.RootLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical) {
                         Align = global::Tizen.TV.FLUX.Component.Aligns.RightBottom, ItemGap = 0,  WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit, ExpandWidthToUIArea = false,  Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,  Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Default,
                        Padding = new global::Tizen.TV.FLUX.Component.Padding {Top = 1,Right = 1,Bottom = 0,Left = 0,},
                    }),
                };
                var t14 = new global::Tizen.TV.FLUX.Component.ImageBox()
                {
                    Name = @"_componentC_ImageBox_01_EF40FC2E",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("6, 6"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                };
                t14.ResourceUrl = GetResourceUrl("i_icon_info_lock.svg", new object[] { t14, t13, loadFromXaml });
                t14.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.FitOutside;
                t14.LayoutParam = (new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                        WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit,HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fit,
                    });
                t13.Add(t14);
                loadFromXaml.Add(t13);
                var t15 = new global::Tizen.TV.FLUX.Component.FrameImageBox() 
                {
                    Name = @"_i_img_dimC_FrameImageBox_01_B3D02B53",
                    UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("135, 76"),
                    MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0"),
                    ScaleType = global::Tizen.TV.FLUX.Component.FrameImageBox.ScaleTypes.FitOutside,
                    LayoutParam = (new global::Tizen.TV.FLUX.Component.LayoutItemParam() {
                        WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillToParent,HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillToParent,
                    }),
                };
                {
                    global::Tizen.TV.FLUX.Component.ThemeColor t16 = (global::Tizen.TV.FLUX.Component.ThemeColor)t15.GetValue(global::Tizen.TV.FLUX.Component.Component.ThemeColorProperty);
                    {
                        var t17 = new global::Tizen.TV.FLUX.Component.KeyValueOfThemeColor()
                        {
                            PropertyName = "OverlayColor",
                            ColorType = global::Tizen.TV.FLUX.Component.ThemeColorType.Shiny,
                            ColorValue = "CC_Basic2100",
                        };
                        t16.Add(t17);
                    }
                }
                loadFromXaml.Add(t15);
                mPIG_Program3_sero_L_Frame_610DDDA1 = loadFromXaml;
                _componentC_VirtualScreen_01_E7FB0602 = t2;
                _infoAreaL_FlexV_96244226 = t3;
                _groupL_FlexH_F0A49AED = t4;
                _iconL_FlexV_EDA3A70F = t5;
                _mainImageC_ImageBox_01_AE2EE7DA = t6;
                _nameL_FlexV_B645E50E = t7;
                _channel_NameL_FlexH_B6FE0517 = t8;
                _componentC_TextBoxSingleLine_01_402ABA05 = t9;
                _channel_NumL_FlexH_72E12F71 = t10;
                _componentC_TextBoxSingleLine_01_08BDB2E2 = t11;
                _componentC_TextBoxSingleLine_01_2CAB118D = t12;
                _lockL_FlexV_FFD10403 = t13;
                _componentC_ImageBox_01_EF40FC2E = t14;
                _i_img_dimC_FrameImageBox_01_B3D02B53 = t15;
            }
            {
                Tizen.NUI.Binding.Internals.INameScope nameScope = new Tizen.NUI.Binding.Internals.NameScope();
                Tizen.NUI.Binding.Internals.NameScope.SetNameScope(loadFromXaml, nameScope);
                nameScope.RegisterName("mPIG_Program3_sero_L_Frame_610DDDA1", loadFromXaml);if (loadFromXaml.StyleId == null) loadFromXaml.StyleId = @"mPIG_Program3_sero_L_Frame_610DDDA1";
                nameScope.RegisterName("_componentC_VirtualScreen_01_E7FB0602", _componentC_VirtualScreen_01_E7FB0602);if (_componentC_VirtualScreen_01_E7FB0602.StyleId == null) _componentC_VirtualScreen_01_E7FB0602.StyleId = @"_componentC_VirtualScreen_01_E7FB0602";
                nameScope.RegisterName("_infoAreaL_FlexV_96244226", _infoAreaL_FlexV_96244226);if (_infoAreaL_FlexV_96244226.StyleId == null) _infoAreaL_FlexV_96244226.StyleId = @"_infoAreaL_FlexV_96244226";
                nameScope.RegisterName("_groupL_FlexH_F0A49AED", _groupL_FlexH_F0A49AED);if (_groupL_FlexH_F0A49AED.StyleId == null) _groupL_FlexH_F0A49AED.StyleId = @"_groupL_FlexH_F0A49AED";
                nameScope.RegisterName("_iconL_FlexV_EDA3A70F", _iconL_FlexV_EDA3A70F);if (_iconL_FlexV_EDA3A70F.StyleId == null) _iconL_FlexV_EDA3A70F.StyleId = @"_iconL_FlexV_EDA3A70F";
                nameScope.RegisterName("_mainImageC_ImageBox_01_AE2EE7DA", _mainImageC_ImageBox_01_AE2EE7DA);if (_mainImageC_ImageBox_01_AE2EE7DA.StyleId == null) _mainImageC_ImageBox_01_AE2EE7DA.StyleId = @"_mainImageC_ImageBox_01_AE2EE7DA";
                nameScope.RegisterName("_nameL_FlexV_B645E50E", _nameL_FlexV_B645E50E);if (_nameL_FlexV_B645E50E.StyleId == null) _nameL_FlexV_B645E50E.StyleId = @"_nameL_FlexV_B645E50E";
                nameScope.RegisterName("_channel_NameL_FlexH_B6FE0517", _channel_NameL_FlexH_B6FE0517);if (_channel_NameL_FlexH_B6FE0517.StyleId == null) _channel_NameL_FlexH_B6FE0517.StyleId = @"_channel_NameL_FlexH_B6FE0517";
                nameScope.RegisterName("_componentC_TextBoxSingleLine_01_402ABA05", _componentC_TextBoxSingleLine_01_402ABA05);if (_componentC_TextBoxSingleLine_01_402ABA05.StyleId == null) _componentC_TextBoxSingleLine_01_402ABA05.StyleId = @"_componentC_TextBoxSingleLine_01_402ABA05";
                nameScope.RegisterName("_channel_NumL_FlexH_72E12F71", _channel_NumL_FlexH_72E12F71);if (_channel_NumL_FlexH_72E12F71.StyleId == null) _channel_NumL_FlexH_72E12F71.StyleId = @"_channel_NumL_FlexH_72E12F71";
                nameScope.RegisterName("_componentC_TextBoxSingleLine_01_08BDB2E2", _componentC_TextBoxSingleLine_01_08BDB2E2);if (_componentC_TextBoxSingleLine_01_08BDB2E2.StyleId == null) _componentC_TextBoxSingleLine_01_08BDB2E2.StyleId = @"_componentC_TextBoxSingleLine_01_08BDB2E2";
                nameScope.RegisterName("_componentC_TextBoxSingleLine_01_2CAB118D", _componentC_TextBoxSingleLine_01_2CAB118D);if (_componentC_TextBoxSingleLine_01_2CAB118D.StyleId == null) _componentC_TextBoxSingleLine_01_2CAB118D.StyleId = @"_componentC_TextBoxSingleLine_01_2CAB118D";
                nameScope.RegisterName("_lockL_FlexV_FFD10403", _lockL_FlexV_FFD10403);if (_lockL_FlexV_FFD10403.StyleId == null) _lockL_FlexV_FFD10403.StyleId = @"_lockL_FlexV_FFD10403";
                nameScope.RegisterName("_componentC_ImageBox_01_EF40FC2E", _componentC_ImageBox_01_EF40FC2E);if (_componentC_ImageBox_01_EF40FC2E.StyleId == null) _componentC_ImageBox_01_EF40FC2E.StyleId = @"_componentC_ImageBox_01_EF40FC2E";
                nameScope.RegisterName("_i_img_dimC_FrameImageBox_01_B3D02B53", _i_img_dimC_FrameImageBox_01_B3D02B53);if (_i_img_dimC_FrameImageBox_01_B3D02B53.StyleId == null) _i_img_dimC_FrameImageBox_01_B3D02B53.StyleId = @"_i_img_dimC_FrameImageBox_01_B3D02B53";
            }
        }

        /// <summary>
        /// Turns a resource file name into a URL string by invoking the XamlResourceUtility markup
        /// extension directly, much as a XAML parser would for an ImageBox ResourceUrl value.
        /// </summary>
        private static string GetResourceUrl(string fileName, object[] parents)
        {
            var serviceProvider = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            // The parents array lists the target image first and then each ancestor up to the
            // root, for example t14, t13 and this for the lock icon. Together with
            // ResourceUrlProperty, it tells the extension which object and property it is filling.
            var valueTarget = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(parents, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            // One value target object answers both the IProvideValueTarget and the
            // IReferenceProvider requests.
            serviceProvider.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), valueTarget);
            serviceProvider.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), valueTarget);
            var resource = new global::Tizen.TV.UIFW.UIConfig.XamlResourceUtility
            {
                // The name is passed as given; callers use it both with and without a file
                // extension ("i_img_sw_error" and "i_icon_info_lock.svg").
                FileName = fileName,
                IsAppResource = false,
            };
            // The cast to IMarkupExtension<string> selects the string-typed ProvideValue, so its
            // result is returned without conversion.
            return ((global::Tizen.NUI.Xaml.IMarkupExtension<string>)resource).ProvideValue(serviceProvider);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            // Returns null, so __InitComponentRuntime passes null as the relative EXaml path.
            return null;
        }

        /// <summary>
        /// Created at the start of InitializeComponent; RemoveEventsInXaml calls through it, and
        /// its null-conditional covers an instance where this was never set.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        private sealed class ___Type___For___RemoveEvent___
        {
            public ___Type___For___RemoveEvent___() { }
            /// <summary>
            /// Empty body, so RemoveEventsInXaml detaches no event handlers.
            /// </summary>
            public void Call() {
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            ___Info_Of_RemoveEvent___?.Call();
        }

        /// <summary>
        /// Tears down in a fixed order: event removal first, then disposal of the XAML elements
        /// through EXamlExtensions, then eXamlData and every component field are set to null. After
        /// that, none of the components can be reached through this object. Dispose calls this only
        /// for explicit disposal.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();

            Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
            eXamlData = null;

            mPIG_Program3_sero_L_Frame_610DDDA1 = null;
            _componentC_VirtualScreen_01_E7FB0602 = null;
            _infoAreaL_FlexV_96244226 = null;
            _groupL_FlexH_F0A49AED = null;
            _iconL_FlexV_EDA3A70F = null;
            _mainImageC_ImageBox_01_AE2EE7DA = null;
            _nameL_FlexV_B645E50E = null;
            _channel_NameL_FlexH_B6FE0517 = null;
            _componentC_TextBoxSingleLine_01_402ABA05 = null;
            _channel_NumL_FlexH_72E12F71 = null;
            _componentC_TextBoxSingleLine_01_08BDB2E2 = null;
            _componentC_TextBoxSingleLine_01_2CAB118D = null;
            _lockL_FlexV_FFD10403 = null;
            _componentC_ImageBox_01_EF40FC2E = null;
            _i_img_dimC_FrameImageBox_01_B3D02B53 = null;
        }

        /// <summary>
        /// Loads the tree through EXaml using the path from GetEXamlPath. It then fills each field
        /// with FindByName, using the same names InitializeComponent registers in its name scope.
        /// </summary>
        private void __InitComponentRuntime()
        {
            eXamlData = Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<PIG_Program3_sero_L_Frame_610DDDA1>(this, GetEXamlPath());

            mPIG_Program3_sero_L_Frame_610DDDA1 = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("mPIG_Program3_sero_L_Frame_610DDDA1");
            
            _componentC_VirtualScreen_01_E7FB0602 = this
                .FindByName<global::Tizen.TV.FLUX.Component.VirtualScreenComponent>("_componentC_VirtualScreen_01_E7FB0602");
            
            _infoAreaL_FlexV_96244226 = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("_infoAreaL_FlexV_96244226");
            
            _groupL_FlexH_F0A49AED = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("_groupL_FlexH_F0A49AED");
            
            _iconL_FlexV_EDA3A70F = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("_iconL_FlexV_EDA3A70F");
            
            _mainImageC_ImageBox_01_AE2EE7DA = this
                .FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_mainImageC_ImageBox_01_AE2EE7DA");
            
            _nameL_FlexV_B645E50E = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("_nameL_FlexV_B645E50E");
            
            _channel_NameL_FlexH_B6FE0517 = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("_channel_NameL_FlexH_B6FE0517");
            
            _componentC_TextBoxSingleLine_01_402ABA05 = this
                .FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_402ABA05");
            
            _channel_NumL_FlexH_72E12F71 = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("_channel_NumL_FlexH_72E12F71");
            
            _componentC_TextBoxSingleLine_01_08BDB2E2 = this
                .FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_08BDB2E2");
            
            _componentC_TextBoxSingleLine_01_2CAB118D = this
                .FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_2CAB118D");
            
            _lockL_FlexV_FFD10403 = this
                .FindByName<global::Tizen.TV.FLUX.Component.Layout>("_lockL_FlexV_FFD10403");
            
            _componentC_ImageBox_01_EF40FC2E = this
                .FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_EF40FC2E");
            
            _i_img_dimC_FrameImageBox_01_B3D02B53 = this
                .FindByName<global::Tizen.TV.FLUX.Component.FrameImageBox>("_i_img_dimC_FrameImageBox_01_B3D02B53");
        }
    }
}
