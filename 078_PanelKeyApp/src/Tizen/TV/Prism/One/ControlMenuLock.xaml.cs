/*
 * Builds a fixed notice panel that tells the user the panel keys are locked and how to unlock
 * them. The constructor builds the view tree and then runs two setup hooks and a layout update.
 * The tree is nested as follows: root, horizontal panel, frame with a background image, an image
 * box and a vertical column holding two text rows. Explicit disposal runs ExitXaml, which detaches
 * events, disposes the XAML elements and clears every element field. A second loader,
 * __InitComponentRuntime, can fill the same fields by name lookup instead.
 */
using System;
using System.Reflection;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Prism.One
{
    using Tizen.NUI.EXaml;

    [global::Tizen.NUI.Xaml.XamlFilePath("Views/ControlMenuLock.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public class ControlMenuLock : RootLayout
    {
        /// <summary>
        /// InitializeComponent runs first so that every element field is set before SetProperties
        /// and the overridable InitializeAppLogic can use them. UpdateLayout runs last, after the
        /// tree and the hooks have finished.
        /// </summary>
        public ControlMenuLock(Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
        {
            InitializeComponent();

            this.SetProperties();
            this.InitializeAppLogic();
            this.UpdateLayout(); 
        }

        #region Set attribute
        /// <summary>
        /// set attribute 
        /// </summary>
        virtual protected void InitializeAppLogic()
        {

        }

        /// <summary>
        /// set instance variable 
        /// </summary>
        private void SetProperties()
        {

        }
        #endregion


        /// <summary>
        /// The Disposed check makes repeated calls return without running ExitXaml again. Only an
        /// explicit dispose releases the XAML tree. A finalizer-driven dispose goes straight to
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                //Called by User
                //Release your own managed resources here.
                //You should release all of your own disposable objects here.
                this.ExitXaml();
            }

            //Release your own unmanaged resources here.
            //You should not access any managed member here except static instance.
            //because the execution order of Finalizes is non-deterministic.

            // You must call base.Dispose(type) just before exit.
            base.Dispose(type);
        }

        /// <summary>
        /// Events are removed before the elements are disposed. The fields are then set to null so
        /// this object no longer holds references to views that have already been disposed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            this.RemoveEventsInXaml();


            EXamlExtensions.DisposeXamlElements(this);

            eXamlData = null;

            mControlMenuLock = null;

            _panelL_FlexH_9C301C2B = null;

            _layouts1L_Frame_A2D07A5E = null;

            _componentsC_ImageBox_01_F8EC0F21 = null;

            _layouts11L_FlexV_A5327798 = null;

            _layouts111L_FlexH_F3949680 = null;

            _componentC_TextBoxSingleLine_01_DDA9FDE5 = null;

            _layouts112L_FlexH_5875CC09 = null;

            _componentC_TextBoxMultiLine_01_2D86AF3B = null;
        }

        /// <summary>
        /// Every view is created first. Each is registered in a new name scope under its field
        /// name, and its StyleId is set only if it is still null. Then sizes, layout parameters,
        /// text and images are assigned. Children are added bottom-up. For example, the single-line
        /// text box goes into _layouts111L, that goes into _layouts11L, then the frame, then the
        /// panel, and finally the root. Both image lookups pass the target and its chain of
        /// ancestors to XamlResourceUtility. They use the same file, but the frame's lookup has
        /// IsAppResource false and the image box's has true.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            _componentsC_ImageBox_01_F8EC0F21 = new global::Tizen.TV.FLUX.Component.ImageBox();
            _componentsC_ImageBox_01_F8EC0F21.IsCreateByXaml = true;
            _componentC_TextBoxSingleLine_01_DDA9FDE5 = new global::Tizen.TV.FLUX.Component.TextBox("C_TextBoxSingleLine_01");
            _componentC_TextBoxSingleLine_01_DDA9FDE5.IsCreateByXaml = true;
            _layouts111L_FlexH_F3949680 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal);
            _layouts111L_FlexH_F3949680.IsCreateByXaml = true;
            _componentC_TextBoxMultiLine_01_2D86AF3B = new global::Tizen.TV.FLUX.Component.TextBox("C_TextBoxMultiLine_01");
            _componentC_TextBoxMultiLine_01_2D86AF3B.IsCreateByXaml = true;
            _layouts112L_FlexH_5875CC09 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal);
            _layouts112L_FlexH_5875CC09.IsCreateByXaml = true;
            _layouts11L_FlexV_A5327798 = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical);
            _layouts11L_FlexV_A5327798.IsCreateByXaml = true;
            _layouts1L_Frame_A2D07A5E = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.Frame);
            _layouts1L_Frame_A2D07A5E.IsCreateByXaml = true;
            _panelL_FlexH_9C301C2B = new global::Tizen.TV.FLUX.Component.Layout(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal);
            _panelL_FlexH_9C301C2B.IsCreateByXaml = true;
            mControlMenuLock = this;
            mControlMenuLock.IsCreateByXaml = true;
            global::Tizen.NUI.Binding.Internals.INameScope __namescope = new global::Tizen.NUI.Binding.Internals.NameScope();
            global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope(this, __namescope);
            __namescope.RegisterName("mControlMenuLock", mControlMenuLock);
            if (this.StyleId == null) this.StyleId = "mControlMenuLock";
            __namescope.RegisterName("_panelL_FlexH_9C301C2B", _panelL_FlexH_9C301C2B);
            if (_panelL_FlexH_9C301C2B.StyleId == null) _panelL_FlexH_9C301C2B.StyleId = "_panelL_FlexH_9C301C2B";
            __namescope.RegisterName("_layouts1L_Frame_A2D07A5E", _layouts1L_Frame_A2D07A5E);
            if (_layouts1L_Frame_A2D07A5E.StyleId == null) _layouts1L_Frame_A2D07A5E.StyleId = "_layouts1L_Frame_A2D07A5E";
            __namescope.RegisterName("_componentsC_ImageBox_01_F8EC0F21", _componentsC_ImageBox_01_F8EC0F21);
            if (_componentsC_ImageBox_01_F8EC0F21.StyleId == null) _componentsC_ImageBox_01_F8EC0F21.StyleId = "_componentsC_ImageBox_01_F8EC0F21";
            __namescope.RegisterName("_layouts11L_FlexV_A5327798", _layouts11L_FlexV_A5327798);
            if (_layouts11L_FlexV_A5327798.StyleId == null) _layouts11L_FlexV_A5327798.StyleId = "_layouts11L_FlexV_A5327798";
            __namescope.RegisterName("_layouts111L_FlexH_F3949680", _layouts111L_FlexH_F3949680);
            if (_layouts111L_FlexH_F3949680.StyleId == null) _layouts111L_FlexH_F3949680.StyleId = "_layouts111L_FlexH_F3949680";
            __namescope.RegisterName("_componentC_TextBoxSingleLine_01_DDA9FDE5", _componentC_TextBoxSingleLine_01_DDA9FDE5);
            if (_componentC_TextBoxSingleLine_01_DDA9FDE5.StyleId == null) _componentC_TextBoxSingleLine_01_DDA9FDE5.StyleId = "_componentC_TextBoxSingleLine_01_DDA9FDE5";
            __namescope.RegisterName("_layouts112L_FlexH_5875CC09", _layouts112L_FlexH_5875CC09);
            if (_layouts112L_FlexH_5875CC09.StyleId == null) _layouts112L_FlexH_5875CC09.StyleId = "_layouts112L_FlexH_5875CC09";
            __namescope.RegisterName("_componentC_TextBoxMultiLine_01_2D86AF3B", _componentC_TextBoxMultiLine_01_2D86AF3B);
            if (_componentC_TextBoxMultiLine_01_2D86AF3B.StyleId == null) _componentC_TextBoxMultiLine_01_2D86AF3B.StyleId = "_componentC_TextBoxMultiLine_01_2D86AF3B";
            this.Name = @"ControlMenuLock";
            _panelL_FlexH_9C301C2B.Name = @"_panelL_FlexH_9C301C2B";
            _panelL_FlexH_9C301C2B.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"240, 135") as global::Tizen.TV.FLUX.UnitSize;
            _panelL_FlexH_9C301C2B.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _panelL_FlexH_9C301C2B.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"99999, 99999") as global::Tizen.TV.FLUX.UnitSize;
            _panelL_FlexH_9C301C2B.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal)
            {
                Align = global::Tizen.TV.FLUX.Component.Aligns.Center,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillToParent,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToChildren,
                Weight = 1,
                ExpandWidthToUIArea = true,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Auto,
                Padding = new global::Tizen.TV.FLUX.Component.Padding
                {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0,
                },
            };
            _layouts1L_Frame_A2D07A5E.Name = @"_layouts1L_Frame_A2D07A5E";
            _layouts1L_Frame_A2D07A5E.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"160, 25") as global::Tizen.TV.FLUX.UnitSize;
            _layouts1L_Frame_A2D07A5E.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"160, 25") as global::Tizen.TV.FLUX.UnitSize;
            _layouts1L_Frame_A2D07A5E.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"160, 25") as global::Tizen.TV.FLUX.UnitSize;
            var backgroundImageTarget = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[]{
                    _layouts1L_Frame_A2D07A5E,
                    _panelL_FlexH_9C301C2B,
                    mControlMenuLock,
                }, global::Tizen.NUI.BaseComponents.View.BackgroundImageProperty);
            var backgroundImageNamespaces = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
            backgroundImageNamespaces.Add(@"", @"http://tizen.org/Tizen.NUI/2018/XAML");
            backgroundImageNamespaces.Add(@"nui", @"clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            backgroundImageNamespaces.Add(@"b", @"clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            backgroundImageNamespaces.Add(@"bd", @"clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            backgroundImageNamespaces.Add(@"fl", @"clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            backgroundImageNamespaces.Add(@"flc", @"clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            backgroundImageNamespaces.Add(@"uic", @"clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            backgroundImageNamespaces.Add(@"l", @"clr-namespace:Tizen.TV.Prism.One");
            backgroundImageNamespaces.Add(@"scg", @"clr-namespace:System.Collections.Generic;assembly=mscorlib");
            backgroundImageNamespaces.Add(@"x", @"http://schemas.microsoft.com/winfx/2009/xaml");
            var backgroundImageServices = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            backgroundImageServices.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), backgroundImageTarget);
            backgroundImageServices.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), backgroundImageTarget);
            backgroundImageServices.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(backgroundImageNamespaces, typeof(global::Tizen.TV.Prism.One.ControlMenuLock).GetTypeInfo().Assembly));
            backgroundImageServices.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(17, 156)));
            _layouts1L_Frame_A2D07A5E.BackgroundImage = ((global::Tizen.NUI.Xaml.IMarkupExtension<string>)new XamlResourceUtility
            {
                FileName =
@"1way_img_bg.9.png",
                IsAppResource = false,
            }).ProvideValue(backgroundImageServices);
            _layouts1L_Frame_A2D07A5E.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.Frame)
            {
                Align = global::Tizen.TV.FLUX.Component.Aligns.Center,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                Weight = 0,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Auto,
                Padding = new global::Tizen.TV.FLUX.Component.Padding
                {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0,
                },
            };
            _componentsC_ImageBox_01_F8EC0F21.Name = @"_componentsC_ImageBox_01_F8EC0F21";
            _componentsC_ImageBox_01_F8EC0F21.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"160, 25") as global::Tizen.TV.FLUX.UnitSize;
            _componentsC_ImageBox_01_F8EC0F21.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentsC_ImageBox_01_F8EC0F21.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"0, 0") as global::Tizen.TV.FLUX.UnitSize;
            var imageResourceTarget = new global::Tizen.NUI.Xaml.SimpleValueTargetProvider(new object[]{
                    _componentsC_ImageBox_01_F8EC0F21,
                    _layouts1L_Frame_A2D07A5E,
                    _panelL_FlexH_9C301C2B,
                    mControlMenuLock,
                }, global::Tizen.TV.FLUX.Component.ImageBox.ResourceUrlProperty);
            var imageResourceNamespaces = new global::Tizen.NUI.Xaml.XmlNamespaceResolver();
            imageResourceNamespaces.Add(@"", @"http://tizen.org/Tizen.NUI/2018/XAML");
            imageResourceNamespaces.Add(@"nui", @"clr-namespace:Tizen.NUI;assembly=Tizen.NUI");
            imageResourceNamespaces.Add(@"b", @"clr-namespace:Tizen.NUI.BaseComponents;assembly=Tizen.NUI");
            imageResourceNamespaces.Add(@"bd", @"clr-namespace:Tizen.NUI.Binding;assembly=Tizen.NUI");
            imageResourceNamespaces.Add(@"fl", @"clr-namespace:Tizen.TV.FLUX;assembly=Tizen.TV.FLUX");
            imageResourceNamespaces.Add(@"flc", @"clr-namespace:Tizen.TV.FLUX.Component;assembly=Tizen.TV.FLUX.Component");
            imageResourceNamespaces.Add(@"uic", @"clr-namespace:Tizen.TV.UIFW.UIConfig;assembly=Tizen.TV.UIFW.UIConfig");
            imageResourceNamespaces.Add(@"l", @"clr-namespace:Tizen.TV.Prism.One");
            imageResourceNamespaces.Add(@"scg", @"clr-namespace:System.Collections.Generic;assembly=mscorlib");
            imageResourceNamespaces.Add(@"x", @"http://schemas.microsoft.com/winfx/2009/xaml");
            var imageResourceServices = new global::Tizen.NUI.Xaml.XamlServiceProvider();
            imageResourceServices.Add(typeof(global::Tizen.NUI.Xaml.IProvideValueTarget), imageResourceTarget);
            imageResourceServices.Add(typeof(global::Tizen.NUI.Xaml.IReferenceProvider), imageResourceTarget);
            imageResourceServices.Add(typeof(global::Tizen.NUI.Xaml.IXamlTypeResolver), new global::Tizen.NUI.Xaml.XamlTypeResolver(imageResourceNamespaces, typeof(global::Tizen.TV.Prism.One.ControlMenuLock).GetTypeInfo().Assembly));
            imageResourceServices.Add(typeof(global::Tizen.NUI.Xaml.IXmlLineInfoProvider), new global::Tizen.NUI.Xaml.XmlLineInfoProvider(new global::Tizen.NUI.Xaml.XmlLineInfo(31, 170)));
            _componentsC_ImageBox_01_F8EC0F21.ResourceUrl = ((global::Tizen.NUI.Xaml.IMarkupExtension<string>)new XamlResourceUtility
            {
                FileName =
@"1way_img_bg.9.png",
                IsAppResource = true,
            }).ProvideValue(imageResourceServices);
            _componentsC_ImageBox_01_F8EC0F21.ScaleType = global::Tizen.TV.FLUX.Component.ImageBox.ScaleTypes.FitCenter;
            _componentsC_ImageBox_01_F8EC0F21.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam()
            {
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                Weight = 0,
            };
            _layouts1L_Frame_A2D07A5E.Add(_componentsC_ImageBox_01_F8EC0F21);
            _layouts11L_FlexV_A5327798.Name = @"_layouts11L_FlexV_A5327798";
            _layouts11L_FlexV_A5327798.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"160, 25") as global::Tizen.TV.FLUX.UnitSize;
            _layouts11L_FlexV_A5327798.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"160, 25") as global::Tizen.TV.FLUX.UnitSize;
            _layouts11L_FlexV_A5327798.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"160, 25") as global::Tizen.TV.FLUX.UnitSize;
            _layouts11L_FlexV_A5327798.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexVertical)
            {
                Align = global::Tizen.TV.FLUX.Component.Aligns.CenterLeft,
                ItemGap = 1,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                Weight = 0,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Auto,
                Padding = new global::Tizen.TV.FLUX.Component.Padding
                {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0,
                },
            };
            _layouts111L_FlexH_F3949680.Name = @"_layouts111L_FlexH_F3949680";
            _layouts111L_FlexH_F3949680.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"150, 5") as global::Tizen.TV.FLUX.UnitSize;
            _layouts111L_FlexH_F3949680.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _layouts111L_FlexH_F3949680.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _layouts111L_FlexH_F3949680.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal)
            {
                Align = global::Tizen.TV.FLUX.Component.Aligns.CenterLeft,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Receded,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Receded,
                Weight = 0,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Auto,
                Padding = new global::Tizen.TV.FLUX.Component.Padding
                {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0,
                },
            };
            _componentC_TextBoxSingleLine_01_DDA9FDE5.Name = @"_componentC_TextBoxSingleLine_01_DDA9FDE5";
            _componentC_TextBoxSingleLine_01_DDA9FDE5.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"150, 5") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_DDA9FDE5.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_DDA9FDE5.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxSingleLine_01_DDA9FDE5.Text = @"The Panel keys are locked.";
            _componentC_TextBoxSingleLine_01_DDA9FDE5.PointSize = 24;
            _componentC_TextBoxSingleLine_01_DDA9FDE5.ThemeTextColorPreset = "CP_Info1100";
            _componentC_TextBoxSingleLine_01_DDA9FDE5.TextWeight = "QuavilorOneUI_600";
            _componentC_TextBoxSingleLine_01_DDA9FDE5.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Center;
            _componentC_TextBoxSingleLine_01_DDA9FDE5.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxSingleLine_01_DDA9FDE5.OverflowOption = 2;
            _componentC_TextBoxSingleLine_01_DDA9FDE5.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam()
            {
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize,
                Weight = 0,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Auto,
            };
            _componentC_TextBoxSingleLine_01_DDA9FDE5.UnitPadding = new global::Tizen.NUI.Extents()
            {
                Start = (ushort)0,
                End = (ushort)0,
                Top = (ushort)0,
                Bottom = (ushort)0,
            };
            _layouts111L_FlexH_F3949680.Add(_componentC_TextBoxSingleLine_01_DDA9FDE5);
            _layouts11L_FlexV_A5327798.Add(_layouts111L_FlexH_F3949680);
            _layouts112L_FlexH_5875CC09.Name = @"_layouts112L_FlexH_5875CC09";
            _layouts112L_FlexH_5875CC09.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"150, 8") as global::Tizen.TV.FLUX.UnitSize;
            _layouts112L_FlexH_5875CC09.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _layouts112L_FlexH_5875CC09.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"-99999, -99999") as global::Tizen.TV.FLUX.UnitSize;
            _layouts112L_FlexH_5875CC09.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam(global::Tizen.TV.FLUX.Component.LayoutTypes.FlexHorizontal)
            {
                Align = global::Tizen.TV.FLUX.Component.Aligns.CenterLeft,
                ItemGap = 0,
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Receded,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Receded,
                Weight = 0,
                ExpandWidthToUIArea = false,
                Rearrange = global::Tizen.TV.FLUX.Component.RearrangeRules.None,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Auto,
                Padding = new global::Tizen.TV.FLUX.Component.Padding
                {
                    Top = 0,
                    Right = 0,
                    Bottom = 0,
                    Left = 0,
                },
            };
            _componentC_TextBoxMultiLine_01_2D86AF3B.Name = @"_componentC_TextBoxMultiLine_01_2D86AF3B";
            _componentC_TextBoxMultiLine_01_2D86AF3B.UnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"150, 4") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxMultiLine_01_2D86AF3B.MinimumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxMultiLine_01_2D86AF3B.MaximumUnitSize = new UnitSizeTypeConverter().ConvertFromInvariantString(@"0, 0") as global::Tizen.TV.FLUX.UnitSize;
            _componentC_TextBoxMultiLine_01_2D86AF3B.PointSize = 20;
            _componentC_TextBoxMultiLine_01_2D86AF3B.TextWeight = "QuavilorOneUI_400";
            _componentC_TextBoxMultiLine_01_2D86AF3B.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Center;
            _componentC_TextBoxMultiLine_01_2D86AF3B.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Center;
            _componentC_TextBoxMultiLine_01_2D86AF3B.OverflowOption = 1;
            _componentC_TextBoxMultiLine_01_2D86AF3B.Text = @"To unlock it, go to System > Security > Button Lock (Path to the entry point for changing the LOCK status.)";
            _componentC_TextBoxMultiLine_01_2D86AF3B.LayoutParam = new global::Tizen.TV.FLUX.Component.FluxLayoutParam()
            {
                WidthResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Receded,
                HeightResizePolicy = global::Tizen.TV.FLUX.Component.ResizePolicyTypes.Fixed,
                Weight = 0,
                Omission = global::Tizen.TV.FLUX.Component.OmissionRules.Auto,
            };
            _componentC_TextBoxMultiLine_01_2D86AF3B.UnitPadding = new global::Tizen.NUI.Extents()
            {
                Start = (ushort)0,
                End = (ushort)0,
                Top = (ushort)0,
                Bottom = (ushort)0,
            };
            _layouts112L_FlexH_5875CC09.Add(_componentC_TextBoxMultiLine_01_2D86AF3B);
            _layouts11L_FlexV_A5327798.Add(_layouts112L_FlexH_5875CC09);
            _layouts1L_Frame_A2D07A5E.Add(_layouts11L_FlexV_A5327798);
            _panelL_FlexH_9C301C2B.Add(_layouts1L_Frame_A2D07A5E);
            mControlMenuLock.Add(_panelL_FlexH_9C301C2B);
        }

        /// <summary>
        /// Always returns null, and that value is what __InitComponentRuntime passes as the EXaml
        /// relative path.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath() => null;


        /// <summary>
        /// The null-conditional call skips the helper when InitializeComponent never created it.
        /// The helper's Call body is empty.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml() => ___Info_Of_RemoveEvent___?.Call();

        /// <summary>
        /// Holds this same instance. It is set in InitializeComponent or __InitComponentRuntime and
        /// cleared in ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.RootLayout mControlMenuLock;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _panelL_FlexH_9C301C2B;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1L_Frame_A2D07A5E;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_F8EC0F21;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11L_FlexV_A5327798;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts111L_FlexH_F3949680;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_DDA9FDE5;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts112L_FlexH_5875CC09;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxMultiLine_01_2D86AF3B;
        /// <summary>
        /// Set only by __InitComponentRuntime and cleared in ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private global::System.Object eXamlData;

        /// <summary>
        /// An instance is created at the start of InitializeComponent, and RemoveEventsInXaml
        /// invokes its Call, whose body is empty.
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
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
        /// <summary>
        /// Loads the tree from EXaml and then looks up each element by name. Each lookup string
        /// must match the name that InitializeComponent registers, or FindByName cannot find that
        /// element.
        /// </summary>
        private void __InitComponentRuntime()
        {
            eXamlData = EXamlExtensions.LoadFromEXamlByRelativePath<ControlMenuLock>(this, GetEXamlPath());
            mControlMenuLock = this.FindByName<global::Tizen.TV.FLUX.Component.RootLayout
>("mControlMenuLock");
            _panelL_FlexH_9C301C2B = this.FindByName<global::Tizen.TV.FLUX.Component.Layout
>("_panelL_FlexH_9C301C2B");
            _layouts1L_Frame_A2D07A5E = this.FindByName<global::Tizen.TV.FLUX.Component.Layout
>("_layouts1L_Frame_A2D07A5E");
            _componentsC_ImageBox_01_F8EC0F21 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox
>("_componentsC_ImageBox_01_F8EC0F21");
            _layouts11L_FlexV_A5327798 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout
>("_layouts11L_FlexV_A5327798");
            _layouts111L_FlexH_F3949680 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout
>("_layouts111L_FlexH_F3949680");
            _componentC_TextBoxSingleLine_01_DDA9FDE5 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox
>("_componentC_TextBoxSingleLine_01_DDA9FDE5");
            _layouts112L_FlexH_5875CC09 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout
>("_layouts112L_FlexH_5875CC09");
            _componentC_TextBoxMultiLine_01_2D86AF3B = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox
>("_componentC_TextBoxMultiLine_01_2D86AF3B");
        }
 
    }
}
