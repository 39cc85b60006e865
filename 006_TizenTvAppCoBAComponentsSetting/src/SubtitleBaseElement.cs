/*
 * Provides an abstract subtitle accelerator element whose menu starts with exactly one
 * SubtitleMenuItem, built in the constructor from the given enable flag. Update only defers to the
 * base element, so subclasses set UIJson before calling it.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    abstract class SubtitleBaseElement : SettingAcceleratorElementBase
    {
        public SubtitleBaseElement(Entity parent, bool enable) : base(parent)
        {
            Menu = new List<MenuItem>();
            Menu.Add(new SubtitleMenuItem(this, enable));
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
