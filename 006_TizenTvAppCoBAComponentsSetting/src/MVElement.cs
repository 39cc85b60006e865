/*
 * Supplies the single element's UI description from ResourceMV data on each Update, before the
 * base refresh runs.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class MVElement : SettingAcceleratorElementBase
    {

        public MVElement(Entity parent) : base(parent)
		{
		}

        public override void Update()
        {
            base.UIJson = ResourceMV.Data();
            base.Update();
        }
	}
}
