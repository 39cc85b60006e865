/*
 * Shows a pop-up option list over the whole window and decides, from key and tap input, when to
 * hide it and where focus goes. Initialize builds a full-window input layer holding the list and
 * leaves it hidden. PopupAt then saves the current focus view, shows the layer and refreshes item
 * texts. HideSubMenu, the layer's Execute handler and the key handler hand focus back to the saved
 * view. CleanUp releases what Initialize created. Each pop-up and most handled keys restart the
 * exit timer.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using System;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class SubMenuUtil
    {
        /// <summary>
        /// Default unit width of the list when Initialize gets no width.
        /// </summary>
        private const int ListOptionWidth = 30;

        public static SubMenuUtil Instance { get; } = new SubMenuUtil();
        public bool IsShow { get; set; } = false;
        public bool IsMenuFocused { get; set; } = false;

        // submenu layer will act as a transparent layer to block any user input and used to detect if the menu loss focus to hide it
        private Component subMenuLayer;
        private PanGestureDetector panGestureDetector;
        private ListOption subMenu;
        /// <summary>
        /// Focus owner captured by PopupAt, so focus can return there when the menu closes.
        /// </summary>
        private Tizen.NUI.BaseComponents.View savedFocusView;
        private EventHandler<ListBase.ItemClickEventArgs> menuItemClickEventHandlerRef;

        private BindItemInfo bindItemInfo = new BindItemInfo();

        public bool IsMenuItemClicked { get; set; } = false;

        private List<ListOption.ItemData> datas = null;
        /// <summary>
        /// Resource keys, not display text, so texts can be looked up again in the current culture
        /// on each pop-up.
        /// </summary>
        private string[] MenuMainTextArr = null;

        private SubMenuUtil() { }

        /// <summary>
        /// Must run before PopupAt, which returns early while the layer or list is still null.
        /// </summary>
        public void Initialize(string[] textArray, EventHandler<ListBase.ItemClickEventArgs> menuItemClickEventHandler, int unitWidth = ListOptionWidth)
        {
            CommLogger.Error("Initialize!!");
            // Covers the window width and its height minus 42 units, so taps outside the list land
            // on this layer.
            subMenuLayer = new Component()
            {
                Name = "SubMenuLayer",
                UnitSizeWidth =  ResourceDef.WINDOW_WIDTH,
                UnitSizeHeight = ResourceDef.WINDOW_HEIGHT - 42,
            };

            CommLogger.Error($"Menu Layer: {subMenuLayer.UnitSizeWidth}, {subMenuLayer.UnitSizeHeight}");
            subMenuLayer.InputEnabler["Tap"] = true;
            subMenuLayer.InputEnabler["Touch"] = true;
            // Any execute on the layer, such as a tap outside the list, closes the menu.
            subMenuLayer.Execute += OnSubMenuLayerExecute;

            panGestureDetector = new PanGestureDetector();
            panGestureDetector.Attach(subMenuLayer);
            // register pan event direction
            panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
            panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);

            Window.Instance.Add(subMenuLayer);

            subMenu = new ListOption("P_ListOption_01")
            {
                Name = "SubMenu",
                UnitSizeWidth = unitWidth,
                ItemHeight = 10,
                MaxWrapItemNum = 3,
            };

            subMenuLayer.Add(subMenu);

            // create data count as the same count in textArray
            MenuMainTextArr = new string[textArray.Length];
            datas = new List<ListOption.ItemData>();
            for (int i = 0; i < textArray.Length; i++)
            {
                MenuMainTextArr[i] = textArray[i];
                ListOption.ItemData itemData = new ListOption.ItemData()
                {
                    MainText = VirtualRemoteTextResources.Resources.ResourceManager.GetString(textArray[i],
                                                                                              VirtualRemoteTextResources.Resources.Culture),
                };
                datas.Add(itemData);
            }
            subMenu.AddData(datas);

            var bg = subMenu.GetElement("Background") as UIPlate;
            // The colour chip is applied only when the list template has a plate named Background.
            if (bg != null)
            {
                bg.ThemeBackgroundColorChip = "CC_Home_Option";
            }

            menuItemClickEventHandlerRef = menuItemClickEventHandler;
            subMenu.KeyEvent += OnSubMenuKeyEvent;
            subMenu.ItemClickEvent += menuItemClickEventHandlerRef;

            subMenuLayer.FocusLost += OnFocusLost;

            // Built hidden; it first appears on PopupAt.
            subMenuLayer.Hide();
            IsMenuItemClicked = false;
        }

        /// <summary>
        /// the click event will be fired after focus lost
        /// </summary>
        private void OnFocusLost(object sender, EventArgs e)
        {
            RestoreFocusView();
        }

        /// <summary>
        /// Also safe after a partial or repeated call, since every release step checks for null.
        /// </summary>
        public void CleanUp()
        {
            if (subMenu != null)
            {
                subMenu.KeyEvent -= OnSubMenuKeyEvent;
                subMenu.ItemClickEvent -= menuItemClickEventHandlerRef;
                subMenu.FocusLost -= OnFocusLost;
            }

            // The list is destroyed before the layer that contains it, and the detector is
            // detached from the layer before the layer goes.
            DestroyUtility.DestroyView(ref subMenu);

            if (panGestureDetector != null)
            {
                panGestureDetector.Detach(subMenuLayer);
                panGestureDetector.Dispose();
                panGestureDetector = null;
            }
            if (subMenuLayer != null)
            {
                subMenuLayer.Execute -= OnSubMenuLayerExecute;
            }
            DestroyUtility.DestroyView(ref subMenuLayer);

            KillFocus();

            if (datas != null)
            {
                datas.Clear();
                datas = null;
            }
            IsShow = false;

            savedFocusView = null;
            IsMenuItemClicked = false;
        }

        /// <summary>
        /// The position is in screen units and is applied to the list, not to the full-window
        /// layer.
        /// </summary>
        public void PopupAt(Position2D screenPosition)
        {
            if (subMenuLayer == null || subMenu == null) return;

            // Read before Show, so it records the view that had focus before the menu opened.
            savedFocusView = FocusManager.Instance.GetCurrentFocusView();

            // Raised to the top so that the layer catches input above the other views.
            subMenuLayer.RaiseToTop();
            subMenuLayer.Show();

            if (datas != null)
            {
                // update text with the language change
                for (int index = 0; index < datas.Count; index++)
                {
                    // Texts are looked up again on each pop-up, so a language change since
                    // Initialize shows up here.
                    ListOption.ItemData itemData = datas[index];
                    itemData.MainText = VirtualRemoteTextResources.Resources.ResourceManager.GetString(MenuMainTextArr[index],
                                                            VirtualRemoteTextResources.Resources.Culture);
                    subMenu.UpdateData(index, itemData);
                }
            }

            IsShow = true;

            EventMgr.Instance.OnListEditEvent(IsShow);

            subMenu.Position2D = screenPosition;

            // Cleared here and set only by Return, Left or Right in the key handler, so it reports
            // a choice made during this pop-up.
            IsMenuItemClicked = false;

            // hide the submenu option with the exit timer
            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
        }

        public void DisableItem(int itemIndex, bool disable)
        {
            if (subMenu == null) return;

            subMenu.DisableItem(itemIndex, disable);
        }

        public float SubMenuWidth
        {
            get
            {
                // Gives 0 before Initialize or after CleanUp.
                return subMenu?.SizeWidth ?? 0;
            }
        }

        /// <summary>
        /// Does nothing, and leaves IsShow unchanged, if the layer was never created or was already
        /// destroyed.
        /// </summary>
        public void HideSubMenu()
        {
            if (subMenuLayer != null)
            {
                IsShow = false;

                // the focus will automatically move to outside if popup list box
                // the following code will un-focus the list
                RestoreFocusView();

                EventMgr.Instance.OnListEditEvent(IsShow);

                KillFocus();

                subMenuLayer.Hide();
            }
        }

        /// <summary>
        /// Does nothing when no view was saved, and in that case IsMenuFocused keeps its value too.
        /// </summary>
        public void RestoreFocusView()
        {
            if (savedFocusView != null)
            {
                IsMenuFocused = false;
                FocusManager.Instance.SetCurrentFocusView(savedFocusView);
            }
        }

        private void OnSubMenuLayerExecute(object sender, Component.ExecuteEventArgs e)
        {
            HideSubMenu();
        }

        private bool OnSubMenuKeyEvent(object source, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            // Only key presses are handled; key releases pass through.
            if (e.Key.State == Key.StateType.Down)
            {
                CommLogger.Error($"KeyDown: {e.Key.KeyPressedName}, {e.Key.State}");
                // Back closes the menu. Down only moves focus back to the saved view and leaves
                // the menu visible.
                if (e.Key.KeyPressedName == "XF86Back")
                {
                    HideSubMenu();
                    // reset timer
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                } 
                else if (e.Key.KeyPressedName == "Down")
                {
                    RestoreFocusView();
                    // reset timer
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                }
                else if (e.Key.KeyPressedName == "Return"
                    || e.Key.KeyPressedName == "Left"
                    || e.Key.KeyPressedName == "Right")
                {
                    // Marks the press as a choice so that code reacting to the item click can tell
                    // a key selection from other closes.
                    RestoreFocusView();
                    IsMenuItemClicked = true;

                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                }
                else if (e.Key.KeyPressedName == "XF86Exit"
                    || e.Key.KeyPressedName == "XF86Back"
                    || e.Key.KeyPressedName == "XF86Netflix"
                    || e.Key.KeyPressedName == "XF86Amazon"
                    || e.Key.KeyPressedName == "XF86WWW"
                    || e.Key.KeyPressedName == "XF86ChannelGuide"
                    || e.Key.KeyPressedName == "XF86Home"
                    || e.Key.KeyPressedName == "XF86RaiseChannel"
                    || e.Key.KeyPressedName == "XF86LowerChannel"
                    || e.Key.KeyPressedName == "XF86KeyTVPlus")
                {
                    EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                }
            }
            // Returns false in every case, so the key is never marked as consumed by this handler.
            return false;
        }

        /// <summary>
        /// Focuses the first item and speaks its resource key. That entry matches the item that
        /// gets focus.
        /// </summary>
        public void SetFocus()
        {
            subMenu?.SetFocusTo(0);
            IsMenuFocused = true;

            // the first item is focused when popup
            if (MenuMainTextArr != null && MenuMainTextArr.Length > 0)
                TTSHelper.Instance.PlayVoiceGuide(MenuMainTextArr[0]);
        }

        public void KillFocus()
        {
            subMenu?.KillFocus();
            IsMenuFocused = false;
        }

        /// <summary>
        /// Only one binding is kept; each call overwrites the previous group, item and object.
        /// </summary>
        public void SetBindItem(int groupIndex, int itemIndex, Object obj)
        {
            bindItemInfo.groupIndex = groupIndex;
            bindItemInfo.itemIndex = itemIndex;
            bindItemInfo.obj = obj;
        }

        /// <summary>
        /// Returns the same instance every time, so a caller holding it sees later SetBindItem
        /// changes.
        /// </summary>
        public BindItemInfo GetBindItem()
        {
            return bindItemInfo;
        }
    }
}
