using Tizen.NUI;
using static Tizen.TV.FLUX.Component.Layout;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// CardPresetBase class is the base preset class that created all other 'Card Series UI Preset', prepare some common area in its own UI structure.
    /// </summary>
    public class CardPresetBase : PresetBase
    {
        /// <summary>
        /// Create instance for CardPresetBase.
        /// </summary>
        public CardPresetBase()
        {
            // Every card preset derived from this class gets the frame root and the placeholder
            // plate.
            Initialize();
        }
        private void Initialize()
        {
            ThemeBackgroundColorPreset = "CP_Plane220";

            // 1
            Layout bgLayout = new Layout(LayoutTypes.Frame);
            // Children are centered and not rearranged inside the frame root.
            bgLayout.LayoutParam.Align = Aligns.Center;
            bgLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1", bgLayout, "RootLayout");

            // The placeholder plate goes in at the index and under the name that Card defines, so
            // Card can locate it.
            AddToElementTree(Card.DummyUIPlateIndex, Card.DummyUIPlate, Card.DummyUIPlateName);
        }
    }
}
