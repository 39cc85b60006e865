// The XAML generated halves missing beside their classes: InitializeComponent loads each class's
// .xaml (res/layout) through NUI's loader and binds its named fields.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;

namespace Tizen.TV.Prism.CH_List
{
    public partial class MainCHList { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class MainCHListPortrait { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class Component_P_ListV_01_11C5F317 { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class Component_P_ListV_01_AB6B26F1 { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class Add_channels_L_FlexV_5F52E707 { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class Add_channels_L_FlexV_F5C011A8 { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class no_channel_L_FlexV_681B901D
    {
        private void InitializeComponent() => this.LoadFromXaml(typeof(no_channel_L_FlexV_681B901D));

        internal void ExitXaml() => this.DisposeXamlElements();
    }

    public partial class no_channel_L_FlexV_7714C5F6
    {
        private void InitializeComponent() => this.LoadFromXaml(typeof(no_channel_L_FlexV_7714C5F6));

        internal void ExitXaml() => this.DisposeXamlElements();
    }

    public partial class MainNumberkeyCHList
    {
        private void InitializeComponent() => this.LoadFromXaml(typeof(MainNumberkeyCHList));

        internal void ExitXaml() => this.DisposeXamlElements();
    }
}
