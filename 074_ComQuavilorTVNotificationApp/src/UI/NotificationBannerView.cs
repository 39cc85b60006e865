/*
 * Builds and drives a TV notification banner: a horizontal layout holds a background image and a
 * column with the notification's BannerGUI content, and a "view all" area is added to that column
 * while two or more notifications are counted. Callers follow the banner's lifecycle through
 * PopupEvent. Appear plays a scale and opacity animation, or starts a timer when animation is
 * unsupported, and then raises PopupShow. Disappear raises PopupHiddenStarted, and its animation's
 * end raises PopupHiddenFinished. RequestHide moves a video off-screen and raises HideReady after
 * a short timer, while content button clicks and focus become ButtonPressed events and voice
 * guidance.
 */
using System;
using Com.Quavilor.TV.NotificationApp.Models;
using Com.Quavilor.TV.NotificationApp.Voice;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    /* Create NotificationBannerView UI for showing on Banner
     * Configurate each content's layout resize policy and create banner button by notification info content
     * Set Button click, focus events to banner button if buttons are included
     * handling changed Video's rotation by window Screen rotation
    */
    class NotificationBannerView : Component
    {
        /// <summary>
        /// Outer container; after it fits its children, UpdateLayout copies its size to this
        /// component's own UnitSize.
        /// </summary>
        private readonly Layout bannerViewLayout;
        private readonly ImageBox bgImage;
        private readonly Layout contentLayout;
        /// <summary>
        /// Holds the notification icon and content; the icon is removed in Disappear and the
        /// content is nulled in Dispose, so both may be null later.
        /// </summary>
        private readonly BannerGUI notificationBannerGUI;
        /// <summary>
        /// These four view-all members are created together in CreateOrUpdateViewAllButton when the
        /// count is 2 or more, and they stay null otherwise.
        /// </summary>
        private Layout viewAllAreaLayout;
        private DividerView dividerView;
        private Layout viewAllButtonLyt;
        private ButtonBasicText viewAllButton;
        /// <summary>
        /// Used instead of the appear animation when animation is unsupported; OnShowTimer disposes
        /// it once PopupShow has been raised.
        /// </summary>
        private Timer showTimer;
        /// <summary>
        /// Lets the first focus on a content button pass without a voice guide when the
        /// notification center exists.
        /// </summary>
        internal bool isFirstEntered = true;
        private NotificationInfo notification;
        private FluxAnimation appearAni;
        private FluxAnimation disappearAni;

        /// <summary>
        /// The last count given to CreateOrUpdateViewAllButton, read again for the view-all voice
        /// guide.
        /// </summary>
        private int viewAllButtonCount = 0;
        /// <summary>
        /// Created once by RequestHide; it fires after waitTimeforVideoSync (100) ms and stops
        /// after one tick.
        /// </summary>
        private Timer videoHideTimer;
        private readonly uint waitTimeforVideoSync = 100;
        /// <summary>
        /// Fixed in the constructor; it selects the narrower view-all sizes (divider 45 instead of
        /// 65, button 44 instead of 64).
        /// </summary>
        private readonly bool isImageOnly = false;

        /// <summary>
        /// For ButtonPressed the data is the content button index, and for the other event types it
        /// is null.
        /// </summary>
        public event EventHandler<PopupEventArgs> PopupEvent;
        public event Action ViewAllButtonClick;
        public event Action HideReady;

        /* Show or Hide view all button (BannerAction.ViewAll) */
        internal bool HasViewAllButton
        {
            get
            {
                // True only when the button exists and is visible; Disappear can null the button
                // while the count still says two or more.
                return this.viewAllButton != null && this.viewAllButton.Visibility;
            }
        }
        // notfication content
        public BannerContent contents => notificationBannerGUI.content;

        // when change notfication, then update the notification info content or icon
        public NotificationInfo Notification
        {
            get
            {
                return this.notification;
            }
            set
            {
                // A null value is only logged and the current notification is kept, so the
                // assignment in Dispose changes no state.
                if (value == null)
                {
                    NotiLogger.Info("notification is null");
                    return;
                }

                this.notification = value;

                // The icon is reassigned only when the path differs, and it is skipped when
                // Disappear has already removed it.
                if (notificationBannerGUI.icon != null && notificationBannerGUI.icon.ResourceUrl != this.notification.IconPath)
                {
                    notificationBannerGUI.icon.ResourceUrl = this.notification.IconPath;
                }
                // Update reports whether the content changed size, and the whole banner is laid
                // out again only in that case.
                notificationBannerGUI.content.Update(this.notification, out bool isLayoutUpdateRequired);
                if (isLayoutUpdateRequired)
                {
                    UpdateLayout();
                }
            }
        }

        // whether the disappear animation is playing
        public bool IsDisappearAniPlaying
        {
            get
            {
                // False when no disappear animation has been built yet.
                return disappearAni?.State == Animation.States.Playing;
            }
        }

        // set three container layouts(banner view, background, banner content)
        // set banner button's click and focus events
        public NotificationBannerView(NotificationInfo notification)
        {
            this.notification = notification;
            this.isImageOnly = notification.BannerType == Models.BannerViewType.ImageOnly;

            // Banner View Layout (FlexLinear : horizontal)
            bannerViewLayout = new Layout(LayoutTypes.FlexLinear)
            {
                LayoutParam =
                {
                    WidthResizePolicy = ResizePolicyTypes.FitToChildren,
                    HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                    ItemGap = 0
                }
            };
            // Child order sets the horizontal order: the background image is added first, then the
            // content column.
            Add(bannerViewLayout);

            // Banner background image
            bgImage = new ImageBox()
            {
                SynchronousLoading = true,
                ResourceUrl = Resource.BannerBG
            };
            bannerViewLayout.Add(bgImage);

            // Banner Content Layout(Flex Column)
            contentLayout = new Layout(LayoutTypes.FlexColumn)
            {
                LayoutParam =
                {
                    WidthResizePolicy = ResizePolicyTypes.FitToChildren,
                    HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                    Padding = { Bottom = 2 },
                    ItemGap = 0
                }
            };
            bannerViewLayout.Add(contentLayout);

            // Banner Content Image  
            notificationBannerGUI = new BannerGUI(notification);
            // Content button events are forwarded through PopupEvent and voice guidance; Dispose
            // removes both handlers.
            notificationBannerGUI.content.ButtonClick += OnBannerButtonClicked;
            notificationBannerGUI.content.ButtonFocused += OnBannerButtonFocused;
            contentLayout.Add(notificationBannerGUI);

            // if screen rotation was changed, then update the Video position
            RotateManager.Current.ScreenRotate += OnWindowRotated;

            // set Touch, Tap Event
            InputEnabler["Touch"] = true;
            // Touch and Tap input are enabled on the banner itself.
            InputEnabler["Tap"] = true;
        }

        /* Crearte ViewAllButton
         * 1. Create a new ViewAllButton when Multi notification is delivered
         * 2. set unit size and call back set functions(KeyEvent, FocusGained)
         * 3. add viewAllButton to viewAllButtonLyt
         * 4. Update count : The notification count stacked in UI QUEUE
         * 5. If only one notification exists, remove ViewAll button
         */
        public void CreateOrUpdateViewAllButton(int count)
        {
            NotiLogger.Info($"count : {count.ToString()}");
            // The count is stored before branching, so the voice guide reads the newest count.
            this.viewAllButtonCount = count;
            // if count is 1, remove ViewAll Button
            if (count < 2)
            {
                if (this.viewAllButton != null)
                {
                    // If the view-all button holds focus, focus moves to the last content button
                    // before the view-all button is disposed, when content buttons exist.
                    if (viewAllButton.HasFocus())
                    {
                        if (notificationBannerGUI.content.Buttons != null && notificationBannerGUI.content.Buttons.Length > 0)
                        {
                            FocusManager.Instance.SetCurrentFocusView(notificationBannerGUI.content.Buttons[notificationBannerGUI.content.Buttons.Length - 1]);
                        }
                    }

                    this.viewAllButton.FocusGained -= this.OnViewAllButtonFocusGained;
                    this.viewAllButton.UnparentAndDispose();
                    this.viewAllButtonLyt?.UnparentAndDispose();
                    this.viewAllAreaLayout?.UnparentAndDispose();
                    this.viewAllButton = null;

                    // dividerView is created in the same branch as viewAllButton, so it is set
                    // whenever this block runs.
                    this.dividerView.Dispose();
                    this.dividerView = null;
                }
            }
            else if (this.viewAllButton != null)  // update count
            {
                NotiLogger.Info("update count");
                // The button already exists, so only its label changes; for example, a count of 3
                // is formatted into the localized view-all text.
                this.viewAllButton.Text = string.Format(NotificationAppTextResources.Resources.TV_SID_NOTIFICATION_MIX_VIEW_ALL, count);
            }
            else // if count is 2 or over, create ViewAll Button
            {
                // create ViewAll Area Layout, deside width and height resize policy and view all icon on viewAllButton
                this.viewAllAreaLayout = new Layout(LayoutTypes.FlexColumn)
                {
                    Name = "ViewAllButtonArea",
                    UnitSizeHeight = 16,
                    LayoutParam =
                    {
                        WidthResizePolicy = ResizePolicyTypes.FitToParent,
                        HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                        ItemGap = 0,
                        Align = Aligns.BottomCenter,
                        Padding = { Bottom = 2 }
                    }
                };
                contentLayout.Add(this.viewAllAreaLayout);

                // create divider
                dividerView = new DividerView(isImageOnly ? 45 : 65)
                {
                    UnitSizeHeight = 3
                };
                viewAllAreaLayout.Add(dividerView);

                // Create ViewAll Button Layout and add viewAllButtonLay
                this.viewAllButtonLyt = new Layout(LayoutTypes.FlexColumn)
                {
                    UnitSizeHeight = 9,
                    LayoutParam =
                    {
                        WidthResizePolicy = ResizePolicyTypes.FitToChildren,
                        HeightResizePolicy = ResizePolicyTypes.FitToChildren,
                        Align = Aligns.BottomCenter
                    }
                };

                // The button reacts to key events through OnViewAllButtonClicked and speaks its
                // label on focus.
                this.viewAllButton = new ButtonBasicText("C_ButtonBasicText_02", null)
                {
                    UnitSize = new UnitSize(isImageOnly ? 44 : 64, 9),
                };
                this.viewAllButton.KeyEvent += this.OnViewAllButtonClicked;
                this.viewAllButton.FocusGained += this.OnViewAllButtonFocusGained;
                this.viewAllButton.Text = string.Format(NotificationAppTextResources.Resources.TV_SID_NOTIFICATION_MIX_VIEW_ALL, count);
                this.viewAllButton.IconResourceURL = Resource.IconViewAll;
                ImageBox icon = this.viewAllButton.GetElement("Icon") as ImageBox;
                // The icon element is tinted only if the button style provides one as an ImageBox.
                if (icon != null)
                {
                    icon.ThemeColor["OverlayColor"].ColorPreset = "CP_Info1100";
                }

                viewAllButtonLyt.Add(viewAllButton);
                viewAllAreaLayout.Add(viewAllButtonLyt);

                // Lays the banner out again so its size includes the new view-all area.
                UpdateLayout();
            }
        }

        // Update Banner Size and Banner Scene Size
        public override void UpdateLayout()
        {
            // Inner content is laid out first, then the outer layout, so the size copied to this
            // component reflects the new children.
            notificationBannerGUI.UpdateLayout();
            bannerViewLayout.UpdateLayout();
            UnitSize = new UnitSize(bannerViewLayout.UnitSize.Width, bannerViewLayout.UnitSize.Height);

            // contents is null after Dispose has cleared the GUI content.
            if (contents != null)
            {
                contents.UpdateLayout();
            }
        }

        // Banner dispose 
        protected override void Dispose(DisposeTypes type)
        {
            // The view-all button's handlers are removed before disposal, so no event reaches a
            // disposed banner.
            if (this.viewAllButton != null)
            {
                this.viewAllButton.KeyEvent -= this.OnViewAllButtonClicked;
                this.viewAllButton.FocusGained -= this.OnViewAllButtonFocusGained;
                this.viewAllButton.UnparentAndDispose();

                viewAllButton = null;
            }

            Notification = null;
            notificationBannerGUI.content.ButtonClick -= OnBannerButtonClicked;
            notificationBannerGUI.content.ButtonFocused -= OnBannerButtonFocused;
            notificationBannerGUI.content.Dispose();
            // After this, contents returns null; UpdateLayout, RequestHide and OnWindowRotated
            // check for that.
            notificationBannerGUI.content = null;

            notificationBannerGUI.Dispose();

            // A pending showTimer is released first; the animations, video timer and rotation
            // handler are then released and base.Dispose is called in every case.
            if (showTimer != null)
            {
                showTimer.Tick -= OnShowTimer;
                showTimer.Dispose();
                showTimer = null;
            }
            {
                if (appearAni != null)
                {
                    appearAni.ProgressReached -= OnBannerViewAppeared;
                    appearAni.Dispose();
                    appearAni = null;
                }

                if (disappearAni != null)
                {
                    disappearAni.Finished -= OnDisappearAniFinished;
                    disappearAni.Dispose();
                    disappearAni = null;
                }

                if (videoHideTimer != null)
                {
                    videoHideTimer.Tick -= OnVideoHideTimerTick;
                    videoHideTimer.Stop();
                    videoHideTimer.Dispose();
                    videoHideTimer = null;
                }

                // Unhooks from the shared RotateManager so it no longer calls this disposed
                // banner.
                RotateManager.Current.ScreenRotate -= OnWindowRotated;
                base.Dispose(type);
            }

        }

        // if Change notification(Update), Original animation is cleared and stoped
        // and create appear animation and play it
        public void Appear()
        {
            // Without animation, a timer stands in: 10 ms for a new notification, 400 ms
            // otherwise, and an existing timer is reused.
            if (SystemConfig.IsAnimationSupported == false)
            {
                if (showTimer == null)
                {
                    showTimer = new Timer(AppStatus.IsNewNotification ? 10u : 400u);
                    showTimer.Tick += OnShowTimer;
                }
                showTimer.Start();
                return;
            }

            // Each call restarts from half opacity and 90% scale, so a repeated Appear animates
            // again from the same start.
            Opacity = 0.5f;
            Scale = new Size(0.9f, 0.9f, 0.9f);
            // A running disappear animation is stopped so it does not fight the appear animation
            // on the same properties.
            if (disappearAni != null && disappearAni.State == Animation.States.Playing)
            {
                disappearAni.Clear();
                disappearAni.Stop();
            }

            // The animation is built once and replayed on later calls; scale grows over 500 ms
            // with an elastic curve while opacity reaches 1 over 200 ms.
            if (appearAni == null)
            {
                appearAni = new FluxAnimation()
                {
                    DefaultAlphaFunction = Style.GetAlphaFunction(AnimationStyle.Basic)
                };
                appearAni.AnimateTo(this, "Scale", new Size(1f, 1f, 1f), 0, 500, Style.GetAlphaFunction(AnimationStyle.Elastic));
                appearAni.AnimateTo(this, "Opacity", 1f, 0, 200);
                // PopupShow is raised at 0.1 of the progress for a new notification, otherwise at
                // 0.4.
                appearAni.ProgressNotification = AppStatus.IsNewNotification ? 0.1f : 0.4f;
                appearAni.ProgressReached += OnBannerViewAppeared;
            }
            appearAni.Play();
        }

        private void OnBannerViewAppeared(object sender, EventArgs e)
        {
            this.PopupEvent?.Invoke(this, new PopupEventArgs(PopupEventArgs.EventType.PopupShow, null));
        }

        public void RequestHide()
        {
            // For a video notification, the video view is moved to the window's right edge, shrunk
            // to 1x1 and hidden before the hide continues.
            if (Notification?.IsVideoNotification is true && contents?.Video != null)
            {
                if (contents != null && contents?.Video != null) // at TV, video could be destroyed by another app in this intend
                {
                    if (contents.Video.videoView != null)
                    {
                        contents.Video.videoView.Position2D = new Position2D(Window.Instance.WindowSize.Width, 0);
                        contents.Video.videoView.Size2D = new Size2D(1, 1);
                        contents.Video.videoView.Hide();
                    }
                }
            }

            // The timer is created once and restarted on each call; HideReady follows after 100
            // ms.
            if (this.videoHideTimer == null)
            {
                this.videoHideTimer = new Timer(this.waitTimeforVideoSync);
                this.videoHideTimer.Tick += OnVideoHideTimerTick;
            }

            this.videoHideTimer.Start();
        }

        private bool OnVideoHideTimerTick(object source, Timer.TickEventArgs e)
        {
            this.HideReady?.Invoke();
            // Returning false stops the timer, so each Start raises HideReady once.
            return false;
        }

        public void Disappear()
        {
            // Icon only required for appear, disappear animation
            notificationBannerGUI.icon?.UnparentAndDispose();
            notificationBannerGUI.icon = null;

            // if appear aniation is still playing, stop it
            if (appearAni != null && appearAni.State == Animation.States.Playing)
            {
                // if appear animation has not reached its progress notification yet, raise the show event now
                if (appearAni.CurrentProgress < appearAni.ProgressNotification)
                {
                    NotiLogger.Info("animation is still playing. invoke FinishedCallback");
                    this.PopupEvent?.Invoke(this, new PopupEventArgs(PopupEventArgs.EventType.PopupShow, null));
                }

                appearAni.Clear();
                appearAni.Stop();
                // A disappear animation built while the view-all button existed also animates that
                // button, so it is discarded and rebuilt without it.
                if (viewAllButton != null && disappearAni != null)
                {
                    disappearAni.Finished -= OnDisappearAniFinished;
                    disappearAni.Dispose();
                    disappearAni = null;
                }
                viewAllButton?.UnparentAndDispose();
                viewAllButton = null;
            }

            // Built once and reused: opacity falls to 0 over 200 ms and scale falls to 95% over
            // 500 ms, and the view-all button fades too if it exists at build time.
            if (disappearAni == null)
            {
                disappearAni = new FluxAnimation();
                var duration = 200;
                disappearAni.AnimateTo(this, "Opacity", 0f, 0, duration, Style.GetAlphaFunction(AnimationStyle.Basic));
                disappearAni.AnimateTo(this, "Scale", new Size(0.95f, 0.95f, 0.95f), 0, 500, Style.GetAlphaFunction(AnimationStyle.Out));
                disappearAni.Finished += OnDisappearAniFinished;

                if (viewAllButton != null)
                {
                    disappearAni.AnimateTo(viewAllButton, "Opacity", 0f, 0, duration);
                    disappearAni.AnimateTo(viewAllButton, "Scale", new Size(0.99f, 0.99f, 0.99f), 0, duration);
                }
            }

            // Without animation support, a pending show timer is run at once so PopupShow comes
            // first; if the app is hidden, OnShowTimer restarts the timer instead.
            if (SystemConfig.IsAnimationSupported == false)
            {
                if (showTimer != null)
                {
                    this.OnShowTimer(this, null);
                }
            }

            // Focus is cleared before listeners learn that hiding has started.
            FocusManager.Instance.ClearFocus();
            this.PopupEvent?.Invoke(this, new PopupEventArgs(PopupEventArgs.EventType.PopupHiddenStarted, null));

            // It plays even without animation support, because its Finished event is what raises
            // PopupHiddenFinished.
            disappearAni.Play();
        }

        private bool OnShowTimer(object source, Timer.TickEventArgs e)
        {
            // While the app is hidden, the timer is restarted and kept alive by returning true, so
            // PopupShow waits until the app is visible.
            if (AppMain.isHidden)
            {
                NotiLogger.Info("ReStart");
                this.showTimer?.Start();

                return true;
            }

            OnBannerViewAppeared(this, e);
            // After PopupShow the timer is disposed and nulled, so a later Disappear does not
            // raise PopupShow a second time.
            if (showTimer != null)
            {
                showTimer.Tick -= OnShowTimer;
                showTimer.Dispose();
                showTimer = null;
            }

            return false;
        }

        // Banner button focus events
        private void OnBannerButtonFocused(string buttonText)
        {
            // If the flag is still set but no notification center exists, neither branch runs:
            // nothing is spoken and the flag stays set.
            if (isFirstEntered == true && ViewManager.Instance.NotiCenter != null)
            {
                isFirstEntered = false;
                return;
            }
            else if (isFirstEntered == false)
            {
                // The voice guide speaks the button text followed by the localized word for
                // button.
                TtsHelper.Instance.PlayVoiceGuide(buttonText + " " + NotificationAppTextResources.Resources.TV_SID_BUTTON);
            }
        }

        private void OnBannerButtonClicked(int index)
        {
            // The index of the clicked content button is passed as the event data.
            this.PopupEvent?.Invoke(this, new PopupEventArgs(PopupEventArgs.EventType.ButtonPressed, index));
        }

        private bool OnViewAllButtonClicked(object source, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            NotiLogger.Info($"{e.Key.KeyPressedName} {e.Key.State}");
            // The key name is normalized by KeyPressedNameInVerticalDirection before IsPressed
            // checks it; returning true consumes the key.
            e.Key.KeyPressedName = e.Key.KeyPressedNameInVerticalDirection();
            if (e.IsPressed())
            {
                this.ViewAllButtonClick?.Invoke();
                return true;
            }

            return false;
        }

        // Voice guide for button
        private void OnViewAllButtonFocusGained(object sender, EventArgs e)
        {
            // Speaks the view-all label with the stored count, then the localized word for button,
            // only when TTS is on.
            if (SystemConfig.IsTTSON)
            {
                TtsHelper.Instance.PlayVoiceGuide(string.Format(NotificationAppTextResources.Resources.TV_SID_NOTIFICATION_MIX_VIEW_ALL, this.viewAllButtonCount) + "," + NotificationAppTextResources.Resources.TV_SID_BUTTON);
            }
        }

        private void OnDisappearAniFinished(object sender, EventArgs e)
        {
            this.PopupEvent?.Invoke(this, new PopupEventArgs(PopupEventArgs.EventType.PopupHiddenFinished, null));
        }

        private void OnWindowRotated(object sender, RotateManager.RotationChangedEventArgs e)
        {
            // The video's position is recalculated on rotation; both the content and its video may
            // already be gone.
            this.contents?.Video?.UpdateVideoPosition();
        }
    }

    /// <summary>
    /// Carries the banner's lifecycle and button events through PopupEvent.
    /// </summary>
    public class PopupEventArgs : EventArgs
    {
        public enum EventType
        {
            ButtonPressed = 0,
            PopupShow = 1,
            PopupHiddenStarted = 2,
            PopupHiddenFinished = 3
        }

        public readonly EventType type;
        public readonly object data;

        public PopupEventArgs(EventType type, object data)
        {
            this.type = type;
            this.data = data;
        }
    }

    internal static class KeyEventArgsExtension
    {
        public static bool IsPressed(this Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            // True only for a key-down of Return; key-up and other keys return false.
            return e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "Return";
        }
    }
}
