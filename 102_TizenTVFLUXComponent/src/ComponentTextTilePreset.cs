/*
 * Builds the element trees of text tile presets: a base tile with a horizontal info row and a
 * vertical main-info column, a single-line variant with a main text and an optional sub text in
 * one row, and a triple-line variant with an image, a main text and two rows of up to five sub
 * texts each. Each element is registered under a dash-separated id path and a name. Slots
 * registered with a null element reserve an id that a lazy getter later fills by looking the name
 * up in ElementName. Base constructors run first, so subclass constructors extend the tree built
 * by Initialize and may replace DefaultUnitSize before SetComponentProperty copies it onto the
 * component.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig.Enums;
using Tizen.TV.UIFW.UIConfig.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Base layout: root frame at id 1 holds InfoArea at 1-2, which holds the selection slot 1-2-1
    /// and MainInfoArea at 1-2-3; subclasses add children under these ids.
    /// </summary>
    public class TextTilePreset : PresetBase
    {
        /// <summary>
        /// Only Start and End are read, as InfoArea's left and right padding (3 units each); they
        /// are copied during construction, so setting Padding afterwards does not change InfoArea.
        /// </summary>
        internal Extents Padding { get; set; } = new Extents(3, 3, 1, 1);
        /// <summary>
        /// Copied onto the component by SetComponentProperty: 49 x 10 units here, replaced with 49
        /// x 20 by the triple-line preset.
        /// </summary>
        internal UnitSize DefaultUnitSize { get; set; } = new UnitSize(49, 10);
        /// <summary>
        /// Height in units of the lazily created ProgressBar.
        /// </summary>
        internal int ProgressBarUnitHeight { get; set; } = 1;
        /// <summary>
        /// Used by the triple-line preset's MainImage, which replaces the default with 9 x 9 and
        /// keeps the 4 x 4 minimum.
        /// </summary>
        internal UnitSize ImageDefaultUnitSize { get; set;} = new UnitSize(7, 7);
        internal UnitSize ImageMinimumUnitSize { get; set; } = new UnitSize(4, 4);
        /// <summary>
        /// Height of the main text row: the single-line MainTextLayout and the triple-line MainText
        /// each take 6 units of the tile's height.
        /// </summary>
        internal int MainTextHeight { get; set; } = 6;
        /// <summary>
        /// Shared size of the CheckBox, Radio and Switch controls.
        /// </summary>
        internal UnitSize CheckBoxUnitSize { get; set; } = new UnitSize(5, 5);
        internal ImageBox MainImage = null;
        internal TextBox MainText = null;
        internal TextBox SubText1 = null;
        internal Layout MainInfoArea = null;
        internal Layout MainTextLayout = null;
        internal Layout InfoArea = null;
        /// <summary>
        /// Names looked up in the element tree; CHECKBOXLAYOUT and PROGRESSBARLAYOUT name
        /// containers built in Initialize, while CHECKBOX and PROGRESSBAR name reserved slots that
        /// the lazy getters fill.
        /// </summary>
        internal string CHECKBOX = "CheckBox";
        internal string CHECKBOXLAYOUT = "CheckBoxLayout";
        internal string PROGRESSBAR = "ProgressBar";
        internal string PROGRESSBARLAYOUT = "ProgressBarLayout";
        /// <summary>
        /// Per-row sub-text settings keyed by an int position; the triple-line preset seeds only
        /// the created-sub-text maps with position 1, and its Destroy clears and nulls all six.
        /// </summary>
        internal Dictionary<int, List<int>> firstLineSubTextWeights;
        internal Dictionary<int, List<HorizontalAlignment>> firstLineSubTextHorizontalAlignments;
        internal Dictionary<int, TextBox> firstLineCreatedSubTexts;
        internal Dictionary<int, List<int>> secondLineSubTextWeights;
        internal Dictionary<int, List<HorizontalAlignment>> secondLineSubTextHorizontalAlignments;
        internal Dictionary<int, TextBox> secondLineCreatedSubTexts;
        /// <summary>
        /// Backing fields for the lazy getters below; null until first read and reset by Destroy.
        /// </summary>
        private ProgressBar progressBar = null;
        private CheckBox checkBox = null;
        private Radio radio = null;
        private Switch switchButton = null;
        private Component componentArea = null;

        public TextTilePreset()
        {
            this.Initialize();
        }

        /// <summary>
        /// A tile is made at its preset's default size; a preset that fixes its own size sets it after this.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            // Runs after the base so that DefaultUnitSize is applied on top of whatever the base
            // sets.
            base.SetComponentProperty(component);
            component.UnitSize = DefaultUnitSize;
        }

        /// <summary>
        /// Runs the base teardown first, then drops this class's references to its elements and
        /// lazily created controls.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            MainImage = null;
            MainText = null;
            SubText1 = null;
            MainInfoArea = null;
            MainTextLayout = null;
            InfoArea = null;
            progressBar = null;
            checkBox = null;
            radio = null;
            switchButton = null;
            componentArea = null;
        }

        /// <summary>
        /// Re-aligns text for a UI direction, calling each hook only when its text box exists, so
        /// overrides may assume the text box is non-null.
        /// </summary>
        internal virtual void UpdateTextAlign(UIDirection uiDirection)
        {
            if (MainText != null)
            {
                UpdateMainText(uiDirection);
            }
            if (SubText1 != null)
            {
                UpdateSubText1(uiDirection);
            }
        }

        /// <summary>
        /// Empty hook; a preset that does not override it leaves MainText alignment as created.
        /// </summary>
        internal virtual void UpdateMainText(UIDirection uiDirection)
        {
        }

        internal virtual void UpdateSubText1(UIDirection uiDirection)
        {
        }

        /// <summary>
        /// Called by the triple-line preset's UpdateTextAlign for its optional sub texts; empty
        /// here.
        /// </summary>
        internal virtual void UpdateCreatedOptionalSubTextAlign(UIDirection uiDirection)
        {
        }

        /// <summary>
        /// Builds a sub text through the overload below, hides it and appends it to parent. It
        /// returns null without touching parent when elementName is null or empty. A null parent
        /// still yields a registered, hidden box that is not added to any layout.
        /// </summary>
        internal TextBox CreateSubText(Layout parent, string elementName)
        {
            TextBox subText = CreateSubText(elementName);
            if (subText == null)
            {
                return null;
            }

            subText.Hide();
            parent?.Add(subText);
            return subText;
        }

        /// <summary>
        /// Creates a single-line sub text that shares width by weight, fills the parent's height
        /// and uses a heavier text weight when focused. elementName must already be registered,
        /// because its id is read back from ElementName to register the box in that same slot.
        /// </summary>
        internal TextBox CreateSubText(string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                return null;
            }

            TextBox subText = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info180", Constant.T20, HorizontalAlignment.Begin);
            subText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            subText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            subText.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_400");
            subText.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_600");
            AddToElementTree(ElementName[elementName], subText, elementName);
            return subText;
        }

        /// <summary>
        /// Returns the field without creating anything, unlike ComponentArea, so callers can test
        /// whether the area exists; null until ComponentArea is first read.
        /// </summary>
        internal Component GetComponentArea()
        {
            return componentArea;
        }

        internal Component ComponentArea
        {
            get
            {
                // Created on first read in the slot reserved under the name ComponentArea. It
                // throws InvalidOperationException if that name was never reserved, which
                // TextTilePreset alone does not do. State does not propagate into the area, but it
                // handles pressed state itself and is dimmed when disabled.
                if (componentArea == null)
                {
                    if (!ElementName.TryGetValue("ComponentArea", out string elementId))
                    {
                        throw new InvalidOperationException("This preset doesn't incldue ComponentArea");
                    }

                    componentArea = new Component()
                    {
                        EnablePropagateState = false,
                        PressedStateEnabled = true,
                    };
                    componentArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
                    componentArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                    AddToElementTree(elementId, componentArea, "ComponentArea");
                    StateUtility.UpdateDisabledOpacityValue(componentArea, Constant.OPACITY_DIM);
                    this.AddToParent(componentArea);
                }

                return componentArea;
            }
        }

        internal CheckBox CheckBox
        {
            get
            {
                // Created on first read and placed first in the CHECKBOXLAYOUT container, which is
                // InfoArea at id 1-2, then registered in the CHECKBOX slot 1-2-1. Radio and Switch
                // use the same container and slot, and each getter creates its own control
                // regardless of the others.
                if (checkBox == null)
                {
                    checkBox = new CheckBox("C_CheckBox_01", false)
                    {
                        UnitSize = CheckBoxUnitSize,
                        PressedStateEnabled = true,
                    };
                    (this.GetElement(CHECKBOXLAYOUT) as Layout)?.AddToFirst(checkBox);
                    StateUtility.UpdateDisabledOpacityValue(checkBox, Constant.OPACITY_DIM);
                    AddToElementTree(ElementName[CHECKBOX], checkBox, CHECKBOX);
                }

                return checkBox;
            }
        }

        internal Radio Radio
        {
            get
            {
                // Same placement and slot as CheckBox, built from the radio style.
                if (radio == null)
                {
                    radio = new Radio("C_RadioButton_01")
                    {
                        UnitSize = CheckBoxUnitSize,
                        PressedStateEnabled = true,
                    };
                    (this.GetElement(CHECKBOXLAYOUT) as Layout)?.AddToFirst(radio);
                    StateUtility.UpdateDisabledOpacityValue(radio, Constant.OPACITY_DIM);
                    AddToElementTree(ElementName[CHECKBOX], radio, CHECKBOX);
                }

                return radio;
            }
        }

        internal Switch Switch
        {
            get
            {
                // Same placement and slot as CheckBox, built from the switch style.
                if (switchButton == null)
                {
                    switchButton = new Switch("C_Switch_01")
                    {
                        UnitSize = CheckBoxUnitSize,
                        PressedStateEnabled = true,
                    };
                    (this.GetElement(CHECKBOXLAYOUT) as Layout)?.AddToFirst(switchButton);
                    StateUtility.UpdateDisabledOpacityValue(switchButton, Constant.OPACITY_DIM);
                    AddToElementTree(ElementName[CHECKBOX], switchButton, CHECKBOX);
                }

                return switchButton;
            }
        }

        internal ProgressBar ProgressBar
        {
            get
            {
                // Created on first read at ProgressBarUnitHeight units tall and at full parent
                // width, added to the PROGRESSBARLAYOUT container (MainInfoArea at 1-2-3), and
                // registered in the PROGRESSBAR slot that each subclass reserves.
                if (progressBar == null)
                {
                    progressBar = new ProgressBar()
                    {
                        UnitSizeHeight = ProgressBarUnitHeight,
                    };
                    progressBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                    (this.GetElement(PROGRESSBARLAYOUT) as Layout)?.Add(progressBar);
                    AddToElementTree(ElementName[PROGRESSBAR], progressBar, PROGRESSBAR);
                }

                return progressBar;
            }
        }

        /// <summary>
        /// Runs from the constructor before any subclass constructor body, so ids 1, 1-2, 1-2-1 and
        /// 1-2-3 exist when subclasses register children beneath them. Several names share one id
        /// so the same element can be reached by its role (CHECKBOXLAYOUT, PROGRESSBARLAYOUT) and
        /// by its own name.
        /// </summary>
        private void Initialize()
        {
            this.ThemeBackgroundColorPreset = "CP_Plane200";
            Layout rootLayout = new Layout(LayoutTypes.Frame);
            AddToElementTree("1", rootLayout, "RootLayout");

            InfoArea = new Layout(LayoutTypes.FlexH);
            InfoArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            InfoArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            InfoArea.LayoutParam.Padding.Left = Padding.Start;
            InfoArea.LayoutParam.Padding.Right = Padding.End;
            InfoArea.LayoutParam.Align = Aligns.Center;
            InfoArea.LayoutParam.ItemGap = 1;
            InfoArea.LayoutParam.Rearrange = RearrangeRules.Off;
            AddToElementTree("1-2", InfoArea, CHECKBOXLAYOUT);
            AddToElementTree("1-2", InfoArea, "InfoArea");

            // Reserves the selection slot with no element; the CheckBox, Radio or Switch getter
            // fills it on demand.
            AddToElementTree("1-2-1", null, CHECKBOX);
            AddToElementTree("1-2-1", null, "Selection");

            // Shared width with weight 1 lets the column take the row width left over by the other
            // InfoArea children.
            MainInfoArea = new Layout(LayoutTypes.FlexV);
            MainInfoArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            MainInfoArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            MainInfoArea.LayoutParam.Weight = 1;
            MainInfoArea.LayoutParam.ItemGap = 0;
            MainInfoArea.LayoutParam.Align = Aligns.Center;
            AddToElementTree("1-2-3", MainInfoArea, PROGRESSBARLAYOUT);
            AddToElementTree("1-2-3", MainInfoArea, "MainInfoArea");
        }
    }

    /// <summary>
    /// Adds a horizontal MainTextLayout at 1-2-3-1 that holds MainText and an optional SubText1,
    /// and reserves the progress slot 1-2-3-2 and the component-area slot 1-2-4.
    /// </summary>
    public class TextTileSingleLinePresetBase : TextTilePreset
    {
        /// <summary>
        /// Setting false creates SubText1 at once; setting true does nothing and leaves creation to
        /// the first read of SubText1R. There is no getter.
        /// </summary>
        internal bool EnableSubTextCreateOnDemand
        {
            set
            {
                if (value == false)
                {
                    this.CreateSubText1();
                }
            }
        }

        internal TextBox SubText1R
        {
            get
            {
                // Creates SubText1 on first read; the result stays null if the preset registered
                // no SubText1 name, because CreateSubText1 then returns without creating anything.
                if (SubText1 == null)
                {
                    this.CreateSubText1();
                }

                return SubText1;
            }
        }

        public TextTileSingleLinePresetBase()
        {
            MainTextLayout = new Layout(LayoutTypes.FlexH);
            MainTextLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // With the default tile height of 10 units, this row takes 6 of them.
            MainTextLayout.UnitSizeHeight = this.MainTextHeight;
            MainTextLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            AddToElementTree("1-2-3-1", MainTextLayout, "MainTextLayout");

            AddToElementTree("1-2-3-2", null, PROGRESSBAR);
            AddToElementTree("1-2-3-2", null, "ProgressInfo");

            // MainText takes weight 1 of the row and scrolls text that overflows; SubText1, once
            // created, shares the same row.
            MainText = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info1100", Constant.T28, HorizontalAlignment.Begin);
            MainText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            MainText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            MainText.LayoutParam.Weight = 1;
            MainText.OverflowOption = (int)Text.Overflow.AutoScroll;
            MainText.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_600");
            MainText.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_700");
            AddToElementTree("1-2-3-1-1", MainText, "MainText");

            // Reserving this slot is what lets ComponentArea be read; without it, the getter
            // throws.
            AddToElementTree("1-2-4", null, "ComponentArea");
            AddToElementTree("1-2-4", null, "AdditionalInfo");
        }

        internal override void Destroy()
        {
            base.Destroy();
        }

        internal override void UpdateMainText(UIDirection UIDirection)
        {
            // Keeps MainText at Begin when Utility.NeedKeepOriginalSettings holds for the
            // direction, and moves it to End otherwise.
            if (Utility.NeedKeepOriginalSettings(UIDirection))
            {
                MainText.HorizontalAlign = HorizontalAlignment.Begin;
            }
            else
            {
                MainText.HorizontalAlign = HorizontalAlignment.End;
            }
        }

        internal override void UpdateSubText1(UIDirection UIDirection)
        {
            // Mirrors UpdateMainText: SubText1 sits at End when original settings are kept and at
            // Begin otherwise, so the two texts stay at opposite edges of the row.
            if (Utility.NeedKeepOriginalSettings(UIDirection))
            {
                SubText1.HorizontalAlign = HorizontalAlignment.End;
            }
            else
            {
                SubText1.HorizontalAlign = HorizontalAlignment.Begin;
            }
        }

        private void CreateSubText1()
        {
            // Needs a SubText1 name registered by the concrete preset; without one it returns and
            // SubText1 stays null. The new box is registered at 1-2-3-1-2 and appended to
            // MainTextLayout after MainText.
            if (!ElementName.ContainsKey("SubText1"))
            {
                return;
            }

            SubText1 = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info180", Constant.T28, HorizontalAlignment.End);
            SubText1.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            SubText1.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            SubText1.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_400");
            SubText1.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_600");
            // CTextTileSingleLine02 gives SubText1 weight 7 and Begin alignment in place of the
            // End alignment set at creation.
            if (this is CTextTileSingleLine02)
            {
                SubText1.LayoutParam.Weight = 7;
                SubText1.HorizontalAlign = HorizontalAlignment.Begin;
            }
            AddToElementTree("1-2-3-1-2", SubText1, "SubText1");
            MainTextLayout.Add(SubText1);
        }
    }

    /// <summary>
    /// Adds MainImage at 1-2-2 and, under MainInfoArea, MainText at 1-2-3-1, a first sub-text row
    /// at 1-2-3-2, a second at 1-2-3-3 and the progress slot 1-2-3-4. The first slot of each row is
    /// filled eagerly; the other slots are filled, hidden, on the first read of SubText12 through
    /// SubText25.
    /// </summary>
    public class TextTileTripleLinePresetBase : TextTilePreset
    {
        /// <summary>
        /// Eagerly created first sub text of each row; the lower-case fields back the lazy getters
        /// below.
        /// </summary>
        internal TextBox SubText11;
        internal TextBox SubText21;
        internal TextBox subText12;
        internal TextBox subText13;
        internal TextBox subText14;
        internal TextBox subText15;
        internal TextBox subText22;
        internal TextBox subText23;
        internal TextBox subText24;
        internal TextBox subText25;
        internal Layout firstLineSubTextLayout;
        internal Layout secondLineSubTextLayout;

        /// <summary>
        /// Row heights in units, both set to 4 in the constructor: with MainText at 6 the rows
        /// stack 6 + 4 + 4 = 14 units of the tile's 20, plus 1 more if a ProgressBar is created.
        /// </summary>
        private readonly int SubText1Height;
        private readonly int SubText2Height;

        /// <summary>
        /// Each name both reserves its slot and lets CreateSubText find that slot's id through
        /// ElementName.
        /// </summary>
        internal string SubText11ElementName = "SubText1-1";
        internal string SubText12ElementName = "SubText1-2";
        internal string SubText13ElementName = "SubText1-3";
        internal string SubText14ElementName = "SubText1-4";
        internal string SubText15ElementName = "SubText1-5";
        internal string SubText21ElementName = "SubText2-1";
        internal string SubText22ElementName = "SubText2-2";
        internal string SubText23ElementName = "SubText2-3";
        internal string SubText24ElementName = "SubText2-4";
        internal string SubText25ElementName = "SubText2-5";

        public TextTileTripleLinePresetBase()
        {
            // Replaces the base defaults after the base Initialize has run, making the tile 49 x
            // 20 units.
            DefaultUnitSize = new UnitSize(49, 20);
            ImageDefaultUnitSize = new UnitSize(9, 9);
            ImageMinimumUnitSize = new UnitSize(4, 4);
            SubText1Height = 4;
            SubText2Height = 4;

            // MainImage is Reserved in both directions at 9 x 9 units and may shrink to 4 x 4; it
            // handles pressed state itself instead of receiving state from the tile.
            MainImage = new ImageBox();
            MainImage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.UnitSize = ImageDefaultUnitSize;
            MainImage.MinimumUnitSize = ImageMinimumUnitSize;
            MainImage.EnablePropagateState = false;
            MainImage.PressedStateEnabled = true;
            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);
            AddToElementTree("1-2-2", MainImage, "MainImage");

            // MainText fills the column width at a fixed 6-unit height and scrolls overflowing
            // text.
            MainText = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info1100", Constant.T28, HorizontalAlignment.Begin);
            MainText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            MainText.UnitSizeHeight = MainTextHeight;
            MainText.OverflowOption = (int)Text.Overflow.AutoScroll;
            MainText.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_600");
            MainText.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_700");
            AddToElementTree("1-2-3-1", MainText, "MainText");

            firstLineSubTextLayout = new Layout(LayoutTypes.FlexH);
            firstLineSubTextLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            firstLineSubTextLayout.UnitSizeHeight = SubText1Height;
            firstLineSubTextLayout.LayoutParam.ItemGap = 1;
            firstLineSubTextLayout.LayoutParam.Align = Aligns.Center;
            firstLineSubTextLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            // The first row is registered under three names that all resolve to id 1-2-3-2.
            AddToElementTree("1-2-3-2", firstLineSubTextLayout, "SubTextLayout");
            AddToElementTree("1-2-3-2", firstLineSubTextLayout, "SubTextArea");
            AddToElementTree("1-2-3-2", firstLineSubTextLayout, "FirstLineSubTextLayout");

            // Each slot is reserved before CreateSubText runs, because that method reads the id
            // back from ElementName. SubText11 is created here without a parent layout; the later
            // slots stay empty until their getters run.
            AddToElementTree("1-2-3-2-1", null, SubText11ElementName);
            SubText11 = this.CreateSubText(SubText11ElementName);
            AddToElementTree("1-2-3-2-2", null, SubText12ElementName);
            AddToElementTree("1-2-3-2-3", null, SubText13ElementName);
            AddToElementTree("1-2-3-2-4", null, SubText14ElementName);
            AddToElementTree("1-2-3-2-5", null, SubText15ElementName);
            // In this preset the component area is the last slot of the first row, so
            // ComponentArea places its control there.
            AddToElementTree("1-2-3-2-6", null, "ComponentArea");
            AddToElementTree("1-2-3-2-6", null, "AdditionalInfo");

            secondLineSubTextLayout = new Layout(LayoutTypes.FlexH);
            secondLineSubTextLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            secondLineSubTextLayout.UnitSizeHeight = SubText2Height;
            secondLineSubTextLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            AddToElementTree("1-2-3-3", secondLineSubTextLayout, "SecondLineSubTextLayout");

            // SubText21 is reserved under the name SubText21, created, then registered again under
            // SubText2-1 at the same id, so both names reach the same box.
            AddToElementTree("1-2-3-3-1", null, "SubText21");
            SubText21 = this.CreateSubText("SubText21");
            AddToElementTree("1-2-3-3-1", SubText21, SubText21ElementName);
            AddToElementTree("1-2-3-3-2", null, SubText22ElementName);
            AddToElementTree("1-2-3-3-3", null, SubText23ElementName);
            AddToElementTree("1-2-3-3-4", null, SubText24ElementName);
            AddToElementTree("1-2-3-3-5", null, SubText25ElementName);

            // The progress slot comes after both sub-text rows.
            AddToElementTree("1-2-3-4", null, PROGRESSBAR);
            AddToElementTree("1-2-3-4", null, "ProgressInfo");

            // Seeds each per-row map with position 1 only; sub texts created later by the getters
            // are not added here.
            firstLineCreatedSubTexts = new Dictionary<int, TextBox>()
            {
                { 1, SubText11 },
            };

            secondLineCreatedSubTexts = new Dictionary<int, TextBox>()
            {
                { 1, SubText21 },
            };
        }

        internal override void Destroy()
        {
            // Clears each dictionary before nulling it; the ?. guards cover the weight and
            // alignment maps, which may never have been assigned.
            base.Destroy();
            SubText11 = null;
            SubText21 = null;
            subText12 = null;
            subText13 = null;
            subText14 = null;
            subText15 = null;
            subText22 = null;
            subText23 = null;
            subText24 = null;
            subText25 = null;
            firstLineSubTextLayout = null;
            secondLineSubTextLayout = null;
            firstLineSubTextWeights?.Clear();
            firstLineSubTextWeights = null;
            firstLineSubTextHorizontalAlignments?.Clear();
            firstLineSubTextHorizontalAlignments = null;
            firstLineCreatedSubTexts?.Clear();
            firstLineCreatedSubTexts = null;
            secondLineSubTextWeights?.Clear();
            secondLineSubTextWeights = null;
            secondLineSubTextHorizontalAlignments?.Clear();
            secondLineSubTextHorizontalAlignments = null;
            secondLineCreatedSubTexts?.Clear();
            secondLineCreatedSubTexts = null;
        }

        internal override void UpdateTextAlign(UIDirection uiDirection)
        {
            // The base handles MainText (SubText1 is not created by this class, so that hook is
            // skipped), then the optional sub-text hook runs.
            base.UpdateTextAlign(uiDirection);
            this.UpdateCreatedOptionalSubTextAlign(uiDirection);
        }

        internal override void UpdateMainText(UIDirection uiDirection)
        {
            // Same rule as the single-line preset: Begin when original settings are kept, End
            // otherwise.
            if (Utility.NeedKeepOriginalSettings(uiDirection))
            {
                MainText.HorizontalAlign = HorizontalAlignment.Begin;
            }
            else
            {
                MainText.HorizontalAlign = HorizontalAlignment.End;
            }
        }

        internal TextBox SubText12
        {
            get
            {
                // Each getter creates its sub text on first read, hidden and appended to its row's
                // layout. It returns null if the element name is empty, and because the field then
                // stays null, the next read tries again.
                if (subText12 == null)
                {
                    subText12 = this.CreateSubText(firstLineSubTextLayout, SubText12ElementName);
                }

                return subText12;
            }
        }

        internal TextBox SubText13
        {
            get
            {
                if (subText13 == null)
                {
                    subText13 = this.CreateSubText(firstLineSubTextLayout, SubText13ElementName);
                }

                return subText13;
            }
        }

        internal TextBox SubText14
        {
            get
            {
                if (subText14 == null)
                {
                    subText14 = this.CreateSubText(firstLineSubTextLayout, SubText14ElementName);
                }

                return subText14;
            }
        }

        internal TextBox SubText15
        {
            get
            {
                if (subText15 == null)
                {
                    subText15 = this.CreateSubText(firstLineSubTextLayout, SubText15ElementName);
                }

                return subText15;
            }
        }

        internal TextBox SubText22
        {
            get
            {
                // Second-row getters work like SubText12 through SubText15 but append to
                // secondLineSubTextLayout.
                if (subText22 == null)
                {
                    subText22 = this.CreateSubText(secondLineSubTextLayout, SubText22ElementName);
                }

                return subText22;
            }
        }

        internal TextBox SubText23
        {
            get
            {
                if (subText23 == null)
                {
                    subText23 = this.CreateSubText(secondLineSubTextLayout, SubText23ElementName);
                }

                return subText23;
            }
        }

        internal TextBox SubText24
        {
            get
            {
                if (subText24 == null)
                {
                    subText24 = this.CreateSubText(secondLineSubTextLayout, SubText24ElementName);
                }

                return subText24;
            }
        }

        internal TextBox SubText25
        {
            get
            {
                if (subText25 == null)
                {
                    subText25 = this.CreateSubText(secondLineSubTextLayout, SubText25ElementName);
                }

                return subText25;
            }
        }
    }
}
