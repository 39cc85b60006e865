/*
 * Declares the named elements of the PanelButtonMenuForSmartMonitor layout as public fields: the
 * root, nested flex and frame layouts, three image boxes, five bottom image tiles and one text
 * box. __InitComponentRuntime loads the EXaml and binds each field by its element name. ExitXaml
 * detaches events, disposes the loaded elements and nulls every field. The constructor shown
 * alongside builds the layout, then calls SetProperties, InitializeAppLogic and UpdateLayout in
 * that order. Dispose calls ExitXaml only on explicit disposal, before base.Dispose.
 */
namespace Tizen.TV.Prism.Five {
    
    
    [global::Tizen.NUI.Xaml.XamlFilePathAttribute("Views/PanelButtonMenuForSmartMonitor.xaml")]
    [global::Tizen.NUI.Xaml.XamlCompilationAttribute(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class PanelButtonMenuForSmartMonitor : global::Tizen.TV.FLUX.Component.RootLayout {
        
        /// <summary>
        /// Looked up as "mPanelButtonMenu" and typed RootLayout like the class itself. Like every
        /// element field, it is null until __InitComponentRuntime has run and null again after
        /// ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.RootLayout mPanelButtonMenu;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _panelL_FlexV_BDA045DE;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts2L_Frame_A020AFF8;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_09018DBB;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts22L_FlexV_963E6FE0;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts121L_FlexH_8069D224;
        
        /// <summary>
        /// The five ImageTileBottom fields are spread over three horizontal rows: one tile in the
        /// first, three in the second and one in the third.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_A2E161A2;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts122L_FlexH_882725D5;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_3DB51422;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_B97D9FB8;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_2541449A;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts123L_FlexH_8108AFC0;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_80ADE712;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1L_Frame_E1319375;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_B889B1D9;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11L_FlexV_C29DC15E;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts113L_FlexH_F19BDA57;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_6AB77137;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentsTextBoxC_TextBoxSingleLine_01_899F2CB7;
        
        /// <summary>
        /// Holds the object returned by LoadFromEXamlByRelativePath. ExitXaml sets it back to null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        
        /// <summary>
        /// Read only by RemoveEventsInXaml, which does nothing while this field is null.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
        
        /// <summary>
        /// Returns null, and that null is the path handed to LoadFromEXamlByRelativePath in
        /// __InitComponentRuntime.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath() {
            return null;
        }
        
        /// <summary>
        /// The null guard makes this a no-op when no removal object is set. The nested type's Call
        /// has an empty body.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml() {
            if (___Info_Of_RemoveEvent___ == null) {
                return;
            }
            ___Info_Of_RemoveEvent___.Call();
        }
        
        /// <summary>
        /// The order matters. Events are removed first, while the elements still exist.
        /// DisposeXamlElements then releases them, and only after that are the references dropped.
        /// A later use of any field therefore fails with a null reference instead of reaching a
        /// disposed view.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml() {
            RemoveEventsInXaml();
            global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
            // The loaded EXaml data is released together with the element fields.
            eXamlData = null;
            mPanelButtonMenu = null;
            _panelL_FlexV_BDA045DE = null;
            _layouts2L_Frame_A020AFF8 = null;
            _componentsC_ImageBox_01_09018DBB = null;
            _layouts22L_FlexV_963E6FE0 = null;
            _layouts121L_FlexH_8069D224 = null;
            _componentC_ImageTileBottom_06_A2E161A2 = null;
            _layouts122L_FlexH_882725D5 = null;
            _componentC_ImageTileBottom_06_3DB51422 = null;
            _componentC_ImageTileBottom_06_B97D9FB8 = null;
            _componentC_ImageTileBottom_06_2541449A = null;
            _layouts123L_FlexH_8108AFC0 = null;
            _componentC_ImageTileBottom_06_80ADE712 = null;
            _layouts1L_Frame_E1319375 = null;
            _componentsC_ImageBox_01_B889B1D9 = null;
            _layouts11L_FlexV_C29DC15E = null;
            _layouts113L_FlexH_F19BDA57 = null;
            _componentsC_ImageBox_01_6AB77137 = null;
            _componentsTextBoxC_TextBoxSingleLine_01_899F2CB7 = null;
        }
        
        /// <summary>
        /// The load has to come first, because each FindByName call searches the name scope of this
        /// object and uses a string that must match the element's name in the XAML exactly. Adding
        /// an element needs a field here, a lookup here and a null assignment in ExitXaml.
        /// </summary>
        private void __InitComponentRuntime() {
            // The relative path comes from GetEXamlPath, and the class is passed as the type
            // argument.
            this.eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<PanelButtonMenuForSmartMonitor>(this, GetEXamlPath());
            this.mPanelButtonMenu = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.RootLayout>(this, "mPanelButtonMenu");
            this._panelL_FlexV_BDA045DE = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_panelL_FlexV_BDA045DE");
            this._layouts2L_Frame_A020AFF8 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts2L_Frame_A020AFF8");
            this._componentsC_ImageBox_01_09018DBB = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>(this, "_componentsC_ImageBox_01_09018DBB");
            this._layouts22L_FlexV_963E6FE0 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts22L_FlexV_963E6FE0");
            this._layouts121L_FlexH_8069D224 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts121L_FlexH_8069D224");
            this._componentC_ImageTileBottom_06_A2E161A2 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>(this, "_componentC_ImageTileBottom_06_A2E161A2");
            this._layouts122L_FlexH_882725D5 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts122L_FlexH_882725D5");
            this._componentC_ImageTileBottom_06_3DB51422 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>(this, "_componentC_ImageTileBottom_06_3DB51422");
            this._componentC_ImageTileBottom_06_B97D9FB8 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>(this, "_componentC_ImageTileBottom_06_B97D9FB8");
            this._componentC_ImageTileBottom_06_2541449A = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>(this, "_componentC_ImageTileBottom_06_2541449A");
            this._layouts123L_FlexH_8108AFC0 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts123L_FlexH_8108AFC0");
            this._componentC_ImageTileBottom_06_80ADE712 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>(this, "_componentC_ImageTileBottom_06_80ADE712");
            this._layouts1L_Frame_E1319375 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts1L_Frame_E1319375");
            this._componentsC_ImageBox_01_B889B1D9 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>(this, "_componentsC_ImageBox_01_B889B1D9");
            this._layouts11L_FlexV_C29DC15E = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts11L_FlexV_C29DC15E");
            this._layouts113L_FlexH_F19BDA57 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.Layout>(this, "_layouts113L_FlexH_F19BDA57");
            this._componentsC_ImageBox_01_6AB77137 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>(this, "_componentsC_ImageBox_01_6AB77137");
            this._componentsTextBoxC_TextBoxSingleLine_01_899F2CB7 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<global::Tizen.TV.FLUX.Component.TextBox>(this, "_componentsTextBoxC_TextBoxSingleLine_01_899F2CB7");
        }
        
        /// <summary>
        /// The nested sealed type has an empty constructor and a Call method with an empty body.
        /// </summary>
        private sealed class ___Type___For___RemoveEvent___ {
            
            public ___Type___For___RemoveEvent___() {
            }
            
            public void Call() {
            }
        }
    }
}
