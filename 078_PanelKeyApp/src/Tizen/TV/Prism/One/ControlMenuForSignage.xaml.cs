/*
 * Builds a signage control-menu view on a RootLayout from a compiled XAML layout and exposes the
 * layout's named elements as public fields. At runtime the layout is loaded as EXaml. Each field
 * is then filled by looking up the element with the same name. Construction runs component
 * initialization, property setup, an overridable app-logic hook and a layout update, in that
 * order. An explicit dispose detaches XAML events, disposes the XAML elements and clears each
 * named-element field before the base class finishes disposal.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.Xaml;
using static Tizen.TV.FLUX.Component.ComponentBase;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.One
{
    /// <summary>
    /// ControlMenuForSignage
    /// </summary>
    [XamlFilePath("Views/ControlMenuForSignage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlMenuForSignage : RootLayout
    {
        /// <summary>
        /// Root element of the layout, found under the name mControlMenuForSignage. Like the other
        /// generated fields below, it is set by name lookup in __InitComponentRuntime and reset to
        /// null by ExitXaml, so none of these fields should be read after an explicit dispose.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public RootLayout mControlMenuForSignage;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _panelL_FlexH_78BF955D;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts1L_Frame_165CEE76;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentsC_ImageBox_01_A99FBCB2;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts11L_FlexV_4136CEB6;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts111L_FlexH_47A846D6;
        /// <summary>
        /// This field and the next share a type and differ only in their name suffix; each is
        /// resolved separately by its exact name, so renaming either element in the layout means
        /// changing its lookup string too.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageTileBottom _componentC_ImageTileBottom_06_C9EAE359;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageTileBottom _componentC_ImageTileBottom_06_0515B16B;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts112L_FlexV_C13199A5;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts1121L_FlexH_DA125928;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Divider _itemI_DividerH_Center_F3F43187;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts1122L_FlexH_659A709D;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts11221L_FlexH_EE577151;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentC_ImageBox_01_70945148;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public TextBox _componentC_TextBoxSingleLine_01_71EE2342;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public Layout _layouts11222L_FlexH_F078AB2C;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public ImageBox _componentC_ImageBox_01_C9337BFE;
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public TextBox _componentC_TextBoxSingleLine_01_F570DC22;
        /// <summary>
        /// Object returned by the EXaml loader; it is held from load until ExitXaml sets it to
        /// null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private global::System.Object eXamlData;
		/// <summary>
		/// Holder whose Call runs when XAML events are removed; RemoveEventsInXaml invokes it only
		/// when it is not null.
		/// </summary>
		private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
		/// <summary>
		/// Passes the parent layer, layout type and background flag to RootLayout, then runs setup
		/// in a fixed order so each step sees what the earlier steps produced; UpdateLayout comes
		/// last so it acts on the final state.
		/// </summary>
		public ControlMenuForSignage(Tizen.NUI.Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
		{
	
			InitializeComponent();
			SetProperties();
			InitializeAppLogic();
			UpdateLayout();
		}

		/// <summary>
		/// Hook for subclasses, empty here. It is called from the base constructor, so an override
		/// runs before the subclass constructor body and cannot rely on fields that body assigns.
		/// </summary>
		protected virtual void InitializeAppLogic()
		{
		
		}
		
		/// <summary>
		/// Empty step in the constructor sequence, run after component initialization and before
		/// the app-logic hook.
		/// </summary>
		private void SetProperties()
		{
		}

        /// <summary>
        /// The Disposed check makes repeated calls return at once. XAML teardown happens only for
        /// DisposeTypes.Explicit; for any other type, only the base disposal runs.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }

            base.Dispose(type);
        }
		
		/// <summary>
		/// The returned value is passed unchanged to LoadFromEXamlByRelativePath in
		/// __InitComponentRuntime; here it is null.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private string GetEXamlPath()
		{
			return null;
		}
		
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private void RemoveEventsInXaml()
		{
            // The null-conditional call does nothing while no removal holder is set.
            ___Info_Of_RemoveEvent___?.Call();
        }
		
		/// <summary>
		/// Events are removed and the XAML elements disposed while the fields still point at them.
		/// Only after that are the references cleared, so later code finds null instead of disposed
		/// objects.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml()
		{
			this.RemoveEventsInXaml();
			global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
			// Each named-element field is cleared from here down, in the same order as the lookups
			// in __InitComponentRuntime, which makes a missing pair easy to spot when elements are
			// added.
			eXamlData = null;
			mControlMenuForSignage = null;
			_panelL_FlexH_78BF955D = null;
			_layouts1L_Frame_165CEE76 = null;
			_componentsC_ImageBox_01_A99FBCB2 = null;
			_layouts11L_FlexV_4136CEB6 = null;
			_layouts111L_FlexH_47A846D6 = null;
			_componentC_ImageTileBottom_06_C9EAE359 = null;
			_componentC_ImageTileBottom_06_0515B16B = null;
			_layouts112L_FlexV_C13199A5 = null;
			_layouts1121L_FlexH_DA125928 = null;
			_itemI_DividerH_Center_F3F43187 = null;
			_layouts1122L_FlexH_659A709D = null;
			_layouts11221L_FlexH_EE577151 = null;
			_componentC_ImageBox_01_70945148 = null;
			_componentC_TextBoxSingleLine_01_71EE2342 = null;
			_layouts11222L_FlexH_F078AB2C = null;
			_componentC_ImageBox_01_C9337BFE = null;
			_componentC_TextBoxSingleLine_01_F570DC22 = null;
		}
		
		/// <summary>
		/// Loads the EXaml for this view first, then resolves each named element with FindByName
		/// against that loaded tree. The lookups must follow the load, because they search the name
		/// scope the load fills in.
		/// </summary>
		private void __InitComponentRuntime()
		{
			// GetEXamlPath supplies the relative path argument; the returned object is kept in
			// eXamlData until ExitXaml.
			eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath(this,  GetEXamlPath());
			mControlMenuForSignage = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<RootLayout>(this, "mControlMenuForSignage");
			_panelL_FlexH_78BF955D = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_panelL_FlexH_78BF955D");
			_layouts1L_Frame_165CEE76 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts1L_Frame_165CEE76");
			_componentsC_ImageBox_01_A99FBCB2 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<ImageBox>(this, "_componentsC_ImageBox_01_A99FBCB2");
			_layouts11L_FlexV_4136CEB6 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts11L_FlexV_4136CEB6");
			_layouts111L_FlexH_47A846D6 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts111L_FlexH_47A846D6");
			_componentC_ImageTileBottom_06_C9EAE359 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<ImageTileBottom>(this, "_componentC_ImageTileBottom_06_C9EAE359");
			_componentC_ImageTileBottom_06_0515B16B = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<ImageTileBottom>(this, "_componentC_ImageTileBottom_06_0515B16B");
			_layouts112L_FlexV_C13199A5 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts112L_FlexV_C13199A5");
			_layouts1121L_FlexH_DA125928 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts1121L_FlexH_DA125928");
			_itemI_DividerH_Center_F3F43187 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Divider>(this, "_itemI_DividerH_Center_F3F43187");
			_layouts1122L_FlexH_659A709D = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts1122L_FlexH_659A709D");
			_layouts11221L_FlexH_EE577151 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts11221L_FlexH_EE577151");
			_componentC_ImageBox_01_70945148 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<ImageBox>(this, "_componentC_ImageBox_01_70945148");
			_componentC_TextBoxSingleLine_01_71EE2342 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<TextBox>(this, "_componentC_TextBoxSingleLine_01_71EE2342");
			_layouts11222L_FlexH_F078AB2C = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<Layout>(this, "_layouts11222L_FlexH_F078AB2C");
			_componentC_ImageBox_01_C9337BFE = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<ImageBox>(this, "_componentC_ImageBox_01_C9337BFE");
			_componentC_TextBoxSingleLine_01_F570DC22 = global::Tizen.NUI.Binding.NameScopeExtensions.FindByName<TextBox>(this, "_componentC_TextBoxSingleLine_01_F570DC22");
		}
		
		/// <summary>
		/// Nested type for the removal-event holder; Call has an empty body, so invoking it has no
		/// effect.
		/// </summary>
		private sealed  class ___Type___For___RemoveEvent___
		{
			public void Call()
			{
			}
		}
    }
}
