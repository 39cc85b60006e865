/*
 * Element for the more entry; each Update sets UIJson from ResourceMore and then runs the base
 * update.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class MoreElement : SettingAcceleratorElementBase
    {
        public MoreElement(Entity parent)
            : base(parent)
        {
        }

        public override void Update()
        {
            UIJson = ResourceMore.Data();
            base.Update();
        }
    }
}
