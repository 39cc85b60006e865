/*
 * Builds a vertical flex layout that shows a guide message and a remote icon. The constructor
 * inflates the XAML components, binds two of them to fields, fills them in, runs a hook that
 * subclasses can override, and then updates the layout. Disposal tears down the XAML only when it
 * is explicit.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.Xaml;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Prism.Source
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Layout_1_3_L_FlexV_B7456B7B : Layout
    {
        TextBox description;
        ImageBox remoteIcon;

        public Layout_1_3_L_FlexV_B7456B7B() : base(LayoutTypes.FlexV){
            InitializeComponent();
            Initialize();
            SetProperties();
            InitializeAppLogic();
            UpdateLayout();
        }

        protected void Initialize()
        {
            description = _componentC_TextBoxMultiLine_01_BAA33559;
            if(description){
                // Every "{0}" in the first resource string is replaced by the second resource
                // string.
                string str1 = Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource.Resources.TV_SID_SOURCE_MIX_CADEC_PRESS_BUTTON_QUAVILOR_REMOTE_PC
                .Replace("{0}", Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource.Resources.COM_SID_DOWN);
                description.Text = str1;
            }
            remoteIcon = _componentsC_ImageBox_01_B892310B;
            if(remoteIcon){
                remoteIcon.ResourceUrl = "/usr/apps/com.quavilor.tv.theme-resource/shared/res/ug-mbr-new/source_icon_hotplug_remote_guide.svg";
            }
        }

        /// <summary>
        /// This runs after Initialize, so overrides can use the bound fields.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
                return;
            // ExitXaml runs only for explicit disposal; other dispose types go straight to the
            // base class.
            if (type == DisposeTypes.Explicit)
            {
                ExitXaml();
            }
            base.Dispose(type);
        }
    }
}
