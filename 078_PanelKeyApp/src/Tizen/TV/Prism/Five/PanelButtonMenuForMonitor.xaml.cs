/*
 * Builds a RootLayout panel from Views/PanelButtonMenuForMonitor.xaml and declares the same
 * thirteen named element fields as PanelButtonMenu. It differs from that class only in its class
 * name, resource id and markup path. The constructor passes its arguments to the base layout, then
 * runs component setup, SetProperties, the InitializeAppLogic hook and UpdateLayout, in that
 * order. __InitComponentRuntime loads the markup data and binds each field by name. An explicit
 * Dispose runs ExitXaml, which releases those elements and nulls the fields, before the base class
 * is disposed.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Reflection;
using global::System.Runtime.CompilerServices;
using global::Tizen.NUI;
using global::Tizen.NUI.Accessibility;
using global::Tizen.NUI.Binding;
using global::Tizen.NUI.BaseComponents;
using global::Tizen.NUI.Components;
using global::Tizen.NUI.EXaml;
using global::Tizen.NUI.Xaml;
using global::Tizen.TV.FLUX.Component;


[assembly: global::Tizen.NUI.Xaml.XamlResourceIdAttribute("PanelKeyApp.TizenTV.Views.PanelButtonMenuForMonitor.xaml", "Views/PanelButtonMenuForMonitor.xaml", typeof(global::Tizen.TV.Prism.Five.PanelButtonMenuForMonitor))]
namespace Tizen.TV.Prism.Five {
    [global::Tizen.NUI.Xaml.XamlFilePath("Views/PanelButtonMenuForMonitor.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class PanelButtonMenuForMonitor : global::Tizen.TV.FLUX.Component.RootLayout {
        /// <summary>
        /// Receives the element named mPanelButtonMenu from FindByName. It is a RootLayout field
        /// separate from this instance and is reset to null by ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.RootLayout mPanelButtonMenu;
        /// <summary>
        /// Within this file, this field and the other element fields are written only in
        /// __InitComponentRuntime and ExitXaml. They are public, so outside code can read them, but
        /// after an explicit Dispose they read null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.Layout _panelL_FlexH_BDA045DE;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.Layout _layouts1L_Frame_A020AFF8;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_09018DBB;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.Layout _layouts11L_FlexV_963E6FE0;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.Layout _layouts111L_FlexH_8069D224;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_A2E161A2;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.Layout _layouts112L_FlexH_882725D5;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_3DB51422;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_B97D9FB8;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_2541449A;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.Layout _layouts113L_FlexH_8108AFC0;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_80ADE712;
        /// <summary>
        /// Keeps the result of LoadFromEXamlByRelativePath alive for as long as the view holds it,
        /// and ExitXaml sets it to null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___ = null;
        /// <summary>
        /// The arguments go unchanged to the RootLayout base constructor, which completes before
        /// InitializeComponent runs.
        /// </summary>
        public PanelButtonMenuForMonitor(global::Tizen.NUI.Layer parent, global::Tizen.TV.FLUX.Component.LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground) {
            InitializeComponent();
            SetProperties();
            // This virtual, empty hook is invoked from the constructor, so an override in a
            // subclass executes before that subclass's constructor body. It can rely on field
            // initializers only. It comes after InitializeComponent and SetProperties and ahead of
            // UpdateLayout.
            InitializeAppLogic();
            UpdateLayout();
        }
        protected virtual void InitializeAppLogic() { }
        /// <summary>
        /// Contains no statements, so the constructor's call to it changes nothing in this class.
        /// </summary>
        void SetProperties() { }
        protected override void Dispose(DisposeTypes type)
        {
            // If the view is already disposed, the method returns immediately, so neither ExitXaml
            // nor base.Dispose runs again.
            if(Disposed)
            {
                return;
            }
            // ExitXaml runs only for DisposeTypes.Explicit. Every other dispose type skips it and
            // reaches base.Dispose directly.
            if(type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }
            // This call always comes after any ExitXaml call, so the markup elements are released
            // before the base class marks the view disposed.
            base.Dispose(type);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            return null;
        }

        private sealed class ___Type___For___RemoveEvent___
        {
            public ___Type___For___RemoveEvent___() { }
            public void Call() { }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            // Calls nothing while ___Info_Of_RemoveEvent___ is null, its value from the field
            // initializer, because of the null-conditional operator.
            ___Info_Of_RemoveEvent___?.Call();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;
            // Nulling each field drops this view's references to the released elements. Any later
            // read of these public fields yields null rather than a disposed element.
            mPanelButtonMenu = null;
            _panelL_FlexH_BDA045DE = null;
            _layouts1L_Frame_A020AFF8 = null;
            _componentsC_ImageBox_01_09018DBB = null;
            _layouts11L_FlexV_963E6FE0 = null;
            _layouts111L_FlexH_8069D224 = null;
            _componentC_ImageTileBottom_06_A2E161A2 = null;
            _layouts112L_FlexH_882725D5 = null;
            _componentC_ImageTileBottom_06_3DB51422 = null;
            _componentC_ImageTileBottom_06_B97D9FB8 = null;
            _componentC_ImageTileBottom_06_2541449A = null;
            _layouts113L_FlexH_8108AFC0 = null;
            _componentC_ImageTileBottom_06_80ADE712 = null;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void __InitComponentRuntime() {
            eXamlData = this.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.Five.PanelButtonMenuForMonitor>(GetEXamlPath());
            // The type argument of each lookup is the same as the field's declared type, so
            // changing an element's kind in the markup requires updating both.
            mPanelButtonMenu = this.FindByName<global::Tizen.TV.FLUX.Component.RootLayout>("mPanelButtonMenu");
            _panelL_FlexH_BDA045DE = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_panelL_FlexH_BDA045DE");
            _layouts1L_Frame_A020AFF8 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts1L_Frame_A020AFF8");
            _componentsC_ImageBox_01_09018DBB = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_09018DBB");
            _layouts11L_FlexV_963E6FE0 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts11L_FlexV_963E6FE0");
            _layouts111L_FlexH_8069D224 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts111L_FlexH_8069D224");
            _componentC_ImageTileBottom_06_A2E161A2 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_A2E161A2");
            _layouts112L_FlexH_882725D5 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts112L_FlexH_882725D5");
            _componentC_ImageTileBottom_06_3DB51422 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_3DB51422");
            _componentC_ImageTileBottom_06_B97D9FB8 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_B97D9FB8");
            _componentC_ImageTileBottom_06_2541449A = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_2541449A");
            _layouts113L_FlexH_8108AFC0 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts113L_FlexH_8108AFC0");
            _componentC_ImageTileBottom_06_80ADE712 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_80ADE712");
        }
    }
}
