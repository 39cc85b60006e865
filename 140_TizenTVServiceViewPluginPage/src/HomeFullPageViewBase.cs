/*
 * Runs a home page content view. It builds a background and a scroll view, hands per-group layer
 * work to a LayerController, and reacts to view-model notifications, key, scroll, focus and state
 * events. CreateViews must run before Start or OnShow, because both use scrollView and
 * backgroundView. Start registers this view as observer and resets the scroll view; Stop and
 * OnDestroy undo that. Three timers defer work: updateTimer batches reloads, reFocusTimer retries
 * a focus request, and onShowTimer polls while unloaded items remain. The flags onShow, vmStart
 * and isRunningToFocus decide whether focus may be placed.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX.Component.Extension;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
	internal class HomeFullPageViewBase : PageViewBase
	{
		private static int lastSerial;
		/// <summary>
		/// Each instance takes the next value of the static counter, so log tags read
		/// "[ContentView_0]", "[ContentView_1]" and so on.
		/// </summary>
		internal readonly int Serial = lastSerial++;

		protected MultiViewModel vm;
		protected BackgroundView backgroundView = null;
		protected Tizen.TV.FLUX.Component.Layout rootLayout;
		protected BaseScrollView scrollView;
		protected BaseBackground background;

		protected string LogTag;

		/// <summary>
		/// Used as a 1 ms key throttle. Its Tick returns false, so it stops after one tick. While
		/// it runs, KeyProcess drops arrow keys.
		/// </summary>
		private Timer keyEventInteval = new Timer(1);
		protected LayerController layerController = null;

		private bool onShow = false;
		private bool vmStart = false;
		private bool keepVM = false;

		/// <summary>
		/// Holds a pending full reload. ReloadContentView resets its interval to 200 ms when shown
		/// or 30000 ms when hidden before each start.
		/// </summary>
		private Timer updateTimer = new Timer(200);
		private Timer reFocusTimer = new Timer(300);
		private Timer onShowTimer = new Timer(VPGUIConfig.ONSHOW_INTERVAL);

		private int retryNum = 0;
		private bool currentPortraitMode = false;

		/// <summary>
		/// Set only while TrySetFocusToPageView is moving focus. While it is true, UpdateContent
		/// and SetFocus bypass RefocusToPage.
		/// </summary>
		private bool isRunningToFocus = false;
		/// <summary>
		/// Saved focus request that SetFocus schedules. The reFocusTimer tick replays it, and
		/// RefocusToPage replays it too.
		/// </summary>
		private SetFocusType setFocusType = SetFocusType.AutoFocus;
		private Tile refocusFocusTile = null;
		private bool refocusWithAni = false;
		/// <summary>
		/// Set by the "LowMemory" state and cleared in OnShow. While true, UpdateContent does not
		/// restart onShowTimer.
		/// </summary>
		private bool lowMemory = false;

		FSPowerManager pm = new FSPowerManager();
		public HomeFullPageViewBase(MultiViewModel vm)
		{
			LogTag = string.Format("[ContentView_{0}]", Serial);
			FSLogger.DebugC($"{LogTag}.ctor");
			this.vm = vm;
			layerController = new LayerController(vm);

			layerController.FocusToPage += FocusToPageView;

			keyEventInteval.Tick += (source, args) => { return false; };
			reFocusTimer.Tick += (source, args) =>
			  {
				  FSLogger.ErrorC($"[reFocus] Retry to focus to tile! Type = {FSLogger.GetEnumName(setFocusType)} Tile = {refocusFocusTile?.ID} WithAni = {(refocusWithAni ? "T" : "F")}");
				  // retryNum counts failed attempts. Ticks one to three each try once; on the
				  // fourth tick retryNum is 3, so the timer sends InitFinished and stops. That
				  // gives at most three attempts, about 300 ms apart.
				  if (retryNum == 3)
				  {
					  ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.InitFinished, null);
					  return false;
				  }
				  else if (!SetFocusToPageView(setFocusType, refocusFocusTile, refocusWithAni))
				  {
					  retryNum++;
					  FSLogger.ErrorC($"[reFocus] Wait..........({retryNum})");
					  return true;
				  }

				  return false;
			  };

			updateTimer.Tick += (source, args) =>
			  {
				  // A single-shot reload. Direction "None" makes AutoFocus search both ways from
				  // the current group.
				  UpdateContent(SetFocusType.AutoFocus, false, "None");
				  return false;
			  };

			onShowTimer.Tick += (source, args) =>
			  {
				  FSLogger.DebugC("onShowTimer");
				  try
				  {
					  // The interval is checked again on every tick, because content focus may
					  // have changed since the timer started.
					  SetOnShowTimerInterval();
					  // While a key event is still pending or the system has focus, polling
					  // continues without doing anything else.
					  if (CurrentState.WindowFocused && (KeyChecker.GetInstance().CheckNotArrivedKeyEvent() || CurrentState.IsFocused(FocusType.System)))
					  {
						  FSLogger.DebugC("Skip Loadayer");
						  return true;
					  }

					  if (vm.PageShown()) return false;
					  // Both this branch and the fallthrough return true, so the timer keeps
					  // polling. Only the log line differs.
					  if (!CurrentState.IsFocused(FocusType.Content) || layerController.CreatedUsingTimer)
					  {
						  FSLogger.DebugC("Restart OnShowTimer");
						  return true;
					  }

					  return true;
				  }
				  catch (Exception ex)
				  {
					  // Exceptions are logged and the timer continues, so a failing tick does not
					  // leave the tick handler.
					  FSLogger.Exception(new Exception(string.Format("{0}", ex)));
					  return true;
				  }
			  };
		}

		/// <summary>
		/// Uses ONSHOW_INTERVAL while content has focus and 1000 ms otherwise. It writes only on
		/// change, so a running timer keeps its interval when nothing differs.
		/// </summary>
		private void SetOnShowTimerInterval()
		{
			if (CurrentState.IsFocused(FocusType.Content))
			{
				if (onShowTimer.Interval != VPGUIConfig.ONSHOW_INTERVAL) onShowTimer.Interval = VPGUIConfig.ONSHOW_INTERVAL;
			}
			else
			{
				if (onShowTimer.Interval != 1000) onShowTimer.Interval = 1000;
			}
		}

		private void OnShowTimerStart()
		{
			SetOnShowTimerInterval();
			onShowTimer.Start();
		}

		/// <summary>
		/// Loads layers first, then places focus or only refreshes the layout. Returns whether
		/// focus was set.
		/// </summary>
		private bool UpdateContent(SetFocusType focusType, bool withAnimation, string direction, bool trySetfocus = false)
		{
			onShowTimer.Stop();
			LoadPage(false);
			// onShowTimer is restarted only when memory is not low, unloaded items remain, the
			// view is shown and system focus is absent.
			if (!lowMemory && vm.HasUnloadItems && onShow && !CurrentState.IsFocused(FocusType.System))
			{
				FSLogger.InfoC("onShowTimer Start - %d1", onShowTimer.Interval);
				OnShowTimerStart();
			}

			FSLogger.InfoC($"{LogTag}.focusType : {FSLogger.GetEnumName(focusType)}, withAnimation : {(withAnimation ? "T" : "F")}");
			FSLogger.InfoC($"{LogTag}.vmStart :{(vmStart ? "T" : "F")}, onShow: {(onShow ? "T" : "F")}, trySetfocus : {(trySetfocus ? "T" : "F")}");
			// && binds tighter than ||, so focus is attempted when content, window, show and start
			// state all allow it and no loading is shown, or when trySetfocus is set and the view
			// model has started.
			if (CurrentState.IsFocused(FocusType.Content) && onShow && vmStart && CurrentState.WindowFocused &&
				!CurrentState.ShowLoading || trySetfocus && vmStart)
			{
				// When no focus move is in progress, RefocusToPage first replays any pending retry
				// before the new request.
				if (!isRunningToFocus) return RefocusToPage(focusType, null, withAnimation);
				return SetFocusToPageView(focusType, null, withAnimation);
			}
			else
			{
				// Without focus, the current layer is still scrolled into view without animation
				// and layers are reloaded, so the layout stays right.
				RequestChildOnScreen(false);
				layerController.ControlLayer(Command.OnReloadLayer);
				scrollView.GetScrollView().UpdateLayout();
				return false;
			}
		}

		/// <summary>
		/// Needs backgroundView from CreateBackground. It also uses scrollView and background,
		/// which this class never assigns.
		/// </summary>
		protected virtual void CreateScrollView()
		{
			Tizen.TV.FLUX.Component.Layout bgFrame = backgroundView.GetBGFrame();
			scrollView.GetBGLayout().KeyEvent += OnKeyEvent;
			scrollView.GetScrollView().ScrollEventOptions = new ScrollEventOptions()
			{ EnableVisibilityChangedEvent = true };
			// A 50-unit detecting margin above and below makes VisibilityChanged report items
			// slightly before they enter the viewport.
			scrollView.GetScrollView().ScrollEventOptions.DetectingAreaUnitOffset.Top = 50;
			scrollView.GetScrollView().ScrollEventOptions.DetectingAreaUnitOffset.Bottom = 50;
			scrollView.GetScrollView().ScrollEvent += ScrollEvent;
			layerController.SetLayerController(bgFrame, scrollView, background);

			ScrollViewUpdateLayout();
			bgFrame.UpdateLayout();
		}

		/// <summary>
		/// Returns true only for handled keys; everything else returns false and travels on. Up and
		/// Down always go through. Left and Right count only as wheel events.
		/// </summary>
		protected bool OnKeyEvent(object sender, View.KeyEventArgs e)
		{
			if (e.Key.State == Key.StateType.Down)
			{
				FSLogger.DebugC($"Key : {e.Key.KeyPressedName}");
				switch (e.Key.KeyPressedName)
				{
					case "Up":
					case "Down":
						CurrentState.SetWindowHintLimitFPS(false);
						return KeyProcess(SetFocusType.AutoFocus, e.Key.KeyPressedName);
					case "Left":
					case "Right":
						if (e.Key.IsWheelEvent())
						{
							CurrentState.SetWindowHintLimitFPS(false);
							string arg = null;
							SetFocusType focusType = SetFocusType.AutoFocus;
							// A wheel step forward (Right in LTR, Left in RTL) moves up to the
							// previous group's last item. The opposite step moves down to the next
							// group's first item.
							if ((SystemProperty.Instance.UIDirection == UIDirection.LTR
									&& e.Key.KeyPressedName == "Right") ||
								(SystemProperty.Instance.UIDirection == UIDirection.RTL
									&& e.Key.KeyPressedName == "Left"))
							{
								arg = "Up";
								focusType = SetFocusType.LastItem;
							}
							else
							{
								arg = "Down";
								focusType = SetFocusType.FirstItem;
							}

							return KeyProcess(focusType, arg);
						}

						break;
				}
			}

			return false;
		}

		private bool KeyProcess(SetFocusType focusType, string keyEvent)
		{
			// Consumes the key without moving at either end. Example: with 5 groups and the
			// current index at 4, 5 <= 4+1, so Down is swallowed. At index 0, Up is swallowed.
			if (layerController.CurrentTileCount == 0 && keyEvent == "Up" || (vm.GetGroupList().Count <= layerController.CurrentTileCount + 1
																				  && keyEvent == "Down"))
			{
				FSLogger.DebugC("OnKeyEvnet");
				return true;
			}

			if (keyEventInteval.IsRunning())
			{
				FSLogger.CheckTimeC($"Ignore key event - {keyEvent}");
				return true;
			}

			keyEventInteval.Start();
			layerController.SetPrePosition();
			// The previous index is saved because AutoFocus rewrites CurrentTileCount while it
			// searches. On failure it is restored and the focus layer is moved without animation.
			int prevPos = layerController.CurrentTileCount;
			if (!AutoFocus(focusType, true, keyEvent))
			{
				layerController.CurrentTileCount = prevPos;
				layerController.MoveFocusLayer(false);
			}

			return true;
		}

		/// <summary>
		/// Also runs when layerController raises FocusToPage. It moves NUI focus to the background
		/// frame and reports a SideToContent transition.
		/// </summary>
		private void FocusToPageView()
		{
			FSLogger.DebugC("FocusToPage");
			Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(backgroundView.GetBGFrame());
			ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SideToContent, new FocusState(FocusType.Content));
		}

		/// <summary>
		/// Scrolls the background layer of the current group into view. initState skips the
		/// visibility check, which InitState uses. Exceptions are only logged.
		/// </summary>
		private void RequestChildOnScreen(bool withAnimation, bool initState = false)
		{
			try
			{
				Tizen.TV.FLUX.Component.Layout child = layerController.GetBackground()?.GetBackgroundLayer(layerController.CurrentTileCount);
				if (child != null)
				{
					FSLogger.InfoC($"RequestChildOnScreen[%d1]", layerController.CurrentTileCount);
					scrollView.RequestChildOnScreen(child, withAnimation);
					if (!initState)
						layerController.ControlLayer(Command.CheckVisibility, new CommandArgs(onShow));
				}
			}
			catch (Exception ex)
			{
				FSLogger.Error(ex);
			}
		}

		/// <summary>
		/// Asks layerController to focus the current group. An InitFocus request always resets the
		/// controller, whether or not it succeeds. In power-off standby, a successful init also
		/// unbinds invisible layers.
		/// </summary>
		internal bool TrySetFocus(SetFocusType focusType, bool withAnimation)
		{
			if (layerController.TrySetFocus(focusType))
			{
				RequestChildOnScreen(withAnimation);
				if (focusType == SetFocusType.InitFocus)
				{
					layerController.OnReset();
					if (pm.PowerState() == FSPowerManager.State.PowerOff)
					{
						FSLogger.InfoC($"TrySetFocus - StandBy Mode");
						layerController.ControlLayer(Command.UnbindingInvisibleLayer);
					}
				}

				return true;
			}
			else
			{
				if (focusType == SetFocusType.InitFocus)
				{
					layerController.OnReset();
				}

				FSLogger.InfoC($"{LogTag}.TrySetFocus focusType : {FSLogger.GetEnumName(focusType)}");
				return false;
			}
		}

		internal void OnHideAfterAnimation()
		{
			layerController.ControlLayer(Command.OnHideAfterAnimation);
			ScrollViewUpdateLayout();
			scrollView.Hide();
		}

		internal void UnSubscribeKeyEvent()
		{
			layerController.ControlLayer(Command.UnSubscribeKeyEvent);
		}

		/// <summary>
		/// Restarting updateTimer on every call merges bursts of group changes into one reload.
		/// Once started, the current group index resets, so the reload starts from a known
		/// position.
		/// </summary>
		private void ReloadContentView()
		{
			updateTimer.Stop();
			if (vmStart)
			{
				FSLogger.InfoC($"{LogTag}.ReloadContentView");
				layerController.ResetCurrentTileCount();
				layerController.SetPrePosition();
			}

			updateTimer.Interval = (uint)(CurrentState.Shown ? 200 : 30000);
			updateTimer.Start();
		}

		/// <summary>
		/// Group insert, update and remove lead to a reload or an incremental insert. A tile update
		/// only makes sure polling for unloaded items is running.
		/// </summary>
		public override void OnNotify(PageViewModelEventArgs args)
		{
			FSLogger.DebugC($"{LogTag}.Content Get Notified: {args} {FSLogger.GetEnumName(args.Type)} {args.Parent?.Tile?.ID} {args.Tile?.Tile?.ID} {args.GroupIndex}");
			switch (args.Type)
			{
				case PageEventArgs.PageEventType.UpdateGroup:
					OnUpdateGroup(args.GroupIndex, args.Tile);
					break;

				case PageEventArgs.PageEventType.InsertGroup:
					OnInsertGroup(args.GroupIndex, args.Tile);
					break;

				case PageEventArgs.PageEventType.RemoveGroup:
					OnRemoveGroup(args.GroupIndex, args.Tile);
					break;

				case PageEventArgs.PageEventType.UpdateTile:
					StartOnShowTimer();
					break;
			}
		}

		private void StartOnShowTimer()
		{
			if (onShow && vm.HasUnloadItems && !CurrentState.IsFocused(FocusType.System))
			{
				if (!onShowTimer.IsRunning())
				{
					FSLogger.DebugC("onShowTimer Start - %d1", onShowTimer.Interval);
					OnShowTimerStart();
				}
			}
		}

		private void OnUpdateGroup(int groupIndex, TileViewModel tile)
		{
			ReloadContentView();
		}

		/// <summary>
		/// If a reload is already pending, it is only pushed back. Otherwise an in-place insert is
		/// tried, and a full reload follows only if layerController rejects it.
		/// </summary>
		private void OnInsertGroup(int groupIndex, TileViewModel tile)
		{
			if (updateTimer.IsRunning())
			{
				ReloadContentView();
				return;
			}

			if (layerController.OnInsertGroup(groupIndex, tile))
			{
				scrollView.GetScrollView().UpdateLayout();
				layerController.ControlLayer(Command.CheckVisibility, new CommandArgs(onShow));
				return;
			}

			ReloadContentView();
		}

		private void OnRemoveGroup(int groupIndex, TileViewModel tile)
		{
			ReloadContentView();
		}

		internal void OnWindowUnfocused()
		{
			layerController.SetPrePosition();
		}

		internal void InitialLayerCount()
		{
			layerController.InitialLayerCount();
		}

		/// <summary>
		/// Does nothing until Start has set vmStart. LoadLayer gets true as its second argument
		/// when the page is not shown. A false result schedules a full reload instead.
		/// </summary>
		internal void LoadPage(bool initCount)
		{
			using (new CheckTime(LogTag + ".ContentView.LoadContent"))
			{
				FSLogger.InfoC("LoadPage");
				if (!vmStart)
				{
					FSLogger.InfoC("Stop Loadpage");
					return;
				}

				if (layerController.LoadLayer(initCount, !CurrentState.Shown))
				{
					scrollView.UpdateLayout(BaseScrollView.Type.ScrollView);
					return;
				}

				ReloadContentView();
			}
		}

		private void FocusedToContent()
		{
			FSLogger.DebugC($"{LogTag}.ContentView.FocusedToContent");
			if (!onShowTimer.IsRunning() && vm.HasUnloadItems)
			{
				FSLogger.DebugC("onShowTimer Start - %d1", onShowTimer.Interval);
				OnShowTimerStart();
			}
		}

		private void FocusedToSystem()
		{
			FSLogger.DebugC($"{LogTag}.ContentView.FocusedToSystem");
			if (onShowTimer.IsRunning()) onShowTimer.Stop();
		}

		private void ScrollViewUpdateLayout()
		{
			scrollView.UpdateLayout(BaseScrollView.Type.ScrollView);
		}

		internal bool IsFocusable()
		{
			return vm?.HasVisibleLayer() ?? false;
		}

		/// <summary>
		/// Tries the neighbour in the key direction, then scans. Example: index 2, "None" gives
		/// nextIndex 2 and tries 2 to Count-1, then 2, 1, 0, then 2 once more. "Up" from 2 tries 1,
		/// then 0. If every try fails, it sends InitFinished and returns false.
		/// </summary>
		internal bool AutoFocus(SetFocusType focusType, bool withAnimation, string direction,
			bool isDelay = false)
		{
			// A pending reload runs now with trySetfocus, so focus lands on freshly loaded layers
			// rather than stale ones.
			if (updateTimer.IsRunning())
			{
				updateTimer.Stop();
				FSLogger.InfoC($"{LogTag}.AutoFocus with UpdateTimer");
				return UpdateContent(focusType, withAnimation, direction, true);
			}

			using (new CheckTime($"{LogTag}.AutoFocus focusType : {focusType}, currentTileCount : {layerController.CurrentTileCount} withAnimation: {withAnimation}, direction: {direction}"))
			{
				var index = layerController.CurrentTileCount;
				var nextIndex = direction == "Down" ? index + 1 : direction == "Up" ? index - 1 : index;
				// Lets layerController keep focus on a tile being moved across groups before any
				// search by group.
				if (layerController.TrySetFocusMovingTile(nextIndex))
				{
					return true;
				}

				FSLogger.InfoC($"{LogTag}.AutoFocus [%d1] -> [%d2] ", index, nextIndex);
				if (direction == "Down" || direction == "None")
				{
					for (int i = nextIndex; i < vm.GetGroupList().Count; i++)
					{
						layerController.CurrentTileCount = i;
						if (TrySetFocus(focusType, withAnimation))
						{
							FSLogger.InfoC($"TrySetFocus currentTileCount: %d1", layerController.CurrentTileCount);
							return true;
						}
					}
				}

				if (direction == "Up" || direction == "None")
				{
					for (int i = 0; i <= nextIndex; i++)
					{
						layerController.CurrentTileCount = nextIndex - i;
						if (TrySetFocus(focusType, withAnimation))
						{
							FSLogger.InfoC($"TrySetFocus currentTileCount: %d1", layerController.CurrentTileCount);
							return true;
						}
					}
				}

				// Last resort: go back to the starting group and retry there.
				layerController.CurrentTileCount = index;
				if (TrySetFocus(focusType, withAnimation))
				{
					FSLogger.InfoC($"TrySetFocus currentTileCount: %d1", layerController.CurrentTileCount);
					return true;
				}
			}

			ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.InitFinished, null);
			return false;
		}

		/// <summary>
		/// Leaving for the side bar cancels the pending reload and any focus retry.
		/// </summary>
		private void FocusedToSideBarState(bool animate)
		{
			FSLogger.DebugC($"{LogTag}.ContentView.FocusedToPartial");
			updateTimer.Stop();
			reFocusTimer.Stop();
		}

		/// <summary>
		/// Reloads with a fresh count, scrolls to group 0, resets the controller and signals that
		/// page loading has finished.
		/// </summary>
		internal void ResetScrollView(bool withAnimation)
		{
			FSLogger.DebugC($"{LogTag}.Reset");
			updateTimer.Stop();
			LoadPage(true);
			backgroundView?.SetBGOpacity(1);
			Tizen.TV.FLUX.Component.Layout child = layerController.GetBackground()?.GetBackgroundLayer(0);
			if (child != null)
			{
				scrollView.RequestChildOnScreen(child, withAnimation);
			}

			layerController.OnReset();
			layerController.ScrollViewUpdateLayout();
			CurrentState.PageLoadingCompletedInvoke();
		}

		/// <summary>
		/// The order matters: CreateScrollView reads the frame that CreateBackground creates.
		/// </summary>
		public override void CreateViews(object parent)
		{
			rootLayout = parent as Tizen.TV.FLUX.Component.Layout;
			CreateBackground();
			CreateScrollView();
		}

		private void CreateBackground()
		{
			BackgroundUtil.GetBackgroundResource(vm.GetRoot(), out BackgroundView.BackgroundExtension bgRes);
			backgroundView = new BackgroundView(rootLayout, bgRes);
		}

		public void UpdateBackGround()
		{
			BackgroundUtil.GetBackgroundResource(vm?.GetRoot(), out BackgroundView.BackgroundExtension bgRes);
			backgroundView?.UpdateBackgroundColor(bgRes);
		}

		public override void OnShow(bool withAni)
		{
			using (new CheckTime($"{LogTag}.ContentView.OnShow, withAni = {withAni}"))
			{
				// The onShow flag makes repeated calls do nothing until OnHide clears it.
				if (onShow) return;
				onShow = true;
				lowMemory = false;

				// If orientation changed while hidden, relayout runs first and visibility is
				// checked at once. Otherwise the visibility check is posted through
				// FSEventManager.
				if (currentPortraitMode != CurrentState.PortraitMode)
				{
					OnAngleChanged();
					layerController.ControlLayer(Command.OnShow);
					layerController.ControlLayer(Command.CheckVisibility, new CommandArgs(true));
				}
				else
				{
					layerController.ControlLayer(Command.OnShow);
					FSEventManager.Send((FSEventManager.Object o) =>
					{
						layerController.ControlLayer(Command.CheckVisibility, new CommandArgs(true));
					});
				}

				scrollView.GetScrollView().Opacity = 1;
				scrollView.Show();
				backgroundView.Show();
				// A reload queued while hidden (30000 ms interval) runs at once, so the shown page
				// is current.
				if (updateTimer.IsRunning())
				{
					FSLogger.InfoC("UpdateContent");
					updateTimer.Stop();
					UpdateContent(SetFocusType.AutoFocus, false, "None");
				}

				onShowTimer.Stop();
				StartOnShowTimer();
			}
		}

		public override void OnHide()
		{
			using (new CheckTime($"{LogTag}.ContentView.OnHide"))
			{
				if (!onShow) return;
				onShow = false;
				onShowTimer.Stop();
				// Marks layers created later as timer-driven. The onShowTimer tick checks this
				// flag.
				layerController.CreatedUsingTimer = true;
				layerController.ControlLayer(Command.OnHide);
				scrollView.GetScrollView().Opacity = 0;
				scrollView.Hide();
				backgroundView.Hide();
			}
		}

		public override Tile GetFocusedTile()
		{
			return layerController.GetFocusedTile();
		}

		/// <summary>
		/// Teardown is split into three queued callbacks: the controller is destroyed, then views
		/// are unhooked and released, then timers are disposed. The keepVM value from the last Stop
		/// decides whether the view model is removed.
		/// </summary>
		public override void OnDestroy()
		{
			using (new CheckTime($"{LogTag}.ContentView.OnDestroy"))
			{
				Tizen.TV.FLUX.Component.Extension.Recycler.Instance.ClearAll();
				if (!keepVM) vm.RemoveViewModel();
				if (vmStart) vm.RemoveObserver(this);

				layerController.FocusToPage -= FocusToPageView;
				FSEventManager.Send((FSEventManager.Object o) =>
				{
					layerController.Destroy();
				});

				FSEventManager.Send((FSEventManager.Object o) =>
				{
					this.layerController = null;
					vm.Destroy();
					scrollView.GetBGLayout().KeyEvent -= OnKeyEvent;
					scrollView.GetScrollView().ScrollEvent -= ScrollEvent;
					scrollView.Destroy();
					scrollView = null;
					backgroundView.Destroy();
					backgroundView = null;
				});

				FSEventManager.Send((FSEventManager.Object o) =>
				{
					EraseUtil.DisposeAndEraseTimer(ref keyEventInteval);
					EraseUtil.DisposeAndEraseTimer(ref updateTimer);
					EraseUtil.DisposeAndEraseTimer(ref reFocusTimer);
					EraseUtil.DisposeAndEraseTimer(ref onShowTimer);
				});
			}
		}

		/// <summary>
		/// The observer, vm.Start and layer Start run only on the first start after a stop. Every
		/// call rebuilds and resets the view model and the scroll view.
		/// </summary>
		public override void Start()
		{
			using (new CheckTime($"{LogTag}.ContentView.start"))
			{
				if (!vmStart)
				{
					vm.AddObserver(this);
					vm.Start();
					layerController.ControlLayer(Command.Start);
				}

				vmStart = true;
				vm.CreateViewModel();
				vm.Reset();
				ResetScrollView(false);
			}
		}

		/// <summary>
		/// layerController sees every transition first. Then side bar, content and system focus
		/// each adjust the timers, and content-to-home saves the position.
		/// </summary>
		public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
		{
			layerController.OnFocusTransition(oldFocus, newFocus, animate);
			if (newFocus.Type == FocusType.SideBar)
			{
				FocusedToSideBarState(animate);
			}
			else if (newFocus.Type == FocusType.Content)
			{
				FocusedToContent();
			}
			else if (newFocus.Type == FocusType.System)
			{
				FocusedToSystem();
			}
			else if (oldFocus.Type == FocusType.Content && newFocus.Type == FocusType.Home)
			{
				layerController.SetPrePosition();
			}
		}

		/// <summary>
		/// Records keepVM for OnDestroy and cancels the pending reload. Unregistering happens only
		/// if Start ran, and vmStart is cleared either way.
		/// </summary>
		public override void Stop(bool keepVM)
		{
			using (new CheckTime($"{LogTag}.ContentView.Stop"))
			{
				this.keepVM = keepVM;
				updateTimer.Stop();
				layerController.CreatedUsingTimer = true;
				if (vmStart)
				{
					layerController.ControlLayer(Command.Stop);
					vm.Stop();
					vm.RemoveObserver(this);
				}

				vmStart = false;
			}
		}

		/// <summary>
		/// A pending retry is stopped and its saved request is tried first. The new request runs if
		/// that fails or if an explicit tile is given, so an explicit curr always wins.
		/// </summary>
		private bool RefocusToPage(SetFocusType focusType, Tile curr, bool withAni)
		{
			bool ret = false;
			if (reFocusTimer.IsRunning())
			{
				reFocusTimer.Stop();
				ret = SetFocusToPageView(setFocusType, refocusFocusTile, refocusWithAni);
			}

			FSLogger.InfoC($"refocusFocusTile = {refocusFocusTile?.ID} curr = {curr?.ID} ret = {(ret ? "T" : "F")}");
			if (!ret || curr != null)
			{
				ret = SetFocusToPageView(focusType, curr, withAni);
			}

			return ret;
		}

		/// <summary>
		/// Tries a direct refocus, then focusing from the side bar. Otherwise it stores the
		/// request, starts reFocusTimer with retryNum 0 and moves NUI focus to the page. Because of
		/// that fallback, it always returns true.
		/// </summary>
		public override bool SetFocus(bool defaultFocus, Tile curr, bool withAni)
		{
			SetFocusType type = defaultFocus ? SetFocusType.InitFocus : SetFocusType.AutoFocus;
			if (!isRunningToFocus && RefocusToPage(type, curr, withAni))
			{
				FSLogger.InfoC($"Success to focus to items of page. initFocus : {FSLogger.GetEnumName(type)} curr : {curr?.ID} withAni : {(withAni ? "T" : "F")}");
				return true;
			}

			if (TrySetFocusToPageView(curr))
			{
				FSLogger.InfoC($"Success to focus to items of page. initFocus : {FSLogger.GetEnumName(setFocusType)} curr : {curr?.ID} withAni : {(withAni ? "T" : "F")}");
				return true;
			}

			if (reFocusTimer.IsRunning())
			{
				reFocusTimer.Stop();
			}

			setFocusType = type;
			refocusWithAni = withAni;
			retryNum = 0;
			reFocusTimer.Start();
			FocusToPageView();
			FSLogger.InfoC($"Start ReFocusTimer. initFocus : {FSLogger.GetEnumName(setFocusType)} curr : {curr?.ID} withAni : {(withAni ? "T" : "F")}");
			return true;
		}

		/// <summary>
		/// Applies only when the side bar has focus, power is not off and it is not the first
		/// focus. It uses the stored setFocusType and refocusWithAni. It returns true even when the
		/// inner conditions skip placing a tile.
		/// </summary>
		private bool TrySetFocusToPageView(Tile curr)
		{
			FSPowerManager pm = new FSPowerManager();
			if (CurrentState.IsFocused(FocusType.SideBar) && pm.PowerState() != FSPowerManager.State.PowerOff && !CurrentState.FirstFocus)
			{
				isRunningToFocus = true;
				FocusToPageView();
				refocusFocusTile = curr;
				if (CurrentState.IsFocused(FocusType.Content) && onShow && CurrentState.WindowFocused && vmStart)
				{
					if (!SetFocusToPageView(setFocusType, curr, refocusWithAni))
					{
						FSLogger.ErrorC("Fail to focus to page view. Focus to side bar again.");
						isRunningToFocus = false;
						return false;
					}
				}

				isRunningToFocus = false;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Each incoming item is mapped through background.GetCount to a group index. Only in-range
		/// TileViewModel groups are bridged. A visibility check runs after every VisibilityChanged.
		/// </summary>
		private void ScrollEvent(object sender, ScrollEventArgs e)
		{
			if (e == null)
				return;
			FSLogger.DebugC($"ScrollEvent [{FSLogger.GetEnumName(e.Type)}]");
			switch (e.Type)
			{
				case ScrollEventArgs.ScrollEventType.VisibilityChanged:
					FSLogger.InfoC($"IncomingItems:%d1, outGoingItems:%d2", e.IncomingItems?.Count ?? -1,
						e.OutgoingItems?.Count ?? -1);
					var groups = vm.GetGroupList();
					if (e.IncomingItems != null && e.IncomingItems.Count > 0)
					{
						foreach (var item in e.IncomingItems)
						{
							var index = background.GetCount(item);
							if (index >= 0 && groups.Count > index && groups[index] is TileViewModel tile)
							{
								FSLogger.DebugC($"IncomingItem => [%d1]:{tile?.Tile?.ID}", index);
								layerController.ControlBridge(tile, true);
							}
						}
					}

					layerController.ControlLayer(Command.CheckVisibility, new CommandArgs(onShow));
					break;
				case ScrollEventArgs.ScrollEventType.TransitionStarted:
					layerController.ControlLayer(Command.ScrollStarted);
					break;
				case ScrollEventArgs.ScrollEventType.TransitionFinished:
					layerController.ControlLayer(Command.ScrollFinished);
					break;
			}
		}

		/// <summary>
		/// With no tile, or when the tile cannot take focus, it falls back to AutoFocus. reCheck
		/// after success forces an InitFocus search instead of trusting that tile.
		/// </summary>
		private bool SetFocusToPageView(SetFocusType focusType, Tile curr, bool withAni)
		{
			if (curr == null)
			{
				return AutoFocus(focusType, withAni, "None");
			}

			FSLogger.InfoC($"{LogTag}.TrySetFocus - {curr.ID}");
			bool reCheck;
			if (layerController.TrySetFocus(curr, out reCheck))
			{
				if (reCheck)
				{
					return AutoFocus(SetFocusType.InitFocus, withAni, "None");
				}

				RequestChildOnScreen(withAni);
				return true;
			}

			return AutoFocus(focusType, withAni, "None");
		}

		private void OnAngleChanged()
		{
			// Recording the orientation lets OnShow spot a later change made while hidden.
			currentPortraitMode = CurrentState.PortraitMode;
			VPGUIConfig.ResetWindowSize();
			backgroundView.OnAngleChanged(onShow);
			UpdateBackGround();
			layerController.ControlLayer(Command.OnRelayout);
			FSEventManager.Send((FSEventManager.Object o) =>
			{
				RequestChildOnScreen(false);
			}, null, FSEventManager.Priority.High);

			// When hidden, the scroll view takes its unit size from the background frame at once,
			// since OnShow will not relayout for an orientation it has already recorded.
			if (!onShow)
			{
				scrollView.GetScrollView().UnitSize = backgroundView.GetBGFrame().UnitSize;
				ScrollViewUpdateLayout();
			}
		}

		public override void OnStateChanged(string state, object param1, object param2 = null)
		{
			FSLogger.DebugC($"OnStateChanged {state}");
			switch (state)
			{
				case "OnAngleChanged":
					if (param1 is Tizen.TV.FLUX.UnitSize)
					{
						FSLogger.InfoC($"{LogTag}.OnAngleChanged");
						OnAngleChanged();
					}

					break;
				case "OnHighcontrastChanged":
					layerController.GetBackground()?.OnHighContrastChanged();
					layerController.ControlLayer(Command.OnHighContrastChanged);
					break;
				case "OnEnlargeChanged":
					layerController.ControlLayer(Command.OnEnlargeChanged);
					ScrollViewUpdateLayout();
					break;
				case "OnMoveModeChanged":
					break;
				case "OnDimStateChanged":
					// param1 is unboxed directly, so "OnDimStateChanged" and "LowMemory" require a
					// bool there.
					layerController.ControlLayer(Command.SetDim, new CommandArgs((bool)param1));
					backgroundView.SetDim((bool)param1);
					break;
				case "InitState":
					LoadPage(true);
					RequestChildOnScreen(false, true);
					break;
				case "LowMemory":
					lowMemory = (bool)param1;
					// While hidden under memory pressure, the view model is rebuilt and reset, and
					// layerController is told to lower its memory use.
					if ((bool)param1 && !onShow)
					{
						vm.CreateViewModel();
						vm.Reset();
						layerController.LowMemory();
					}

					break;
			}
		}

		/// <summary>
		/// Tries to focus the tile first and scrolls it into view, animated only when shown. The
		/// result always comes from layerController.RequestMove.
		/// </summary>
		public override bool RequestMove(Tile tile, bool timeout = false)
		{
			bool recheck;
			if (layerController.TrySetFocus(tile, out recheck))
			{
				if (!recheck)
				{
					RequestChildOnScreen(onShow);
				}
			}

			return layerController.RequestMove(tile, timeout);
		}

		public override bool RequestMenu(Tile tile)
		{
			return layerController.RequestMenu(tile);
		}

		public override bool CancelMoveMode()
		{
			return layerController.CancelMoveMode();
		}
	}
}
