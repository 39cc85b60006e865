/*
 * Shows a one-item "remove" menu over a channel tile and routes its keys. Return tears the menu
 * down, restarts the keypad exit timer and opens a Popup for the same item index and data. Down,
 * exit, back and the listed shortcut keys report focus Out for this item and tear the menu down.
 * Left and Right are consumed so they go nowhere. EventMgr's DestoryTileButtonEvent also tears it
 * down. OnCreate builds the views parent first, and OnDestory releases them child first.
 */
using System.Text;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using static Com.Quavilor.TV.VirtualRemote.ResourceDef;

namespace Com.Quavilor.TV.VirtualRemote
{
    class Menu : Component
    {
		Popup popup                              = null;
		private int ItemIndex                    = 0;
		private ChannelData ItemData { get; set; }  = null;
		private int opacity                      = 0;
		private ChTileButton Parent              = null;

		private Layout rootLayout                      = null;
		private UIPlate background                       = null;
		private Layout textTileParent                    = null;
		private TextTileSingleLine textTile              = null;

		/// <summary>
		/// Builds the views before storing index and data, since OnCreate uses neither. The
		/// subscription to DestoryTileButtonEvent made here is removed again in OnDestory.
		/// </summary>
		public Menu(ChTileButton parent, int itemIndex, ChannelData itemData)
		{
			CommLogger.Error(string.Format("Create Menu {0}", itemIndex));
			Parent = parent;

			OnCreate();

			this.ItemIndex = itemIndex;
			this.ItemData = itemData;
			EventMgr.Instance.DestoryTileButtonEvent += OnDestoryMenuEvent;
			CommLogger.Error(string.Format("Menu is Created On Item: {0}", ItemIndex));
		}

		private void OnDestoryMenuEvent()
        {
			OnDestory();
        }

		/// <summary>
		/// Order matters: rootLayout must exist before the background and the text tile parent are
		/// added to it, and the parent must exist before the text tile.
		/// </summary>
		public void OnCreate()
        {			
			CreateRootLayout();
			CreateBackground();
			CreateTextTileParent();
			CreateTextTile();
		}
		/// <summary>
		/// Focus goes to the text tile. Key events the tile does not consume bubble up to
		/// rootLayout's KeyEvent handler, which NUI does for parent views.
		/// </summary>
		public void SetFocus()
		{
			FocusManager.Instance.SetCurrentFocusView(textTile);
		}
		private void CreateRootLayout()
        {
			rootLayout = new Layout(LayoutTypes.AbsoluteLayout);
			Add(rootLayout);

			rootLayout.KeyEvent += OnKeyEventHandler;
		}

		/// <summary>
		/// Returns true only for Left and Right, so those keys stop here. Every other key,
		/// including the ones acted on, returns false.
		/// </summary>
		private bool OnKeyEventHandler(object sender, global::Tizen.NUI.BaseComponents.View.KeyEventArgs e)
		{
			CommLogger.Error($"{e.Key} Pressed!!");
			if (e.Key.State == global::Tizen.NUI.Key.StateType.Up)
			{
				return false;
			}
			if (e.Key.State == global::Tizen.NUI.Key.StateType.Down)
            {
				// The menu is torn down before the popup is created. The popup is stored in a
				// field and receives the same ItemIndex and ItemData.
				if (e.Key.KeyPressedName == "Return")
                {
					// Menu delete
					OnDestory();

					KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
					popup = new Popup(ItemIndex, ItemData);
				}
				else if ((e.Key.KeyPressedName == "XF86Exit") ||
						 (e.Key.KeyPressedName == "XF86Back") ||
						 (e.Key.KeyPressedName == "XF86Netflix") ||
						 (e.Key.KeyPressedName == "XF86Amazon") ||
						 (e.Key.KeyPressedName == "XF86WWW") ||
						 (e.Key.KeyPressedName == "XF86ChannelGuide") ||
						 (e.Key.KeyPressedName == "XF86Home") ||
					     (e.Key.KeyPressedName == "XF86RaiseChannel") ||
						 (e.Key.KeyPressedName == "XF86LowerChannel") )
				{
					// Menu delete
					EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, ItemIndex);

					OnDestory();
                }
				else if (e.Key.KeyPressedName == "Down")
                {
					// Down closes the menu exactly like the exit-type keys above: it reports focus
					// Out, then tears down.
					EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, ItemIndex);

					OnDestory();
                }
				else if (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
                {
					CommLogger.Error("Not process!!");
					return true;
                }
			}
			return false;
		}

		private void CreateBackground()
        {
			background = new UIPlate();
			background.ThemeBackgroundPlaneColorChip = "CC_BG4100";
			rootLayout.Add(background);
		}

		private void CreateTextTileParent()
        {
			textTileParent = new Layout(LayoutTypes.LinearLayout);
			// A 2-unit inset on every side keeps the text tile inside the background plate.
			textTileParent.LayoutParam.Padding.Left = 2;
			textTileParent.LayoutParam.Padding.Right = 2;
			textTileParent.LayoutParam.Padding.Top = 2;
			textTileParent.LayoutParam.Padding.Bottom = 2;
			rootLayout.Add(textTileParent);
		}

		private void CreateTextTile()
        {
			textTile = new TextTileSingleLine("C_TextTileSingleLine_01", true);
			// The label comes from the UID_REMOVE resource in the current culture. Popup uses the
			// same string for its title and its first button.
			textTile.MainText = VirtualRemoteTextResources.Resources.ResourceManager.GetString("UID_REMOVE", VirtualRemoteTextResources.Resources.Culture);
			TextBox mainText = textTile.GetElement("MainText") as TextBox;

			if (mainText != null)
			{
				mainText.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center;
			}
			textTile.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillParentUnitSize;
			textTile.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillParentUnitSize;
			textTileParent.Add(textTile);
			// The label is spoken as soon as the tile is created.
			TTSHelper.Instance.PlayVoiceGuide(textTile.MainText);
		}

		public override void UpdateLayout()
        {
			// Layout is skipped until the component has a positive size. After that, rootLayout
			// takes the component's size, truncated to int.
			if( Size2D.Width <= 0 || Size2D.Height <= 0)
            {
				return;
            }
			rootLayout.Size2D = new Size2D((int)SizeWidth, (int)SizeHeight);
			rootLayout.UpdateLayout();
		}

		/// <summary>
		/// The key handler is detached before rootLayout is destroyed. Children are destroyed
		/// before their parents: text tile, text tile parent, background, then root.
		/// </summary>
		public void OnDestory()
        {
			CommLogger.Error("Destory Menu");
			rootLayout.KeyEvent -= OnKeyEventHandler;
			DestroyUtility.DestroyView( ref textTile);
			DestroyUtility.DestroyView(ref textTileParent);
			DestroyUtility.DestroyView(ref background);
			DestroyUtility.DestroyView(ref rootLayout);
			EventMgr.Instance.DestoryTileButtonEvent -= OnDestoryMenuEvent;
			CommLogger.Error("Destory Menu");
		}

		/// <summary>
		/// The int value is applied to rootLayout as a float, so only whole values reach it. For
		/// example, 1 becomes 1.0f (fully opaque) and 0 becomes 0.0f (fully transparent).
		/// </summary>
		public int Opacity
		{
			set
			{
				opacity = value;
				rootLayout.Opacity = (float)opacity;
			}
			get
			{
				return opacity;
			}
		}
	}
}
