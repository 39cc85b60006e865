using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TextItem can be used to show the text.
    /// </summary>
    public partial class TextItem : Control
    {
        /// <summary>
        /// Upper bound on information icons. The InformaitionURLArray setter truncates longer
        /// arrays to this count.
        /// </summary>
        private const int informationIconMaxCount = 4; /**< The maximum count of information icon. */
        private const int currentStateCount = 3; /**< The current state can be combination of selected, focused and enabled. *maximum count is "3" */
        private const int informationIconArrayMaxCount = 4; /**< The maximum count of informationIconArray. */

        private static TextItem CreateInstance()
        {
            TNLog.I("static CreateInstance", "CreateInstance", "TextItem.cs", 886);
            return new TextItem();
        }
        static TextItem()
        {
            TNLog.I("static TextItem", ".cctor", "TextItem.cs", 895);
        }

        /*****************************************************************
         ** Declare Object
         ******************************************************************/

        private View rootView = null; /**< The root container for TextItem. */
        private ImageView backgroundView = null; /**< The background image view. */
        private TextLabel mainText = null; /**< The text object of main. */
        private TextLabel subText1 = null; /**< The text object of subText1. */
        private TextLabel subText2 = null; /**< The text object of subText2. */
        private TextLabel iconText = null; /**< The text object of iconText. */
        private ImageView mainIcon = null; /**< The main icon object of TextItem. */
        private ImageView checkIcon = null; /**< The check icon object of TetItem. */
        private View informationRootView = null; /**< The root container for information icon. */
        private ImageView[] informationIconArray = null; /**< The container used to store the informationIcon array object of TextItem. */
        private ImageView listLineView = null; /**< The list line object of TextItem. */
        private ProgressBar progressBar = null; /**< The ProgressBar object of TextItem. */
        private Switch switchObj = null; /**< The Switch onject of TextItem. */
        private Slider slider = null; /**< The Slider object of TextItem. */
        private CheckBox checkBox = null; /**< The CheckBox object of TextItem. */

        // State
        private bool isFocused = false; /**< Whether the current state is Focused. */
        private bool isSelected = false; /**< Whether the current state is Selelcted. */
        private bool isEnabled = true; /**< Whether the current state is Enabled. */
        private bool isEditabled = false; /**< Whether the current state is Editabled.*/
        private SelectedStates selectedState = SelectedStates.UnSelected; /**< The selected state of TextItem. */

        // Animation Player
        private AnimationPlayer focusInAni = null; /**< The animation player used when Focus is changed to false. */
        private AnimationPlayer focusOutAni = null; /**< The animation player used when Focus is changed to true. */
        private AnimationPlayer dimInAni = null; /**< The animation player used when Enalbed is changed to false. */
        private AnimationPlayer dimOutAni = null; /**< The animation player used when Enalbed is changed to true. */
        private AnimationPlayer selectedInAni = null; /**< The animation player used when Selected is changed to false. */
        private AnimationPlayer selectedOutAni = null; /**< The animation player used when Selected is changed to true. */

        // User Storage Value
        private bool isMainIconEnabled = false; /**< : Whether the MainIcon is enabled. */
        /// <summary>
        /// A non-null value here overrides the style's MainIconAttrs resource URL in the getter.
        /// </summary>
        private string mainIconURL = null; /**< : The image absolute path of MainIcon. */
        private Size2D mainIconSize = null; /**< : The size of MainIcon. */
        private string mainTextContent = null; /**< : The content of MainText. */
        private string subText1Content = null; /**< : The content of SubText1. */
        private string subText2Content = null; /**< : The content of SubText2. */
        private string iconTextContent = null; /**< : The content of IconText. */
        /// <summary>
        /// Holds at most informationIconMaxCount entries, because the setter truncates longer
        /// input.
        /// </summary>
        private string[] informationIconURLArray = null; /**< : The container used to store the informationIconURL array object of TextItem. */
        private float mainTextWidth = 0.0f; /**< : The width of MainText. */
        private float mainTextPosX = 0.0f; /**< : The position X-axis of MainText. */
        private float subText1Width = 0.0f; /**< : The width of SubText1. */
        private float subText1PosX = 0.0f; /**< : The position X-axis of SubText1. */
        private ComponentTypes componentTypes = ComponentTypes.None; /**< : The type of new component. */
        private float? componentWidth = null; /**< : The width of newcomponent. */
        private uint? progressBarMaxValue = null; /**< : The maximum value of ProgressBar. */
        private uint? progressBarMinValue = null; /**< : The minimum value of ProgressBar. */
        private uint? progressBarCurrentValue = null; /**< : The current value of ProgressBar. */
        private bool isListLineEnabled = false; /**< : whether the list line is enabled. */
        private bool switchState = false; /**< : The state of Switch. */
        private int? sliderMinValue = null; /**< The minimum value of Slider. */
        private int? sliderMaxValue = null; /**< The maximum value of Slider. */
        private int? sliderCurrentValue = null; /**< The current value of Slider. */
        private UIDirection uiDirection = UIDirection.Ltr; /**< The UI direction. */
        private bool isTriggeredByFosucIn = false; /**< Whether the focus is in state by focus in. */
        private MainIconTypes mainIconType = MainIconTypes.Large; /**< The size type of main icon. */
        /// <summary>
        /// This stays null until a value is set. Values at or outside 0 and 1 never reach this
        /// field.
        /// </summary>
        private float? mainTextOccupyRatio = null; /**< The main text width's occupy ratio at the SubText1 width. */
        private SelectedTypes selectedType = SelectedTypes.Default; /**< The selected type. */
        private NormalTypes normalType = NormalTypes.Default; /**< The normal type. */
        private bool isSubTextSlidingEnabled = false; /**< Whether subText has the sliding feature. */
        private bool isMainTextEnalbeMarkup = false; /**< Whether mainText has the markup feature. */
        private TextItem.Attributes textItemAttrs = null;

        /**
         * @brief : Creates a TextItem.
         * @since_tizen 6
         */
        public TextItem()
        {
            // Field initializers run before the base constructor, so this check keeps any
            // attributes already assigned during base construction. It only creates defaults when
            // nothing filled the field.
            if (textItemAttrs == null)
            {
                textItemAttrs = new Attributes();
            }
            Initialize();
        }

        /// <summary>
        /// Creates a TextItem control applying TextItemStyle through by string type.
        /// </summary>
        /// <param name="style">Style name for component.
        /// The style name should be one of the supported one.</param>
        /// <example_disable>
        /// <code>
        /// <![CDATA[
        /// TextItem item1 = new TextItem("TextItemStyle1");
        /// Layer.Add(item1);
        /// ]]>
        /// </code>
        /// </example_disable>
        /// <since_tizen 6>
        /// <pre_condition>"TextItem.cs" is included.</pre_condition>
        /// <post_condition>"TextItem" is instantiated as type of "TextItem".</post_condition>
        public TextItem(string style) : base(style, "TextItem")
        {
            TNLog.I("Constructor with style = " + style, ".ctor", "TextItem.cs", 917);

            // Field initializers run before base(style, "TextItem"), so attributes set during base
            // construction are kept. Defaults are only created when the field is still null.
            if (textItemAttrs == null)
            {
                textItemAttrs = new Attributes();
            }

            Initialize();
        }

        /// <summary>
        /// Creates a TextItem control applying TextItemStyle through by Attributes.
        /// </summary>
        /// <param name="attrs">This indicates the Attributes set.</param>
        /// <example_disable>
        /// <code>
        /// <![CDATA[
        /// TextItem item1 = new TextItem();
        /// item1.MainText = "TextItemStyle1";
        /// Layer.Add(item1);
        /// ]]>
        /// </code>
        /// </example_disable>
        /// <since_tizen 6>
        /// <pre_condition>"TextItem.cs" is included.</pre_condition>
        /// <post_condition>"TextItem" is instantiated as type of "TextItem".</post_condition>
        public TextItem(Attributes attrs = null) : base(attrs, "TextItem")
        {
            TNLog.I("Constructor with attributes", ".ctor", "TextItem.cs", 931);

            // The attrs argument is not stored here. If the field is still null after base
            // construction, fresh default attributes are used.
            if (textItemAttrs == null)
            {
                textItemAttrs = new Attributes();
            }

            Initialize();
        }

        /*****************************************************************
         ** Main Icon Properties
         ******************************************************************/

        /**
        * @brief : Sets/Gets the main icon URL.
        * @since_tizen 6 */
        public string MainIconURL
        {
            get
            {
                // A URL set on the item takes precedence over the style's resource URL.
                if (mainIconURL != null)
                {
                    return mainIconURL;
                }
                else if (textItemAttrs != null)
                {
                    if (textItemAttrs.MainIconAttrs != null)
                    {
                        if (textItemAttrs.MainIconAttrs.ResourceURL != null)
                        {
                            return textItemAttrs.MainIconAttrs.ResourceURL;
                        }
                    }
                }

                // When neither a set URL nor a style URL exists, this returns an empty string,
                // never null.
                return string.Empty;
            }
            set
            {
                TNLog.I("value = " + value, "MainIconURL", "TextItem.cs", 967);
                // Only null turns the main icon off. An empty string still counts as enabled.
                if (value != null)
                {
                    isMainIconEnabled = true;
                }
                else
                {
                    isMainIconEnabled = false;
                }

                // The URL is stored before ApplyMainIcon runs so the icon reads the new value.
                // Other components are then re-laid out because the enabled flag may have changed.
                mainIconURL = value;
                ApplyMainIcon();
                UpdateComponentsByMainIconEnabled();
            }
        }

        /**
         * @brief : Sets/Gets the main icon size.
         * @since_tizen 6 */
        public Size MainIconSize
        {
            get
            {
                // A size set on the item takes precedence over the style size. The returned Size
                // is a new object with zero depth.
                if (mainIconSize != null)
                {
                    return new Size(mainIconSize.Width, mainIconSize.Height, 0.0f);
                }
                else if (textItemAttrs != null)
                {
                    if (textItemAttrs.MainIconAttrs != null)
                    {
                        if (textItemAttrs.MainIconAttrs.Size != null)
                        {
                            return textItemAttrs.MainIconAttrs.Size;
                        }
                    }
                }
                return new Size(0.0f, 0.0f, 0.0f);
            }
            set
            {
                float width = value.Width;
                float height = value.Height;
                TNLog.I("width = " + width.ToString() + ", height = " + height.ToString(), "MainIconSize", "TextItem.cs", 1012);

                // The float size is truncated to whole pixels. For example, 48.9 x 32.5 becomes 48
                // x 32. Setting a size does not enable the icon by itself.
                mainIconSize = new Size2D((int)width, (int)height);
                ApplyMainIcon();
                UpdateComponentsByMainIconEnabled();
            }
        }

        /*****************************************************************
         ** Main Text Properties
         ******************************************************************/

        /**
         * @brief : Sets/Gets the main text content.
         * @since_tizen 6
         */
        public string MainText
        {
            get
            {
                return mainTextContent;
            }
            set
            {
                TNLog.I("value = " + value, "MainText", "TextItem.cs", 1027);
                mainTextContent = value;

                // The content is stored even when the label does not exist yet. The getter always
                // returns the stored string, not the label's text.
                if (mainText != null)
                {
                    mainText.Text = mainTextContent;
                }

                UpdateMainTextScroll();
            }
        }

        /*****************************************************************
         ** Sub Text 1 Properties
         ******************************************************************/

        /**
         * @brief : Sets/Gets the content of SubText1.
         * @since_tizen 6 */
        public string SubText1
        {
            get
            {
                return subText1Content;
            }
            set
            {
                TNLog.I("value = " + value, "SubText1", "TextItem.cs", 1045);
                subText1Content = value;

                ApplySubText1();
            }
        }

        /*****************************************************************
         ** Sub Text 2 Properties
         ******************************************************************/

        /**
        * @brief : Sets/Gets the content of SubText2.
        * @since_tizen 6 */
        public string SubText2
        {
            get
            {
                return subText2Content;
            }
            set
            {
                TNLog.I("value = " + value, "SubText2", "TextItem.cs", 1059);
                subText2Content = value;

                // The stored content is kept even without a label, and the getter returns the
                // stored value.
                if (subText2 != null)
                {
                    subText2.Text = subText2Content;
                }

                UpdateSubText2Scroll();
            }
        }

        /**
         * @brief : Sets/Gets the content of IconText.
         * @since_tizen 6
         */
        public string IconText
        {
            get
            {
                return iconTextContent;
            }
            set
            {
                TNLog.I("value = " + value, "IconText", "TextItem.cs", 1077);
                iconTextContent = value;

                // The stored content is kept even without a label, and the getter returns the
                // stored value.
                if (iconText != null)
                {
                    iconText.Text = iconTextContent;
                }
            }
        }

        /**
         * @brief : Sets/Gets whether the listLine is used.
         * @since_tizen 6 */
        public bool StateListLineEnabled
        {
            get
            {
                return isListLineEnabled;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "StateListLineEnabled", "TextItem.cs", 1094);
                isListLineEnabled = value;
                ApplyListLineView();
            }
        }

        /**
         * @brief : Sets/Gets the control type.
         * @since_tizen 6
         */
        public ComponentTypes ComponentType
        {
            get
            {
                return componentTypes;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "ComponentType", "TextItem.cs", 1108);
                componentTypes = value;
                // There is no equality check here, so every assignment reapplies the components,
                // even with the same type.
                ApplyComponents();
            }
        }

        /**
         * @brief : Sets/Gets the width of control.
         * @since_tizen 6 */
        public float? ComponentWidth
        {
            get
            {
                return componentWidth;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "ComponentWidth", "TextItem.cs", 1122);
                componentWidth = value;
                // Every assignment reapplies the components. A null width is stored as it is.
                ApplyComponents();
            }
        }

        /*****************************************************************
         ** SwitchState Properties
         ******************************************************************/

        /**
        * @brief : Sets/Gets the switch's state.
        * @since_tizen 6 */
        public bool SwitchState
        {
            get
            {
                return switchState;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "SwitchState", "TextItem.cs", 1136);
                switchState = value;
                // The value is stored first so that UpdateSwitchState works with the new state.
                UpdateSwitchState();
            }
        }

        /*****************************************************************
         ** Slider Properties
         ******************************************************************/

        /**
        *@brief : Sets/Gets the slider min number.
        * @since_tizen 6 */
        public int? SliderMinValue
        {
            get
            {
                return sliderMinValue;
            }
            set
            {
                sliderMinValue = value;
                UpdateSliderMinValue();
            }
        }

        /**
         * @brief : Sets/Gets the slider max number.
         * @since_tizen 6 */
        public int? SliderMaxValue
        {
            get
            {
                return sliderMaxValue;
            }
            set
            {
                sliderMaxValue = value;
                UpdateSliderMaxValue();
            }
        }

        /**
         * @brief : Sets/Gets the slider current number.
         * @since_tizen 6 */
        public int? SliderCurrentValue
        {
            get
            {
                return sliderCurrentValue;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "SliderCurrentValue", "TextItem.cs", 1176);
                sliderCurrentValue = value;
                UpdateSliderCurrentValue();
            }
        }

        /*****************************************************************
         ** ProgressBarValue Properties
         ******************************************************************/

        /**
         * @brief : Sets/Gets the progress bar max value.
         * @since_tizen 6 */
        public uint? ProgressMaxValue
        {
            get
            {
                return progressBarMaxValue;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "ProgressMaxValue", "TextItem.cs", 1190);
                progressBarMaxValue = value;
                UpdateProgressBarMaxValue();
            }
        }

        /**
         * @brief : Sets/Gets the progress bar min value.
         * @since_tizen 6 */
        public uint? ProgressMinValue
        {
            get
            {
                return progressBarMinValue;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "ProgressMinValue", "TextItem.cs", 1204);
                progressBarMinValue = value;
                UpdateProgressBarMinValue();
            }
        }

        /**
         * @brief : Sets/Gets the progress bar value.
         * @since_tizen 6 */
        public uint? ProgressCurrentValue
        {
            get
            {
                return progressBarCurrentValue;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "ProgressCurrentValue", "TextItem.cs", 1218);
                progressBarCurrentValue = value;
                UpdateProgressBarCurrentValue();
            }
        }

        /*****************************************************************
         ** State Properties
         ******************************************************************/

        /**
         * @brief : Sets/Gets the focused state.
         * @since_tizen 6 */
        public bool StateFocused
        {
            get
            {
                return isFocused;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "StateFocused", "TextItem.cs", 1232);
                // An unchanged value returns early, so the state update and its animations are not
                // restarted.
                if (isFocused == value)
                {
                    return;
                }

                isFocused = value;
                UpdateFocusedState();
            }
        }

        /**
         * @brief : Sets/Gets the selected state.
         * @since_tizen 6 */
        public bool StateSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "StateSelected", "TextItem.cs", 1250);
                // An unchanged value returns early, so the selected update is not run again.
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;
                UpdateSelectedState();
            }
        }

        /**
         * @brief : Sets/Gets the enabled state.
         * @since_tizen 6 */
        public bool StateEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                TNLog.I("value = " + value.ToString(), "StateEnabled", "TextItem.cs", 1268);
                // An unchanged value returns early, so the dim update is not run again.
                if (isEnabled == value)
                {
                    return;
                }

                isEnabled = value;
                UpdateEnabledState();
            }
        }

        /*****************************************************************
         ** State Properties of SCROLLBAR_SELECTED_ALLOPTION
         ******************************************************************/

        /**
        * @brief : Sets/Gets the editabled state.
        * @since_tizen 6 */
        public bool StateEditabled
        {
            get
            {
                return isEditabled;
            }
            set
            {
                if (isEditabled == value)
                {
                    return;
                }

                isEditabled = value;

                // Without a check box, ApplyCheckBox is left to create it. The early return skips
                // the state updates below, which need an existing check box.
                if (checkBox == null)
                {
                    ApplyCheckBox();
                    return;
                }

                UpdateCheckBoxState();
                UpdateCheckBoxShowEnabled();
            }
        }

        /*****************************************************************
         ** State Properties of SCROLLBAR_SELECTED_SINGLEOPTION
         ******************************************************************/

        /**
        * @brief : Sets/Gets the selected state.
        * @since_tizen 6 */
        public SelectedStates SelectedState
        {
            get
            {
                return selectedState;
            }
            set
            {
                if (selectedState == value)
                {
                    return;
                }

                // Only the check box state follows this value. Nothing else is re-laid out.
                selectedState = value;
                UpdateCheckBoxState();
            }
        }

        /**
         * @brief : Sets/Gets the information icon URL array.
         * @since_tizen 6 */
        public string[] InformaitionURLArray
        {
            get
            {
                // Returns a copy, so callers cannot change the stored URLs through the returned
                // array. A null field still gives null.
                return (string[])informationIconURLArray?.Clone();
            }
            set
            {
                TNLog.I("call InformationIconURLArray", "InformaitionURLArray", "TextItem.cs", 1329);

                // Null removes every information icon view from informationRootView before
                // disposing it, so no disposed view stays attached. The fields are then cleared
                // and the layout is updated.
                if (value == null)
                {
                    if (informationIconArray != null)
                    {
                        int iconArrayLength = informationIconArray.Length;
                        TNLog.I("iconArrayLength = " + iconArrayLength.ToString(), "InformaitionURLArray", "TextItem.cs", 1335);

                        for (int i = 0; i < iconArrayLength; i++)
                        {
                            informationRootView.Remove(informationIconArray[i]);
                            informationIconArray[i].Dispose();
                            informationIconArray[i] = null;
                        }
                        informationIconArray = null;
                    }
                    UpdateComponentsByInformationIconEnabled();
                    return;
                }

                int valueLength = value.Length;
                TNLog.I("value length = " + valueLength.ToString(), "InformaitionURLArray", "TextItem.cs", 1349);

                // At most informationIconMaxCount URLs are kept. For example, six URLs keep only
                // the first four and drop the last two.
                if (valueLength > informationIconMaxCount)
                {
                    valueLength = informationIconMaxCount;
                }

                // The URLs are copied into a new array, so later changes to the caller's array do
                // not reach this item. An empty input gives a zero-length array and still runs the
                // icon setup below.
                informationIconURLArray = new string[valueLength];

                for (int i = 0; i < valueLength; i++)
                {
                    informationIconURLArray[i] = value[i];
                    TNLog.I("i = " + i.ToString() + ", url = " + informationIconURLArray[i], "InformaitionURLArray", "TextItem.cs", 1358);
                }

                // The icons are created for the new URLs, then their images are applied, and only
                // then is the layout recalculated for the new icon count.
                InitializeInformationIcon();
                ApplyInformationIcon();
                UpdateComponentsByInformationIconEnabled();
            }
        }

        /**
        * @brief : Sets/Gets the size type of MainIcon.
        * @since_tizen 6 */
        public MainIconTypes MainIconType
        {
            get
            {
                return mainIconType;
            }
            set
            {
                if (mainIconType == value)
                {
                    return;
                }

                mainIconType = value;
                TNLog.I("mainIconType = " + mainIconType.ToString(), "MainIconType", "TextItem.cs", 1380);

                // The icon is applied first because the text sizes and positions below follow the
                // main icon type. Size is applied before position for each text, and scrolling is
                // updated last.
                ApplyMainIcon();
                ApplyMainTextSize();
                ApplyMainTextPosition();
                ApplySubText1Size();
                ApplySubText1Position();
                ApplyCheckIconPosition();
                UpdateMainTextScroll();
                UpdateSubText1Scroll();
            }
        }

        /**
         * @brief : Sets/Gets the ratio that main text accupies the sub text 1's width.
         * @since_tizen 6
         * @remark Values outside the open range (0, 1) are ignored.
         */
        public float? MainTextOccupyRatio
        {
            get
            {
                return mainTextOccupyRatio;
            }
            set
            {
                TNLog.I("ratio value = " + value.ToString(), "MainTextOccupyRatio", "TextItem.cs", 1401);

                // A null value passes this check because lifted comparisons with null are false,
                // so null is stored and clears the ratio. 0.5 is accepted, while 0.0 and 1.0 are
                // both ignored and the previous ratio is kept.
                if (value <= 0.0f || 1.0f <= value)
                {
                    return;
                }

                // The main text size is recalculated before sub text 1, because the ratio shares
                // the width between the two texts.
                mainTextOccupyRatio = value;
                ApplyMainTextSize();
                UpdateMainTextScroll();
                ApplySubText1Size();
                ApplySubText1Position();
                UpdateSubText1Scroll();
            }
        }

        /**
         * @brief : Sets/Gets the SelectedType
         * @since_tizen 6
         */
        public SelectedTypes SelectedType
        {
            get
            {
                return selectedType;
            }
            set
            {
                if (selectedType == value)
                {
                    return;
                }

                // This logs the outgoing type, because the new value is assigned on the next line.
                TNLog.I("selectedType = " + selectedType.ToString(), "SelectedType", "TextItem.cs", 1428);
                selectedType = value;

                // The background, the check icon and the main text width all depend on the
                // selected type, so each is refreshed.
                ApplyBgView();
                UpdateCheckIconBySelectedTypeChange();
                UpdateMainTextSizeBySelectedTypeChange();
            }
        }

        /**
         * @brief : Sets/Gets the NormalType
         * @since_tizen 6
         */
        public NormalTypes NormalType
        {
            get
            {
                return normalType;
            }
            set
            {
                if (normalType == value)
                {
                    return;
                }

                TNLog.I("normalType = " + normalType.ToString(), "NormalType", "TextItem.cs", 1449);
                normalType = value;

                ApplyBgView();
            }
        }

        /**
        * @brief : Sets/Gets whether the sub text has the sliding feature.
        * @since_tizen 6
        * @remark If there is no space in the TextItem UI to display a full sub text at the same time,
        * the sub text will be displayed in order as time passes by this boolean value is set to true. */
        public bool StateSubTextSlidingEnabled
        {
            get
            {
                return isSubTextSlidingEnabled;
            }
            set
            {
                if (isSubTextSlidingEnabled == value)
                {
                    return;
                }

                // Both sub texts are re-evaluated, because sliding applies to sub text 1 and sub
                // text 2.
                isSubTextSlidingEnabled = value;
                UpdateSubText1Scroll();
                UpdateSubText2Scroll();
            }
        }

        /// <summary>
        /// This property is write-only. Without a main text label, only the flag changes and the
        /// label is not touched.
        /// </summary>
        internal bool EnableMainTextMarkup
        {
            set
            {
                if (isMainTextEnalbeMarkup == value)
                {
                    return;
                }

                isMainTextEnalbeMarkup = value;
                if (mainText != null)
                {
                    TNLog.I("isMainTextEnalbeMarkup = " + isMainTextEnalbeMarkup.ToString(), "EnableMainTextMarkup", "TextItemPrivate1.cs", 51);
                    mainText.EnableMarkup = value;
                }
            }
        }

        /// <summary>
        /// Disposes all resources from the TextItem.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated disposal returns here, so children are never removed or disposed twice.
            if (disposed)
            {
                return;
            }

            // Child views, animations and the event handler are released only on explicit
            // disposal. Other dispose types go straight to the base class.
            if (type == DisposeTypes.Explicit)
            {
                // Animations are stopped first so that none keeps running on views disposed in the
                // next steps.
                DisposeAni();
                DisposeText();
                DisposeOtherComp();
                // Views are disposed last, because the texts and components above are removed from
                // rootView before rootView itself is released.
                DisposeView();
                // This balances the subscription made in Initialize.
                UIDirectionChangedEvent -= OnUIDirectionChangedEvent;
            }
            base.Dispose(type);
        }
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.I("OnUpdate callback", "OnUpdate", "TextItemPrivate1.cs", 95);

            // Only TextItem attributes are handled. Other attribute types are ignored.
            if (attrs is TextItem.Attributes style)
            {
                // The stored attributes are updated before they are applied to the child views.
                UpdateAttributes(style);
                ApplyAttributes();
            }
        }
        /**
         * @brief : Disposes all animation objects.
         * @since_tizen 6
         */
        private void DisposeAni()
        {
            if (focusInAni != null)
            {
                // The animation is cancelled, its content is cleared, and then it is disposed. The
                // field is nulled so a second pass skips it.
                focusInAni.Stop(AnimationPlayer.EndActions.Cancel);
                focusInAni.Clear();
                focusInAni.Dispose();
                focusInAni = null;
            }

            if (focusOutAni != null)
            {
                // The Finished handler is detached before the cancel, so OnFocusOutAniFinished is
                // not reached while the item is torn down.
                focusOutAni.Finished -= OnFocusOutAniFinished;
                focusOutAni.Stop(AnimationPlayer.EndActions.Cancel);
                focusOutAni.Clear();
                focusOutAni.Dispose();
                focusOutAni = null;
            }

            if (selectedInAni != null)
            {
                selectedInAni.Stop(AnimationPlayer.EndActions.Cancel);
                selectedInAni.Clear();
                selectedInAni.Dispose();
                selectedInAni = null;
            }

            if (selectedOutAni != null)
            {
                selectedOutAni.Stop(AnimationPlayer.EndActions.Cancel);
                selectedOutAni.Clear();
                selectedOutAni.Dispose();
                selectedOutAni = null;
            }

            if (dimInAni != null)
            {
                dimInAni.Stop(AnimationPlayer.EndActions.Cancel);
                dimInAni.Clear();
                dimInAni.Dispose();
                dimInAni = null;
            }

            if (dimOutAni != null)
            {
                dimOutAni.Stop(AnimationPlayer.EndActions.Cancel);
                dimOutAni.Clear();
                dimOutAni.Dispose();
                dimOutAni = null;
            }
        }

        /**
         * @brief : Disposes all text objects.
         * @since_tizen 6
         */
        private void DisposeText()
        {
            if (mainText != null)
            {
                // rootView may already be null, so removal is guarded. The label is disposed
                // either way.
                if (rootView != null)
                {
                    rootView.Remove(mainText);
                }
                mainText.Dispose();
                mainText = null;
            }

            if (subText1 != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(subText1);
                }
                subText1.Dispose();
                subText1 = null;
            }

            if (subText2 != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(subText2);
                }
                subText2.Dispose();
                subText2 = null;
            }

            if (iconText != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(iconText);
                }
                iconText.Dispose();
                iconText = null;
            }
        }

        /**
        * @brief : Disposes all other objects.
        * @since_tizen 6
        */
        private void DisposeOtherComp()
        {
            if (mainIcon != null)
            {
                // Each component is detached from rootView, when rootView still exists, before it
                // is disposed.
                if (rootView != null)
                {
                    rootView.Remove(mainIcon);
                }
                mainIcon.Dispose();
                mainIcon = null;
            }

            if (checkIcon != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(checkIcon);
                }
                checkIcon.Dispose();
                checkIcon = null;
            }

            if (listLineView != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(listLineView);
                }
                listLineView.Dispose();
                listLineView = null;
            }

            if (progressBar != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(progressBar);
                }
                progressBar.Dispose();
                progressBar = null;
            }

            if (switchObj != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(switchObj);
                }
                switchObj.Dispose();
                switchObj = null;
            }

            if (slider != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(slider);
                }
                slider.Dispose();
                slider = null;
            }

            if (checkBox != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(checkBox);
                }
                checkBox.Dispose();
                checkBox = null;
            }

            if (informationIconArray != null)
            {
                for (int i = 0; i < informationIconArray.Length; i++)
                {
                    if (rootView != null)
                    {
                        rootView.Remove(informationIconArray[i]);
                    }
                    informationIconArray[i].Dispose();
                    informationIconArray[i] = null;
                }
                informationIconArray = null;
            }
        }
        /**
        * @brief : Disposes all view objects.
        * @since_tizen 6
        */
        private void DisposeView()
        {
            // informationRootView is removed from rootView, so it must be released before rootView
            // below.
            if (informationRootView != null)
            {
                if (rootView != null)
                {
                    rootView.Remove(informationRootView);
                }
                informationRootView.Dispose();
                informationRootView = null;
            }

            if (backgroundView != null)
            {
                // backgroundView and rootView were added to the item itself, not to rootView, so
                // they are removed from this control.
                Remove(backgroundView);
                backgroundView.Dispose();
                backgroundView = null;
            }

            if (rootView != null)
            {
                Remove(rootView);
                rootView.Dispose();
                rootView = null;
            }
        }

        /**
         * @brief : Initialize all objects.
         * @since_tizen 6
         */
        private void Initialize()
        {
            TNLog.I("Create mandatory components", "Initialize", "TextItemPrivate1.cs", 300);
            // rootView is created first, because the views created next and the later disposal
            // order rely on it.
            InitializeRootView();
            InitializeBGView();
            InitializeInformationRootView();

            // The handler is subscribed before the current direction is read, so a change arriving
            // in between still reaches the handler. Dispose removes the subscription.
            UIDirectionChangedEvent += OnUIDirectionChangedEvent;
            uiDirection = SystemProperty.Instance.UIDirection;
        }

        /**
         * @brief : Initialize root view.
         * @since_tizen 6
         */
        private void InitializeRootView()
        {
            TNLog.I("Create RootView", "InitializeRootView", "TextItemPrivate1.cs", 310);
            // The root fills the item and is centered on it, so it follows the item's size.
            rootView = new View()
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                Name = "RootView"
            };
            Add(rootView);
        }

        /**
        * @brief : Initialize background view.
        * @since_tizen 6
        */
        private void InitializeBGView()
        {
            TNLog.I("Create BGView", "InitializeBGView", "TextItemPrivate1.cs", 325);

            // The fixed resize policy means this view keeps the size given to it and does not
            // follow the parent.
            backgroundView = new ImageView()
            {
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                Name = "BgView"
            };
            Add(backgroundView);
            // The background is added after rootView and then lowered, so it is drawn behind all
            // item content.
            backgroundView.LowerToBottom();
        }

    }
} // namespace Tizen.TV.NUI
