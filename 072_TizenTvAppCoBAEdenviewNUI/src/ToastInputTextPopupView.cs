/*
 * Shows a bottom popup with a wide text field where the user types an ID, and writes the text to a
 * fixed file when OK is selected. The single instance builds its layer, popup and input field in
 * CreateToastPopup on each Show, and DestroyToastPopup tears all three down in reverse order on
 * Hide, Back or a button select. Typed text is captured through TextChanged into inputText, which
 * the button handler reads after the widgets are gone. VisibleChangeHandler subscribers learn when
 * the popup appears (no dim) and when it closes through Back or a button (silence dim).
 */
using System;
using System.IO;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;


using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;


namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class ToastInputTextPopupView
    {
        /// <summary>
        /// Created on first access to Instance and never reset, so only the widgets it owns are
        /// recreated between sessions.
        /// </summary>
        private static ToastInputTextPopupView instance = null;
        public static ToastInputTextPopupView Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new ToastInputTextPopupView();
                }

                return instance;
            }
        }

        /// <summary>
        /// Raised with true and DimType.None from Show, and with false and DimType.Silence after
        /// Back or a button select; Hide by itself does not raise it.
        /// </summary>
        public event WidgetManager.WidgetVisibleChangeHandler VisibleChangeHandler = null;

        /// <summary>
        /// Layer, popup and inputField are null whenever no popup exists; CreateToastPopup fills
        /// each only while it is still null.
        /// </summary>
        private Layer layer = null;
        private PopupBottom popup = null;
        private InputFieldWide inputField = null;
        /// <summary>
        /// Last text reported by TextChanged; null until the field first reports a change, and not
        /// cleared by teardown, so it carries over into later sessions.
        /// </summary>
        private string inputText = null;
        private static string testerIDFilePath = "/home/owner/share/testerid";
        private UnitSize popupSize = new UnitSize(119, 50);
        private UnitSize popupSizeWithImage = new UnitSize(139, 70);

        private ToastInputTextPopupView()
        {
        }

        public void Show()
        {
            FSLogger.Debug("start");

            CreateToastPopup();

            // Index 1 is OK and index 0 is Cancel, and OnStateChangeEvent depends on these
            // indices; initial focus sits on Cancel.
            popup.ButtonCount = 2;
            popup.TitleText = "Input Your Single ID";
            popup.FocusedButtonIndex = 0;
            popup.SetButtonText(1, "OK");
            popup.SetButtonText(0, "Cancle");
            popup.DisableButton(1, false);
            popup.DisableButton(0, false);

            popup.UpdateLayout();
            popup.Show();
            // Listeners are notified after the popup is visible and before focus moves to it.
            VisibleChangeHandler?.Invoke(true, DimType.None);
            FocusManager.Instance.SetCurrentFocusView(popup);

            FSLogger.Debug("end");
        }

        public void Hide()
        {
            // Destroys every widget rather than hiding them, so the next Show rebuilds them from
            // scratch; listeners are not notified here, callers do that.
            DestroyToastPopup();
        }

        /// <summary>
        /// Only a key-down of Back is consumed: it tears the popup down and notifies listeners;
        /// other keys return false so normal handling continues, and a null key is logged and not
        /// consumed.
        /// </summary>
        private bool KeyEventHandler(object source, View.KeyEventArgs e)
        {
            if (e.Key == null)
            {
                FSLogger.Error("key is null");
                return false;
            }

            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.Debug(e.Key.KeyPressedName + " is pressed");
                if (e.Key.KeyPressedName == "XF86Back")
                {
                    Hide();
                    VisibleChangeHandler?.Invoke(false, DimType.Silence);
                    return true;
                }
            }

            return false;
        }

        public bool IsVisible()
        {
            // A null popup, meaning never shown or already destroyed, counts as not visible.
            return popup?.Visibility ?? false;
        }

        /// <summary>
        /// A plain flag that nothing in this class reads or sets.
        /// </summary>
        public bool IsWaitToastPopup { get; set; } = false;

        public void FocusToSelf()
        {
            // IsVisible is false when popup is null, so this guard also prevents a null
            // dereference.
            if (IsVisible())
            {
                popup.FocusToSelf();
            }
        }

        private void CreateInputField()
        {
            // The 30-character limit here matches the entrylimit=30 sent to the input panel below.
            inputField = new InputFieldWide("C_InputFieldW_01")
            {
                Name = "InputFieldW",
                UnitSize = new UnitSize(90, 10),
                HintText = "Input the your SingleID",
                StateLabelEnabled = false,
                PositionUsesPivotPoint = true,
                MaximumInputtedTextLength = 30,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center
            };

            // Each handler attached here is detached in DestroyToastPopup before Dispose, so the
            // two lists must be kept in step.
            inputField.FocusChanged += InputFieldFocusChanged;
            inputField.KeyEvent += InputFieldKey;
            inputField.InputPanelKey += InputPanelKey;
            inputField.TextChanged += InputPanelTextChanged;
            inputField.MaxLengthReached += InputPanelMaxLengthReached;
            inputField.InputPanelAreaInfoChanged += InputPanelAreaInfoChanged;
            inputField.InputPanelVisibilityChanged += InputPanelVisibilityChanged;
            inputField.InputPanelSpecificCommandReceived += InputPanelSpecificCommandReceived;

            inputField.SendSpecificDataToInputPanel("layouttype=1&entrylimit=30");
            inputField.UpdateLayout();

            inputField.InputMethodType = Tizen.TV.FLUX.Component.InputBox.InputMethodTypes.Text;
            inputField.AutoCapitalType = Tizen.TV.FLUX.Component.InputBox.AutoCapitalTypes.Word;
        }

        private void CreateToastPopup()
        {
            // Layer comes first because the popup is added to it, and the field last because it
            // goes into the popup's custom area.
            if (layer == null)
            {
                layer = new Layer();
                Window.Instance.AddLayer(layer);
            }

            if (popup == null)
            {
                string theme = "P_PopupBasicBottom_01";

                popup = new PopupBottom(theme);
                popup.UnitSize = popupSize;
                popup.PositionUsesPivotPoint = true;
                popup.ParentOrigin = ParentOrigin.Center;
                popup.PivotPoint = PivotPoint.Center;
                popup.UnitPositionY = -20;
                layer.Add(popup);

                // The popup starts hidden; Show makes it visible only after its buttons and title
                // are set.
                popup.Hide();
                popup.ButtonEvent += OnStateChangeEvent;
                popup.KeyEvent += KeyEventHandler;
            }

            if (inputField == null)
            {
                CreateInputField();
                popup.AddToCustom(inputField);
                popup.UpdateLayout();
            }

        }

        private void DestroyToastPopup()
        {
            // Teardown runs in reverse of creation: field out of popup, popup out of layer, layer
            // out of window. Each step is null-checked, so a second call, such as Dispose after
            // Hide, does nothing.
            if (inputField != null)
            {
                popup?.RemoveFromCustom(inputField);

                inputField.FocusChanged -= InputFieldFocusChanged;
                inputField.KeyEvent -= InputFieldKey;
                inputField.InputPanelKey -= InputPanelKey;
                inputField.TextChanged -= InputPanelTextChanged;
                inputField.MaxLengthReached -= InputPanelMaxLengthReached;
                inputField.InputPanelAreaInfoChanged -= InputPanelAreaInfoChanged;
                inputField.InputPanelVisibilityChanged -= InputPanelVisibilityChanged;
                inputField.InputPanelSpecificCommandReceived -= InputPanelSpecificCommandReceived;

                inputField.Dispose();
                inputField = null;
            }

            if (popup != null)
            {
                popup.ButtonEvent -= OnStateChangeEvent;
                popup.KeyEvent -= KeyEventHandler;

                layer?.Remove(popup);
                popup.Dispose();
                popup = null;
            }

            if (layer != null)
            {
                Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
        }

        private bool InputFieldKey(object source, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.Debug("TV.FLUX.Example", "InputField receive key event, key name = " + e.Key.KeyPressedName);
            }

            return false;
        }

        private void InputPanelKey(object sender, string keyName)
        {
            FSLogger.Debug("TV.FLUX.Example", "Receive InputPanedKey, keyName = " + keyName);

            // Cancel or Select on the on-screen keyboard closes it and puts focus on OK (index 1),
            // so the next select confirms the text.
            if (keyName == "Cancel" || keyName == "Select")
            {
                inputField.HideInputPanel();
                popup.FocusedButtonIndex = 1;
                FocusManager.Instance.SetCurrentFocusView(popup);
            }
        }

        private void InputPanelTextChanged(object sender, string text)
        {
            FSLogger.Debug("TV.FLUX.Example", "Text changed, text = " + text);
            // Each change overwrites the stored value; this is the text later written on OK.
            inputText = text;
        }

        private void InputPanelMaxLengthReached(object sender, int currentLength)
        {
            FSLogger.Debug("TV.FLUX.Example", "Reached max length, current length = " + currentLength);
        }

        private void InputPanelAreaInfoChanged(object sender, Rectangle rectangle)
        {
            FSLogger.Debug("TV.FLUX.Example", "InputPanel rectangle, w = " + rectangle.Width + ", h = " + rectangle.Height + ", x = " + rectangle.X + ", y = " + rectangle.Y);
        }

        private void InputPanelVisibilityChanged(object sender, bool visibility)
        {
            FSLogger.Debug("TV.FLUX.Example", "InputPanel visibility = " + visibility);
        }

        private void InputPanelSpecificCommandReceived(object sender, string command)
        {
            FSLogger.Debug("TV.FLUX.Example", "InputPanel specific command = " + command);
        }

        private void InputFieldFocusChanged(object sender, bool isFocused)
        {
            FSLogger.Debug("TV.FLUX.Example", "InputPanel focus changed, isFocused = " + isFocused);
            if (isFocused)
            {
                // Gaining focus opens the keyboard; losing focus does not close it here.
                inputField.ShowInputPanel();
            }
        }

        private void OnStateChangeEvent(object sender, PopupBase.ButtonEventArgs e)
        {
            var popupObject = sender as PopupBase;
            switch (e.EventType)
            {
                case PopupBase.EventTypes.Select:
                    // When the sender is not a PopupBase the index falls back to 0, which is
                    // handled as Cancel, so nothing is written. It is read before Hide disposes
                    // the popup.
                    int focusedButtonIndex = popupObject != null ? popupObject.FocusedButtonIndex : 0;
                    // Hide disposes the popup from inside its own ButtonEvent, which is why the
                    // index is captured first.
                    Hide();

                    if (focusedButtonIndex == 0)
                    {
                        FSLogger.Debug("Cancle Button Click");

                    }
                    else if (focusedButtonIndex == 1)
                    {
                        FSLogger.Debug("OK Button Click");

                        // Null only if nothing was typed since the instance was created; text
                        // cleared back to an empty string is still written.
                        if (inputText != null)
                        {
                            if (!File.Exists(testerIDFilePath))
                            {
                                FileStream fs = File.Create(testerIDFilePath);
                                fs.Close();
                            }
                            // WriteAllText replaces the whole contents, so the file holds only the
                            // latest ID.
                            File.WriteAllText(testerIDFilePath, inputText);
                        }
                    }

                    // Listeners are notified for both buttons, including the fallback index 0.
                    VisibleChangeHandler?.Invoke(false, DimType.Silence);
                    break;
                // An abort leaves the popup in place and sends no notification.
                case PopupBase.EventTypes.Aborte:
                    break;
            }
        }

        public void Dispose()
        {
            // Runs the same teardown as Hide; the instance itself survives and can Show again.
            DestroyToastPopup();
        }
    }
}
