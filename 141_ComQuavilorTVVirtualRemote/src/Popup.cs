/*
 * Shows a confirmation dialog for removing a channel. It sits on its own top layer and has two
 * buttons: Remove at index 0 and Cancel at index 1. Clicking either button tears the popup down;
 * Remove also deletes the channel through ChannelListMgr and raises the remove event, and both
 * report focus Out for the item. Left and Right only update the tracked focused label for voice
 * guidance and restart the exit timer. Exit-type keys and DestoryTileButtonEvent also tear it
 * down.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using static Com.Quavilor.TV.VirtualRemote.ResourceDef;

namespace Com.Quavilor.TV.VirtualRemote
{
	class Popup
	{
		private int ItemIndex { get; set; }      = 0;
		private ChannelData ItemData { get; set; }  = null;
		private string RemveBtn = null;
		private string CancelBtn = null;
		/// <summary>
		/// Holds the label text of the button treated as focused and is compared to RemveBtn by
		/// string equality. It starts as RemveBtn, matching FocusedButtonIndex 0.
		/// </summary>
		private string CurrentFocus = null;

		private RootLayout popupRootLayout        = null;
		private Layout popupLayout                = null;
		private PopupBottom popupBottom           = null;
		private Layer popupLayer                  = null;

		/// <summary>
		/// itemData is dereferenced at once, so it must not be null. The channel string is built
		/// before OnCreate because the dialog message embeds it.
		/// </summary>
		public Popup(int itemIndex, ChannelData itemData)
		{
			string channel = ChannelNumber.GetChannelNumber(itemData.ChMajor, itemData.ChMinor);
			OnCreate(channel);

			this.ItemIndex = itemIndex;
			this.ItemData = itemData;

			EventMgr.Instance.DestoryTileButtonEvent += OnDestoryTileButtonEvent;
		}

		private void OnDestoryTileButtonEvent()
		{
			OnDestory();
		}

		private void CreatePopupLayer()
		{
			popupLayer = new Layer();
			popupLayer.Name = "popupLayer";
			// The layer is raised to the top so the dialog draws above the existing layers.
			popupLayer.RaiseToTop();
			Window.Instance.AddLayer(popupLayer);
		}

        private void CreatePopupRootLayout()
        {
			popupRootLayout = new RootLayout(popupLayer, LayoutTypes.AbsoluteLayout);
			popupRootLayout.Name = "popupRootLayout";
		}

		private void CreatePopupLayout()
        {
			popupLayout = new Layout(LayoutTypes.LinearLayout);
			popupLayout.Name = "popupLayout";
			// The dialog layout spans the UI area's width and is anchored to the bottom centre.
			popupLayout.LayoutParam.ExpandWidthToUIArea = true;
			popupLayout.LayoutParam.Align = Aligns.BottomCenter;
			popupRootLayout.Add(popupLayout);
			popupLayout.KeyEvent += OnPopupLayoutKeyEvent;
        }

		private bool OnPopupLayoutKeyEvent(object sender, global::Tizen.NUI.BaseComponents.View.KeyEventArgs e)
		{
			if (e.Key.State == global::Tizen.NUI.Key.StateType.Up)
			{
				return false;
			}
			// From Remove, only Right moves to Cancel; from Cancel, only Left moves to Remove. Any
			// other press leaves the value unchanged, but the label is still spoken and the timer
			// restarted. These keys return false, so they are not consumed.
			if (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
            {
				KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
				if(CurrentFocus == RemveBtn)
                {
					if (e.Key.KeyPressedName == "Right") CurrentFocus = CancelBtn;
				}
                else
                {
					if (e.Key.KeyPressedName == "Left") CurrentFocus = RemveBtn;
				}
				TTSHelper.Instance.PlayVoiceGuide(CurrentFocus);
				CommLogger.Error("---------------->>>>> " + CurrentFocus);
				
			}
			else if ((e.Key.KeyPressedName == "XF86Exit") ||
					 (e.Key.KeyPressedName == "XF86Back") ||
					 (e.Key.KeyPressedName == "XF86Netflix") ||
					 (e.Key.KeyPressedName == "XF86Amazon") ||
					 (e.Key.KeyPressedName == "XF86WWW") ||
					 (e.Key.KeyPressedName == "XF86ChannelGuide") ||
					 (e.Key.KeyPressedName == "XF86Home") ||
					 (e.Key.KeyPressedName == "XF86RaiseChannel") ||
					 (e.Key.KeyPressedName == "XF86LowerChannel"))
			{
				// Popup delete
				EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, ItemIndex);

				OnDestory();
				// Exit-type keys are consumed after the popup reports focus Out and tears down.
				return true;
			}
			return false;
		}

		private void OnCreate(string channel)
		{
			CommLogger.Error("Create Popup~~");
			ResourceUtility.IsHighDimension = true;
			CreatePopupLayer();
			CreatePopupRootLayout();
			CreatePopupLayout();

			string popupMsg = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_MIX_SURE_WANT_TO_REMOVE_CHANNEL", VirtualRemoteTextResources.Resources.Culture);
			// Each "{0}" placeholder in the localized message is replaced by the channel string.
			popupMsg = popupMsg.Replace("{0}", channel);

			RemveBtn = VirtualRemoteTextResources.Resources.ResourceManager.GetString("UID_REMOVE", VirtualRemoteTextResources.Resources.Culture);

			popupBottom = new PopupBottom("P_PopupBasicBottom_01");
			popupBottom.Name = "P_PopupBasicBottom_01";
			popupBottom.TitleText = RemveBtn;
			popupBottom.MessageText = popupMsg;
			popupBottom.ButtonCount = 2;

			CancelBtn = VirtualRemoteTextResources.Resources.ResourceManager.GetString("COM_SID_CANCEL", VirtualRemoteTextResources.Resources.Culture);


			popupBottom.SetButtonText(0, RemveBtn);
			popupBottom.SetButtonText(1, CancelBtn);
			popupLayout.Add(popupBottom);
			// Remove starts focused, matching the initial CurrentFocus value.
			popupBottom.FocusedButtonIndex = 0;
			popupBottom.ButtonEvent += OnPopupButtonEvent;
			// The layout update runs once all views are added to the root layout.
			popupRootLayout.UpdateLayout();

			CurrentFocus = RemveBtn;
			// The voice guide reads the message, then the focused button's label.
			TTSHelper.Instance.PlayVoiceGuide(popupMsg + " " + RemveBtn);
		}

		private void OnDestoryPopupEvent()
        {
			OnDestory();
        }

		/// <summary>
		/// Only ButtonClicked events from a PopupBase sender are handled. The views are destroyed
		/// first, but ItemData and ItemIndex stay in fields, so the removal and the focus Out
		/// report still use them.
		/// </summary>
		private void OnPopupButtonEvent(object sender, PopupBase.ButtonEventArgs e)
		{
			PopupBase popupView = sender as PopupBase;
			if (popupView != null)
			{
				if (e.EventType == PopupBase.EventTypes.ButtonClicked)
				{
					// Menu & Popup delete
					CommLogger.Error(string.Format("Popup Button {0} Clicked!!", e.ButtonIndex));
					OnDestory();
					if (e.ButtonIndex == 0)
                    {
						// Remove Most Channel
						ChannelListMgr.OnRmvMostChannel(ItemData.ChMajor, ItemData.ChMinor);
						EventMgr.Instance.OnRemoveMostChannelEventHandler(ItemIndex);
					}
					else if (e.ButtonIndex == 1)
					{
						CommLogger.Debug("Cancel Remove!!");
						// Do Nothing, Just close popup
					}
					EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, ItemIndex);
				}
			}
		}

		public void OnDestory()
		{
			CommLogger.Error("Destory popup");
			// Event handlers are detached before their views are destroyed, and views are
			// destroyed child first.
			popupBottom.ButtonEvent -= OnPopupButtonEvent;
			popupLayout.KeyEvent -= OnPopupLayoutKeyEvent;
			DestroyUtility.DestroyView(ref popupBottom);
			DestroyUtility.DestroyView(ref popupLayout);
			DestroyUtility.DestroyView(ref popupRootLayout);

			// The null check keeps a second call from touching the layer: it is removed from the
			// window, disposed, then cleared.
			if (popupLayer != null)
			{
				Window.Instance.RemoveLayer(popupLayer);
				popupLayer.Dispose();
				popupLayer = null;
			}
			EventMgr.Instance.DestoryTileButtonEvent -= OnDestoryTileButtonEvent;
			CommLogger.Error("Destory popup");
		}

	}
}
