#define TV_NUI_DEBUG
#define TV_NUI_INFO
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// TextItem
    /// </summary>
    public partial class TextItem : Control
    {
        /// <summary>
        /// Enumeration for Types of TextItem.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        internal enum TypeState
        {
            /// <summary>
            /// Invalid type.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            None = 0,

            Unknown = None,

            UndefinedType = None,

            Unspecified = None,

            /// <summary>
            /// White text item type with single line and subtext is not supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline01,

            /// <summary>
            /// White text item type with single line and subtext is not supported, if text is too long text label to be expand.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline01_Expand,

            /// <summary>
            /// White text item type with single line and subtext is supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline02,

            /// <summary>
            /// White text item type with single line and subtext is supported, if text is too long text label to be expand.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline02_Expand,

            /// <summary>
            /// White text item type with single line and icon image is supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline03,

            /// <summary>
            /// White text item type with single line and icon image is supported, icon image size is too large.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline04,

            /// <summary>
            /// White text item type with single line and icon image is supported, progress bar is supported and progress bar replaces subtext position.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline05,

            /// <summary>
            /// White text item type with single line and icon image is supported, and switch button is supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline06,

            /// <summary>
            /// White text item type with single line and icon image is supported, and slider button is supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteSingleline07,

            /// <summary>
            /// White text item type with multi line and subtext is not supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteMultiline01,

            /// <summary>
            /// White text item type with multi line and subtext is not supported, if text is too long text label to be expand.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteMultiline01_Expand,

            /// <summary>
            /// White text item type with multi line and subtext are both supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteMultiline02,

            /// <summary>
            /// White text item type with multi line and icon image are both supported.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            WhiteMultiline03,
        }

        /// <summary>
        /// Enumeration for current states of TextItem.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        internal enum CurrentState
        {
            /// <summary>
            /// Normal state.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Normal = 0,

            /// <summary>
            /// Focused state.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Focused,

            /// <summary>
            /// Selected state.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Selected,
        }

        /// <summary>
        /// Enumeration for NormalTypes of TextItem.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public enum NormalTypes
        {
            /// <summary>
            /// default normal.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Default = 0,

            /// <summary>
            /// optional normal.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Optional = 1,
        }

        /// <summary>
        /// Enumeration for SelectedTypes of TextItem.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public enum SelectedTypes
        {
            /// <summary>
            /// default selected.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Default = 0,

            /// <summary>
            /// optional selected.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Optional = 1,
        }

        /// <summary>
        /// Enumeration for ComponentTypes of TextItem.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public enum ComponentTypes
        {
            /// <summary>
            /// None component.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            None = 0,

            ComponentTypesOff = None,

            /// <summary>
            /// Specifies progress bar.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            ProgressBar = 1,

            /// <summary>
            /// Specifies Switch.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Switch = 2,

            /// <summary>
            /// Specifies Slider.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Slider = 3,
        }


        /// <summary>
        /// Enumeration for SelectedStates of TextItem.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public enum SelectedStates
        {
            /// <summary>
            /// Unselected.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            UnSelected = 0,

            /// <summary>
            /// Selected.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Selected = 1,
        }

        /// <summary>
        /// Enumeration for MainIconTypes of TextItem.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public enum MainIconTypes
        {
            /// <summary>
            /// Small Icon.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Small = 0,

            Normal = Small,

            /// <summary>
            /// Large Icon.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            Large = 1,
        }

        /// <summary>
        /// This class is an attribute class for <see cref="Tizen.TV.NUI.TextItem"/>.
        /// It is used to store and share the attributes of a TextItem.
        /// </summary>
        /// <remarks>
        /// Setting attributes through this class can improve performance compared to
        /// Setting through the functions with the same function in TextItem when you create multiple TextItems.
        /// This is because the sharing function first saves the given attributes, and uses
        /// the saved attributes when TextItem is initialized.
        /// This means that when there are no attributes to use when TextItem is initialized,
        /// Default's attributes are used.
        /// </remarks>
        /// <seealso cref="TextItem.Attributes.MainTextAttrs"/>
        /// <seealso cref="TextItem.Attributes.SubText1Attrs"/>
        /// <seealso cref="TextItem.Attributes.SubText2Attrs"/>
        /// <seealso cref="TextItem.Attributes.BGImageAttrs"/>
        /// <seealso cref="TextItem.Attributes.IconTextAttrs"/>
        /// <seealso cref="TextItem.Attributes.MainIconAttrs"/>
        /// <seealso cref="TextItem.Attributes.CheckIconAttrs"/>
        /// <seealso cref="TextItem.Attributes.InformationIconAttrs"/>
        /// <seealso cref="TextItem.Attributes.ListLineImageAttrs"/>
        /// <seealso cref="TextItem.Attributes.ProgressBarViewAttrs"/>
        /// <seealso cref="TextItem.Attributes.SwitchViewAttrs"/>
        /// <seealso cref="TextItem.Attributes.SliderViewAttrs"/>
        /// <seealso cref="TextItem.Attributes.CheckBoxViewAttrs"/>
        /// <seealso cref="TextItem.Attributes.AnimationAttrs"/>
        public partial class Attributes : Control.Attributes
        {
            /// <summary>
            /// Clone a Attribute
            /// </summary>
            /// <returns></returns>
            /// <since_tizen> 7 </since_tizen>
            /// <exception cref="ArgumentException">Thrown when failed because of invalid value</exception>
            /// <feature>http://tizen.org/feature/screen.size.normal.1080.1920</feature>
            /// <feature>http://tizen.org/feature/screen.size.large.1080.1920</feature>
            public override Control.Attributes Clone()
            {
                // Clone goes through the copy constructor. The result is typed as
                // Control.Attributes, so callers cast it back to TextItem.Attributes.
                TNLog.I("Clone Attributes");
                return new TextItem.Attributes(this);
            }

            /// <summary>
            /// Copies into this instance the image, text and icon settings that are set in attrs.
            /// An entry that is null in attrs leaves this instance's own value as it is, so a
            /// partial attrs overrides only what it sets. Each copied entry is a clone, so this
            /// instance never holds the same object as attrs.
            /// </summary>
            private void SetAtttibutesForImageTextIcon(TextItem.Attributes attrs)
            {
                if (attrs.BGImageAttrs != null)
                {
                    if (BGImageAttrs == null)
                    {
                        BGImageAttrs = new BGImageAttributes();
                    }
                    // The clone replaces whatever was here before, including the instance created
                    // just above. Because of the `as` cast, a clone of some other type would leave
                    // this field null.
                    BGImageAttrs = attrs.BGImageAttrs.Clone() as BGImageAttributes;
                }

                if (attrs.ListLineImageAttrs != null)
                {
                    if (ListLineImageAttrs == null)
                    {
                        ListLineImageAttrs = new ImageAttributes();
                    }
                    ListLineImageAttrs = attrs.ListLineImageAttrs.Clone() as ImageAttributes;
                }

                if (attrs.MainIconAttrs != null)
                {
                    if (MainIconAttrs == null)
                    {
                        MainIconAttrs = new ImageAttributes();
                    }

                    MainIconAttrs = attrs.MainIconAttrs.Clone() as ImageAttributes;
                }

                if (attrs.MainTextAttrs != null)
                {
                    if (MainTextAttrs == null)
                    {
                        MainTextAttrs = new TextAttributes();
                    }
                    MainTextAttrs = attrs.MainTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.SubText1Attrs != null)
                {
                    if (SubText1Attrs == null)
                    {
                        SubText1Attrs = new TextAttributes();
                    }
                    SubText1Attrs = attrs.SubText1Attrs.Clone() as TextAttributes;
                }

                if (attrs.SubText2Attrs != null)
                {
                    if (SubText2Attrs == null)
                    {
                        SubText2Attrs = new TextAttributes();
                    }
                    SubText2Attrs = attrs.SubText2Attrs.Clone() as TextAttributes;
                }

                if (attrs.IconTextAttrs != null)
                {
                    if (IconTextAttrs == null)
                    {
                        IconTextAttrs = new TextAttributes();
                    }
                    IconTextAttrs = attrs.IconTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.CheckIconAttrs != null)
                {
                    if (CheckIconAttrs == null)
                    {
                        CheckIconAttrs = new ImageAttributes();
                    }
                    CheckIconAttrs = attrs.CheckIconAttrs.Clone() as ImageAttributes;
                }

                if (attrs.InformationIconAttrs != null)
                {
                    if (InformationIconAttrs == null)
                    {
                        InformationIconAttrs = new InformationIconAttributes();
                    }
                    // This entry takes the result of Clone without a cast, unlike the other
                    // entries.
                    InformationIconAttrs = attrs.InformationIconAttrs.Clone();
                }

            }

            /// <summary>
            /// Applies the same merge rule to the component settings (progress bar, switch, slider,
            /// check box, animation): a null entry in attrs keeps the current value, and a non-null
            /// one is replaced by a clone.
            /// </summary>
            private void SetAtttibutesForComponents(TextItem.Attributes attrs)
            {
                if (attrs.ProgressBarViewAttrs != null)
                {
                    if (ProgressBarViewAttrs == null)
                    {
                        ProgressBarViewAttrs = new ProgressBarViewAttributes();
                    }
                    // The clone replaces the instance created above. A clone of a different type
                    // would leave this field null through the `as` cast.
                    ProgressBarViewAttrs = attrs.ProgressBarViewAttrs.Clone() as ProgressBarViewAttributes;
                }

                if (attrs.SwitchViewAttrs != null)
                {
                    if (SwitchViewAttrs == null)
                    {
                        SwitchViewAttrs = new SwitchViewAttributes();
                    }
                    SwitchViewAttrs = attrs.SwitchViewAttrs.Clone() as SwitchViewAttributes;
                }

                if (attrs.SliderViewAttrs != null)
                {
                    if (SliderViewAttrs == null)
                    {
                        SliderViewAttrs = new SliderViewAttributes();
                    }
                    SliderViewAttrs = attrs.SliderViewAttrs.Clone() as SliderViewAttributes;
                }

                if (attrs.CheckBoxViewAttrs != null)
                {
                    if (CheckBoxViewAttrs == null)
                    {
                        CheckBoxViewAttrs = new CheckBoxViewAttributes();
                    }
                    CheckBoxViewAttrs = attrs.CheckBoxViewAttrs.Clone() as CheckBoxViewAttributes;
                }

                if (attrs.AnimationAttrs != null)
                {
                    if (AnimationAttrs == null)
                    {
                        AnimationAttrs = new AnimationAttributes();
                    }

                    // AnimationAttrs also takes the result of Clone without a cast.
                    AnimationAttrs = attrs.AnimationAttrs.Clone();
                }

            }
        }
    }
}
