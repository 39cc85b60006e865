/*
 * Shows one message box at a time as a bottom popup on its own window layer, and builds its
 * buttons from the message box's button list. Show calls CreatePopup, which builds the layer, root
 * layout, popup and custom area only when each is missing. Show then makes the popup visible,
 * raises its layer, moves focus to it and speaks its text. A button selection, Back or Exit, a
 * background touch or a rotation of a non-nudge box each end in Hide plus a visibility
 * notification of false. Hide and Dispose both run DestroyPopup, which unhooks events and disposes
 * popup, layout and layer, so the next Show rebuilds them.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using FLUX = Tizen.TV.FLUX;
    using CoBA = Tizen.TV.Service.CoBA;
    using NUI = Tizen.NUI;
    using UIConfig = Tizen.TV.UIFW.UIConfig;
    using ViewPlugin = Tizen.TV.Service.ViewPlugin;

    internal class MessageBoxView
    {
        /// <summary>
        /// Created on the first read of Instance, but the constructor is public, so other instances
        /// can still be made directly.
        /// </summary>
        private static MessageBoxView instance;
        public static MessageBoxView Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MessageBoxView();
                }
                return instance;
            }
        }

        public event WidgetManager.WidgetVisibleChangeHandler VisibleChangeHandler = null;

        /// <summary>
        /// Holds one handler per button, in the same order as the buttons, so a popup button index
        /// selects its handler; SetButton refills it.
        /// </summary>
        private List<CoBA.BPI.MessageBox.Button.ButtonSelectHandler> selectHandler
            = new List<CoBA.BPI.MessageBox.Button.ButtonSelectHandler>();

        private NUI.Layer       layer = null;
        private FLUX.Component.RootLayout popupLayout = null;
        private FLUX.Component.PopupBase  popup = null;

        private CustomPopup     customPopup = null;
        private CoBA.BPI.MessageBox.MsgType currentType = CoBA.BPI.MessageBox.MsgType.DEFAULT;

        /// <summary>
        /// Stays -1 until a button is selected whose index has a stored handler; Hide does not
        /// reset it.
        /// </summary>
        internal int SelectedButtonIndex = -1;
        /// <summary>
        /// Set by Show once the popup is built; Hide does not reset it.
        /// </summary>
        internal int CurrentMsgBoxID = -1;

        /*---------------------------------------------------------------------*/
        public MessageBoxView()
        {
        }

        public bool IsWaitToastPopup { get; set; } = false;

        public void Show(CoBA.BPI.MessageBox msgBox)
        {
            // Stored before anything else because Hide and OnAngleChanged branch on the type of
            // the box being shown.
            currentType = msgBox.Type();
            CoBA.Common.FSLogger.DebugC("start: %d1, type=%s1",
                msgBox.ID, CoBA.Common.FSLogger.GetEnumName(currentType));
            if (currentType == CoBA.BPI.MessageBox.MsgType.ACCOUNT_NUDGE)
            {
                // This is a shared default for all popups, so Hide sets it back to 0.75 when a
                // nudge box closes.
                FLUX.Component.PopupDefaultValues.NormalPortraitScale = 1;
            }
            CreatePopup(msgBox);
            CurrentMsgBoxID = msgBox.ID;
            // CreatePopup adds the popup in a hidden state, so it first appears here.
            popup.Show();
            layer.RaiseToTop();
            popup.UpdateLayout();

            VisibleChangeHandler?.Invoke(true, msgBox.GetDimType());
            NUI.FocusManager.Instance.SetCurrentFocusView(popup);
            // Reads the focused button with FocusButtonIndex. For example, with buttons OK and
            // Cancel and index 1, it speaks "title, contents, Cancel button".
            ViewPlugin.Page.TtsPlayer.Play(msgBox.Title() + ", " + customPopup.GetContents()
                    + ", " + msgBox.ListButtons()[msgBox.FocusButtonIndex()].Text() + " button");
            CoBA.Common.FSLogger.DebugC("end");
        }

        public void Hide()
        {
            DestroyPopup();
            // Checked before currentType is reset below, because afterwards the type is always
            // DEFAULT.
            if (currentType == CoBA.BPI.MessageBox.MsgType.ACCOUNT_NUDGE)
            {
                FLUX.Component.PopupDefaultValues.NormalPortraitScale = 0.75f;
            }
            currentType = CoBA.BPI.MessageBox.MsgType.DEFAULT;
        }

        private void DestroyPopup()
        {
            // The custom view is detached from the popup before DestroyCustom releases it;
            // CreatePopup creates popup and customPopup together, so customPopup is set whenever
            // popup is.
            if (popup != null)
            {
                popup.RemoveFromCustom(customPopup.CustomView);
            }
            customPopup?.DestroyCustom();
            customPopup = null;

            if (popup != null)
            {
                // Handlers are removed before disposal so a disposed popup cannot call back into
                // this object.
                popup.ButtonEvent -= OnStateChangeEvent;
                popup.KeyEvent -= KeyEventHandler;
                layer?.Remove(popup);
                popup.Dispose();
                popup = null;
            }
            if (layer != null)
            {
                // The layout is created only together with a new layer, so it is torn down only
                // inside the layer branch.
                if (popupLayout != null)
                {
                    popupLayout.PortraitHandler -= OnAngleChanged;
                    popupLayout.LandscapeHandler -= OnAngleChanged;
                    popupLayout.TouchEvent -= BackgroundTouchEvent;
                    popupLayout.Dispose();
                    popupLayout = null;
                }
                NUI.Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
        }

        /// <summary>
        /// Each piece is built only when its field is null. A second Show without a Hide reuses the
        /// existing popup and custom area, so title and message keep their old values, but
        /// SetButton still refreshes the buttons.
        /// </summary>
        private void CreatePopup(CoBA.BPI.MessageBox msgBox)
        {
            // Create popup
            if (layer == null)
            {
                layer = new NUI.Layer();
                NUI.Window.Instance.AddLayer(layer);

                popupLayout = new FLUX.Component.RootLayout(layer);
                popupLayout.PortraitHandler += OnAngleChanged;
                popupLayout.LandscapeHandler += OnAngleChanged;
                popupLayout.DispatchGestureEvents = false;
                popupLayout.TouchEvent += BackgroundTouchEvent;
                popupLayout.UpdateLayout();
            }

            if (popup == null)
            {
                // The nudge box uses a larger template with a nine-patch background. Its size is
                // 121 by 109 units in portrait and 161 by 97 in landscape. It gets no title or
                // message text, so its content comes from the custom area alone.
                if (msgBox.Type() == CoBA.BPI.MessageBox.MsgType.ACCOUNT_NUDGE)
                {
                    popup = new FLUX.Component.PopupBottom("P_PopupLargeBottom_02")
                    {
                        UnitSize = ViewPlugin.Page.CurrentState.PortraitMode ? new FLUX.UnitSize(121, 109) : new FLUX.UnitSize(161, 97),
                        BackgroundImageURL = FLUX.Component.SystemProperty.Instance.HighContrast ?
                            UIConfig.ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "account_img_nudge_popup_hc.9.png") :
                            UIConfig.ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "account_img_nudge_popup.9.png")
                    };
                }
                else
                {
                    popup = new FLUX.Component.PopupBottom("P_PopupBasicBottom_01");
                    popup.TitleText = msgBox.Title();
                    popup.MessageText = msgBox.Contents();
                }

                popup.Name = "EdenMessage";
                popup.PositionUsesPivotPoint = true;
                popup.ParentOrigin = NUI.ParentOrigin.Center;
                popup.PivotPoint = NUI.PivotPoint.Center;

                layer.Add(popup);
                popup.Hide();
                popup.ButtonEvent += OnStateChangeEvent;
                popup.KeyEvent += KeyEventHandler;
            }

            // Create CustomArea
            if (customPopup == null)
            {
                customPopup = new CustomPopup();
                customPopup.CreateCustom(msgBox);
            }
            // The custom area's height comes from CustomPopup, so the popup reserves room for it
            // only when a custom view exists.
            if (customPopup.CustomView != null)
            {
                popup.AddToCustom(customPopup.CustomView);
                popup.CustomHeight = customPopup.Height();
                popup.ThemeCustomAreaColorChip = "CC_BG200";
            }
            popup.UpdateLayout();

            // Create Button
            SetButton(msgBox.ListButtons(), msgBox.FocusButtonIndex());
        }

        /// <summary>
        /// Acts only on a primary-button press of the first touch point. It returns true for every
        /// touch, so background touches never reach views beneath.
        /// </summary>
        private bool BackgroundTouchEvent(global::System.Object source, NUI.BaseComponents.View.TouchEventArgs e)
        {
            if (e.Touch.GetMouseButton((uint)0) == NUI.MouseButton.Primary)
            {
                if (e.Touch.GetState((uint)0) == NUI.PointStateType.Down)
                {
                    // The hide and the notification run inside the callback passed to
                    // FSEventManager.Send, not directly in this handler.
                    CoBA.Common.FSEventManager.Send(
                        (CoBA.Common.FSEventManager.Object o) =>
                        {
                            Hide();
                            VisibleChangeHandler?.Invoke(false, CoBA.BPI.DimType.NONE);
                        });
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true only for a Back or Exit key press, which closes the box; other keys, and
        /// key releases, return false.
        /// </summary>
        private bool KeyEventHandler(object source, NUI.BaseComponents.View.KeyEventArgs e)
        {
            if (e.Key == null)
            {
                CoBA.Common.FSLogger.ErrorC("key is null");
                return false;
            }

            if (e.Key.State == NUI.Key.StateType.Down)
            {
                CoBA.Common.FSLogger.DebugC("%s1 is pressed", e.Key.KeyPressedName);

                if (e.Key.KeyPressedName == "XF86Back" || e.Key.KeyPressedName == "XF86Exit")
                {
                    Hide();
                    VisibleChangeHandler?.Invoke(false, CoBA.BPI.DimType.NONE);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A nudge box is resized for the new orientation and keeps showing, with its custom height
        /// recomputed. Any other type is closed.
        /// </summary>
        private void OnAngleChanged(global::System.Object sender, NUI.Window.ResizedEventArgs e)
        {
            CoBA.Common.FSLogger.InfoC("PortraitMode  = %s1, WINDOW WIDTH = %d1 WINDOW HEIGHT = %d2",
                        ViewPlugin.Page.CurrentState.PortraitMode ?  "T": "F",
                        GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT);
            if (currentType == CoBA.BPI.MessageBox.MsgType.ACCOUNT_NUDGE)
            {
                popup.UnitSize = ViewPlugin.Page.CurrentState.PortraitMode ? new FLUX.UnitSize(121, 109) : new FLUX.UnitSize(161, 97);
                customPopup.UpdateLayout();
                popup.CustomHeight = customPopup.Height();
            }
            else
            {
                CoBA.Common.FSEventManager.Send(
                    (CoBA.Common.FSEventManager.Object o) =>
                    {
                        Hide();
                        VisibleChangeHandler?.Invoke(false, CoBA.BPI.DimType.NONE);
                    });
            }
        }

        public bool IsVisible()
        {
            // Returns false when no popup exists, for example after Hide.
            return popup?.Visibility ?? false;
        }

        public void FocusToSelf()
        {
            if (IsVisible())
            {
                if (popup != null)
                {
                    ViewPlugin.Page.GenericExtension.FocusToSelf(popup);
                }
            }
        }

        private void OnStateChangeEvent(global::System.Object sender, FLUX.Component.PopupBase.ButtonEventArgs e)
        {
            // This local shadows the popup field and takes the popup that raised the event; Hide
            // below sets the field to null.
            FLUX.Component.PopupBase popup = sender as FLUX.Component.PopupBase;
            CoBA.Common.FSLogger.InfoC("event=%s1 focusedIndex=%d1",
                CoBA.Common.FSLogger.GetEnumName(e.EventType),
                e.ButtonIndex);

            switch (e.EventType)
            {
                case FLUX.Component.PopupBase.EventTypes.SELECTED:
                    // The popup is destroyed before the handler runs, so a handler may open a new
                    // message box. With three handlers, index 2 runs the third; index 3 runs
                    // nothing and leaves SelectedButtonIndex unchanged, but the box still closes.
                    Hide();
                    int buttonIndex = e.ButtonIndex;
                    if (buttonIndex < selectHandler.Count)
                    {
                        SelectedButtonIndex = buttonIndex;
                        selectHandler[buttonIndex]?.Invoke();
                    }
                    VisibleChangeHandler?.Invoke(false, CoBA.BPI.DimType.NONE);
                    break;
                case FLUX.Component.PopupBase.EventTypes.FOCUSED:
                    // -1 means no button has focus, so nothing is spoken.
                    if (e.ButtonIndex != -1)
                    {
                        ViewPlugin.Page.TtsPlayer.Play(popup?.GetButtonText(e.ButtonIndex) + ", button");
                    }
                    break;
            }
        }

        private void SetButton(List<CoBA.BPI.MessageBox.Button> listButtons, int focusIndex)
        {
            CoBA.Common.FSLogger.DebugC("button_count = %d1", listButtons.Count);
            popup.ButtonCount = listButtons.Count;
            popup.FocusedButtonIndex = focusIndex;

            // The list is cleared first so that handler i always belongs to button i of the
            // current box; every button is also re-enabled.
            selectHandler.Clear();

            for (int i = 0; i < listButtons.Count; i++)
            {
                CoBA.Common.FSLogger.DebugC("button_text = %s1", listButtons[i].Text());
                popup.SetButtonText(i, listButtons[i].Text());
                popup.DisableButton(i, false);

                selectHandler.Add(listButtons[i].Handler());
            }
        }

        public void Dispose()
        {
            // Releases the popup, layout and layer the same way Hide does, but leaves currentType
            // and the shared portrait scale unchanged.
            DestroyPopup();
        }
    }
}
