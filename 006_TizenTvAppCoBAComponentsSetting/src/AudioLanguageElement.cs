/*
 * Holds one audio language's data and turns it into UI JSON. The constructor keeps the caller's
 * data object and folds the enable flag into its dim flag. Update copies the display fields into a
 * ResourceAudioLang input, builds UIJson from it and the dim flag, then calls the base Update.
 */
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// One audio language of the audio-language tile: its language, descriptor and format, dimmed when it
    /// can't be chosen.
    /// </summary>
    public class AudioLanguageElement : SettingAcceleratorElementBase
    {
        public class AudioLanguageElementData
        {
            public int index;
            public LanguageCode languageCode;
            public string languageName;
            public string descriptor;
            public string formatName;
            public bool flagDim;
        }

        private readonly AudioLanguageElementData elementData;

        public AudioLanguageElement(Entity parent, AudioLanguageElementData data, bool enable) : base(parent)
        {
            elementData = data;
            // Dim stays set if the data already asked for it, and a disabled element is dimmed
            // too. This writes to the object the caller passed in, so the caller's reference sees
            // the change.
            elementData.flagDim = elementData.flagDim || !enable;
        }

        public AudioLanguageElementData ElementData()
        {
            return elementData;
        }

        public override void Update()
        {
            ResourceAudioLang.InputData inputData = new ResourceAudioLang.InputData();
            inputData.languageName = elementData.languageName;
            inputData.descriptor = elementData.descriptor;
            inputData.formatName = elementData.formatName;
            inputData.languageIndex = elementData.index;
            UIJson = ResourceAudioLang.Data(inputData, elementData.flagDim);
            base.Update();
        }
    }
}
