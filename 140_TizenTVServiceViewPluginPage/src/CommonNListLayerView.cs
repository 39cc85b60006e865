/*
 * Builds a TV list layer that stacks an optional title row, a horizontal content row and a
 * description area inside layerBg, and can place a fixed-area tile beside the list. When
 * vm.UsingFixedArea is set, the content row holds fixedAreaBGLayout followed by
 * layerListBackground, and the list sits in the latter; otherwise the list sits directly in
 * flexHLayout, and ChangedFixedAreaData re-parents it when this switches. List focus events drive
 * the description: it is shown for the focused item, deferred during a long key press, hidden on
 * focus loss, and re-shown without animation after a rotation. An NUI Timer polls until the view
 * model reports the layer shown, ticking more slowly while the layer is unfocused.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using static Tizen.TV.FLUX.Component.ScrollView;
using Tizen.TV.FLUX.Component.Extension;
using static Tizen.TV.FLUX.Component.Extension.NList;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.Common;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin.Page
{
internal class CommonNListLayerView : NListBaseLayerView
{
    /// <summary>
    /// Layer type string returned by GetLayerType.
    /// </summary>
    public static readonly string TYPE = "list";
    private static readonly uint onShowInterval = VPGUIConfig.ONSHOW_INTERVAL;

    /// <summary>
    /// Source of the description content; null disables ShowDescription entirely.
    /// </summary>
    protected Description listDescription;
    Layout layerListBackground = null;
    Layout fixedAreaBGLayout = null;
    protected Layout flexHLayout = null;
    protected Layout titleLayout = null;
    protected Layout descriptionLayout = null;
    /// <summary>
    /// True once ShowDescription has reparented the description root into descriptionLayout.
    /// HideDescription relies on it, because it is only set when listDescription is non-null.
    /// </summary>
    private bool informationVisible = false;
    /// <summary>
    /// Set when ShowInformation is called during a long key press, so LongPressEnd can show the
    /// description afterwards. Focus gain, loss and change clear it.
    /// </summary>
    private bool skipDescriptionByLongpressKey = false;
    /// <summary>
    /// True only for the duration of OnRelayout, so ListFocusLost keeps the description up and the
    /// parent relayout requests are not animated.
    /// </summary>
    private bool changingAngle = false;
    private FSFixedArea fixedArea = null;
    /// <summary>
    /// One-shot flag. The next ResetFirstFocusOnGroup skips the base reset while a fixed area is in
    /// use, then clears the flag.
    /// </summary>
    private bool skipResetFirstFocusOnGroup = false;

    /* For reducing target CPU usage */
    private Timer onShowTimer = new Timer(onShowInterval);

    /// <summary>
    /// Stores the description and attaches the tick handler. The timer is not started here; SwapIn,
    /// OnNotify and ResetViews start it.
    /// </summary>
    public CommonNListLayerView(MultiLayerViewModel vm, Description description = null):base(vm)
    {
        listDescription = description;
        // NUI Timer semantics apply: returning true keeps the timer ticking and returning false
        // stops it. Only a vm.LayerShown() result ends polling; every other path, including an
        // exception, returns true.
        onShowTimer.Tick += (source, args) =>
        {
            FSLogger.DebugC("{0}.onShowTimer", tag);
            try
            {
                // keyEventsPending starts true, so when the window is unfocused the body runs once. It repeats
                // only while the window is focused and CheckNotArrivedKeyEvent returned false.
                bool keyEventsPending = true;
                do {
                    // Interval is re-evaluated on each pass, so a focus change switches between
                    // the fast and the 1000 ms rates.
                    SetOnShowTimerInterval();
                    if (CurrentState.WindowFocused)
                    {
                        keyEventsPending = KeyChecker.GetInstance().CheckNotArrivedKeyEvent();
                        if (keyEventsPending)
                            return true;
                        // A mismatch between the requested focus type and the actual
                        // collection/scroll focus means the move is still in progress, so the
                        // check waits for the next tick.
                        if (FocusState.Type == FocusType.COLLECTION && CurrentState.IsFocused(FocusType.SCROLL))
                            return true;
                        if (FocusState.Type == FocusType.SCROLL && CurrentState.IsFocused(FocusType.COLLECTION))
                            return true;
                    }
                    if (vm.LayerShown())
                        return false;
                    if (!CurrentState.IsFocused(FocusState.Type))
                    {
                        FSLogger.DebugC("CurrentState.IsFocused != {0}", FSLogger.GetEnumName(FocusState.Type));
                        return true;
                    }
                } while (!keyEventsPending);
            }
            catch (global::System.Exception e)
            {
                // The exception is logged and the tick still returns true, so polling continues.
                FSLogger.Exception(new global::System.Exception(string.Format("{0}",e)));
            }
            return true;
        };
    }

    public static LayerView Alloc(MultiLayerViewModel vm, Description description)
    {
        FSLogger.DebugC("Alloc");
        return new CommonNListLayerView(vm, description);
    }

    /// <summary>
    /// Containers are built in dependency order. UpdateContentBGLayout must run before
    /// CheckListStatus, because CreateList adds the list to the layout returned by GetListBgLayout.
    /// CreateFixedArea must run after descriptionLayout exists, because it writes that layout's
    /// left padding.
    /// </summary>
    protected override void CreateLayerView()
    {
        using (new CheckTime("CreateLayerView", "CreateLayerView")) {

        base.CreateLayerView();

        layerBg = new Layout(LayoutTypes.Linear) { Name = "LayerBg" };
        layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
        layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ResizeToChildren;
        layerBg.LayoutParam.Padding.Left = 0;
        layerBg.LayoutParam.Padding.Right = 0;
        layerBg.LayoutParam.Padding.Top = 0;
        layerBg.LayoutParam.Padding.Bottom = 0;
        layerBg.LayoutParam.ItemGap = 0;

        // Only the dynamic subclass gets a title row; it starts at zero height and hidden.
        if (this is DynamicNListLayerView)
        {
            titleLayout = new Layout(LayoutTypes.Linear) { UnitSizeHeight = 0, Name = "titleLayout" };
            titleLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ResizeToChildren;
            titleLayout.LayoutParam.Padding.Top = 0;
            titleLayout.LayoutParam.Padding.Bottom = 0;
            titleLayout.LayoutParam.Padding.Left = StyleData.ListLeftPadding;
            layerBg.Add(titleLayout);
            titleLayout.Hide();
        }

        UpdateContentBGLayout();

        CheckListStatus();

        // Height comes from the description type. For example, "full" gives 23 in landscape; "off"
        // gives 0.
        descriptionLayout = new Layout(LayoutTypes.Linear) { UnitSizeHeight = GetDescriptionSize(), Name = "DescriptionArea" };
        descriptionLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
        descriptionLayout.LayoutParam.Padding.Top = 0;
        descriptionLayout.LayoutParam.Padding.Bottom = 0;
        descriptionLayout.LayoutParam.Padding.Left = StyleData.ListLeftPadding;
        layerBg.Add(descriptionLayout);
        descriptionLayout.Hide();

        parentLayout.Add(layerBg);

        // With no fixed area, fixedArea is still null here, so DestroyFixedArea does nothing.
        if (vm.UsingFixedArea)
        {
            CreateFixedArea();
        }
        else
        {
            DestroyFixedArea();
        }
        vm.ChangedFixedAreaData += ChangedFixedAreaData;


        // Called last, after the list has been created and parented.
        baseList.CreateListVisibilityTracker();

        layerBg.UpdateLayout();

        }
    }

    /// <summary>
    /// Idempotent: each container is only created when its field is null. When vm.UsingFixedArea is
    /// false, it removes the key handler and disposes layerListBackground and fixedAreaBGLayout,
    /// leaving flexHLayout as the list's parent.
    /// </summary>
    private void UpdateContentBGLayout()
    {
        if (flexHLayout == null)
        {
            flexHLayout = new Layout(LayoutTypes.Flex) { Name = "flexHLayout" };
            flexHLayout.LayoutParam.Rearrange = RearrangeRules.FillYAxis;
            flexHLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            flexHLayout.UnitSizeHeight = StyleData.LayerHeight;
            flexHLayout.LayoutParam.Padding.Left = 0;
            flexHLayout.LayoutParam.Padding.Right = 0;
            flexHLayout.LayoutParam.Padding.Top = 0;
            flexHLayout.LayoutParam.Padding.Bottom = 0;
            flexHLayout.LayoutParam.ItemGap = 0;

            layerBg.Add(flexHLayout);
        }

        if (vm.UsingFixedArea)
        {
            if (fixedAreaBGLayout == null)
            {
                fixedAreaBGLayout = new Layout(LayoutTypes.Linear) { Name = "fixedAreaBGLayout" };
                fixedAreaBGLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseNaturalSize;
                fixedAreaBGLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
                fixedAreaBGLayout.UnitSizeHeight = StyleData.LayerHeight;
                fixedAreaBGLayout.LayoutParam.Padding.Left = 0;
                fixedAreaBGLayout.LayoutParam.Padding.Right = 0;
                fixedAreaBGLayout.LayoutParam.Padding.Top = 0;
                fixedAreaBGLayout.LayoutParam.Padding.Bottom = 0;
                fixedAreaBGLayout.LayoutParam.ItemGap = 0;

                // Added before layerListBackground, so the fixed area comes first in the flex row.
                flexHLayout.Add(fixedAreaBGLayout);
            }

            if (layerListBackground == null)
            {
                layerListBackground = new Layout(LayoutTypes.Linear) { Name = "LayerListBackground" };
                layerListBackground.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentWithMargin;
                layerListBackground.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
                layerListBackground.UnitSizeHeight = StyleData.LayerHeight;
                layerListBackground.LayoutParam.Padding.Left = 0;
                layerListBackground.LayoutParam.Padding.Right = 0;
                layerListBackground.LayoutParam.Padding.Top = 0;
                layerListBackground.LayoutParam.Padding.Bottom = 0;
                layerListBackground.LayoutParam.ItemGap = 0;

                // this is FixedFocusButtonScroll's Focus check key pad
                layerListBackground.KeyEvent += LayerListBackgroundKeyEvent;
                flexHLayout.Add(layerListBackground);
            }
        }
        else
        {
            if (layerListBackground != null)
            {
                layerListBackground.KeyEvent -= LayerListBackgroundKeyEvent;
            }
            EraseUtil.DisposeAndErase(ref layerListBackground);
            EraseUtil.DisposeAndErase(ref fixedAreaBGLayout);
        }
    }

    /// <summary>
    /// Left in LTR, or Right in RTL, moves toward the fixed area. Returning true consumes the key
    /// only when the fixed area actually took focus; every other key, and every key release,
    /// propagates.
    /// </summary>
    private bool LayerListBackgroundKeyEvent(object source, View.KeyEventArgs e)
    {
        if (e.Key.State == Key.StateType.Down)
        {
            FSLogger.InfoC("keyname = {0}", e.Key.KeyPressedName);
            switch (e.Key.KeyPressedName)
            {
            case "Right":
            case "Left":
                if ((SystemProperty.Instance.UIDirection == UIDirection.LTR && e.Key.KeyPressedName == "Left") ||
                    (SystemProperty.Instance.UIDirection == UIDirection.RTL && e.Key.KeyPressedName == "Right"))
                {
                    if (vm.UsingFixedArea)
                    {
                        // Set before the focus attempt, and left set even if the attempt fails, so
                        // the next ResetFirstFocusOnGroup skips the base reset.
                        skipResetFirstFocusOnGroup = true;
                        if (fixedArea?.TrySetFocus() ?? false)
                        {
                            LastFocusToFixedArea = true;
                            return true;
                        }
                    }
                }
                break;

            default:
                /* NOP */
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// The fixed area gets focus first in the initial state, or when it held focus last. If it
    /// refuses or does not exist, focus falls back to the list through the base call.
    /// </summary>
    internal override bool TrySetFocus(SetFocusType focusType = SetFocusType.AutoFocus, int preFocusPositionX = -1)
    {
        if (GetInitState() || LastFocusToFixedArea)
        {
            if (vm.UsingFixedArea)
            {
                if (fixedArea?.TrySetFocus() ?? false)
                {
                    return true;
                }
            }
        }
        return base.TrySetFocus(focusType, preFocusPositionX);
    }

    /// <summary>
    /// Raised by the fixed area to hand focus back to the list. The flag keeps the group's
    /// first-focus position from being reset by the FixedAreaTileFocusLost path.
    /// </summary>
    private void ReturnKey()
    {
        skipResetFirstFocusOnGroup = true;
        base.TrySetFocus(SetFocusType.AutoFocus, -1);
    }

    /// <summary>
    /// Add and Destroy detach the list, rebuild the containers, then re-attach it under whichever
    /// layout GetListBgLayout now returns.
    /// </summary>
    void ChangedFixedAreaData(MultiLayerViewModel.FixedAreaEvent fixedAreaEvent)
    {
        switch (fixedAreaEvent) {
        case MultiLayerViewModel.FixedAreaEvent.Destroy:
        case MultiLayerViewModel.FixedAreaEvent.Add: {
            baseList?.Unparent();
            if (fixedAreaEvent == MultiLayerViewModel.FixedAreaEvent.Destroy)
            {
                // The teardown order is required: DestroyFixedArea still hides fixedAreaBGLayout,
                // which UpdateContentBGLayout may then dispose.
                DestroyFixedArea();
                UpdateContentBGLayout();
            }
            else
            {
                // For Add, the reverse order applies, because CreateFixedArea dereferences
                // fixedAreaBGLayout, which UpdateContentBGLayout creates.
                UpdateContentBGLayout();
                CreateFixedArea();
            }

            if (baseList != null && GetListBgLayout() is Layout bgLayout)
            {
                bgLayout.Add(baseList);
            }
        }
        break;
        case MultiLayerViewModel.FixedAreaEvent.Update:
            UpdateFixedArea();
            break;
        case MultiLayerViewModel.FixedAreaEvent.Relayout:
            RelayoutFixedArea();
            break;
        }
    }

    /// <summary>
    /// Refreshes the fixed tile's data. It only re-lays out layerBg when the description's left
    /// padding, which is list padding plus fixed-area width, has changed.
    /// </summary>
    private void UpdateFixedArea()
    {
        if (fixedArea != null)
        {
            fixedArea.Update(vm.FixedAreaItemTVM);
            if (descriptionLayout.LayoutParam.Padding.Left != StyleData.ListLeftPadding + fixedAreaBGLayout.UnitSizeWidth)
            {
                descriptionLayout.LayoutParam.Padding.Left = StyleData.ListLeftPadding + fixedAreaBGLayout.UnitSizeWidth;
                layerBg.UpdateLayout();
            }
        }
    }

    /// <summary>
    /// Unlike UpdateFixedArea, this always re-lays out layerBg after re-tiling, since the tile
    /// geometry itself may have changed.
    /// </summary>
    private void RelayoutFixedArea()
    {
        if (fixedArea != null)
        {
            fixedArea.Relayout(vm.FixedAreaGroupTVM?.Tile, tileAttr);
            if (descriptionLayout.LayoutParam.Padding.Left != StyleData.ListLeftPadding + fixedAreaBGLayout.UnitSizeWidth)
            {
                descriptionLayout.LayoutParam.Padding.Left = StyleData.ListLeftPadding + fixedAreaBGLayout.UnitSizeWidth;
            }
            layerBg.UpdateLayout();
        }
    }

    /// <summary>
    /// Requires fixedAreaBGLayout and descriptionLayout to exist. The description is indented by
    /// the fixed-area width so it lines up with the list. For example, a padding of 10 and a width
    /// of 40 give 50.
    /// </summary>
    private void CreateFixedArea()
    {
        if (fixedArea == null)
        {
            fixedAreaBGLayout.Show();
            fixedArea = new FSFixedArea(fixedAreaBGLayout, vm.FixedAreaGroupTVM?.Tile, tileAttr);
            fixedArea.ReturnKey += ReturnKey;
            fixedArea.FocusGained += FixedAreaTileFocusGained;
            fixedArea.FocusLost += FixedAreaTileFocusLost;
            fixedArea.Update(vm.FixedAreaItemTVM);
            descriptionLayout.LayoutParam.Padding.Left = StyleData.ListLeftPadding + fixedAreaBGLayout.UnitSizeWidth;
            layerBg.UpdateLayout();
        }
    }

    private void FixedAreaTileFocusGained(TileView fixedItemTileView, TileViewModel tvm)
    {
        // The fixed tile is reported to the bridge as group 0, item 0; the last argument tells
        // whether the list has any groups.
        bridge.TileViewFocused(fixedItemTileView, 0, 0, tvm, bridge.GetGroupCount() > 0);
    }

    private void FixedAreaTileFocusLost(TileView fixedItemTileView, TileViewModel tvm)
    {
        bridge.TileViewUnFocused(fixedItemTileView, tvm);
        ResetFirstFocusOnGroup();
    }

    /// <summary>
    /// The flag is always cleared at the end, so it suppresses at most one reset, and only when a
    /// fixed area is in use.
    /// </summary>
    protected override void ResetFirstFocusOnGroup()
    {
        if (vm.UsingFixedArea)
        {
            if (!skipResetFirstFocusOnGroup)
            {
                base.ResetFirstFocusOnGroup();
            }
        }
        else
        {
            base.ResetFirstFocusOnGroup();
        }
        skipResetFirstFocusOnGroup = false;
    }

    /// <summary>
    /// Unsubscribes all three handlers before disposing and restores the description's plain list
    /// indent. It does nothing when no fixed area exists.
    /// </summary>
    private void DestroyFixedArea()
    {
        if (fixedArea != null)
        {
            fixedArea.ReturnKey -= ReturnKey;
            fixedArea.FocusGained -= FixedAreaTileFocusGained;
            fixedArea.FocusLost -= FixedAreaTileFocusLost;
            fixedArea.Dispose();
            fixedArea = null;
            fixedAreaBGLayout?.Hide();
            if (descriptionLayout != null)
            {
                descriptionLayout.LayoutParam.Padding.Left = StyleData.ListLeftPadding;
            }
            layerBg?.UpdateLayout();
        }
    }

    /// <summary>
    /// While the layer is focused, the timer uses VPGUIConfig.ONSHOW_INTERVAL; otherwise it polls
    /// every 1000 ms (NUI intervals are milliseconds). Interval is only assigned when it differs.
    /// </summary>
    private void SetOnShowTimerInterval()
    {
        if(CurrentState.IsFocused(FocusState.Type))
        {
            if (onShowTimer.Interval != VPGUIConfig.ONSHOW_INTERVAL)
            {
                onShowTimer.Interval = VPGUIConfig.ONSHOW_INTERVAL;
            }
        }
        else
        {
            uint nonFocusInterval = 1000;
            if(onShowTimer.Interval != nonFocusInterval)
            {
                onShowTimer.Interval = nonFocusInterval;
            }
        }
    }

    private void OnShowTimerStart()
    {
        SetOnShowTimerInterval();
        onShowTimer.Start();
    }

    /// <summary>
    /// The timer is stopped before the base swap-out, so no tick runs against a swapped-out layer.
    /// </summary>
    internal override void SwapOut()
    {
        onShowTimer.Stop();

        base.SwapOut();

    }

    internal override void SwapIn()
    {
        base.SwapIn();

        // Stopping first means a restart begins a fresh interval even if the timer was already
        // running.
        onShowTimer.Stop();
        if (vm.GetShowInterval)
        {
            FSLogger.DebugC("{0}.onShowTimer(onShowInterval) Start", tag);
            OnShowTimerStart();
        }

        parentLayout.UpdateLayout();

    }

    /// <summary>
    /// Shows the description that was deferred while the key was held.
    /// </summary>
    internal override void LongPressEnd()
    {
        base.LongPressEnd();
        if(skipDescriptionByLongpressKey)
        {
            ShowInformation();
        }
    }

    /// <summary>
    /// While RepeatKeyManager reports a long press, the description is skipped and the flag is
    /// recorded instead. This avoids redrawing it on every repeated focus move.
    /// </summary>
    private void ShowInformation(bool withAni = true)
    {
        if (RepeatKeyManager.Instance.LongPressed)
        {
            skipDescriptionByLongpressKey = true;
            return;
        }
        skipDescriptionByLongpressKey = false;
        ShowDescription(withAni);
    }

    /// <summary>
    /// The first visible call moves the description root into descriptionLayout, darkens the layer
    /// background (except for the dynamic subclass) and asks the parent to relayout. Every call
    /// then refreshes the content for the last focused tile.
    /// </summary>
    protected virtual void ShowDescription(bool withAni = true)
    {
        if (listDescription != null && StyleData.DescriptionType != "off")
        {
            if (!informationVisible)
            {
                listDescription.HideDescription(false);

                listDescription.GetRootLayout().Unparent();
                descriptionLayout.Add(listDescription.GetRootLayout());
                descriptionLayout.Show();
                if (this is DynamicNListLayerView == false)
                {
                    layerBg.ThemeBackgroundColorChip = "CC_BG220";

                }
                informationVisible = true;
                ParentUpdateLayout?.Invoke(true);
            }

            // Resolves to null when any link in the tile chain is missing; that null is passed on
            // to UpdateDescription.
            ContentDetail cd = GetTileViewModel(LastFocusGroupIndex, LastFocusItemIndex)?.Tile?.CurrentElement?.ContentDetail?.ToObject<ContentDetail>();
            listDescription.UpdateDescription(cd, StyleData.DescriptionType, GetDescriptionUnitSizeWidth(), withAni);
            descriptionLayout.UpdateLayout();
        }
    }

    private int GetDescriptionUnitSizeWidth()
    {
        // Width available beside the fixed area. For example, a content width of 1920, padding of
        // 10 and a fixed-area width of 40 give 1870; with no fixed-area layout, the width term is
        // 0.
        return VPGUIConfig.CONTENT_WIDTH - StyleData.ListLeftPadding - (fixedAreaBGLayout?.UnitSizeWidth ?? 0);
    }

    private void HideInformation(bool withAni = true)
    {
        HideDescription(withAni);
    }

    /// <summary>
    /// Reverses ShowDescription's visible state and restores the "CC_BG200" background chip. It
    /// does nothing when nothing is shown.
    /// </summary>
    protected virtual void HideDescription(bool withAni = true)
    {
        if (informationVisible)
        {
            listDescription.HideDescription(true);
            descriptionLayout?.Hide();
            layerBg.ThemeBackgroundColorChip = "CC_BG200";
            informationVisible = false;
        }
    }

    /// <summary>
    /// Unrecognised types fall to 0, the same as "off".
    /// </summary>
    private int GetDescriptionSize()
    {
        switch (StyleData.DescriptionType)
        {
        case "full":
            return CurrentState.PortraitMode ? 20 : 23;
        case "onlytitle":
            return CurrentState.PortraitMode ? 11 : 13;
        case "dynamiclinetitle":
            return CurrentState.PortraitMode ? 10 : 13;
        default:
            return 0;//off
        }
    }

    /// <summary>
    /// Re-shows an open description without animation so its width is recomputed for the new
    /// orientation. changingAngle brackets the whole relayout.
    /// </summary>
    internal override void OnRelayout()
    {
        changingAngle = true;
        base.OnRelayout();
        RelayoutFixedArea();
        if (informationVisible)
        {
            ShowInformation(false);
        }
        changingAngle = false;
    }

    /// <summary>
    /// Only an update to the currently focused item refreshes the open description, without
    /// animation.
    /// </summary>
    protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
    {
        base.OnUpdateItem(groupIndex, itemIndex, tile);

        if (informationVisible && groupIndex == LastFocusGroupIndex && itemIndex == LastFocusItemIndex)
        {
            ContentDetail cd = GetTileViewModel(LastFocusGroupIndex, LastFocusItemIndex)?.Tile?.CurrentElement?.ContentDetail
                ?.ToObject<ContentDetail>();
            listDescription.UpdateDescription(cd, StyleData.DescriptionType, GetDescriptionUnitSizeWidth(), false);
        }
    }

    public override void PaddingChanged()
    {
        base.PaddingChanged();
        UpdateListPadding(Focused);
    }

    /// <summary>
    /// Left and right padding are both ListLeftPadding and bottom is 0 (Extents order: start, end,
    /// top, bottom). skipUpdateLayout lets callers batch this with other changes and lay out once.
    /// </summary>
    private void UpdateListPadding(bool focused, bool skipUpdateLayout = false)
    {
        ushort topPadding = GetTopPadding(focused);

        if (baseList.UnitPadding.Top != topPadding || baseList.UnitPadding.Start != StyleData.ListLeftPadding)
        {
            FSLogger.DebugC("{0}.UpdateTopPadding {1}", tag, topPadding);
            baseList.UnitPadding = new Extents((ushort)StyleData.ListLeftPadding, (ushort)StyleData.ListLeftPadding, topPadding, 0);
            if (!skipUpdateLayout)
            {
                baseList.UpdateLayout();
            }
        }
    }

    /// <summary>
    /// Sum of the list's top padding, title gap and title height. For example, 10 + 5 + 30 gives
    /// 45.
    /// </summary>
    private ushort GetTopPadding(bool focused)
    {
        return (ushort)(StyleData.ListTopPadding + StyleData.TitleGap + StyleData.TitleData.Height);
    }

    /// <summary>
    /// True only on the third layer, with horizontal scrolling, in landscape, and when the selected
    /// page tile has the listed ID.
    /// </summary>
    private bool CheckPaddingChangedLayer()
    {
        // third-level landscape all focus state
        return (layerCount == 3 &&
            CurrentState.CurrentScrollType == ScrollItemLayout.ScrollTypes.Horizontal &&
            !string.IsNullOrEmpty(CurrentStateManager.SelectedPageTile?.ID) && CurrentStateManager.SelectedPageTile.ID.Equals("d/media.category") &&
            !CurrentState.PortraitMode) ? true : false;
    }

    /// <summary>
    /// Unsubscribes from the view model at once. Disposal is posted through FSEventManager, and
    /// within each post the order matters: DestroyFixedArea writes descriptionLayout's padding
    /// before that layout is disposed, and the key handler is removed before layerListBackground is
    /// disposed.
    /// </summary>
    public override void OnDestroy()
    {
        if(vm != null)
        {
            vm.ChangedFixedAreaData -= ChangedFixedAreaData;
        }
        base.OnDestroy();

        FSEventManager.Send<FSEventManager.Object>(event_o =>{
            DestroyFixedArea();
            EraseUtil.DisposeAndEraseLayout(ref descriptionLayout);
        }, null, FSEventManager.Priority.Normal);//リソースから先にDisposeするため、Dispatchで処理

        FSEventManager.Send<FSEventManager.Object>(event_o =>{
            if(layerListBackground != null)
            {
                layerListBackground.KeyEvent -= LayerListBackgroundKeyEvent;
            }
            EraseUtil.DisposeAndEraseLayout(ref layerListBackground);
        }, null, FSEventManager.Priority.Normal);//リソースから先にDisposeするため、Dispatchで処理

        FSEventManager.Send<FSEventManager.Object>(event_o =>{
            EraseUtil.DisposeAndEraseLayout(ref fixedAreaBGLayout);
            EraseUtil.DisposeAndEraseLayout(ref flexHLayout);
            // The timer is disposed in the same deferred step that disposes the remaining
            // containers.
            EraseUtil.DisposeAndEraseTimer(ref onShowTimer);
        }, null, FSEventManager.Priority.Normal);//リソースから先にDisposeするため、Dispatchで処理
    }

    public override void OnNotify(PageViewModelEventArgs args)
    {
        FSLogger.DebugC("{0}.OnNotify {1}", tag, args);
        base.OnNotify(args);
        switch (args.Type)
        {
            // A rotation restarts polling, unless the timer is already running.
            case PageEventArgs.PageEventType.ANGLE_CHANGED:
            {
                if (onShowTimer.IsRunning())
                { }
                else
                {
                    OnShowTimerStart();
                }
            }
            break;
        }
    }

    /// <summary>
    /// A null parent tile returns before the base call, so no properties are changed.
    /// </summary>
    public override void SetLayerProperty(Tile parentTile)
    {
        FSLogger.DebugC("{0}.SetBackground data={1}", tag, TileUtils.Describe(vm.GetDataList()));

        if (parentTile == null)
            return;

        base.SetLayerProperty(parentTile);

        UpdateProperty(parentTile);

        FSLogger.DebugC("{0}.SetBackground done", tag);
    }

    /// <summary>
    /// Each list property is written only when it differs from StyleData. Padding and height are
    /// then applied through UpdateRotationSize, and layerBg is laid out once at the end.
    /// </summary>
    private void UpdateProperty(Tile parentTile)
    {
        CheckListStatus();
        if (baseList.GroupUnitGap != StyleData.GroupGap)
        {
            baseList.GroupUnitGap = StyleData.GroupGap;
        }
        if (baseList.ColumnUnitGap != StyleData.ItemGap)
        {
            baseList.ColumnUnitGap = StyleData.ItemGap;
        }
        if (baseList.ItemFocusScaleValue != StyleData.FocusedScale)
        {
            baseList.ItemFocusScaleValue = StyleData.FocusedScale;
        }
        if (baseList.ItemEditModeSelectedScale != StyleData.SelectedScale)
        {
            baseList.ItemEditModeSelectedScale = StyleData.SelectedScale;
        }
        if (bridge.ListInfo.FixedFocus != StyleData.FixedFocus)
        {
            // A FixedFocus mismatch is logged at error level before being corrected.
            FSLogger.ErrorC("baseList FocusType : {0} => {1}", bridge.ListInfo.FixedFocus ? "T" : "F", StyleData.FixedFocus ? "T" : "F");
            bridge.ListInfo.FixedFocus = StyleData.FixedFocus;
        }

        if (baseList.TitleUnitGap != StyleData.TitleGap)
        {
            baseList.TitleUnitGap = StyleData.TitleGap;
        }
        if (descriptionLayout.UnitSizeHeight != GetDescriptionSize())
        {
            descriptionLayout.UnitSizeHeight = GetDescriptionSize();
        }

        UpdateRotationSize(Focused);

        layerBg.UpdateLayout();
    }

    /// <summary>
    /// Returns true only when the list height differed from StyleData.LayerHeight, after resizing
    /// every container in the row. Callers use the result to decide whether to relayout. Padding is
    /// updated without layout either way.
    /// </summary>
    private bool UpdateRotationSize(bool focused)
    {
        UpdateListPadding(focused, true);

        if (baseList.UnitSizeHeight != StyleData.LayerHeight)
        {
            FSLogger.DebugC("UpdateRotationSize = {0}", focused ? "T" : "F");
            flexHLayout.UnitSizeHeight = StyleData.LayerHeight;
            if (layerListBackground != null)
            {
                layerListBackground.UnitSizeHeight = StyleData.LayerHeight;
            }
            if (fixedAreaBGLayout != null)
            {
                fixedAreaBGLayout.UnitSizeHeight = StyleData.LayerHeight;
            }
            baseList.UnitSizeHeight = StyleData.LayerHeight;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The timer is paused during the base reset and restarted, with a fresh interval, only if it
    /// was running before.
    /// </summary>
    public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
    {
        bool onShowTimerWasRunning = false;
        if (onShowTimer.IsRunning())
        {
            onShowTimerWasRunning = true;
            onShowTimer.Stop();
        }
        base.ResetViews(needDefaultFocus, defaultFocus);
        if (onShowTimerWasRunning)
        {
            OnShowTimerStart();
        }
    }

    /// <summary>
    /// Creates the list lazily. CreateLayerView and UpdateProperty both call it, so the list is
    /// built only once.
    /// </summary>
    private void CheckListStatus()
    {
        if (baseList == null)
        {
            CreateList();
        }
    }

    internal override string GetLayerType()
    {
        return TYPE;
    }

    /// <summary>
    /// When the focused size changed, layerBg is laid out and the parent is asked to relayout,
    /// unanimated while changingAngle is set.
    /// </summary>
    internal override void ListFocusGained()
    {
        skipDescriptionByLongpressKey = false;
        if (UpdateRotationSize(true))
        {
            layerBg.UpdateLayout();
            ParentUpdateLayout?.Invoke(!changingAngle);
        }

        base.ListFocusGained();
    }

    /// <summary>
    /// An open description is hidden unless a rotation is in progress. The parent relayout is
    /// skipped when focus is lost by hiding. Otherwise a relayout is requested only if the size
    /// changed.
    /// </summary>
    internal override void ListFocusLost(bool byHide = false)
    {
        skipDescriptionByLongpressKey = false;
        bool changedSize = UpdateRotationSize(false);
        if (changedSize)
        {
            layerBg.UpdateLayout();
        }
        if (informationVisible && !changingAngle)
        {
            HideInformation();
            if (!byHide)
            {
                ParentUpdateLayout?.Invoke(true);
            }
        }
        else
        {
            if (!byHide && changedSize)
            {
                ParentUpdateLayout?.Invoke(!changingAngle);
            }

        }

        base.ListFocusLost(byHide);
    }

    /// <summary>
    /// Clears the old item's description without animation, then shows the new one, subject to the
    /// long-press deferral. The list effect is turned off when the item's plugin sets NoListEffect
    /// or NoScale.
    /// </summary>
    internal override void ListFocusChange(int groupIndex, int itemIndex)
    {
        skipDescriptionByLongpressKey = false;

        if (listDescription != null)
        {
            listDescription.HideDescription(false);
        }

        ShowInformation();

        var viewmodel = bridge.GetDataItem(groupIndex, itemIndex);
        if (viewmodel != null)
        {
            if ((viewmodel.ViewPlugObj as ViewPluginBase)?.NoListEffect == true || (viewmodel.ViewPlugObj as ViewPluginBase)?.NoScale == true)
            {
                ListEffectEnable(false);
            }
            else
            {
                ListEffectEnable(true);
            }
        }

        base.ListFocusChange(groupIndex, itemIndex);
    }

    /// <summary>
    /// Returns the list's parent for the current mode. The result can be null before the containers
    /// exist; callers check with "is Layout".
    /// </summary>
    private Layout GetListBgLayout()
    {
        if (vm.UsingFixedArea)
        {
            return layerListBackground;
        }
        else
        {
            return flexHLayout;
        }
    }

    private void ListEffectEnable(bool enable)
    {
    }

    /// <summary>
    /// Builds the list from StyleData and widens its clipping only at the top and bottom. Padding
    /// is set without layout because the list has no parent yet. The list is then attached under
    /// GetListBgLayout, and the focus index starts at zero.
    /// </summary>
    private void CreateList()
    {
        baseList = new FSNList(bridge) {
            Name = $"{LogTag}.list",
            UnitSizeHeight = StyleData.LayerHeight,
            GroupUnitGap = StyleData.GroupGap,
            ColumnUnitGap = StyleData.ItemGap,
            TitleUnitGap = StyleData.TitleGap,
            IsItemForFastScroll = true
        };

        baseList.ExpandingClippingArea = new Tizen.TV.FLUX.Component.Extension.ClippingArea
        {
            ExpandingType = "Fixed",
            ClippingUnitArea = new Extents(0, 0, 37, 37)
        };

        UpdateListPadding(Focused, true);
        baseList.LayoutParam.ExpandWidthToUIArea = true;
        baseList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;

        baseList.ItemClickEvent += OnItemClickEvent;

        baseList.ListEvent += OnListEvent;

        baseList.KeyEvent += OnKeyEvent;
        baseList.ItemFocusScaleValue = StyleData.FocusedScale;
        baseList.ItemEditModeSelectedScale = StyleData.SelectedScale;

        if (GetListBgLayout() is Layout bgLayout)
        {
            bgLayout.Add(baseList);
        }

        bridge.ListInfo.FixedFocus = StyleData.FixedFocus;
        SetLastFocusIndex(0, 0, 0);
    }
}
}
