/*
 * Shows a full-window image from a toast popup's image URL on its own topmost layer, and removes
 * it after fifteen seconds or on a key press. Show builds the layer and image lazily, adds the
 * layer to the window, focuses the image so keys reach m_KeyEventHandler, and starts the timer.
 * Tick, key and Hide all tear down through DestroyImagePopup, which nulls both fields so the next
 * Show rebuilds them.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
	/* *
	 * @since_tizen 5.5
	 * @brief ToastImagePopupView
	 * ---------------------------
	 * Toast image popup is intended for presenting the image data only
	 */
	class ToastImagePopupView : IDisposable
	{
		/*! @brief Holds an instance of ToastImagePopupView.
		 *  @static
		 *  @since_tizen 5.5
		 */
		static ToastImagePopupView instance;
		public static ToastImagePopupView Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ToastImagePopupView();
				}
				return instance;
			}
		}

		private Timer timer = null;
		private Layer layer = null;
		private ImageBox image = null;

		public event WidgetManager.WidgetVisibleChangeHandler VisibleChangeHandler;

		public void Show(Tizen.TV.Service.CoBA.BPI.ToastPopup toastPopup)
		{
			FSLogger.DebugC("url: %s1", toastPopup.ImageUrl());

			CreateImagePopup();

			image.ResourceUrl = toastPopup.ImageUrl();

			VisibleChangeHandler?.Invoke(true, Tizen.TV.Service.CoBA.BPI.DimType.SloiedDim);

			Tizen.NUI.Window.Instance.AddLayer(layer);
			layer.RaiseToTop();

			// Focus routes key presses to the image's KeyEvent handler, which is why
			// CreateImagePopup makes the image focusable.
			FocusManager.Instance.SetCurrentFocusView(image);

			timer.Start();
		}

		public void Hide()
		{
			// Stopping first keeps a pending tick from tearing down again and raising a second
			// hide notification; Hide itself raises no VisibleChangeHandler call.
			timer.Stop();
			DestroyImagePopup();
		}

		private bool m_KeyEventHandler(object source, View.KeyEventArgs e)
		{
			if (e == null || e.Key == null)
			{
				FSLogger.DebugC("Received null key event");
				return false;
			}
			FSLogger.DebugC("e.Key.KeyPressedName: %s1", e.Key.KeyPressedName);

			// Only key-down is acted on: Return, Back and Home close the popup and are consumed,
			// while any other key returns false and is left to other handlers.
			if (e.Key.State == Key.StateType.Down)
			{
				switch (e.Key.KeyPressedName)
				{
					case "Return":
					case "XF86Back":
					case "XF86Home":
						Hide();

						VisibleChangeHandler?.Invoke(false, Tizen.TV.Service.CoBA.BPI.DimType.DefaultDim);

						return true;
					default:
						break;
				}
			}

			return false;
		}

		private ToastImagePopupView()
		{
			timer = new Timer(15000);
			timer.Tick += OnToastPopupTimerTick;
		}

		public void Dispose()
		{
			FSLogger.DebugC("Dispose");

			DestroyImagePopup();

			if(timer != null)
			{
				timer.Stop();
				timer.Tick -= OnToastPopupTimerTick;
				timer.Dispose();
				timer = null;
			}
		}

		private void DestroyImagePopup()
		{
			if (image != null)
			{
				// Teardown runs child first (the image leaves the layer, then the layer leaves the
				// window), and each step is skipped when its field is already null.
				layer?.Remove(image);

				image.KeyEvent -= m_KeyEventHandler;
				image.Dispose();
				image = null;
			}

			if (layer != null)
			{
				Tizen.NUI.Window.Instance.RemoveLayer(layer);
				layer.Dispose();
				layer = null;
			}
		}

		private void CreateImagePopup()
		{
			if (layer == null)
			{
				layer = new Layer();
			}

			if (image == null)
			{
				image = new ImageBox();

				image.PositionUsesPivotPoint = true;
				image.ParentOrigin = ParentOrigin.TopLeft;
				image.PivotPoint = PivotPoint.TopLeft;
				image.UnitSize = new UnitSize(GUIDef.WINDOW_WIDTH, GUIDef.WINDOW_HEIGHT);
				image.KeyEvent += m_KeyEventHandler;
				image.Focusable = true;
				layer.Add(image);
				image.UpdateLayout();
			}
		}

		private bool OnToastPopupTimerTick(object o, Timer.TickEventArgs args)
		{
			FSLogger.DebugC("OnToastPopupTimerTick");

			DestroyImagePopup();

			VisibleChangeHandler?.Invoke(false, Tizen.TV.Service.CoBA.BPI.DimType.DefaultDim);

			// Returning false stops the timer, so it does not tick again until the next Show
			// starts it.
			return false;
		}
	}
}
