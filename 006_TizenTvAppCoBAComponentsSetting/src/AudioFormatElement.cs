/*
 * Shows one audio-format option as a setting element. Its UI JSON comes from ResourceAudioFormat
 * for its UI type and dim state, and the element is dimmed whenever it is built or updated with
 * enable false.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.Core;
    using static Tizen.TV.Service.CoBA.Common.FSLogger;

    internal sealed class AudioFormatElement : SettingAcceleratorElementBase
    {
        private ResourceAudioFormat.UIType uiType;
        private bool flagDim = false;
        public AudioFormatElement(Component parent, ResourceAudioFormat.UIType type, bool enable) : base(parent)
        {
            FSLogger.DebugC("UIType: %s1, enable: %s2", s1: FSLogger.GetEnumName(type), s2: enable? "T" : "F");
            uiType = type;
            flagDim = !enable;
        }

        public override void Update()
        {
            UIJson = ResourceAudioFormat.Data(uiType, flagDim);
            FSLogger.DebugC("UIJson: %s1", s1: UIJson);
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            // Only records the dim state; the JSON picks it up on the next Update call.
            flagDim = !enable;
        }
    }
}
