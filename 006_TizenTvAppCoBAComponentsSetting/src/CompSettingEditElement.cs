/*
 * Provides a settings accelerator element whose UI JSON is reloaded from ResourceEdit.Data each
 * time Update runs, before the base update.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public class CompSettingEditElement : SettingAcceleratorElementBase
    {
        public CompSettingEditElement(Entity parent, string json = null)
            : base(parent)
        {
        }

        public override void Update()
        {
            UIJson = ResourceEdit.Data();
            base.Update();
        }
    }
}
