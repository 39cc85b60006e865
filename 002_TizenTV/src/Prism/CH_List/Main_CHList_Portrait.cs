using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Tizen.TV.UIControls.Forms;
using Tizen.TV.FLUX.Component;
using Tizen.TV.NUITvInputDevice;
using Common.HDMIControl;
namespace Tizen.TV.Prism.CH_List
{
    using Tizen.TV.Prism.CH_List.Resource;

}
