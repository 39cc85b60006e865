/*
 * A vertical linear layout shows one source entry: a name text box plus an icon slot shared by a
 * static image and a loading spinner. The constructor builds the components, caches them in fields
 * and refreshes the layout. ShowLoading swaps the image for the spinner. SetIconPath swaps it back
 * after loading the new image. Each public method checks its fields before use, so a missing
 * component turns that step into a no-op.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Com.Quavilor.TV.Wizard.Hotplug.Text;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.Xaml;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Prism.Source
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Component_L_FlexV_D66A8041 : Tizen.TV.FLUX.Component.Layout
    {

        private TextBox sourceName;
        private ImageBox sourceIcon;
        private Loading loadingIcon;
        private Layout sourceLayout;
 /// <summary>
 /// InitializeComponent must run before Initialize, because Initialize reads the component fields
 /// it prepares.
 /// </summary>
 public Component_L_FlexV_D66A8041() : base(Tizen.TV.FLUX.Component.LayoutTypes.LinearVertical)
 {
  InitializeComponent();

  Initialize();
  SetProperties();
  InitializeAppLogic();

  this.UpdateLayout();
 }

        public void Initialize()
        {
            FSLogger.Info("source layout initialize");
            sourceName = _componentC_TextBoxSingleLine_01_CB8E1A9D;
            // The text is emptied here so the label shows nothing until SetSourceName is called.
            if (sourceName)
            {
                sourceName.Text = "";
                FSLogger.Info("source name is not null ");
            }

            sourceIcon = _componentsC_ImageBox_01_B6F3DE79;
            loadingIcon = _loadingC_Loading_01_D4B7AD60;
            sourceLayout = _groupL_Frame_57780AA6;

            // A missing component is only logged; construction still completes.
            if (!sourceIcon || !loadingIcon || !sourceLayout)
            {
                FSLogger.Error("component is null");
            }

        }

        public void ShowLoading()
        {
            if (sourceIcon)
            {
                FSLogger.Info("source Icon ~~~~~");
            }

            // The icon and spinner take turns: this hides the icon and shows the spinner, and
            // SetIconPath reverses it.
            sourceIcon?.Hide();
            if (!sourceIcon)
            {
                FSLogger.Info("source icon null ~~~~ ");
            }
            loadingIcon?.Show();


            this.UpdateLayout();
            FSLogger.Info("ShowLoading");

        }

        public void StopLoading()
        {
            loadingIcon?.Hide();
            this.UpdateLayout();
            FSLogger.Info("StopLoading");
        }

        public void SetSourceName(string sourcename)
        {
            FSLogger.Info("SetSourceName : " + sourcename);
            if (sourceName)
            {
                sourceName.Text = sourcename;
            }
            this.UpdateLayout();
        }

        public string GetSourceName()
        {
            // Returns null when the text box is missing.
            return sourceName?.Text;
        }

        public void SetIconPath(string path)
        {
            FSLogger.Info("IconPath : " + path);
            // The spinner is hidden even if sourceIcon is missing, so setting a path always ends
            // the loading state.
            loadingIcon?.Hide();
            if (sourceIcon)
            {
                sourceIcon.ResourceUrl = path;

                sourceIcon.Show();
                FSLogger.Info("sourceIcon Show");

            }

            this.UpdateLayout();
        }

        #region Default

        protected virtual void InitializeAppLogic()
        {
        }

        private void SetProperties()
        {
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Makes a second Dispose call return at once.
            if (Disposed)
            {
                return;
            }

            // ExitXaml runs only for explicit disposal, not on the implicit path.
            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                //Called by User
                ExitXaml();

            }

            base.Dispose(type);
        }

        #endregion Default
    }
}
