/*
 * Shows a confirmation dialog for removing a channel and acts on the user's answer. The dialog
 * lives on its own top-raised window layer. A root layout and a centered linear layout on that
 * layer hold a two-button PopupBottom (Remove and Cancel), whose message names the channel. Left
 * and Right keep CurrentFocus in step for the voice guide. A button click closes the dialog and,
 * for Remove, deletes the channel through ChannelListMgr. Both the exit keys and
 * DestoryTileButtonEvent tear the dialog down, and every path reports focus out for the item.
 */
using System;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class Popup
    {
        /// <summary>
        /// The localized button labels. CurrentFocus always holds one of them, and the key handler
        /// compares it to these labels by string equality.
        /// </summary>
        private string RemveBtn = null;
        private string CancelBtn = null;
        private RootLayout popupRootLayout = null;
        private Layout popupLayout = null;
        private PopupBottom popupBottom = null;
        private Layer popupLayer = null;
        private int ItemIndex { get; set; } = 0;
        private ChannelData ItemData { get; set; } = null;
        private string CurrentFocus = null;
        public Popup(int itemIndex, ChannelData itemData)
        {
            // itemData is dereferenced here, so it must not be null. The index and data are stored
            // after creation because they are only read later, by key and button events.
            string ChannelNumber_fordownload = ChannelNumber.GetChannelNumber(itemData.ChMajor, itemData.ChMinor);
            OnCreate(ChannelNumber_fordownload);

            this.ItemIndex = itemIndex;
            this.ItemData = itemData;

            EventMgr.Instance.DestoryTileButtonEvent += OnDestoryTileButtonEvent;
        }

        void OnDestoryTileButtonEvent()
        {
            OnDestory();
        }

        void CreatePopupLayer()
        {

            // The layer is raised to the top so the popup is drawn above the existing views.
            popupLayer = new Tizen.NUI.Layer
            {
                Name = "popupLayer"
            };
            popupLayer.RaiseToTop();
            Tizen.NUI.Window.Instance.AddLayer(popupLayer);
        }

        void CreatePopupRootLayout()
        {
            // Building the root layout on popupLayer keeps all popup content on that separate
            // layer, which OnDestory can remove in one step.
            popupRootLayout = new RootLayout(popupLayer, LayoutTypes.LayoutAbsolute)
            {
                Name = "popupRootLayout"
            };
        }

        void CreatePopupLayout()
        {
            popupLayout = new Layout(LayoutTypes.LayoutLinear)
            {
                Name = "popupLayout"
            };
            // The layout spans the UI area's width with its content centered horizontally. Key
            // events for the popup are handled on this layout.
            popupLayout.LayoutParam.ExpandWidthToUIArea = true;
            popupLayout.LayoutParam.Align = Aligns.HCenter;

            popupRootLayout.Add(popupLayout);
            popupLayout.KeyEvent += OnPopupLayoutKeyEvent;
        }

        /// <summary>
        /// Key-up is ignored. Left and Right restart the exit timer. Right moves CurrentFocus from
        /// Remove to Cancel, and Left moves it from Cancel back to Remove. Any other combination
        /// leaves it unchanged, and the voice guide still reads the current label. These keys
        /// return false, so they are not marked consumed. The exit keys close the popup and return
        /// true.
        /// </summary>
        bool OnPopupLayoutKeyEvent(object sender, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Up)
            {
                return false;
            }

            switch (e.Key.KeyPressedName)
            {
                case "Left":
                case "Right":
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                    if (this.CurrentFocus == RemveBtn) {
                        if (e.Key.KeyPressedName == "Right") CurrentFocus = CancelBtn; 
                    } else {
                        if (e.Key.KeyPressedName == "Left") CurrentFocus = RemveBtn;
                    }
                    TTSHelper.Instance.PlayVoiceGuide(CurrentFocus);
                    CommLogger.Error("---------------->>>>> " + CurrentFocus);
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
                    if (TVProductCheck.IsAOTModel() && e.Key.KeyPressedName == ResourceDef.AndroidMenu)
                    {
                        KeyMap.Instance.SendKey(ResourceDef.AndroidMenu, false);
                    }
                    EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, this.ItemIndex);
                    OnDestory();
                    return true;
            }
            return false;
        }

        void OnCreate(string channel)
        {
            CommLogger.Error("Create Popup~~");
            // The dimension flag is set before any popup view is created. The layer, root layout
            // and layout must then be made in that order, because each one is built on the
            // previous one.
            ResourceUtility.IsHighDimension = true;

            CreatePopupLayer();
            CreatePopupRootLayout();
            CreatePopupLayout();

            var message = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_MIX_SURE_WANT_TO_REMOVE_CHANNEL", VirtualRemoteTextResources.Resources.Culture);
            // Every "{0}" in the localized message is replaced with the channel number computed in
            // the constructor.
            message = message.Replace("{0}", channel);
            this.RemveBtn = VirtualRemoteTextResources.Resources.ResourceManager.GetString("UID_REMOVE", VirtualRemoteTextResources.Resources.Culture);
            popupBottom = new PopupBottom("P_PopupBasicBottom_01")
            {
                Name = "P_PopupBasicBottom_01",
                TitleText = RemveBtn,
                MessageText = message,
                ButtonCount = 2

            };

            this.CancelBtn = VirtualRemoteTextResources.Resources.ResourceManager.GetString("COM_SID_CANCEL", VirtualRemoteTextResources.Resources.Culture);

            // Index 0 is Remove and index 1 is Cancel. These must match the cases in
            // OnPopupButtonEvent.
            popupBottom.SetButtonText(0, RemveBtn);
            popupBottom.SetButtonText(1,  CancelBtn);
            popupLayout.Add(popupBottom);
            // Initial focus is on Remove, which matches CurrentFocus set below. The voice guide
            // reads the message followed by the Remove label.
            popupBottom.FocusedButtonIndex = 0;
            popupBottom.ButtonEvent += OnPopupButtonEvent;

            popupRootLayout.UpdateLayout();

            this.CurrentFocus = RemveBtn;
            TTSHelper.Instance.PlayVoiceGuide(message + " " + RemveBtn);
        }

        void OnDestoryPopupEvent()
        {
            OnDestory();
        }

        /// <summary>
        /// Only ButtonClicked events from a PopupBase sender act. The popup is destroyed first, and
        /// ItemData and ItemIndex are still read afterwards because they are plain fields, not
        /// views. Button 0 removes the channel by its major and minor numbers and announces the
        /// removed index. Button 1 only logs. Both then report focus out for the item.
        /// </summary>
        void OnPopupButtonEvent(object sender, PopupBase.ButtonEventArgs e)
        {
            PopupBase pop = sender as PopupBase;
            if (pop != null)
            {
                if (e.EventType == PopupBase.EventTypes.ButtonClicked)
                {
                    CommLogger.Error($"Popup Button {e.ButtonIndex} Clicked!!");
                    OnDestory();

                    switch (e.ButtonIndex)
                    {
                        case 0:
                            ChannelListMgr.OnRmvMostChannel(ItemData.ChMajor, ItemData.ChMinor);
                            EventMgr.Instance.OnRemoveMostChannelEventHandler(this.ItemIndex);
                            break;

                        case 1:
                            CommLogger.Debug("Cancel Remove!!");
                            break;
                    }
                    EventMgr.Instance.OnFocusMenuEventHandler(EventMgr.FocusState.Out, this.ItemIndex);
                }
            }
        }

        public void OnDestory()
        {
            CommLogger.Error("Destory popup");
            // The handlers are detached before their views are destroyed. The layer is removed
            // from the window, disposed and cleared only if it still exists. Dropping the
            // DestoryTileButtonEvent subscription stops a later broadcast from calling this again.
            popupBottom.ButtonEvent -= OnPopupButtonEvent;
            popupLayout.KeyEvent -= OnPopupLayoutKeyEvent;
            DestroyUtility.DestroyView<PopupBottom>(ref popupBottom);
            DestroyUtility.DestroyView<Layout>(ref popupLayout);
            DestroyUtility.DestroyView<RootLayout>(ref popupRootLayout);
            if (popupLayer != null)
            {
                Tizen.NUI.Window.Instance.RemoveLayer(popupLayer);
                popupLayer.Dispose();
                popupLayer = null;
            }

            EventMgr.Instance.DestoryTileButtonEvent -= OnDestoryTileButtonEvent;
            CommLogger.Error("Destory popup");

        }
    }
}
