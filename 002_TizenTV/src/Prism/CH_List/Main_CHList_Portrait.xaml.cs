using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Tizen.NUI.Xaml;
using System.Runtime.CompilerServices;
using Tizen.Applications;
using Tizen.TV.Log;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Common.DataEntity;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.UIControls.Forms;
using Tizen.TV.Prism.CH_List.Resource;

namespace Tizen.TV.Prism.CH_List
{
    public partial class MainCHListPortrait
    { 
    }
}
