/*
 * Defines the text-tile presets: three double-line, four single-line and two triple-line variants,
 * plus TextTileDoubleLinePresetBase, which the double-line variants extend. The base constructor
 * builds the element tree first: a main text at "1-2-3-1" with per-state text weights, and a
 * horizontal sub-text row at "1-2-3-2" with SubText1. Each variant constructor can then adjust
 * those elements, add an image at "1-2-2" and register keys for more sub texts. SubText2 to
 * SubText5 are created only on first read, inside the row, under the element names a variant
 * assigned. In the double-line base, UpdateTextAlign runs the inherited alignment and then
 * UpdateCreatedOptionalSubTextAlign, which variants override to align the extra texts held in the
 * created-sub-text dictionaries.
 */
using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Preset class for CTextTileDoubleLine01 basic preset.
    /// </summary>
    public class CTextTileDoubleLine01 : TextTileDoubleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileDoubleLine01()
        {
            // The TextTileDoubleLinePresetBase constructor runs first and has already built
            // MainText and SubText1. The empty UpdateMainText override below replaces the base
            // version, which would set Begin or End, so calls to it leave this centering in place.
            if (MainText != null)
            {
                MainText.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
            }

            if (SubText1 != null)
            {
                SubText1.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
            }
        }

        /// @cond UIF_PRIVATE
        internal override void UpdateMainText(UIDirection UIDirection)
        {
        }

        /// @endcond UIF_PRIVATE

        /// @cond UIF_PRIVATE
        internal override void UpdateSubText1(UIDirection UIDirection)
        {
        }

        /// @endcond UIF_PRIVATE
    }

    /// <summary>
    /// Preset class for CTextTileDoubleLine02 basic preset.
    /// </summary>
    public class CTextTileDoubleLine02 : TextTileDoubleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileDoubleLine02() : base()
        {
            // Only this variant maps the MainImage property name to key "1-2-2" in ElementName
            // before building the image, and that same key is passed to AddToElementTree below.
            ElementName[nameof(MainImage)] = "1-2-2";
            MainImage = new ImageBox();
            MainImage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            // ImageDefaultUnitSize and ImageMinimumUnitSize come from the base constructor: 9 by 9
            // by default and at least 4 by 4.
            MainImage.UnitSize = ImageDefaultUnitSize;
            MainImage.MinimumUnitSize = ImageMinimumUnitSize;
            // Pressed state is enabled, and the next call gives the image Constant.OPACITY_DIM as
            // its disabled opacity.
            MainImage.EnablePropagateState = false;
            MainImage.PressedStateEnabled = true;
            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);
            AddToElementTree("1-2-2", MainImage, Constant.MainImage);

            if (SubText1 != null)
            {
                // Weight 3 for SubText1 matches the first weight in the two-text and three-text
                // rows of firstLineSubTextWeights below.
                SubText1.LayoutParam.Weight = 3;
            }

            // These names must be set before SubText2 to SubText5 are first read. The base getters
            // create each text under this name and would otherwise use the empty default.
            SubText2ElementName = Constant.SubText2;
            SubText3ElementName = Constant.SubText3;
            SubText4ElementName = Constant.SubText4;
            SubText5ElementName = Constant.SubText5;

            // Keys "1-2-3-2-2" to "1-2-3-2-5" are registered with no element, continuing the
            // numbering after SubText1 at "1-2-3-2-1" inside the sub-text row at "1-2-3-2".
            AddToElementTree("1-2-3-2-2", null, SubText2ElementName);
            AddToElementTree("1-2-3-2-3", null, SubText3ElementName);
            AddToElementTree("1-2-3-2-4", null, SubText4ElementName);
            AddToElementTree("1-2-3-2-5", null, SubText5ElementName);

            // Starts with only SubText1 under key 1. The alignment loop below reads keys 2 up to
            // Count, so further texts must be added under consecutive keys to be reached.
            firstLineCreatedSubTexts = new System.Collections.Generic.Dictionary<int, TextBox>
            {
                { 1, SubText1 },
            };

            // Keyed by how many first-line sub texts exist; each list holds one weight per text in
            // order and sums to 10. For example, two texts get weights 3 and 7.
            firstLineSubTextWeights = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>
            {
                { 2, new System.Collections.Generic.List<int>() { 3, 7 } },
                { 3, new System.Collections.Generic.List<int>() { 3, 3, 4 } },
                { 4, new System.Collections.Generic.List<int>() { 2, 2, 3, 3 } },
                { 5, new System.Collections.Generic.List<int>() { 2, 2, 2, 2, 2 } },
            };
        }

        /// @cond UIF_PRIVATE
        internal override void UpdateCreatedOptionalSubTextAlign(UIDirection uiDirection)
        {
            // Begin by default, or End when NeedKeepOriginalSettings reports false for this
            // direction.
            Tizen.NUI.HorizontalAlignment alignment = Tizen.NUI.HorizontalAlignment.Begin;
            if (!Utility.NeedKeepOriginalSettings(uiDirection))
            {
                alignment = Tizen.NUI.HorizontalAlignment.End;
            }

            // Starts at key 2 so SubText1 keeps its alignment. With keys 1 to 3 present, Count is
            // 3 and texts 2 and 3 both get the chosen alignment; with a single entry the loop does
            // nothing.
            int createdSubTextCount = firstLineCreatedSubTexts.Count;
            for (int i = 2; i <= createdSubTextCount; i++)
            {
                TextBox subText;
                if (firstLineCreatedSubTexts.TryGetValue(i, out subText))
                {
                    subText.HorizontalAlign = alignment;
                }
            }
        }

        /// @endcond UIF_PRIVATE

        /// @cond UIF_PRIVATE

        internal override void Destroy()
        {
            // base.Destroy runs first. The null-conditional calls let a second Destroy pass once
            // the tables are already null.
            base.Destroy();
            firstLineSubTextWeights?.Clear();
            firstLineSubTextWeights = null;
            firstLineCreatedSubTexts?.Clear();
            firstLineCreatedSubTexts = null;
        }

        /// @endcond
    }

    /// <summary>
    /// Preset class for CTextTileDoubleLine03 basic preset.
    /// </summary>
    public class CTextTileDoubleLine03 : TextTileDoubleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileDoubleLine03() : base()
        {
            // Same image set-up as CTextTileDoubleLine02, but without the ElementName entry and
            // without changing SubText1's weight.
            MainImage = new ImageBox()
            {
                UnitSize = ImageDefaultUnitSize,
                MinimumUnitSize = ImageMinimumUnitSize,
                EnablePropagateState = false,
                PressedStateEnabled = true,
            };
            MainImage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;

            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);
            AddToElementTree("1-2-2", MainImage, Constant.MainImage);

            SubText2ElementName = Constant.SubText2;
            SubText3ElementName = Constant.SubText3;
            SubText4ElementName = Constant.SubText4;
            SubText5ElementName = Constant.SubText5;

            AddToElementTree("1-2-3-2-2", null, SubText2ElementName);
            AddToElementTree("1-2-3-2-3", null, SubText3ElementName);
            AddToElementTree("1-2-3-2-4", null, SubText4ElementName);
            AddToElementTree("1-2-3-2-5", null, SubText5ElementName);

            firstLineCreatedSubTexts = new System.Collections.Generic.Dictionary<int, TextBox>
            {
                { 1, SubText1 },
            };

            // Per-count weights, each list summing to 10: two texts split 5 and 5, three split 4,
            // 3 and 3.
            firstLineSubTextWeights = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>
            {
                { 2, new System.Collections.Generic.List<int>() { 5, 5 } },
                { 3, new System.Collections.Generic.List<int>() { 4, 3, 3 } },
                { 4, new System.Collections.Generic.List<int>() { 3, 3, 2, 2 } },
                { 5, new System.Collections.Generic.List<int>() { 2, 2, 2, 2, 2 } },
            };

            // Per-count alignments in which every text but the last is Begin and the last is End.
            // UpdateCreatedOptionalSubTextAlign applies the same pattern to created texts.
            firstLineSubTextHorizontalAlignments = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>>
            {
                { 2, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
                { 3, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
                { 4, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
                { 5, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
            };
        }

        /// @cond UIF_PRIVATE
        internal override void UpdateCreatedOptionalSubTextAlign(UIDirection uiDirection)
        {
            // By default every text gets Begin except the last, which gets End. When
            // NeedKeepOriginalSettings reports false, the two are swapped.
            Tizen.NUI.HorizontalAlignment otherTextAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            Tizen.NUI.HorizontalAlignment lastTextAlignment = Tizen.NUI.HorizontalAlignment.End;

            if (!Utility.NeedKeepOriginalSettings(uiDirection))
            {
                otherTextAlignment = Tizen.NUI.HorizontalAlignment.End;
                lastTextAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            }

            int createdSubTextCount = firstLineCreatedSubTexts.Count;
            for (int i = 2; i <= createdSubTextCount; i++)
            {
                TextBox subText;
                if (firstLineCreatedSubTexts.TryGetValue(i, out subText))
                {
                    // Example: with keys 1 to 3, Count is 3, so text 2 is Begin and text 3 is End,
                    // or End and Begin when swapped. SubText1 at key 1 is never touched.
                    if (i == createdSubTextCount)
                    {
                        subText.HorizontalAlign = lastTextAlignment;
                    }
                    else
                    {
                        subText.HorizontalAlign = otherTextAlignment;
                    }
                }
            }
        }

        /// @endcond UIF_PRIVATE

        /// @cond UIF_PRIVATE

        internal override void Destroy()
        {
            base.Destroy();

            // Each table is cleared and then dropped; of the double-line variants, only this one
            // has an alignment table.
            firstLineSubTextWeights?.Clear();
            firstLineSubTextWeights = null;

            firstLineSubTextHorizontalAlignments?.Clear();
            firstLineSubTextHorizontalAlignments = null;

            firstLineCreatedSubTexts?.Clear();
            firstLineCreatedSubTexts = null;
        }

        /// @endcond
    }

    /// <summary>
    /// Preset class for CTextTileSingleLine01 basic preset.
    /// </summary>
    public class CTextTileSingleLine01 : TextTileSingleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileSingleLine01()
        {
            // Centers MainText; the empty override below means calls to UpdateMainText leave it
            // centered.
            if (MainText != null)
            {
                MainText.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
            }
        }

        /// @cond UIF_PRIVATE
        internal override void UpdateMainText(UIDirection UIDirection)
        {
        }

        /// @endcond UIF_PRIVATE
    }

    /// <summary>
    /// Preset class for CTextTileSingleLine02 basic preset.
    /// </summary>
    public class CTextTileSingleLine02 : TextTileSingleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileSingleLine02()
        {
            // Adds an image at key "1-2-2" with the preset's default and minimum image sizes,
            // pressed state enabled and Constant.OPACITY_DIM as its disabled opacity.
            MainImage = new ImageBox();
            MainImage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.UnitSize = ImageDefaultUnitSize;
            MainImage.MinimumUnitSize = ImageMinimumUnitSize;
            MainImage.EnablePropagateState = false;
            MainImage.PressedStateEnabled = true;
            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);
            AddToElementTree("1-2-2", MainImage, Constant.MainImage);

            // Gives MainText weight 3; key "1-2-3-1-2" is then registered empty under the SubText1
            // name.
            if (MainText != null)
            {
                MainText.LayoutParam.Weight = 3;
            }

            AddToElementTree("1-2-3-1-2", null, Constant.SubText1);
        }

        /// @cond UIF_PRIVATE
        internal override void UpdateSubText1(UIDirection UIDirection)
        {
            // SubText1 is Begin when NeedKeepOriginalSettings reports true and End otherwise. It
            // is read without a null check, so SubText1 must resolve to an element here.
            if (Utility.NeedKeepOriginalSettings(UIDirection))
            {
                SubText1.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            }
            else
            {
                SubText1.HorizontalAlign = Tizen.NUI.HorizontalAlignment.End;
            }
        }

        /// @endcond UIF_PRIVATE
    }

    /// <summary>
    /// Preset class for CTextTileSingleLine03 basic preset.
    /// </summary>
    public class CTextTileSingleLine03 : TextTileSingleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileSingleLine03()
        {
            // Same image and SubText1 key set-up as CTextTileSingleLine02, but MainText keeps its
            // weight and no alignment override is added.
            MainImage = new ImageBox();
            MainImage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.UnitSize = ImageDefaultUnitSize;
            MainImage.MinimumUnitSize = ImageMinimumUnitSize;
            MainImage.EnablePropagateState = false;
            MainImage.PressedStateEnabled = true;
            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);
            AddToElementTree("1-2-2", MainImage, Constant.MainImage);
            AddToElementTree("1-2-3-1-2", null, Constant.SubText1);
        }
    }

    /// <summary>
    /// Preset class for CTextTileSingleLine04 basic preset.
    /// </summary>
    public class CTextTileSingleLine04 : TextTileSingleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileSingleLine04()
        {
            MainImage = new ImageBox();
            MainImage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            MainImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            // A fixed 5-by-5 image scaled with Fit replaces the default image sizes that the other
            // variants use.
            MainImage.UnitSizeWidth = 5;
            MainImage.UnitSizeHeight = 5;
            MainImage.ScaleType = ImageBox.ScaleTypes.Fit;
            MainImage.EnablePropagateState = false;
            MainImage.PressedStateEnabled = true;
            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);
            AddToElementTree("1-2-2", MainImage, Constant.MainImage);
            // MainInfoArea is used without a null check, so the base constructor must have created
            // it.
            MainInfoArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
        }

        /// @cond UIF_PRIVATE

        internal override void SetComponentProperty(Component component)
        {
            // Runs after base.SetComponentProperty, so the 49-by-10 size overrides any size the
            // base assigned to the component.
            base.SetComponentProperty(component);
            component.UnitSizeWidth = 49;
            component.UnitSizeHeight = 10;
        }

        /// @endcond UIF_PRIVATE
    }

    /// <summary>
    /// Preset class for CTextTileTripleLine01 basic preset.
    /// </summary>
    public class CTextTileTripleLine01 : TextTileTripleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileTripleLine01()
        {
            // Weights per first-line count, each list summing to 10, such as 3 and 7 for two
            // texts. The second line uses the 5-and-5 style table below.
            firstLineSubTextWeights = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>
            {
                { 2, new System.Collections.Generic.List<int>() { 3, 7 } },
                { 3, new System.Collections.Generic.List<int>() { 3, 3, 4 } },
                { 4, new System.Collections.Generic.List<int>() { 2, 2, 3, 3 } },
                { 5, new System.Collections.Generic.List<int>() { 2, 2, 2, 2, 2 } },
            };

            secondLineSubTextWeights = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>
            {
                { 2, new System.Collections.Generic.List<int>() { 5, 5 } },
                { 3, new System.Collections.Generic.List<int>() { 4, 3, 3 } },
                { 4, new System.Collections.Generic.List<int>() { 3, 3, 2, 2 } },
                { 5, new System.Collections.Generic.List<int>() { 2, 2, 2, 2, 2 } },
            };
        }

        /// @cond UIF_PRIVATE
        internal override void UpdateCreatedOptionalSubTextAlign(UIDirection uiDirection)
        {
            // Aligns the two lines separately; both follow the same Begin-or-End rule and skip
            // their key 1 text.
            UpdateCreatedFirstLineSubTextAlign(uiDirection);
            UpdateCreatedSecondLineSubTextAlign(uiDirection);
        }

        /// @endcond UIF_PRIVATE

        /// @cond UIF_PRIVATE
        private void UpdateCreatedFirstLineSubTextAlign(UIDirection uiDirection)
        {
            Tizen.NUI.HorizontalAlignment alignment = Tizen.NUI.HorizontalAlignment.Begin;
            if (!Utility.NeedKeepOriginalSettings(uiDirection))
            {
                alignment = Tizen.NUI.HorizontalAlignment.End;
            }

            // Keys 2 to Count are realigned. With only key 1 present the loop is skipped, and
            // TryGetValue passes over any missing key between 2 and Count.
            int createdSubTextCount = firstLineCreatedSubTexts.Count;
            for (int i = 2; i <= createdSubTextCount; i++)
            {
                TextBox subText;
                if (firstLineCreatedSubTexts.TryGetValue(i, out subText))
                {
                    subText.HorizontalAlign = alignment;
                }
            }
        }

        /// @endcond UIF_PRIVATE

        /// @cond UIF_PRIVATE
        private void UpdateCreatedSecondLineSubTextAlign(UIDirection uiDirection)
        {
            Tizen.NUI.HorizontalAlignment alignment = Tizen.NUI.HorizontalAlignment.Begin;
            if (!Utility.NeedKeepOriginalSettings(uiDirection))
            {
                alignment = Tizen.NUI.HorizontalAlignment.End;
            }

            // Same walk over secondLineCreatedSubTexts, which this class never assigns, so it must
            // already exist when this runs.
            int createdSubTextCount = secondLineCreatedSubTexts.Count;
            for (int i = 2; i <= createdSubTextCount; i++)
            {
                TextBox subText;
                if (secondLineCreatedSubTexts.TryGetValue(i, out subText))
                {
                    subText.HorizontalAlign = alignment;
                }
            }
        }

        /// @endcond UIF_PRIVATE
    }

    /// <summary>
    /// Preset class for CTextTileTripleLine02 basic preset.
    /// </summary>
    public class CTextTileTripleLine02 : TextTileTripleLinePresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextTileTripleLine02()
        {
            // Both lines get the same weight values, each list summing to 10; only the first line
            // gets a per-count alignment table.
            firstLineSubTextWeights = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>
            {
                { 2, new System.Collections.Generic.List<int>() { 5, 5 } },
                { 3, new System.Collections.Generic.List<int>() { 4, 3, 3 } },
                { 4, new System.Collections.Generic.List<int>() { 3, 3, 2, 2 } },
                { 5, new System.Collections.Generic.List<int>() { 2, 2, 2, 2, 2 } },
            };

            secondLineSubTextWeights = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>
            {
                { 2, new System.Collections.Generic.List<int>() { 5, 5 } },
                { 3, new System.Collections.Generic.List<int>() { 4, 3, 3 } },
                { 4, new System.Collections.Generic.List<int>() { 3, 3, 2, 2 } },
                { 5, new System.Collections.Generic.List<int>() { 2, 2, 2, 2, 2 } },
            };

            firstLineSubTextHorizontalAlignments = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>>
            {
                { 2, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
                { 3, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
                { 4, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
                { 5, new System.Collections.Generic.List<Tizen.NUI.HorizontalAlignment>() { Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.Begin, Tizen.NUI.HorizontalAlignment.End } },
            };
        }

        /// @cond UIF_PRIVATE
        internal override void UpdateCreatedOptionalSubTextAlign(UIDirection uiDirection)
        {
            // The first line uses the last-text-End pattern; the second line aligns every text
            // after key 1 the same way.
            UpdateCreatedFirstLineSubTextAlign(uiDirection);
            UpdateCreatedSecondLineSubTextAlign(uiDirection);
        }

        /// @endcond UIF_PRIVATE

        /// @cond UIF_PRIVATE
        private void UpdateCreatedFirstLineSubTextAlign(UIDirection uiDirection)
        {
            // As in CTextTileDoubleLine03, every first-line text but the last gets Begin and the
            // last gets End, and both swap when NeedKeepOriginalSettings reports false.
            Tizen.NUI.HorizontalAlignment otherTextAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            Tizen.NUI.HorizontalAlignment lastTextAlignment = Tizen.NUI.HorizontalAlignment.End;

            if (!Utility.NeedKeepOriginalSettings(uiDirection))
            {
                otherTextAlignment = Tizen.NUI.HorizontalAlignment.End;
                lastTextAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            }

            int createdSubTextCount = firstLineCreatedSubTexts.Count;
            for (int i = 2; i <= createdSubTextCount; i++)
            {
                TextBox subText;

                if (firstLineCreatedSubTexts.TryGetValue(i, out subText))
                {
                    var name = subText.Name;
                    // The last key, equal to Count, takes lastTextAlignment. With keys 1 to 4 in
                    // the default case, text 4 is End and texts 2 and 3 are Begin.
                    if (i == createdSubTextCount)
                    {
                        subText.HorizontalAlign = lastTextAlignment;
                    }
                    else
                    {
                        subText.HorizontalAlign = otherTextAlignment;
                    }
                }
            }
        }

        /// @endcond UIF_PRIVATE

        /// @cond UIF_PRIVATE
        private void UpdateCreatedSecondLineSubTextAlign(UIDirection UIDirection)
        {
            // Second-line texts from key 2 onward all get Begin, or End when
            // NeedKeepOriginalSettings reports false.
            Tizen.NUI.HorizontalAlignment alignment = Tizen.NUI.HorizontalAlignment.Begin;
            if (!Utility.NeedKeepOriginalSettings(UIDirection))
            {
                alignment = Tizen.NUI.HorizontalAlignment.End;
            }

            int createdSubTextCount = secondLineCreatedSubTexts.Count;
            for (int i = 2; i <= createdSubTextCount; i++)
            {
                TextBox subText;

                if (secondLineCreatedSubTexts.TryGetValue(i, out subText))
                {
                    subText.HorizontalAlign = alignment;
                }
            }
        }

        /// @endcond UIF_PRIVATE
    }

    /// <summary>
    /// Preset class for all TextTileDoubleLinePresetBase.
    /// </summary>
    public class TextTileDoubleLinePresetBase : TextTilePreset
    {
        /// @cond UIF_PRIVATE
        internal TextBox subText2;

        /// @endcond

        /// @cond UIF_PRIVATE
        internal TextBox subText3;
        /// <summary>
        /// Backing fields for the lazily built SubText2 to SubText5. Each stays null until its
        /// getter is first read, and Destroy resets them.
        /// </summary>
        internal TextBox subText4;
        internal TextBox subText5;
        /// <summary>
        /// Horizontal row at key "1-2-3-2" in which the SubText2 to SubText5 getters create their
        /// texts.
        /// </summary>
        internal Layout subTextLayout;

        /// <summary>
        /// Height of the sub-text row in units, fixed at 4 by the constructor.
        /// </summary>
        private readonly int subTextHeight;

        /// <summary>
        /// Element names for the lazy sub texts. They stay empty unless a variant sets them, as
        /// CTextTileDoubleLine02 and 03 do before any getter runs.
        /// </summary>
        internal string SubText2ElementName = string.Empty;
        internal string SubText3ElementName = string.Empty;
        internal string SubText4ElementName = string.Empty;
        internal string SubText5ElementName = string.Empty;

        /// @endcond

        /// <summary>
        /// Constructor
        /// </summary>
        public TextTileDoubleLinePresetBase() : base()
        {
            // The tile default is 49 by 16 units; the image default is 9 by 9 with a minimum of 4
            // by 4, which variants apply to MainImage.
            DefaultUnitSize = new UnitSize(49, 16);
            ImageDefaultUnitSize = new UnitSize(9, 9);
            ImageMinimumUnitSize = new UnitSize(4, 4);
            subTextHeight = 4;

            // The main text is a single-line box whose height comes from MainTextHeight, and its
            // TextWeight differs between the basic and focused states.
            MainText = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info1100" /* Info1100 */, Constant.T28, Tizen.NUI.HorizontalAlignment.Begin);
            MainText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            MainText.UnitSizeHeight = MainTextHeight;
            MainText.OverflowOption = 4;
            MainText.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_600");
            MainText.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_700");
            AddToElementTree("1-2-3-1", MainText, "MainText");

            // Horizontal flex row with gap 1, centered items and rearranging off; it takes the
            // parent's width and is subTextHeight tall.
            subTextLayout = new Layout(LayoutTypes.FlexH);
            subTextLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            subTextLayout.UnitSizeHeight = subTextHeight;
            subTextLayout.LayoutParam.ItemGap = 1;
            subTextLayout.LayoutParam.Align = Aligns.Center;
            subTextLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            AddToElementTree("1-2-3-2", subTextLayout, Constant.SubTextLayout);

            // The row is registered at "1-2-3-2" under both SubTextLayout and SubTextArea. Key
            // "1-2-3-2-1" is registered empty before SubText1 is created and registered there.
            AddToElementTree("1-2-3-2", subTextLayout, Constant.SubTextArea);
            AddToElementTree("1-2-3-2-1", null, Constant.SubText1);
            SubText1 = CreateSubText(Constant.SubText1);
            AddToElementTree("1-2-3-2-1", SubText1, Constant.SubText1);

            // Registers empty keys for the component area and additional info at "1-2-3-2-3", and
            // for the progress bar and progress info at "1-2-3-3". Derived variants reuse
            // "1-2-3-2-3" for SubText3.
            AddToElementTree("1-2-3-2-3", null, Constant.ComponentArea);
            AddToElementTree("1-2-3-2-3", null, Constant.AdditionalInfo);
            AddToElementTree("1-2-3-3", null, PROGRESSBAR);
            AddToElementTree("1-2-3-3", null, Constant.ProgressInfo);
        }

        /// @cond UIF_PRIVATE

        internal override void Destroy()
        {
            // Drops the lazy texts and the row after base.Destroy has run.
            base.Destroy();
            subText2 = null;
            subText3 = null;
            subText4 = null;
            subText5 = null;
            subTextLayout = null;
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal override void UpdateTextAlign(UIDirection uiDirection)
        {
            // The inherited alignment runs first, then the hook that variants override to align
            // texts beyond SubText1; here the hook is empty.
            base.UpdateTextAlign(uiDirection);

            UpdateCreatedOptionalSubTextAlign(uiDirection);
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal override void UpdateMainText(UIDirection uiDirection)
        {
            // MainText is Begin when NeedKeepOriginalSettings reports true and End otherwise.
            if (Utility.NeedKeepOriginalSettings(uiDirection))
            {
                MainText.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            }
            else
            {
                MainText.HorizontalAlign = Tizen.NUI.HorizontalAlignment.End;
            }
        }

        /// @endcond

        /// @cond UIF_PRIVATE
        internal override void UpdateCreatedOptionalSubTextAlign(UIDirection uiDirection)
        {
        }

        /// @endcond

        /// <summary>
        ///  Sub text for second line.
        /// </summary>
        /// @cond UIF_PRIVATE
        internal TextBox SubText2
        {
            get
            {
                // The first read creates the text inside subTextLayout under SubText2ElementName
                // and caches it; later reads return the same instance.
                if (subText2 == null)
                {
                    subText2 = CreateSubText(subTextLayout, SubText2ElementName);
                }

                return subText2;
            }
        }

        /// @endcond

        /// <summary>
        ///  Sub text for second line.
        /// </summary>
        /// @cond UIF_PRIVATE
        internal TextBox SubText3
        {
            get
            {
                // Created on first read in subTextLayout under SubText3ElementName, then cached.
                if (subText3 == null)
                {
                    subText3 = CreateSubText(subTextLayout, SubText3ElementName);
                }

                return subText3;
            }
        }

        /// @endcond

        /// <summary>
        ///  Sub text for second line.
        /// </summary>
        /// @cond UIF_PRIVATE
        internal TextBox SubText4
        {
            get
            {
                // Created on first read in subTextLayout under SubText4ElementName, then cached.
                if (subText4 == null)
                {
                    subText4 = CreateSubText(subTextLayout, SubText4ElementName);
                }

                return subText4;
            }
        }

        /// @endcond

        /// <summary>
        ///  Sub text for second line.
        /// </summary>
        /// @cond UIF_PRIVATE
        internal TextBox SubText5
        {
            get
            {
                // Created on first read in subTextLayout under SubText5ElementName, then cached.
                if (subText5 == null)
                {
                    subText5 = CreateSubText(subTextLayout, SubText5ElementName);
                }

                return subText5;
            }
        }

        /// @endcond
    }
}
