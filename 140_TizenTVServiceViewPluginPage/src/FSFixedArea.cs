using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// FSFixedArea(fixed item view)
    /// 2019. 12. 06 #.1.3 correct fixed area for change group
    /// </summary>
    internal class FSFixedArea
    {
        /// <summary>
        /// fixed area (4)
        /// </summary>
        private Layout bgLayout = null;

        /// <summary>
        /// The padding layout
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// </summary>
        private Layout paddingLayout = null;

        /// <summary>
        /// The item layout
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// </summary>
        private Layout itemLayout = null;

        /// <summary>
        /// The fixed item tile view
        /// </summary>
        private TileView fixedItemTileView = null;

        /// <summary>
        /// The fixed item tile view model
        /// </summary>
        private TileViewModel fixedItemTileViewModel = null;

        /// <summary>
        /// The fixed item tile view
        /// </summary>
        private TileViewAttribute tileViewAttribute = null;

        /// <summary>
        /// The divider
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// </summary>
        private Divider divider = null;

        /// <summary>
        /// The return key
        /// </summary>
        public Action ReturnKey = null;

        /// <summary>
        /// The focus gained
        /// </summary>
        public Action<TileView, TileViewModel> FocusGained = null;
        /// <summary>
        /// The focus lost
        /// </summary>
        public Action<TileView, TileViewModel> FocusLost = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="FSFixedArea" /> class.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        public FSFixedArea(Layout bgLayout, Tile groupTile, TileViewAttribute tileViewAttribute)
        {
            FSLogger.DebugC("Create FixedArea");
            this.bgLayout = bgLayout;
            this.tileViewAttribute = tileViewAttribute;

            // The UI extension may be missing at any level; then each setting below falls back to
            // its own default, which is not always the matching property default in
            // FixedAreaExtension.
            FixedAreaExtension extension = groupTile?.CurrentElement?.UiExtension?.ToObject<FixedAreaExtension>();
            this.tileViewAttribute.FocusedScale = extension?.focused_Scale ?? 1.2f;
            // The selected scale always equals the focused scale, so selecting the tile causes no
            // second size jump.
            this.tileViewAttribute.SelectedScale = tileViewAttribute.FocusedScale;

            paddingLayout = new Layout(LayoutTypes.Linear)
            {
                Name = "ItemLayout"
            };
            paddingLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            paddingLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Natural;
            // The spacer's height sets the gap above the tile; it is 3 units when there is no
            // extension.
            paddingLayout.UnitSizeHeight = extension?.padding_top ?? 3;
            paddingLayout.UnitSizeWidth = 1;
            bgLayout.Add(paddingLayout);

            itemLayout = new Layout(LayoutTypes.Stack)
            {
                Name = "ItemLayout"
            };
            itemLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToParent;
            itemLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            itemLayout.LayoutParam.Align = Aligns.CenterLeft;
            itemLayout.LayoutParam.Padding.Left = extension?.padding_left ?? 10;
            itemLayout.LayoutParam.Padding.Right = 0;
            // ItemGap is taken from padding_right; it is the gap between the tile and the divider.
            itemLayout.LayoutParam.ItemGap = extension?.padding_right ?? 3;
            // Keys are handled on itemLayout, so Return and the side arrows work while focus is
            // inside the fixed area.
            itemLayout.KeyEvent += OnKeyEvent;

            bgLayout.Add(itemLayout);

            // When there is no extension the divider is 4 units shorter than the tile view, e.g. a
            // ViewHeight of 40 gives 36.
            int height = extension?.divider_height ?? (tileViewAttribute.ViewHeight - 4);
            divider = new Divider("DividerV")
            {
                UnitSize = new UnitSize(1, height)
            };

            // Relayout runs right away so the portrait settings apply from the start; the
            // constructor's values above are only landscape values.
            Relayout(groupTile, tileViewAttribute);
        }

        /// <summary>
        /// fixed item
        /// 2019. 09. 09 #.1.2 TVSPEC-10239 return key fix
        /// </summary>
        private bool FixedItemTouchEvent(object source, Tizen.NUI.BaseComponents.View.TouchEventArgs e)
        {
            // Only the primary button's press selects the tile; up, move and other buttons fall
            // through as unhandled.
            if (e.Touch.GetMouseButton(0) == MouseButton.Primary)
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    // Both the view and the model are needed: ItemClick dereferences the model
                    // once the view exists.
                    if (fixedItemTileView != null && fixedItemTileViewModel != null)
                    {
                        ItemClick();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called when [key event].
        /// 2019. 09. 09 #.1.2 TVSPEC-10239 return key fix
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="Tizen.NUI.BaseComponents.View.KeyEventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
        private bool OnKeyEvent(object source, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            FSLogger.DebugC("OnKeyEvent");
            if (e.Key.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case "Return":
                        if (fixedItemTileView != null && fixedItemTileViewModel != null)
                        {
                            ItemClick();
                            return true;
                        }
                        break;
                    case "Right":
                    case "Left":
                        // The arrow that points away from the area in the current reading
                        // direction leaves it through ReturnKey: Right in LTR, Left in RTL. The
                        // other arrow returns false so normal focus moving handles it.
                        if ((SystemProperty.Instance.UIDirection == UIDirection.LTR && e.Key.KeyPressedName == "Right") ||
                            (SystemProperty.Instance.UIDirection == UIDirection.RTL && e.Key.KeyPressedName == "Left"))
                        {
                            ReturnKey?.Invoke();
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Items the click.
        /// </summary>
        private void ItemClick()
        {
            if (fixedItemTileView == null)
            {
                FSLogger.DebugC("Tile view is null, maybe out of screen!");
            }
            else
            {
                // When OnSelected returns true the tile view did not handle selection, so the
                // model's Selected callback is called here instead.
                if (fixedItemTileView.OnSelected(fixedItemTileViewModel))
                {
                    FSLogger.DebugC("Invoke OnSelected event here");
                    fixedItemTileViewModel.Tile?.Selected?.Invoke();
                }
                else
                {
                    FSLogger.DebugC("Invoke OnSelected event in tileview");
                }


                //2019. 03. 06 time 속성이 있을 경우 애니메이션 처리 모듈 연결
                int? onSelectLoadingTime = fixedItemTileViewModel?.CurrentElement?.OnSelectLoadingTime;
                // A loading time that is null, zero or negative sends no Load event.
                if ((onSelectLoadingTime ?? 0) > 0)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Load, new ViewEventArgs(fixedItemTileViewModel.Tile, (int)onSelectLoadingTime));
                }
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// </summary>
        public void Dispose()
        {
            // The handler is removed before disposal, so a late key event cannot reach a disposed
            // layout.
            itemLayout.KeyEvent -= OnKeyEvent;
            EraseUtil.DisposeAndErase<Layout>(ref itemLayout);

            if (fixedItemTileView != null)
            {
                fixedItemTileView.FocusGained -= Tile_FocusGained;
                fixedItemTileView.FocusLost -= Tile_FocusLost;
                fixedItemTileView.TouchEvent -= FixedItemTouchEvent;
                // The tile view's handlers are removed before DisposeItem, so no focus or touch
                // callback fires on a half-disposed area.
                fixedItemTileView.DisposeItem();
                fixedItemTileView = null;
            }
            EraseUtil.DisposeAndErase<Layout>(ref paddingLayout);
            EraseUtil.DisposeAndErase<Divider>(ref divider);

            tileViewAttribute = null;
            fixedItemTileViewModel = null;
        }

        /// <summary>
        /// Updates the specified attribute.
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// </summary>
        public void Update(TileViewModel tile)
        {
            FSLogger.DebugC("Update FixedArea");
            // The tile view is built only once, on the first Update; later calls just rebind data,
            // so a change of tile type does not swap between the wrapper and EmptyTileView.
            if (fixedItemTileView == null)
            {
                if (ViewPluginManager.GetInstance().Verification(tile.Type))
                {
                    //2019. 09. 09 #.1.2 TVSPEC-10239 return key fix
                    FSLogger.DebugC("Create View");
                    fixedItemTileView = new ViewPluginWrapper(tileViewAttribute);
                    // Only a verified plugin view is touchable; an EmptyTileView gets no touch
                    // handler.
                    fixedItemTileView.TouchEvent += FixedItemTouchEvent;
                }
                else
                {
                    fixedItemTileView = new EmptyTileView(tileViewAttribute);
                }

                itemLayout.Add(fixedItemTileView);
                // The divider goes in after the tile, so it comes after the tile in itemLayout's
                // stacking order.
                itemLayout.Add(divider);
                fixedItemTileView.FocusGained += Tile_FocusGained;
                fixedItemTileView.FocusLost += Tile_FocusLost;
            }

            fixedItemTileView.Attribute = tileViewAttribute;
            fixedItemTileView.TileType = tile.Type;
            // The model is stored after binding; the focus handlers check it, so until then they
            // do nothing.
            fixedItemTileView.BindData(tile);
            fixedItemTileViewModel = tile;

            // Width = left padding + gap + tile width + divider width; e.g. 10 + 3 + 20 + 1 = 34
            // units.
            itemLayout.UnitSizeWidth = itemLayout.LayoutParam.Padding.Left + itemLayout.LayoutParam.ItemGap + fixedItemTileView.UnitSizeWidth + divider.UnitSizeWidth;
            itemLayout.UpdateLayout();

            // The background takes the item area's width, so the fixed area is exactly as wide as
            // its content.
            bgLayout.UnitSizeWidth = itemLayout.UnitSizeWidth;
            bgLayout.UpdateLayout();
        }

        /// <summary>
        /// Relayouts the specified tile view attribute.
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// </summary>
        public void Relayout(Tile groupTile, TileViewAttribute tileViewAttribute)
        {
            FSLogger.DebugC("Relayout FixedArea");
            FixedAreaExtension extension = groupTile?.CurrentElement?.UiExtension?.ToObject<FixedAreaExtension>();

            // resource
            this.tileViewAttribute = tileViewAttribute;
            // The orientation is chosen on every call, so calling this after a rotation switches
            // to the portrait or landscape values.
            this.tileViewAttribute.FocusedScale = CurrentState.PortraitMode ? extension?.portrait_focused_Scale ?? 1.2f : extension?.focused_Scale ?? 1.2f;
            this.tileViewAttribute.SelectedScale = tileViewAttribute.FocusedScale;

            // 2019. 09. 27 #.1.2 TVSPEC-10586 bottombanner delay and flicker
            divider.UnitSizeHeight = CurrentState.PortraitMode ? extension?.portrait_divider_height ?? (tileViewAttribute.ViewHeight - 4) : extension?.divider_height ?? (tileViewAttribute.ViewHeight - 4);
            divider.UpdateLayout();
            if (fixedItemTileView != null)
            {
                fixedItemTileView.Attribute = tileViewAttribute;
                // This rebind assumes the model is set whenever the view exists; Update always
                // sets both together.
                fixedItemTileView.TileType = fixedItemTileViewModel.Type;
                fixedItemTileView.BindData(fixedItemTileViewModel); 
                fixedItemTileView.UpdateLayout();
            }

            // layout
            itemLayout.LayoutParam.Padding.Left = CurrentState.PortraitMode ? extension?.portrait_padding_left ?? 10 : extension?.padding_left ?? 10;
            itemLayout.LayoutParam.ItemGap = CurrentState.PortraitMode ? extension?.portrait_padding_right ?? 3 : extension?.padding_right ?? 3;

            // A missing tile view counts as width 0, so before the first Update the area holds
            // only padding, gap and divider.
            itemLayout.UnitSizeWidth = itemLayout.LayoutParam.Padding.Left + itemLayout.LayoutParam.ItemGap + (fixedItemTileView?.UnitSizeWidth ?? 0) + divider.UnitSizeWidth;
            itemLayout.UpdateLayout();

            paddingLayout.UnitSizeHeight = CurrentState.PortraitMode ? extension?.portrait_padding_top ?? 3 : extension?.padding_top ?? 3;
            paddingLayout.UpdateLayout();

            bgLayout.UnitSizeWidth = itemLayout.UnitSizeWidth;
            bgLayout.UpdateLayout();
        }

        /// <summary>
        /// Tiles the focus lost.
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Tile_FocusLost(object sender, EventArgs e)
        {
            if (fixedItemTileViewModel != null && fixedItemTileView != null)
            {
                FSLogger.InfoC("tile=%s1", s1: fixedItemTileViewModel.Tile?.ID);
                FocusLost?.Invoke(fixedItemTileView, fixedItemTileViewModel);
            }
        }

        /// <summary>
        /// tile the focus gained.
        /// 2019. 09. 02 #.1.2 TVSPEC-9510 appset applist layout update
        /// 2019. 09. 04 TVSPEC-7055 AppSet Launching Task SRM
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Tile_FocusGained(object sender, EventArgs e)
        {
            if (fixedItemTileViewModel != null && fixedItemTileView != null)
            {
                // A global Focus event is sent before the owner's callback, so other listeners see
                // the fixed area gain focus.
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Focus, new FocusState(FocusType.Focus));
                FSLogger.InfoC("tile=%s1", s1: fixedItemTileViewModel.Tile?.ID);
                FocusGained?.Invoke(fixedItemTileView, fixedItemTileViewModel);
            }
        }

        /// <summary>
        /// try to set focus
        /// </summary>
        /// <returns></returns>
        public bool TrySetFocus()
        { 
            // 2020. 07. 24 #.1.3 JPROJECT-1096 Scaling button and move focus bug
            if (fixedItemTileView != null)
            {
                // This returns true only when a tile view exists; before the first Update no focus
                // moves and false is returned.
                FocusManager.Instance.SetCurrentFocusView(fixedItemTileView);
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Defines the <see cref="FixedAreaExtension" />
        /// </summary>
        private class FixedAreaExtension
        {
            /// <summary>
            /// Gets or sets the padding_top
            /// </summary>
            public int padding_top { get; set; } = 10;
            /// <summary>
            /// Gets or sets the padding_left
            /// </summary>
            public int padding_left { get; set; } = 10;
            /// <summary>
            /// Gets or sets the padding_right
            /// </summary>
            public int padding_right { get; set; } = 1;
            /// <summary>
            /// Gets or sets the focused_Scale
            /// </summary>
            public float focused_Scale { get; set; } = 1.2f;
            /// <summary>
            /// Gets or sets the divider_height
            /// </summary>
            public int divider_height { get; set; } = 36;
            /// <summary>
            /// Gets or sets the portrait_padding_top
            /// </summary>
            public int portrait_padding_top { get; set; } = 9;
            /// <summary>
            /// Gets or sets the portrait_padding_left
            /// </summary>
            public int portrait_padding_left { get; set; } = 5;
            /// <summary>
            /// Gets or sets the portrait_padding_right
            /// </summary>
            public int portrait_padding_right { get; set; } = 1;
            /// <summary>
            /// Gets or sets the portrait_focused_Scale
            /// </summary>
            public float portrait_focused_Scale { get; set; } = 1.2f;
            /// <summary>
            /// Gets or sets the portrait_divider_height
            /// </summary>
            public int portrait_divider_height { get; set; } = 21;
        }
    }
}
