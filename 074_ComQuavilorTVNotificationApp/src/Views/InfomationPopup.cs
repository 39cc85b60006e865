using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Com.Quavilor.TV.NotificationApp.Models;
using Com.Quavilor.TV.NotificationApp.Voice;

namespace Com.Quavilor.TV.NotificationApp.Views
{
    /// <summary>
    /// A class representing Notification Popup.
    /// It shows an information popup screen which is relatively useful than to show up banner.
    /// If it is necessary, use it.
    /// </summary>
    class InfomationPopup : NotificationView
    {
        /// <summary>
        /// Created in OnCreate and released in OnDestroy; until OnCreate runs, GetUIView returns
        /// null.
        /// </summary>
        private PopupBottom popup;
        private PopupViewModel model;
        private Layout centerLayout;
        /// <summary>
        /// True until the first button takes focus, so the spoken guide adds the title and message
        /// only once per showing.
        /// </summary>
        private bool isFirstEntered = true;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="model">The model for creating popup. It contains every information needed for the Notification Popup.</param>
        /// <exception cref="ArgumentNullException">The given PopupViewModel is null.</exception>
        /// <exception cref="ArgumentException">The given PopupViewModel doesn't contains any buttons.</exception>
        public InfomationPopup( PopupViewModel model)
            :base("Information", 60000, false)
        {
            // Rejects a null model or one with no buttons up front, because OnCreate and
            // OnFocusGained need at least one button.
            this.model = model ?? throw new ArgumentNullException("model can't be null");

            if (model.ButtonCount == 0)
            {
                throw new ArgumentException("there must be over 1 button");
            }
        }

        /// <summary>
        /// An overridden function for getting the UI view.
        /// </summary>
        /// <returns>The UI view this instance has. If there is no view object yet, it returns null.</returns>
        public override View GetUIView()
        {
            return popup;
        }

        #region NotificationView Event
        /// <summary>
        /// An overridden function which will be called when the notification is added.
        /// </summary>
        /// <param name="info"></param>
        public override void OnNotificationAdded(NotificationInfo info)
        {
            // do not use this event
        }

        /// <summary>
        /// An overridden function which will be called when the notification is updated.
        /// </summary>
        /// <param name="info"></param>
        public override void OnNotificationUpdated(NotificationInfo info)
        {
            // do not use this event
        }

        /// <summary>
        /// An overridden function which will be called when the notification is deleted.
        /// </summary>
        /// <param name="uniqueID"></param>
        public override void OnNotificationDeleted(int uniqueID)
        {
            // do not use this event
        }

        /// <summary>
        /// An overridden function which will be called when the notification timed out.
        /// </summary>
        public override void OnTimeOut()
        {
            Destroy();
        }
        #endregion
        /// <summary>
        /// an overridden function for processing an ExitKey event
        ///  </summary>
        /// <param name="key">A key to process exit behavior</param>
        public override void OnExitKeyReceived(string key)
        {
            Destroy();
        }

        /// <summary>
        /// An overridden function called on the creation of Notification
        /// It creates a layout and a popup then sets it up based on the given model.
        /// </summary>
        protected override void OnCreate()
        {
            centerLayout = new Layout(LayoutTypes.Relative)
            {
                Name = "centerLayout"
            };

            centerLayout.LayoutParam.Align = Aligns.MiddleCenter;

            // create popup
            popup = new PopupBottom("P_PopupBasicBottom_01")
            {
                UnitSize = new UnitSize(119, 50),
                TitleText = model.Title,
                Focusable = true,
                ButtonCount = model.ButtonCount,
            };

            for (int i = 0; i < model.ButtonCount; ++i)
            {
                popup.SetButtonText(i, model.buttons[i].Text);
                // Button elements are found by name with a 1-based suffix, so index 0 maps to
                // "Button1". OnDestroy must use the same naming to unhook them.
                popup.GetElement("Button" + (i + 1).ToString()).FocusGained += OnButtonFocusGained;
            }

            popup.MessageText = model.Message;
            popup.ButtonEvent += OnButtonClicked;

            centerLayout.Add(popup);
            NotificationApp.Instance.RootView.Add(centerLayout);
            NotificationApp.Instance.RootView.UpdateLayout();
        }

        /// <summary>
        /// An overridden function called on the destruction of Notification
        /// it disconnects all event handlers from UI view and destroy and free up all resources.
        /// </summary>
        /// <param name="hint"></param>
        protected override void OnDestroy(object hint)
        {
            // Reset so the full title and message are spoken again if the popup is shown another
            // time.
            this.isFirstEntered = true;

            if (popup != null)
            {
                for (int i = 0; i < popup.ButtonCount; ++i)
                {
                    popup.GetElement("Button" + (i + 1).ToString()).FocusGained -= OnButtonFocusGained;
                }

                popup.ButtonEvent -= OnButtonClicked;

                popup.UnparentAndDispose();
                popup = null;
            }

            if (centerLayout != null)
            {
                centerLayout.UnparentAndDispose();
                centerLayout = null;
            }

            // Clears the button list and drops the model, so any later use of model, such as a
            // button click or TTS focus, finds it null.
            model.buttons.Clear();
            model = null;
        }

        /// <summary>
        /// An overridden function called on the update of Notification
        /// </summary>
        protected override void OnUpdate() { }

        /// <summary>
        /// An overridden function called on getting the focus
        /// </summary>
        protected override void OnFocusGained()
        {
            NotiLogger.Info("focus gained");
            popup.FocusedButtonIndex = 0; // focus on 1st button
        }

        /// <summary>
        /// An overridden function which handler is registered to UI view for button clicks
        /// </summary>
        /// <param name="sender">The object that sends the event.</param>
        /// <param name="e">An EventArgs that contains event data.</param>
        private void OnButtonClicked(object sender, PopupBase.ButtonEventArgs e)
        {
            if (e.EventType == PopupBase.EventTypes.ButtonClick)
            {
                // GetButton returns null for an index with no button; that case is logged and the
                // popup still closes.
                PopupViewModel.Button button = model.GetButton(e.ButtonIndex);
                if (button == null)
                {
                    NotiLogger.Error($"the given index({ e.ButtonIndex }) is out of range.");
                }
                else
                {
                    button.ClickAction?.Invoke();
                }

                // since the button is clicked, it will be disappeared.
                Destroy();
            }
        }

        private void OnButtonFocusGained(object sender, EventArgs e)
        {
            // Nothing is spoken while TTS is off, and isFirstEntered stays set until speech is on.
            if (SystemConfig.IsTTSON == false)
            {
                return;
            }

            if (sender is ButtonBasicText button) // TTS
            {
                string tts = button.Text + "," + NotificationAppTextResources.Resources.TV_SID_BUTTON;
                if (this.isFirstEntered)
                {
                    // The message is joined to the button text with no separator, for example
                    // "Title,MessageOK," followed by the button word.
                    tts = model.Title + "," + model.Message + tts;
                    isFirstEntered = false;
                }

                TtsHelper.Instance.PlayVoiceGuide(tts);
            }
        }
    }
}
