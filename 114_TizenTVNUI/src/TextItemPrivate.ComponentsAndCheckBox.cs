/*
 * Applies layout attributes from textItemAttrs to the item's child views: the check icon's
 * opacity, the information icons, one optional progress bar, switch or slider chosen by
 * componentTypes, and the check box. ApplyComponents first sizes and places the component and then
 * writes its values. Placement reads size and position into local floats passed by ref through a
 * Before pass, an optional componentWidth override and an After pass that writes them to the view.
 * Whenever uiDirection is RTL, each view gets its matching Relayout call once its attribute
 * position is set. Showing or hiding the check box shifts the main icon and re-applies the size,
 * position and scroll of every text.
 */
#define TV_NUI_INFO

using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using static Tizen.TV.NUI.TNLog;

namespace Tizen.TV.NUI
{
    public partial class TextItem
    {
        /// <summary>
        /// Returns at once when there is no check icon. Opacity is the only thing changed, so the
        /// icon keeps its size and position whether or not it is visible.
        /// </summary>
        private void UpdateCheckIconOpacity()
        {
            if (checkIcon == null)
            {
                return;
            }
            TypeState styleType = StyleTypeState();
            // With Optional selection in one of the three expand styles, the icon stays hidden
            // whatever isSelected is. In every other case its opacity follows isSelected: 1.0 when
            // selected and 0.0 when not.
            if (selectedType == SelectedTypes.Optional &&(styleType == TypeState.WhiteSingleline01_Expand ||
                styleType == TypeState.WhiteSingleline02_Expand || styleType == TypeState.WhiteMultiline01_Expand))
            {
                checkIcon.Opacity = 0.0f;
            }
            else
            {
                TNLog.I("isSelected = " + isSelected, "UpdateCheckIconOpacity");
                if (isSelected)
                {
                    checkIcon.Opacity = 1.0f;
                }
                else
                {
                    checkIcon.Opacity = 0.0f;
                }
            }
        }
 
        /// <summary>
        /// Returns early when the attribute block, the URL array or the icon array is null, or when
        /// IconAttributesArray is null.
        /// </summary>
        private void ApplyInformationIcon()
        {
            if (textItemAttrs.InformationIconAttrs == null || informationIconURLArray == null || informationIconArray == null)
            {
                return;
            }
            if (textItemAttrs.InformationIconAttrs.IconAttributesArray == null)
            {
                return;
            }
            // The loop bound comes from informationIconArray alone, so IconAttributesArray and
            // informationIconURLArray are read at the same index and must hold at least that many
            // entries. A null icon or a null attribute entry skips that index entirely.
            int length = informationIconArray.Length;
            TNLog.I("Apply InformationIcon, iconArrayLength = " + length);
            for (int i = 0; i < length; i++)
            {
                if (informationIconArray[i] != null)
                {
                    if (textItemAttrs.InformationIconAttrs.IconAttributesArray[i] != null)
                    {
                        if (textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Size != null)
                        {
                            float width = textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Size.Width;
                            float height = textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Size.Height;
                            TNLog.I("width = " + width + ", height = " + height);
                            // The float size is cut to whole pixels by the int casts: a width of
                            // 40.7 becomes 40.
                            informationIconArray[i].Size2D = new Size2D((int)width, (int)height);
                        }
                        if (textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Position != null)
                        {
                            float x = textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Position.X;
                            float y = textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Position.Y;
                            TNLog.I("x = " + x + ", y = " + y);
                            informationIconArray[i].Position = new Position(x, y, 0);
                        }
                        // A ResourceURL in the attributes takes priority. Only when it is null is
                        // informationIconURLArray[i] used, and a null URL there leaves the icon's
                        // current image unchanged.
                        if (textItemAttrs.InformationIconAttrs.IconAttributesArray[i].ResourceURL == null)
                        {
                            string iconURL = informationIconURLArray[i];
                            TNLog.I("informationIconURLArray, i = " + i + ", url = " + iconURL);
                            if (iconURL != null)
                            {
                                informationIconArray[i].SetImage(iconURL);
                            }
                        }
                        else
                        {
                            string resourceURL = textItemAttrs.InformationIconAttrs.IconAttributesArray[i].ResourceURL;
                            TNLog.I("IconAttributesArray, i = " + i + ", ResourceURL = " + resourceURL);
                            informationIconArray[i].SetImage(resourceURL);
                        }
                    }
                }
            }
            // Runs once after the loop, when every icon already has its attribute size and
            // position.
            if (uiDirection == UIDirection.RTL)
            {
                RelayoutInformationIcon();
            }
        }
      
        /// <summary>
        /// The order matters. ApplyComponentCommonAttrs calls the Initialize method for the active
        /// component type, and ApplyComponentsSelfAttrs only writes to a component that is
        /// non-null. Progress bar state is refreshed last, after size, position and values are all
        /// in place.
        /// </summary>
        private void ApplyComponents()
        {
            TNLog.I("Apply Components");
            ApplyComponentCommonAttrs();
            ApplyComponentsSelfAttrs();
            TypeState styleType = StyleTypeState();
            // Only WhiteSingleline06 re-applies the main text size and its scroll after the
            // component is placed.
            if (styleType == TypeState.WhiteSingleline06)
            {
                ApplyMainTextSize();
                UpdateMainTextScroll();
            }
            UpdateProgressBarByState();
        }
     
       /// <summary>
       /// Handles the branch for the current componentTypes. It initializes that component, and for
       /// a progress bar or switch it pushes the nested attributes at once. It then copies Size and
       /// Position into the ref locals. When the view attributes, Size or Position are null, the
       /// locals keep the caller's values, which start at zero. A componentTypes value other than
       /// these three leaves everything untouched.
       /// </summary>
       private void ApplyComponentCommonAttrsBeforeUpdate(ref float height, ref float width, ref float x, ref float y)
        {
            if (componentTypes == ComponentTypes.ProgressBar)
            {
                if (textItemAttrs.ProgressBarViewAttrs != null)
                {
                    InitializeProgressBar();
                    if ((progressBar != null)&& (textItemAttrs.ProgressBarViewAttrs.ProgressBarAttrs !=null))
                    {
                        TNLog.I("ProgressBar, Update(Attributes)");
                        progressBar.Update(textItemAttrs.ProgressBarViewAttrs.ProgressBarAttrs);
                    }
                    if (textItemAttrs.ProgressBarViewAttrs.Size != null)
                    {
                        width = textItemAttrs.ProgressBarViewAttrs.Size.Width;
                        height = textItemAttrs.ProgressBarViewAttrs.Size.Height;
                        TNLog.I("ProgressBar, width = " + width + ", height = " + height);
                    }
                    if (textItemAttrs.ProgressBarViewAttrs.Position != null)
                    {
                        x = textItemAttrs.ProgressBarViewAttrs.Position.X;
                        y = textItemAttrs.ProgressBarViewAttrs.Position.Y;
                        TNLog.I("ProgressBar, x = " + x + ", y = " + y);
                    }
                }
            }
            else if (componentTypes == ComponentTypes.Switch)
            {
                if (textItemAttrs.SwitchViewAttrs != null)
                {
                    InitializeSwitch();
                    if ((switchObj != null)&& (textItemAttrs.SwitchViewAttrs.SwitchAttrs !=null))
                    {
                        TNLog.I("Switch, Update(Attributes)");
                        switchObj.Update(textItemAttrs.SwitchViewAttrs.SwitchAttrs);
                    }
                    if (textItemAttrs.SwitchViewAttrs.Size != null)
                    {
                        width = textItemAttrs.SwitchViewAttrs.Size.Width;
                        height = textItemAttrs.SwitchViewAttrs.Size.Height;
                        TNLog.I("Switch, width = " + width + ", height = " + height);
                    }
                    if (textItemAttrs.SwitchViewAttrs.Position != null)
                    {
                        x = textItemAttrs.SwitchViewAttrs.Position.X;
                        y = textItemAttrs.SwitchViewAttrs.Position.Y;
                        TNLog.I("Switch, x = " + x + ", y = " + y);
                    }
                }
            }
            else if (componentTypes == ComponentTypes.Slider)
            {
                // The slider's nested SliderAttrs are not applied here.
                // ApplyComponentCommonAttrsAfterUpdate applies them after the slider's size and
                // position are set.
                if (textItemAttrs.SliderViewAttrs != null)
                {
                    InitializeSlider();
                    if (textItemAttrs.SliderViewAttrs.Size != null)
                    {
                        width = textItemAttrs.SliderViewAttrs.Size.Width;
                        height = textItemAttrs.SliderViewAttrs.Size.Height;
                        TNLog.I("Slider, width = " + width + ", height = " + height);
                    }
                    if (textItemAttrs.SliderViewAttrs.Position != null)
                    {
                        x = textItemAttrs.SliderViewAttrs.Position.X;
                        y = textItemAttrs.SliderViewAttrs.Position.Y;
                        TNLog.I("Slider, x = " + x + ", y = " + y);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the ref values to the active component, cutting width and height to int. If no
        /// Size was found the component gets Size2D(0, 0), and if no Position was found it is
        /// placed at the origin. Nothing is written when the component is null.
        /// </summary>
        private void ApplyComponentCommonAttrsAfterUpdate(ref float height, ref float width, ref float x, ref float y)
        {
            if (componentTypes == ComponentTypes.ProgressBar)
            {
                if (progressBar != null)
                {
                    TNLog.I("Apply ProgressBar");
                    progressBar.Size2D = new Size2D((int)width, (int)height);
                    progressBar.Position = new Position(x, y, 0.0f);
                    if (uiDirection == UIDirection.RTL)
                    {
                        RelayoutProgressBar();
                    }
                }
            }
            else if (componentTypes == ComponentTypes.Switch)
            {
                if (switchObj != null)
                {
                    TNLog.I("Apply Switch");
                    switchObj.Size2D = new Size2D((int)width, (int)height);
                    switchObj.Position = new Position(x, y, 0.0f);
                    if (uiDirection == UIDirection.RTL)
                    {
                        RelayoutSwitch();
                    }
                }
            }
            else if (componentTypes == ComponentTypes.Slider)
            {
                if (slider != null)
                {
                    TNLog.I("Apply Slider");
                    slider.Size2D = new Size2D((int)width, (int)height);
                    slider.Position = new Position(x, y, 0.0f);

                    // For the slider, the RTL relayout happens before Update(SliderAttrs). The
                    // other two components were already updated in the Before pass.
                    if (uiDirection == UIDirection.RTL)
                    {
                        RelayoutSlider();
                    }
                    if (textItemAttrs.SliderViewAttrs != null)
                    {
                        if (textItemAttrs.SliderViewAttrs.SliderAttrs != null)
                        {
                            TNLog.I("Slider, Update(Attributes)");
                            slider.Update(textItemAttrs.SliderViewAttrs.SliderAttrs);
                        }
                    }
                }
            }
        }
      
        /// <summary>
        /// WhiteMultiline02 with a progress bar takes its own path. That path ignores
        /// componentWidth and sets size and position only when each is present. Every other
        /// combination goes through the Before pass, the componentWidth override and the After
        /// pass.
        /// </summary>
        private void ApplyComponentCommonAttrs()
        {
            TNLog.I("Apply Components size & position, componentTypes = " + componentTypes);
            float height = 0.0f;
            float width = 0.0f;
            float x = 0;
            float y = 0;
            TypeState styleType = StyleTypeState();
            if (styleType == TypeState.WhiteMultiline02 && componentTypes == ComponentTypes.ProgressBar)
            {
                if (textItemAttrs.ProgressBarViewAttrs != null)
                {
                    InitializeProgressBar();
                    if ((progressBar != null)&& (textItemAttrs.ProgressBarViewAttrs.ProgressBarAttrs !=null))
                    {
                        TNLog.I("ProgressBar, Update(Attributes)");
                        progressBar.Update(textItemAttrs.ProgressBarViewAttrs.ProgressBarAttrs);
                    }
                    // Here the size and position are each written only when present. In the After
                    // pass, a missing value is written as zero instead.
                    if (progressBar != null && textItemAttrs.ProgressBarViewAttrs.Size != null)
                    {
                        width = textItemAttrs.ProgressBarViewAttrs.Size.Width;
                        height = textItemAttrs.ProgressBarViewAttrs.Size.Height;
                        TNLog.I("ProgressBar for WhiteMultiline02, width = " + width + ", height = " + height);
                        progressBar.Size2D = new Size2D((int)width, (int)height);
                    }
                    if (progressBar != null && textItemAttrs.ProgressBarViewAttrs.Position != null)
                    {
                        x = textItemAttrs.ProgressBarViewAttrs.Position.X;
                        y = textItemAttrs.ProgressBarViewAttrs.Position.Y;
                        TNLog.I("ProgressBar for WhiteMultiline02, x = " + x + ", y = " + y);
                        progressBar.Position = new Position(x, y, 0.0f);
                    }
                    // The RTL relayout runs even when progressBar is null after initialization.
                    // That differs from the After pass, which checks for null first.
                    if (uiDirection == UIDirection.RTL)
                    {
                        RelayoutProgressBar();
                    }
                }
            } 
            else
            {
                ApplyComponentCommonAttrsBeforeUpdate(ref height, ref width, ref x, ref y);
                // componentWidth always replaces the width. For any style other than Unknown it
                // also right-aligns the component with a parentGap margin and centres it
                // vertically. Example: a 1920x120 item, parentGap 40, componentWidth 200 and an
                // attribute height of 60 give x = 1920 - 40 - 200 = 1680 and y = (120 - 60) / 2 =
                // 30. With no attribute Size the height is 0, so y becomes half the item's height.
                if (componentWidth.HasValue)
                {
                    width = (float)componentWidth;
                    TNLog.I("componentWidth = " + width);
                    TypeState styleTypeState = StyleTypeState();
                    // For Unknown style only the width changes, and x and y keep whatever the
                    // Before pass read from the attributes.
                    if (styleTypeState != TypeState.Unknown)
                    {
                        // base.Size2D is the TextItem's own size, not the component's, so the
                        // component is placed relative to the item's edges.
                        float viewWidth = base.Size2D.Width;
                        float viewHeight = base.Size2D.Height;
                        // Without a parentGap the margin is 0, and the component sits flush
                        // against the item's right edge.
                        float parentGapWidth = 0;
                        if (textItemAttrs.parentGap.HasValue)
                        {
                            parentGapWidth = (float)textItemAttrs.parentGap;
                            TNLog.I("parentGap = " + parentGapWidth);
                        }
                        x = viewWidth - parentGapWidth - width;
                        y = (viewHeight - height) /2;
                        TNLog.I("update Position for style, x = " + x + ", y = " + y + ", componentTypes = " + componentTypes);
                    }
                }
                ApplyComponentCommonAttrsAfterUpdate(ref height, ref width, ref x, ref y);
            }
        }

        /// <summary>
        /// Writes the stored values into the active component, but only when the component exists
        /// and its view attributes are non-null. Each nullable value is applied only when it
        /// HasValue, so an unset field leaves the component's current value in place.
        /// </summary>
        private void ApplyComponentsSelfAttrs()
        {
            TNLog.I("componentTypes = " + componentTypes);
            TypeState styleType = StyleTypeState();
            // The WhiteMultiline02 branch and the general progress bar branch below apply the same
            // three values in the same order, max, then min, then current.
            if (styleType == TypeState.WhiteMultiline02 && componentTypes == ComponentTypes.ProgressBar)
            {
                if (progressBar != null && textItemAttrs.ProgressBarViewAttrs != null)
                {
                    TNLog.I("Apply ProgressBar attributes for WhiteMultiline02");
                    if (progressBarMaxValue.HasValue)
                    {
                        TNLog.I("progressBarMaxValue = " + progressBarMaxValue);
                        progressBar.MaxValue = (uint)progressBarMaxValue;
                    }
                    if (progressBarMinValue.HasValue)
                    {
                        TNLog.I("progressBarMinValue = " + progressBarMinValue);
                        progressBar.MinValue = (uint)progressBarMinValue;
                    }
                    if (progressBarCurrentValue.HasValue)
                    {
                        TNLog.I("progressBarCurrentValue = " + progressBarCurrentValue);
                        progressBar.CurrentValue = (uint)progressBarCurrentValue;
                    }
                }
            }
            else if (componentTypes == ComponentTypes.ProgressBar)
            {
                if (progressBar != null && textItemAttrs.ProgressBarViewAttrs != null)
                {
                    TNLog.I("Apply ProgressBar attributes");
                    if (progressBarMaxValue.HasValue)
                    {
                        TNLog.I("progressBarMaxValue = " + progressBarMaxValue);
                        progressBar.MaxValue = (uint)progressBarMaxValue;
                    }
                    if (progressBarMinValue.HasValue)
                    {
                        TNLog.I("progressBarMinValue = " + progressBarMinValue);
                        progressBar.MinValue = (uint)progressBarMinValue;
                    }
                    if (progressBarCurrentValue.HasValue)
                    {
                        TNLog.I("progressBarCurrentValue = " + progressBarCurrentValue);
                        progressBar.CurrentValue = (uint)progressBarCurrentValue;
                    }
                }
            }
            else if (componentTypes == ComponentTypes.Switch)
            {
                if (switchObj != null && textItemAttrs.SwitchViewAttrs != null)
                {
                    TNLog.I("Apply Switch attributes, switchState = " + switchState);
                    // The bool switchState maps directly to the On or Off state.
                    switchObj.CurrentState = switchState ? Switch.OnOffStates.On : Switch.OnOffStates.Off;
                }
            }
            else if (componentTypes == ComponentTypes.Slider)
            {
                if (slider != null && textItemAttrs.SliderViewAttrs != null)
                {
                    TNLog.I("Apply Slider attributes");
                    // The slider receives its values in the order min, max, then current.
                    if (sliderMinValue.HasValue)
                    {
                        TNLog.I("sliderMinValue = " + sliderMinValue);
                        slider.MinValue = (int)sliderMinValue;
                    }
                    if (sliderMaxValue.HasValue)
                    {
                        TNLog.I("sliderMaxValue = " + sliderMaxValue);
                        slider.MaxValue = (int)sliderMaxValue;
                    }
                    if (sliderCurrentValue.HasValue)
                    {
                        TNLog.I("sliderCurrentValue = " + sliderCurrentValue);
                        slider.CurrentValue = (int)sliderCurrentValue;
                    }
                }
            }
        }

        /// <summary>
        /// InitializeCheckBox runs before the null checks, so checkBox may be created here. Size,
        /// position and nested attributes are applied only when present in CheckBoxViewAttrs. The
        /// checked state and visibility are then taken from fields, and the RTL relayout comes last
        /// so it works from the final position.
        /// </summary>
        private void ApplyCheckBox()
        {
            InitializeCheckBox();
            if ((checkBox == null) || (textItemAttrs == null))
            {
                return;
            }
            if (textItemAttrs.CheckBoxViewAttrs == null)
            {
                return;
            }
            TNLog.I("Apply CheckBox");
            if (textItemAttrs.CheckBoxViewAttrs.Size != null)
            {
                float width = textItemAttrs.CheckBoxViewAttrs.Size.Width;
                float height = textItemAttrs.CheckBoxViewAttrs.Size.Height;
                TNLog.I("width = " + width + ", height = " + height);
                checkBox.Size2D = new Size2D((int)width, (int)height);
            }
            if (textItemAttrs.CheckBoxViewAttrs.Position != null)
            {
                float x = textItemAttrs.CheckBoxViewAttrs.Position.X;
                float y = textItemAttrs.CheckBoxViewAttrs.Position.Y;
                TNLog.I("x = " + x + ", y = " + y);
                checkBox.Position = new Position(x, y, 0.0f);
            }
            if (textItemAttrs.CheckBoxViewAttrs.CheckBoxAttrs != null)
            {
                TNLog.I("CheckBoxAttrs != null, update CheckBox Attributes");
                checkBox.Update(textItemAttrs.CheckBoxViewAttrs.CheckBoxAttrs);
            }
            UpdateCheckBoxState();
            UpdateCheckBoxShowEnabled();
            if (uiDirection == UIDirection.RTL)
            {
                RelayoutCheckBox();
            }
        }

        /// <summary>
        /// Any selectedState other than UnSelected counts as checked, so every other state shows
        /// the box ticked.
        /// </summary>
        private void UpdateCheckBoxState()
        {
            if (checkBox == null)
            {
                return;
            }
            TNLog.I("update CheckBox state, selectedState = " + selectedState);
            if (selectedState == SelectedStates.UnSelected)
            {
                checkBox.CheckState = false;
            }
            else
            {
                checkBox.CheckState = true;
            }
        }

        /// <summary>
        /// Shows the check box when isEditabled is true and hides it otherwise. The other views are
        /// then re-laid out either way, since their offsets depend on the space the check box uses.
        /// </summary>
        private void UpdateCheckBoxShowEnabled()
        {
            if (checkBox == null)
            {
                return;
            }
            TNLog.I("update CheckBox show or not, isEditabled = " + isEditabled);
            if (isEditabled)
            {
                checkBox.Show();
            }
            else
            {
                checkBox.Hide();
            }
            UpdateComponentsSizeAndPositionByCheckBoxEnabled();
        }

        /// <summary>
        /// Does nothing without textItemAttrs. Otherwise it moves the main icon by the check box's
        /// space and then re-applies size, position and scroll for the main text and both sub
        /// texts, followed by the icon text and check icon positions.
        /// </summary>
        private void UpdateComponentsSizeAndPositionByCheckBoxEnabled()
        {
            if (textItemAttrs == null)
            {
                return;
            }
            if (mainIcon != null)
            {
                // With no MainIconAttrs or no Position, the base X is 0, so the icon is offset
                // only by the check box's space.
                float x = 0;
                if (textItemAttrs.MainIconAttrs != null)
                {
                    if (textItemAttrs.MainIconAttrs.Position != null)
                    {
                        x = textItemAttrs.MainIconAttrs.Position.X;
                    }
                }
                // The offset is added to the attribute X, not to the current PositionX, so
                // repeated calls do not pile up. Example: an attribute X of 30 with 60 used by the
                // check box gives 90 every time.
                mainIcon.PositionX = x + UsedSpaceByCheckBox();
                if (uiDirection == UIDirection.RTL)
                {
                    RelayoutMainIcon();
                }
            }
            // Each text's size is applied before its position and its scroll update, in the same
            // order for the main text and both sub texts.
            ApplyMainTextSize();
            ApplyMainTextPosition();
            UpdateMainTextScroll();
            ApplySubText1Size();
            ApplySubText1Position();
            UpdateSubText1Scroll();
            ApplySubText2Size();
            ApplySubText2Position();
            UpdateSubText2Scroll();
            ApplyIconTextPosition();
            ApplyCheckIconPosition();
        }
    }
}
