using System;
using System.Linq;
using Tizen;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using static Tizen.NUI.NUIApplication;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.Application;
using Tizen.TV.System;
using TvApp = Tizen.TV.Application;

namespace PillarBox
{
  public struct Log
  {
    public static string Tag = "PillarBox";
  }

  /// <summary>
  /// This application displays the pillarbox background beside the current fullscreen application.
  /// </summary>
  class Program : FluxApplication
  {
    /// <summary>
    /// Null until Initialize runs; OnTerminate dereferences it, so Initialize must run first.
    /// </summary>
    Window window = null;

    public Program(string styleSheet, WindowMode windowMode) : base(styleSheet, windowMode)
    {
    }

    /// <summary>
    /// Called when the application is launching.
    /// </summary>
    protected override void OnCreate()
    {
      base.OnCreate();

      Tizen.Log.Info(Log.Tag, "OnCreate called");

      // Both handlers are removed again in OnTerminate, so every subscription here needs a
      // matching removal there.
      AppContextExtension.FullscreenApplicationChanged += OnFullscreenApplicationChanged;
      AppContextExtension.AppUITypeChanged += OnAppUITypeChanged;

      // Initialize reads the current fullscreen app and applies its metadata, which may create the
      // view on first use.
      Initialize();
      // Lowered after setup so the window stays beneath the other windows.
      window.Lower();
    }

    /// <summary>
    /// Called when the application needs appControl service.
    /// Called when the application receives a new request to start.
    /// </summary>
    /// <param name="e">The AppControlReceivedEvent arguments (Newly received application control)</param>
    protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
    {
      base.OnAppControlReceived(e);

      Tizen.Log.Info(Log.Tag, "OnAppControlReceived caller applicationId : " + e.ReceivedAppControl.CallerApplicationId);
      PillarManager.Instance.UpdateFromAppControl(e.ReceivedAppControl);
    }

    /// <summary>
    /// Called when the application is terminating.
    /// </summary>
    protected override void OnTerminate()
    {
      // Invoked when the application terminates.
      Tizen.Log.Fatal(Log.Tag, "OnTerminate called");

      AppContextExtension.FullscreenApplicationChanged -= OnFullscreenApplicationChanged;
      AppContextExtension.AppUITypeChanged -= OnAppUITypeChanged;

      window.KeyEvent -= OnKeyEvent;
      // Removes the view from the window and disposes it before the base teardown.
      PillarManager.Instance.Dispose();

      base.OnTerminate();
    }

    /// <summary>
    /// Callback for a key event received by the window.
    /// </summary>
    /// <description>
    /// Event arguments key event data including, state and key name.
    /// </description>
    private void OnKeyEvent(object sender, Window.KeyEventArgs e)
    {
      // Only the key-down of Back or Escape exits; key-up events and other keys are ignored.
      if (e.Key.State == Key.StateType.Down
          && (e.Key.KeyPressedName == "XF86Back" || e.Key.KeyPressedName == "Escape"))
      {
        Tizen.Log.Info(Log.Tag, "Exit");
        Exit();
      }
    }


    private void Initialize()
    {
      window = Window.Instance;
      window.BackgroundColor = Color.Transparent;

      // Set the window property
      window.AddAuxiliaryHint("wm.policy.win.system.ui.type", "pillarbox");
      Window.AddAuxiliaryHint("wm.policy.win.transform.mode", "autofit");

      window.SetTransparency(false);

      window.KeyEvent += OnKeyEvent;

      // Fetch AppInfo(label, PillarboxType, TBD), and update to default pillarbox image.
      PillarManager.Instance.CurrentFullscreenApplicationId = Utility.CurrentFullscreenApplicationId;
    }

    private static void OnFullscreenApplicationChanged(object sender, FullscreenApplicationChangedEventArgs e)
    {
      // If user want get new changed appid which is fulscreened.
      Tizen.Log.Info(Log.Tag, "OnFullscreenApplicationChanged applicationId : " + e.ApplicationId);

      // Update pillarbox box image data which is fetched from ApplicationInfo.
      if (e.ApplicationId != "com.quavilor.tv.pillarbox")
      {
        Tizen.Log.Info(Log.Tag, "Change to new App " + e.ApplicationId + "!");

        PillarManager.Instance.CurrentFullscreenApplicationId = e.ApplicationId;
      }
    }

    /// <summary>
    /// Only logs; the UI type does not change the backdrop.
    /// </summary>
    private static void OnAppUITypeChanged(object sender, AppUITypeChangeEventArgs e)
    {
      // User can get pillarbox ui type(logs ui type only in current version) when APP's ui type changed.
      Tizen.Log.Info(Log.Tag, string.Format("OnAppUITypeChanged applicationId :{0}, uiType: {1} ", e.ApplicationId, e.Type));
    }

    /// <summary>
    /// The entry point of the application.
    /// </summary>
    static void Main(string[] args)
    {
      Tizen.Log.Info(Log.Tag, "Start AppMain");

      var app = new Program("", NUIApplication.WindowMode.Transparent);

      app.Run(args);
      Tizen.Log.Info(Log.Tag, "Dispose AppMain");

      // Disposed only after Run returns, when the main loop has ended.
      app.Dispose();
    }
  }
}
