/*
 * Defines the nested attribute classes that TextItem uses to describe its background images,
 * information icons, embedded progress bar, switch, slider and check box, its animations, and its
 * own layout values. Each class can be copied through a copy constructor, and most also through a
 * Clone method that calls it. The private methods below read the resolved style type and the
 * values stored on the item. They push sizes, positions, scroll state and control values into the
 * child views. The Relayout methods anchor a child at the left or right edge for the current UI
 * direction and negate its X offset.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
namespace Tizen.TV.NUI
{
    /// @cond In_preparation
    public partial class TextItem :Control
    {
        /// <summary>
        /// Extends ViewAttributes with three parallel slots of image URL, border and 9-patch
        /// border; Clone goes through the copy constructor, which copies the base part first and
        /// then the slots.
        /// </summary>
        public class BGImageAttributes : ViewAttributes
        {
            /// <summary>
            /// Each of the three arrays is created with exactly three entries on every instance, so
            /// indexes 0 to 2 are always valid on this side of a copy; the entries start as null.
            /// </summary>
            public string[] URLArray = new string[3];
            public Vector4[] Border = new Vector4[3];
            public Vector4[] BorderFor9Patch = new Vector4[3];
            public BGImageAttributes()
            {
            }
            /// <summary>
            /// A null source leaves all three arrays with null entries after the base copy. Each
            /// array is copied only when the source array is non-null, entry by entry for indexes 0
            /// to 2, so a source array is expected to hold at least three entries.
            /// </summary>
            public BGImageAttributes(BGImageAttributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                if (attrs.URLArray != null)
                {
                    this.URLArray[0] = attrs.URLArray[0];
                    this.URLArray[1] = attrs.URLArray[1];
                    this.URLArray[2] = attrs.URLArray[2];
                }
                if (attrs.Border != null)
                {
                    this.Border[0] = attrs.Border[0];
                    this.Border[1] = attrs.Border[1];
                    this.Border[2] = attrs.Border[2];
                }
                if (attrs.BorderFor9Patch != null)
                {
                    this.BorderFor9Patch[0] = attrs.BorderFor9Patch[0];
                    this.BorderFor9Patch[1] = attrs.BorderFor9Patch[1];
                    this.BorderFor9Patch[2] = attrs.BorderFor9Patch[2];
                }
            }

            /// <summary>
            /// The declared return type is ViewAttributes, so a caller that needs the three slots
            /// casts the result back to BGImageAttributes.
            /// </summary>
            public override ViewAttributes Clone()
            {
                return new BGImageAttributes(this);
            }
        }
        
        /// <summary>
        /// Holds settings for up to four information icons; it does not derive from ViewAttributes,
        /// so its Clone is a virtual method of its own rather than an override.
        /// </summary>
        public class InformationIconAttributes
        {
            public ImageAttributes[] IconAttributesArray = new ImageAttributes[4];
            /// <summary>
            /// The default constructor fills all four slots with fresh ImageAttributes, so a
            /// default instance has no null slot.
            /// </summary>
            public InformationIconAttributes()
            {
                for (int i = 0; i < 4; i++)
                {
                    IconAttributesArray[i] = new ImageAttributes();
                }
                return;
            }
            /// <summary>
            /// This constructor does not chain to the default one, so the four slots start null and
            /// only those covered by the source are filled. Example: a source array of length 2
            /// fills slots 0 and 1 and leaves 2 and 3 null; a null source or a null source array
            /// leaves all four null.
            /// </summary>
            public InformationIconAttributes(InformationIconAttributes attrs)
            {
                if (attrs == null)
                {
                    return;
                }

                if (attrs.IconAttributesArray == null)
                {
                    return;
                }

                // The length is capped at four to fit this array; a source array of six entries
                // copies only its first four.
                int attrsLen = attrs.IconAttributesArray.Length;
                if (attrsLen > 4)
                {
                    attrsLen = 4;
                }
                if (attrsLen <= 0)
                {
                    return;
                }

                for (int i = 0; i < attrsLen; i++)
                {
                    // A placeholder is put in first so that a null source entry still yields a
                    // default ImageAttributes instead of a null slot.
                    if (IconAttributesArray[i] == null)
                    {
                        IconAttributesArray[i] = new ImageAttributes();
                    }
                    if (attrs.IconAttributesArray[i] != null)
                    {
                        // The Clone result is cast with as; if it is not an ImageAttributes, the
                        // slot becomes null and replaces the placeholder set just above.
                        IconAttributesArray[i] = attrs.IconAttributesArray[i].Clone() as ImageAttributes;
                    }
                }
            }

            /// <summary>
            /// Virtual so a derived class can return a copy of its own type through the same call.
            /// </summary>
            public virtual InformationIconAttributes Clone()
            {
                return new InformationIconAttributes(this);
            }
        }

        /// <summary>
        /// Wraps ProgressBar.Attributes in a ViewAttributes so the progress bar's settings travel
        /// together with the view settings of its slot.
        /// </summary>
        public class ProgressBarViewAttributes : ViewAttributes
        {
            public ProgressBar.Attributes ProgressBarAttrs = null;
            public ProgressBarViewAttributes()
            {
            }
            /// <summary>
            /// A null source, or a source without ProgressBarAttrs, returns after the base copy and
            /// leaves ProgressBarAttrs null. Otherwise the field ends up holding the source's
            /// ProgressBarAttrs as assigned on the last line, not a Clone of it.
            /// </summary>
            public ProgressBarViewAttributes(ProgressBarViewAttributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                if (attrs.ProgressBarAttrs == null)
                {
                    return;
                }
                if (ProgressBarAttrs == null)
                {
                    ProgressBarAttrs = new ProgressBar.Attributes();
                }
                ProgressBarAttrs = attrs.ProgressBarAttrs;
            }

            /// <summary>
            /// Returns ViewAttributes; the caller casts back to reach ProgressBarAttrs.
            /// </summary>
            public override ViewAttributes Clone()
            {
                return new ProgressBarViewAttributes(this);
            }
        }
        /// <summary>
        /// Same shape as ProgressBarViewAttributes, wrapping Switch.Attributes.
        /// </summary>
        public class SwitchViewAttributes : ViewAttributes
        {
            public Switch.Attributes SwitchAttrs = null;
            public SwitchViewAttributes()
            {
            }
            /// <summary>
            /// Null source or null SwitchAttrs leaves SwitchAttrs null; otherwise the field ends up
            /// holding the source's SwitchAttrs as assigned on the last line.
            /// </summary>
            public SwitchViewAttributes(SwitchViewAttributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                if (attrs.SwitchAttrs == null)
                {
                    return;
                }
                if (SwitchAttrs == null)
                {
                    SwitchAttrs = new Switch.Attributes();
                }
                SwitchAttrs = attrs.SwitchAttrs;
            }

            public override ViewAttributes Clone()
            {
                return new SwitchViewAttributes(this);
            }
        }
        /// <summary>
        /// Same shape as ProgressBarViewAttributes, wrapping Slider.Attributes.
        /// </summary>
        public class SliderViewAttributes : ViewAttributes
        {
            public Slider.Attributes SliderAttrs = null;
            public SliderViewAttributes()
            {
            }
            /// <summary>
            /// Null source or null SliderAttrs leaves SliderAttrs null; otherwise the field ends up
            /// holding the source's SliderAttrs as assigned on the last line.
            /// </summary>
            public SliderViewAttributes(SliderViewAttributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                if (attrs.SliderAttrs == null)
                {
                    return;
                }
                if (SliderAttrs == null)
                {
                    SliderAttrs = new Slider.Attributes();
                }
                SliderAttrs = attrs.SliderAttrs;
            }

            public override ViewAttributes Clone()
            {
                return new SliderViewAttributes(this);
            }
        }
        /// <summary>
        /// Wraps CheckBox.Attributes; unlike the three wrappers above, its copy constructor calls
        /// Clone on the inner attributes.
        /// </summary>
        public class CheckBoxViewAttributes : ViewAttributes
        {
            public CheckBox.Attributes CheckBoxAttrs = null;
            public CheckBoxViewAttributes()
            {
            }
            public CheckBoxViewAttributes(CheckBoxViewAttributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                if (attrs.CheckBoxAttrs == null)
                {
                    return;
                }
                // If the Clone result is not a CheckBox.Attributes, the as cast yields null and
                // the fallback below installs defaults, so a non-null source always leaves
                // CheckBoxAttrs non-null.
                this.CheckBoxAttrs = attrs.CheckBoxAttrs.Clone() as CheckBox.Attributes;
                if (this.CheckBoxAttrs == null)
                {
                    this.CheckBoxAttrs = new CheckBox.Attributes();
                }
            }

            public override ViewAttributes Clone()
            {
                return new CheckBoxViewAttributes(this);
            }
        }
        /// <summary>
        /// Groups the durations and target values for the focus, dim and selection animations; null
        /// in any field means the value was not set here.
        /// </summary>
        public class AnimationAttributes
        {
            public uint? FocusedInScaleDuration = null;
            public uint? FocusedInOpacityDuration = null;
            public uint? FocusedOutScaleDuration = null;
            public uint? FocusedOutOpacityDuration = null;
            public float? FocusInScale = null;
            public float? FocusOutScale = null;
            public float? FocusInOpacity = null;
            public float? FocusOutOpacity = null;
            public uint? DimOpacityDuration = null;
            public float? DimInOpacity = null;
            public float? DimOutOpacity = null;

            /// <summary>
            /// The selection values come in First and Second pairs for duration and scale, plus in
            /// and out values for opacity and X offset.
            /// </summary>
            public uint? SelectedDurationFirst = null;
            public uint? SelectedDurationSecond = null;
            public float? SelectedScaleFirst = null;
            public float? SelectedScaleSecond = null;
            public float? SelectedInOpacity = null;
            public float? SelectedOutOpacity = null;
            public float? SelectedInOffsetX = null;
            public float? SelectedOutOffsetX = null;
            public AnimationAttributes()
            {
            }
            /// <summary>
            /// Every field is a nullable value type, so plain assignment gives a full independent
            /// copy; changing the copy never changes the source. A null source leaves every field
            /// null.
            /// </summary>
            public AnimationAttributes(AnimationAttributes attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                FocusedInScaleDuration = attrs.FocusedInScaleDuration;
                FocusedInOpacityDuration = attrs.FocusedInOpacityDuration;
                FocusedOutScaleDuration = attrs.FocusedOutScaleDuration;
                FocusedOutOpacityDuration = attrs.FocusedOutOpacityDuration;
                FocusInScale = attrs.FocusInScale;
                FocusOutScale = attrs.FocusOutScale;
                FocusInOpacity = attrs.FocusInOpacity;
                FocusOutOpacity = attrs.FocusOutOpacity;

                DimOpacityDuration = attrs.DimOpacityDuration;
                DimInOpacity = attrs.DimInOpacity;
                DimOutOpacity = attrs.DimOutOpacity;

                SelectedDurationFirst = attrs.SelectedDurationFirst;
                SelectedDurationSecond = attrs.SelectedDurationSecond;
                SelectedScaleFirst = attrs.SelectedScaleFirst;
                SelectedScaleSecond = attrs.SelectedScaleSecond;
                SelectedInOpacity = attrs.SelectedInOpacity;
                SelectedOutOpacity = attrs.SelectedOutOpacity;
                SelectedInOffsetX = attrs.SelectedInOffsetX;
                SelectedOutOffsetX = attrs.SelectedOutOffsetX;
            }

            /// <summary>
            /// Virtual so a derived class can return a copy of its own type.
            /// </summary>
            public virtual AnimationAttributes Clone()
            {
                return new AnimationAttributes(this);
            }
        }

        /// @endcond
        /// <summary>
        /// Represents attributes of TextItem.
        /// </summary>
        /// @bind LineControls,Tizen.TV.NUI.Component
        /// @bind AttributesModel
        /// @ingroup TizenTV_UI_Component_Background
        /// @ingroup TizenTV_UI_Component_Focusable.Optical
        /// @ingroup TizenTV_UI_Component_Dim
        /// @ingroup TATVUXWRT-2602
        public partial class Attributes :Control.Attributes
        {
            /// <summary>
            /// The type of item.
            /// Ex) "white_text_singleline_01"
            /// @UXC(TypeEnum, DefaultValue: "white_text_singleline_01")
            /// </summary>
            internal TypeState? typeState = null;

            /// <summary>
            /// The parentGap is distance from left side of TextItem(parent) to first child component.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? parentGap = null;

            /// <summary>
            /// The siblingGap is distance between child components.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? siblingGap = null;

            /// <summary>
            /// The siblingGap2 is smaller than siblingGap.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? siblingGap2 = null;

            /// <summary>
            /// The informationGap is distance between information icon and MainText, subText1, subText2.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? informationGap = null;

            /// <summary>
            /// The main text UX style name.
            /// @UXC(Enum, DefaultValue: "uxdt_text_body3")
            /// </summary>
            internal string mainTextStyle = null;

            /// <summary>
            /// The sub text 1 UX style name.
            /// @UXC(Enum, DefaultValue: "uxdt_text_subhead2")
            /// </summary>
            internal string subText1Style = null;

            /// <summary>
            /// The sub text 2 UX style name.
            /// @UXC(Enum, DefaultValue: "uxdt_text_subhead2")
            /// </summary>
            internal string subText2Style = null;

            /// <summary>
            /// The icon text UX style name.
            /// @UXC(Enum, DefaultValue: "uxdt_text_subhead3")
            /// </summary>
            internal string iconTextStyle = null;

            /// <summary>
            /// The text area ratio is iconText area width / (iconText area width + main text area width).
            /// <UXC(RatioItem)
            /// </summary>
            internal float? textAreaRatio = null;

            /// <summary>
            /// The main text and sub text gap.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? mainSubTextGap = null;

            /// <summary>
            /// The icon text and main text gap.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? iconTextGap = null;

            /// <summary>
            /// The check icon and main text gap.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? checkIconGap = null;

            /// <summary>
            /// The enlarge state is Table view or others.
            /// @UXC(StateItem)
            /// </summary>
            internal bool? enlargeState = null;

            /// <summary>
            /// The high contrast state.
            /// @UXC(StateItem)
            /// </summary>
            internal bool? highContrastState = null;

            /// <summary>
            /// The main text height.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? mainTextHeight = null;

            /// <summary>
            /// The sub text height.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? subText1Height = null;

            /// <summary>
            /// The checkIcon width.
            /// @UXC(SizeGapItem)
            /// </summary>
            internal float? checkIconWidth = null;

            /// <summary>
            /// The position of check icon.
            /// @UXC(Position)
            /// </summary>
            internal Position checkIconPosition = null;

            /// <summary>
            /// The background color for selected optional Term.
            /// @UXC(Color, DefaultColor:"#FFFFFF")
            /// </summary>
            internal Tizen.NUI.Color bgColorForSelectedOptional = null;

            /// <summary>
            /// The normal optional background URl.
            /// @UXC(Image, DefaultURL: "{UIComponent}/ui_components/bg/uxud_bg_ref_list_1b_dark_160_normal.png")
            /// </summary>
            internal string normalOptionalURL = null;

            /// <summary>
            /// The border of normal optional.
            /// @UXC(Border, DefaultValue: "(12, 12, 12, 12)")
            /// </summary>
            internal Vector4 normalOptionalBorder = null;

            /// <summary>
            /// The border of normal optional for 9 patch.
            /// @UXC(Border, LinkProperty : normalOptionalBorder, IsScalable : false, LinkMode : 1)
            /// </summary>
            internal Vector4 normalOptionalBorderFor9Patch = null;

            /// <summary>
            /// The Background Image Attributes.
            /// @UXC(Rect)
            /// </summary>
            public BGImageAttributes BGImageAttrs = null;

            /// <summary>
            /// The List line image attributes.
            /// @UXC(Image, DefaultURL: "")
            /// </summary>
            public ImageAttributes ListLineImageAttrs = null;

            /// <summary>
            /// The MainIcon Attributes.
            /// @UXC(Image, DefaultURL: "")
            /// </summary>
            public ImageAttributes MainIconAttrs = null;

            /// <summary>
            /// The main text string with attributes.
            /// @UXC(Text, UXTermID: main_text, DefaultText: "")
            /// </summary>
            public TextAttributes MainTextAttrs = null;

            /// <summary>
            /// The sub text1 string with attributes.
            /// @UXC(Text, UXTermID: sub_text1, DefaultText: "")
            /// </summary>
            public TextAttributes SubText1Attrs = null;

            /// <summary>
            /// The sub text2 string with attributes.
            /// @UXC(Text, UXTermID: sub_text2, DefaultText: "")
            /// </summary>
            public TextAttributes SubText2Attrs = null;

            /// <summary>
            /// The icon text string with attributes.
            /// @UXC(Text, UXTermID: icon_text, DefaultText: "")
            /// </summary>
            public TextAttributes IconTextAttrs = null;

            /// <summary>
            /// The CheckIcon Attributes.
            /// @UXC(Image)
            /// </summary>
            public ImageAttributes CheckIconAttrs = null;

            /// <summary>
            /// The InformationIcon Attributes.
            /// @UXC(Image, URLSize: 4)
            /// </summary>
            public InformationIconAttributes InformationIconAttrs = null;

            /// <summary>
            /// The ProgressBar Attributes.
            /// @UXC(Item: ProgressBar)
            /// </summary>
            public ProgressBarViewAttributes ProgressBarViewAttrs = null;

            /// <summary>
            /// The Switch Attributes.
            /// @UXC(Item: Switch)
            /// </summary>
            public SwitchViewAttributes SwitchViewAttrs = null;
            /// <summary>
            /// The Slider Attributes.
            /// @UXC(Item: Slider)
            /// </summary>
            public SliderViewAttributes SliderViewAttrs = null;
            /// <summary>
            /// The CheckBox Attributes.
            /// @UXC(Item: CheckBox)
            /// </summary>
            public CheckBoxViewAttributes CheckBoxViewAttrs = null;
            /// <summary>
            /// The animations attributes.
            /// @UXC(Item: ComponentAnimation)
            /// </summary>
            public AnimationAttributes AnimationAttrs = null;

            /// <summary>
            /// Leaves every field null, meaning unset.
            /// </summary>
            public Attributes()
            {
            }
            /// <summary>
            /// The base constructor copies the Control.Attributes part first. A null source returns
            /// right after it. Otherwise the two helpers run before the internal layout values are
            /// copied. Position, color and URL are assigned directly rather than cloned.
            /// </summary>
            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                SetAtttibutesForImageTextIcon(attrs);
                SetAtttibutesForComponents(attrs);

                this.typeState = attrs.typeState;
                this.parentGap = attrs.parentGap;
                this.siblingGap = attrs.siblingGap;
                this.siblingGap2 = attrs.siblingGap2;
                this.informationGap = attrs.informationGap;
                this.mainTextStyle = attrs.mainTextStyle;
                this.subText1Style = attrs.subText1Style;
                this.subText2Style = attrs.subText2Style;
                this.iconTextStyle = attrs.iconTextStyle;
                this.textAreaRatio = attrs.textAreaRatio;
                this.mainSubTextGap = attrs.mainSubTextGap;
                this.iconTextGap = attrs.iconTextGap;
                this.checkIconGap = attrs.checkIconGap;
                this.enlargeState = attrs.enlargeState;
                this.highContrastState = attrs.highContrastState;
                this.mainTextHeight = attrs.mainTextHeight;
                this.subText1Height = attrs.subText1Height;
                this.checkIconWidth = attrs.checkIconWidth;
                this.checkIconPosition = attrs.checkIconPosition;
                this.bgColorForSelectedOptional = attrs.bgColorForSelectedOptional;
                // The border is taken only when the source has one, so a null source border leaves
                // this field as it was. The Vector4 created just below is then replaced by the
                // source's own Vector4.
                if (attrs.normalOptionalBorder != null)
                {
                    if (normalOptionalBorder == null)
                    {
                        normalOptionalBorder = new Vector4();
                    }
                    normalOptionalBorder = attrs.normalOptionalBorder;
                }
                // Same handling as normalOptionalBorder: only a non-null source value is taken,
                // and the field ends holding the source's own Vector4.
                if (attrs.normalOptionalBorderFor9Patch != null)
                {
                    if (normalOptionalBorderFor9Patch == null)
                    {
                        normalOptionalBorderFor9Patch = new Vector4();
                    }
                    normalOptionalBorderFor9Patch = attrs.normalOptionalBorderFor9Patch;
                }
                this.normalOptionalURL = attrs.normalOptionalURL;
            }
        }

        /// <summary>
        /// Re-lays out the child views after the main icon is turned on or off, choosing the
        /// children from the resolved style type. Example: WhiteSingleline04 updates main text, sub
        /// text 1, the check icon position and icon text, but not sub text 2.
        /// </summary>
        private void UpdateComponentsByMainIconEnabled()
        {
            // StyleTypeState gives the effective type; None means no known layout, so nothing is
            // touched.
            TypeState resultTypeState = StyleTypeState();
            TNLog.I("typeState = " + resultTypeState.ToString());
            if (resultTypeState == TypeState.None)
            {
                return;
            }
            // Main text is sized, positioned and scrolled for every type other than None; the
            // order follows size, then position, then scroll.
            ApplyMainTextSize();
            ApplyMainTextPosition();
            UpdateMainTextScroll();
            // Only these seven types show sub text 1 in this path.
            if (resultTypeState == TypeState.WhiteSingleline03 ||
                resultTypeState == TypeState.WhiteSingleline04 ||
                resultTypeState == TypeState.WhiteSingleline05 ||
                resultTypeState == TypeState.WhiteMultiline01 ||
                resultTypeState == TypeState.WhiteMultiline01_Expand ||
                resultTypeState == TypeState.WhiteMultiline02 ||
                resultTypeState == TypeState.WhiteMultiline03)
            {
                ApplySubText1Size();
                ApplySubText1Position();
                UpdateSubText1Scroll();
            }
            // Sub text 2 belongs to the two multiline types that have a second sub line.
            if (resultTypeState == TypeState.WhiteMultiline02 ||
                resultTypeState == TypeState.WhiteMultiline03)
            {
                ApplySubText2Size();
                ApplySubText2Position();
                UpdateSubText2Scroll();
            }
            // CheckIcon position
            if (resultTypeState == TypeState.WhiteSingleline02 ||
                resultTypeState == TypeState.WhiteSingleline02_Expand ||
                resultTypeState == TypeState.WhiteSingleline04 ||
                resultTypeState == TypeState.WhiteMultiline01 ||
                resultTypeState == TypeState.WhiteMultiline01_Expand ||
                resultTypeState == TypeState.WhiteMultiline02 ||
                resultTypeState == TypeState.WhiteMultiline03)
            {
                // Both WhiteMultiline01 variants are included here; ApplyCheckIconPosition then
                // decides between a computed and a fixed position from the main icon type.
                ApplyCheckIconPosition();
            }
            // Icon text is laid out only for these two types.
            if (resultTypeState == TypeState.WhiteSingleline04 ||
                resultTypeState == TypeState.WhiteMultiline02)
            {
                // Size is applied before position, as for the other texts.
                ApplyIconTextSize();
                ApplyIconTextPosition();
            }
        }

        /// <summary>
        /// Re-applies text sizes after the information icon is turned on or off; compared with the
        /// main icon path, it mostly resizes and rescrolls and rarely repositions. Example:
        /// WhiteMultiline03 only resizes and rescrolls sub text 1.
        /// </summary>
        private void UpdateComponentsByInformationIconEnabled()
        {
            // None means no known layout, so the method returns without changes.
            TypeState resultTypeState = StyleTypeState();
            if (resultTypeState == TypeState.None)
            {
                return;
            }
            // The four multiline types skip the main text here; all other types resize the main
            // text and update its scroll, but do not reposition it.
            if (!(resultTypeState == TypeState.WhiteMultiline01 ||
                resultTypeState == TypeState.WhiteMultiline01_Expand ||
                resultTypeState == TypeState.WhiteMultiline02 ||
                resultTypeState == TypeState.WhiteMultiline03))
            {
                ApplyMainTextSize();
                UpdateMainTextScroll();
            }
            // For these types sub text 1 gets size, position and scroll.
            if (resultTypeState == TypeState.WhiteSingleline03 ||
                resultTypeState == TypeState.WhiteSingleline04 ||
                resultTypeState == TypeState.WhiteSingleline05 ||
                resultTypeState == TypeState.WhiteMultiline01 ||
                resultTypeState == TypeState.WhiteMultiline01_Expand)
            {
                ApplySubText1Size();
                ApplySubText1Position();
                UpdateSubText1Scroll();
            }

            // WhiteMultiline02 resizes and rescrolls sub text 1 without moving it, while sub text
            // 2 is sized, positioned and rescrolled.
            if (resultTypeState == TypeState.WhiteMultiline02)
            {
                ApplySubText1Size();
                ApplySubText2Size();
                ApplySubText2Position();
                UpdateSubText1Scroll();
                UpdateSubText2Scroll();
            }
            else if (resultTypeState == TypeState.WhiteMultiline03)
            {
                // WhiteMultiline03 touches only sub text 1, and does not move it.
                ApplySubText1Size();
                UpdateSubText1Scroll();
            }
        }

        /// <summary>
        /// Places the check icon: an explicit Position in CheckIconAttrs is used as given;
        /// otherwise it is computed from the gaps and icon sizes, or taken from checkIconPosition,
        /// depending on type and main icon size.
        /// </summary>
        private void ApplyCheckIconPosition()
        {
            // Without the check icon view or its attributes there is nothing to place.
            if (checkIcon == null || textItemAttrs.CheckIconAttrs == null)
            {
                return;
            }
            TNLog.I("Apply CheckIcon Position");
            float x = 0;
            float y = 0;
            // An explicit position takes priority over any computed one, for every type.
            if (textItemAttrs.CheckIconAttrs.Position != null)
            {
                x = textItemAttrs.CheckIconAttrs.Position.X;
                y = textItemAttrs.CheckIconAttrs.Position.Y;
                TNLog.I("CheckIconAttrs.Position, x = " + x.ToString() +
                    ", y = " + y.ToString());
            }
            else
            {
                TypeState resultTypeState = StyleTypeState();
                // WhiteMultiline01 and its Expand variant join this computed branch only with a
                // Large main icon; with a Small icon they use the fixed position in the branch
                // below.
                if (resultTypeState == TypeState.WhiteSingleline02 ||
                    resultTypeState == TypeState.WhiteSingleline02_Expand ||
                    resultTypeState == TypeState.WhiteSingleline04 ||
                    ((resultTypeState == TypeState.WhiteMultiline01 ||
                    resultTypeState == TypeState.WhiteMultiline01_Expand) &&
                    mainIconType == MainIconTypes.Large) ||
                    resultTypeState == TypeState.WhiteMultiline02 ||
                    resultTypeState == TypeState.WhiteMultiline03)
                {
                    // The item's own height centres the main icon vertically in the formula below.
                    float parentHeight = this.Size2D.Height;
                    float parentWidth = 0;
                    if (textItemAttrs.parentGap != null)
                    {
                        // A missing parentGap or checkIconGap counts as zero.
                        parentWidth = textItemAttrs.parentGap ?? default(float);
                    }
                    float checkIconGap = 0;
                    if (textItemAttrs.checkIconGap != null)
                    {
                        checkIconGap = textItemAttrs.checkIconGap ?? default(float);
                    }
                    float checkIconWidth = 0;
                    float checkIconHeight = 0;
                    float mainIconWidth = 0;
                    float mainIconHeight = 0;
                    // A check icon without Size is treated as zero wide, so it is not shifted
                    // left.
                    if (textItemAttrs.CheckIconAttrs.Size != null)
                    {
                        checkIconWidth = textItemAttrs.CheckIconAttrs.Size.Width;
                        checkIconHeight = textItemAttrs.CheckIconAttrs.Size.Height;
                    }
                    // The runtime mainIconSize takes priority over MainIconAttrs.Size; if neither
                    // exists, the main icon counts as 0 by 0.
                    if (mainIconSize != null)
                    {
                        mainIconWidth = mainIconSize.Width;
                        mainIconHeight = mainIconSize.Height;
                        TNLog.I("mainIconSize != null, mainIconWidth = " + mainIconWidth.ToString() +
                            ", mainIconHeight = " + mainIconHeight.ToString());
                    }
                    else
                    {
                        if (textItemAttrs.MainIconAttrs != null)
                        {
                            if (textItemAttrs.MainIconAttrs.Size != null)
                            {
                                mainIconWidth = textItemAttrs.MainIconAttrs.Size.Width;
                                mainIconHeight = textItemAttrs.MainIconAttrs.Size.Height;
                                TNLog.I("MainIconAttrs.Size != null, mainIconWidth = " + mainIconWidth.ToString() +
                                ", mainIconHeight = " + mainIconHeight.ToString());
                            }
                        }
                    }
                    // Aligns the check icon's right edge with the main icon's right edge, moved in
                    // by the gap and right by the check box space. Example: parentGap 20, main
                    // icon width 80, check icon width 24, gap 4 and 0 for the check box give 20 +
                    // 80 - 24 - 4 = 72.
                    x = parentWidth + mainIconWidth - checkIconWidth - checkIconGap +
                        UsedSpaceByCheckBox();
                    // Puts the check icon at the main icon's top edge, moved down by the gap.
                    // Example: item height 100, main icon height 80 and gap 4 give (100 - 80) / 2
                    // + 4 = 14.
                    y = (parentHeight - mainIconHeight) / 2 + checkIconGap;
                    TNLog.I("x = " + x.ToString() +
                    ", y = " + y.ToString());
                }
                else if ((resultTypeState == TypeState.WhiteMultiline01 ||
                    resultTypeState == TypeState.WhiteMultiline01_Expand) &&
                    mainIconType == MainIconTypes.Small)
                {
                    // Without checkIconPosition, the Small-icon case falls through to (0, 0).
                    if (textItemAttrs.checkIconPosition != null)
                    {
                        x = textItemAttrs.checkIconPosition.X;
                        y = textItemAttrs.checkIconPosition.Y;
                    }
                }
            }
            // Types outside both branches also land at (0, 0), since x and y keep their initial
            // zero.
            checkIcon.Position = new Position(x, y, 0);
            // In RTL the mirroring step runs after the position above has been set; in LTR the
            // position stays as computed.
            if (uiDirection == UIDirection.RTL)
            {
                RelayoutCheckIcon();
            }
        }

        /// <summary>
        /// Maps the stored boolean to the switch: true to On, false to Off; no switch view means
        /// nothing to update.
        /// </summary>
        private void UpdateSwitchState()
        {
            if (switchObj == null)
            {
                return;
            }
            TNLog.I("Update Switch state = " + switchState.ToString());
            switchObj.CurrentState = switchState ? Switch.OnOffStates.On : Switch.OnOffStates.Off;
        }

        /// <summary>
        /// A null slider or a null stored value leaves the slider as it is, so null means not set
        /// rather than zero.
        /// </summary>
        private void UpdateSliderMinValue()
        {
            if (slider == null || sliderMinValue == null)
            {
                return;
            }
            TNLog.I("Update Slider min value = " + sliderMinValue);
            slider.MinValue = sliderMinValue ?? default(int);
        }
        /// <summary>
        /// Same rule as the minimum: nothing happens until both the slider and a value exist.
        /// </summary>
        private void UpdateSliderMaxValue()
        {
            if (slider == null || sliderMaxValue == null)
            {
                return;
            }
            TNLog.I("Update Slider max value = " + sliderMaxValue);
            slider.MaxValue = sliderMaxValue ?? default(int);
        }
        /// <summary>
        /// Same rule: both the slider and a stored value must exist before the value is pushed.
        /// </summary>
        private void UpdateSliderCurrentValue()
        {
            if (slider == null || sliderCurrentValue == null)
            {
                return;
            }
            TNLog.I("Update Slider current value = " + sliderCurrentValue);
            slider.CurrentValue = sliderCurrentValue ?? default(int);
        }

        /// <summary>
        /// The progress bar values are unsigned; a null stored value or a missing bar leaves the
        /// bar as it is.
        /// </summary>
        private void UpdateProgressBarMaxValue()
        {
            if (progressBarMaxValue == null || progressBar == null)
            {
                return;
            }
            TNLog.I("Update ProgressBar max value = " + progressBarMaxValue.Value.ToString());
            progressBar.MaxValue = progressBarMaxValue ?? default(uint);
        }
        /// <summary>
        /// Same rule as the maximum value.
        /// </summary>
        private void UpdateProgressBarMinValue()
        {
            if (progressBarMinValue == null || progressBar == null)
            {
                return;
            }
            TNLog.I("Update ProgressBar min value = " + progressBarMinValue.Value.ToString());
            progressBar.MinValue = progressBarMinValue ?? default(uint);
        }
        /// <summary>
        /// Same rule as the maximum value.
        /// </summary>
        private void UpdateProgressBarCurrentValue()
        {
            if (progressBarCurrentValue == null || progressBar == null)
            {
                return;
            }
            TNLog.I("Update ProgressBar current value = " + progressBarCurrentValue.Value.ToString());
            progressBar.CurrentValue = progressBarCurrentValue ?? default(uint);
        }
        /// <summary>
        /// Only WhiteMultiline02 controls the bar's visibility here. With the ProgressBar
        /// component, the bar is shown while focused and hidden otherwise. With no component it is
        /// hidden. Any other component type, or any other style type, leaves the visibility as it
        /// was.
        /// </summary>
        private void UpdateProgressBarByState()
        {
            TypeState resultTypeState = StyleTypeState();
            if (resultTypeState == TypeState.WhiteMultiline02)
            {
                if (progressBar != null)
                {
                    if (componentTypes == ComponentTypes.ProgressBar)
                    {
                        if (isFocused == true)
                        {
                            progressBar.Show();
                        }
                        else
                        {
                            progressBar.Hide();
                        }
                    }
                    else if (componentTypes == ComponentTypes.None)
                    {
                        progressBar.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Anchors the check box at the top-right corner in RTL and at the top-left corner in LTR,
        /// then negates PositionX. Example: X 30 becomes -30 in RTL, placing the check box's right
        /// edge 30 in from the parent's right edge. Each call flips the sign, so two calls restore
        /// the value; any other direction only sets PositionUsesPivotPoint.
        /// </summary>
        private void RelayoutCheckBox()
        {
            if (checkBox == null) {
                return;
            }
            // Needed so that the pivot point chosen below decides which edge of the check box
            // PositionX measures from.
            checkBox.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.RTL)
            {
                checkBox.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                checkBox.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                checkBox.PositionX = -checkBox.PositionX;
            }
            else if (uiDirection == UIDirection.LTR)
            {
                checkBox.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                checkBox.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                checkBox.PositionX = -checkBox.PositionX;
            }
        }

        /// <summary>
        /// Same pattern as RelayoutCheckBox, applied to the main icon: the corner anchor follows
        /// the direction, and each call negates PositionX.
        /// </summary>
        private void RelayoutMainIcon()
        {
            if (mainIcon == null) {
                return;
            }
            mainIcon.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.RTL)
            {
                mainIcon.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                mainIcon.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                mainIcon.PositionX = -mainIcon.PositionX;
            }
            else if (uiDirection == UIDirection.LTR)
            {
                mainIcon.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                mainIcon.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                mainIcon.PositionX = -mainIcon.PositionX;
            }
        }

        /// <summary>
        /// Same pattern for the main text: anchored at the top-right in RTL and at the top-left in
        /// LTR, with PositionX negated on every call.
        /// </summary>
        private void RelayoutMainText()
        {
            if (mainText == null)
            {
                return;
            }
            mainText.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.RTL)
            {
                mainText.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                mainText.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                mainText.PositionX = -mainText.PositionX;
            }
            else if (uiDirection == UIDirection.LTR)
            {
                mainText.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                mainText.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                mainText.PositionX = -mainText.PositionX;
            }
        }
        /// <summary>
        /// Same pattern for sub text 1; a missing view returns without change, as in the other
        /// Relayout methods.
        /// </summary>
        private void RelayoutSubText1()
        {
            if (subText1 == null)
            {
                return;
            }
            subText1.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.RTL)
            {
                subText1.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                subText1.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                subText1.PositionX = -subText1.PositionX;
            }
            else if (uiDirection == UIDirection.LTR)
            {
                subText1.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                subText1.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                subText1.PositionX = -subText1.PositionX;
            }
        }
    }
    /// @endcond
}
