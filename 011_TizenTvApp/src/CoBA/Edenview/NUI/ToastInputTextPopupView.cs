/*
 * Asks for an ID in a text field inside a bottom popup with OK and Cancel buttons, and on OK
 * writes the typed text to the file at testerIDFilePath. Show lazily builds the layer, popup and
 * input field, sets up buttons and focus, and tells VisibleChangeHandler listeners to dim. Closing
 * by button or Back key destroys everything through DestroyToastPopup and tells listeners to
 * undim. Typed text reaches inputText through InputPanelTextChanged, and the keyboard's Cancel or
 * Select keys send focus from the field back to the popup.
 */
using System;
using System.IO;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin.Page;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
	/* *
	 * @since_tizen 5.5
	 * @brief ToastInputTextPopupView
	 */

	class ToastInputTextPopupView
	{
		static ToastInputTextPopupView instance = null;
		public static ToastInputTextPopupView Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ToastInputTextPopupView();
				}
				return instance;
			}
		}

		private Layer layer = null;
		private PopupBottom popup = null;
		private InputFieldWide inputField = null;
		/// <summary>
		/// Holds the last text reported by the input field; DestroyToastPopup does not clear it, so
		/// it carries over to later showings until new text arrives.
		/// </summary>
		private string inputText = null;

		private UnitSize popupSize = new UnitSize(119, 50);
		private UnitSize popupSizeWithImage = new UnitSize(139, 70);

		public bool IsWaitToastPopup
		{
			get;
			set;
		} = false;

		public event WidgetManager.WidgetVisibleChangeHandler VisibleChangeHandler;

		private ToastInputTextPopupView()
		{
		}

		public void Show()
		{
			FSLogger.DebugC("start");

			CreateToastPopup();

			popup.ButtonCount = 2;
			popup.TitleText = "Input Your Single ID";
			// Focus starts on Cancel, so selecting straight away closes without writing the file.
			popup.FocusedButtonIndex = (int)ButtonFocus.BUTTON_CANCEL;
			popup.SetButtonText((int)ButtonFocus.BUTTON_OK, "OK");
			popup.SetButtonText((int)ButtonFocus.BUTTON_CANCEL, "Cancle");
			// Passing false enables both buttons.
			popup.DisableButton((int)ButtonFocus.BUTTON_OK, false);
			popup.DisableButton((int)ButtonFocus.BUTTON_CANCEL, false);
			popup.UpdateLayout();
			popup.Show();

			VisibleChangeHandler?.Invoke(true, Tizen.TV.Service.CoBA.BPI.DimType.SloiedDim);

			// set focus to popup(bottom) for MoveAtFocusManager.
			FocusManager.Instance.SetCurrentFocusView(popup);
			FSLogger.DebugC("end");
		}

		public void Hide()
		{
			DestroyToastPopup();
		}

		private bool KeyEventHandler(object source, View.KeyEventArgs e)
		{
			if (e.Key == null)
			{
				FSLogger.ErrorC("key is null");
				return false;
			}

			// Only key-down of Back is handled: it closes the popup and is consumed, while every
			// other key returns false and is left to other handlers.
			if (e.Key.State == Key.StateType.Down)
			{
				FSLogger.DebugC("%s1 is pressed", e.Key.KeyPressedName);
				if (e.Key.KeyPressedName == "XF86Back")
				{
					Hide();

					VisibleChangeHandler?.Invoke(false, Tizen.TV.Service.CoBA.BPI.DimType.DefaultDim);

					return true;
				}
			}

			return false;
		}

		public bool IsVisible()
		{
			// False when the popup has not been built or has been destroyed.
			return popup?.Visibility ?? false;
		}

		public void FocusToSelf()
		{
			if (IsVisible() && popup != null)
			{
				popup.FocusToSelf();
			}
		}

		private void CreateToastPopup()
		{
			if (layer == null)
			{
				layer = new Layer();
				// The layer joins the window as soon as it is made, so Show only needs to reveal
				// the popup.
				Tizen.NUI.Window.Instance.AddLayer(layer);
			}

			if (popup == null)
			{
				popup = new PopupBottom("P_PopupBasicBottom_01");
				popup.UnitSize = popupSize;
				popup.PositionUsesPivotPoint = true;
				popup.ParentOrigin = ParentOrigin.Center;
				popup.PivotPoint = PivotPoint.Center;
				// Centred on the layer, then moved 20 units up from centre.
				popup.UnitPositionY = -20;
				layer.Add(popup);
				// Kept hidden until Show has set the title and buttons.
				popup.Hide();
				popup.ButtonEvent += OnStateChangeEvent;
				popup.KeyEvent += KeyEventHandler;
			}

			if (inputField == null)
			{
				CreateInputField();
				// The field sits in the popup's custom area, so the popup must exist first.
				popup.AddToCustom(inputField);
				popup.UpdateLayout();
			}
		}

		private void DestroyToastPopup()
		{
			if (inputField != null)
			{
				// Teardown runs child first: the field leaves the popup, the popup leaves the
				// layer, and the layer leaves the window. Each step is skipped when its field is
				// already null, so a second call does nothing.
				popup?.RemoveFromCustom(inputField);

				// These eight removals mirror the subscriptions made in CreateInputField.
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
				Tizen.NUI.Window.Instance.RemoveLayer(layer);
				layer.Dispose();
				layer = null;
			}
		}

		private void CreateInputField()
		{
			inputField = new InputFieldWide("C_InputFieldW_01")
			{
				Name = "InputFieldW",
				UnitSize = new UnitSize(90, 10),
				HintText = "Input the your SingleID",
				StateLabelEnabled = false,
				PositionUsesPivotPoint = true,
				MaximumInputtedTextLength = 30,
				ParentOrigin = ParentOrigin.Center,
				PivotPoint = PivotPoint.Center,
			};

			inputField.FocusChanged += InputFieldFocusChanged;
			inputField.KeyEvent += InputFieldKey;
			inputField.InputPanelKey += InputPanelKey;
			inputField.TextChanged += InputPanelTextChanged;
			inputField.MaxLengthReached += InputPanelMaxLengthReached;
			inputField.InputPanelAreaInfoChanged += InputPanelAreaInfoChanged;
			inputField.InputPanelVisibilityChanged += InputPanelVisibilityChanged;
			inputField.InputPanelSpecificCommandReceived += InputPanelSpecificCommandReceived;

			// The entrylimit here matches MaximumInputtedTextLength of 30.
			inputField.SendSpecificDataToInputPanel("layouttype=1&entrylimit=30");
			inputField.UpdateLayout();

			inputField.InputMethodType = InputBox.InputMethodTypes.Free_text_Latin;
			inputField.AutoCapitalType = InputBox.AutoCapitalTypes.DISABLED;
		}

		private bool InputFieldKey(object source, View.KeyEventArgs e)
		{
			if (e.Key.State == Key.StateType.Down)
			{
				FSLogger.DebugC("InputField receive key event, key name = %s1", e.Key.KeyPressedName);
			}
			return false;
		}

		private void InputPanelKey(object sender, string keyName)
		{
			FSLogger.DebugC("Receive InputPanedKey, keyName = %s1", keyName);
			if (keyName == "Cancel" || keyName == "Select")
			{
				// The keyboard's Cancel or Select ends editing: the panel is hidden and focus
				// moves to the popup with OK preselected, so a further select confirms.
				inputField.HideInputPanel();
				popup.FocusedButtonIndex = (int)ButtonFocus.BUTTON_OK;
				FocusManager.Instance.SetCurrentFocusView(popup);
			}
		}

		private void InputPanelTextChanged(object sender, string text)
		{
			FSLogger.DebugC("Text changed, text = %s1", text);
			inputText = text;
		}

		private void InputPanelMaxLengthReached(object sender, int currentLength)
		{
			FSLogger.DebugC("Reached max length, current length = %d1", currentLength);
		}

		private void InputPanelAreaInfoChanged(object sender, Rectangle rectangle)
		{
			FSLogger.DebugC("InputPanel rectangle, w = %d1, h = %d2, x = %d3 y = %d4", rectangle.Width, rectangle.Height, rectangle.X, rectangle.Y);
		}

		private void InputPanelVisibilityChanged(object sender, bool visibility)
		{
			FSLogger.DebugC("InputPanel visibility = %s1", visibility ? "T" : "F");
		}

		private void InputPanelSpecificCommandReceived(object sender, string command)
		{
			FSLogger.DebugC("InputPanel specific command = %s1", command);
		}

		private void InputFieldFocusChanged(object sender, bool isFocused)
		{
			FSLogger.DebugC("InputPanel focus changed, isFocused = %s1", isFocused ? "T" : "F");
			// Gaining focus opens the on-screen keyboard; losing it does nothing here.
			if (isFocused)
			{
				inputField.ShowInputPanel();
			}
		}

		private void OnStateChangeEvent(object sender, Tizen.TV.FLUX.Component.PopupBase.ButtonEventArgs e)
		{
			var self = sender as PopupBase;

			switch (e.EventType)
			{
				case PopupBase.EventTypes.FocusedSelected:
					// The index is read before Hide, which disposes the popup; a sender that is
					// not a PopupBase yields 0.
					int id = (self != null) ? self.FocusedButtonIndex : 0;
					Hide();
					if (id == (int)ButtonFocus.BUTTON_CANCEL)
					{
						FSLogger.DebugC("Cancle Button Click");
					}
					else if (id == (int)ButtonFocus.BUTTON_OK)
					{
						FSLogger.DebugC("OK Button Click");
						// If no text was ever reported, OK writes nothing; otherwise the file is
						// created if absent and its contents are replaced by inputText.
						if (inputText != null)
						{
							if (!File.Exists(testerIDFilePath))
							{
								FileStream fileStream = File.Create(testerIDFilePath);
								fileStream.Close();
							}
							File.WriteAllText(testerIDFilePath, inputText);
						}
					}
					// Runs for either button, after the popup is gone.
					VisibleChangeHandler?.Invoke(false, Tizen.TV.Service.CoBA.BPI.DimType.DefaultDim);
					break;
				// Auto-closing is ignored: nothing is destroyed and no listener is told.
				case PopupBase.EventTypes.AutoClosed:
					break;
			}
		}

		/// <summary>
		/// Frees the UI only; the singleton instance stays, and a later Show rebuilds the UI.
		/// </summary>
		public void Dispose()
		{
			DestroyToastPopup();
		}

		private static string testerIDFilePath = "/home/owner/share/testerid";
	}
}
