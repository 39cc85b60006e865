/*
 * Creates the child views of a TextItem on demand under rootView, and mirrors their horizontal
 * layout when the UI direction changes. Most Initialize methods build their child only once,
 * guarded by a null check, and anchor it at the top-left of rootView.
 * InitializeInformationRootView has no such guard, and InitializeInformationIcon rebuilds its icon
 * array on each call. The Relayout methods switch anchors between top-left and top-right and
 * negate PositionX. OnUIDirectionChangedEvent records the new direction and runs RelayoutChildren,
 * which also rebuilds the selected in/out animations with direction-aware offsets.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI.GraphicsEffect;

namespace Tizen.TV.NUI
{
    public partial class TextItem : Control
    {
      /// <summary>
      /// Builds the list line only while it is enabled and not yet built. Its width fills the
      /// parent with a fixed height, and it is anchored bottom-left so it sits along the item's
      /// bottom edge.
      /// </summary>
      private void InitializeListLineView()
        {
            if (listLineView == null && isListLineEnabled == true)
            {
                TNLog.I("Create ListLineView");
                listLineView = new ImageView()
                {
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.Fixed,
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.BottomLeft,
                    PivotPoint = PivotPoint.BottomLeft,
                    Name = "ListLineView",
                };
                rootView.Add(listLineView);
            }
        }

        /// <summary>
        /// The null check makes repeated calls harmless, so callers can invoke this before every
        /// use.
        /// </summary>
        private void InitializeMainIcon()
        {
            if (mainIcon != null)
            {
                return;
            }

            TNLog.I("Create MainIcon");
            mainIcon = new ImageView()
            {
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = PivotPoint.TopLeft,
                Name = "MainIcon",
            };
            rootView.Add(mainIcon);
            // Raises the icon above siblings already added to rootView, so labels added earlier do
            // not draw over it.
            mainIcon.RaiseToTop();
        }

        /// <summary>
        /// MatchSystemLanguageDirection lets the label's text direction follow the system language,
        /// separately from the mirroring done by the Relayout methods.
        /// </summary>
        private void InitializeMainText()
        {
            if (mainText != null)
            {
                return;
            }

            TNLog.I("Create MainText");
            mainText = new TextLabel()
            {
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = PivotPoint.TopLeft,
                Name = "MainText",
                MatchSystemLanguageDirection = true,
            };
            rootView.Add(mainText);
        }

        private void InitializeSubText1()
        {
            if (subText1 != null)
            {
                return;
            }

            // The style is read once and used twice: first to decide whether to build the label,
            // then whether to refresh the main text afterwards.
            TypeState checkType = StyleTypeState();

            // For WhiteSingleline05 with no content the method returns while subText1 is still
            // null, so a later call made after content is set can still create it.
            if (checkType == TypeState.WhiteSingleline05 && subText1Content == null)
            {
                return;
            }

            TNLog.I("Create SubText1");
            subText1 = new TextLabel()
            {
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = PivotPoint.TopLeft,
                Name = "SubText1",
                MatchSystemLanguageDirection = true,
            };
            rootView.Add(subText1);
            // Under WhiteSingleline05 the main text size is reapplied and then its scroll updated
            // right after subText1 joins rootView, so the scroll update works from the new size.
            if (checkType == TypeState.WhiteSingleline05)
            {
                ApplyMainTextSize();
                UpdateMainTextScroll();
            }
        }

        /// <summary>
        /// Same create-once pattern as the other labels, with no style condition.
        /// </summary>
        private void InitializeSubText2()
        {
            if (subText2 != null)
            {
                return;
            }

            TNLog.I("Create SubText2");
            subText2 = new TextLabel()
            {
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = PivotPoint.TopLeft,
                Name = "SubText2",
                MatchSystemLanguageDirection = true,
            };
            rootView.Add(subText2);
        }

        private void InitializeIconText()
        {
            if (iconText != null)
            {
                return;
            }

            TNLog.I("Create IconText");
            iconText = new TextLabel()
            {
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = PivotPoint.TopLeft,
                Name = "IconText",
                MatchSystemLanguageDirection = true,
            };
            rootView.Add(iconText);
            // Keeps the icon text above siblings already in rootView.
            iconText.RaiseToTop();
        }

        /// <summary>
        /// Create-once like the main icon, and also raised above existing siblings once added.
        /// </summary>
        private void InitializeCheckIcon()
        {
            if (checkIcon != null)
            {
                return;
            }

            TNLog.I("Create CheckIcon");
            checkIcon = new ImageView()
            {
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopLeft,
                PivotPoint = PivotPoint.TopLeft,
                Name = "CheckIcon",
            };
            rootView.Add(checkIcon);
            checkIcon.RaiseToTop();
        }

        /// <summary>
        /// Has no null guard, so each call makes a new view and adds it to rootView. The view fills
        /// and centres on its parent, and RelayoutAnimation slides it by animating its PositionX,
        /// which moves all information icons together.
        /// </summary>
        private void InitializeInformationRootView()
        {
            TNLog.I("Create InformationRootView");

            informationRootView = new View()
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                Name = "InformationRootView",
            };
            rootView.Add(informationRootView);
        }

        /// <summary>
        /// Rebuilds the icon views to match informationIconURLArray, and needs informationRootView
        /// to exist. A null URL array, or one longer than 4, leaves existing icons as they are.
        /// Otherwise the old icons are removed and disposed, and one new ImageView is created per
        /// URL. For example, 2 existing icons and 3 URLs give 2 disposals and 3 new views; an empty
        /// URL array leaves no icons.
        /// </summary>
        private void InitializeInformationIcon()
        {
            if (informationIconURLArray == null)
            {
                return;
            }

            int urlArrayLength = informationIconURLArray.Length;

            TNLog.I("Create InformationIcon, urlArrayLength = " + urlArrayLength);
            if (urlArrayLength < 0 || urlArrayLength > 4)
            {
                TNLog.I("urlArrayLength is out of range.");
                return;
            }

            int newLength = 0;

            if (informationIconArray != null)
            {
                int iconArrayLength = informationIconArray.Length;
                TNLog.I("iconArrayLength = " + iconArrayLength + ", urlArrayLength = " + urlArrayLength);

                for (int i = 0; i < iconArrayLength; i++)
                {
                    // Each icon is detached from informationRootView before it is disposed, and
                    // its slot is then cleared.
                    informationRootView.Remove(informationIconArray[i]);
                    informationIconArray[i].Dispose();
                    informationIconArray[i] = null;
                }
                // Left null so that an empty URL array ends with no icon array at all, which
                // RelayoutInformationIcon treats as nothing to do.
                informationIconArray = null;
                newLength = urlArrayLength;
            }
            else
            {
                newLength = urlArrayLength;
            }

            // newLength equals urlArrayLength in both branches above.
            TNLog.I("newLength = " + newLength);

            if (newLength > 0)
            {
                informationIconArray = new ImageView[newLength];
                for (int i = 0; i < newLength; i++)
                {
                    // Only layout is set in this loop; no image URL or name is assigned to the
                    // icon here.
                    informationIconArray[i] = new ImageView()
                    {
                        WidthResizePolicy = ResizePolicyType.Fixed,
                        HeightResizePolicy = ResizePolicyType.Fixed,
                        PositionUsesPivotPoint = true,
                        ParentOrigin = ParentOrigin.TopLeft,
                        PivotPoint = PivotPoint.TopLeft,
                    };
                    informationIconArray[i].RaiseToTop();
                    informationRootView.Add(informationIconArray[i]);
                }
            }
        }
      /// <summary>
      /// Mirrors subText2 for the current direction. Right2Left anchors it top-right and Left2Right
      /// top-left. For example, PositionX 40 measured from the left edge becomes -40 from the right
      /// edge, keeping the same inset on the other side. Both branches negate, so each call toggles
      /// the sign; it must run once per real direction change.
      /// </summary>
      private void RelayoutSubText2()
        {
            if (subText2 == null)
            {
                return;
            }

            subText2.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.Right2Left)
            {
                subText2.ParentOrigin = ParentOrigin.TopRight;
                subText2.PivotPoint = PivotPoint.TopRight;
                subText2.PositionX = -subText2.PositionX;
            }
            else if (uiDirection == UIDirection.Left2Right)
            {
                subText2.ParentOrigin = ParentOrigin.TopLeft;
                subText2.PivotPoint = PivotPoint.TopLeft;
                subText2.PositionX = -subText2.PositionX;
            }
        }

        /// <summary>
        /// Same mirroring as RelayoutSubText2, applied to iconText; returns early if the label was
        /// never created.
        /// </summary>
        private void RelayoutIconText()
        {
            if (iconText == null)
            {
                return;
            }

            iconText.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.Right2Left)
            {
                iconText.ParentOrigin = ParentOrigin.TopRight;
                iconText.PivotPoint = PivotPoint.TopRight;
                iconText.PositionX = -iconText.PositionX;
            }
            else if (uiDirection == UIDirection.Left2Right)
            {
                iconText.ParentOrigin = ParentOrigin.TopLeft;
                iconText.PivotPoint = PivotPoint.TopLeft;
                iconText.PositionX = -iconText.PositionX;
            }
        }

        /// <summary>
        /// Same mirroring as RelayoutSubText2, applied to checkIcon; each call toggles the sign of
        /// its PositionX.
        /// </summary>
        private void RelayoutCheckIcon()
        {
            if (checkIcon == null)
            {
                return;
            }

            checkIcon.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.Right2Left)
            {
                checkIcon.ParentOrigin = ParentOrigin.TopRight;
                checkIcon.PivotPoint = PivotPoint.TopRight;
                checkIcon.PositionX = -checkIcon.PositionX;
            }
            else if (uiDirection == UIDirection.Left2Right)
            {
                checkIcon.ParentOrigin = ParentOrigin.TopLeft;
                checkIcon.PivotPoint = PivotPoint.TopLeft;
                checkIcon.PositionX = -checkIcon.PositionX;
            }
        }

        /// <summary>
        /// Same mirroring as RelayoutSubText2, applied to the progress bar when one exists.
        /// </summary>
        private void RelayoutProgressBar()
        {
            if (progressBar == null)
            {
                return;
            }

            progressBar.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.Right2Left)
            {
                progressBar.ParentOrigin = ParentOrigin.TopRight;
                progressBar.PivotPoint = PivotPoint.TopRight;
                progressBar.PositionX = -progressBar.PositionX;
            }
            else if (uiDirection == UIDirection.Left2Right)
            {
                progressBar.ParentOrigin = ParentOrigin.TopLeft;
                progressBar.PivotPoint = PivotPoint.TopLeft;
                progressBar.PositionX = -progressBar.PositionX;
            }
        }

        /// <summary>
        /// Same mirroring as RelayoutSubText2, applied to the switch when one exists.
        /// </summary>
        private void RelayoutSwitch()
        {
            if (switchObj == null)
            {
                return;
            }

            switchObj.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.Right2Left)
            {
                switchObj.ParentOrigin = ParentOrigin.TopRight;
                switchObj.PivotPoint = PivotPoint.TopRight;
                switchObj.PositionX = -switchObj.PositionX;
            }
            else if (uiDirection == UIDirection.Left2Right)
            {
                switchObj.ParentOrigin = ParentOrigin.TopLeft;
                switchObj.PivotPoint = PivotPoint.TopLeft;
                switchObj.PositionX = -switchObj.PositionX;
            }
        }

        /// <summary>
        /// Same mirroring as RelayoutSubText2, applied to the slider when one exists.
        /// </summary>
        private void RelayoutSlider()
        {
            if (slider == null)
            {
                return;
            }

            slider.PositionUsesPivotPoint = true;
            if (uiDirection == UIDirection.Right2Left)
            {
                slider.ParentOrigin = ParentOrigin.TopRight;
                slider.PivotPoint = PivotPoint.TopRight;
                slider.PositionX = -slider.PositionX;
            }
            else if (uiDirection == UIDirection.Left2Right)
            {
                slider.ParentOrigin = ParentOrigin.TopLeft;
                slider.PivotPoint = PivotPoint.TopLeft;
                slider.PositionX = -slider.PositionX;
            }
        }

        /// <summary>
        /// Groups the optional controls. Each callee returns early if its control was never built,
        /// so any combination is allowed.
        /// </summary>
        private void RelayoutComponent()
        {
            RelayoutProgressBar();
            RelayoutSwitch();
            RelayoutSlider();
        }

        /// <summary>
        /// Mirrors each information icon inside informationRootView and skips null slots. With no
        /// icon array it does nothing.
        /// </summary>
        private void RelayoutInformationIcon()
        {
            if (informationIconArray == null)
            {
                return;
            }

            int informationIconArrayLength = informationIconArray.Length;
            TNLog.I("informationIconArray.Length = " + informationIconArrayLength);

            for (var i = 0; i < informationIconArrayLength; i++)
            {
                if (informationIconArray[i] != null)
                {
                    // Same anchor switch and sign toggle as the other children, applied per icon.
                    if (uiDirection == UIDirection.Right2Left)
                    {
                        informationIconArray[i].PositionUsesPivotPoint = true;
                        informationIconArray[i].ParentOrigin = ParentOrigin.TopRight;
                        informationIconArray[i].PivotPoint = PivotPoint.TopRight;
                        informationIconArray[i].PositionX = -informationIconArray[i].PositionX;
                    }
                    else if (uiDirection == UIDirection.Left2Right)
                    {
                        informationIconArray[i].PositionUsesPivotPoint = true;
                        informationIconArray[i].ParentOrigin = ParentOrigin.TopLeft;
                        informationIconArray[i].PivotPoint = PivotPoint.TopLeft;
                        informationIconArray[i].PositionX = -informationIconArray[i].PositionX;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the selected in/out animations on informationRootView for the current
        /// direction. It needs the root view, both animations and AnimationAttrs; any duration or
        /// offset left unset counts as 0.
        /// </summary>
        private void RelayoutAnimation()
        {
            if (informationRootView == null || selectedInAni == null || selectedOutAni == null
                || textItemAttrs.AnimationAttrs == null)
            {
                return;
            }

            // The in animation runs from 0 to the first duration, and the out animation runs from
            // the first duration to the sum of both. For example, 200 and 300 give 0–200 and
            // 200–500.
            int selectedDurationFirst = 0;
            int selectedDurationSecond = 0;

            if (textItemAttrs.AnimationAttrs.SelectedDurationFirst != null)
            {
                selectedDurationFirst = (int)textItemAttrs.AnimationAttrs.SelectedDurationFirst;
                TNLog.I("selectedDurationFirst = " + selectedDurationFirst);
            }
            if (textItemAttrs.AnimationAttrs.SelectedDurationSecond != null)
            {
                selectedDurationSecond = (int)textItemAttrs.AnimationAttrs.SelectedDurationSecond;
                TNLog.I("selectedDurationSecond = " + selectedDurationSecond);
            }

            // Offsets are targets for PositionX rather than deltas. With both offsets left unset,
            // both animations move the view to 0.
            float selectedInOffsetX = 0.0f;
            float selectedOutOffsetX = 0.0f;
            if (textItemAttrs.AnimationAttrs.SelectedInOffsetX != null)
            {
                selectedInOffsetX = (float)textItemAttrs.AnimationAttrs.SelectedInOffsetX;
                TNLog.I("selectedInOffsetX = " + selectedInOffsetX);
            }
            if (textItemAttrs.AnimationAttrs.SelectedOutOffsetX != null)
            {
                selectedOutOffsetX = (float)textItemAttrs.AnimationAttrs.SelectedOutOffsetX;
                TNLog.I("selectedOutOffsetX = " + selectedOutOffsetX);
            }

            if (uiDirection == UIDirection.Right2Left)
            {
                // Right2Left negates both target offsets so the slide goes the mirrored way. For
                // example, an in offset of 30 animates PositionX to -30.
                selectedInAni.AnimateTo(informationRootView, "PositionX", -selectedInOffsetX, 0, selectedDurationFirst, AnimationCurve.Basic);
                selectedOutAni.AnimateTo(informationRootView, "PositionX", -selectedOutOffsetX,
                    selectedDurationFirst, selectedDurationFirst + selectedDurationSecond, AnimationCurve.Basic);
                TNLog.I("isSelected = " + isSelected + ", selectedInOffsetX = " + selectedInOffsetX
                    + ", selectedOutOffsetX = " + selectedOutOffsetX);
                // The root view's current PositionX is mirrored like the other children, so it
                // stays consistent with the negated animation targets.
                informationRootView.PositionX = -informationRootView.PositionX;
            }
            else if (uiDirection == UIDirection.Left2Right)
            {
                // Left2Right uses the offsets as given, with the same timing as the Right2Left
                // branch.
                selectedInAni.AnimateTo(informationRootView, "PositionX", selectedInOffsetX, 0, selectedDurationFirst, AnimationCurve.Basic);
                selectedOutAni.AnimateTo(informationRootView, "PositionX", selectedOutOffsetX,
                    selectedDurationFirst, selectedDurationFirst + selectedDurationSecond, AnimationCurve.Basic);
                TNLog.I("isSelected = " + isSelected + ", selectedInOffsetX = " + selectedInOffsetX
                    + ", selectedOutOffsetX = " + selectedOutOffsetX);
                // Negated here too, which undoes the earlier Right2Left flip when the direction
                // switches back.
                informationRootView.PositionX = -informationRootView.PositionX;
            }
        }
      /// <summary>
      /// Runs every child relayout plus the animation rebuild. The mirroring steps toggle the sign
      /// of PositionX each time, so this should run once per actual direction change.
      /// </summary>
      private void RelayoutChildren()
        {
            RelayoutCheckBox();
            RelayoutMainIcon();
            RelayoutMainText();
            RelayoutSubText1();
            RelayoutSubText2();
            RelayoutIconText();
            RelayoutCheckIcon();
            RelayoutInformationIcon();
            RelayoutComponent();
            RelayoutAnimation();
        }

        /// <summary>
        /// Returning when the direction is unchanged matters because a second RelayoutChildren
        /// would negate every position again and put the children back on the wrong side.
        /// </summary>
        private void OnUIDirectionChangedEvent(object sender, DirectionChangedEventArgs e)
        {
            if (uiDirection == e.ParentUIDirection)
            {
                return;
            }

            // The new direction is stored before relayout, since each Relayout method reads
            // uiDirection to choose its branch.
            uiDirection = e.ParentUIDirection;
            TNLog.I("UIDirection callback, uiDirection = " + uiDirection);
            RelayoutChildren();
        }
    }
}
