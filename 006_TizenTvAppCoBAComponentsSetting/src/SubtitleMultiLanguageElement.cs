/*
 * Renders one subtitle track as a multi-language subtitle element. Its name and mode are passed to
 * ResourceSubtitle as input data, and the resulting UI JSON is dimmed while the element is
 * disabled. UpdateEnable only changes the dim flag, so the new state appears on the next Update.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    sealed class SubtitleMultiLanguageElement : SubtitleBaseElement
    {
        bool flagDim = false;
        public struct SubtitleElementData
        {
            public int index;
            public int languageCode;
            public string subtitleName;
            public int subtitleMode;
        }
        public SubtitleMultiLanguageElement.SubtitleElementData elementData;

        public SubtitleMultiLanguageElement(Component parent, SubtitleMultiLanguageElement.SubtitleElementData subtitleElementData, bool enable) : base(parent, enable)
        {
            elementData = subtitleElementData;
            flagDim = !enable;
        }
        public override void Update()
        {
            base.UIJson = this.UIData(elementData);
            base.Update();
        }

        string UIData(SubtitleMultiLanguageElement.SubtitleElementData subtitleElementData)
        {
            ResourceSubtitle.InputData inputData = new ResourceSubtitle.InputData();
            inputData.subtitleName = elementData.subtitleName;
            // Only a mode of exactly 1 sets subtitleHohMode; 0, 2 or any other value leaves it
            // false.
            inputData.subtitleHohMode = elementData.subtitleMode == 1;
            return ResourceSubtitle.Data(ResourceSubtitle.UIType.MultiLanguage, inputData, flagDim);
        }

        public override void UpdateEnable(bool enable)
        {
            flagDim = !enable;
        }
    }
}
