/*
 * Builds one screen by loading its element tree from XAML markup and keeping typed references to
 * 22 named elements: layouts, three image boxes, six image tiles, a divider and two single-line
 * text boxes. The constructor hands its arguments to RootLayout, then runs InitializeComponent,
 * the empty SetProperties step, the overridable InitializeAppLogic hook and UpdateLayout, in that
 * order. __InitComponentRuntime loads the markup into eXamlData and binds each field by a name
 * lookup. Explicit disposal goes through ExitXaml, which detaches markup events, disposes the
 * markup elements and sets every reference to null, so no field is usable afterwards.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX.Component;
using EXamlExtensions = Tizen.NUI.EXaml.EXamlExtensions;
namespace Tizen.TV.Prism.One
{
    [global::Tizen.NUI.Xaml.XamlFilePath("Views/ControlMenuForScreen.xaml"), global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class ControlMenuForScreen : RootLayout
    {
        /// <summary>
        /// Root element of the loaded markup, typed as RootLayout like the class itself; it is
        /// looked up by the string "mControlMenuForScreen" in __InitComponentRuntime and set to
        /// null by ExitXaml, so it is only valid between those two calls.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.RootLayout mControlMenuForScreen;

        /// <summary>
        /// Every public element field here has the same life cycle: it is assigned once by
        /// FindByName with a string equal to the field name and cleared in ExitXaml. Renaming an
        /// element in the markup without changing the matching string breaks the link between field
        /// and element.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _panelL_FlexH_E194E382;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1L_Frame_F56132BE;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_0B481CD8;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11L_FlexV_C0B09E44;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts111L_FlexH_AF7189DB;

        /// <summary>
        /// Six ImageTileBottom fields follow; they share the ImageTileBottom_06 stem and differ
        /// only in the suffix, so each is tied to its markup element by the full name string, not
        /// by position.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_F0D3E74E;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_CD9B4814;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_AFC7BFD9;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_1C29F7A0;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_C0BA7D0C;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_3A0D1E08;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts112L_FlexV_CC0F3667;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1121L_FlexH_38577E8F;

        /// <summary>
        /// The only Divider among the named elements.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Divider _componentI_DividerH_3E14C141;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1122L_FlexH_E3847684;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11221L_FlexH_8233C601;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_2C834E17;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_3BF6676F;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11222L_FlexH_921D763C;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_80895F98;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_E7ED61C4;

        /// <summary>
        /// Keeps the object returned by LoadFromEXamlByRelativePath for as long as this instance
        /// holds it; ExitXaml sets it to null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;

        /// <summary>
        /// The three arguments pass unchanged to the RootLayout base constructor, which runs before
        /// any of the steps in the body.
        /// </summary>
        public ControlMenuForScreen(global::Tizen.NUI.Layer parent, global::Tizen.TV.FLUX.Component.LayoutTypes type, bool enableDefaultBackground) : base( parent, type, enableDefaultBackground)
        {
            // Runs before the hooks below, so an InitializeAppLogic override sees whatever it sets
            // up.
            InitializeComponent();
            // SetProperties has an empty body in this class, so this call changes nothing here.
            SetProperties();
            // Virtual call from a constructor: an override runs before the subclass's own
            // constructor body, so it cannot rely on fields that body assigns.
            InitializeAppLogic();
            // Layout is updated last, after both hooks, so changes they make are part of this
            // pass.
            this.UpdateLayout();
        }

        /// <summary>
        /// Empty private step; being private, only code in this class can give it a body.
        /// </summary>
        private void SetProperties()
        {
        }
        /// <summary>
        /// Empty by default; override it in a subclass to attach behaviour. It runs once per
        /// instance, from the constructor, between SetProperties and UpdateLayout.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }
        /// <summary>
        /// Explicit disposal tears down the markup elements through ExitXaml before handing off to
        /// the base class; any other dispose type goes straight to base.Dispose.
        /// </summary>
        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            // Guards against repeat calls: when Disposed already reports true, this returns
            // without running ExitXaml or base.Dispose a second time.
            if (this.Disposed)
            {
                return;
            }
            if (type == global::Tizen.NUI.DisposeTypes.Explicit)
            {
                //Called by User
                //Release your own managed resources here.
                //You should release all of your own disposable objects here.
                ExitXaml();
            }
            //Release your own unmanaged resources here.
            //You should not access any managed member here except static instance.
            //because the execution order of Finalizes is non-deterministic.
            base.Dispose(type);
        }
        /// <summary>
        /// Supplies the relative path passed to LoadFromEXamlByRelativePath in
        /// __InitComponentRuntime.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            // Returns null, so the loader receives a null relative path.
            return null;
        }
        /// <summary>
        /// Loads the markup first and binds fields second; the lookups can only find elements after
        /// the load has added them.
        /// </summary>
        private void __InitComponentRuntime()
        {
            this.eXamlData = EXamlExtensions.LoadFromEXamlByRelativePath<ControlMenuForScreen>(this, GetEXamlPath());

            // Lookups run in the same order as the field declarations and as the null assignments
            // in ExitXaml; each string must match the element's name in the markup exactly.
            this.mControlMenuForScreen = this.FindByName<global::Tizen.TV.FLUX.Component.RootLayout>("mControlMenuForScreen");
            this._panelL_FlexH_E194E382 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_panelL_FlexH_E194E382");
            this._layouts1L_Frame_F56132BE = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts1L_Frame_F56132BE");
            this._componentsC_ImageBox_01_0B481CD8 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_0B481CD8");
            this._layouts11L_FlexV_C0B09E44 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts11L_FlexV_C0B09E44");
            this._layouts111L_FlexH_AF7189DB = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts111L_FlexH_AF7189DB");
            this._componentC_ImageTileBottom_06_F0D3E74E = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_F0D3E74E");
            this._componentC_ImageTileBottom_06_CD9B4814 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_CD9B4814");
            this._componentC_ImageTileBottom_06_AFC7BFD9 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_AFC7BFD9");
            this._componentC_ImageTileBottom_06_1C29F7A0 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_1C29F7A0");
            this._componentC_ImageTileBottom_06_C0BA7D0C = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_C0BA7D0C");
            this._componentC_ImageTileBottom_06_3A0D1E08 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_3A0D1E08");
            this._layouts112L_FlexV_CC0F3667 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts112L_FlexV_CC0F3667");
            this._layouts1121L_FlexH_38577E8F = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts1121L_FlexH_38577E8F");
            this._componentI_DividerH_3E14C141 = this.FindByName<global::Tizen.TV.FLUX.Component.Divider>("_componentI_DividerH_3E14C141");
            this._layouts1122L_FlexH_E3847684 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts1122L_FlexH_E3847684");
            this._layouts11221L_FlexH_8233C601 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts11221L_FlexH_8233C601");
            this._componentC_ImageBox_01_2C834E17 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_2C834E17");
            this._componentC_TextBoxSingleLine_01_3BF6676F = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_3BF6676F");
            this._layouts11222L_FlexH_921D763C = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts11222L_FlexH_921D763C");
            this._componentC_ImageBox_01_80895F98 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_80895F98");
            this._componentC_TextBoxSingleLine_01_E7ED61C4 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_E7ED61C4");
        }

        /// <summary>
        /// Holds the object whose Call detaches markup events; while it is null, the ?. call in
        /// RemoveEventsInXaml is skipped.
        /// </summary>
        ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
        /// <summary>
        /// Its Call method has an empty body, so even with an instance set, calling it detaches
        /// nothing.
        /// </summary>
        private sealed class ___Type___For___RemoveEvent___
        {
            public void Call()
            {
            }
        }

        /// <summary>
        /// First step of ExitXaml, so event handlers are detached before the elements they belong
        /// to are disposed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            ___Info_Of_RemoveEvent___?.Call();
        }

        /// <summary>
        /// Tears down the markup in three steps: detach events, dispose the elements, then drop
        /// every reference. It is internal, so code elsewhere in the assembly can call it apart
        /// from Dispose; afterwards every element field is null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            // Disposes the elements created from the markup; the fields still point at them until
            // the assignments below clear them.
            global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
            // Clearing the references keeps this instance from holding disposed elements
            // reachable, and a later use of a field throws NullReferenceException instead of
            // touching a disposed element.
            this.eXamlData = null;
            this.mControlMenuForScreen = null;
            this._panelL_FlexH_E194E382 = null;
            this._layouts1L_Frame_F56132BE = null;
            this._componentsC_ImageBox_01_0B481CD8 = null;
            this._layouts11L_FlexV_C0B09E44 = null;
            this._layouts111L_FlexH_AF7189DB = null;
            this._componentC_ImageTileBottom_06_F0D3E74E = null;
            this._componentC_ImageTileBottom_06_CD9B4814 = null;
            this._componentC_ImageTileBottom_06_AFC7BFD9 = null;
            this._componentC_ImageTileBottom_06_1C29F7A0 = null;
            this._componentC_ImageTileBottom_06_C0BA7D0C = null;
            this._componentC_ImageTileBottom_06_3A0D1E08 = null;
            this._layouts112L_FlexV_CC0F3667 = null;
            this._layouts1121L_FlexH_38577E8F = null;
            this._componentI_DividerH_3E14C141 = null;
            this._layouts1122L_FlexH_E3847684 = null;
            this._layouts11221L_FlexH_8233C601 = null;
            this._componentC_ImageBox_01_2C834E17 = null;
            this._componentC_TextBoxSingleLine_01_3BF6676F = null;
            this._layouts11222L_FlexH_921D763C = null;
            this._componentC_ImageBox_01_80895F98 = null;
            this._componentC_TextBoxSingleLine_01_E7ED61C4 = null;
        }
    }
}
