/*
 * Shared logic for a popup menu drawn as a list of text rows and attached to an FSNList or a
 * TileView. A subclass constructor sets the size, type and default row, then calls CreateButtons,
 * which builds the list, hooks key, click and list events and prepares the fade-in. ShowMenu and
 * HideMenu run each item's Show or Hide callback and apply its enabled state. Clicks run the
 * item's Selected callback, edge keys report through MenuReturned, and focus moving to another
 * type hides and disposes the menu. Dispose detaches the list and unhooks the handlers.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;
namespace Tizen.TV.Service.ViewPlugin.Page
{
    using Tizen.TV.Service.CoBA.Common;
    internal class BaseMenu
    {
        /// <summary>
        /// The owner sets these callbacks. MenuReturned receives "none", "Left", "Right", "down" or
        /// "Up" to say how focus left the menu.
        /// </summary>
        public Action Destroyed { get; set; } // tile's action
        public Action OnItemClicked { get; set; } // tile's action
        public Action<string> MenuReturned { get; set; } // tile's action

        /// <summary>
        /// Subclasses override these, and the base constructor reads them before any subclass
        /// constructor body runs.
        /// </summary>
        protected virtual int ButtonItemHeight { get; } = 10;
        protected virtual UInt16 TopPadding { get; } = 2;
        protected virtual UInt16 LeftPadding { get; } = 3;

        public Tile SelectedTile { get; set; } = null;

        public bool FlagShow { get; private set; } = false;

        protected UnitSize normalSize = new UnitSize(38, 28);

        protected List<MenuItemData> dataList = null;

        /// <summary>
        /// Decides the row gap and how edge keys are reported, and is compared with the new focus
        /// type in OnFocusTransition. It must be set before CreateButtons, which builds the list
        /// name from it.
        /// </summary>
        public FocusType CurrentType = FocusType.NotInterestedMenu;

        protected bool movableMenu = true;

        protected ListOption buttonListOption = null;

        protected int defaultFocusIndex = 0;

        protected object parent = null;

        FluxAnimation showMenuAni = null;

        /// <summary>
        /// The focused row, or -1 while the menu is hidden. It is updated from list focus events
        /// and checked by the Up and Down key handling.
        /// </summary>
        int focusIndex = -1;
        /// <summary>
        /// Stays true until the first row is spoken after focus enters the list, so that
        /// announcement also includes the menu intro.
        /// </summary>
        bool isFirst = true;
        List<ListOption.ItemData> itemDataList = null;
        public BaseMenu(List<MenuItemData> datas, object parent, bool movableMenu)
        {
            // With no parent, nothing is stored; subclass constructors also return early, so no
            // list gets built.
            if (parent == null)
            {
                return;
            }
            this.parent = parent;
            this.movableMenu = movableMenu;
            dataList = datas;
            // Height is the rows plus padding above and below. For example, 4 items of height 10
            // with top padding 2 give 10*4 + (2+1)*2 = 46.
            normalSize.Height = ButtonItemHeight * dataList.Count + (TopPadding + 1) * 2;
        }

        public void CreateButtons()
        {
            FSLogger.DebugC("");
            // Create ButtonListOption
            buttonListOption = new ListOption("P_ListOption_01")
            {
                Padding = new Extents(LeftPadding, 0, TopPadding, 0),
            };

            // Touch and gesture input are off, so the list is driven by keys alone.
            buttonListOption.DispatchTouchEvents = false;
            buttonListOption.DispatchGestureEvents = false;

            buttonListOption.Name = "bListOption" + CurrentType.ToString();
            buttonListOption.ItemHeight = ButtonItemHeight;
            // Sub menus and the browser menu pack their rows with no gap.
            if (CurrentType == FocusType.NotInterestedSubMenu || CurrentType == FocusType.Browser)
            {
                buttonListOption.RowGap = 0;
            }
            // Keys arrive through the inner ListV element. Returning true from OnKeyEvent consumes
            // the key.
            ListV listV = buttonListOption.GetElement("ListV") as ListV;
            if (listV != null)
            {
                listV.KeyEvent += OnKeyEvent;
            }
            buttonListOption.ItemClickEvent += OnItemClickEvent;

            buttonListOption.ListEvent += OnListEvent;


            buttonListOption.UnitSize = normalSize;

            // Dispose detaches through the same parent type check, so the parent must stay the
            // same object in between.
            if (parent is FSNList)
            {
                (parent as FSNList).AttachToFocusView(buttonListOption);
            }
            else if (parent is TileView)
            {
                (parent as TileView).Attach(buttonListOption);
            }

            itemDataList = new List<ListOption.ItemData>();
            // A null entry gets an empty title, which keeps the row indices aligned with dataList
            // for clicks and updates.
            for (int i = 0; i < dataList.Count; i++)
            {
                var item = new ListOption.ItemData()
                {
                    MainText = dataList[i]?.Title ?? string.Empty,
                };
                itemDataList.Add(item);
            }
            buttonListOption.AddData(itemDataList);


            // Built only once: a 500 ms animation that does not loop, holds its final value and
            // takes the list's opacity to 1.
            if (showMenuAni == null)
            {
                showMenuAni = new FluxAnimation(500);
                showMenuAni.Looping = false;
                showMenuAni.EndAction = Animation.EndActions.StopFinal;
                showMenuAni.Clear();
                showMenuAni.AnimateTo(buttonListOption, "Opacity", 1, 0, 200, VPGUIConfig.ALPHAFUNCTION_FLUX_BASIC);

            }
        }

        /// <summary>
        /// Returns true when a new menu must be built because nothing was built yet or the item
        /// count differs. With the same count it updates changed titles in place, adopts the new
        /// data, reruns the Show callbacks, reapplies the enabled states and returns false.
        /// </summary>
        public bool NeedUpdateMenu(List<MenuItemData> datas)
        {
            if (itemDataList != null && itemDataList.Count == datas.Count)
            {
                for (int i = 0; i < itemDataList.Count; i++)
                {
                    // Only changed titles are pushed to the list. For example, old A,B against new
                    // A,C updates row 1 only.
                    if ((datas[i]?.Title ?? string.Empty) != itemDataList[i].MainText)
                    {
                        itemDataList[i].MainText = datas[i]?.Title ?? string.Empty;
                        buttonListOption.UpdateData(i, itemDataList[i]);
                    }
                }
                dataList = datas;
                for (int i = 0; i < dataList.Count; i++)
                {
                    dataList[i]?.Show?.Invoke();
                    if (dataList[i]?.Enable ?? true)
                    {
                        buttonListOption.DisableItem(i, false);
                    }
                    else
                    {
                        buttonListOption.DisableItem(i, true);
                    }
                }
                FSLogger.InfoC("buttonListOption.count = %d1", buttonListOption.NumOfItem);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each part is set to null after release, so a second call does nothing. The animation is
        /// stopped before it is disposed, and the handlers are removed before the list is disposed.
        /// dataList is kept.
        /// </summary>
        public void Dispose()
        {
            FSLogger.DebugC("");
            if (showMenuAni != null)
            {
                showMenuAni.Stop();
                showMenuAni.Clear();
                showMenuAni.Dispose();
                showMenuAni = null;
            }
            if (itemDataList != null)
            {
                itemDataList.Clear();
                itemDataList = null;
            }
            if (buttonListOption != null)
            {
                if (parent is FSNList)
                {
                    (parent as FSNList).DetachFromFocusView(buttonListOption);
                }
                else if (parent is TileView)
                {
                    (parent as TileView).Detach(buttonListOption);
                }
                buttonListOption.ItemClickEvent -= OnItemClickEvent;
                buttonListOption.ListEvent -= OnListEvent;

                ListV listV = buttonListOption.GetElement("ListV") as ListV;
                if (listV != null)
                {
                    listV.KeyEvent -= OnKeyEvent;
                }

                buttonListOption.Dispose();
                buttonListOption = null;
            }
        }

        /// <summary>
        /// Focus is moved to the default row while the list is hidden, and then the list is shown.
        /// With no rows or no list, "none" is reported so the owner can leave the menu.
        /// </summary>
        public void TrySetFocus()
        {
            if (buttonListOption?.NumOfItem > 0)
            {
                buttonListOption.Hide();
                buttonListOption.SetFocusTo(defaultFocusIndex);
                buttonListOption.Show();
            }
            else
                MenuReturned?.Invoke("none");
        }

        /// <summary>
        /// Marks the menu shown and resets focus to the default row. Each item's Enable value is
        /// read after its Show callback runs. With animation the list starts at half opacity and
        /// the fade raises it; without animation it appears at full opacity.
        /// </summary>
        public void ShowMenu(bool withAni = true)
        {
            FSLogger.DebugC($"{GetType()?.Name}.ShowMenu");
            focusIndex = defaultFocusIndex;
            FlagShow = true;
            for (int i = 0; i < dataList.Count; i++)
            {
                dataList[i]?.Show?.Invoke();
                if (dataList[i]?.Enable ?? true)
                {
                    buttonListOption.DisableItem(i, false);
                }
                else
                {
                    buttonListOption.DisableItem(i, true);
                }
            }
            if (withAni)
            {
                buttonListOption.Opacity = 0.5f;
                buttonListOption.Show();
                showMenuAni.Stop();
                showMenuAni.Play();
            }
            else
            {
                buttonListOption.Opacity = 1;
                buttonListOption.Show();
            }
            for (int i = 0; i < dataList.Count; i++)
            {
                // Only rows that ListV has already loaded, in column 0, are touched. Compact menus
                // with an item height under 7, such as the portrait launcher at 6, get narrower
                // rows and smaller text.
                TextTileBase item = ((buttonListOption.GetElement("ListV") as ListV)?.GetLoadedItemView(0, i)) as TextTileBase;
                if (item != null)
                {
                    TextBox txt = item.GetElement("MainText") as TextBox;
                    if (txt != null)
                    {
                        if (ButtonItemHeight < 7)
                        {
                            // The row width leaves the left padding on both sides. For example,
                            // width 26 with padding 1 gives 24.
                            item.UnitSizeWidth = normalSize.Width - LeftPadding * 2;
                            txt.PointSize = Constant.T20;
                            txt.TextWeight = "QuavilorOneUI_400";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns early unless the menu is shown, so the Hide callbacks and Destroyed fire once
        /// per show.
        /// </summary>
        public void HideMenu(bool animate = true)
        {
            FSLogger.DebugC($"{GetType()?.Name}.HideMenu animate={(animate ? "T" : "F")}, FlagShow = {(FlagShow ? "T" : "F")}");
            if (FlagShow == false)
            {
                return;
            }
            foreach (var d in dataList)
            {
                d?.Hide?.Invoke();
            }
            buttonListOption?.Hide();
            Destroyed?.Invoke();
            focusIndex = -1;
            FlagShow = false;
        }

        #region event
        /// <summary>
        /// An index past the data is ignored. The order is the loading event first when the item
        /// asks for it, then OnItemClicked, then the item's Selected callback. Any exception is
        /// caught and logged.
        /// </summary>
        private void OnItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            try
            {
                FSLogger.ErrorC("itemIndex = %d1, listCount = %d2", e.ItemIndex, dataList.Count);
                if (dataList.Count > e.ItemIndex)
                {
                    if (dataList[e.ItemIndex]?.IsShowLoading ?? false)
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SHOW_LOADING, new ViewEventArgs(SelectedTile, ViewPriority.BANNER_SCREEN));
                    }
                    OnItemClicked?.Invoke();
                    dataList[e.ItemIndex]?.Selected?.Invoke();
                }
            }
            catch
            {
                FSLogger.ErrorC("Error OnItemClickEvent");
            }
        }

        private void OnListEvent(object sender, ListBase.ListEventArgs e)
        {
            // e.data holds an object array with a component at index 1. The fourth value in param
            // is the row index that becomes focusIndex.
            Component component = ((object[])e.data)[1] as Component;
            (int param0, int x, int y, int z) = (e.param[0], e.param[1], e.param[2], e.param[3]);
            FSLogger.DebugC($"{e.EventType}, Focus to : ({y}, {z})");
            switch (e.EventType)
            {
                case ListBase.ListEventType.ItemFocused:
                    // Each valid focus change is spoken. Leaving the list resets isFirst, so the
                    // next entry announces the menu again.
                    focusIndex = z;
                    if (focusIndex >= 0 && dataList.Count > focusIndex)
                    {
                        PlayShowTts();
                    }
                    break;
                case ListBase.ListEventType.ItemUnfocused:
                    isFirst = true;
                    break;
            }
        }


        #region keyEvent: Reserved Keylist: DTV key, Power Key, HOME Key, Netflix key, YouTubeKey,
        private bool OnKeyEvent(object source, View.KeyEventArgs keyEventArgs)
        {
            try
            {
                // Only key-down is handled. Back leaves with "none" and Return is swallowed. Left
                // and Right report the key name when the menu is movable and are swallowed
                // otherwise.
                if (keyEventArgs.Key.State == Key.StateType.Down)
                {
                    FSLogger.DebugC("On %s1 key pressed, key name is %s2", source.GetType().Name, keyEventArgs.Key.KeyPressedName);

                    switch (keyEventArgs.Key.KeyPressedName)
                    {
                        case "XF86Back":
                            MenuReturned?.Invoke("none");
                            return true;
                        case "Left":
                        case "Right":
                            if (!movableMenu)
                            {
                                return true;
                            }
                            
                            MenuReturned?.Invoke(keyEventArgs.Key.KeyPressedName);
                        
                            return true;
                        case "Down":
                            // Down on the last row is consumed. Only sub menus and browser menus
                            // report it: "down" when movable, "none" otherwise.
                            if (focusIndex == buttonListOption.NumOfItem - 1)
                            {
                                if (CurrentType == FocusType.NotInterestedSubMenu || CurrentType == FocusType.Browser)
                                {
                                    MenuReturned?.Invoke(movableMenu ? "down" : "none");
                                }
                                return true;
                            }
                            break;
                        case "Up":
                            // Up on the first row is consumed, and only the main not-interested
                            // menu reports "Up".
                            if (focusIndex == 0)
                            {
                                if (CurrentType == FocusType.NotInterestedMenu)
                                    MenuReturned?.Invoke("Up");
                                return true;
                            }
                            break;
                        case "Return":
                            return true;
                        default:
                            break;
                    }
                }

            }
            catch
            {
                FSLogger.ErrorC("Error OnKeyEvent");
            }
            // Returning false passes the key on to the list.
            return false;
        }
        #endregion

        #endregion


        /// <summary>
        /// Closes the menu when focus moves to a type other than the one it was built for. Menus of
        /// any other current type are never closed here.
        /// </summary>
        public virtual void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            FSLogger.DebugC($"oldFocus {oldFocus.Type}, newFocus {newFocus.Type}");
            if ((CurrentType == FocusType.NotInterestedMenu && newFocus.Type != FocusType.NotInterestedMenu) 
                || (CurrentType == FocusType.NotInterestedSubMenu && newFocus.Type != FocusType.NotInterestedSubMenu)
                || (CurrentType == FocusType.Browser && newFocus.Type != FocusType.Browser))
            {
                HideMenu(animate);
                Dispose();
            }
        }

        /// <summary>
        /// Does nothing when TTS is off. The first row spoken after focus enters reads the menu
        /// label, then the item count (for more than one item) or the item-selected phrase, then
        /// the title. Later moves read only the title.
        /// </summary>
        private void PlayShowTts()
        {
            if (!TtsPlayer.FlagEnable())
            {
                return;
            }

            if (!(dataList.Count > focusIndex))
            {
                FSLogger.ErrorC("dataCount=%d1, focusIndex=%d2 is wrong!", dataList.Count, focusIndex);
                return;
            }


            string text = null;
            if (isFirst)
            {
                isFirst = false;
                text = ResourceTts.Text(ResourceTts.TextType.Menu) + " ";
                if (dataList.Count > 1)
                {
                    text += string.Format(ResourceTts.Text(ResourceTts.TextType.NumberOfItems), dataList.Count.ToString());
                }
                else
                {
                    text += ResourceTts.Text(ResourceTts.TextType.ItemSelected);
                }
                text = $"{text} {dataList[focusIndex]?.Title}";
            }
            else
            {
                text = $"{dataList[focusIndex]?.Title ?? string.Empty}";
            }
            TtsPlayer.Play(text, TtsPlayer.ContentPosition.Transition);
        }
    }
}
