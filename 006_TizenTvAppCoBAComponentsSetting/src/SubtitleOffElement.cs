/*
 * Renders the subtitle-off choice with UI JSON from ResourceSubtitle, dimmed while disabled.
 * UpdateEnable changes only the dim flag, which takes effect on the next Update.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    sealed class SubtitleOffElement : SubtitleBaseElement
    {
        bool flagDim = false;
        public SubtitleOffElement(Component parent, bool enable) : base(parent, enable)
        {
            flagDim = !enable;
        }

        public override void Update()
        {
            base.UIJson = ResourceSubtitle.Data(ResourceSubtitle.UIType.Off, flagDim);
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            flagDim = !enable;
        }
    }
}
