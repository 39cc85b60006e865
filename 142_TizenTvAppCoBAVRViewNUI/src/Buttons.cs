/*
 * Helper methods that build keypad controls: each one makes a spacer layout, a vertical divider or
 * a CustomButton, sizes it in units, adds it to the given parent and returns it for further setup.
 * Divider width and the portrait blank decision read static state from ViewTypes, KeyPadCheck and
 * model checks, so that state must be set before these methods run.
 */
using System;
using Tizen.NUI;
using Tizen.TV.Security.CA;
using Tizen.TV.FLUX;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.FLUX.Component;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class Buttons
    {
        protected Layout CreateBlankRect(Layout parent, int width, int height)
        {
            Layout childRegion = new Layout();
            childRegion.UnitSize = new UnitSize(width, height);
            parent.Add(childRegion);
            return childRegion;
        }

        protected Divider createLineRect(Layout parent, int width, int height)
        {
            // In portrait mode the divider is narrowed with integer division, so a width of 10
            // becomes 3; in landscape the width is used as given.
            if (!KeyPadCheck.IsLandScapeMode)
            {
                width = width / 3;
            }
            Divider div = new Divider("DividerV");
            div.UnitSize = new UnitSize(width, height);
            parent.Add(div);
            return div;
        }


        protected CustomButton createIconButton(Layout parent, string type, string planePreset, string iconPreset, string name, int width, int height, string iconPath, float focusScale = 1.3f, float scale = 1.0f, int imageWidth = 8, int imageHeight = 8)
        {
            // Text width, height and size are passed as zero because an icon button shows no
            // label, and scale stretches only the plate's X axis.
            CustomButton button = new CustomButton(type, CustomButton.Align.Vertical, imageWidth, imageHeight, 0, 0, 0, focusScale, CustomButton.TextAlign.Mid, false) { Name = name, UnitSize = new UnitSize(width, height), UIPlateScale = new Vector3(scale, 1.0f, 1.0f), Style = CustomButton.Styles.ICON, IconURL = iconPath, IconPreset = iconPreset, PlatePreset = planePreset };

            // A name equal to one of the four colour button constants keeps its plate. Any other
            // name containing RED, BLUE, YELLOW or GREEN (case-sensitive) gets an empty plate
            // image set, and a null name throws here.
            if (name != ResourceDef.BtnCColorBlue && name != ResourceDef.BtnCColorGreen && name != ResourceDef.BtnCColorRed && name != ResourceDef.BtnCColorYellow)
            {
                if (name.Contains("RED") || name.Contains("BLUE") || name.Contains("YELLOW") || name.Contains("GREEN"))
                {
                    button.PlateImageSet = "";
                }
            }

            parent.Add(button);
            return button;
        }

        protected CustomButton createIconTextButton(Layout parent, string type, string planePreset, string iconPreset, string name, int width, int height, string title, string iconPath, int text_width, int text_height, int text_size, float focusScale, float scale = 1.0f, int imageWidth = 8, int imageHeight = 8, CustomButton.TextAlign textAlign = CustomButton.TextAlign.Mid)
        {
            // Unlike createIconButton, this passes the text box size, font size and alignment
            // through and never changes the plate image set.
            CustomButton button = new CustomButton(type, CustomButton.Align.Vertical, imageWidth, imageHeight, text_width, text_height, text_size, focusScale, textAlign, false) { Name = name, UnitSize = new UnitSize(width, height), UIPlateScale = new Vector3(scale, 1.0f, 1.0f), Style = CustomButton.Styles.ICONTEXT, Text = title, IconURL = iconPath, IconPreset = iconPreset, PlatePreset = planePreset };
            parent.Add(button);
            return button;
        }


        protected bool IsCreateBlankInPortrait()
        {
            CommLogger.Error("IsCreateBlankInPortrait");

            // A blank is only considered for the option view, and every other view returns false
            // at once.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
            {
                return false;
            }

            // Any pad type other than the TV key layout gets a blank, while the TV key layout
            // depends on the model checks below.
            if (ViewTypes.realPadType != ResourceDef.LayoutTvKey)
            {
                return true;
            }

            if (CheckApi.isSupportEuropeanModel || TVProductCheck.HasSeparatedColorKey())
            {
                return true;
            }

            CommLogger.Error("IsCreateBlankInPortrait End");
            return false;
        }
    }
}
