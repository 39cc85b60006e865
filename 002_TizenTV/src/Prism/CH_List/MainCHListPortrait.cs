/*
 * Builds a portrait root layout from compiled XAML and keeps typed references to its named
 * elements in public fields. The constructor runs a fixed sequence: InitializeComponent, then
 * SetProperties, which reaches into three vertical lists and needs those fields already filled,
 * then the InitializeAppLogic hook, and finally UpdateLayout. __InitComponentRuntime loads the
 * EXaml data and resolves every field by name. On explicit disposal, ExitXaml reverses that work:
 * it removes XAML event hookups, disposes the XAML elements and nulls every field, so the class
 * and its layout stay in step through one shared set of element references.
 */
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;
using System.Runtime.CompilerServices;
using Tizen.Applications;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.CH_List;
using Tizen.TV.Broadcast.TVService;
using Tizen.NUI.EXaml;

namespace Tizen.TV.Prism.CH_List
{
	[XamlFilePath("res/layout/MainCHListPortrait.xaml")]
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class MainCHListPortrait : global::Tizen.TV.FLUX.Component.RootLayout
	{
		/// <summary>
		/// Each element field below is assigned in __InitComponentRuntime by a FindByName lookup
		/// whose string equals the field name, and is reset to null in ExitXaml. Renaming an
		/// element in the layout therefore means changing the field, its lookup string and its
		/// reset line together.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.RootLayout mMainCHListPortrait;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _layout11L_FlexH_1B7462C7;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.VirtualScreenComponent _componentC_VirtualScreen_01_3206C1AC;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _layout12L_FlexH_8DEB263D;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _layout121L_FlexV_DCFE22BD;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_FBB15827;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_99DC4222;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ButtonDropDown _componentC_ButtonDropdown_01_7383BEB0;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ButtonBasicIcon _componentC_ButtonBasicIcon_01_FEC00CF1;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_CB11D79D;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_22BB6DB3;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_E7353998;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_0D843AFD;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ListV _componentP_ListV_01_E13EF389;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_DCC9A52C;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_7549A4E1;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_2A8D22ED;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_2C0F5D8B;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ListV _componentP_ListV_01_FD61CBD6;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_Frame_EC805B3F;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _componentL_FlexH_383448E9;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_76A206D2;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _layout122L_FlexV_B102E3E0;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.Layout _mainList2L_Frame_D2CB315D;
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.FLUX.Component.ListV _componentP_ListV_01_E366801F;
		/// <summary>
		/// Unlike the other three lists, this one is typed as the project's own list component
		/// rather than the library ListV, so code using it gets that subclass's members.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] public global::Tizen.TV.Prism.CH_List.Component_P_ListV_01_AB6B26F1 ListV_2;
		/// <summary>
		/// Holds whatever LoadFromEXamlByRelativePath returns; it is only stored here and cleared
		/// in ExitXaml.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")] private object eXamlData;
		
		/// <summary>
		/// The three arguments go straight to the RootLayout base constructor before any of the
		/// steps below run.
		/// </summary>
		public MainCHListPortrait (Tizen.NUI.Layer parent, Tizen.TV.FLUX.Component.LayoutTypes type, bool enableDefaultBackground) : base (parent, type, enableDefaultBackground)
	    {
		        InitializeComponent();
		// Must follow InitializeComponent, because SetProperties dereferences the list fields
		// without a null check on the fields themselves.
		SetProperties();
		// Runs after the lists are adjusted and before UpdateLayout, so an override sees filled
		// fields and its changes are included in the layout pass.
		InitializeAppLogic();
		UpdateLayout();
	    }
	    
	    /// <summary>
	    /// Empty extension point called from the constructor. In C#, an override runs before the
	    /// derived class's own constructor body, so it cannot rely on state that constructor sets.
	    /// </summary>
	    protected virtual void InitializeAppLogic()
	    {
	    }
	    
	    
		
		/// <summary>
		/// Applies the same two layout settings to the inner "RootLayout" element of each of the
		/// three library ListV fields. The list held in ListV_2 is not touched.
		/// </summary>
		private void SetProperties()
		{ 
			// The `as` cast yields null when the element is absent or is not a Layout, and the
			// null check then skips that list instead of throwing.
			Layout e = _componentP_ListV_01_E13EF389.GetElement("RootLayout") as Layout;
			if (e != null)
			{
				// Center alignment plus Rearrange On is the pair set on every list here; changing
				// one list alone would make the three lists lay out differently.
				e.LayoutParam.Align = Aligns.Center;
				e.LayoutParam.Rearrange = RearrangeRules.On;
			}
			Layout r = _componentP_ListV_01_FD61CBD6.GetElement("RootLayout") as Layout;
			if (r != null)
			{
				r.LayoutParam.Align = Aligns.Center;
				r.LayoutParam.Rearrange = RearrangeRules.On;
			}
			Layout s = _componentP_ListV_01_E366801F.GetElement("RootLayout") as Layout;
			if (s != null)
			{
				s.LayoutParam.Align = Aligns.Center;
				s.LayoutParam.Rearrange = RearrangeRules.On;
			}
		}
		
		/// <summary>
		/// Called with Explicit when Dispose() is invoked directly and with Implicit on the
		/// finalizer path; only the explicit case tears down the XAML tree before the base class
		/// finishes.
		/// </summary>
		protected override void Dispose(Tizen.NUI.DisposeTypes type)
		{
			// Makes repeated disposal a no-op, so ExitXaml and the base teardown run at most once
			// per instance.
			if (Disposed)
			{
				return;
			}

			// Release your own managed resources here.
			if (type == DisposeTypes.Explicit)
			{
				// Skipped on the implicit path, where other managed objects may already have been
				// finalized and touching the element tree is not reliable.
				ExitXaml();
			}
			base.Dispose(type);
		}
		
		/// <summary>
		/// Its null result is the relative path handed to LoadFromEXamlByRelativePath in
		/// __InitComponentRuntime.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		string GetEXamlPath()
		{
			return null;
		}
		
        /// <summary>
        /// Holder whose Call is invoked by RemoveEventsInXaml; in the code here Call has an empty
        /// body.
        /// </summary>
        private class ___Type___For___RemoveEvent___ 
        {
            public void Call() 
            {
            }
        }

        /// <summary>
        /// Stays null unless something assigns it; RemoveEventsInXaml checks it before use.
        /// </summary>
        private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
            // With the holder unset, no removal call is made and the method returns without
            // effect.
            if(___Info_Of_RemoveEvent___ != null)
            {
               ___Info_Of_RemoveEvent___.Call();
            }
        }
        
        /// <summary>
        /// Tears down in a set order: event hookups first, while the elements still exist, then the
        /// elements themselves, then the references. It is internal, so code in the same assembly
        /// can call it directly as well as through Dispose.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            RemoveEventsInXaml();
            // Disposes the element tree built from the EXaml data for this instance; the field
            // resets that follow only drop references.
            global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
		    // Clearing every field lets the disposed views be collected, and any later access
		    // fails with a null reference instead of reaching a disposed object.
		    eXamlData = null;
		    mMainCHListPortrait = null;
		    _layout11L_FlexH_1B7462C7 = null;
		    _componentC_VirtualScreen_01_3206C1AC = null;
		    _layout12L_FlexH_8DEB263D = null;
		    _layout121L_FlexV_DCFE22BD = null;
		    _componentL_Frame_FBB15827 = null;
		    _componentL_FlexH_99DC4222 = null;
		    _componentC_ButtonDropdown_01_7383BEB0 = null;
		    _componentC_ButtonBasicIcon_01_FEC00CF1 = null;
		    _componentL_Frame_CB11D79D = null;
		    _componentL_FlexH_22BB6DB3 = null;
		    _componentC_TextBoxSingleLine_01_E7353998 = null;
		    _componentL_Frame_0D843AFD = null;
		    _componentP_ListV_01_E13EF389 = null;
		    _componentL_Frame_DCC9A52C = null;
		    _componentL_FlexH_7549A4E1 = null;
		    _componentC_TextBoxSingleLine_01_2A8D22ED = null;
		    _componentL_Frame_2C0F5D8B = null;
		    _componentP_ListV_01_FD61CBD6 = null;
		    _componentL_Frame_EC805B3F = null;
		    _componentL_FlexH_383448E9 = null;
		    _componentC_ButtonBasicText_01_76A206D2 = null;
		    _layout122L_FlexV_B102E3E0 = null;
		    _mainList2L_Frame_D2CB315D = null;
		    _componentP_ListV_01_E366801F = null;
		    ListV_2 = null;
        }

        /// <summary>
        /// Loads the layout into this instance, then resolves each named element into its field.
        /// Every lookup depends on the load having already populated the tree.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // The generic argument names this class as the type whose EXaml is loaded, and `this`
            // is the object the loaded elements attach to.
            eXamlData = Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_List.MainCHListPortrait>(this, GetEXamlPath());
            // The root element is looked up by name like any child, so mMainCHListPortrait refers
            // to the root element from the layout.
            mMainCHListPortrait = this.FindByName<global::Tizen.TV.FLUX.Component.RootLayout>("mMainCHListPortrait");
            _layout11L_FlexH_1B7462C7 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layout11L_FlexH_1B7462C7");
            _componentC_VirtualScreen_01_3206C1AC = this.FindByName<global::Tizen.TV.FLUX.Component.VirtualScreenComponent>("_componentC_VirtualScreen_01_3206C1AC");
            _layout12L_FlexH_8DEB263D = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layout12L_FlexH_8DEB263D");
            _layout121L_FlexV_DCFE22BD = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layout121L_FlexV_DCFE22BD");
            _componentL_Frame_FBB15827 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_FBB15827");
            _componentL_FlexH_99DC4222 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_99DC4222");
            _componentC_ButtonDropdown_01_7383BEB0 = this.FindByName<global::Tizen.TV.FLUX.Component.ButtonDropDown>("_componentC_ButtonDropdown_01_7383BEB0");
            _componentC_ButtonBasicIcon_01_FEC00CF1 = this.FindByName<global::Tizen.TV.FLUX.Component.ButtonBasicIcon>("_componentC_ButtonBasicIcon_01_FEC00CF1");
            _componentL_Frame_CB11D79D = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_CB11D79D");
            _componentL_FlexH_22BB6DB3 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_22BB6DB3");
            _componentC_TextBoxSingleLine_01_E7353998 = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_E7353998");
            _componentL_Frame_0D843AFD = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_0D843AFD");
            _componentP_ListV_01_E13EF389 = this.FindByName<global::Tizen.TV.FLUX.Component.ListV>("_componentP_ListV_01_E13EF389");
            _componentL_Frame_DCC9A52C = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_DCC9A52C");
            _componentL_FlexH_7549A4E1 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_7549A4E1");
            _componentC_TextBoxSingleLine_01_2A8D22ED = this.FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_2A8D22ED");
            _componentL_Frame_2C0F5D8B = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_2C0F5D8B");
            _componentP_ListV_01_FD61CBD6 = this.FindByName<global::Tizen.TV.FLUX.Component.ListV>("_componentP_ListV_01_FD61CBD6");
            _componentL_Frame_EC805B3F = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_EC805B3F");
            _componentL_FlexH_383448E9 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_383448E9");
            _componentC_ButtonBasicText_01_76A206D2 = this.FindByName<global::Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_76A206D2");
            _layout122L_FlexV_B102E3E0 = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_layout122L_FlexV_B102E3E0");
            _mainList2L_Frame_D2CB315D = this.FindByName<global::Tizen.TV.FLUX.Component.Layout>("_mainList2L_Frame_D2CB315D");
            _componentP_ListV_01_E366801F = this.FindByName<global::Tizen.TV.FLUX.Component.ListV>("_componentP_ListV_01_E366801F");
            // The last lookup uses the project's own list type, so the element named "ListV_2"
            // must be of that type in the layout.
            ListV_2 = this.FindByName<global::Tizen.TV.Prism.CH_List.Component_P_ListV_01_AB6B26F1>("ListV_2");
         }
	}
}
