/*
 * Shows a small remove menu over a channel tile and turns its keys into actions on that item.
 * OnCreate stacks an absolute root layout, a background plate, a padded linear layout and a single
 * text tile. Key handling is attached to the root layout. Return closes the menu, restarts the
 * exit timer and opens a Popup for the same index and data. Down and the listed system keys report
 * focus out for the item and close the menu. The menu also closes itself when EventMgr raises
 * DestoryTileButtonEvent. OnDestory removes every subscription it added.
 */
using System.Text;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.Runtime.InteropServices;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.NUI.Component;
using Tizen.TV.NUI;
using Tizen.NUI.Components;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class Menu : Tizen.TV.FLUX.Component.Component
    {
        Popup popup = null;
        private int opacity = 0;
        private ChTileButton Parent = null;
        private Layout rootLayout = null;
        private UIPlate background = null;
        private Layout textTileParent = null;
        private TextTileSingleLine textTile = null;
        private ChannelData ItemData { get; set; } = null;
        private int ItemIndex { get; set; } = 0;
        /// <summary>
        /// The views are built before ItemIndex and ItemData are stored, but none of the create
        /// steps read them. Subscribing to DestoryTileButtonEvent lets a broadcast tear-down of
        /// tile buttons remove the menu too.
        /// </summary>
        public Menu(ChTileButton parent, int itemIndex, ChannelData itemData)
        {
            CommLogger.Error(string.Format("Create Menu {0}", itemIndex));
            Parent = parent;
            OnCreate();
            this.ItemIndex = itemIndex;
            this.ItemData = itemData;

            EventMgr.Instance.DestoryTileButtonEvent += OnDestoryMenuEvent;

            CommLogger.Error(string.Format("Menu is Created On Item: {0}", this.ItemIndex));
        }

        void OnDestoryMenuEvent()
        {
            OnDestory();
        }

        public void OnCreate()
        {
            // The order matters because each step adds to a view made by an earlier one. The
            // background and the tile parent go into rootLayout, and the tile goes into the tile
            // parent.
            CreateRootLayout();
            CreateBackground();
            CreateTextTileParent();
            CreateTextTile();
        }

        public void SetFocus()
        {
            FocusManager.Instance.SetCurrentFocusView(textTile);
        }

        void CreateRootLayout()
        {
            rootLayout = new Layout(LayoutTypes.LayoutAbsolute);
            this.Add(rootLayout);
            rootLayout.KeyEvent += OnKeyEventHandler;
        }

        /// <summary>
        /// Only Left and Right return true, which marks them as consumed. Every other key,
        /// including the handled Return, Down and exit keys, returns false.
        /// </summary>
        bool OnKeyEventHandler(object sender, View.KeyEventArgs e)
        {
            CommLogger.Error($"{e.Key} Pressed!!");
            
            switch (e.Key.State)
            {
                case Key.StateType.Up:
                    return false;
                case Key.StateType.Down:
                    switch (e.Key.KeyPressedName)
                    {
                        case "Return":
                            // The menu is destroyed before the popup is created. The timer
                            // restarts with ExitSeconds and a normal exit type. The new Popup is
                            // kept in the popup field.
                            OnDestory();
                            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                            popup = new Popup(this.ItemIndex, this.ItemData);
                            break;
                        case "XF86Exit":
                        case "XF86Back":
                        case "XF86Netflix":
                        case "XF86Amazon":
                        case "XF86WWW":
                        case "XF86ChannelGuide":
                        case "XF86Home":
                        case "XF86RaiseChannel":
                        case "XF86LowerChannel":
                        case "XF86KeyTVPlus":
                        case "XF86AndroidMenu":
                        case "XF86BTVoice":
                            // On an AOT model the Android menu key is passed on through KeyMap.
                            // This path only reports focus out for the item and closes the menu,
                            // and it raises no exit event.
                            if (TVProductCheck.IsAOTModel() && e.Key.KeyPressedName == ResourceDef.AndroidMenu)
                            {
                                KeyMap.Instance.SendKey(ResourceDef.AndroidMenu, false);
                            }
                            EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, this.ItemIndex);
                            OnDestory();
                            break;

                        case "Down":
                            // Down closes the menu the same way as the exit keys, but without any
                            // key forwarding.
                            EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, this.ItemIndex);
                            OnDestory();
                            break;
                        case "Left":
                        case "Right":
                            CommLogger.Error("Not process!!");
                            return true;
                    }
                    return false;
            }

            return false;
        }

        void CreateBackground()
        {
            background = new UIPlate()
            {
                ThemeBackgroundPlaneColorChip = "CC_BG4100"
            };
            rootLayout.Add(background);
        }

        void CreateTextTileParent()
        {
            // A 2-unit padding on every side insets the text tile from the background plate.
            textTileParent = new Layout(LayoutTypes.LayoutLinear);
            textTileParent.LayoutParam.Padding.Left = 2;
            textTileParent.LayoutParam.Padding.Right = 2;
            textTileParent.LayoutParam.Padding.Top = 2;
            textTileParent.LayoutParam.Padding.Bottom = 2;
            rootLayout.Add(textTileParent);
        }

        void CreateTextTile()
        {
            // The tile shows the localized remove label. Its main text is centered only when that
            // element is a TextBox, and the voice guide reads the label as soon as the tile is
            // built.
            textTile = new TextTileSingleLine("C_TextTileSingleLine_01", true)
            {
                MainText = VirtualRemoteTextResources.Resources.ResourceManager.GetString("UID_REMOVE", VirtualRemoteTextResources.Resources.Culture)

            };
            
            var textbox = textTile.GetElement("MainText") as TextBox;
            if (textbox != null)
            {
                textbox.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
            }     
            textTile.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
            textTile.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToParent;
            textTileParent.Add(textTile);
            TTSHelper.Instance.PlayVoiceGuide(textTile.MainText);
        }

        public override void UpdateLayout()
        {
            // Sizes the root layout to this component's size, truncated to whole pixels: 120.7 by
            // 40.2 becomes 120 by 40. The base UpdateLayout is not called.
            rootLayout.Size2D = new Size2D((int)SizeWidth, (int)SizeHeight);
            rootLayout.UpdateLayout();
        }

        public void OnDestory()
        {
            CommLogger.Error("Destory Menu");
            // The key handler is detached before rootLayout is destroyed. Removing the
            // DestoryTileButtonEvent subscription means a later broadcast does not run this again.
            rootLayout.KeyEvent -= OnKeyEventHandler;
            DestroyUtility.DestroyView<TextTileSingleLine>(ref textTile);
            DestroyUtility.DestroyView<Layout>(ref textTileParent);
            DestroyUtility.DestroyView<UIPlate>(ref background);
            DestroyUtility.DestroyView<Layout>(ref rootLayout);

            EventMgr.Instance.DestoryTileButtonEvent -= OnDestoryMenuEvent;

            CommLogger.Error("Destory Menu");
        }

        /// <summary>
        /// Stored as an int, so only whole numbers reach rootLayout.Opacity. Within its 0 to 1
        /// range, that means 0 (hidden) or 1 (fully opaque).
        /// </summary>
        public int Opacity
        {
            get
            {
                return opacity;
            }

            set
            {
                this.opacity = value;
                this.rootLayout.Opacity = opacity;
            }
        }
    }
}
