/*
 * Builds a modal TV popup from a background image that holds a title label, a contents area filled
 * by the caller, and a row or column of one to five buttons, with a color-blend mask view added
 * beside the background. The constructors resolve an Attributes set, either directly or from a
 * named style, and build the view tree once. OnUpdate then re-applies the background, mask and
 * title attributes and resizes the contents area to the fixed heights of its children. Buttons
 * exist only after ButtonCount is set, and each time the count changes they are rebuilt from the
 * shared attributes. Focus is kept as an index into the button array: OnKey moves it with arrow
 * keys according to ButtonStyle and UI direction, and FocusedButtonIndex hands real focus to the
 * chosen button. Clicks and arrow keys that do not move focus are reported through FlexPopupEvent,
 * and index changes are reported through FocusChangedEvent.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Security;
using System;
using System.Collections.Generic;
using System.Runtime;
using static Tizen.TV.NUI.Button;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// A FlexPopup View.
    /// </summary>
    public class FlexPopup : Control
    {
        /// <summary>
        /// Listing of button position style.
        /// </summary>
        /// <remarks>
        /// Always use this ButtonPositionStyle assignments to ensure future compatibility.
        /// </remarks>
        [Preserve(AllMembers = true)]
        public enum ButtonPositionStyle
        {
            /// <since_tizen> 6 </since_tizen>
            ButtonBottom = 0,
            /// <since_tizen> 6 </since_tizen>
            ButtonRight =1,
        }
        /// <summary>
        /// Listing of eventy type.
        /// </summary>
        /// <remarks>
        /// Always use this EventType assignments to ensure future compatibility.
        /// </remarks>
        [Preserve(AllMembers = true)]
        public enum EventType
        {
            /// <since_tizen> 6 </since_tizen>
            ButtonKeyUp,
            /// <since_tizen> 6 </since_tizen>
            ButtonKeyDown,
            /// <since_tizen> 6 </since_tizen>
            ButtonKeyLeft,
            /// <since_tizen> 6 </since_tizen>
            ButtonKeyRight,
            /// <since_tizen> 6 </since_tizen>
            ButtonClicked,
        }
        /// <summary>
        /// The Attributes of the FlexPopup.
        /// </summary>
        [Preserve(AllMembers = true)]
        public new class Attributes : Control.Attributes
        {
            /// <summary>
            /// Width of button
            /// </summary>
            public float?[] ButtonWidth;
            /// <summary>
            /// The Attribute of FlexPopup background image.
            /// </summary>
            public ImageAttributes BgImageAttributes = null;
            /// <summary>
            /// The Attribute of FlexPopup ColorPickColor Mask.
            /// </summary>
            public ImageAttributes ColorPickMaskImageAttrs = null;
            /// <summary>
            /// The Text Attribute of FlexPopup TitleText.
            /// </summary>
            public TextAttributes TitleAttributes = null;
            /// <summary>
            /// The Button Attribute of FlexPopup Button.
            /// </summary>
            public Button.Attributes ButtonAttributes = null;
            /// <summary>
            ///The Buttomview button Attribute.
            /// </summary>
            public ButtonPositionStyle? ButtonStyle = null;
            /// <summary>
            /// Height of the button
            /// </summary>
            public float? ButtonHeight=null;
            /// <summary>
            /// Height of the Title
            /// </summary>
            public float? TitleHeight=null;
            /// <summary>
            /// Gap of button
            /// </summary>
            public int? ButtonGap =null;
            /// <summary>
            /// Button bottom OffsetY
            /// </summary>
            public int? ButtonBottomOffsetY = null;
            /// <summary>
            /// Button right OffsetX
            /// </summary>
            public int? ButtonRightOffsetX = null;

            /// <summary>
            /// Create the FlexPopup Attributes.
            /// </summary>
            public Attributes()
            {
            }

            /// <summary>
            /// Copy constructor.
            /// </summary>
            /// <param name="attrs"></param>
            public Attributes(FlexPopup.Attributes attrs) : base(attrs)
            {
                // A null source yields an attribute set whose own fields all keep their defaults.
                if (attrs == null)
                {
                    return;
                }
                // Reference-type sub-attributes are cloned rather than shared, so editing the
                // copy's background, mask, title or button attributes leaves the source unchanged;
                // a null in the source stays null in the copy.
                if (attrs.BgImageAttributes != null)
                {
                    BgImageAttributes = attrs.BgImageAttributes.Clone() as ImageAttributes;
                }
                if (attrs.ColorPickMaskImageAttrs != null)
                {
                    ColorPickMaskImageAttrs = attrs.ColorPickMaskImageAttrs.Clone() as ImageAttributes;
                }
                if (attrs.TitleAttributes != null)
                {
                    TitleAttributes = attrs.TitleAttributes.Clone() as TextAttributes;
                }
                if (attrs.ButtonAttributes != null)
                {
                    ButtonAttributes = attrs.ButtonAttributes.Clone() as Button.Attributes;
                }
                // The nullable value fields are copied by plain assignment, and a null in the
                // source stays null in the copy.
                this.ButtonStyle = attrs.ButtonStyle;
                this.ButtonHeight = attrs.ButtonHeight;
                this.TitleHeight = attrs.TitleHeight;
                this.ButtonGap = attrs.ButtonGap;
                this.ButtonBottomOffsetY = attrs.ButtonBottomOffsetY;
                this.ButtonRightOffsetX = attrs.ButtonRightOffsetX;
                // Array.Clone gives the copy its own array of per-count widths; its float?
                // elements are values, so changing one entry does not affect the source.
                if (attrs.ButtonWidth != null)
                {
                    ButtonWidth = attrs.ButtonWidth.Clone() as float?[];
                }
            }

            /// <summary>
            /// Clone function.
            /// </summary>
            /// <returns></returns>
            public override Control.Attributes Clone()
            {
                // Create Clone object here
                return new FlexPopup.Attributes(this);
            }
        }
        /// <summary>
        /// FlexPopupEventArgs are used for FlexPopup Event delegate.
        /// </summary>
        [Preserve(AllMembers = true)]
        public class FlexPopupEventArgs: Tizen.NUI.BaseComponents.View.KeyEventArgs
        {
            /// <summary>
            /// FlexPopupEvent Type
            /// </summary>
            public EventType FlexPopupEventType;

            /// <summary>
            /// FlexPopup button index
            /// </summary>
            public int ButtonIndex = 0;

            /// <summary>
            /// Create the FlexPopupEventArgs
            /// </summary>
            public FlexPopupEventArgs() { }
        }
        /// <summary>
        /// FocusChangedEventArgs are used for FlexPopup FocusChanged Event delegate.
        /// </summary>
        [Preserve(AllMembers = true)]
        public class FocusChangedEventArgs : EventArgs
        {
            /// <summary>
            /// FlexPopup from button index
            /// </summary>
            public int FromIndex;
            /// <summary>
            /// FlexPopup to button index
            /// </summary>
            public int ToIndex;
            /// <summary>
            /// Create the FocusChangedEventArgs
            /// </summary>
            public FocusChangedEventArgs() { }
        }

        #region Others private attributes, variables
        /// <summary>
        /// Fixed layout sizes in pixels. The background is 966 wide. The contents container's 918
        /// width plus its 24 start and 24 end margins adds up to the same 966, and its 40 start and
        /// 40 end padding leave 838 for the items added through AddItem.
        /// </summary>
        private readonly int bgImageWidth = 966;
        private readonly int topPaddingHeight = 24;
        private readonly int contentsViewContainerWidth = 918;
        private readonly ushort contentsViewContainerMarginStart = 24;
        private readonly ushort contentsViewContainerMarginEnd = 24;
        private readonly ushort contentsViewContainerPaddingStart = 40;
        private readonly ushort contentsViewContainerPaddingEnd = 40;
        private readonly ushort contentsViewContainerPaddingBottom = 20;

        /// <summary>
        /// The bottom view is 120 tall, and its 8 top and 28 bottom padding leave 84, which is
        /// exactly the height of the button container placed inside it. The trailing spacer adds
        /// another 24 below it.
        /// </summary>
        private readonly int buttomViewWidth = 918;
        private readonly int buttomViewHeight = 120;
        private readonly ushort buttomViewPaddingTop = 8;
        private readonly ushort buttomViewPaddingBottom = 28;
        private readonly int buttomViewContainerWidth = 918;
        private readonly int buttomViewContainerHeight = 84;
        private readonly int buttomPaddingWidth = 918;
        private readonly int buttomPaddingHeight = 24;

        /// <summary>
        /// The title view and its label share one 966 x 90 box anchored at the top centre.
        /// </summary>
        private readonly int titleTextViewWidth = 966;
        private readonly int titleTextViewHeight = 90;
        private readonly int titleTextLabelWidth = 966;
        private readonly int titleTextLabelHeight = 90;


        /// <summary>
        /// Allowed range for ButtonCount; the setter rejects any value outside 1 to 5 before
        /// touching the existing buttons.
        /// </summary>
        private readonly int buttonMaxCount = 5;
        private readonly int buttonMinCount = 1;
        /// <summary>
        /// Once CreateButton has run, the length of this array equals flexPopupButtonCount. The
        /// array is null until ButtonCount is first set, and every index check below compares
        /// against flexPopupButtonCount rather than against the array.
        /// </summary>
        private Button[] flexpopupButton;
        /// <summary>
        /// Current attribute set, replaced by OnUpdate. The creators, UpdateTitleText and
        /// CreateButton all read their sizes and styles from it.
        /// </summary>
        private Attributes flexpopupAttrs;

        private View topPadding;
        private View buttomPadding;
        private View titleTextView;
        private View contentsViewContainer;
        private View buttomView;
        private View buttomViewContainer;
        private ImageView bgImage;
        private View colorPickMask;
        private ColorBlendEffect colorBlendEffect;
        private TextLabel titleTextLabel = null;
        /// <summary>
        /// Half of Attributes.ButtonGap, applied on both sides of each button so that neighbouring
        /// buttons end up a full gap apart.
        /// </summary>
        private ushort buttonGap;

        /// <summary>
        /// focusedIndex is the button that holds focus, or that will get it when the popup gains
        /// focus. FocusChangedEvent uses -1 in place of an index when focus enters or leaves the
        /// popup as a whole.
        /// </summary>
        private int previousFocusedIndex = 0;
        private int focusedIndex = 0;
        /// <summary>
        /// This stays zero until ButtonCount is set, so a new popup has no buttons and
        /// OnFocusGained leaves button focus alone.
        /// </summary>
        private int flexPopupButtonCount = 0;
        /// <summary>
        /// Backing delegates for the public events. A null value means there is no subscriber, and
        /// each raise site checks for that before building event arguments.
        /// </summary>
        private EventHandler<FlexPopupEventArgs> clickCallbacks;
        private EventHandler<FocusChangedEventArgs> focusChangedCbs;
        /// <summary>
        /// True when the UI runs right to left. In bottom style it decides which of Left and Right
        /// steps toward a lower button index.
        /// </summary>
        bool rtlEnable = false;
        #endregion

        /// <summary>
        /// A constructor of FlexPopup class, create style by attribute.
        /// </summary>
        /// <param name="attr">Attributes of the FlexPopup</param>
        /// <exception cref="ArgumentNullException">Thrown when the attribute is null.</exception>
        public FlexPopup(Attributes attr) : base(attr)
        {
            // The direction handler is subscribed before Initialize, so later direction changes
            // keep rtlEnable current; its starting value comes from the system-wide direction on
            // the next line.
            this.UIDirectionChangedEvent += OnUIDirectionChagned;
            rtlEnable = SystemProperty.Instance.UIDirection == UIDirection.Rtl;
            TNLog.D(" [------enter into FlexPopup constructor with attribute parameter ------]");
            // Initialize needs a non-null set because every creator reads flexpopupAttrs.
            if (attr != null)
            {

                flexpopupAttrs = attr;
                Initialize();
            }
            else
            {
                throw new ArgumentNullException("enter into FlexPopup constructor with null attribute parameter.");
            }
        }
        /// <summary>
        /// A constructor of FlexPopup class, create style by style.
        /// </summary>
        /// <param name="style">Style name</param>
        /// <exception cref="Exception">Thrown when the style is invalid.</exception>
        /// <code>
        /// <![CDATA[
        /// FlexPopup test = new FlexPopup("TestStyle");
        /// ]]>
        /// </code>	
        /// <since_tizen> 6 </since_tizen>	
        /// <nolivetree/>	
        public FlexPopup(string style) : base(style)
        {
            this.UIDirectionChangedEvent += OnUIDirectionChagned;

            rtlEnable = SystemProperty.Instance.UIDirection == UIDirection.Rtl;
            // The style name is looked up in StyleSet. If the name is missing, or maps to
            // attributes of another control type, the as-cast yields null and the constructor
            // throws.
            Attributes attrs = StyleSet.GetAttribute(style) as Attributes;
            if (attrs != null)
            {
                TNLog.I(" [------enter into FlexPopup constructor with style parameter ------]");
                flexpopupAttrs = attrs;
                Initialize();
            }
            else
            {
                throw new Exception("Invalid Style name: [" + style + "]");
            }
            // Unlike the attributes constructor, this one centres the popup on its parent by
            // placing both the parent origin and the pivot at Center.
            PositionUsesPivotPoint = true;
            ParentOrigin = Tizen.NUI.ParentOrigin.Center;
            PivotPoint = Tizen.NUI.PivotPoint.Center;
        }

        #region Public Properties
        /// <summary>
        /// The number of button
        /// </summary>
        public int ButtonCount
        {
            set
            {
                // The range check runs first, so an out-of-range value leaves the current buttons
                // untouched.
                if (value > buttonMaxCount || value < buttonMinCount)
                {
                    throw new ArgumentOutOfRangeException(String.Format("invalid buttonCount {0}", value));
                }

                // Setting the same count again does nothing. Any other value disposes every
                // existing button and builds a fresh set, so text, enable state and voice texts
                // set earlier through the methods below apply only to the old buttons.
                if (flexPopupButtonCount != value)
                {
                    //Set FocusController FocusedControl as null to let FocusController clear its current CurrentFocus
                    FocusedControl = null;
                    // Each old button is detached from the container before it is disposed, and
                    // its slot is nulled, before CreateButton allocates the new array.
                    for (int i = 0; i < flexPopupButtonCount; ++i)
                    {
                        // Dispose Buttons
                        buttomViewContainer.Remove(flexpopupButton[i]);
                        flexpopupButton[i].Dispose();
                        flexpopupButton[i] = null;
                    }
                    flexPopupButtonCount = value;
                    // Focus restarts at the first button because the previous index may not exist
                    // in the new set; for example, index 4 has no button once the count drops to
                    // 2.
                    focusedIndex = 0;
                    CreateButton();
                }
            }
        }
        /// <summary>
        /// The Focused Button Index
        /// </summary>
        public int FocusedButtonIndex
        {
            get
            {
                return focusedIndex;
            }
            set
            {
                // Valid indices run from 0 to ButtonCount - 1, so every value is rejected while
                // there are no buttons.
                if (value >= flexPopupButtonCount || value < 0)
                {
                    throw new ArgumentOutOfRangeException("index = " + value.ToString() + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                }
                // previousFocusedIndex is recorded even when the popup is not focused, but the
                // change event is raised only while it is focused.
                previousFocusedIndex = focusedIndex;
                focusedIndex = value;

                // When the popup is not focused, only the index changes; OnFocusGained later moves
                // real focus to that button.
                if (IsFocused)
                {
                    // Set Button Focus by focusController
                    FocusedControl = flexpopupButton[focusedIndex];
                    // The newly focused button is raised to the top so it draws above its
                    // neighbouring buttons, and listeners then receive the old and new index.
                    flexpopupButton[focusedIndex].RaiseToTop();
                    FocusChangedCallback(previousFocusedIndex, focusedIndex);
                }
            }
        }

        /// <summary>
        /// Text of FlexPopup Title
        /// </summary>
        public String TitleText
        {
            set
            {
                // The text is stored in the attribute set first because UpdateTitleText copies
                // every title property from the attributes. TitleAttributes must therefore be
                // non-null before this setter is used.
                flexpopupAttrs.TitleAttributes.Text = value;
                UpdateTitleText();
            }
        }

        /// <summary>
        /// Original pixel of colorPickMask image.
        /// </summary>
        public Color ColorPickColor
        {
            set
            {
                // There are three cases. If the attributes or the mask size are not known yet, the
                // color is ignored. If the mask has zero size or no resource URL, any applied
                // effect is removed. Otherwise the color is set on the effect and the effect is
                // applied to the mask view.
                if (flexpopupAttrs == null || flexpopupAttrs.ColorPickMaskImageAttrs == null
                    || flexpopupAttrs.ColorPickMaskImageAttrs.Size == null)
                {
                    // Not yet update()
                }
                else if (flexpopupAttrs.ColorPickMaskImageAttrs.Size.EqualTo(new Size(0, 0, 0))
                    || flexpopupAttrs.ColorPickMaskImageAttrs.ResourceURL == "")
                {
                    TVView.RemoveEffect(colorPickMask, colorBlendEffect);
                }
                else
                {
                    // UpdateColorPickMask has already given the effect its image and border during
                    // OnUpdate, so this step only supplies the color and applies the effect.
                    colorBlendEffect.SetColor(value);
                    TVView.ApplyEffect(colorPickMask, colorBlendEffect);
                }
            }
        }
        #endregion

        #region Public method
        /// <summary>
        /// set button text
        /// </summary>
        /// <param name="index">The position of the buttons</param>
        /// <param name="text">The text shows on the buttons</param>
        public void SetButtonText(int index, string text)
        {
            if (index >= flexPopupButtonCount || index < 0)
            {
                throw new ArgumentOutOfRangeException("index = " + index.ToString() + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
            }
            TNLog.I("index = " + index.ToString() + ". ");


            // Besides setting the button's own text, this overwrites the text in the shared
            // ButtonAttributes, which is the same object CreateButton passes to each new Button.
            if (flexpopupButton[index] != null)
            {
                if (flexpopupAttrs.ButtonAttributes != null)
                    flexpopupAttrs.ButtonAttributes.TextAttrs.Text = text;
                flexpopupButton[index].Text = text;
            }
        }
        /// <summary>
        /// get button text by index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetButtonText(int index)
        {
            if (index >= flexPopupButtonCount || index < 0)
            {
                throw new ArgumentOutOfRangeException("index = " + index.ToString() + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
            }

            // If the slot is null, an empty string is returned instead of throwing.
            if (flexpopupButton[index] != null)
            {
                return flexpopupButton[index].Text;
            }
            return "";
        }
        /// <summary>
        /// Button enable or Disable 
        /// </summary>
        /// <param name="index">Number of the button</param>
        /// <param name="enable">  True:Enable  False: Disable </param>
        public void EnableButton(int index, bool enable)
        {
            if (index >= flexPopupButtonCount || index < 0)
            {
                throw new ArgumentOutOfRangeException("index = " + index.ToString() + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
            }
            // This writes straight to the button's StateEnable. ClickedEvent ignores disabled
            // buttons, so a disabled button raises no ButtonClicked event.
            flexpopupButton[index].StateEnable = enable;
        }
        /// <summary>
        /// Indicates whether the button is enabled or not.
        /// </summary>
        /// <param name="index">Number of the button</param>
        /// <returns>Enable state</returns>
        public bool IsButtonEnabled(int index)
        {
            bool ret = true;
            if (index >= flexPopupButtonCount || index < 0)
            {
                throw new ArgumentOutOfRangeException("index = " + index.ToString() + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
            }
            // The state is read from the live button, not from a cached value.
            ret = flexpopupButton[index].StateEnable;
            return ret;
        }
        /// <summary>
        /// Occurs when a Button is focused changed.
        /// <code>
        /// <![CDATA[
        ///  public void OnFocusChanged(object sender, FlexPopup.FocusChangedEventArgs e)
        /// {
        ///      Tizen.Log.Info("NUI", ": FocusChanged : " + e.FromIndex+": " +e.ToIndex);
        /// 
        /// }
        /// FlexPopup test = new FlexPopup("TestStyle");
        /// test.FocusChangedEvent += OnFocusChanged;
        /// ]]>
        /// </code>	
        /// </summary>
        public event EventHandler<FocusChangedEventArgs> FocusChangedEvent
        {
            add
            {
                // Subscribers are combined into one multicast delegate, which FocusChangedCallback
                // invokes.
                focusChangedCbs += value;
            }
            remove
            {
                focusChangedCbs -= value;
            }
        }
        /// <summary>
        /// Occurs when a Button is clicked.
        /// <code>
        /// <![CDATA[
        ///  public void OnItemClickedEvent(object sender, FlexPopup.FlexPopupEventArgs e)
        /// {
        ///      Tizen.Log.Info("NUI", ": OnItemClicked : " + e.ButtonIndex);
        /// 
        /// }
        /// FlexPopup test = new FlexPopup("TestStyle");
        /// test.FlexPopupEvent += OnItemClickedEvent;
        /// ]]>
        /// </code>	
        /// </summary>
        public event EventHandler<FlexPopupEventArgs> FlexPopupEvent
        {
            add
            {
                // Subscribers receive the ButtonClicked events from ClickedEvent and the
                // ButtonKeyLeft and ButtonKeyUp events that OnKey reports when it does not move
                // focus.
                clickCallbacks += value;
            }
            remove
            {
                clickCallbacks -= value;
            }
        }
        #endregion
        #region NUI Callback Methods

        /// <summary>
        /// Focus gained handler.
        /// </summary>
        public override void OnFocusGained()
        {
            // The navigation sound plays on every focus gain, even when there are no buttons.
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);
            // When buttons exist, focus goes to the remembered index, and the event reports -1 as
            // the source to mark focus arriving from outside the popup.
            if (flexPopupButtonCount > 0)
            {
                // Set Button Focus by focusController
                FocusedControl = flexpopupButton[focusedIndex];
                flexpopupButton[focusedIndex].RaiseToTop();
                FocusChangedCallback(-1, focusedIndex);
            }
        }

        /// <summary>
        /// Focus lost handler.
        /// </summary>
        public override void OnFocusLost()
        {
            // Clearing FocusedControl drops button focus, and the event reports -1 as the target.
            // focusedIndex is kept, so the same button gets focus again on the next OnFocusGained.
            FocusedControl = null;
            FocusChangedCallback(focusedIndex, -1);
        }
        /// <summary>
        /// Set Button voice texts
        /// </summary>
        /// <param name="index"></param>
        /// <param name="voiceCommands"></param>
        public void SetButtonVoiceTexts(int index, string[] voiceCommands)
        {
            if (index >= flexPopupButtonCount || index < 0)
            {
                throw new ArgumentOutOfRangeException("index = " + index.ToString() + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
            }
            // The voice commands belong to this one button; buttons built by a later ButtonCount
            // change start without them.
            if (flexpopupButton[index] != null)
            {
                flexpopupButton[index].VoiceTexts = voiceCommands;
            }
        }
        /// <summary>
        /// Set Button translateIds
        /// </summary>
        /// <param name="index"></param>
        /// <param name="translateIds"></param>
        public void SetButtonTranslateTexts(int index, string[] translateIds)
        {
            if (index >= flexPopupButtonCount || index < 0)
            {
                throw new ArgumentOutOfRangeException("index = " + index.ToString() + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
            }
            // Translation ids are stored per button in the same way as voice texts and are subject
            // to the same index check.
            if (flexpopupButton[index] != null)
            {
                flexpopupButton[index].TranslatableVoiceTexts = translateIds;
            }
        }
        /// <summary>
        /// Key handler which can be overridden so as not to propagate the key. 
        /// Event would be sent from the bubbling up or the capturing down.
        /// </summary>
        /// <param name="e"> The key event.</param>
        /// <returns> Returns true, the event would stop at this view. Otherwise will be sent to the next view.</returns>
        public override bool OnKey(Key e)
        {
            TNLog.D("[-----OnKeyPressed--------]");
            // Only key-down events are handled; key-up and other states pass through without being
            // consumed.
            if (e.State != Key.StateType.Down)
            {
                return false;
            }

            // In bottom style, Right moves to the next index in a left-to-right UI and to the
            // previous index in a right-to-left UI. At either end of the row the key is not
            // consumed and reaches the final return false. In right style, Right is ignored here.
            if (e.KeyPressedName == "Right")
            {
                TNLog.D("[-------right--------before focusedIndex =" + focusedIndex.ToString() + "----]");
                if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
                {
                    // For example, with 3 buttons in a left-to-right UI, Right moves focus from 1
                    // to 2 and is consumed; at index 2 it returns false so the key can reach other
                    // views.
                    if (focusedIndex < flexPopupButtonCount - 1 && !rtlEnable)
                    {
                        // Set Focused Button by focusController
                        FocusedButtonIndex += 1;
                        return true;
                    }
                    else if (focusedIndex > 0 && rtlEnable)
                    {
                        // In a right-to-left UI the row is mirrored, so Right steps toward index
                        // 0.
                        FocusedButtonIndex -= 1;
                        return true;
                    }
                }
            }
            else if (e.KeyPressedName == "Left")
            {
                TNLog.D("[-------Left--------before focusedIndex =" + focusedIndex.ToString() + "----]");
                // In bottom style, Left mirrors Right. In any other style, including an unset
                // ButtonStyle, Left does not move focus: it is reported as ButtonKeyLeft with the
                // current index and the raw key, and it still returns false so the key keeps
                // propagating.
                if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
                {
                    if (focusedIndex > 0 && !rtlEnable)
                    {
                        FocusedButtonIndex -= 1;
                        return true;
                    }
                    else if (focusedIndex < flexPopupButtonCount - 1 && rtlEnable)
                    {
                        FocusedButtonIndex += 1;
                        return true;
                    }
                }
                else
                {
                    if (clickCallbacks != null)
                    {
                        // clickCallbacks is an callback from Portal, user can write their own implementation in Portal.
                        FlexPopupEventArgs e1 = new FlexPopupEventArgs();
                        e1.ButtonIndex = focusedIndex;
                        e1.FlexPopupEventType = EventType.ButtonKeyLeft;
                        e1.Key = e;
                        clickCallbacks(this, e1);
                    }
                }
            }
            else if (e.KeyPressedName == "Up")
            {
                TNLog.D("[-------Up--------before focusedIndex =" + focusedIndex.ToString() + "----]");
                // Up and Down move through a vertical column only in right style, and Up stops at
                // index 0. In any other style, Up is reported as ButtonKeyUp and is not consumed.
                if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
                {
                    if (focusedIndex > 0)
                    {
                        FocusedButtonIndex -= 1;
                        return true;
                    }
                }
                else
                {
                    if (clickCallbacks != null)
                    {
                        // clickCallbacks is an callback from Portal, user can write their own implementation in Portal.
                        FlexPopupEventArgs e1 = new FlexPopupEventArgs();
                        e1.ButtonIndex = focusedIndex;
                        e1.FlexPopupEventType = EventType.ButtonKeyUp;
                        e1.Key = e;
                        clickCallbacks(this, e1);
                    }
                }
            }
            else if (e.KeyPressedName == "Down")
            {
                TNLog.D("[-------Down--------before focusedIndex =" + focusedIndex.ToString() + "----]");
                // Down stops at the last index. In bottom style it is neither handled nor
                // reported.
                if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
                {
                    if (focusedIndex < flexPopupButtonCount - 1)
                    {
                        FocusedButtonIndex += 1;
                        return true;
                    }
                }
            }
            else if (e.KeyPressedName == "Return")
            {
                // Return is forwarded only when the focus controller actually has the button at
                // focusedIndex focused, so it does nothing after OnFocusLost. The button's own key
                // handling decides whether the key is consumed.
                if ((FocusedControl != null) && FocusedControl == flexpopupButton[focusedIndex])
                {
                    AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                    return FocusedControl.OnKey(e);
                }

            }
            return false;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Update call back
        /// </summary>
        /// <param name="attrs">An attribute set</param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.I("OnUpdate [ " + Size2D.Width + " x " + Size2D.Height + "]");
            flexpopupAttrs = attrs as Attributes;
            // If the incoming set is not FlexPopup attributes, it is replaced by an empty set with
            // blank background, title and mask attributes, and nothing is applied to the views in
            // that pass.
            if (flexpopupAttrs == null)
            {
                flexpopupAttrs = new FlexPopup.Attributes();
                flexpopupAttrs.BgImageAttributes = new ImageAttributes();
                flexpopupAttrs.TitleAttributes = new TextAttributes();
                flexpopupAttrs.ColorPickMaskImageAttrs = new ImageAttributes();
            }
            else
            {
                // Without title attributes or a background minimum size, the update stops before
                // touching any view, because the steps below read both.
                if (flexpopupAttrs.TitleAttributes == null)
                {
                    return;
                }
                if (flexpopupAttrs.BgImageAttributes.MinimumSize == null)
                {
                    return;
                }


                // The text now shown takes precedence over the incoming title text, so a title set
                // through TitleText is kept across updates.
                if (titleTextLabel.Text != null)
                {
                    flexpopupAttrs.TitleAttributes.Text = titleTextLabel.Text;
                }

                //Apply attributes of BgImageAttributes
                if (Size2D.Width < flexpopupAttrs.BgImageAttributes.MinimumSize.Width || Size2D.Height < flexpopupAttrs.BgImageAttributes.MinimumSize.Height)
                {
                    // If either dimension is below the background minimum, both are replaced by
                    // the minimum. For example, 1000 x 200 with a minimum of 966 x 300 becomes 966
                    // x 300, which narrows the width as well.
                    Size2D = flexpopupAttrs.BgImageAttributes.MinimumSize as Size2D;
                }
                // Background attributes are applied before the mask is updated, because the mask
                // takes its position from bgImage.
                UpdateBackgroundImage();

                //Apply attributes of ColorPickMaskImageAttrs
                UpdateColorPickMask();

                //Apply attributes of TitleAttributes
                UpdateTitleText();

                //Request LayoutManager to do layout
                LayoutUtil.RequestLayout(contentsViewContainer);
                LayoutUtil.RequestLayout(bgImage);
                LayoutUtil.RequestLayout(buttomViewContainer);

                // The contents container's fixed height becomes the sum of its children's fixed
                // height specifications; for example, children of 200 and 150 give 350. The value
                // is written only when this sum differs from the container's current fixed height.
                int height = 0;
                for (uint i = 0; i < contentsViewContainer.ChildCount; i++)
                {
                    View child = contentsViewContainer.GetChildAt(i);
                    height += LayoutUtil.GetLayoutHeightSpecificationFixed(child);
                }

                if (height != LayoutUtil.GetLayoutHeightSpecificationFixed(contentsViewContainer))
                {
                    LayoutUtil.SetLayoutHeightSpecificationFixed(contentsViewContainer, height);

                }

            }
        }
        /// <summary>
        /// Dispose all objects.
        /// </summary>
        /// <param name="type"></param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call returns immediately.
            if (disposed)
            {
                return;
            }
            // Only explicit disposal tears down the view tree. Each child is removed from its
            // parent before it is disposed, and its field is then nulled.
            if (type == DisposeTypes.Explicit)
            {
                if (colorPickMask != null)
                {
                    Remove(colorPickMask);
                    colorPickMask.Dispose();
                    colorPickMask = null;
                }
                if (titleTextLabel != null)
                {
                    titleTextView.Remove(titleTextLabel);
                    titleTextLabel.Dispose();
                    titleTextLabel = null;
                }
                if (topPadding != null)
                {
                    bgImage.Remove(topPadding);
                    topPadding.Dispose();
                    topPadding = null;
                }
                if (buttomPadding != null)
                {
                    bgImage.Remove(buttomPadding);
                    buttomPadding.Dispose();
                    buttomPadding = null;
                }
                if (titleTextView != null)
                {
                    bgImage.Remove(titleTextView);
                    titleTextView.Dispose();
                    titleTextView = null;
                }
                if (contentsViewContainer != null)
                {
                    bgImage.Remove(contentsViewContainer);
                    contentsViewContainer.Dispose();
                    contentsViewContainer = null;
                }
                // Buttons are released before buttomViewContainer, the parent they are removed
                // from, and bgImage is disposed last because most of the other views were attached
                // to it.
                if (flexpopupButton != null)
                {
                    foreach (Button item in flexpopupButton)
                    {
                        if (item != null)
                        {
                            buttomViewContainer.Remove(item);
                            item.Dispose();
                        }
                    }
                    flexpopupButton = null;
                }
                if (buttomViewContainer != null)
                {
                    buttomView.Remove(buttomViewContainer);
                    buttomViewContainer.Dispose();
                    buttomViewContainer = null;
                }
                if (buttomView != null)
                {
                    bgImage.Remove(buttomView);
                    buttomView.Dispose();
                    buttomView = null;
                }

                if (bgImage != null)
                {
                    Remove(bgImage);
                    bgImage.Dispose();
                    bgImage = null;
                }
                // Unsubscribing stops direction changes from reaching a disposed popup.
                this.UIDirectionChangedEvent -= OnUIDirectionChagned;
            }

            base.Dispose(type);
        }

        private void Initialize()
        {
            this.StateModalEnable = true;
            // The order of these calls matters. The background must exist first, because the
            // title, contents and bottom creators return early without it and add their views to
            // it. As a result, bgImage's children are added in this order: top padding, title,
            // contents, bottom view and bottom padding. The mask is added to the popup itself, not
            // to bgImage.
            CreateBackgroundImage();
            CreateColorPickMask();
            CreateTitleText();
            CreateContentsView();
            CreateButtomView();
        }
        private void CreateBackgroundImage()
        {
            // Without a minimum size nothing is created and bgImage stays null, so the title,
            // contents and bottom views are skipped as well.
            if (flexpopupAttrs?.BgImageAttributes?.MinimumSize == null)
            {
                return;
            }
            bgImage = new ImageView()
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
                SizeWidth = bgImageWidth,

            };
            // The width is fixed at 966 while the height wraps its content, so the background
            // grows with the title, contents and button rows.
            LayoutUtil.SetLayoutHeightSpecificationAsWrapConent(bgImage);

            //FlexPopup Background image
            Control.ApplyAttributes(bgImage, flexpopupAttrs.BgImageAttributes);
            this.Add(bgImage);
            LayoutUtil.SetLayout(bgImage, LayoutUtil.LayoutType.ALIGN_TOP_N_ORIENTATION_VERTICAL);

            // The top padding is the background's minimum width wide and 24 tall, and as bgImage's
            // first child it leaves a gap above the title.
            topPadding = new View()
            {
                PositionUsesPivotPoint = true,
                PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                Size2D = new Size2D(flexpopupAttrs.BgImageAttributes.MinimumSize.Width, topPaddingHeight),


            };
            bgImage.Add(topPadding);
        }

        /// <summary>
        /// The contents view is placed between button view and title text view
        /// </summary>
        private void CreateContentsView()
        {
            if (bgImage == null)
            {
                return;
            }

            // The contents container is fixed at 918 wide, and its height wraps its content until
            // OnUpdate fixes it to the sum of its children's heights.
            contentsViewContainer = new View
            {
                PositionUsesPivotPoint = true,
                // ParentOrigin/PivotPoint will be set in following if-else clause.
                // If buttonStyle is Bottom, it is used directly.
                // If buttonStyle is Right, ParentOrigin is placed in middle of bg image. So that, change to Center.

                SizeWidth = contentsViewContainerWidth,

            };
            LayoutUtil.SetLayoutHeightSpecificationAsWrapConent(contentsViewContainer);
            LayoutUtil.SetLayoutWidthSpecificationFixed(contentsViewContainer, contentsViewContainerWidth);

            // Bottom style gives the container 24 side margins, 40 side padding and 20 bottom
            // padding, and anchors it top-left. Right style centres it with no margins or padding.
            // With an unset ButtonStyle neither branch runs, and the default anchoring stays.
            if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
            {
                contentsViewContainer.Margin = new Extents(contentsViewContainerMarginStart, contentsViewContainerMarginEnd, 0u, 0u);
                contentsViewContainer.Padding = new Extents(contentsViewContainerPaddingStart, contentsViewContainerPaddingEnd, 0u, contentsViewContainerPaddingBottom);
                contentsViewContainer.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                contentsViewContainer.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;

            }
            else if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
            {
                contentsViewContainer.ParentOrigin = Tizen.NUI.ParentOrigin.Center;
                contentsViewContainer.PivotPoint = Tizen.NUI.PivotPoint.Center;

            }

            bgImage.Add(contentsViewContainer);
            LayoutUtil.SetLayout(contentsViewContainer, LayoutUtil.LayoutType.ALIGN_TOP_N_ORIENTATION_VERTICAL);
            LayoutUtil.SetLayoutingRequired(contentsViewContainer, true);
        }
        private void CreateButtomView()
        {
            if (bgImage == null)
            {
                return;
            }
            // The bottom view is a fixed 918 x 120 strip, and its 8 and 28 padding frame the
            // 84-tall button container.
            buttomView = new View
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
                Size2D = new Size2D(buttomViewWidth, buttomViewHeight),

                Padding = new Extents(0u, 0u, buttomViewPaddingTop, buttomViewPaddingBottom),

            };
            LayoutUtil.SetLayoutWidthSpecificationFixed(buttomView, buttomViewWidth);
            LayoutUtil.SetLayoutHeightSpecificationFixed(buttomView, buttomViewHeight);

            buttomViewContainer = new View
            {
                PositionUsesPivotPoint = true,
                Size2D = new Size2D(buttomViewContainerWidth, buttomViewContainerHeight),

            };
            LayoutUtil.SetLayoutWidthSpecificationFixed(buttomViewContainer, buttomViewContainerWidth);
            LayoutUtil.SetLayoutHeightSpecificationFixed(buttomViewContainer, buttomViewContainerHeight);

            // Bottom style centres the button row at the top of the bottom view. Right style
            // anchors the container by its left centre, 18 px in from the left edge.
            if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
            {
                buttomViewContainer.ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter;
                buttomViewContainer.PivotPoint = Tizen.NUI.PivotPoint.TopCenter;
            }
            else if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
            {
                buttomViewContainer.ParentOrigin = Tizen.NUI.ParentOrigin.CenterLeft;
                buttomViewContainer.PivotPoint = Tizen.NUI.PivotPoint.CenterLeft;
                buttomViewContainer.Position2D = new Position2D(18, 0);
            }

            // The layout types set on the bottom view and its container are what arrange the
            // buttons once CreateButton adds them.
            bgImage.Add(buttomView);
            LayoutUtil.SetLayout(buttomView, LayoutUtil.LayoutType.ALIGN_TOP);
            buttomView.Add(buttomViewContainer);
            LayoutUtil.SetLayout(buttomViewContainer, LayoutUtil.LayoutType.ALIGN_CENTERHORIZONTAL_ORIENTATION_HORIZONTAL);
            LayoutUtil.SetLayoutingRequired(buttomViewContainer, true);

            // A fixed 918 x 24 spacer added last, so it follows the bottom view among bgImage's
            // children.
            buttomPadding = new View()
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
                Size2D = new Size2D(buttomPaddingWidth, buttomPaddingHeight),


            };
            LayoutUtil.SetLayoutWidthSpecificationFixed(buttomPadding, buttomPaddingWidth);
            LayoutUtil.SetLayoutHeightSpecificationFixed(buttomPadding, buttomPaddingHeight);

            bgImage.Add(buttomPadding);
            LayoutUtil.SetLayout(buttomPadding, LayoutUtil.LayoutType.DEFAULT);
        }
        private void CreateColorPickMask()
        {
            // The mask is a plain view on the popup itself. UpdateColorPickMask fills in its size,
            // position and effect image, and ColorPickColor decides whether the effect is shown.
            colorPickMask = new View
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.TopLeft,
            };
            this.Add(colorPickMask);
            colorBlendEffect = new ColorBlendEffect();
        }
        private void UpdateBackgroundImage()
        {
            Control.ApplyAttributes(bgImage, flexpopupAttrs.BgImageAttributes);
        }

        private void UpdateColorPickMask()
        {
            // The mask copies its size from the mask attributes and the background's current
            // position, so the two views overlap. Size is read directly and must be set.
            colorPickMask.Size = flexpopupAttrs.ColorPickMaskImageAttrs.Size;
            colorPickMask.Position = bgImage.CurrentPosition;

            // The resource is loaded as an alpha image with the configured border. The effect is
            // applied to the view only when ColorPickColor sets a color.
            colorBlendEffect.SetImage(flexpopupAttrs.ColorPickMaskImageAttrs.ResourceURL, ColorBlendEffect.ImageTypes.Alpha);
            colorBlendEffect.SetBorder(flexpopupAttrs.ColorPickMaskImageAttrs.Border);
            /* The colorpick confiurable API(setcolor) is calling to set the default color for 
             * Colorpick background. No need to apply and disaply by default
             */
        }
        private void CreateTitleText()
        {
            // Without a background this is skipped and titleTextLabel stays null; both TitleText
            // and UpdateTitleText rely on the label.
            if (bgImage == null) return;

            titleTextView = new View
            {
                Size2D = new Size2D(titleTextViewWidth, titleTextViewHeight),
                PositionUsesPivotPoint = true,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
            };
            bgImage.Add(titleTextView);
            LayoutUtil.SetLayout(titleTextView, LayoutUtil.LayoutType.DEFAULT);

            // Create titleTextLabel
            titleTextLabel = new TextLabel
            {
                PositionUsesPivotPoint = true,
                Size2D = new Size2D(titleTextLabelWidth, titleTextLabelHeight),
                ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
                VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                MatchSystemLanguageDirection = true
            };
            titleTextView.Add(titleTextLabel);
            LayoutUtil.SetLayout(titleTextLabel, LayoutUtil.LayoutType.DEFAULT);

        }
        void UpdateTitleText()
        {
            float getTextWidth = 0.0f;

            titleTextLabel.FontFamily = flexpopupAttrs.TitleAttributes.FontFamily;
            titleTextLabel.PointSize = (float)flexpopupAttrs.TitleAttributes.PointSize;
            titleTextLabel.TextColor = flexpopupAttrs.TitleAttributes.TextColor;
            titleTextLabel.Text = flexpopupAttrs.TitleAttributes.Text;
            // The minimum label width is the control width minus the title's X offset on both
            // sides; for example, 966 - 2 x 48 = 870. TitleHeight supplies the minimum height, and
            // the cast requires it to be set.
            titleTextLabel.MinimumSize = new Size2D((int)(Size.Width - flexpopupAttrs.TitleAttributes.Position.X * 2), (int)flexpopupAttrs.TitleHeight);

            // The natural width is the width the whole text needs. It is compared with the larger
            // of the label's current width and its minimum width.
            float getTextNaturalSizeWidth = titleTextLabel.NaturalSize2D.Width;
            getTextWidth = titleTextLabel.Size2D.Width > titleTextLabel.MinimumSize.Width ? titleTextLabel.Size2D.Width : titleTextLabel.MinimumSize.Width;

            // Auto-scroll is turned on only when the text is wider than that space and the
            // attributes give an EnableAutoScroll value, which is then used as is. For example, a
            // natural width of 1200 against 870 available takes the configured flag, while a
            // natural width of 600 always turns scrolling off.
            if (getTextNaturalSizeWidth > getTextWidth && flexpopupAttrs.TitleAttributes.EnableAutoScroll.HasValue)
            {
                titleTextLabel.EnableAutoScroll = (bool)flexpopupAttrs.TitleAttributes.EnableAutoScroll;
            }
            else
            {
                titleTextLabel.EnableAutoScroll = false;
            }

            // The remaining scroll settings are copied only when present, so settings left unset
            // keep the label's previous values.
            if (flexpopupAttrs.TitleAttributes.AutoScrollGap.HasValue)
                titleTextLabel.AutoScrollGap = flexpopupAttrs.TitleAttributes.AutoScrollGap.Value;
            if (flexpopupAttrs.TitleAttributes.AutoScrollLoopCount.HasValue)
                titleTextLabel.AutoScrollLoopCount = flexpopupAttrs.TitleAttributes.AutoScrollLoopCount.Value;
            if (flexpopupAttrs.TitleAttributes.AutoScrollLoopDelay.HasValue)
                titleTextLabel.AutoScrollLoopDelay = flexpopupAttrs.TitleAttributes.AutoScrollLoopDelay.Value;
            if (flexpopupAttrs.TitleAttributes.AutoScrollSpeed.HasValue)
                titleTextLabel.AutoScrollSpeed = flexpopupAttrs.TitleAttributes.AutoScrollSpeed.Value;
            if (flexpopupAttrs.TitleAttributes.AutoScrollStopMode.HasValue)
                titleTextLabel.AutoScrollStopMode = flexpopupAttrs.TitleAttributes.AutoScrollStopMode.Value;
        }
        private void CreateButton()
        {
            // A new array sized to the current count replaces the old one; the ButtonCount setter
            // has already disposed the previous buttons.
            flexpopupButton = new Button[flexPopupButtonCount];
            for (int i = 0; i < flexPopupButtonCount; i++)
            {
                // When button attributes exist, each button is built from them and also takes
                // their background color; otherwise the named fallback style is used.
                if (flexpopupAttrs.ButtonAttributes != null)
                {
                    flexpopupButton[i] = new Button(flexpopupAttrs.ButtonAttributes);
                    flexpopupButton[i].BackgroundColor = flexpopupAttrs.ButtonAttributes.BGAttrs.BackgroundColor;
                }
                else
                {
                    flexpopupButton[i] = new Button("C_ButtonBasic_WhiteText");
                }
                // Each button's name ends in its index.
                flexpopupButton[i].Name = "dalibutton" + i.ToString();
                // Every button takes the width at index ButtonCount - 1 in ButtonWidth, so the
                // width depends on how many buttons there are, not on which button this is; for
                // example, with 3 buttons all of them use ButtonWidth[2]. ButtonWidth therefore
                // needs at least ButtonCount entries, and ButtonHeight must be set.
                flexpopupButton[i].Size = new Size(((float)flexpopupAttrs.ButtonWidth[flexPopupButtonCount - 1]),
                                                    ((float)flexpopupAttrs.ButtonHeight), 0);
                LayoutUtil.SetLayoutHeightSpecificationFixed(flexpopupButton[i], (int)(flexpopupAttrs.ButtonHeight));
                LayoutUtil.SetLayoutWidthSpecificationFixed(flexpopupButton[i], (int)flexpopupAttrs.ButtonWidth[flexPopupButtonCount - 1]);

                if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
                {
                    // Half of the configured gap goes on each side of a button: as horizontal
                    // margins in bottom style and as flex margins in right style. For example, a
                    // gap of 30 gives 15 per side and 30 between neighbours. A null ButtonGap
                    // makes this cast throw.
                    this.buttonGap = (ushort)(flexpopupAttrs.ButtonGap / 2);
                    flexpopupButton[i].Margin = new Extents(buttonGap, buttonGap, 0, 0);
                }
                else if (flexpopupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
                {
                    this.buttonGap = (ushort)(flexpopupAttrs.ButtonGap / 2);
                    flexpopupButton[i].FlexMargin = new Vector4(0, buttonGap, 0, buttonGap);
                }
                buttomViewContainer.Add(flexpopupButton[i]);
                // Every click goes through ClickedEvent, and the voice index records the button's
                // position so voice control can target it by index.
                flexpopupButton[i].ClickedEvent += ClickedEvent;
                flexpopupButton[i].VoiceIndex.TargetControl = this;
                flexpopupButton[i].VoiceIndex.IndexOfXAxis = i;
            }
            // Lowering the mask and then the background leaves bgImage lowest and the mask
            // directly above it among the popup's children.
            colorPickMask.LowerToBottom();
            bgImage.LowerToBottom();
        }

        private void ClickedEvent(object o, ClickEventArgs e)
        {
            TNLog.D("[-------ClickedEvent--------focusedIndex =" + focusedIndex.ToString() + "----]");
            if (clickCallbacks != null)
            {
                // The sender's position in the array identifies the button; if the sender is not
                // found, the currently focused index is used instead.
                int clickedIndex = Array.IndexOf(flexpopupButton, o);
                if (clickedIndex < 0)
                {
                    clickedIndex = focusedIndex;
                }
                // check Button enable attributes
                if (flexpopupButton[clickedIndex].StateEnable)
                {
                    // Disabled buttons produce no event. The key from the click arguments is
                    // passed on as the event's Key.
                    FlexPopupEventArgs yourEventDate = new FlexPopupEventArgs();
                    yourEventDate.ButtonIndex = clickedIndex;
                    yourEventDate.FlexPopupEventType = EventType.ButtonClicked;
                    yourEventDate.Key = e.EventKey;
                    clickCallbacks(this, yourEventDate);
                }
            }
        }

        private void FocusChangedCallback(int fromIndex, int toIndex)
        {
            // This is raised with -1 as FromIndex when the popup gains focus and -1 as ToIndex
            // when it loses focus.
            if (focusChangedCbs != null)
            {
                FocusChangedEventArgs e = new FocusChangedEventArgs();
                e.FromIndex = fromIndex;
                e.ToIndex = toIndex;
                focusChangedCbs(this, e);
            }
        }

        private void OnUIDirectionChagned(object sender, DirectionChangedEventArgs e)
        {
           Tizen.Log.Fatal("test", "ParentDirection: " + e.ParentUIDirection);
            // Only Ltr and Rtl change the flag; any other direction value leaves it as it was.
            if (e.ParentUIDirection == UIDirection.Ltr)
            {
                rtlEnable = false;
            }
            else if (e.ParentUIDirection == UIDirection.Rtl)
            {               
                rtlEnable = true;
            }
        }

        /// <summary>
        /// AddItem View there is no width fixed, only use by contentsViewContainer 
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(View item)
        {
            // Items go into the contents container. OnUpdate later resizes the container to the
            // sum of its children's fixed height specifications.
            contentsViewContainer.Add(item);
            LayoutUtil.RequestLayout(contentsViewContainer);
        }
        /// <summary>
        /// RemoveItem View there is no width fixed, only use by contentsViewContainer 
        /// </summary>
        /// <param name="item"></param>
        public void RemoveItem(View item)
        {
            // Removal also only requests a layout; the container's fixed height is recomputed on
            // the next OnUpdate.
            contentsViewContainer.Remove(item);
            LayoutUtil.RequestLayout(contentsViewContainer);
        }
        #endregion
    }
}
