/*
 * Builds a screen from its own XAML markup with the same 22 named elements as
 * ControlMenuForScreen, type for type and in the same order, differing in the markup file, the
 * root name and the name suffixes. Construction passes its arguments to RootLayout and then runs
 * InitializeComponent, the empty SetProperties step, the overridable InitializeAppLogic hook and
 * UpdateLayout. __InitComponentRuntime loads the markup into eXamlData and binds each field by
 * name. An explicit Dispose calls ExitXaml, which detaches markup events, disposes the elements
 * and sets every field to null before the base class finishes disposal.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX.Component;
using EXamlExtensions = Tizen.NUI.EXaml.EXamlExtensions;
namespace Tizen.TV.Prism.One
{
    [global::Tizen.NUI.Xaml.XamlFilePath("Views/ControlMenuForScreenForRotation.xaml"), global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class ControlMenuForScreenForRotation : RootLayout
    {
        /// <summary>
        /// Root of the loaded markup, found by the string "mControlMenuForScreenForRotation"; it
        /// differs from the root name used by ControlMenuForScreen, so the two classes cannot share
        /// one markup file.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.RootLayout mControlMenuForScreenForRotation;

        /// <summary>
        /// Each public element field is filled once by FindByName with a string identical to the
        /// field name and cleared in ExitXaml; keep field name, lookup string and markup name in
        /// step when renaming.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _panelL_FlexH_6FEC88FB;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1L_Frame_71503178;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentsC_ImageBox_01_CF6DA924;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11L_FlexV_496CE6A2;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts111L_FlexH_324F6F4D;

        /// <summary>
        /// Six ImageTileBottom fields follow, told apart only by their suffixes; the lookup matches
        /// each by its full name, so their order here does not decide which markup element it gets.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_ACD32CF8;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_CCA53A0B;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_602A36F9;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_BC0E7F9A;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_EE6B918C;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_E5C7D590;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageTileBottom _componentC_ImageTileBottom_06_01F813AC;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts112L_FlexV_4D1972E3;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1121L_FlexH_A18F28B2;

        /// <summary>
        /// The single Divider among the named elements.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Divider _componentI_DividerH_55E83BB4;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts1122L_FlexH_39094C8C;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11221L_FlexH_04712893;

        /// <summary>
        /// The last two image boxes are each declared right before a TextBox; the same pairing
        /// holds in the lookups and in ExitXaml.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_7AC4CEA1;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_C1C8E01A;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Layout _layouts11222L_FlexH_1C116907;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.ImageBox _componentC_ImageBox_01_AF1AB492;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_A8BA1057;

        /// <summary>
        /// Holds whatever LoadFromEXamlByRelativePath returns, tying it to this instance until
        /// ExitXaml sets it to null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;

        /// <summary>
        /// Arguments go unchanged to the RootLayout base constructor, which completes before the
        /// first statement of this body runs.
        /// </summary>
        public ControlMenuForScreenForRotation(global::Tizen.NUI.Layer parent, global::Tizen.TV.FLUX.Component.LayoutTypes type, bool enableDefaultBackground) : base( parent, type, enableDefaultBackground)
        {
            // First step of construction, ahead of both hooks, so anything it prepares is in place
            // when InitializeAppLogic runs.
            InitializeComponent();
            // SetProperties does nothing in this class.
            SetProperties();
            // Called from the constructor while the object is still being built: a subclass
            // override runs before that subclass's constructor body, so its own fields are not yet
            // assigned there.
            InitializeAppLogic();
            // Runs after both hooks so the layout pass includes any changes they made.
            this.UpdateLayout();
        }

        /// <summary>
        /// Empty private step; nothing outside this class can supply its body.
        /// </summary>
        private void SetProperties()
        {
        }
        /// <summary>
        /// Empty unless overridden; a subclass puts its setup here, and it runs exactly once per
        /// instance, during construction.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }
        /// <summary>
        /// Only an explicit dispose releases the markup through ExitXaml; a finalizer-driven
        /// dispose leaves the managed fields alone and goes straight to the base class.
        /// </summary>
        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            // A second Dispose returns here once Disposed reports true, so ExitXaml and
            // base.Dispose run at most once through this method.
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
        /// Gives the relative markup path used by the loader in __InitComponentRuntime.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            // Always null, so the loader gets a null relative path.
            return null;
        }
        /// <summary>
        /// Order matters: the markup is loaded first, and only then can FindByName locate the
        /// elements the load added.
        /// </summary>
        private void __InitComponentRuntime()
        {
            this.eXamlData = EXamlExtensions.LoadFromEXamlByRelativePath<ControlMenuForScreenForRotation>(this, GetEXamlPath());

            // The 22 lookups follow the declaration order and the order ExitXaml clears them in; a
            // mismatched string between code and markup breaks the tie between that field and its
            // element.
            this.mControlMenuForScreenForRotation = this.FindByName<global::Tizen.TV.FLUX.Component.RootLayout>("mControlMenuForScreenForRotation");
            this._panelL_FlexH_6FEC88FB = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_panelL_FlexH_6FEC88FB");
            this._layouts1L_Frame_71503178 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts1L_Frame_71503178");
            this._componentsC_ImageBox_01_CF6DA924 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentsC_ImageBox_01_CF6DA924");
            this._layouts11L_FlexV_496CE6A2 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts11L_FlexV_496CE6A2");
            this._layouts111L_FlexH_324F6F4D = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts111L_FlexH_324F6F4D");
            this._componentC_ImageTileBottom_06_ACD32CF8 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_ACD32CF8");
            this._componentC_ImageTileBottom_06_CCA53A0B = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_CCA53A0B");
            this._componentC_ImageTileBottom_06_602A36F9 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_602A36F9");
            this._componentC_ImageTileBottom_06_BC0E7F9A = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_BC0E7F9A");
            this._componentC_ImageTileBottom_06_EE6B918C = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_EE6B918C");
            this._componentC_ImageTileBottom_06_E5C7D590 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_E5C7D590");
            this._componentC_ImageTileBottom_06_01F813AC = this.FindByName<global::Tizen.TV.FLUX.Component.ImageTileBottom>("_componentC_ImageTileBottom_06_01F813AC");
            this._layouts112L_FlexV_4D1972E3 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts112L_FlexV_4D1972E3");
            this._layouts1121L_FlexH_A18F28B2 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts1121L_FlexH_A18F28B2");
            this._componentI_DividerH_55E83BB4 = this.FindByName<global::Tizen.TV.FLUX.Component.Divider>("_componentI_DividerH_55E83BB4");
            this._layouts1122L_FlexH_39094C8C = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts1122L_FlexH_39094C8C");
            this._layouts11221L_FlexH_04712893 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts11221L_FlexH_04712893");
            this._componentC_ImageBox_01_7AC4CEA1 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_7AC4CEA1");
            this._componentC_TextBoxSingleLine_01_C1C8E01A = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_C1C8E01A");
            this._layouts11222L_FlexH_1C116907 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layouts11222L_FlexH_1C116907");
            this._componentC_ImageBox_01_AF1AB492 = this.FindByName<global::Tizen.TV.FLUX.Component.ImageBox>("_componentC_ImageBox_01_AF1AB492");
            this._componentC_TextBoxSingleLine_01_A8BA1057 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_A8BA1057");
        }

        /// <summary>
        /// The object RemoveEventsInXaml calls to detach markup events; a null value makes that
        /// call a no-op through ?..
        /// </summary>
        ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
        /// <summary>
        /// Call has an empty body, so an assigned instance still detaches nothing.
        /// </summary>
        private sealed class ___Type___For___RemoveEvent___
        {
            public void Call()
            {
            }
        }

        /// <summary>
        /// Runs first inside ExitXaml, so handlers come off before DisposeXamlElements disposes
        /// their elements.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            ___Info_Of_RemoveEvent___?.Call();
        }

        /// <summary>
        /// Releases the markup in order: events, elements, then references. Being internal, it can
        /// be called from elsewhere in the assembly as well as from Dispose; after it, every
        /// element field reads null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            // Disposes the markup elements; the fields keep pointing at them until the assignments
            // that follow.
            global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
            // Setting every reference to null lets the disposed elements be collected and turns
            // any later access through a field into a NullReferenceException rather than a call on
            // a disposed element.
            this.eXamlData = null;
            this.mControlMenuForScreenForRotation = null;
            this._panelL_FlexH_6FEC88FB = null;
            this._layouts1L_Frame_71503178 = null;
            this._componentsC_ImageBox_01_CF6DA924 = null;
            this._layouts11L_FlexV_496CE6A2 = null;
            this._layouts111L_FlexH_324F6F4D = null;
            this._componentC_ImageTileBottom_06_ACD32CF8 = null;
            this._componentC_ImageTileBottom_06_CCA53A0B = null;
            this._componentC_ImageTileBottom_06_602A36F9 = null;
            this._componentC_ImageTileBottom_06_BC0E7F9A = null;
            this._componentC_ImageTileBottom_06_EE6B918C = null;
            this._componentC_ImageTileBottom_06_E5C7D590 = null;
            this._componentC_ImageTileBottom_06_01F813AC = null;
            this._layouts112L_FlexV_4D1972E3 = null;
            this._layouts1121L_FlexH_A18F28B2 = null;
            this._componentI_DividerH_55E83BB4 = null;
            this._layouts1122L_FlexH_39094C8C = null;
            this._layouts11221L_FlexH_04712893 = null;
            this._componentC_ImageBox_01_7AC4CEA1 = null;
            this._componentC_TextBoxSingleLine_01_C1C8E01A = null;
            this._layouts11222L_FlexH_1C116907 = null;
            this._componentC_ImageBox_01_AF1AB492 = null;
            this._componentC_TextBoxSingleLine_01_A8BA1057 = null;
        }
    }
}
