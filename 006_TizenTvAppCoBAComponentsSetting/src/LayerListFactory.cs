/*
 * Picks which LayerListCreator subclass supplies the component list. In the SDK emulator it
 * returns the emulator creator; otherwise it reads an integer from system info, casts it to
 * LayerType and maps that to a regional creator.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class LayerListFactory
    {
        /// <summary>
        /// Values run from 0 to 4 in the declared order, so a config value of 2 selects Kr and 3
        /// selects Emerging.
        /// </summary>
        private enum LayerType : uint
        {
            Us, Eu, Kr, Emerging, Cn
        }

        public LayerListCreator LayerListCreatorInstance()
        {
            if (FSSystemProperty.IsSdkEmulator)
            {
                return new LayerListCreatorEmulator();
            }

            return LayerListCreatorTvInstance();
        }

        private LayerListCreator LayerListCreatorTvInstance()
        {
            FSLogger.DebugC("TV Layout");
            switch (GetLayerType())
            {
                case LayerType.Us:
                    return new LayerListCreatorUs();
                case LayerType.Eu:
                    return new LayerListCreatorEu();
                case LayerType.Kr:
                    return new LayerListCreatorKr();
                case LayerType.Emerging:
                    return new LayerListCreatorEmerging();
                case LayerType.Cn:
                    return new LayerListCreatorCn();
                // Any integer outside 0 to 4 falls through to the US layout, because the cast in
                // GetLayerType does not check the value.
                default:
                    return new LayerListCreatorUs();
            }
        }

        private LayerType GetLayerType()
        {
            int settingType = system_info.GetCustomInt("com.quavilor/featureconf/eden_quick_setting");
            LayerType layerType = (LayerType)settingType;
            FSLogger.ErrorC("settingType: %d1 /layerType: %s1", settingType, FSLogger.GetEnumName(layerType));
            return layerType;
        }
    }
}
