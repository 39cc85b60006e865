/*
 * Keeps a TextItem's child views in step with its visual state and merges incoming Attributes into
 * the stored textItemAttrs. UpdateAttributes merges each section of a new Attributes object:
 * sections that are null are skipped, and each non-null field overwrites the stored one, while
 * text sections are replaced by clones. UpdateBGImage and the check-icon and main-text updaters
 * read textItemAttrs, the style type and selection fields, so attributes must be merged before
 * these run for new values to show. The Initialize methods create child controls on demand; of the
 * progress bar, switch and slider, each initializer removes and disposes the other two, so at most
 * one of the three stays in rootView.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI.GUIBuilder;

namespace Tizen.TV.NUI
{
    public partial class TextItem : Control
    {
        /// <summary>
        /// Applies the background image, view size, nine-patch border and fill colour for curState;
        /// curState is cast to int and used as the index into each per-state array in BGImageAttrs.
        /// </summary>
        private void UpdateBGImage(CurrentState curState)
        {
            // Both the view and the stored attributes are needed before any property can be
            // applied; without them nothing changes.
            if (backgroundView == null || textItemAttrs == null)
            {
                TNLog.I("UpdateBGImage backgroundView is null or textItemAttrs is null ", "UpdateBGImage");
                return;
            }
            TypeState type = StyleTypeState();
            TNLog.I("UpdateBGImage type: " + type.ToString() + " curState" + curState.ToString(), "UpdateBGImage");
            // The normal, optional, expanded multiline case takes its values from the
            // normalOptional fields instead of the per-state arrays, and it returns early.
            if (curState == CurrentState.Normal && type == TypeState.WhiteMultiline01_Expand &&
                normalType == NormalTypes.Optional)
            {
                if (textItemAttrs.normalOptionalURL != null)
                {
                    var url = textItemAttrs.normalOptionalURL;
                    TNLog.I("curState = " + curState.ToString() + ", url = " + url, "UpdateBGImage");
                    backgroundView.SetImage(url);
                }

                // The border holds four extra margins read as left, top, right, bottom, and they
                // are added to the item's own size.
                if (textItemAttrs.normalOptionalBorder != null)
                {
                    float left = textItemAttrs.normalOptionalBorder[0];
                    float top = textItemAttrs.normalOptionalBorder[1];
                    float right = textItemAttrs.normalOptionalBorder[2];
                    float bottom = textItemAttrs.normalOptionalBorder[3];

                    // Example: a 300x80 item with border {10, 5, 10, 5} gives a 320x90 background.
                    // Fractional sums are truncated by the int casts below.
                    float resizeWidth = Size2D.Width + left + right;
                    float resizeHeight = Size2D.Height + top + bottom;
                    TNLog.I("width = " + resizeWidth.ToString() + ", height = " + resizeHeight.ToString() +
                            ", left = " + left.ToString() + ", top = " + top.ToString() + ", right = " +
                            right.ToString() + ", bottom = " + bottom.ToString(), "UpdateBGImage");
                    backgroundView.Size2D = new Size2D((int)resizeWidth, (int)resizeHeight);
                }

                // This array is read in the order left, right, bottom, top, unlike the resize
                // border above.
                if (textItemAttrs.normalOptionalBorderFor9Patch != null)
                {
                    int left = (int)textItemAttrs.normalOptionalBorderFor9Patch[0];
                    int right = (int)textItemAttrs.normalOptionalBorderFor9Patch[1];
                    int bottom = (int)textItemAttrs.normalOptionalBorderFor9Patch[2];
                    int top = (int)textItemAttrs.normalOptionalBorderFor9Patch[3];

                    TNLog.I("left = " + left.ToString() + ", right = " + right.ToString() +
                            ", bottom = " + bottom.ToString() + ", top = " + top.ToString(), "UpdateBGImage");
                    backgroundView.Border = new Rectangle(left, right, bottom, top);
                }

                // Returning here skips the fill-colour step at the end, so in this case
                // BackgroundColor keeps whatever it was before.
                return;
            }

            // Each part of the per-state lookup is optional. A missing array or a null entry for
            // this state leaves the previous image, size or border in place, and only logs.
            if (textItemAttrs.BGImageAttrs != null)
            {
                if (textItemAttrs.BGImageAttrs.URLArray != null)
                {
                    // The state value must be a valid index into URLArray, or the lookup throws.
                    if (textItemAttrs.BGImageAttrs.URLArray[(int)curState] != null)
                    {
                        var url = textItemAttrs.BGImageAttrs.URLArray[(int)curState];
                        TNLog.I("curState = " + curState.ToString() + ", url = " + url, "UpdateBGImage");
                        backgroundView.SetImage(url);
                    }
                    else
                    {
                        TNLog.I("textItemAttrs.BGImageAttrs.URLArray[(int)curState] is null", "UpdateBGImage");
                    }
                }
                else
                {
                    TNLog.I("textItemAttrs.BGImageAttrs.URLArray is null", "UpdateBGImage");
                }

                if (textItemAttrs.BGImageAttrs.Border != null)
                {
                    // A null entry means this state keeps the background size set by an earlier
                    // state.
                    if (textItemAttrs.BGImageAttrs.Border[(int)curState] != null)
                    {
                        float left = textItemAttrs.BGImageAttrs.Border[(int)curState][0];
                        float top = textItemAttrs.BGImageAttrs.Border[(int)curState][1];
                        float right = textItemAttrs.BGImageAttrs.Border[(int)curState][2];
                        float bottom = textItemAttrs.BGImageAttrs.Border[(int)curState][3];

                        // Same margin arithmetic as the optional branch: the item size plus left
                        // and right, and plus top and bottom.
                        float resizeWidth = Size2D.Width + left + right;
                        float resizeHeight = Size2D.Height + top + bottom;
                        TNLog.I("width = " + resizeWidth.ToString() + ", height = " + resizeHeight.ToString() +
                                ", left = " + left.ToString() + ", top = " + top.ToString() + ", right = " +
                                right.ToString() + ", bottom = " + bottom.ToString(), "UpdateBGImage");
                        backgroundView.Size2D = new Size2D((int)resizeWidth, (int)resizeHeight);
                    }
                }

                if (textItemAttrs.BGImageAttrs.BorderFor9Patch != null)
                {
                    // The nine-patch entry for this state uses the same left, right, bottom, top
                    // order as normalOptionalBorderFor9Patch.
                    if (textItemAttrs.BGImageAttrs.BorderFor9Patch[(int)curState] != null)
                    {
                        int left = (int)textItemAttrs.BGImageAttrs.BorderFor9Patch[(int)curState][0];
                        int right = (int)textItemAttrs.BGImageAttrs.BorderFor9Patch[(int)curState][1];
                        int bottom = (int)textItemAttrs.BGImageAttrs.BorderFor9Patch[(int)curState][2];
                        int top = (int)textItemAttrs.BGImageAttrs.BorderFor9Patch[(int)curState][3];
                        TNLog.D("left = " + left.ToString() + ", right = " + right.ToString() +
                                ", bottom = " + bottom.ToString() + ", top = " + top.ToString(), "UpdateBGImage");
                        backgroundView.Border = new Rectangle(left, right, bottom, top);
                    }
                }
            }
            else
            {
                TNLog.I("textItemAttrs.BGImageAttrs is null", "UpdateBGImage");
            }

            // A selected item with an optional selection colour shows a solid colour with no
            // image; every other state gets a fully transparent colour, so the image alone shows.
            if (curState == CurrentState.Selected &&
                textItemAttrs.bgColorForSelectedOptional != null)
            {
                var r = textItemAttrs.bgColorForSelectedOptional.R;
                var g = textItemAttrs.bgColorForSelectedOptional.G;
                var b = textItemAttrs.bgColorForSelectedOptional.B;
                var a = textItemAttrs.bgColorForSelectedOptional.A;
                TNLog.D("r = " + r.ToString() + ", g = " + g.ToString() + ", b = " +
                        b.ToString() + ", a = " + a.ToString(), "UpdateBGImage");
                backgroundView.BackgroundColor = new Color(r, g, b, a);
                // The image is cleared after the colour is set so that only the solid fill remains
                // visible.
                backgroundView.SetImage(string.Empty);
            }
            else
            {
                backgroundView.BackgroundColor = new Color(0f, 0f, 0f, 0f);
            }
        }
        /// <summary>
        /// Shows or hides the check icon for the three expanded style types. For
        /// WhiteSingleline01_Expand, and for WhiteMultiline01_Expand with a small main icon, it
        /// also slides informationRootView sideways to make room.
        /// </summary>
        private void UpdateCheckIconBySelectedTypeChange()
        {
            // Without a check icon there is nothing to toggle, and the information view is left
            // unmoved.
            if (checkIcon == null)
            {
                return;
            }

            // Collapsed and other style types never show the check icon, so they return before any
            // view is changed.
            TypeState type = StyleTypeState();
            if (type != TypeState.WhiteSingleline01_Expand &&
                type != TypeState.WhiteSingleline02_Expand &&
                type != TypeState.WhiteMultiline01_Expand)
            {
                return;
            }

            // In the optional selection mode the check icon stays hidden whether or not the item
            // is selected, and the information view goes back to x = 0.
            if (selectedType == SelectedTypes.Optional)
            {
                if (type == TypeState.WhiteSingleline01_Expand ||
                    (type == TypeState.WhiteMultiline01_Expand &&
                    mainIconType == MainIconTypes.Small))
                {
                    informationRootView.PositionX = 0;
                }
                checkIcon.Opacity = 0;
                return;
            }

            // WhiteSingleline02_Expand, and the multiline type with a non-small icon, only change
            // the icon's opacity and never move the information view.
            if (isSelected == true)
            {
                if (type == TypeState.WhiteSingleline01_Expand ||
                    (type == TypeState.WhiteMultiline01_Expand &&
                    mainIconType == MainIconTypes.Small))
                {
                    // The shift defaults to 0 when any level of the animation attributes, or
                    // SelectedInOffsetX itself, is missing.
                    float offsetX = 0.0f;
                    if (textItemAttrs != null)
                    {
                        if (textItemAttrs.AnimationAttrs != null)
                        {
                            if (textItemAttrs.AnimationAttrs.SelectedInOffsetX != null)
                            {
                                offsetX = (float)textItemAttrs.AnimationAttrs.SelectedInOffsetX;
                            }
                        }
                    }


                    // The direction sets the sign. With an offset of 40, Real gives PositionX 40
                    // and Virtual gives -40. Any other direction value leaves PositionX unchanged
                    // while the icon still becomes visible.
                    if (uiDirection == UIDirection.UIDirectionReal)
                    {
                        informationRootView.PositionX = offsetX;
                    }
                    else if (uiDirection == UIDirection.UIDirectionVirtual)
                    {
                        informationRootView.PositionX = -1 * offsetX;
                    }
                }
                checkIcon.Opacity = 1;
            }
            else
            {
                // Deselecting undoes the shift for the same style types and hides the icon.
                if (type == TypeState.WhiteSingleline01_Expand ||
                    (type == TypeState.WhiteMultiline01_Expand &&
                    mainIconType == MainIconTypes.Small))
                {
                    informationRootView.PositionX = 0;
                }
                checkIcon.Opacity = 0;
            }
        }
        /// <summary>
        /// Recomputes the main text size and its scrolling after the selection type changes, for
        /// the two style types whose text area depends on it.
        /// </summary>
        private void UpdateMainTextSizeBySelectedTypeChange()
        {
            TypeState type = StyleTypeState();
            if (type != TypeState.WhiteSingleline01_Expand &&
                 type != TypeState.WhiteMultiline01_Expand)
            {
                return;
            }

            // The size is applied first so that the scroll update works on the width that was just
            // set.
            ApplyMainTextSize();
            UpdateMainTextScroll();
        }

        /// <summary>
        /// Pushes the isMainTextEnalbeMarkup flag onto the main text view. If the view does not
        /// exist yet, the flag is left unapplied for this call.
        /// </summary>
        private void ApplyMainTextMarkup()
        {
            if (mainText != null)
            {
                TNLog.I("isMainTextEnalbeMarkup = " + isMainTextEnalbeMarkup.ToString(), "ApplyMainTextMarkup");
                mainText.EnableMarkup = isMainTextEnalbeMarkup;
            }
        }
        /// <summary>
        /// Makes the progress bar the single extra control in rootView. Each of the three
        /// initializers uses the same remove, dispose, null, then create-if-absent pattern.
        /// </summary>
        private void InitializeProgressBar()
        {
            // Each removed control is disposed and its field is set to null, so a later
            // initializer creates a fresh instance rather than reusing a disposed one.
            if (switchObj != null)
            {
                rootView.Remove(switchObj);
                switchObj.Dispose();
                switchObj = null;
            }

            if (slider != null)
            {
                rootView.Remove(slider);
                slider.Dispose();
                slider = null;
            }

            // An existing progress bar is kept as is, so calling this again does not rebuild it or
            // move it in the sibling order.
            if (progressBar == null)
            {
                progressBar = new ProgressBar()
                {
                    WidthResizePolicy = ResizePolicyType.Fixed,
                    HeightResizePolicy = ResizePolicyType.Fixed
                };
                // The control is added to rootView before RaiseToTop, which orders it among its
                // siblings.
                rootView.Add(progressBar);

                // Raised above the other children of rootView so the control draws over the
                // background and text views.
                progressBar.RaiseToTop();
            }
        }
        /// <summary>
        /// Same pattern as InitializeProgressBar, keeping only the switch.
        /// </summary>
        private void InitializeSwitch()
        {
            if (progressBar != null)
            {
                rootView.Remove(progressBar);
                progressBar.Dispose();
                progressBar = null;
            }

            if (slider != null)
            {
                rootView.Remove(slider);
                slider.Dispose();
                slider = null;
            }

            if (switchObj == null)
            {
                switchObj = new Switch()
                {
                    WidthResizePolicy = ResizePolicyType.Fixed,
                    HeightResizePolicy = ResizePolicyType.Fixed
                };
                rootView.Add(switchObj);

                switchObj.RaiseToTop();
            }
        }
        /// <summary>
        /// Same pattern, keeping only the slider.
        /// </summary>
        private void InitializeSlider()
        {
            if (progressBar != null)
            {
                rootView.Remove(progressBar);
                progressBar.Dispose();
                progressBar = null;
            }

            if (switchObj != null)
            {
                rootView.Remove(switchObj);
                switchObj.Dispose();
                switchObj = null;
            }

            if (slider == null)
            {
                slider = new Slider()
                {
                    WidthResizePolicy = ResizePolicyType.Fixed,
                    HeightResizePolicy = ResizePolicyType.Fixed
                };
                rootView.Add(slider);

                slider.RaiseToTop();
            }
        }

        /// <summary>
        /// Creates the check box once, and only while the item is editable. Turning editing off
        /// later does not remove an existing check box here.
        /// </summary>
        private void InitializeCheckBox()
        {
            if (checkBox == null && isEditabled)
            {
                TNLog.I("create CheckBox", "InitializeCheckBox");

                // With the pivot and parent origin both at top-left and PositionUsesPivotPoint
                // set, any later Position places the box's top-left corner relative to rootView's
                // top-left.
                checkBox = new CheckBox()
                {
                    WidthResizePolicy = ResizePolicyType.Fixed,
                    HeightResizePolicy = ResizePolicyType.Fixed,
                    PositionUsesPivotPoint= true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    PivotPoint = PivotPoint.TopLeft
                };
                rootView.Add(checkBox);
            }
        }

        /// <summary>
        /// Creates each animation player only if it is still null, so repeated calls keep the
        /// existing players and do not stack handlers.
        /// </summary>
        private void InitializeAnimation()
        {

            TNLog.I("Create Animation", "InitializeAnimation");

            if (focusInAni == null)
            {
                focusInAni = new AnimationPlayer(AnimatorType.NUIAnimator)
                {
                    MotionType = TVMotionType.FocusIn,
                };
            }

            if (focusOutAni == null)
            {
                focusOutAni = new AnimationPlayer(AnimatorType.NUIAnimator)
                {
                    MotionType = TVMotionType.FocusOut
                };
                // OnFocusOutAniFinished is subscribed only when the player is first created, so it
                // runs once per finished focus-out animation.
                focusOutAni.Finished += OnFocusOutAniFinished;
            }

            if (dimInAni == null)
            {
                // The dim players are bound to rootView when they are built; the focus and select
                // players are created without a target.
                dimInAni = new AnimationPlayer(rootView, TVMotionType.DimIn, AnimatorType.NUIAnimator);
            }

            if (dimOutAni == null)
            {
                dimOutAni = new AnimationPlayer(rootView, TVMotionType.DimOut, AnimatorType.NUIAnimator);
            }

            if (selectedInAni == null)
            {
                selectedInAni = new AnimationPlayer(AnimatorType.NUIAnimator)
                {
                    MotionType = TVMotionType.SelectIn,
                };
            }

            if (selectedOutAni == null)
            {
                selectedOutAni = new AnimationPlayer(AnimatorType.NUIAnimator)
                {
                    MotionType = TVMotionType.SelectOut
                };
            }
        }

        /// <summary>
        /// Merges a partial Attributes into textItemAttrs one section at a time. A null attrs
        /// changes nothing.
        /// </summary>
        private void UpdateAttributes(Attributes attrs)
        {
            TNLog.I("Update Attributes", "UpdateAttributes");

            // The section methods below dereference textItemAttrs without checking it, so it must
            // already exist before this is called.
            if (attrs == null)
            {
                return;
            }

            // Each section method returns early when its section is absent from attrs, so callers
            // can pass only the parts they want to change.
            UpdateBGViewAttrs(attrs);

            UpdateListLineViewAttrs(attrs);

            UpdateMainIconAttrs(attrs);

            UpdateCheckIconAttrs(attrs);

            UpdateInformationIconAttrs(attrs);

            UpdateMainTextAttrs(attrs);

            UpdateSubText1Attrs(attrs);

            UpdateSubText2Attrs(attrs);

            UpdateIconTextAttrs(attrs);

            UpdateComponentsAttrs(attrs);

            UpdateAnimationAttrs(attrs);

            UpdateInternalAttrs(attrs);
        }

        /// <summary>
        /// Copies the non-null background fields. A stored section is created on first use so that
        /// later updates can merge into it.
        /// </summary>
        private void UpdateBGViewAttrs(Attributes attrs)
        {
            if (attrs.BGImageAttrs == null)
            {
                return;
            }

            if (textItemAttrs.BGImageAttrs == null)
            {
                textItemAttrs.BGImageAttrs = new BGImageAttributes();
            }

            TNLog.I("Update BGView Attributes", "UpdateBGViewAttrs");

            if (attrs.BGImageAttrs.URLArray != null)
            {
                // These are reference assignments, so the stored attributes share the caller's
                // arrays, and later edits to those arrays show through.
                textItemAttrs.BGImageAttrs.URLArray = attrs.BGImageAttrs.URLArray;
            }

            if (attrs.BGImageAttrs.Border != null)
            {
                textItemAttrs.BGImageAttrs.Border = attrs.BGImageAttrs.Border;
            }

            if (attrs.BGImageAttrs.Size != null)
            {
                textItemAttrs.BGImageAttrs.Size = attrs.BGImageAttrs.Size;
            }

            if (attrs.BGImageAttrs.BorderFor9Patch != null)
            {
                textItemAttrs.BGImageAttrs.BorderFor9Patch = attrs.BGImageAttrs.BorderFor9Patch;
            }
        }

        /// <summary>
        /// Merges the list-line image URL and size; a null field keeps the stored value.
        /// </summary>
        private void UpdateListLineViewAttrs(Attributes attrs)
        {
            if (attrs.ListLineImageAttrs == null)
            {
                return;
            }

            if (textItemAttrs.ListLineImageAttrs == null)
            {
                textItemAttrs.ListLineImageAttrs = new ImageAttributes();
            }

            TNLog.I("Update ListLineView Attributes", "UpdateListLineViewAttrs");

            if (attrs.ListLineImageAttrs.ResourceURL != null)
            {
                textItemAttrs.ListLineImageAttrs.ResourceURL = attrs.ListLineImageAttrs.ResourceURL;
            }

            if (attrs.ListLineImageAttrs.Size != null)
            {
                textItemAttrs.ListLineImageAttrs.Size = attrs.ListLineImageAttrs.Size;
            }
        }

        /// <summary>
        /// Merges the main icon's size, position and URL field by field; null fields keep the
        /// stored values.
        /// </summary>
        private void UpdateMainIconAttrs(Attributes attrs)
        {
            if (attrs.MainIconAttrs == null)
            {
                return;
            }

            if (textItemAttrs.MainIconAttrs == null)
            {
                textItemAttrs.MainIconAttrs = new ImageAttributes();
            }

            TNLog.I("Update MainIcon Attributes", "UpdateMainIconAttrs");

            if (attrs.MainIconAttrs.Size != null)
            {
                textItemAttrs.MainIconAttrs.Size = attrs.MainIconAttrs.Size;
            }

            if (attrs.MainIconAttrs.Position != null)
            {
                textItemAttrs.MainIconAttrs.Position = attrs.MainIconAttrs.Position;
            }

            if (attrs.MainIconAttrs.ResourceURL != null)
            {
                textItemAttrs.MainIconAttrs.ResourceURL = attrs.MainIconAttrs.ResourceURL;
            }
        }

        /// <summary>
        /// Text sections are replaced as a whole rather than merged: the stored object becomes a
        /// clone of the incoming one. Stored fields missing from the input are therefore lost, and
        /// later edits to the caller's object do not reach the item.
        /// </summary>
        private void UpdateMainTextAttrs(Attributes attrs)
        {
            if (attrs.MainTextAttrs == null)
            {
                return;
            }

            if (textItemAttrs.MainTextAttrs == null)
            {
                textItemAttrs.MainTextAttrs = new TextAttributes();
            }

            TNLog.I("Update MainText Attributes", "UpdateMainTextAttrs");

            // If Clone returns something other than TextAttributes, the as cast stores null.
            textItemAttrs.MainTextAttrs = attrs.MainTextAttrs.Clone() as TextAttributes;
        }

        /// <summary>
        /// Same whole-section clone replacement as the main text, applied to the first sub text.
        /// </summary>
        private void UpdateSubText1Attrs(Attributes attrs)
        {
            if (attrs.SubText1Attrs == null)
            {
                return;
            }

            if (textItemAttrs.SubText1Attrs == null)
            {
                textItemAttrs.SubText1Attrs = new TextAttributes();
            }

            TNLog.I("Update SubText1 Attributes", "UpdateSubText1Attrs");

            textItemAttrs.SubText1Attrs = attrs.SubText1Attrs.Clone() as TextAttributes;
        }

        /// <summary>
        /// Same clone replacement, applied to the second sub text.
        /// </summary>
        private void UpdateSubText2Attrs(Attributes attrs)
        {
            if (attrs.SubText2Attrs == null)
            {
                return;
            }

            if (textItemAttrs.SubText2Attrs == null)
            {
                textItemAttrs.SubText2Attrs = new TextAttributes();
            }

            TNLog.I("Update SubText2 Attributes", "UpdateSubText2Attrs");

            textItemAttrs.SubText2Attrs = attrs.SubText2Attrs.Clone() as TextAttributes;
        }

        /// <summary>
        /// Same clone replacement, applied to the icon text.
        /// </summary>
        private void UpdateIconTextAttrs(Attributes attrs)
        {
            if (attrs.IconTextAttrs == null)
            {
                return;
            }

            if (textItemAttrs.IconTextAttrs == null)
            {
                textItemAttrs.IconTextAttrs = new TextAttributes();
            }

            TNLog.I("Update IconText Attributes", "UpdateIconTextAttrs");

            textItemAttrs.IconTextAttrs = attrs.IconTextAttrs.Clone() as TextAttributes;
        }

        /// <summary>
        /// Merges the check icon's size, position and URL field by field, like the main icon.
        /// </summary>
        private void UpdateCheckIconAttrs(Attributes attrs)
        {
            if (attrs.CheckIconAttrs == null)
            {
                return;
            }

            if (textItemAttrs.CheckIconAttrs == null)
            {
                textItemAttrs.CheckIconAttrs = new ImageAttributes();
            }

            TNLog.I("Update CheckIcon Attributes", "UpdateCheckIconAttrs");

            if (attrs.CheckIconAttrs.Size != null)
            {
                textItemAttrs.CheckIconAttrs.Size = attrs.CheckIconAttrs.Size;
            }

            if (attrs.CheckIconAttrs.Position != null)
            {
                textItemAttrs.CheckIconAttrs.Position = attrs.CheckIconAttrs.Position;
            }

            if (attrs.CheckIconAttrs.ResourceURL != null)
            {
                textItemAttrs.CheckIconAttrs.ResourceURL = attrs.CheckIconAttrs.ResourceURL;
            }
        }

        /// <summary>
        /// Merges up to four information icons slot by slot into the existing stored entries at the
        /// same index.
        /// </summary>
        private void UpdateInformationIconAttrs(Attributes attrs)
        {
            if (attrs.InformationIconAttrs == null)
            {
                return;
            }

            if (textItemAttrs.InformationIconAttrs == null)
            {
                textItemAttrs.InformationIconAttrs = new InformationIconAttributes();
            }

            TNLog.I("Update InformationIcon Attributes", "UpdateInformationIconAttrs");

            if (attrs.InformationIconAttrs.IconAttributesArray != null)
            {
                var length = attrs.InformationIconAttrs.IconAttributesArray.Length;
                TNLog.I("IconAttributesArray, length = " + length.ToString(), "UpdateInformationIconAttrs");

                // Entries past index 3 are ignored. For example, a six-entry array updates only
                // slots 0 to 3.
                if (length > 4)
                {
                    length = 4;
                }

                for (int i = 0; i < length; i++)
                {
                    TNLog.I("i = " + i.ToString(), "UpdateInformationIconAttrs");
                    // A null entry leaves that slot untouched. Otherwise each non-null size,
                    // position or URL replaces the stored one.
                    if (attrs.InformationIconAttrs.IconAttributesArray[i] != null)
                    {
                        if (attrs.InformationIconAttrs.IconAttributesArray[i].Size != null)
                        {
                            // This writes into the stored entry at index i, so the stored array
                            // must already hold an object at that index.
                            textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Size =
                            attrs.InformationIconAttrs.IconAttributesArray[i].Size;
                        }

                        if (attrs.InformationIconAttrs.IconAttributesArray[i].Position != null)
                        {
                            textItemAttrs.InformationIconAttrs.IconAttributesArray[i].Position =
                            attrs.InformationIconAttrs.IconAttributesArray[i].Position;
                        }

                        if (attrs.InformationIconAttrs.IconAttributesArray[i].ResourceURL != null)
                        {
                            textItemAttrs.InformationIconAttrs.IconAttributesArray[i].ResourceURL =
                            attrs.InformationIconAttrs.IconAttributesArray[i].ResourceURL;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges the progress bar's control attributes, size and position when the section is
        /// present, creating the stored section on first use.
        /// </summary>
        private void UpdateComponentsAttrsForProgressBar(Attributes attrs)
        {
            if (attrs.ProgressBarViewAttrs != null)
            {
                if (textItemAttrs.ProgressBarViewAttrs == null)
                {
                    textItemAttrs.ProgressBarViewAttrs = new ProgressBarViewAttributes();
                }

                TNLog.I("Update ProgressBar Attributes", "UpdateComponentsAttrsForProgressBar");

                if (attrs.ProgressBarViewAttrs.ProgressBarAttrs != null)
                {
                    textItemAttrs.ProgressBarViewAttrs.ProgressBarAttrs = attrs.ProgressBarViewAttrs.ProgressBarAttrs;
                }

                if (attrs.ProgressBarViewAttrs.Size != null)
                {
                    textItemAttrs.ProgressBarViewAttrs.Size = attrs.ProgressBarViewAttrs.Size;
                }

                if (attrs.ProgressBarViewAttrs.Position != null)
                {
                    textItemAttrs.ProgressBarViewAttrs.Position = attrs.ProgressBarViewAttrs.Position;
                }
            }
        }

        /// <summary>
        /// Same merge for the switch section.
        /// </summary>
        private void UpdateComponentsAttrsForSwitch(Attributes attrs)
        {
            if (attrs.SwitchViewAttrs != null)
            {
                if (textItemAttrs.SwitchViewAttrs == null)
                {
                    textItemAttrs.SwitchViewAttrs = new SwitchViewAttributes();
                }

                TNLog.I("Update Switch Attributes", "UpdateComponentsAttrsForSwitch");

                if (attrs.SwitchViewAttrs.SwitchAttrs != null)
                {
                    textItemAttrs.SwitchViewAttrs.SwitchAttrs = attrs.SwitchViewAttrs.SwitchAttrs;
                }

                if (attrs.SwitchViewAttrs.Size != null)
                {
                    textItemAttrs.SwitchViewAttrs.Size = attrs.SwitchViewAttrs.Size;
                }

                if (attrs.SwitchViewAttrs.Position != null)
                {
                    textItemAttrs.SwitchViewAttrs.Position = attrs.SwitchViewAttrs.Position;
                }
            }
        }

        /// <summary>
        /// Same merge for the slider section.
        /// </summary>
        private void UpdateComponentsAttrsForSlider(Attributes attrs)
        {
            if (attrs.SliderViewAttrs != null)
            {
                if (textItemAttrs.SliderViewAttrs == null)
                {
                    textItemAttrs.SliderViewAttrs = new SliderViewAttributes();
                }

                TNLog.I("Update Slider Attributes", "UpdateComponentsAttrsForSlider");

                if (attrs.SliderViewAttrs.SliderAttrs != null)
                {
                    textItemAttrs.SliderViewAttrs.SliderAttrs = attrs.SliderViewAttrs.SliderAttrs;
                }

                if (attrs.SliderViewAttrs.Size != null)
                {
                    textItemAttrs.SliderViewAttrs.Size = attrs.SliderViewAttrs.Size;
                }

                if (attrs.SliderViewAttrs.Position != null)
                {
                    textItemAttrs.SliderViewAttrs.Position = attrs.SliderViewAttrs.Position;
                }
            }
        }
    }
}
