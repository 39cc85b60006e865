/*
 * Configures a bottom-style image tile whose additional area holds a nested C_ImageTileBasic_03
 * tile and a pagination control instead of a checkbox and info slots. The constructor registers
 * the nested tile at "1-2-1-2-3-1" under a centring parent and reserves names for the pagination
 * parent and AdditionalInfo3. It then builds the two-line text tile at "1-2-2". CreatePagination
 * creates the pagination elements for those reserved names and adds them into the AdditionalArea
 * built by the base constructor. The bottom line is disabled and the background uses a transparent
 * preset.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    public class CImageTileBottom06 : CImageTileBottomBase
    {
        public CImageTileBottom06()
        {
            ThemeBackgroundColorPreset = "CP_Internal_ImageTileTransparentBG";

            // Takes the place of CreateAdditionalInfo2: the same "1-2-1-2-3" key now holds a
            // parent element whose child is a real tile.
            CreateImageTileBasic03("C_ImageTileBasic_03");
            // Only names and keys are reserved here; CreatePagination creates the elements for
            // them.
            AddToElementTree("1-2-1-2-4", null, "PaginationParent");
            AddToElementTree("1-2-1-2-4-1", null, "AdditionalInfo3");
            CreateMainInfo("1-2-2", "C_TextTileDoubleLine_01", 12);
            AddToElementTree("1-2-2", MainInfo, "TextTile"); // Deprecated element name. Apply backward compatibility in AddToElementTree().
            AddToElementTree("1-2-2", MainInfo, "MainInfo");
            MainInfo.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;

            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.ThemeTextColorPreset = "CP_Info1100A";
                mainText.PointSize = Constant.T24;
                mainText.UnitSizeHeight = 5;
            }

            TextBox subText = (MainInfo.GetElement("SubText1") as TextBox);
            if (subText != null)
                subText.ThemeTextColorPreset = "CP_Info180A";

            EnableBottomLine = false;
        }

        private void CreateImageTileBasic03(string presetName)
        {
            CreateAdditionalInfo2Parent();

            // An 18 by 18 unit tile centred in its parent; it takes no focus, and its Touch and
            // Tap inputs are switched off below.
            ImageTileBasic additionalInfo2 = new ImageTileBasic(presetName)
            {
                UnitSizeWidth = 18,
                UnitSizeHeight = 18,
                Focusable = false,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true,

            };
            additionalInfo2.InputEnabler["Touch"] = false;
            additionalInfo2.InputEnabler["Tap"] = false;

            AdditionalInfo2 = additionalInfo2;
            AddToElementTree("1-2-1-2-3-1", AdditionalInfo2, "AdditionalInfo2");
        }

        private void CreateAdditionalInfo2Parent()
        {
            ComponentBase additionalInfo2Parent = new ComponentBase();
            // Fills the additional area in both directions and centres its child, which places the
            // fixed-size nested tile in the middle.
            additionalInfo2Parent.LayoutParam.ItemAlign = Aligns.Center;
            additionalInfo2Parent.WidthResizePolicy = ResizePolicyType.FillToParent;
            additionalInfo2Parent.HeightResizePolicy = ResizePolicyType.FillToParent;
            AddToElementTree("1-2-1-2-3", additionalInfo2Parent, "AdditionalInfo2Parent");
        }

        /// <summary>
        /// Relies on AdditionalArea from the base constructor, and reads the PaginationParent and
        /// AdditionalInfo3 keys back through ElementName from the names the constructor reserved.
        /// </summary>
        internal override void CreatePagination()
        {
            ComponentBase paginationParent = new ComponentBase()
            {
                UnitSizeWidth = 2,
                UnitSizeHeight = 2,
            };
            // A 2 by 2 unit holder aligned to the bottom centre; the pagination inside it is
            // anchored to its bottom centre as well.
            paginationParent.LayoutParam.ItemAlign = Aligns.BottomCenter;
            AdditionalArea.Add(paginationParent);
            AddToElementTree(ElementName["PaginationParent"], paginationParent, "PaginationParent");

            AdditionalInfo3 = new Pagination("C_Pagination_01")
            {
                UnitSizeHeight = 2,
                ParentOrigin = ParentOrigin.BottomCenter,
                PivotPoint = PivotPoint.BottomCenter,
                PositionUsesPivotPoint = true,
            };
            AdditionalInfo3.LayoutParam.ItemAlign = Aligns.BottomCenter;
            paginationParent.Add(AdditionalInfo3);
            AddToElementTree(ElementName["AdditionalInfo3"], AdditionalInfo3, "AdditionalInfo3");
        }

        /// <summary>
        /// The base runs first, so ExecuteIsFocus is the pointing behaviour left on the component.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.PointingBehavior = PointingBehaviorMode.ExecuteIsFocus;
        }
    }
}
