/*
 * Builds a FLUX loading component in code rather than by parsing markup at runtime. The
 * constructor registers the instance in a new name scope under the field's name, sets a 16x16 unit
 * size and a layout that fills the parent, then runs an overridable app-logic hook and updates the
 * layout. ExitXaml tears this down by running the event-removal holder, disposing the XAML
 * elements and clearing the cached fields. __InitComponentRuntime is a second path that loads from
 * EXaml and then looks the element up by name.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;
#region Addtional
// UIConfig
using Tizen.TV.UIFW.UIConfig;

// Custom
using Tizen.TV.System;
using Tizen.TV.System.Mbr;
using Tizen.TV.FLUX.Effects;

#endregion Addtional 
using Com.Quavilor.TV.Wizard.Hotplug.Text;



namespace Tizen.TV.Prism.Source
{
    [XamlFilePathAttribute("res/layout/loading_C_Loading_01_5DC723A2.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public  class loading_C_Loading_01_5DC723A2 : Loading
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        public global::Tizen.TV.FLUX.Component.Loading mloading_C_Loading_01_5DC723A2;

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private object eXamlData;
        
        // Info of EventHandlers
		private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

        //--------------------------------------------------------------------------------
        //  Constructor
        //--------------------------------------------------------------------------------
        public loading_C_Loading_01_5DC723A2(string param1) : base (param1)
        {
            this.InitializeComponent();
            this.SetProperties();
            // Being virtual and called from this constructor, an override runs before any derived
            // class constructor body.
            this.InitializeAppLogic();
            this.UpdateLayout();            
        }

        //--------------------------------------------------------------------------------
        //  Function
        //--------------------------------------------------------------------------------
        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }



        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void InitializeComponent()
        {
            ___Info_Of_RemoveEvent___ = new ___Type___For___RemoveEvent___();
            var __self = this;
            var mloading_C_Loading_01_5DC723A2 = __self;
            var _parentNameScope = new global::Tizen.NUI.Binding.Internals.NameScope();
            BindableObject.SetIsCreateByXaml(__self, true);
            global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope(__self, _parentNameScope);
            _parentNameScope.RegisterName("mloading_C_Loading_01_5DC723A2", __self);
            if ((object)__self.StyleId == null)
                __self.StyleId = "mloading_C_Loading_01_5DC723A2";
            this.mloading_C_Loading_01_5DC723A2 = __self;
            __self.Name = "loading_C_Loading_01_5DC723A2";
            FLUX.UnitSize __unitsize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("16, 16");
            __self.UnitSize = (global::Tizen.TV.FLUX.UnitSize)__unitsize;
            global::Tizen.TV.FLUX.Component.LayoutItemParam item1 = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
            item1.WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillToParent);
            item1.HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes.FillToParent);
            item1.Weight = 0;
            item1.ExpandWidthToUIArea = (false);
            LayoutParam = item1;
        }       

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private string GetEXamlPath()
        {
            return null;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        private void RemoveEventsInXaml()
        {
			// The null-conditional keeps ExitXaml from throwing if InitializeComponent never ran.
			___Info_Of_RemoveEvent___?.Call();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
        internal void ExitXaml()
        {
            // Events are removed before the elements they were attached to are disposed.
            RemoveEventsInXaml();
#pragma warning disable CS0618 // Type or member is obsolete
            global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
#pragma warning restore CS0618 // Type or member is obsolete
            // Reset Datas
            eXamlData = null;

            // Reset fields
            mloading_C_Loading_01_5DC723A2 = null;
        }

        private void __InitComponentRuntime()
        {
#pragma warning disable CS0618 // Type or member is obsolete
            eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<loading_C_Loading_01_5DC723A2>(this, GetEXamlPath());
#pragma warning restore CS0618 // Type or member is obsolete
            // Here the field is bound to the element found by name, whereas InitializeComponent
            // binds it to this instance.
            this.mloading_C_Loading_01_5DC723A2 = this.FindByName<global::Tizen.TV.FLUX.Component.Loading>("mloading_C_Loading_01_5DC723A2");
        }
               
        private  sealed class ___Type___For___RemoveEvent___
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
