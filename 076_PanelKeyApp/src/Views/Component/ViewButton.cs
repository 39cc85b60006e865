/*
 * Builds a focusable tile button from the C_ImageTileBottom_06 template, identified by BtnName,
 * showing an 8x8 icon and one main text line. Each template element is looked up by name and
 * adjusted only if found, so a missing icon or text element leaves that part untouched.
 */
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using PanelKeyAppTextResource;

namespace PanelKeyApp.Views.Component
{
    internal class ViewButton : ImageTileBottom
    {
        public ViewButton(string BtnName, string iconPath, string textContent, int textWidth, int textHeight) : base("C_ImageTileBottom_06")
        {
            Name = BtnName;
            Focusable = true;
            VisibleMainInfoOnFocusedStateOnly = false;

            ImageTileBasic imageTileBasic = GetElement("AdditionalInfo2") as ImageTileBasic;
            if (imageTileBasic != null)
            {
                imageTileBasic.UnitSize = new UnitSize(8, 8);
                imageTileBasic.MainImageResourceURL = iconPath;
                // Every button except the power button gets the CP_Info1100 overlay color on its
                // icon; the power icon keeps its own colors.
                if (Name != ComDef.POWER_BTN)
                {
                    ImageBox background = imageTileBasic.GetElement("MainImage") as ImageBox;
                    if (background != null)
                    {
                        background.UseOverlayColor = true;
                        background.ThemeOverlayColorPreset = "CP_Info1100";
                    }
                }
            }
            MainText = textContent;
            TextTileDoubleLine textTile = GetElement("TextTile") as TextTileDoubleLine;
            if (textTile != null)
            {
                textTile.UnitSize = new UnitSize(textWidth, textHeight);
                TextBox mainText = textTile.GetElement("MainText") as TextBox;
                if (mainText != null)
                {
                    mainText.PointSize = Constant.T20;
                }
                // Only MainText is used, so the subtitle row is hidden.
                textTile.GetElement("SubTextLayout").Hide();
            }
        }
    }

}
