/*
 * Defines three template presets that each lay out named areas as a tree of layouts. Each area's
 * role name is mapped in ElementName to a path-like key such as 1-2, and CreateLayout builds the
 * layout for that key, which then gets its resize policies, unit sizes and alignment.
 * Shared-height areas carry a Weight: BigImage1 and BigImage2 both pair weights 3 and 7. BigImage1
 * starts with its top and buttons areas hidden. Details1 nests its hat and top areas under a
 * fixed-height hat-top row.
 */
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// BigImage1 Preset.
    /// <para>Hidden areas are top, buttons.</para>
    /// </summary>
    public class BigImage1Preset : TemplatePresetBase
    {
        /// <summary>
        /// Keys under the root key 1, numbered in the order top, neck, body, buttons.
        /// </summary>
        const string TopTreeNode = "1-1";
        const string NeckTreeNode = "1-2";
        const string BodyTreeNode = "1-3";
        const string ButtonsTreeNode = "1-4";

        public BigImage1Preset()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Each area first records its key under its role name, then builds the layout for that
            // key. The same pair of steps repeats for every area below.
            ElementName[TopName] = TopTreeNode;
            Layout absTop = CreateLayout(TopTreeNode, LayoutTypes.FlexV);
            absTop.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absTop.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            absTop.LayoutParam.Align = Aligns.Center;
            // Top starts hidden, as the summary states, and its Wrap height follows its content.
            absTop.Hide();

            ElementName[NeckName] = NeckTreeNode;
            Layout absNeck = CreateLayout(NeckTreeNode, LayoutTypes.FlexV);
            absNeck.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absNeck.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared; // shared math
            // Weight 3 pairs with the body's 7 as the two Shared-height areas. The neck's maximum
            // of 240 by 60 units bounds whatever share it is given.
            absNeck.LayoutParam.Weight = 3;
            absNeck.MaximumUnitSize = new UnitSize(240, 60);
            absNeck.LayoutParam.Align = Aligns.Center;

            ElementName[BodyName] = BodyTreeNode;
            Layout absBody = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            absBody.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absBody.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared; // shared math
            absBody.LayoutParam.Weight = 7;
            absBody.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            Layout absButtons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            absButtons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absButtons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            // Buttons keep a fixed Reserved height of 17 units and, like the top area, start
            // hidden.
            absButtons.UnitSizeHeight = 17;
            absButtons.LayoutParam.Align = Aligns.Center;
            absButtons.Hide();
        }
    }

    /// <summary>
    /// BigImage2 Preset.
    /// </summary>
    public class BigImage2Preset : TemplatePresetBase
    {
        /// <summary>
        /// Only body and foot exist in this preset, keyed 1-1 and 1-2.
        /// </summary>
        const string BodyTreeNode = "1-1";
        const string FootTreeNode = "1-2";

        public BigImage2Preset()
        {
            Initialize();
        }

        private void Initialize()
        {
            ElementName[BodyName] = BodyTreeNode;
            Layout absBody = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            absBody.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absBody.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared; // shared math
            absBody.LayoutParam.Weight = 7;
            absBody.LayoutParam.Align = Aligns.Center;

            ElementName[FootName] = FootTreeNode;
            Layout absFoot = CreateLayout(FootTreeNode, LayoutTypes.FlexV);
            absFoot.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absFoot.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared; // shared math
            // Same 7 and 3 weights as BigImage1's body and neck, but here the smaller weight goes
            // to the foot.
            absFoot.LayoutParam.Weight = 3;
            absFoot.LayoutParam.Align = Aligns.Center;
        }
    }

    /// <summary>
    /// Details1Preset.
    /// </summary>
    public class Details1Preset : TemplatePresetBase
    {
        /// <summary>
        /// Hat and top keys extend the hat-top row's key 1-1, placing them in that row. Buttons and
        /// body follow as 1-2 and 1-3, so here buttons come before body, unlike BigImage1.
        /// </summary>
        const string HatTopAreaTreeNode = "1-1";
        const string HatTreeNode = "1-1-1";
        const string TopTreeNode = "1-1-2";
        const string ButtonsTreeNode = "1-2";
        const string BodyTreeNode = "1-3";


        public Details1Preset()
        {
            Initialize();
        }

        private void Initialize()
        {
            ElementName[HatTopAreaName] = HatTopAreaTreeNode;
            Layout absHatTopArea = CreateLayout(HatTopAreaTreeNode, LayoutTypes.FlexH);
            // The row's Reserved height of 48 units matches the 48-unit starting and maximum
            // height of both the hat and the top inside it.
            absHatTopArea.UnitSizeHeight = 48;
            absHatTopArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absHatTopArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            absHatTopArea.LayoutParam.Align = Aligns.Center;

            ElementName[HatName] = HatTreeNode;
            Layout absHat = CreateLayout(HatTreeNode, LayoutTypes.FlexV);
            absHat.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            absHat.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            absHat.UnitSizeWidth = 79;
            absHat.UnitSizeHeight = 48;
            // Width starts at its 79-unit minimum and may grow to 119, while height may range from
            // 1 to 48.
            absHat.MinimumUnitSize = new UnitSize(79, 1);
            absHat.MaximumUnitSize = new UnitSize(119, 48);
            absHat.LayoutParam.Align = Aligns.Center;

            ElementName[TopName] = TopTreeNode;
            Layout absTop = CreateLayout(TopTreeNode, LayoutTypes.FlexV);
            // Width starts at its 139-unit maximum and may only shrink, down to 49. With the hat
            // at 79, the two start at 218 units together.
            absTop.UnitSizeWidth = 139;
            absTop.UnitSizeHeight = 48;
            absTop.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            absTop.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            absTop.MinimumUnitSize = new UnitSize(49, 1);
            absTop.MaximumUnitSize = new UnitSize(139, 48);
            absTop.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            Layout absButtons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            absButtons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            absButtons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            absButtons.LayoutParam.Align = Aligns.Center;
            // Buttons get a Reserved 15-unit height, two units less than BigImage1's 17.
            absButtons.UnitSizeHeight = 15;

            ElementName[BodyName] = BodyTreeNode;
            Layout absBody = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            absBody.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // The body is the only Shared-height area in this preset and has no Weight set.
            absBody.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared; // shared math
            absBody.LayoutParam.Align = Aligns.Center;
        }
    }
}
