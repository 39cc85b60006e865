/*
 * Base preset for image tiles: it holds the image, the main text tile and an additional area, and
 * builds parts on demand. The check box and info tray appear on first read of their properties, go
 * into the element named AdditionalArea, and take their tree index from ElementName.
 * CreateTextTile picks a single, double or triple line text tile from the preset name, while
 * CreateAdditionalInfoElement adds slots 2 to 4 to AdditionalArea once each. Destroy runs the base
 * cleanup, then drops the component references.
 */
using System;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class ImageTilePreset : PresetBase
    {
        internal Extents Padding { get; set; } = new Extents(1, 1, 1, 1);

        // Layout : RootLayout
        internal Layout RootLayout = null;
        internal ImageBox MainImage = null;
        internal TextTileBase MainInfo = null;
        internal Layout AdditionalArea = null;
        /// <summary>
        /// Size given to the check box when the CheckBox property first builds it.
        /// </summary>
        internal UnitSize CheckBoxUnitSize { get; set; } = new UnitSize(5, 5);
        internal ComponentBase AdditionalInfo2 = null;
        /// <summary>
        /// Height in units of the info tray made by the InfoTray property.
        /// </summary>
        internal int AdditionalInfo1UnitHeight = 4;
        internal UnitSize AdditionalInfo2DefaultUnitSize { get; set; } = new UnitSize(15, 15);
        internal ComponentBase AdditionalInfo3 = null;
        internal int AdditionalInfo3UnitHeight = 5;
        internal ComponentBase AdditionalInfo4 = null;
        internal int AdditionalInfo4UnitHeight = 5;
        /// <summary>
        /// Keys used to look up tree indices in ElementName and, for the area, the element itself.
        /// </summary>
        internal string CHECKBOX = "CheckBox";
        internal string INFOTRAY = "InfoTray";
        internal string ADDITIONALAREA = "AdditionalArea";
        /// <summary>
        /// Item alignment given to slots 3 and 4 when they are created.
        /// </summary>
        internal Aligns AdditionalInfo3ItemAlign = Aligns.BottomLeft;
        internal Aligns AdditionalInfo4ItemAlign = Aligns.BottomRight;
        private CheckBox checkBox = null;
        private InfoTray infoTray = null;

        public ImageTilePreset()
        {
            ThemeBackgroundColorPreset = "CP_Plane220";
        }

        /// <summary>
        /// Only stores the new tray in elements under name; it is neither added to a layout nor
        /// registered in the element tree here.
        /// </summary>
        public InfoTray CreateInfoTray(string name, string presetName)
        {
            InfoTray infoTray = new InfoTray(presetName)
            {
                Name = name
            };

            elements[name] = infoTray;

            return infoTray;
        }

        public void UpdateUIPlatePlaneColorForNormalState(string treeName, Color planeColor)
        {
            // If the entry is not a UIPlate the cast gives null and nothing changes.
            UIPlate uiplate = elements[treeName] as UIPlate;
            if (uiplate != null)
            {
                // The same colour goes to the normal, selected and disabled states and their
                // checked versions, so other states keep their own colour.
                uiplate.UpdateStateProperty(StateUtility.Normal, "BackgroundPlaneColor", planeColor);
                uiplate.UpdateStateProperty(StateUtility.Selected, "BackgroundPlaneColor", planeColor);
                uiplate.UpdateStateProperty(StateUtility.Disabled, "BackgroundPlaneColor", planeColor);
                uiplate.UpdateStateProperty(StateUtility.NormalChecked, "BackgroundPlaneColor", planeColor);
                uiplate.UpdateStateProperty(StateUtility.SelectedChecked, "BackgroundPlaneColor", planeColor);
                uiplate.UpdateStateProperty(StateUtility.DisabledChecked, "BackgroundPlaneColor", planeColor);
            }
        }

        /// <summary>
        /// Forwards to CreateCheckBoxInternal and drops the returned box.
        /// </summary>
        public void CreateCheckBox(string name, string presetName = "C_CheckBox_01")
        {
            CreateCheckBoxInternal(name, presetName);
        }

        public TextTileBase CreateTextTile(string treeIndex, string presetName, int height)
        {
            // CreateMainInfo records treeIndex under MainInfo, then the tile is registered at that
            // index as TextTile.
            CreateMainInfo(treeIndex, presetName, height);
            AddToElementTree(treeIndex, this.MainInfo, "TextTile");
            return this.MainInfo;
        }

        /// <summary>
        /// Like CreateInfoTray, stores the box in elements only; it is separate from the lazily
        /// built CheckBox property.
        /// </summary>
        internal CheckBox CreateCheckBoxInternal(string name, string presetName = "C_CheckBox_01")
        {
            CheckBox checkBox = new CheckBox(presetName, false)
            {
                Name = name
            };

            elements[name] = checkBox;

            return checkBox;
        }

        internal override void Destroy()
        {
            base.Destroy();

            this.RootLayout = null;
            MainImage = null;
            MainInfo = null;
            AdditionalArea = null;
            AdditionalInfo2 = null;
            AdditionalInfo3 = null;
            AdditionalInfo4 = null;
            checkBox = null;
            infoTray = null;
        }

        internal CheckBox CheckBox
        {
            get
            {
                // Built once; later reads return the same box.
                if (checkBox == null)
                {
                    checkBox = new CheckBox("C_CheckBox_01", false)
                    {
                        UnitSize = CheckBoxUnitSize,
                        PressedStateEnabled = true
                    };

                    // When no AdditionalArea element exists the box is not parented but is still
                    // registered.
                    GetElement(ADDITIONALAREA)?.Add(checkBox);
                    StateUtility.UpdateDisabledOpacityValue(checkBox, Constant.OPACITY_DIM);

                    AddToElementTree(ElementName[CHECKBOX], checkBox, CHECKBOX);
                }

                return checkBox;
            }
        }

        internal InfoTray InfoTray
        {
            get
            {
                // Built once, with a height of AdditionalInfo1UnitHeight units, 4 by default.
                if (infoTray == null)
                {
                    infoTray = new InfoTray("C_InfoTray_01")
                    {
                        UnitSizeHeight = this.AdditionalInfo1UnitHeight,
                        PressedStateEnabled = true
                    };

                    GetElement(ADDITIONALAREA)?.Add(infoTray);

                    StateUtility.UpdateDisabledOpacityValue(infoTray, Constant.OPACITY_DIM);

                    AddToElementTree(ElementName[INFOTRAY], infoTray, INFOTRAY);
                }

                return infoTray;
            }
        }

        internal void CreateMainInfo(string treeIndex, string presetName, int unitHeight)
        {
            // Checks run in this order and are case-sensitive: for example C_TextTileDoubleLine_01
            // gives a double-line tile. A null name throws from Contains; a name matching none
            // throws ArgumentNullException.
            if (presetName.Contains("SingleLine"))
            {
                this.MainInfo = new TextTileSingleLine(presetName, false);
            }
            else if (presetName.Contains("DoubleLine"))
            {
                this.MainInfo = new TextTileDoubleLine(presetName, false);
            }
            else if (presetName.Contains("TripleLine"))
            {
                this.MainInfo = new TextTileTripleLine(presetName, false);
            }
            else
            {
                throw new System.ArgumentNullException("TextTile is null due to its presetName(" + presetName + ") is illegal!");
            }

            // The tile is sized to unitHeight, its check box hidden, and it neither takes focus
            // nor reacts to tap or touch by itself.
            MainInfo.UnitSizeHeight = unitHeight;
            MainInfo.CheckBoxVisibility = false;
            MainInfo.Focusable = false;
            MainInfo.InputEnabler["Tap"] = false;
            MainInfo.InputEnabler["Touch"] = false;

            // Only the index is recorded here; CreateTextTile does the registration.
            ElementName["MainInfo"] = treeIndex;
        }

        internal ComponentBase CreateAdditionalInfoElement(string eName)
        {
            // A slot is built only while still empty, so an unknown name or a slot already made
            // gives null.
            if (eName == "AdditionalInfo2" && AdditionalInfo2 == null)
            {
                return CreateAdditionalInfo2();
            }
            else if (eName == "AdditionalInfo3" && AdditionalInfo3 == null)
            {
                return CreateAdditionalInfo3();
            }
            else if (eName == "AdditionalInfo4" && AdditionalInfo4 == null)
            {
                return CreateAdditionalInfo4();
            }

            return null;
        }

        /// <summary>
        /// Hook for subclasses, empty here; CreateAdditionalInfo3 calls it first.
        /// </summary>
        internal virtual void CreatePagination()
        {
        }

        private ComponentBase CreateAdditionalInfo2()
        {
            AdditionalInfo2 = new ComponentBase()
            {
                UnitSize = AdditionalInfo2DefaultUnitSize,
            };

            AdditionalInfo2.LayoutParam.ItemAlign = Aligns.Center;
            // AdditionalArea is used without a null check, so it must be set first; the tree index
            // comes from ElementName.
            AdditionalArea.Add(AdditionalInfo2);
            AdditionalArea.UpdateLayout();

            AddToElementTree(ElementName["AdditionalInfo2"], AdditionalInfo2, "AdditionalInfo2");


            return AdditionalInfo2;
        }

        private ComponentBase CreateAdditionalInfo3()
        {
            CreatePagination();
            // An override of CreatePagination may have filled slot 3 already, in which case that
            // element is returned and no new one is made.
            if (this.AdditionalInfo3 != null)
            {
                return AdditionalInfo3;
            }

            AdditionalInfo3 = new ComponentBase()
            {
                UnitSizeHeight = this.AdditionalInfo3UnitHeight
            };

            AdditionalInfo3.LayoutParam.ItemAlign = AdditionalInfo3ItemAlign;
            AdditionalArea.Add(AdditionalInfo3);
            AddToElementTree(ElementName["AdditionalInfo3"], AdditionalInfo3, "AdditionalInfo3");

            return AdditionalInfo3;
        }

        private ComponentBase CreateAdditionalInfo4()
        {
            // Built like slot 3 but with its own height, 5 units by default, and bottom-right
            // alignment by default.
            AdditionalInfo4 = new ComponentBase()
            {
                UnitSizeHeight = this.AdditionalInfo4UnitHeight
            };

            AdditionalInfo4.LayoutParam.ItemAlign = AdditionalInfo4ItemAlign;
            AdditionalArea.Add(AdditionalInfo4);
            AddToElementTree(ElementName["AdditionalInfo4"], AdditionalInfo4, "AdditionalInfo4");

            return AdditionalInfo4;
        }
    }
}
