/*
 * Builds the app's main panel from a title area, a list area and an info area, links keyboard
 * focus between them, and starts loading the server app list. Focus that enters the panel is
 * handed to the title area. Remote keys on the panel rebuild the list, install an app or close the
 * app. Closing runs a short fade-and-shrink animation, and the application exits when it ends.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Applications;

namespace AppInfoViewer
{
	internal class PanelView : View
	{
		private TitleAreaView titleArea;
		private ListAreaView listArea;
		private InfoAreaView infoArea;

		public TitleAreaView TitleArea
		{
			get { return titleArea; }
		}

		public ListAreaView ListArea
		{
			get { return listArea; }
		}

		public InfoAreaView InfoArea
		{
			get { return infoArea; }
		}

		public PanelView()
		{
			// The three areas must exist before SetFocusChain links them, and the load runs last
			// so listArea is set by the time it completes.
			SetAttrs();
			CreateTitleArea();
			CreateListArea();
			CreateInfoArea();
			SetFocusChain();
			// This is async void, so the constructor does not wait and the panel appears before
			// the server data arrives.
			LoadServerAppListAsync();
		}

		private void SetAttrs()
		{
			Name = "PanelView";
			BackgroundColor = Color.Transparent;
			Position = new Position(0.0f, 0.0f, 0.0f);
			Size2D = new Size2D(ComData.SCREEN_W, ComData.SCREEN_H);
			this.Focusable = true;

			FocusGained += OnPanelViewFocusGained;
			KeyEvent += OnPanelViewKeyEvent;
		}

		private void CreateTitleArea()
		{
			Tizen.Log.Info("AppInfoViewer", "CreateTitleArea");
			if (titleArea == null)
			{
				titleArea = new TitleAreaView();
			}
			this.Add(titleArea);
		}

		private void CreateListArea()
		{
			Tizen.Log.Info("AppInfoViewer", "CreateListArea");
			if (listArea == null)
			{
				listArea = new ListAreaView();
			}
			this.Add(listArea);
		}

		private void CreateInfoArea()
		{
			Tizen.Log.Info("AppInfoViewer", "CreateInfoArea");
			if (infoArea == null)
			{
				infoArea = new InfoAreaView();
			}
			this.Add(infoArea);
		}

		private void SetFocusChain()
		{
			// Up or left from the list goes to the title area; down from the title returns to the
			// list.
			listArea.UpFocusableView = titleArea;
			listArea.LeftFocusableView = titleArea;
			titleArea.DownFocusableView = listArea;

			// Down or right from the list goes to the info area; up from the info area returns to
			// the list.
			listArea.DownFocusableView = infoArea;
			listArea.RightFocusableView = infoArea;
			infoArea.UpFocusableView = listArea;
		}

		private async void LoadServerAppListAsync()
		{
			Tizen.Log.Info("AppInfoViewer", "LoadServerAppList");
			// Without a connection, the list keeps its local data and SetServerInfo is not called.
			if (false == ComUtils.GetNetworkConnection())
			{
				Tizen.Log.Info("AppInfoViewer", "network is not connected");
				return;
			}
			await ServerAdapter.Instance.LoadAppListAsync();
			listArea.SetServerInfo();
		}

		private void OnPanelViewFocusGained(object sender, EventArgs e)
		{
			Tizen.Log.Info("AppInfoViewer", "Focused");
			// Focus that lands on the panel itself is passed on to the title area.
			Tizen.NUI.FocusManager.Instance.ClearFocus();
			Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(titleArea);
		}

		private bool OnPanelViewKeyEvent(object source, View.KeyEventArgs e)
		{
			if (e.Key.State == Key.StateType.Down)
			{
				Tizen.Log.Info("AppInfoViewer", e.Key.KeyPressedName);
				if(e.Key.KeyPressedName == "Up")
				{
					// Returning true marks Up as handled, so it is not passed on.
					return true;
				}

				if (e.Key.KeyPressedName == "XF86Exit")
				{
					// The app exits only after the disappear animation finishes.
					Disappear();
					return true;
				}

				if (e.Key.KeyPressedName == KeyName.XF86Red.ToString() 
					|| e.Key.KeyPressedName == KeyName.XF86Green.ToString()
					|| e.Key.KeyPressedName == KeyName.XF86Yellow.ToString()
					|| e.Key.KeyPressedName == KeyName.XF86Blue.ToString())
				{
					// The name of the pressed colour key selects the new list.
					ListArea.CreateNewList(e.Key.KeyPressedName);
					return true;
				}

				if (e.Key.KeyPressedName == "XF86AudioPause")
				{
					// Falls through to return false, so the key is still reported as unhandled.
					listArea.InstallAppRegardlessModelAndCountry();
				}
			}

			return false;
		}

		Animation appearAni;
		Animation disappearAni;
		public void PlayAppearAni()
		{
			// The appear animation is built once and reused on later calls.
			if(appearAni == null)
			{
				appearAni = new Animation();
				appearAni.AnimateTo(this, "Opacity", 1.0f, 0, 283, Style.GetAlphaFunction(AnimationStyle.Basic));
				appearAni.AnimateTo(this, "Scale", new Size(1, 1, 1), 0, 1100, Style.GetAlphaFunction(AnimationStyle.Elastic));
			}

			// Start values are reset on every call, so each play runs from transparent at 98%
			// scale; opacity reaches 1 in 283 ms, while the elastic scale runs for 1100 ms.
			Opacity = 0.0f;
			Scale = new Size(0.98f, 0.98f, 0.98f);
			appearAni.Play();
		}

		public void Disappear()
		{
			// Each call creates a new animation with its own Finished handler.
			disappearAni = new Animation();
			disappearAni.AnimateTo(this, "Opacity", 0.0f, 0, 200, Style.GetAlphaFunction(AnimationStyle.Basic));
			disappearAni.AnimateTo(this, "Scale", new Size(0.95f, 0.95f, 0.95f), 0, 200, Style.GetAlphaFunction(AnimationStyle.Out));
			disappearAni.Finished += DisappearAniFinished;

			disappearAni.Play();
		}

		private void DisappearAniFinished(object sender, EventArgs e)
		{
			Application.Current.Exit();
		}
	}
}
