// The XAML generated halves missing beside their classes: InitializeComponent loads each class's
// .xaml (res/layout) through NUI's loader and binds its named fields.
namespace Tizen.TV.Prism.CH_Manager
{
    public partial class MainCHManager { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class MainPortraitCHManager { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class Component_P_ListV_01_91D8A339 { private void InitializeComponent() => __InitComponentRuntime(); }

    public partial class Main_List2_L_FlexH_CFA77D25 { private void InitializeComponent() => __InitComponentRuntime(); }
}
