/*
 * Runs the focus strip behind Banner: an odd number of LayoutItem slots sits in itemGroup, with
 * slot 0 at the centre for the focused item and the later slots alternating left and right as
 * rings ±1, ±2 and so on. itemList is a flat list of BannerItem (group, item) pairs in group order
 * that mirrors the counts reported by BannerViewBridge, and GetItemIndexInList maps a pair to its
 * position in that list. Slots are built only once both the attributes (from OnUpdate) and a
 * bridge (from SetBridge) exist, so either may arrive first. A focus move loads the neighbours of
 * the target into each slot's hidden buffer view, then runs a per-slot flip animation whose finish
 * swaps the buffer and current roles. Bridge data-change events renumber itemList and reload the
 * slots, while timers drive auto scroll and the "breathing" reminder on the centre slot.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using static Tizen.NUI.BaseComponents.View;
using static Tizen.NUI.CustomRenderer;
using static Tizen.NUI.Visual;
using global::System.Runtime.CompilerServices;
using global::System.Windows.Input;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.System;
using static Tizen.TV.NUI.Interop;
using Natives = Tizen.TV.NUI.Interop.BannerViewNative;
using Tizen.TV.NUI;
using Timer = Tizen.NUI.Timer;
using global::System;

namespace Tizen.TV.NUI
{
	public partial class Banner
	{
        /// <summary>
        /// Two paths: the first update stores the attributes and copies them into fields, and every
        /// later update compares the new values with the stored object and pushes only the mask and
        /// text changes to the slots that already exist.
        /// </summary>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.D($"[{Name}] Width: {SizeWidth} Height: {SizeHeight}");
            // this.attrs is assigned only here, so every later update edits the fields of this
            // stored object instead of replacing it.
            if(this.attrs == null)
            {
                this.attrs = attrs;
                OnUpdateForNoCurrentAttrs(attrs);
            }
            else
            {
                // If either object is not a Banner.Attributes, the update is dropped without any
                // effect.
                if (this.attrs is Attributes currentAttrs && attrs is Attributes newAttrs)
                {
                    OnUpdateForHasCurrentAttrs(currentAttrs, ref newAttrs);
                }
            }
        }

        /// <summary>
        /// Copies the attributes into the backing fields the first time. Each nullable field is
        /// filled only while it is still unset, so a value given through a public setter before the
        /// first update wins. For example, if NormalItemSpacing = 20 was set and the attributes
        /// carry 40, the field stays 20.
        /// </summary>
        private void OnUpdateForNoCurrentAttrs(Control.Attributes attrs)
        {
            Attributes bannerAttrs = attrs as Attributes;
            if (bannerAttrs != null)
            {
                if(!normalItemSpacing.HasValue && bannerAttrs.NormalItemSpacing.HasValue)
                {
                    normalItemSpacing = bannerAttrs.NormalItemSpacing.Value;
                }
                if(!focusItemSpacing.HasValue && bannerAttrs.FocusItemSpacing.HasValue)
                {
                    focusItemSpacing = bannerAttrs.FocusItemSpacing.Value;
                }
                if(!normalItemScaleFactor.HasValue && bannerAttrs.NormalItemScaleFactor.HasValue)
                {
                    normalItemScaleFactor = bannerAttrs.NormalItemScaleFactor.Value;
                }
                if(!focusItemScaleFactor.HasValue && bannerAttrs.FocusItemScaleFactor.HasValue)
                {
                    focusItemScaleFactor = bannerAttrs.FocusItemScaleFactor.Value;
                }
                // Color is a reference type, so "unset" means null here. The attribute's Color
                // object is stored by reference rather than copied.
                if(normalMaskStrokeColor == null && bannerAttrs.NormalMaskStrokeColor != null)
                {
                    normalMaskStrokeColor = bannerAttrs.NormalMaskStrokeColor;
                }
                if(!normalMaskStrokeWidth.HasValue && bannerAttrs.NormalMaskStrokeWidth.HasValue)
                {
                    normalMaskStrokeWidth = bannerAttrs.NormalMaskStrokeWidth.Value;
                }
                // Unlike the fields above, the mask image URL, border and image attributes are
                // overwritten unconditionally, including with null.
                normalMaskImageURL = bannerAttrs.NormalMaskImageURL;
                normalMaskImageBorder = bannerAttrs.NormalMaskImageBorder;
                normalMaskImageAttrs = bannerAttrs.NormalMaskImageAttrs;
                if(focusMaskStrokeColor == null && bannerAttrs.FocusMaskStrokeColor != null)
                {
                    focusMaskStrokeColor = bannerAttrs.FocusMaskStrokeColor;
                }
                if(!focusMaskStrokeWidth.HasValue && bannerAttrs.FocusMaskStrokeWidth.HasValue)
                {
                    focusMaskStrokeWidth = bannerAttrs.FocusMaskStrokeWidth.Value;
                }
                focusMaskImageURL = bannerAttrs.FocusMaskImageURL;
                focusMaskImageBorder = bannerAttrs.FocusMaskImageBorder;
                focusMaskImageAttrs = bannerAttrs.FocusMaskImageAttrs;
                // The font size from TextFontSize takes precedence. Otherwise the point size comes
                // from the text attributes.
                if (!textFontSize.HasValue && bannerAttrs.TextAttrs != null)
                {
                    textFontSize = bannerAttrs.TextAttrs.PointSize;
                }

                // If SetBridge already ran, the layout is built here. If not, SetBridge builds it
                // later because it checks attrs != null. Either way InitializeLayout, Load and
                // Appear run exactly once the two inputs are both present.
                if (bridge != null)
                {
                    InitializeLayout();
                    Load();
                    // flagAppearAni is true only if PreAppear was asked to appear while no slots
                    // existed, so a show requested too early is replayed here with animation.
                    Appear(flagAppearAni);
                }
            }
        }

        /// <summary>
        /// Applies changed mask and text settings to live slots. It also writes each accepted value
        /// into both the stored attributes and the matching field, so the next comparison is made
        /// against it. For each state only one mask kind is applied, in the order image attributes,
        /// then URL, then stroke. The ref parameter is never reassigned.
        /// </summary>
        private void OnUpdateForHasCurrentAttrs(Attributes currentAttrs, ref Attributes newAttrs)
        {
            // With masking off or no slots built yet, the mask values in newAttrs are neither
            // stored nor applied. Only the text step below runs.
            if (flagMask && layoutItemList.Count > 0)
            {
                // Update mask attributes
                if (newAttrs.FocusMaskImageAttrs != null && newAttrs.FocusMaskImageAttrs.ResourceURL != null)
                {
                    // Focus image attributes are applied whenever they carry a resource URL,
                    // without comparing them to the current value, unlike the URL and stroke
                    // branches.
                    TNLog.D($"Update focusMaskImageAttrs.ResourceURL: {newAttrs.FocusMaskImageAttrs.ResourceURL} Opacity: {newAttrs.FocusMaskImageAttrs.Opacity}");
                    currentAttrs.FocusMaskImageAttrs = focusMaskImageAttrs = newAttrs.FocusMaskImageAttrs;
                    // Only centre slot 0 wears the focus mask, and only while the banner has
                    // focus. When unfocused the value is just stored, and
                    // PlayFocusInOutAniForFocusIn applies it at the next focus gain.
                    if (IsFocused)
                    {
                        ApplyAttributes(layoutItemList[0].maskBG, focusMaskImageAttrs);
                    }
                }
                else if(newAttrs.FocusMaskImageURL != null && !newAttrs.FocusMaskImageURL.Equals(currentAttrs.FocusMaskImageURL))
                {
                    // The URL branch runs only when the URL differs from the stored one. The
                    // border is replaced together with it, even if it is null.
                    TNLog.D($"Update FocusMaskImageURL: {newAttrs.FocusMaskImageURL}");
                    currentAttrs.FocusMaskImageURL = focusMaskImageURL = newAttrs.FocusMaskImageURL;
                    currentAttrs.FocusMaskImageBorder = focusMaskImageBorder = newAttrs.FocusMaskImageBorder;
                    if(IsFocused)
                    {
                        layoutItemList[0].maskBG.ResourceUrl = focusMaskImageURL;
                        layoutItemList[0].maskBG.Border = focusMaskImageBorder;
                    }
                }
                else if((newAttrs.FocusMaskStrokeColor != null && !newAttrs.FocusMaskStrokeColor.Equals(currentAttrs.FocusMaskStrokeColor)) ||
                       (newAttrs.FocusMaskStrokeWidth.HasValue && !newAttrs.FocusMaskStrokeWidth.Equals(currentAttrs.FocusMaskStrokeWidth)))
                {
                    // A change in either stroke colour or width rewrites both values from
                    // newAttrs.
                    currentAttrs.FocusMaskStrokeColor = focusMaskStrokeColor = newAttrs.FocusMaskStrokeColor;
                    currentAttrs.FocusMaskStrokeWidth = focusMaskStrokeWidth = newAttrs.FocusMaskStrokeWidth;
                    if(IsFocused)
                    {
                        PropertyMap map = new PropertyMap();
                        // Builds a Border visual whose width falls back to 1.0f when unset.
                        // Assigning the map to Image replaces whatever visual the mask showed
                        // before.
                        PropertyMap background = map.Add(Visual.Property.Type, new PropertyValue((int)Visual.Type.Border))
                            .Add(BorderVisualProperty.Color, new PropertyValue(focusMaskStrokeColor))
                            .Add(BorderVisualProperty.Size, new PropertyValue(focusMaskStrokeWidth.HasValue ? focusMaskStrokeWidth.GetValueOrDefault() : 1.0f));
                        layoutItemList[0].maskBG.Image = map;
                    }
                }

                // While focused, slot 0 shows the focus mask, so normal masks start at slot 1.
                // While unfocused, every slot, the centre included, gets the normal mask.
                int index = IsFocused? 1 : 0;

                // Same priority order as the focus mask: image attributes, then a changed URL,
                // then a changed stroke. Each branch loops over the side slots chosen by index.
                if (newAttrs.NormalMaskImageAttrs != null && newAttrs.NormalMaskImageAttrs.ResourceURL != null)
                {
                    TNLog.D($"Update normalMaskImageAttrs.ResourceURL: {newAttrs.NormalMaskImageAttrs.ResourceURL} Opacity: {newAttrs.NormalMaskImageAttrs.Opacity}");
                    currentAttrs.NormalMaskImageAttrs = normalMaskImageAttrs = newAttrs.NormalMaskImageAttrs;
                    for (int i = index; i < layoutItemList.Count; i++)
                    {
                        ApplyAttributes(layoutItemList[i].maskBG, normalMaskImageAttrs);
                    }
                }
                else if(newAttrs.NormalMaskImageURL != null && !newAttrs.NormalMaskImageURL.Equals(currentAttrs.NormalMaskImageURL))
                {
                    TNLog.D($"Update NormalMaskImageURL: {newAttrs.NormalMaskImageURL}");
                    currentAttrs.NormalMaskImageURL = normalMaskImageURL = newAttrs.NormalMaskImageURL;
                    currentAttrs.NormalMaskImageBorder = normalMaskImageBorder = newAttrs.NormalMaskImageBorder;
                    for (int i = index; i < layoutItemList.Count; i++)
                    {
                        layoutItemList[i].maskBG.ResourceUrl = normalMaskImageURL;
                        layoutItemList[i].maskBG.Border = normalMaskImageBorder;
                    }
                }
                else if((newAttrs.NormalMaskStrokeColor != null && !newAttrs.NormalMaskStrokeColor.Equals(currentAttrs.NormalMaskStrokeColor)) ||
                       (newAttrs.NormalMaskStrokeWidth.HasValue && !newAttrs.NormalMaskStrokeWidth.Equals(currentAttrs.NormalMaskStrokeWidth)))
                {
                    currentAttrs.NormalMaskStrokeColor = normalMaskStrokeColor = newAttrs.NormalMaskStrokeColor;
                    currentAttrs.NormalMaskStrokeWidth = normalMaskStrokeWidth = newAttrs.NormalMaskStrokeWidth;
                    for (int i = index; i < layoutItemList.Count; i++)
                    {
                        PropertyMap map = new PropertyMap();
                        PropertyMap background = map.Add(Visual.Property.Type, new PropertyValue((int)Visual.Type.Border))
                            .Add(BorderVisualProperty.Color, new PropertyValue(normalMaskStrokeColor))
                            .Add(BorderVisualProperty.Size, new PropertyValue(normalMaskStrokeWidth.HasValue? normalMaskStrokeWidth.GetValueOrDefault() : 1.0f));
                        layoutItemList[i].maskBG.Image = map;
                    }
                }
            }

            // Update Text attributes
            if (newAttrs.TextAttrs != null)
            {
                // Both labels of every slot are restyled because they swap roles on each flip.
                foreach (LayoutItem layoutItem in layoutItemList)
                {
                    // Writes textFontSize into the incoming text attributes before applying them,
                    // so the TextFontSize value overrides any point size they carried.
                    newAttrs.TextAttrs.PointSize = textFontSize;
                    ApplyAttributes(layoutItem.currentText, newAttrs.TextAttrs);
                    ApplyAttributes(layoutItem.bufferText, newAttrs.TextAttrs);
                }
            }
        }

        /// <summary>
        /// Create item layout. The number of layout items is based on the width of the itemGroup and the size of the item.
        /// </summary>
        private void InitializeLayout()
        {
            // Needs a bridge, stored attributes and at least one group. Otherwise nothing is built
            // and a later call can try again.
            if (!(bridge != null && attrs != null) || bridge.GetGroupCount() == 0)
            {
                return;
            }

            // Slots are built once. Later calls, for example from InsertItem, return here and keep
            // the existing slot count.
            if (layoutItemList.Count != 0)
            {
                return;
            }

            TNLog.I($"[{Name}] Create layout items.");

            // Every slot uses the bridge's normal item size, so the slot count depends on that
            // size and on the banner's width at the time of this call.
            Size itemSize = bridge.GetNormalSize();
            float totalWidth = 0;
            float spacing = 0;
            int count = 0;
            // Spacing follows the focus state at build time. PlayFocusInOutAni later recomputes
            // positions whenever focus changes.
            float itemSpacing = IsFocused? focusItemSpacing.GetValueOrDefault() : normalItemSpacing.GetValueOrDefault();
            TNLog.I($"[{Name}] itemSpacing: {itemSpacing}.focusItemSpacing: {focusItemSpacing} normalItemSpacing: {normalItemSpacing}");
            // Adds the centre slot first, then one left/right pair per ring, until the accumulated
            // width reaches SizeWidth. For example, with width 400, spacing 20 and SizeWidth 1920:
            // 440 after the centre, 1280 after ring 1, 2120 after ring 2, which gives 5 slots. The
            // do-while ensures at least the centre slot even when SizeWidth is 0.
            do
            {
                if (count == 0)
                {
                    // The centre slot has layoutIndex 0 and rect.X 0, and it is always
                    // layoutItemList[0], which the rest of the code relies on.
                    LayoutItem layoutItem = new LayoutItem()
                    {
                        Name = "LayoutItem-M",
                        Size = itemSize,
                    };
                    InitLayoutItem(layoutItem);
                    layoutItem.EnableText = flagFocusText;
                    itemGroup.Add(layoutItem);

                    // rect stores the slot's target geometry. PositionX is later set or animated
                    // to rect.X times the direction sign, so rect.X is the left-to-right value.
                    layoutItem.rect.Width = itemSize.Width;
                    layoutItem.rect.Height = itemSize.Height;
                    layoutItemList.Add(layoutItem);
                    totalWidth += itemSize.Width;
                    layoutItem.layoutIndex = 0;
                    // Each slot is attached to the tap detector, so OnTapGestureDetected receives
                    // the slot as e.View.
                    tapGestureDetector.Attach(layoutItem);

                    // PlayFocusInOutAni returns early when there are no slots, so if focus came
                    // before the layout, the focus mask and offsets are applied here instead.
                    if (IsFocused)
                    {
                        if (flagMask)
                        {
                            if (focusMaskImageAttrs != null)
                            {
                                ApplyAttributes(layoutItem.maskBG, focusMaskImageAttrs);
                            }
                            else if (focusMaskImageURL != null)
                            {
                                layoutItem.maskBG.ResourceUrl = focusMaskImageURL;
                                layoutItem.maskBG.Border = focusMaskImageBorder;
                            }
                            else if (focusMaskStrokeColor != null)
                            {
                                PropertyMap map = new PropertyMap();
                                PropertyMap background = map.Add(Visual.Property.Type, new PropertyValue((int)Visual.Type.Border))
                                                            .Add(BorderVisualProperty.Color, new PropertyValue(focusMaskStrokeColor))
                                                            .Add(BorderVisualProperty.Size, new PropertyValue(focusMaskStrokeWidth.HasValue ? focusMaskStrokeWidth.GetValueOrDefault() : 1.0f));
                                layoutItem.maskBG.Image = map;
                            }
                        }

                        // Side slots are pushed outward by half the extra width of the enlarged
                        // centre plus half the growth of a side slot, truncated to whole pixels.
                        float fromScale = focusItemScaleFactor.HasValue ? focusItemScaleFactor.GetValueOrDefault() : 1f;
                        float toScale = normalItemScaleFactor.HasValue ? normalItemScaleFactor.GetValueOrDefault() : 1f;
                        // Example: width 400, focus factor 1.2 and normal factor 1.0 give
                        // (int)(400*0.2/2) = 40 plus 0, so every side slot sits 40 px further out.
                        spacing = (int)(itemSize.Width * (fromScale - 1f) / 2);
                        spacing += (int)(itemSize.Width * (toScale - 1f) / 2);
                        TNLog.D($"[{Name}] offset: {spacing}.");
                    }
                }
                else
                {
                    // Left slots get a negative rect.X and a negative layoutIndex. Right slots
                    // mirror them.
                    LayoutItem left = new LayoutItem()
                    {
                        Name = "LayoutItem-L" + count.ToString(),
                        Size = itemSize,
                    };
                    InitLayoutItem(left);
                    left.EnableText = flagNormalText;
                    itemGroup.Add(left);
                    left.rect.Width = itemSize.Width;
                    left.rect.Height = itemSize.Height;
                    // Example: width 400, spacing 20 and offset 0 give L1 = -420 and L2 = -840,
                    // while R1 = 420 and R2 = 840.
                    left.rect.X = -(itemSize.Width + itemSpacing) * count - spacing;
                    layoutItemList.Add(left);
                    totalWidth += itemSize.Width;
                    // layoutIndex is the signed ring number that taps use to find the item shown
                    // in this slot.
                    left.layoutIndex = -count;
                    tapGestureDetector.Attach(left);

                    LayoutItem right = new LayoutItem()
                    {
                        Name = "LayoutItem-R" + count.ToString(),
                        Size = itemSize,
                    };
                    InitLayoutItem(right);
                    right.EnableText = flagNormalText;
                    itemGroup.Add(right);
                    right.rect.Width = itemSize.Width;
                    right.rect.Height = itemSize.Height;
                    right.rect.X = (itemSize.Width + itemSpacing) * count + spacing;
                    layoutItemList.Add(right);
                    totalWidth += itemSize.Width;
                    right.layoutIndex = count;
                    tapGestureDetector.Attach(right);
                }

                count += 1;
                // Two spacings are counted per ring, one on each side, before the width test.
                totalWidth += itemSpacing * 2;
            } while (totalWidth < SizeWidth);
        }

        /// <summary>
        /// Styles a new slot with the normal mask and the text settings. It does nothing until both
        /// the bridge and the attributes are set.
        /// </summary>
        private void InitLayoutItem(LayoutItem layoutItem)
        {
            if (layoutItem == null || bridge == null || attrs == null)
            {
                return;
            }

            Attributes bannerAttrs = attrs as Attributes;
            if (bannerAttrs != null)
            {
                // Mask priority: image attributes, then URL with border, then a Border stroke
                // visual with width defaulting to 1.0f. The mask is shown only when masking is
                // enabled, otherwise it stays hidden as the constructor left it.
                if (flagMask)
                {
                    if (normalMaskImageAttrs != null)
                    {
                        TNLog.D($"[{Name}-{layoutItem.Name}] normalMaskImageAttrs..ResourceURL: {normalMaskImageAttrs.ResourceURL} Opacity: {normalMaskImageAttrs.Opacity}");
                        ApplyAttributes(layoutItem.maskBG, normalMaskImageAttrs);
                    }
                    else if (normalMaskImageURL != null)
                    {
                        TNLog.D($"[{Name}-{layoutItem.Name}] normalMaskImageURL: {normalMaskImageURL}");
                        layoutItem.maskBG.ResourceUrl = normalMaskImageURL;
                        layoutItem.maskBG.Border = normalMaskImageBorder;
                    }
                    else if (normalMaskStrokeColor != null)
                    {
                        TNLog.D($"[{Name}-{layoutItem.Name}] NormalMaskStroke Color: ({normalMaskStrokeColor.R}, {normalMaskStrokeColor.G}, {normalMaskStrokeColor.B}, {normalMaskStrokeColor.A}) Width: {normalMaskStrokeWidth}");
                        PropertyMap map = new PropertyMap();
                        PropertyMap background = map.Add(Visual.Property.Type, new PropertyValue((int)Visual.Type.Border))
                            .Add(BorderVisualProperty.Color, new PropertyValue(normalMaskStrokeColor))
                            .Add(BorderVisualProperty.Size, new PropertyValue(normalMaskStrokeWidth.HasValue ? normalMaskStrokeWidth.GetValueOrDefault() : 1.0f));
                        layoutItem.maskBG.Image = map;
                    }
                    layoutItem.maskBG.Show();
                }
                // The labels hang below the slot, so TextSpacing moves them further down. Both
                // labels are set because they swap on every flip.
                layoutItem.currentText.PositionY = textSpacing;
                layoutItem.bufferText.PositionY = textSpacing;
                if (bannerAttrs.TextAttrs != null)
                {
                    // The stored text attributes get textFontSize written into them before being
                    // applied, so the TextFontSize value wins over the attribute's point size.
                    bannerAttrs.TextAttrs.PointSize = textFontSize;
                    ApplyAttributes(layoutItem.currentText, bannerAttrs.TextAttrs);
                    ApplyAttributes(layoutItem.bufferText, bannerAttrs.TextAttrs);
                }
            }
        }

        /// <summary>
        /// Called from both constructors. It creates the slot container and the gesture detectors.
        /// The slots themselves come later from InitializeLayout.
        /// </summary>
        private void Initialize()
        {
            // Clipping to the banner's bounds cuts off the outer slots that the width loop places
            // past the edges.
            ClippingMode = ClippingModeType.ClipToBoundingBox;

            // The container is centred at the top of the banner and fills its width. ListPositionY
            // moves it vertically, and its height follows the slots.
            itemGroup = new Tizen.NUI.BaseComponents.View()
            {
                Name = "ItemGroup",
                ParentOrigin = ParentOrigin.TopCenter,
                PivotPoint = PivotPoint.TopCenter,
                PositionUsesPivotPoint = true,
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FitToChildren
            };
            this.Add(itemGroup);

            // The handler is removed in Dispose, which also disposes both detectors.
            UIDirectionChangedEvent += OnUIDirectionChagned;

            // Pan is detected only horizontally and on the whole container, while taps are
            // detected per slot.
            panGestureDetector = new PanGestureDetector();
            panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
            panGestureDetector.Attach(itemGroup);
            panGestureDetector.Detected += OnPanGestureDetected;

            // Created without targets. InitializeLayout attaches each slot as it is built.
            tapGestureDetector = new TapGestureDetector();
            tapGestureDetector.Detected += OnTapGestureDetected;
        }

        /// <summary>
        /// Acts once per swipe, at the end, and ignores the intermediate states.
        /// </summary>
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                return;
            }

            if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                TNLog.I($"*Pan* State:{e.PanGesture.State} Displacement.x:{e.PanGesture.Displacement.X} Velocity.x:{e.PanGesture.Velocity.X} ScreenPosition.x:{e.PanGesture.ScreenPosition.X}");
                // Direction follows the sign of the velocity: a leftward swipe (negative X) moves
                // focus to the next item, and zero velocity does nothing. MoveFocus itself swaps
                // left and right under RTL.
                if (e.PanGesture.Velocity.X < 0)
                {
                    MoveFocus(Direction.Right);
                }
                else if (e.PanGesture.Velocity.X > 0)
                {
                    MoveFocus(Direction.Left);
                }
            }
        }

        /// <summary>
        /// Translates the tapped slot into an item by adding its ring number to the focused
        /// position, then reports it as selected.
        /// </summary>
        private void OnTapGestureDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            LayoutItem layoutItem = e.View as LayoutItem;
            if (layoutItem == null)
            {
                return;
            }

            TNLog.I($"*Tap* {layoutItem.Name} layoutItem.layoutIndex: {layoutItem.layoutIndex}");

            int indexInList = GetItemIndexInList(focusGroupIndex, focusItemIndex);
            // Wraps modulo the item count. For example, with 5 items, focus at position 3 and a
            // tap on R2 (layoutIndex 2): (3+2+5)%5 = 0, the first item. That matches the
            // wrap-around LoadLayoutItems uses when loop is on.
            indexInList = (indexInList + layoutItem.layoutIndex + itemList.Count) % itemList.Count;

            int groupIndex = itemList[indexInList].groupIndex;
            int itemIndex = itemList[indexInList].itemIndex;

            // Focus is handed to TouchFocusManager with the tapped pair before the ItemSelected
            // event is raised.
            TouchFocusManager.Instance.SetFocus(this, groupIndex, itemIndex);

            var args = new BannerEventArgs()
            {
                EventType = BannerEventType.ItemSelected
            };
            args.param[0] = groupIndex;
            args.param[1] = itemIndex;

            bannerEventHandlers?.Invoke(this, args);
        }

        /// <summary>
        /// Handles only key-down. Return plays the select sound and the press animation, then
        /// raises ItemSelected for the focused pair. With EnableSelectMotion off, Return raises
        /// nothing at all.
        /// </summary>
        public override bool OnKey(Key key)
        {
            if (key.State != Key.StateType.Down)
            {
                return false;
            }
            switch (key.KeyPressedName)
            {
                case "Return":
                    if (flagPressFeedback)
                    {
                        AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                        PlayPressFeedbackAni();
                        BannerEventArgs args = new BannerEventArgs()
                        {
                            EventType = BannerEventType.ItemSelected
                        };
                        args.param[0] = focusGroupIndex;
                        args.param[1] = focusItemIndex;

                        bannerEventHandlers?.Invoke(this, args);
                    }
                    break;
                default:
                    break;
            }

            // Returns false on every path, so the key is never reported as consumed.
            return false;
        }

        /// <summary>
        /// Checks against the bridge's live group count, not itemList. The initial focus of -1 is
        /// therefore invalid.
        /// </summary>
        private bool IsGroupIndexValid(int groupIndex)
        {
            if (bridge == null)
            {
                TNLog.W("AmbientBannerBridge object is null !");
                return false;
            }

            int groupCount = bridge.GetGroupCount();
            if (groupIndex < 0 || groupIndex >= groupCount)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range check against the bridge's item count for the group. Both checks return false when
        /// no bridge is set.
        /// </summary>
        private bool IsItemIndexValid(int groupIndex, int itemIndex)
        {
            if (bridge == null)
            {
                TNLog.W("AmbientBannerBridge object is null !");
                return false;
            }

            if (!IsGroupIndexValid(groupIndex))
            {
                TNLog.W($"Invalid group index {groupIndex}");
                return false;
            }

            int itemCount = bridge.GetItemCount(groupIndex);
            if (itemIndex < 0 || itemIndex >= itemCount)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds a pair's position in itemList by summing the bridge item counts of the earlier
        /// groups. It returns that position only if itemList holds the same pair there, otherwise
        /// -1. Example: groups of 3 and 2 items put (1,1) at 3+1 = 4.
        /// </summary>
        private int GetItemIndexInList(int groupIndex, int itemIndex)
        {
            if (bridge == null)
            {
                TNLog.W("AmbientBannerBridge object is null !");
                return -1;
            }

            int indexInList = 0;
            int groupCount = bridge.GetGroupCount();
            for (int i = 0; i < groupCount; i++)
            {
                int itemCount = bridge.GetItemCount(i);
                if (i == groupIndex)
                {
                    // Checks the bounds first, then confirms the entry, so a list that does not
                    // match the bridge gives -1 instead of a wrong slot.
                    indexInList += itemIndex;
                    if (indexInList >= itemList.Count)
                    {
                        TNLog.W($"Invalid index: {indexInList}, itemList.Count: {itemList.Count} !");
                        return -1;
                    }
                    if (itemList[indexInList].groupIndex != groupIndex || itemList[indexInList].itemIndex != itemIndex)
                    {
                        TNLog.W($"Invalid itemList[{indexInList}].groupIndex: {itemList[indexInList].groupIndex}, itemList[{indexInList}].itemIndex: {itemList[indexInList].itemIndex} !");
                        return -1;
                    }
                    TNLog.D($"[{Name}] groupIndex: {groupIndex}, itemIndex: {itemIndex} indexInList: {indexInList}/{itemList.Count}");
                    return indexInList;
                }
                indexInList += itemCount;
            }

            // Reached only when the group index is beyond the bridge's group count, as with -1. It
            // scans any entries past the bridge total for the pair.
            for (int i = indexInList; i < itemList.Count; i++)
            {
                if (itemList[i].groupIndex == groupIndex && itemList[i].itemIndex == itemIndex)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Load layout items. Base on specific item index
        /// </summary>
        private bool LoadLayoutItems(int groupIndex, int itemIndex)
        {
            TNLog.I($"[{Name}] Reload layout items. groupIndex: {groupIndex}, itemIndex: {itemIndex} layout count: {layoutItemList.Count}");
            if (bridge == null)
            {
                TNLog.W("AmbientBannerBridge object is null !");
                return false;
            }

            if (layoutItemList.Count == 0)
            {
                return false;
            }

            int indexInList = GetItemIndexInList(groupIndex, itemIndex);
            if (indexInList == -1)
            {
                return false;
            }
            TNLog.D($"groupIndex: {groupIndex}, itemIndex: {itemIndex} index: {indexInList}/{itemList.Count}");

            // A single item is never wrapped, so it is not repeated in every side slot.
            bool loop = itemList.Count != 1 && flagLoop;

            int j = 0;
            // j walks the slots in build order (centre, L1, R1, L2, R2 and so on), which keeps
            // each ring's left and right slots paired with -k and +k.
            LoadItem(layoutItemList[j++], itemList[indexInList]);
            for (int k = 1; k <= layoutItemList.Count / 2; k++)
            {
                int indexL = indexInList - k;
                // Example: 4 items, focus at 0, loop on: L1 = 3, R1 = 1, and both L2 and R2
                // resolve to 2, so one item can appear in two slots. Without loop, L1 and L2 are
                // unloaded.
                if (indexL < 0 && loop)
                {
                    indexL = (indexL + itemList.Count) % itemList.Count;
                }

                TNLog.D($"loop: {loop} L: {indexL}");
                // C#'s % keeps the sign, so when k exceeds the item count plus the position, the
                // wrapped index stays negative and the slot is unloaded instead. For example, 2
                // items, focus 0, k = 3: (-3+2)%2 = -1.
                if (indexL >= 0)
                {
                    LoadItem(layoutItemList[j++], itemList[indexL]);
                }
                else
                {
                    UnloadItem(layoutItemList[j++]);
                }

                int indexR = indexInList + k;
                // Right-side wrap. Without loop, positions past the end are unloaded.
                if (indexR >= itemList.Count && loop)
                {
                    indexR %= itemList.Count;
                }

                TNLog.D($"loop: {loop} R: {indexR}");
                if (indexR < itemList.Count)
                {
                    LoadItem(layoutItemList[j++], itemList[indexR]);
                }
                else
                {
                    UnloadItem(layoutItemList[j++]);
                }
            }

            return true;
        }

        /// <summary>
        /// Same mapping as LoadLayoutItems but into the hidden buffer views. SetFocus then flips
        /// them in, so the visible views stay on screen during the animation.
        /// </summary>
        private void LoadBufferItems(int groupIndex, int itemIndex)
        {
            TNLog.I($"[{Name}] Reload buffer items. groupIndex: {groupIndex}, itemIndex: {itemIndex} layout count: {layoutItemList.Count}");
            if (bridge == null)
            {
                TNLog.W("AmbientBannerBridge object is null !");
                return;
            }

            if (layoutItemList.Count == 0 || itemList.Count == 0)
            {
                return;
            }

            int indexInList = GetItemIndexInList(groupIndex, itemIndex);
            if (indexInList == -1)
            {
                return;
            }
            TNLog.D($"groupIndex: {groupIndex}, itemIndex: {itemIndex} index: {indexInList}/{itemList.Count}");

            // Same single-item rule as the current-view load.
            bool loop = itemList.Count != 1 && flagLoop;

            int j = 0;
            // The centre buffer receives the target pair, and SetFocus hands that view to
            // ChangeFocus.
            LoadBufferItem(layoutItemList[j++], itemList[indexInList]);
            for (int k = 1; k <= layoutItemList.Count / 2; k++)
            {
                int indexL = indexInList - k;
                if (indexL < 0 && loop)
                {
                    indexL = (indexL + itemList.Count) % itemList.Count;
                }

                TNLog.D($"loop: {loop} L: {indexL}");
                if (indexL >= 0)
                {
                    LoadBufferItem(layoutItemList[j++], itemList[indexL]);
                }
                else
                {
                    UnloadBufferItem(layoutItemList[j++]);
                }

                int indexR = indexInList + k;
                if (indexR >= itemList.Count && loop)
                {
                    indexR %= itemList.Count;
                }

                TNLog.D($"loop: {loop} R: {indexR}");
                if (indexR < itemList.Count)
                {
                    LoadBufferItem(layoutItemList[j++], itemList[indexR]);
                }
                else
                {
                    UnloadBufferItem(layoutItemList[j++]);
                }
            }
        }

        /// <summary>
        /// Load items. Base on specific item index
        /// </summary>
        private void Load()
        {
            if (attrs == null)
            {
                return;
            }

            // With no groups, InitializeLayout built no slots, so stopping here keeps
            // layoutItemList[0] from being read.
            int groupCount = bridge.GetGroupCount();
            if (groupCount == 0)
            {
                return;
            }
            TNLog.I($"[{Name}] Load Items.");

            // With the initial focus of -1,-1 no position is found and nothing loads. The slots
            // stay empty until focus is set to a real item through SetFocus.
            LoadLayoutItems(focusGroupIndex, focusItemIndex);
            ChangeFocus(focusGroupIndex, focusItemIndex, layoutItemList[0].currentView);
        }

        /// <summary>
        /// Binds an item to a slot's visible view. If the slot already holds a view of the same
        /// bridge item type, the bridge rebinds it with UpdateItem. Otherwise the old view is
        /// returned to the bridge and a new one is requested.
        /// </summary>
        private void LoadItem(LayoutItem layoutItem, BannerItem item)
        {
            if (layoutItem == null || item == null)
            {
                TNLog.W($"Load {layoutItem} to {item} !");
                return;
            }

            if (bridge == null)
            {
                TNLog.W("AmbientBannerBridge object is null !");
                return;
            }

            // Identity check on the BannerItem object. Entries renumbered in place by data changes
            // keep their identity, so they are treated as already loaded.
            if (layoutItem.attachedItem == item)
            {
                TNLog.W($"Item {item.groupIndex},{item.itemIndex} Already attached !");
                return;
            }
            TNLog.D($"[{Name}-{layoutItem.Name}] item groupIndex: {item.groupIndex}, itemIndex: {item.itemIndex}");

            // Finishing any running flip first performs its pending swap now, so the swap cannot
            // later move the view loaded here into the buffer role.
            layoutItem.StopFocusChangeAni();

            int itemType = bridge.GetItemType(item.groupIndex, item.itemIndex);
            // Types start at 0, so an empty slot whose item reports type 0 skips the unload, which
            // would have nothing to remove anyway.
            if(layoutItem.currentViewType != itemType)
            {
                UnloadItem(layoutItem);    
            }

            if (layoutItem.currentView == null)
            {
                // If the bridge gives no view, the slot stays empty and attachedItem is not set.
                layoutItem.currentView = bridge.GetItemView(item.groupIndex, item.itemIndex);
                if (layoutItem.currentView == null)
                {
                    TNLog.W($"Load item {item.groupIndex},{item.itemIndex} currentView is null !!");
                    return;
                }
                layoutItem.currentViewType = itemType;
                // Only newly created views are added to content. A rebound view is already there.
                layoutItem.content.Add(layoutItem.currentView);
            }
            else
            {
                bridge.UpdateItem(item.groupIndex, item.itemIndex, layoutItem.currentView);
            }
            // The mask is a sibling of content, so raising it keeps it drawn above the item view.
            layoutItem.maskBG.RaiseToTop();
            layoutItem.currentView.ParentOrigin = ParentOrigin.Center;
            layoutItem.currentView.PivotPoint = PivotPoint.Center;
            layoutItem.currentView.PositionUsesPivotPoint = true;
            // The view is 60 px wider and 34 px taller than the slot. Content is centred and clips
            // to its bounds, so the excess is hidden. For example, a 400x225 slot gets a 460x259
            // view with 30 px cut on each side.
            layoutItem.currentView.Size = new Size(layoutItem.rect.Width + 60, layoutItem.rect.Height + 34, 0);
            Control control = layoutItem.currentView as Control;
            if(control != null)
            {
                // The voice index points at the banner and carries the group as X and the item as
                // Y.
                control.VoiceIndex.TargetControl = this;
                control.VoiceIndex.IndexOfXAxis = item.groupIndex;
                control.VoiceIndex.IndexOfYAxis = item.itemIndex;
                // Voice touch stays on for the centre slot. Side slots lose it while normal-item
                // text is disabled, matching EnableNormalItemText.
                if (layoutItem != layoutItemList[0] && !flagNormalText)
                {
                    control.StateVoiceTouchEnable = false;
                }
                else
                {
                    control.StateVoiceTouchEnable = true;
                }
                TNLog.I(string.Format($"[Name : {Name}] item {control.Name} on {layoutItem.Name} StateVoiceTouchEnable set to {control.StateVoiceTouchEnable}", new Object[] { }));
            }
            else
            {
                TNLog.I(string.Format($"[Name : " + Name + "] Item view is not Control class", new Object[] { }));
            }
            string text = bridge.GetTextString(item.groupIndex, item.itemIndex);
            if (text != null)
            {
                layoutItem.currentText.Text = text;
                // The label is visible when the item is the focused pair and focus text is on, or
                // when it is any other pair and normal text is on. The comparison uses the focus
                // fields as they stand when this runs.
                if ((item.groupIndex == focusGroupIndex && item.itemIndex == focusItemIndex && flagFocusText) || ((item.groupIndex != focusGroupIndex || item.itemIndex != focusItemIndex) && flagNormalText))
                {
                    layoutItem.currentText.Opacity = 1.0f;
                }
                else
                {
                    layoutItem.currentText.Opacity = 0f;
                }
            }
            else
            {
                // A null text hides the label but leaves its previous string in place.
                layoutItem.currentText.Opacity = 0f;
            }
            // Recorded last, so a slot is marked attached only after its view loaded successfully.
            layoutItem.attachedItem = item;
        }

        /// <summary>
        /// Buffer counterpart of LoadItem. It prepares the incoming view at opacity 0 for
        /// PlayFlipAni to fade in.
        /// </summary>
        private void LoadBufferItem(LayoutItem layoutItem, BannerItem item)
        {
            if (layoutItem == null || item == null)
            {
                TNLog.W($"Load {layoutItem} to {item} !");
                return;
            }

            if (bridge == null)
            {
                TNLog.W("AmbientBannerBridge object is null !");
                return;
            }

            // OnFlipAniFinished removes the outgoing view from content but keeps it as bufferView.
            // When the same item is buffered again, the view only has to be re-added.
            if (layoutItem.bufferedItem == item)
            {
                TNLog.W($"Item {item.groupIndex},{item.itemIndex} Already attached !");
                if (layoutItem.bufferView != null)
                {
                    layoutItem.content.Add(layoutItem.bufferView);
                }
                return;
            }
            TNLog.D($"[{Name}-{layoutItem.Name}] item groupIndex: {item.groupIndex}, itemIndex: {item.itemIndex}");

            layoutItem.StopFocusChangeAni();

            // Same type-based reuse as LoadItem, applied to the buffer pair.
            int itemType = bridge.GetItemType(item.groupIndex, item.itemIndex);
            if(layoutItem.bufferViewType != itemType)
            {
                UnloadBufferItem(layoutItem);    
            }

            if (layoutItem.bufferView == null)
            {
                layoutItem.bufferView = bridge.GetItemView(item.groupIndex, item.itemIndex);
                if (layoutItem.bufferView == null)
                {
                    TNLog.W($"Load item {item.groupIndex},{item.itemIndex} bufferView is null !!");
                    return;
                }
                layoutItem.bufferViewType = itemType;
            }
            else
            {
                bridge.UpdateItem(item.groupIndex, item.itemIndex, layoutItem.bufferView);
            }
            // Added to content every time, since a reused buffer view was detached when the
            // previous flip finished.
            layoutItem.content.Add(layoutItem.bufferView);
            layoutItem.bufferView.ParentOrigin = ParentOrigin.Center;
            layoutItem.bufferView.PivotPoint = PivotPoint.Center;
            layoutItem.bufferView.PositionUsesPivotPoint = true;
            layoutItem.bufferView.Size = new Size(layoutItem.rect.Width + 60, layoutItem.rect.Height + 34, 0);
            // Starts invisible. PlayFlipAni fades it in, or sets it to 1 when the slot had no
            // current view.
            layoutItem.bufferView.Opacity = 0f;
            Control control = layoutItem.bufferView as Control;
            if(control != null)
            {
                control.VoiceIndex.TargetControl = this;
                control.VoiceIndex.IndexOfXAxis = item.groupIndex;
                control.VoiceIndex.IndexOfYAxis = item.itemIndex;
                if (layoutItem != layoutItemList[0] && !flagNormalText)
                {
                    control.StateVoiceTouchEnable = false;
                }
                else
                {
                    control.StateVoiceTouchEnable = true;
                }
                TNLog.I(string.Format($"[Name : {Name}] item {control.Name} on {layoutItem.Name} StateVoiceTouchEnable set to {control.StateVoiceTouchEnable}", new Object[] { }));
            }
            else
            {
                TNLog.I(string.Format($"[Name : " + Name + "] Item view is not Control class", new Object[] { }));
            }
            // Only the buffer label's text is set. Its opacity and offset are handled by
            // PlayFlipAni. A null text keeps the old string.
            string text = bridge.GetTextString(item.groupIndex, item.itemIndex);
            if (text != null)
            {
                layoutItem.bufferText.Text = text;
            }

            layoutItem.bufferedItem = item;
        }

        /// <summary>
        /// Detaches the visible view and hands it back to the bridge with the item it showed. The
        /// slot is left empty, while currentViewType keeps the last type.
        /// </summary>
        private void UnloadItem(LayoutItem layoutItem)
        {
            if (layoutItem != null && layoutItem.currentView != null)
            {
                TNLog.D($"[{Name}-{layoutItem.Name}] currentView: {layoutItem.currentView?.Name}");
                layoutItem.content.Remove(layoutItem.currentView);
                if(layoutItem.attachedItem != null)
                {
                    TNLog.D($"[{Name}] Unload item groupIndex: {layoutItem.attachedItem.groupIndex}, itemIndex: {layoutItem.attachedItem.itemIndex}");
                    // The bridge is told only if an item was attached. A view whose load was
                    // interrupted is simply detached.
                    bridge.UnloadItem(layoutItem.attachedItem.groupIndex, layoutItem.attachedItem.itemIndex, layoutItem.currentView);
                    layoutItem.attachedItem = null;
                }
                layoutItem.currentView = null;
            }
        }

        /// <summary>
        /// Buffer counterpart of UnloadItem. Both are also called from Dispose before each slot is
        /// disposed.
        /// </summary>
        private void UnloadBufferItem(LayoutItem layoutItem)
        {
            if (layoutItem != null && layoutItem.bufferView != null)
            {
                TNLog.D($"[{Name}-{layoutItem.Name}] bufferView: {layoutItem.bufferView?.Name}");
                layoutItem.content.Remove(layoutItem.bufferView);
                if(layoutItem.bufferedItem != null)
                {
                    TNLog.D($"[{Name}] Unload buffered item groupIndex: {layoutItem.bufferedItem.groupIndex}, itemIndex: {layoutItem.bufferedItem.itemIndex}");
                    bridge.UnloadItem(layoutItem.bufferedItem.groupIndex, layoutItem.bufferedItem.itemIndex, layoutItem.bufferView);
                    layoutItem.bufferedItem = null;
                }
                layoutItem.bufferView = null;
            }
        }

        /// <summary>
        /// The description for the method Appear.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private bool PreAppear()
        {
            // With no slots yet, the request is remembered in flagAppearAni and replayed by
            // SetBridge or OnUpdateForNoCurrentAttrs once the layout exists.
            if (layoutItemList.Count == 0)
            {
                flagAppearAni = true;
                return false;
            }

            if (appearAni == null)
            {
                appearAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                appearAni.DefaultAnimationCurve = AnimationCurve.SinInOut;
            }
            else if (appearAni.State == AnimationPlayer.States.Playing)
            {
                // An appear already playing is left to finish rather than restarted.
                return false;
            }
            // The focus animation is stopped at its final values, so the appear animation starts
            // from the settled focus layout instead of competing for Scale and PositionX.
            if (focusInOutAni != null && focusInOutAni.State == AnimationPlayer.States.Playing)
            {
                focusInOutAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }

            flagAppearAni = false;
            // Clears the previous run's animations, since the same player is reused.
            appearAni.Clear();

            return true;
        }

        /// <summary>
        /// The centre scales and fades in first. Side slots then slide outward into place and fade
        /// in, starting when the centre finishes. With flagAni false, the end values are set
        /// directly.
        /// </summary>
        private void Appear(bool flagAni = true, float opacityStart = 0f, float opacityEnd = 1f, float scaleStart = 0.96f, float scaleEnd = 1f)
        {
            // Initialize at the first time on OnFocus
            if (!PreAppear())
            {
                return;
            }

            TNLog.D($"[{Name}] flagAni: {flagAni} opacityStart: {opacityStart} opacityEnd: {opacityEnd} scaleStart: {scaleStart} scaleEnd: {scaleEnd}");
            int index = 0;
            // Scales depend on focus. Unfocused, both are 1. Focused, the centre uses the focus
            // factor and side slots use the normal factor.
            LayoutItem layoutItem = layoutItemList[index++];
            float currentScale = 1f;
            float bufferScale = 1f;
            if (IsFocused)
            {
                if (focusItemScaleFactor.HasValue)
                {
                    currentScale = focusItemScaleFactor.Value;
                }
                if (normalItemScaleFactor.HasValue)
                {
                    bufferScale = normalItemScaleFactor.Value;
                }
            }
            int duration = 0;
            layoutItem.RaiseToTop();
            if (layoutItem.attachedItem != null)
            {
                // Example: scaleStart 0.96 with focus factor 1.1 takes the centre from 1.056 to
                // 1.1 over 0–1000 ms, and side slots then animate over 1000–2000 ms.
                if (!scaleStart.Equals(1f))
                {
                    if (flagAni)
                    {
                        layoutItem.Scale = new Vector3(currentScale * scaleStart, currentScale * scaleStart, 1f);
                        appearAni.AnimateTo(layoutItem, "Scale", new Vector3(currentScale, currentScale, 1f), 0, 1000);
                        duration = 1000;
                    }
                    else
                    {
                        layoutItem.Scale = new Vector3(currentScale, currentScale, 1f);
                    }
                }
                // If scale starts at 1 and both opacities are equal, duration stays 0 and the side
                // slots start at once.
                if (!opacityStart.Equals(opacityEnd))
                {
                    if (flagAni)
                    {
                        layoutItem.Opacity = opacityStart;
                        appearAni.AnimateTo(layoutItem, "Opacity", opacityEnd, 0, 1000);
                        duration = 1000;
                    }
                    else
                    {
                        layoutItem.Opacity = opacityEnd;
                    }
                }
            }
            else
            {
                // An empty centre slot only gets its scale set. Its opacity is left unchanged.
                layoutItem.Scale = new Vector3(currentScale, currentScale, 1f);
            }

            // Under RTL every X position is mirrored by multiplying rect.X by -1.
            var opt = SystemProperty.Instance.UIDirection == UIDirection.LTR ? 1 : -1;
            for (int i = 1; i <= layoutItemList.Count/2; i++)
            {
                layoutItem = layoutItemList[index++];
                if (layoutItem.attachedItem != null)
                {
                    if (flagAni)
                    {
                        // Left slots start 180 px closer to the centre and slide outward. For
                        // example, L1 at -420 starts at -240. Right slots start 180 px inward on
                        // their side.
                        layoutItem.PositionX = (layoutItem.rect.X + 180f) * opt;
                        layoutItem.Opacity = 0f;
                        appearAni.AnimateTo(layoutItem, "PositionX", layoutItem.rect.X * opt, duration, duration + 1000);
                        appearAni.AnimateTo(layoutItem, "Opacity", 1f, duration, duration + 1000);
                        if (!bufferScale.Equals(1f))
                        {
                            appearAni.AnimateTo(layoutItem, "Scale", new Vector3(bufferScale, bufferScale, 1f), duration, duration + 1000);
                        }
                    }
                    else
                    {
                        layoutItem.PositionX = layoutItem.rect.X * opt;
                        layoutItem.Scale = new Vector3(bufferScale, bufferScale, 1f);
                        layoutItem.Opacity = 1f;
                    }
                }
                else
                {
                    // Empty slots are placed and scaled without animation, and their opacity is
                    // left as it was.
                    layoutItem.PositionX = layoutItem.rect.X * opt;
                    layoutItem.Scale = new Vector3(bufferScale, bufferScale, 1f);
                }

                layoutItem = layoutItemList[index++];
                if (layoutItem.attachedItem != null)
                {
                    if (flagAni)
                    {
                        layoutItem.PositionX = (layoutItem.rect.X - 180f) * opt;
                        layoutItem.Opacity = 0f;
                        appearAni.AnimateTo(layoutItem, "PositionX", layoutItem.rect.X * opt, duration, duration + 1000);
                        appearAni.AnimateTo(layoutItem, "Opacity", 1f, duration, duration + 1000);
                        if (!bufferScale.Equals(1f))
                        {
                            appearAni.AnimateTo(layoutItem, "Scale", new Vector3(bufferScale, bufferScale, 1f), duration, duration + 1000);
                        }
                    }
                    else
                    {
                        layoutItem.PositionX = layoutItem.rect.X * opt;
                        layoutItem.Scale = new Vector3(bufferScale, bufferScale, 1f);
                        layoutItem.Opacity = 1f;
                    }
                }
                else
                {
                    layoutItem.PositionX = layoutItem.rect.X * opt;
                    layoutItem.Scale = new Vector3(bufferScale, bufferScale, 1f);
                }
            }
            // Only the animated path needs playing, because the other path already set final
            // values.
            if (flagAni)
            {
                appearAni.Play();
            }
        }

        /// <summary>
        /// Applies the focused mask to the focused layout item.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private void PlayFocusInOutAniForFocusIn(ref LayoutItem focusLayoutItem)
        {
            if (flagMask)
            {
                if (focusMaskImageAttrs != null)
                {
                    TNLog.D($"[{Name}-{focusLayoutItem.Name}] focusMaskImageAttrs.ResourceURL: {focusMaskImageAttrs.ResourceURL} Opacity: {focusMaskImageAttrs.Opacity}");
                    ApplyAttributes(focusLayoutItem.maskBG, focusMaskImageAttrs);
                }
                else if (focusMaskImageURL != null)
                {
                    TNLog.D($"[{Name}-{focusLayoutItem.Name}] focusMaskImageURL: {focusMaskImageURL}");
                    focusLayoutItem.maskBG.ResourceUrl = focusMaskImageURL;
                    focusLayoutItem.maskBG.Border = focusMaskImageBorder;
                }
                else if (focusMaskStrokeColor != null)
                {
                    TNLog.D($"[{Name}-{focusLayoutItem.Name}] FocusMaskStroke Color: ({focusMaskStrokeColor.R}, {focusMaskStrokeColor.G}, {focusMaskStrokeColor.B}, {focusMaskStrokeColor.A}) Width: {focusMaskStrokeWidth}");
                    PropertyMap map = new PropertyMap();
                    PropertyMap background = map.Add(Visual.Property.Type, new PropertyValue((int)Visual.Type.Border))
                        .Add(BorderVisualProperty.Color, new PropertyValue(focusMaskStrokeColor))
                        .Add(BorderVisualProperty.Size, new PropertyValue(focusMaskStrokeWidth.HasValue ? focusMaskStrokeWidth.GetValueOrDefault() : 1.0f));
                    focusLayoutItem.maskBG.Image = map;
                }
            }
        }

        /// <summary>
        /// Restores the normal mask on the centre slot when focus leaves, with the same priority as
        /// InitLayoutItem.
        /// </summary>
        private void PlayFocusInOutAniForNotFocusIn(ref LayoutItem focusLayoutItem)
        {
            if (flagMask)
            {
                if (normalMaskImageAttrs != null)
                {
                    TNLog.D($"[{Name}-{focusLayoutItem.Name}] normalMaskImageAttrs.ResourceURL: {normalMaskImageAttrs.ResourceURL} Opacity: {normalMaskImageAttrs.Opacity}");
                    ApplyAttributes(focusLayoutItem.maskBG, normalMaskImageAttrs);
                }
                else if (normalMaskImageURL != null)
                {
                    TNLog.D($"[{Name}-{focusLayoutItem.Name}] normalMaskImageURL: {normalMaskImageURL}");
                    focusLayoutItem.maskBG.ResourceUrl = normalMaskImageURL;
                    focusLayoutItem.maskBG.Border = normalMaskImageBorder;
                }
                else if (normalMaskStrokeColor != null)
                {
                    TNLog.D($"[{Name}-{focusLayoutItem.Name}] NormalMaskStroke Color: ({normalMaskStrokeColor.R}, {normalMaskStrokeColor.G}, {normalMaskStrokeColor.B}, {normalMaskStrokeColor.A}) Width: {normalMaskStrokeWidth}");
                    PropertyMap map = new PropertyMap();
                    PropertyMap background = map.Add(Visual.Property.Type, new PropertyValue((int)Visual.Type.Border))
                        .Add(BorderVisualProperty.Color, new PropertyValue(normalMaskStrokeColor))
                        .Add(BorderVisualProperty.Size, new PropertyValue(normalMaskStrokeWidth.HasValue ? normalMaskStrokeWidth.GetValueOrDefault() : 1.0f));
                    focusLayoutItem.maskBG.Image = map;
                }
            }
        }

        /// <summary>
        /// Rearranges the strip for a focus gain or loss. The centre scales to the focus factor (or
        /// back to 1), and side slots take new rect.X values from the focus or normal spacing plus
        /// an offset, then slide and scale there. Writing rect.X here means later Appear, Return
        /// and direction changes use the current state's layout.
        /// </summary>
        private void PlayFocusInOutAni(bool focusIn)
        {
            TNLog.D($"focused: {focusIn}");
            if (layoutItemList.Count == 0)
            {
                return;
            }

            // Appear is ended at its final values first, so the two animations do not fight over
            // the same properties.
            if (appearAni != null && appearAni.State == AnimationPlayer.States.Playing)
            {
                appearAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }

            if (focusInOutAni == null)
            {
                // The 850 ms default duration covers the 17–850 ms ranges used below.
                focusInOutAni = new AnimationPlayer(850, AnimatorType.NUIAnimator);
                focusInOutAni.DefaultAnimationCurve = AnimationCurve.SinInOut;
            }
            if (focusInOutAni.State == AnimationPlayer.States.Playing)
            {
                focusInOutAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }
            // The player is reused, so the previous run's animations are cleared before new ones
            // are added.
            focusInOutAni.Clear();

            int index = 0;
            LayoutItem layoutItem = layoutItemList[index++];
            float currentScale = 1f;
            float bufferScale = 1f;
            if (focusIn)
            {
                if (focusItemScaleFactor.HasValue)
                {
                    currentScale = focusItemScaleFactor.Value;
                }
                if (normalItemScaleFactor.HasValue)
                {
                    bufferScale = normalItemScaleFactor.Value;
                }

                PlayFocusInOutAniForFocusIn(ref layoutItem);
            }
            else
            {
                PlayFocusInOutAniForNotFocusIn(ref layoutItem);
            }

            // On focus loss currentScale stays 1, so the centre shrinks back to normal size.
            focusInOutAni.AnimateTo(layoutItem, "Scale", new Vector3(currentScale, currentScale, 1f), 0, 833);

            float offset = 0;
            if (focusIn)
            {
                // Same offset as InitializeLayout. Example: width 400, focus 1.2, normal 0.9 gives
                // (int)40 + (int)(-20) = 20, so with focus spacing 30, R1 goes to 450 and L1 to
                // -450. On focus loss the offset is 0.
                offset = (int)((layoutItem.rect.Width * (currentScale - 1f) / 2));
                offset += (int)((layoutItem.rect.Width * (bufferScale - 1f) / 2));
            }
            // Side slots use focus spacing while focused and normal spacing otherwise, both
            // defaulting to 0 when unset.
            float itemSpacing = focusIn? focusItemSpacing.GetValueOrDefault() : normalItemSpacing.GetValueOrDefault();
            TNLog.I($"[{Name}] itemSpacing: {itemSpacing}.focusItemSpacing: {focusItemSpacing} normalItemSpacing: {normalItemSpacing} offset: {offset}");
            var opt = SystemProperty.Instance.UIDirection == UIDirection.LTR ? 1 : -1;
            for (int i = 1; i <= layoutItemList.Count / 2; i++)
            {
                layoutItem = layoutItemList[index++];
                // Left and right slots of ring i are computed symmetrically, and the RTL sign is
                // applied only to the animated PositionX, not to rect.X.
                layoutItem.rect.X = -(layoutItem.rect.Width + itemSpacing) * i - offset;
                focusInOutAni.AnimateTo(layoutItem, "PositionX", layoutItem.rect.X * opt, 17, 850);
                focusInOutAni.AnimateTo(layoutItem, "Scale", new Vector3(bufferScale, bufferScale, 1f), 17, 850);
                layoutItem = layoutItemList[index++];
                layoutItem.rect.X = (layoutItem.rect.Width + itemSpacing) * i + offset;
                focusInOutAni.AnimateTo(layoutItem, "PositionX", layoutItem.rect.X * opt, 17, 850);
                focusInOutAni.AnimateTo(layoutItem, "Scale", new Vector3(bufferScale, bufferScale, 1f), 17, 850);
            }
            // Runs in both directions. The bridge focus notification is done separately by
            // OnFocusGained and OnFocusLost.
            focusInOutAni.Play();
        }

        /// <summary>
        /// Play press feedback animation.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private void PlayPressFeedbackAni()
        {
            if (!flagPressFeedback)
            {
                TNLog.W("Don't support Press Feedback motion!");
                return;
            }

            // selectedAni is shared with PlaySelectAni, so either one blocks the other while it
            // plays.
            if (selectedAni != null && selectedAni.State == AnimationPlayer.States.Playing)
            {
                TNLog.W("Playing press feedback motion!");
                return;
            }

            if (layoutItemList.Count == 0)
            {
                TNLog.W("Layout not ready!");
                return;
            }

            // A running return animation is cancelled, so the press pulse starts from the centre
            // slot.
            if (returnedAni != null && returnedAni.State == AnimationPlayer.States.Playing)
            {
                returnedAni.Stop(AnimationPlayer.EndActions.Cancel);
            }

            LayoutItem layoutItem = layoutItemList[0];
            if (layoutItem.attachedItem != null)
            {
                layoutItem.StopFocusChangeAni();
                if (remindAni != null)
                {
                    remindAni.Stop(AnimationPlayer.EndActions.Cancel);
                }
                if (selectedAni == null)
                {
                    selectedAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                    selectedAni.DefaultAnimationCurve = AnimationCurve.SinInOut;
                }
                selectedAni.Clear();

                // Uses the focus factor even when the banner is not focused, unlike the select and
                // return animations.
                float currentScale = focusItemScaleFactor.HasValue ? focusItemScaleFactor.GetValueOrDefault() : 1f;

                layoutItem.Scale = new Vector3(currentScale, currentScale, 1f);
                // The slot's scale is snapped to the base value first, so the pulse always starts
                // from the same size.
                selectedAni.AnimateTo(layoutItem, "Opacity", 0.8f, 0, 167);
                selectedAni.AnimateTo(layoutItem, "Scale", new Vector3(currentScale * 0.93f, currentScale * 0.93f, 1f), 0, 167);

                selectedAni.AnimateTo(layoutItem, "Opacity", 1f, 167, 581);
                selectedAni.AnimateTo(layoutItem, "Scale", new Vector3(currentScale, currentScale, 1f), 167, 581);

                selectedAni.Play();
            }
        }

        /// <summary>
        /// Play select animation.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private void PlaySelectAni()
        {
            if (selectedAni != null && selectedAni.State == AnimationPlayer.States.Playing)
            {
                TNLog.W("Playing press feedback motion!");
                return;
            }

            if (layoutItemList.Count == 0)
            {
                TNLog.W("Layout not ready!");
                return;
            }

            if (returnedAni != null && returnedAni.State == AnimationPlayer.States.Playing)
            {
                returnedAni.Stop(AnimationPlayer.EndActions.Cancel);
            }

            LayoutItem layoutItem = layoutItemList[0];
            if (layoutItem.attachedItem != null)
            {
                layoutItem.StopFocusChangeAni();
                if (remindAni != null)
                {
                    remindAni.Stop(AnimationPlayer.EndActions.Cancel);
                }
                if (selectedAni == null)
                {
                    selectedAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                    selectedAni.DefaultAnimationCurve = AnimationCurve.SinInOut;
                }
                selectedAni.Clear();

                float currentScale = 1f;
                // Focus factor applies only while focused. Example: 1.1 grows to 1.43.
                if (IsFocused)
                {
                    if (focusItemScaleFactor.HasValue)
                    {
                        currentScale = focusItemScaleFactor.Value;
                    }
                }

                layoutItem.Opacity = 1f;
                // Opacity is set to 1 before animating, so the fade always starts from fully
                // visible.
                selectedAni.AnimateTo(layoutItem, "Opacity", 0.0f, 33, 533);
                layoutItem.Scale = new Vector3(currentScale, currentScale, 1f);
                selectedAni.AnimateTo(layoutItem, "Scale", new Vector3(currentScale * 1.3f, currentScale * 1.3f, 1f), 33, 1866);

                int index = 1;
                var opt = SystemProperty.Instance.UIDirection == UIDirection.LTR ? 1 : -1;
                // Side slots move away from the centre: left slots 60 px further left, right slots
                // 60 px further right, mirrored under RTL.
                for (int i = 1; i <= layoutItemList.Count / 2; i++)
                {
                    LayoutItem left = layoutItemList[index++];
                    if (left.attachedItem != null)
                    {
                        selectedAni.AnimateTo(left, "PositionX", (left.rect.X - 60) * opt, 0, 1167);
                        selectedAni.AnimateTo(left, "Opacity", 0f, 0, 500);
                    }
                    LayoutItem right = layoutItemList[index++];
                    if (right.attachedItem != null)
                    {
                        selectedAni.AnimateTo(right, "PositionX", (right.rect.X + 60) * opt, 0, 1167);
                        selectedAni.AnimateTo(right, "Opacity", 0f, 0, 500);
                    }
                }

                selectedAni.Play();
            }
        }

        /// <summary>
        /// Play return animation.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private void PlayReturnAni()
        {
            if (layoutItemList.Count == 0)
            {
                TNLog.W("Layout not ready!");
                return;
            }

            // A return already playing is not restarted.
            if (returnedAni != null && returnedAni.State == AnimationPlayer.States.Playing)
            {
                TNLog.W("Playing return motion!");
                return;
            }

            // A select or press animation is cancelled, and a focus animation is ended at its
            // final values, before the return values are set.
            if (selectedAni != null && selectedAni.State == AnimationPlayer.States.Playing)
            {
                selectedAni.Stop(AnimationPlayer.EndActions.Cancel);
            }
            if (focusInOutAni != null && focusInOutAni.State == AnimationPlayer.States.Playing)
            {
                focusInOutAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }

            if (returnedAni == null)
            {
                returnedAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                returnedAni.DefaultAnimationCurve = AnimationCurve.SinInOut;

            }
            returnedAni.Clear();

            int index = 0;
            LayoutItem layoutItem = layoutItemList[index++];
            if (layoutItem.attachedItem != null)
            {
                float currentScale = 1f;
                float bufferScale = 1f;
                if (IsFocused)
                {
                    if (focusItemScaleFactor.HasValue)
                    {
                        currentScale = focusItemScaleFactor.Value;
                    }
                    if (normalItemScaleFactor.HasValue)
                    {
                        bufferScale = normalItemScaleFactor.Value;
                    }
                }

                // Only runs when the centre has an item. Otherwise none of the slots are touched.
                layoutItem.Opacity = 0f;
                returnedAni.AnimateTo(layoutItem, "Opacity", 1f, 500, 1667);
                layoutItem.Scale = new Vector3(currentScale * 1.3f, currentScale * 1.3f, 1f);
                returnedAni.AnimateTo(layoutItem, "Scale", new Vector3(currentScale, currentScale, 1f), 0, 1667);

                var opt = SystemProperty.Instance.UIDirection == UIDirection.LTR ? 1 : -1;
                for (int i = 1; i <= layoutItemList.Count / 2; i++)
                {
                    LayoutItem left = layoutItemList[index++];
                    left.PositionX = left.rect.X * opt;
                    if (left.attachedItem != null)
                    {
                        // Side slots without an item are placed but keep their opacity and scale.
                        left.Scale = new Vector3(bufferScale * 0.98f, bufferScale * 0.98f, 1f);
                        returnedAni.AnimateTo(left, "Scale", new Vector3(bufferScale, bufferScale, 1f), 2250, 3417);
                        left.Opacity = 0f;
                        returnedAni.AnimateTo(left, "Opacity", 1f, 2250, 3417);
                    }
                    LayoutItem right = layoutItemList[index++];
                    right.PositionX = right.rect.X * opt;
                    if (right.attachedItem != null)
                    {
                        right.Scale = new Vector3(bufferScale * 0.98f, bufferScale * 0.98f, 1f);
                        returnedAni.AnimateTo(right, "Scale", new Vector3(bufferScale, bufferScale, 1f), 2250, 3417);
                        right.Opacity = 0f;
                        returnedAni.AnimateTo(right, "Opacity", 1f, 2250, 3417);
                    }
                }

                returnedAni.Play();
            }
        }

        /// <summary>
        /// Records a new focused pair and view, and tells both the bridge and the subscribers.
        /// </summary>
        private void ChangeFocus(int toGroupIndex, int toItemIndex, Tizen.NUI.BaseComponents.View toItemView)
        {
            // Runs before the slot check, so the reminder restarts on every focus change, even
            // before any layout exists.
            ResetRemindTimer();
            if (layoutItemList.Count == 0)
            {
                return;
            }

            // The bridge hears about focus only while the banner has it. OnFocusGained and
            // OnFocusLost resend it for the stored view.
            if (IsFocused)
            {
                if (focusItemView != null && focusItemView != toItemView)
                {
                    bridge.FocusChange(focusGroupIndex, focusItemIndex, focusItemView, false, false);
                }
                if (toItemView != null)
                {
                    bridge.FocusChange(toGroupIndex, toItemIndex, toItemView, true, false);
                }
            }
            // The stored view is what OnFocusGained and OnFocusLost later pass to the bridge.
            focusItemView = toItemView;
            TNLog.D($"[{Name}] Notify focus changed. from:{focusGroupIndex},{focusItemIndex} to: {toGroupIndex},{toItemIndex}");
            // FocusChange carries the old pair in param 0–1 and the new pair in 2–3. The fields
            // are updated only after the handlers run, so during the event GetFocusItemIndex still
            // returns the old pair.
            var args = new BannerEventArgs()
            {
                EventType = BannerEventType.FocusChange
            };
            args.param[0] = focusGroupIndex;
            args.param[1] = focusItemIndex;
            args.param[2] = toGroupIndex;
            args.param[3] = toItemIndex;

            bannerEventHandlers?.Invoke(this, args);

            focusGroupIndex = toGroupIndex;
            focusItemIndex = toItemIndex;
        }

        /// <summary>
        /// Moves focus to a valid, different pair. rightDir decides which way the flip slides: true
        /// moves old content 30 px left and brings new content from the right, in LTR.
        /// </summary>
        private void SetFocus(int groupIndex, int itemIndex, bool rightDir = true, bool flagResetTimer = true)
        {
            TNLog.D($"[{Name}] Set focus from {focusGroupIndex},{focusItemIndex} to {groupIndex},{itemIndex}, rightDir: {rightDir} flagResetTimer: {flagResetTimer}");
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                return;
            }
            // Refocusing the current pair is a no-op, so no flip or event is produced.
            if (groupIndex == focusGroupIndex && itemIndex == focusItemIndex)
            {
                return;
            }

            // Before the first attribute update, only the pair is recorded. Load later builds the
            // strip around it.
            Attributes bannerAttrs = attrs as Attributes;
            if (bannerAttrs == null)
            {
                focusGroupIndex = groupIndex;
                focusItemIndex = itemIndex;
            }
            else
            {
                // Start is called on the scroll timer when auto scroll is on and a reset was
                // requested. The timer exists only after ScrollTimeInterval was set to a non-zero
                // value.
                if (flagAutoScroll && flagResetTimer)
                {
                    TNLog.D($"Start/Reset scrollTimer.. ");
                    if (scrollTimer != null)
                    {
                        scrollTimer.Start();
                    }
                }
                // Running flips are finished first so their swaps complete. Otherwise the buffers
                // loaded next could be swapped into the wrong role.
                foreach (LayoutItem layoutItem in layoutItemList)
                {
                    layoutItem.StopFocusChangeAni();
                }
                // The target's neighbours go into the hidden buffer views, while the current views
                // stay on screen during the flip.
                LoadBufferItems(groupIndex, itemIndex);
                foreach (LayoutItem layoutItem in layoutItemList)
                {
                    // Every slot flips in the same direction at the same time, so the whole strip
                    // appears to shift by one.
                    layoutItem.PlayFlipAni(rightDir);
                }

                // The centre buffer view is passed because that is the view that becomes current
                // when its flip finishes.
                ChangeFocus(groupIndex, itemIndex, layoutItemList[0].bufferView);
            }
        }

        /// <summary>
        /// Auto-scroll step that advances focus by one item. Returning false stops the repeating
        /// timer when the last item is reached without loop.
        /// </summary>
        private bool OnScrollTimerTick(object source, global::System.EventArgs e)
        {
            TNLog.D($"[{Name}] ------------- {focusGroupIndex}, {focusItemIndex} ------------------");
            int indexInList = GetItemIndexInList(focusGroupIndex, focusItemIndex);

            // With no valid focus the position is -1, so the test passes (unless the list is
            // empty) and MoveFocus sets focus to 0,0.
            if (indexInList + 1 >= itemList.Count && !flagLoop)
            {
                return false;
            }

            // MoveFocus swaps left and right under RTL, so passing Left here still advances to the
            // next item in list order.
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                MoveFocus(Direction.Left);
            }
            else
            {
                MoveFocus(Direction.Right);
            }
            return true;
        }

        /// <summary>
        /// Mirrors the side slots when the UI direction changes, using the parent's direction. The
        /// centre sits at X 0 and needs no change.
        /// </summary>
        private void OnUIDirectionChagned(object sender, ControlBase.DirectionChangedEventArgs e)
        {
            TNLog.D($"[{Name}] e.ParentUIDirection: {e.ParentUIDirection} e.OwnUIDirection: {e.OwnUIDirection}");
            if (layoutItemList.Count <= 1)
            {
                return;
            }

            int index = 1;
            // Positions are snapped from rect.X without animation. Example: R1 at rect.X 420 moves
            // to -420 under RTL.
            var opt = e.ParentUIDirection == UIDirection.LTR ? 1 : -1;
            for (int i = 1; i <= layoutItemList.Count / 2; i++)
            {
                var left = layoutItemList[index++];
                left.PositionX = left.rect.X * opt;

                var right = layoutItemList[index++];
                right.PositionX = right.rect.X * opt;
            }
        }

        /// <summary>
        /// Rebuilds itemList to match the bridge after a full reset, then refocuses the first item.
        /// </summary>
        private void ResetData()
        {
            TNLog.I("[" + Name + "] ResetData...");
            int groupCount = bridge.GetGroupCount();
            int index = 0;
            // Existing BannerItem objects are reused and renumbered in place, and new ones are
            // appended only when the bridge now has more items. Example: counts [2,1] with 5 old
            // entries make entries 0–2 into (0,0), (0,1), (1,0), and the other two are removed
            // below.
            for (int i = 0; i < groupCount; i++)
            {
                int itemCount = bridge.GetItemCount(i);
                for (int j = 0; j < itemCount; j++)
                {
                    BannerItem item = null;
                    if (index < itemList.Count)
                    {
                        item = itemList[index];
                    }
                    else
                    {
                        item = new BannerItem();
                        itemList.Add(item);
                    }
                    item.groupIndex = i;
                    item.itemIndex = j;
                    index++;
                }
            }
            if (index < itemList.Count)
            {
                itemList.RemoveRange(index, itemList.Count - index);
            }
            TNLog.D($"[{Name}] Last index: {index}");

            // Clearing the focus first stops SetFocus from treating (0,0) as already focused. The
            // refocus flips leftward.
            focusGroupIndex = -1;
            focusItemIndex = -1;
            SetFocus(0, 0, false);
        }

        /// <summary>
        /// An appended item is the last in its group, so its index is the bridge's new count minus
        /// one.
        /// </summary>
        private void AddItem(int groupIndex)
        {
            TNLog.D($"groupIndex: {groupIndex}");
            int count = bridge.GetItemCount(groupIndex);
            InsertItem(groupIndex, count - 1);
        }

        /// <summary>
        /// Inserts one entry at the group's start plus itemIndex and shifts the indexes of later
        /// entries in that group. The bridge count already includes the new item. It then reloads
        /// the slots directly, without a flip.
        /// </summary>
        private void InsertItem(int groupIndex, int itemIndex)
        {
            TNLog.D($"[{Name}] groupIndex:{groupIndex} itemIndex:{itemIndex} / {itemList.Count}");

            BannerItem item = new BannerItem()
            {
                groupIndex = groupIndex,
            };
            int count = bridge.GetItemCount(groupIndex);
            // -1 here means the group has no entries in itemList yet, for example the first item
            // of an empty group.
            int start = GetItemIndexInList(groupIndex, 0);
            TNLog.D($"Group {groupIndex} start index in list : {start}");
            // In that case the entry is appended at the end and focus is set to 0,0, whatever it
            // was before.
            if (start == -1)
            {
                focusGroupIndex = 0;
                focusItemIndex = 0;
                item.itemIndex = count - 1;
                itemList.Add(item);
            }
            else
            {
                // Example: group 1 starts at position 3 and grows from 2 to 3 items. Inserting at
                // 1 puts the entry at 4, and the loop below renumbers position 5 from (1,1) to
                // (1,2).
                int index = start + itemIndex;
                item.itemIndex = itemIndex;
                itemList.Insert(index, item);
                for (int i = index + 1; i < start + count; i++)
                {
                    itemList[i].itemIndex++;
                }

                // Focus at or after the insertion point moves up by one, so the same item stays
                // focused.
                if (focusGroupIndex == groupIndex)
                {
                    if (focusItemIndex >= itemIndex)
                    {
                        focusItemIndex++;
                    }
                }
            }
            TNLog.D($"focusGroupIndex: {focusGroupIndex}, focusItemIndex: {focusItemIndex}");

            // The first data to arrive may be what lets the layout be built. Otherwise this
            // returns at once.
            InitializeLayout();
            LoadLayoutItems(focusGroupIndex, focusItemIndex);
            // Raises FocusChange with the same pair as both from and to, because the focus fields
            // were already adjusted above.
            ChangeFocus(focusGroupIndex, focusItemIndex, layoutItemList.Count > 0 ? layoutItemList[0].currentView : null);

            // Loaded slots are made visible and empty ones hidden, since no flip or appear
            // animation runs for this reload.
            foreach (LayoutItem layoutItem in layoutItemList)
            {
                if (layoutItem.currentView != null)
                {
                    layoutItem.Opacity = 1f;
                }
                else
                {
                    layoutItem.Opacity = 0f;
                }
            }
        }

        private void AddAll(int count)
        {

        }


        /// <summary>
        /// Removes deleteItemNum entries of a group starting at fromItemIndex. It renumbers what
        /// follows, keeps focus on a surviving item, and reloads the slots without a flip.
        /// </summary>
        private void DeleteItem(int groupIndex, int fromItemIndex, int deleteItemNum)
        {
            TNLog.D($"groupIndex: {groupIndex}, fromItemIndex: {fromItemIndex}, deleteItemNum: {deleteItemNum}");
            if(fromItemIndex < 0 || fromItemIndex + deleteItemNum > itemList.Count)
            {
                return;
            }
            // The position of the first removed entry, looked up before removal. An unknown pair
            // aborts the whole deletion.
            int start = GetItemIndexInList(groupIndex, fromItemIndex);
            TNLog.D($"Group {groupIndex} start index in list : {start}");
            if (start == -1)
            {
                return;
            }

            // Last removed item index. Example: from 2 with 2 items gives 3.
            int toItemIndex = fromItemIndex + deleteItemNum -1;

            itemList.RemoveRange(start, deleteItemNum);

            // Entries of the same group after the gap get consecutive indexes from fromItemIndex.
            // When deletion started at index 0 and no same-group entry follows, later groups are
            // shifted down by one. Example: groups [2,1,1] with group 1's only item removed gives
            // (0,0), (0,1), (1,0).
            bool find = false;
            for (int i = start; i < itemList.Count; i++)
            {
                var item = itemList[i];
                if (item.groupIndex == groupIndex)
                {
                    find = true;
                    item.itemIndex = fromItemIndex + i - start;
                }
                else if (!find && fromItemIndex == 0)
                {
                    item.groupIndex--;
                }
                else
                {
                    break;
                }
            }

            // Focus after the removed range shifts down by the count, and focus inside it moves to
            // fromItemIndex. Example: deleting 2–3 moves focus 5 to 3 and focus 3 to 2.
            if (focusGroupIndex == groupIndex)
            {
                if (focusItemIndex > toItemIndex)
                {
                    focusItemIndex -= deleteItemNum;
                }
                else if (focusItemIndex >= fromItemIndex && focusItemIndex <= toItemIndex)
                {
                    focusItemIndex = fromItemIndex;
                }
            }

            // If the focused group no longer exists at the bridge, focus moves to the previous
            // group index.
            if (focusGroupIndex >= bridge.GetGroupCount())
            {
                focusGroupIndex--;
            }

            TNLog.D($"focusGroupIndex: {focusGroupIndex}, focusItemIndex: {focusItemIndex}");
            // An empty list clears focus, and the slots are unloaded below instead of reloaded.
            if (itemList.Count == 0)
            {
                focusGroupIndex = -1;
                focusItemIndex = -1;
            }

            // With no focus every visible view goes back to the bridge. Otherwise the strip is
            // rebuilt around the adjusted focus.
            if (focusGroupIndex < 0)
            {
                foreach (LayoutItem layoutItem in layoutItemList)
                {
                    UnloadItem(layoutItem);
                }
            }
            else
            {
                this.LoadLayoutItems(focusGroupIndex, focusItemIndex);
            }
            // Reads slot 0 without a count check, so this assumes the layout was built.
            ChangeFocus(focusGroupIndex, focusItemIndex, layoutItemList[0].currentView);

            foreach (LayoutItem layoutItem in layoutItemList)
            {
                if (layoutItem.currentView != null)
                {
                    layoutItem.Opacity = 1f;
                }
                else
                {
                    layoutItem.Opacity = 0f;
                }
            }
        }

        /// <summary>
        /// Restarts the one-shot reminder countdown and stops any breathing animation or loop
        /// already running.
        /// </summary>
        private void ResetRemindTimer()
        {
            TNLog.D($"[{Name}] Reset remind timer !");
            Attributes bannerAttrs = attrs as Attributes;
            // Nothing happens unless EnableRemind is on, Banner attributes are stored, and
            // RemindTimerInterval is non-zero. 0 disables the reminder.
            if (!flagRemind || bannerAttrs == null || bannerAttrs.RemindTimerInterval == 0)
            {
                return;
            }

            if(remindAni != null)
            {
                remindAni.Stop(AnimationPlayer.EndActions.Cancel);
            }
            if (loopRemindTimer != null)
            {
                loopRemindTimer.Stop();
            }
            // No items means no countdown. An existing timer is left in its current state.
            if (itemList.Count > 0)
            {
                // The timer is created once, so its interval is the RemindTimerInterval in effect
                // at that first call.
                if (remindTimer == null)
                {
                    remindTimer = new Timer(bannerAttrs.RemindTimerInterval);
                    remindTimer.Tick += OnReminderTimer;
                }
                remindTimer.Start();
            }
        }

        /// <summary>
        /// First reminder: breathes the centre slot if the banner has focus on a valid item.
        /// </summary>
        private bool OnReminderTimer(object obj, Timer.TickEventArgs e)
        {
            TNLog.D($"[{Name}] Remind timer time out !");
            if (IsFocused && IsItemIndexValid(focusGroupIndex, focusItemIndex))
            {
                PlayRemindAni(layoutItemList[0]);
            }

            // Returning false makes this timer fire only once per Start. OnRemindAniFinished takes
            // over with the loop timer.
            return false;
        }

        /// <summary>
        /// Repeating reminder, playing the breath on the centre slot at each tick while focused.
        /// </summary>
        private bool OnLoopReminderTimer(object obj, Timer.TickEventArgs e)
        {
            if (IsFocused)
            {
                PlayRemindAni(layoutItemList[0]);
            }
            // Returning true keeps the timer repeating at LoopRemindTimerInterval until
            // ResetRemindTimer or OnFocusLost stops it.
            return true;
        }

        /// <summary>
        /// After each breath finishes while focused, the loop timer is started, which schedules the
        /// next reminder.
        /// </summary>
        private void OnRemindAniFinished(object source, global::System.EventArgs e)
        {
            remindAni.Clear();
            if (IsFocused)
            {
                // The loop timer is created lazily from LoopRemindTimerInterval, and only when
                // Banner attributes are stored.
                if (loopRemindTimer == null)
                {
                    Attributes bannerAttrs = attrs as Attributes;
                    if (bannerAttrs != null)
                    {
                        loopRemindTimer = new Timer(bannerAttrs.LoopRemindTimerInterval);
                        loopRemindTimer.Tick += OnLoopReminderTimer;
                    }
                }
                if (loopRemindTimer != null)
                {
                    loopRemindTimer.Start();
                }
            }
        }

        /// <summary>
        /// Two "breaths" on the slot: scale down to 95% and back, a pause, then the same again. An
        /// empty slot gets nothing.
        /// </summary>
        private void PlayRemindAni(LayoutItem item)
        {
            if (item == null || item.currentView == null)
            {
                TNLog.W($"[{Name}] Item or item view is null");
                return;
            }

            if(remindAni == null)
            {
                remindAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                remindAni.Finished += OnRemindAniFinished;
            }
            remindAni.Clear();
            Attributes bannerAttrs = attrs as Attributes;
            if (bannerAttrs != null)
            {
                // Base scale is the focus factor (default 1). Example: 1.1 dips to 1.045.
                float currentScale = focusItemScaleFactor.HasValue ? focusItemScaleFactor.GetValueOrDefault() : 1f;
                Vector3 fromScale = new Vector3(currentScale, currentScale, 1f);
                Vector3 toScale = new Vector3(currentScale * 0.95f, currentScale * 0.95f, 1f);

                // With the default durations 500/668/83 the timeline is: down 0–500, up 500–1168,
                // down 1251–1751, up 1751–2419 ms.
                int duration = 0;

                remindAni.AnimateTo(item, "Scale", toScale, duration, duration + bannerAttrs.RemindBreathInDuration);
                duration += bannerAttrs.RemindBreathInDuration;
                remindAni.AnimateTo(item, "Scale", fromScale, duration, duration + bannerAttrs.RemindBreathOutDuration);

                // The pause between breaths is RemindIntervalDuration, added after the first
                // breath-out.
                duration += bannerAttrs.RemindBreathOutDuration + bannerAttrs.RemindIntervalDuration;
                remindAni.AnimateTo(item, "Scale", toScale, duration, duration + bannerAttrs.RemindBreathInDuration);
                duration += bannerAttrs.RemindBreathInDuration;
                remindAni.AnimateTo(item, "Scale", fromScale, duration, duration + bannerAttrs.RemindBreathOutDuration);
                remindAni.Play();
            }
        }

        /// <summary>
        /// Applies a bridge data change to itemList and the slots. The parameters are: Add [group],
        /// Insert [group, item], Remove [group, from, count], Reset [].
        /// </summary>
        private void OnDataChange(object o, BannerViewBridge.DataChangeEventArgs e)
        {
            // Running flips are finished first, so every slot's current and buffer assignment is
            // settled before entries are renumbered and reloaded.
            foreach (LayoutItem layoutItem in layoutItemList)
            {
                layoutItem.StopFocusChangeAni();
            }

            switch (e.ChangeType)
            {
                case BannerViewBridge.DataChangeEventType.Add:
                    AddItem(e.param[0]);
                    break;
                case BannerViewBridge.DataChangeEventType.Insert:
                    InsertItem(e.param[0], e.param[1]);
                    break;
                case BannerViewBridge.DataChangeEventType.Remove:
                    DeleteItem(e.param[0], e.param[1], e.param[2]);
                    break;
                case BannerViewBridge.DataChangeEventType.Reset:
                    ResetData();
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// One (group, item) pair in itemList. Slots refer to these objects by reference, and data
        /// changes renumber them in place.
        /// </summary>
        private class BannerItem
        {
            public int groupIndex;
            public int itemIndex;

            public BannerItem()
            {
            }
        }

        /// <summary>
        /// One slot of the strip. content clips and holds the current and buffer item views, the
        /// mask is drawn above it, and two labels hang below. Each current/buffer pair (view,
        /// label, item) swaps roles when a flip ends.
        /// </summary>
        private class LayoutItem : Control
        {
            /// <summary>
            /// Clipping container sized to the slot, which hides the 60x34 px extra that LoadItem
            /// gives each view.
            /// </summary>
            public Tizen.NUI.BaseComponents.View content;
            public ImageView maskBG;
            public Tizen.NUI.BaseComponents.View currentView;
            public Tizen.NUI.BaseComponents.View bufferView;

            public Tizen.NUI.BaseComponents.TextLabel currentText;
            public Tizen.NUI.BaseComponents.TextLabel bufferText;

            /// <summary>
            /// attachedItem goes with currentView and bufferedItem with bufferView. They are
            /// swapped together in OnFlipAniFinished.
            /// </summary>
            public BannerItem attachedItem;
            public BannerItem bufferedItem;

            /// <summary>
            /// Signed ring number: 0 for the centre, -k for left slots and k for right slots.
            /// </summary>
            public int layoutIndex;

            /// <summary>
            /// Bridge item type of the view held, used to decide between rebinding and replacing
            /// the view.
            /// </summary>
            public int currentViewType = 0;
            public int bufferViewType = 0;
            /// <summary>
            /// Target geometry, where X is the left-to-right offset from the centre. Positions are
            /// set from rect.X times the direction sign.
            /// </summary>
            public Rect rect = new Rect(0, 0, 0, 0);
            private AnimationPlayer flipAni;
            private AnimationPlayer textOpacityAni;
            private bool flagTextEnabled = true;

            /// <summary>
            /// Builds the child views. The slot starts fully transparent with its mask hidden until
            /// loading, appearing or flipping makes it visible.
            /// </summary>
            public LayoutItem()
            {
                ParentOrigin = ParentOrigin.Center;
                PivotPoint = PivotPoint.Center;
                PositionUsesPivotPoint = true;
                Opacity = 0f;

                content = new Tizen.NUI.BaseComponents.View()
                {
                    Name = "Content",
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center,
                    PositionUsesPivotPoint = true,
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                    ClippingMode = ClippingModeType.ClipToBoundingBox,
                };
                this.Add(content);

                maskBG = new Tizen.NUI.BaseComponents.ImageView()
                {
                    Name = "Mask",
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center,
                    PositionUsesPivotPoint = true,
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent
                };
                this.Add(maskBG);
                maskBG.Hide();

                // Bottom-centre origin with a top-centre pivot places the label just below the
                // slot, and its width follows the slot.
                currentText = new Tizen.NUI.BaseComponents.TextLabel()
                {
                    Name = "CenterText",
                    ParentOrigin = ParentOrigin.BottomCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    PositionUsesPivotPoint = true,
                    WidthResizePolicy = ResizePolicyType.SizeFixedOffsetFromParent,
                    HeightResizePolicy = ResizePolicyType.UseNaturalSize,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Opacity = 0,
                    MatchSystemLanguageDirection = true,
                };
                this.Add(currentText);

                // The buffer label is configured exactly like the current one because the two swap
                // roles on every flip.
                bufferText = new Tizen.NUI.BaseComponents.TextLabel()
                {
                    Name = "CenterText",
                    ParentOrigin = ParentOrigin.BottomCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    PositionUsesPivotPoint = true,
                    WidthResizePolicy = ResizePolicyType.SizeFixedOffsetFromParent,
                    HeightResizePolicy = ResizePolicyType.UseNaturalSize,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Opacity = 0,
                    MatchSystemLanguageDirection = true,
                };
                this.Add(bufferText);
            }

            /// <summary>
            /// Disposes only the children this slot created. The item views are expected to have
            /// been returned to the bridge already, as Banner.Dispose does with UnloadItem and
            /// UnloadBufferItem.
            /// </summary>
            protected override void Dispose(DisposeTypes type)
            {
                TNLog.I($"[{Name}] Dispose type {type}");
                if (disposed)
                {
                    return;
                }

                // Animations are stopped and the flip handler unhooked before the child views they
                // target are disposed.
                if (type == DisposeTypes.Explicit)
                {
                    if (flipAni != null)
                    {
                        flipAni.Finished -= OnFlipAniFinished;
                        flipAni.Stop(AnimationPlayer.EndActions.Cancel);
                        flipAni.Dispose();
                        flipAni = null;
                    }
                    if (textOpacityAni != null)
                    {
                        textOpacityAni.Stop(AnimationPlayer.EndActions.Cancel);
                        textOpacityAni.Dispose();
                        textOpacityAni = null;
                    }

                    if(maskBG != null)
                    {
                        this.Remove(maskBG);
                        maskBG.Dispose();
                        maskBG = null;
                    }

                    if(currentText != null)
                    {
                        this.Remove(currentText);
                        currentText.Dispose();
                        currentText = null;
                    }

                    if(bufferText != null)
                    {
                        this.Remove(bufferText);
                        bufferText.Dispose();
                        bufferText = null;
                    }

                    if(content != null)
                    {
                        this.Remove(content);
                        content.Dispose();
                        content = null;
                    }
                }

                base.Dispose(type);
            }

            /// <summary>
            /// Cross-slides from the current view to the buffer view. The outgoing view and label
            /// move 30 px and fade out, while the incoming view and label come from 30 px on the
            /// other side and fade in. The swap happens in OnFlipAniFinished.
            /// </summary>
            public void PlayFlipAni(bool rightDir)
            {
                // A slot that stays empty before and after has nothing to animate.
                if (currentView == null && bufferView == null)
                {
                    return;
                }

                if (flipAni == null)
                {
                    flipAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                    flipAni.Finished += OnFlipAniFinished;
                    flipAni.DefaultAnimationCurve = AnimationCurve.SinInOut;
                }
                // A flip still running is finished first, so its swap happens before the new
                // animations are added.
                StopFocusChangeAni();

                TNLog.D($"[{Name}] +++++++++++++ currentView: [{currentView}] bufferView: [{bufferView}] Opacity: {Opacity}");
                maskBG.RaiseToTop();

                // Example in LTR with rightDir true: the old view slides to -30, and the new view
                // starts at +30 and slides to 0.
                float maxOffset = rightDir ? -30f : 30f;
                var opt = SystemProperty.Instance.UIDirection == UIDirection.LTR ? 1 : -1;
                flipAni.Clear();
                // If there is no incoming view, the whole slot fades out, since it becomes empty.
                if (currentView != null)
                {
                    flipAni.AnimateTo(currentView, "PositionX", maxOffset * opt, 0, 833);
                    if (bufferView != null)
                    {
                        flipAni.AnimateTo(currentView, "Opacity", 0f, 0, 500);
                    }
                    else
                    {
                        flipAni.AnimateTo(this, "Opacity", 0f, 0, 833);
                    }
                }
                if (currentText != null)
                {
                    currentText.RaiseToTop();
                    flipAni.AnimateTo(currentText, "PositionX", maxOffset * opt, 0, 833);
                    flipAni.AnimateTo(currentText, "Opacity", 0f, 0, 500);
                }

                // Lowering the incoming view keeps it beneath the outgoing one while both are
                // visible.
                if (bufferView != null)
                {
                    bufferView.LowerToBottom();
                    bufferView.PositionX = -maxOffset * opt;
                    flipAni.AnimateTo(bufferView, "PositionX", 0f, 67, 900);
                    if (currentView != null)
                    {
                        flipAni.AnimateTo(bufferView, "Opacity", 1f, 67, 900);
                    }
                    else
                    {
                        // If the slot was empty, the incoming view is made fully opaque and the
                        // whole slot fades in instead.
                        bufferView.Opacity = 1f;
                        flipAni.AnimateTo(this, "Opacity", 1f, 67, 900);
                    }
                }
                // The incoming label animates in only when text is enabled. Otherwise it is just
                // re-centred and stays hidden.
                if (bufferText != null)
                {
                    if (flagTextEnabled)
                    {
                        bufferText.PositionX = -maxOffset * opt;
                        flipAni.AnimateTo(bufferText, "PositionX", 0f, 67, 900);
                        flipAni.AnimateTo(bufferText, "Opacity", 1f, 67, 900);
                    }
                    else
                    {
                        bufferText.PositionX = 0f;
                    }
                }
                flipAni.Play();
            }

            /// <summary>
            /// Ends a running flip at its final values and performs the swap straight away, so
            /// callers can rely on currentView being the incoming view.
            /// </summary>
            public void StopFocusChangeAni()
            {
                if (flipAni != null && flipAni.State == AnimationPlayer.States.Playing)
                {
                    flipAni.Stop(AnimationPlayer.EndActions.StopFinal);
                    flipAni.Clear();
                    // OnFlipAniFinished is called directly, so the swap takes effect as soon as
                    // the flip is stopped.
                    OnFlipAniFinished(flipAni, new EventArgs());
                }
            }

            /// <summary>
            /// Swaps the current and buffer views, labels and items, then detaches the outgoing
            /// view from content. It stays referenced as bufferView, so LoadBufferItem can re-add
            /// or rebind it.
            /// </summary>
            private void OnFlipAniFinished(object sender, global::System.EventArgs e)
            {
                var tempView = currentView;
                currentView = bufferView;
                bufferView = tempView;
                if (bufferView != null)
                {
                    content.Remove(bufferView);
                }

                // The labels swap without resetting, so the outgoing label keeps its faded,
                // shifted state until the next flip.
                var tempText = currentText;
                currentText = bufferText;
                bufferText = tempText;

                var tempItem = attachedItem;
                attachedItem = bufferedItem;
                bufferedItem = tempItem;
                TNLog.D($"[{Name}] ------- currentView: [{currentView}] bufferView: [{bufferView}]");
            }

            /// <summary>
            /// Fades the current label in or out over 500 ms. The buffer label follows the new
            /// value at the next flip through flagTextEnabled.
            /// </summary>
            public bool EnableText
            {
                set
                {
                    TNLog.D($"[{Name}] value: {value}");
                    // Setting the same value again does nothing, so no animation restarts.
                    if (flagTextEnabled == value)
                    {
                        return;
                    }
                    flagTextEnabled = value;

                    if (currentText != null)
                    {
                        if (textOpacityAni == null)
                        {
                            textOpacityAni = new AnimationPlayer(500, AnimatorType.NUIAnimator);
                            textOpacityAni.DefaultAnimationCurve = AnimationCurve.SinInOut;
                        }
                        else if (textOpacityAni.State == AnimationPlayer.States.Playing)
                        {
                            textOpacityAni.Stop(AnimationPlayer.EndActions.Cancel);
                        }
                        textOpacityAni.Clear();
                        // Animates from the label's present opacity, so a fade that was cancelled
                        // part-way continues from where it stopped.
                        textOpacityAni.AnimateTo(currentText, "Opacity", value ? 1.0f : 0.0f);
                        textOpacityAni.Play();
                    }
                }
            }
        }
    }
}
