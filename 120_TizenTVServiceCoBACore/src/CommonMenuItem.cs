/*
 * Base for menu items that, when selected, run the base MenuItem behavior and then report a
 * MenuSelected notification carrying the item to the ComponentObserver singleton; focus changes
 * only defer to the base.
 */
using System.Runtime.CompilerServices;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.DownloadableApplications;

namespace Tizen.TV.Service.CoBA.Core
{
    public abstract class CommonMenuItem : MenuItem
    {
        public override void OnSelected()
        {
            base.OnSelected();
            Singleton<ComponentObserver>.GetInstance().SetNotify(CompNotifyType.MenuSelected, this);
        }
        public override void OnFocused()
        {
            base.OnFocused();
        }
        public override void OnUnfocused()
        {
            base.OnUnfocused();
        }
    }
}
