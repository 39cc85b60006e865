/*
 * Builds a RootLayout panel whose child elements come from Views/PanelButtonMenu.xaml, registered
 * under a resource id tied to this type. The constructor hands its arguments to the base layout,
 * then runs component setup, two hooks and a layout update. __InitComponentRuntime loads the
 * markup data and fills thirteen public fields (one RootLayout, six Layout, one ImageBox, five
 * ImageTileBottom) by looking each element up by name. An explicit Dispose calls ExitXaml, which
 * detaches handlers, disposes the markup elements and sets every one of those fields back to null;
 * the Disposed check stops a repeated Dispose from doing it twice.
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


[assembly: global::Tizen.NUI.Xaml.XamlResourceIdAttribute("PanelKeyApp.TizenTV.Views.PanelButtonMenu.xaml", "Views/PanelButtonMenu.xaml", typeof(global::Tizen.TV.Prism.Five.PanelButtonMenu))]
namespace Tizen.TV.Prism.Five {
    [global::Tizen.NUI.Xaml.XamlFilePath("Views/PanelButtonMenu.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class PanelButtonMenu : global::Tizen.TV.FLUX.Component.RootLayout {
        /// <summary>
        /// Filled by FindByName with the element named mPanelButtonMenu. It is typed RootLayout
        /// like this class but is held as its own field, and it is null again after ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public  global::Tizen.TV.FLUX.Component.RootLayout mPanelButtonMenu;
        /// <summary>
        /// In this file, this and the element fields below are assigned only in
        /// __InitComponentRuntime and cleared only in ExitXaml. Code that keeps a copy of one of
        /// these public references should not use it after an explicit Dispose.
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
        /// Holds whatever LoadFromEXamlByRelativePath returns, keeping it reachable from this view
        /// until ExitXaml sets it to null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___ = null;
        /// <summary>
        /// The base RootLayout constructor receives parent, type and enableDefaultBackground
        /// unchanged and finishes before any of the steps in this body run.
        /// </summary>
        public PanelButtonMenu(global::Tizen.NUI.Layer parent, global::Tizen.TV.FLUX.Component.LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground) {
            InitializeComponent();
            SetProperties();
            // InitializeAppLogic is virtual and empty here. Because it is called from a
            // constructor, a subclass override runs before that subclass's own constructor body,
            // so it sees field initializers but not values set in that body. It runs after
            // InitializeComponent and SetProperties and just before UpdateLayout.
            InitializeAppLogic();
            UpdateLayout();
        }
        protected virtual void InitializeAppLogic() { }
        /// <summary>
        /// Has an empty body, so its call in the constructor has no effect in this class.
        /// </summary>
        void SetProperties() { }
        protected override void Dispose(DisposeTypes type)
        {
            // Makes a second Dispose a no-op, so ExitXaml and base.Dispose run at most once
            // through this path.
            if(Disposed)
            {
                return;
            }
            // Only DisposeTypes.Explicit releases the markup elements. Any other dispose type
            // skips ExitXaml and goes straight to base.Dispose.
            if(type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }
            // Called last, after ExitXaml, so the elements are released while this view is not yet
            // marked disposed.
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
            // The null-conditional operator means nothing is called while
            // ___Info_Of_RemoveEvent___ is null, which is its initial value.
            ___Info_Of_RemoveEvent___?.Call();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            this.DisposeXamlElements();
            eXamlData = null;
            // After these assignments, every element field and eXamlData read null, so readers of
            // the public fields must expect null once the view is explicitly disposed.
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
            eXamlData = this.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.Five.PanelButtonMenu>(GetEXamlPath());
            // Each FindByName type argument equals the declared type of the field it fills.
            // Changing an element's type in the markup means changing both the field and this type
            // argument.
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
