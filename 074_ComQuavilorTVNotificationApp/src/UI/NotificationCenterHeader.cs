/*
 * Builds the notification centre's header: a background image, then a horizontal row holding a
 * title area and an icon area. The title area holds a count badge and the title text, and the icon
 * area holds the delete-all and settings buttons. The owner sets NotificationCount, which updates
 * the badge and shows or hides the badge and the delete-all button together, moving focus off
 * delete-all when it disappears. Activating a button, through its Execute event or a key press
 * handled in OnIconClicked, is matched by component ID and raised as DeleteIconClick or
 * SettingIconClick. Focusing either button speaks its label through TTS when the system setting is
 * on.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Com.Quavilor.TV.NotificationApp.Voice;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    internal class NotificationCenterHeader:Layout
    {
        private Layout mainLayout;
        private ImageBox bgImage;
        private CountBadge badge;
        private TextBox titleText;
        private Layout titleArea;
        private Layout iconArea;

        public ButtonBasicIcon deleteAllIcon;
        public ButtonBasicIcon settingIcon;

        /// <summary>
        /// Both events take no arguments, may be raised from either the Execute path or the key
        /// path, and are cleared in Dispose.
        /// </summary>
        public event Action DeleteIconClick;
        public event Action SettingIconClick;

        public NotificationCenterHeader():base(LayoutTypes.LayoutLinear)
        {
            this.Name = "NotificationCenterHeader";

            bgImage = new ImageBox(Resource.NotiCenterHeaderBG);
            this.Add(bgImage);

            mainLayout = new Layout(LayoutTypes.LayoutHorizontal)
            {
                Name = "mainLayout",
            };
            mainLayout.LayoutParam.ItemGap = 0;

            this.Add(mainLayout);

            titleArea = new Layout(LayoutTypes.LayoutHorizontal)
            {
                Name = "titleArea",
                MinimumUnitSize = new UnitSize(5, 5),
            };
            titleArea.LayoutParam.Rearrange = RearrangeRules.Rearrange;
            titleArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            titleArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentMinIgnored;
            titleArea.LayoutParam.ItemGap = 2;
            titleArea.LayoutParam.Align = Aligns.VerticalCenter;
            titleArea.LayoutParam.Padding.Left = 5;
            mainLayout.Add(titleArea);

            iconArea = new Layout(LayoutTypes.LayoutHorizontal)
            {
                Name = "iconArea",
                MinimumUnitSize = new UnitSize(14, 5),
            };
            iconArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToChildren;
            iconArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentMinIgnored;
            iconArea.LayoutParam.ItemGap = 2;
            iconArea.LayoutParam.Align = Aligns.CenterRight;
            iconArea.LayoutParam.Rearrange = RearrangeRules.Rearrange;
            iconArea.LayoutParam.Padding.Right = 5;
            mainLayout.Add(iconArea);

            // The badge is created before the title, so it comes first in titleArea. It starts
            // hidden, so the first nonzero NotificationCount triggers its show animation.
            CreateBadge();
            CreateTitle();
            badge.Hide();

            CreateIcons();
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Children are disposed before the layouts that hold them. Execute handlers are
            // detached before their buttons are disposed, and the events are cleared last so this
            // header no longer references its subscribers.
            bgImage.UnparentAndDispose();
            bgImage = null;

            badge.UnparentAndDispose();
            badge = null;

            titleText.UnparentAndDispose();
            titleText = null;

            deleteAllIcon.Execute -= OnIconButtonExecute;
            deleteAllIcon?.UnparentAndDispose();
            deleteAllIcon = null;

            settingIcon.Execute -= OnIconButtonExecute;
            settingIcon?.UnparentAndDispose();
            settingIcon = null;

            iconArea.UnparentAndDispose();
            iconArea = null;

            titleArea.UnparentAndDispose();
            titleArea = null;

            mainLayout.UnparentAndDispose();
            mainLayout = null;

            DeleteIconClick = null;
            SettingIconClick = null;

            base.Dispose(type);
        }

        public int NotificationCount
        {
            get
            {
                if(badge==null)
                {
                    return 0;
                }
                return badge.Count;
            }

            // Example: with the badge hidden, setting 3 stores the count, shows delete-all and
            // animates the badge in. Setting 5 next only changes the count, because the badge is
            // already visible. Setting 0 animates the badge out and hides delete-all.
            set
            {
                if(badge==null)
                {
                    // The badge is set to null only in Dispose, so this rebuilds it in that case.
                    CreateBadge();
                }
                badge.Count = value;

                if (value == 0)
                {
                    badge.HideWithAni();

                    // Focus is handed to the settings button before delete-all is hidden, so focus
                    // does not stay on a hidden button.
                    if (deleteAllIcon.HasFocus())
                    {
                        FocusManager.Instance.SetCurrentFocusView(settingIcon);
                    }
                    deleteAllIcon.Hide();

                    // The row is reflowed after the visibility change so the remaining items are
                    // laid out again.
                    this.UpdateLayout();
                }
                else if (!badge.Visibility)
                {
                    deleteAllIcon.Show();
                    badge.ShowWithAni();
                    this.UpdateLayout();
                }
            }
        }


        private void CreateBadge()
        {
            badge = new CountBadge();
            // The badge is 7 by 7 units, the same size as the icon buttons.
            badge.UnitSize = new UnitSize(7, 7);
            badge.UpdateLayout();

            titleArea.Add(badge);
        }

        private void CreateTitle()
        {
            if (titleText == null)
            {
                titleText = new TextBox("C_TextBoxSingleLine_01")
                {
                    Name = "NotiCenterTitle",
                    Text = NotificationAppTextResources.Resources.COM_SID_VOICE_NOTIFICATION,
                    UnitSize = new UnitSize(0, 7),
                    PointSize = Constant.T36,
                    ThemeTextColorPreset = "CP_Info1100",
                    TextWeight = "QuavilorOneUI_600",
                    VerticalAlign = VerticalAlignment.Center,
                };
                // With zero unit width and weight 1, the title takes whatever width is left in
                // titleArea after the badge.
                titleText.LayoutParam.Weight = 1;
                titleText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;


                titleArea.Add(titleText);
            }
        }

        /// <summary>
        /// Builds one 7 by 7 icon button wired to three handlers: keyEvent for key presses,
        /// OnIconButtonExecute for activation and OnVoiceGuide for focus. A tooltip is attached
        /// only when a label is given, with its arrow position mirrored for right-to-left layouts.
        /// </summary>
        private ButtonBasicIcon CreteButtonBasicIcon(string resource, EventHandlerWithReturnType<object, View.KeyEventArgs, bool> keyEvent,string toolTipLabel = null)
        {
            var button = new ButtonBasicIcon("C_ButtonBasicIcon_01")
            {
                UnitSize = new UnitSize(7, 7),
                Focusable = true,
                IconResourceURL = resource,
            };
            button.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseNaturalSize;
            button.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
            button.KeyEvent += keyEvent;
            button.Execute += OnIconButtonExecute;
            button.FocusGained += OnVoiceGuide;

            if (toolTipLabel!= null)
            {
                var toolTip = new Tooltip("C_TooltipSingleLine_01", toolTipLabel);

                button.AttachTooltip(toolTip, SystemProperty.Instance.UIDirection == UIDirection.RightToLeft ? Tooltip.ArrowImagePosition.LeftBottom : Tooltip.ArrowImagePosition.RightBottom);
            }
            button.UpdateLayout();

            return button;
        }

        private void OnIconButtonExecute(object source, Component.ExecuteEventArgs e)
        {
            NotiLogger.Error("OnIconButtonExecute!");
            // Buttons are told apart by ID. A source that is not a ButtonBasicIcon, or that
            // matches neither ID, raises nothing.
            if (source is ButtonBasicIcon button)
            {
                if (button.ID == settingIcon.ID)
                {
                    NotiLogger.Error("setting execute!");

                    SettingIconClick?.Invoke();
                }
                else if (button.ID == deleteAllIcon.ID)
                {
                    NotiLogger.Error("delete all execute!");
                    DeleteIconClick?.Invoke();
                }
            }
        }

        private void OnVoiceGuide(object sender, EventArgs e)
        {
            // Nothing is spoken while TTS is off. Otherwise the button's label and the button role
            // text are joined with a comma.
            if (!SystemConfig.IsTTSON)
            {
                return;
            }
            if (sender.Equals(settingIcon))
            {
                TtsHelper.Instance.PlayVoiceGuide(NotificationAppTextResources.Resources.COM_SID_SETTINGS+ ","+ NotificationAppTextResources.Resources.TV_SID_BUTTON);
            }
            else if (sender.Equals(deleteAllIcon))
            {
                TtsHelper.Instance.PlayVoiceGuide(NotificationAppTextResources.Resources.COM_SID_DELETE_ALL + "," + NotificationAppTextResources.Resources.TV_SID_BUTTON);
            }
        }
        private void CreateIcons()
        {
            settingIcon = CreteButtonBasicIcon(Resource.IconSetting, OnIconClicked, NotificationAppTextResources.Resources.COM_SID_SETTINGS);
            deleteAllIcon = CreteButtonBasicIcon(Resource.IconDeleteAll, OnIconClicked, NotificationAppTextResources.Resources.COM_SID_DELETE_ALL);

            // Delete-all is added before settings, so it comes first in the icon row.
            iconArea.Add(deleteAllIcon);
            iconArea.Add(settingIcon);

            iconArea.UpdateLayout();

            // When unsupported, the settings button is still created and wired to its handlers but
            // is only hidden.
            if (!NotificationApp.Instance.SupportSettingIcon)
            {
                settingIcon.Hide();
            }
        }

        private bool OnIconClicked(object source, View.KeyEventArgs e)
        {
            // Only the press acts, not the release, so one key stroke raises an event once from
            // this handler.
            if(e.IsPressed()&&source is ButtonBasicIcon button)
            {
                if(button.ID == settingIcon.ID)
                {
                    SettingIconClick?.Invoke();
                }
                else if (button.ID == deleteAllIcon.ID)
                {
                    DeleteIconClick?.Invoke();
                }
            }
            // Returning false leaves the key event unconsumed, so other handlers still receive it.
            return false;
        }
    }
}
