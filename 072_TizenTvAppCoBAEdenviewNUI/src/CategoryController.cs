/*
 * Hosts the full-view category page inside a background layout and swaps pages when the view
 * model's current tile changes. CreateController builds a horizontal flex row that holds a spacer
 * as wide as the folded sidebar and the content layer where pages are created, then wires key,
 * focus, loading-completed and timer handlers. LoadPage moves the shown page into swapPage and
 * then reuses it, creates a new PageView, or leaves currentPage empty while an external page is
 * displayed. On the animated path the new page stays transparent while a 100 ms timer waits for
 * the loading-completed event, which reveals it; on timeout the old page is put back. Most other
 * overrides forward to currentPage and do nothing when it is null.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Newtonsoft.Json;

using Layout = Tizen.TV.FLUX.Component.Layout;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
	/// <summary>
	/// Category controller class.
	/// </summary>
	class CategoryController : PageControllerBase
	{
		/// <summary>
		/// Gives the current and focused tile; it is only set when CreateController receives a
		/// FullViewModel.
		/// </summary>
		private FullViewModel parentVM = null;

		/// <summary>
		/// The page being shown or loading; it is null while an external page is displayed.
		/// </summary>
		private PageView currentPage = null;
		/// <summary>
		/// The previously shown page, kept until the new page is revealed, then destroyed, or
		/// restored as currentPage on timeout.
		/// </summary>
		private PageView swapPage = null;

		private Layout bgLayout = null;
		/// <summary>
		/// Ticks every 100 ms while a page load is awaited; tickCount counts these ticks against
		/// GUIDef.LAUNCH_TIMEOUT_TICK.
		/// </summary>
		private Timer pageLoadingTimer = new Timer(100);
		private PageLoadingView loadingView = null;

		/// <summary>
		/// True from InitFlag on the animated LoadPage path until the completion handler or the
		/// timeout runs; both act only while it is set.
		/// </summary>
		private bool unLoadedCurrentPage = false;
		/// <summary>
		/// Set when a loaded page is revealed, so that the next focus change destroys swapPage.
		/// </summary>
		private bool needToDestroy = false;
		private int tickCount = 0;

		private Layout pageBGFlexH = null;
		private Layout pageSidebarDummyLayout = null;
		private Layout pageLayout = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CategoryController()
		{
		}

		internal override void CreateController(ListViewModel vm, object parent, object secendParent)
		{
			// This subscription is made before the null checks, so it stays in place even when the
			// method returns early.
			CurrentState.pageLoadingCompleted += PageLoadingCompleted;
			parentVM = vm as FullViewModel;

			bgLayout = parent as Layout;
			if (parentVM == null || bgLayout == null)
			{
				FSLogger.Exception(new Exception("parentVM == null || bgLayout == null !!!!"));
				return;
			}

			// Fills the background and lays its children out in a row: first the sidebar spacer,
			// then the content layer, which takes the remaining width.
			pageBGFlexH = new Layout(LayoutTypes.FLEX_LAYOUT)
			{
				Name = "pagebgFlexH",
			};
			pageBGFlexH.LayoutParam.Rearrange = RearrangeRules.GIVE_UP_SCALE;
			pageBGFlexH.LayoutParam.WidthResizePolicy = ResizePolicyTypes.RESIZING_TO_PARENT;
			pageBGFlexH.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZING_TO_PARENT;
			pageBGFlexH.LayoutParam.ItemGap = 0;
			bgLayout.Add(pageBGFlexH);

			pageSidebarDummyLayout = new Layout(LayoutTypes.FLEX_LAYOUT)
			{
				Name = "mainPageDummyLayout",
			};
			pageSidebarDummyLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FIXED;
			pageSidebarDummyLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZING_TO_PARENT;
			pageSidebarDummyLayout.UnitSizeWidth = GUIDef.SIDEBAR_FOLDED_WIDTH;
			pageBGFlexH.Add(pageSidebarDummyLayout);

			// Every PageView is created in this layer, and the loading view is attached to it.
			pageLayout = new Layout(LayoutTypes.LAYOUT_LAYER)
			{
				Name = "contentLayout",
				UnitSize = GUIDef.DEFAULT_CONTENT_VIEW_UNITSIZE,
			};
			pageLayout.LayoutParam.ItemGap = 0;
			pageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.RESIZING_WITH_SIBLING;
			pageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZING_TO_PARENT;
			pageLayout.LayoutParam.Align = Aligns.BOTTOM_RIGHT;
			pageLayout.KeyEvent += OnKeyEvent;
			pageBGFlexH.Add(pageLayout);

			// A Tick handler that returns true keeps the timer running, and one that returns false
			// stops it.
			pageLoadingTimer.Tick += OnLoadCurrentPage;
			loadingView = new PageLoadingView(pageLayout);

			CurrentState.FocusChanged += FocusChanged;
		}

		private void FocusChanged()
		{
			// Because of this flag, the old page stays alive after the new one is revealed and is
			// only destroyed once focus moves.
			if (needToDestroy)
			{
				FSLogger.Debug("Destroy SwapPage");
				DestroySwapPage();
			}
		}

		/// <summary>
		/// Only key-down events are handled. Home and the menu key send view events, Left and Right
		/// may move to the sidebar, and Up and Down are swallowed. Any other key returns false so
		/// it can propagate.
		/// </summary>
		private bool OnKeyEvent(object sender, View.KeyEventArgs e)
		{
			if (e.Key.State == Key.StateType.Down)
			{
				FSLogger.Debug("OnKeyEvent.ContentView Key : " + e.Key.KeyPressedName);
				switch (e.Key.KeyPressedName)
				{
					case "XF86Home":
						ViewEventHandler.GetInstance().SendViewEvent(
							ViewEvent.CHANGE_VIEW, true);
						return true;

					case "XF86AndroidMenu":
						ViewEventHandler.GetInstance().SendViewEvent(
							ViewEvent.MOVE_TO_TILE, GUIDef.SYSTEM_TILE_ID);
						return true;

					case "Right":
					case "Left":
						return FocustoSideBar(e.Key.KeyPressedName);
					case "Up":
					case "Down":
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Moves to the tile bar only for the key that points to the start side: Left in LTR and
		/// Right in RTL. The opposite key is still consumed, because the method returns true either
		/// way.
		/// </summary>
		private bool FocustoSideBar(string key)
		{
			if ((SystemProperty.Instance.UIDirection == UIDirection.RTL && key == "Right") ||
				(SystemProperty.Instance.UIDirection == UIDirection.LTR && key == "Left"))
			{
				ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MOVE_TO_TILE, null);
			}
			return true;
		}

		private void PageLoadingCompleted()
		{
			FSLogger.Debug("PageLoadingCompleted");
			// Only acts on the animated load path; completion signals outside that window are
			// ignored.
			if (unLoadedCurrentPage)
			{
				pageLoadingTimer.Stop();
				unLoadedCurrentPage = false;
				FSLogger.Info("Success OnLoadCurrentPage. Show next page.");
				swapPage?.OnHide(true);
				ShowCurrentPage();

				var b = CurrentState.IsFocused(FocusType.ExternalPage);
				FSLogger.Debug(string.Format("external focused : {0}", b));
				if (!b)
				{
					// If the stored latest view is a JSON object with an "appId" key, the page is
					// not given default focus.
					var vdbLatestData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.LATEST_VIEW);

					var defaultFocus = true;
					if (vdbLatestData != null)
					{
						var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(vdbLatestData);
						if (data != null && data.ContainsKey("appId"))
						{
							defaultFocus = false;
						}
					}
					FSLogger.Info(string.Format("default focus : {0}", defaultFocus));
					// With an external page or an old page around, focus changes now. Otherwise
					// the change is queued through FSEventManager and only applied if the mode is
					// still full page when it runs.
					if (CurrentState.ExternalPageDisplayed || swapPage != null)
					{
						if (CurrentState.ExternalPageDisplayed)
						{
							GUIDef.DUMMY_FOCUS = false;
						}
						ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_VIEW, defaultFocus);
					}
					else
					{
						FSEventManager.Send<FSEventManager.Object>(o =>
						{
							FSLogger.Info(string.Format("FocusToPage : {0}", defaultFocus));
							if (CurrentState.CurrentMode == ShowMode.SHOW_FULL_PAGE)
							{
								ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_VIEW, defaultFocus);
							}
						});
					}
				}
				needToDestroy = true;
			}
		}

		/// <summary>
		/// Each tick is 100 ms. The first tick after the flag is cleared returns false and stops
		/// the timer. Past the timeout the load is abandoned and the old page comes back.
		/// </summary>
		private bool OnLoadCurrentPage(object o, Timer.TickEventArgs args)
		{
			tickCount++;
			FSLogger.Debug(string.Format("OnLoadCurrentPage tickCount : {0}", tickCount));
			if (!unLoadedCurrentPage)
			{
				return false;
			}

			if (tickCount > GUIDef.LAUNCH_TIMEOUT_TICK)
			{
				FSLogger.Error("Fail OnLoadCurrentPage.");
				unLoadedCurrentPage = false;
				// currentPage and swapPage can be the same object after reuse, so the page is only
				// destroyed when the two differ.
				if (currentPage != swapPage)
				{
					currentPage?.DestroyView();
				}
				currentPage = swapPage;
				swapPage = null;
				ShowCurrentPage();
				currentPage?.Start();
				// If the restored page has a tile ID, that tile is activated and focused; if not,
				// focus goes to the tile bar.
				if (currentPage?.GetParentTile()?.ID != null)
				{
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ACTIVATE, currentPage?.GetParentTile()?.ID);
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_VIEW, true);
				}
				else
				{
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MOVE_TO_TILE);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Destroy swap page
		/// </summary>
		public void DestroySwapPage()
		{
			swapPage?.DestroyView();
			swapPage = null;
			needToDestroy = false;
		}

		/// <summary>
		/// Reveals currentPage by setting its opacity back to 1 and marks the state as full.
		/// tickCount is reset even when there is no page.
		/// </summary>
		private void ShowCurrentPage()
		{
			if (currentPage != null)
			{
				CurrentState.CurrentShowState = "full";
				CurrentState.ExternalPageDisplayed = false;
				if (currentPage.GetPageLayout() != null)
				{
					currentPage.GetPageLayout().Opacity = 1f;
				}
			}

			FSLogger.Info("ShowCurrentPage");
			tickCount = 0;
		}

		/// <summary>
		/// Must run after CreateController has set parentVM. withAni selects the
		/// transparent-page-plus-timer path, and withoutfocus suppresses the focus change on the
		/// direct path.
		/// </summary>
		internal void LoadPage(bool withAni = true, bool withoutfocus = false)
		{
			var parentTile = parentVM.GetCurrentTile();
			if (parentTile == null)
			{
				FSLogger.Debug("ViewModel is null");
				return;
			}

			FSLogger.Debug($"LoadPage withAni = {withAni}, parentTile = {parentTile?.ID}");
			// Same tile object: the reload is skipped unless an external page is shown for an app
			// whose focus ping check fails.
			if (currentPage?.GetParentTile() == parentTile)
			{
				var skip = true;
				if (CurrentState.ExternalPageDisplayed)
				{
					var ext = parentTile.CurrentElement?.UiExtension?.ToObject<ExternalExtension>();
					if (!string.IsNullOrWhiteSpace(ext?.app_id))
					{
						var isSameProcmsg = Singleton.Resolve<FocusMessageManager>().CheckPing(ext.app_id);
						if (!isSameProcmsg)
						{
							skip = false;
						}
					}
				}
				if (skip)
				{
					FSLogger.Debug($"Already {parentTile.ID} page was loaded.");
					CurrentState.PageLoadingCompletedInvoke();
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_VIEW);
					return;
				}
			}
			else if (currentPage != null && currentPage.GetParentTile().ID == parentTile.ID)
			{
				FSLogger.Debug($"Already {parentTile.ID} page was loaded. Update");
				currentPage.Update(parentTile);
				CurrentState.PageLoadingCompletedInvoke();
				ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_VIEW);
				return;
			}

			FSLogger.Debug("Switch to " + parentTile.CurrentElement?.Title + " id = " + parentTile.ID
				+ ", keep_view =" + parentTile.CurrentElement?.KeepView);
			// Any older swap page is destroyed before the current page becomes the new swap page,
			// so at most two pages exist.
			DestroySwapPage();

			swapPage = currentPage;
			currentPage = null;

			unLoadedCurrentPage = false;
			pageLoadingTimer.Stop();

			// The page's tiles are its category's rows in the service's database (as 011's controller loads them).
			string appId = PresentationData.GetInstance().GetAppID(parentTile);
			PresentationData.GetInstance().CheckDBPath(appId);
			PresentationData.GetInstance().DBChanged(appId, PresentationData.GetInstance().GetRootID(parentTile), 0);

			if (!CurrentState.ExternalPageDisplayed)
			{
				// Reusing the old page when its tile ID matches avoids creating a second view for
				// the same category.
				var swapTile = swapPage?.GetParentTile();
				if (!string.IsNullOrWhiteSpace(swapTile?.ID) && swapTile.ID == parentTile.ID)
				{
					currentPage = swapPage;
					currentPage.Update(parentTile);
				}
				else
				{
					currentPage = new PageView();
					currentPage.CreateView(pageLayout, parentTile);
				}
			}

			// Also taken whenever an external page is displayed. In that case currentPage is null,
			// so only the timer or an outside completion signal can finish the load.
			if ((withAni && !GUIDef.DUMMY_FOCUS) || CurrentState.ExternalPageDisplayed)
			{
				loadingView.Show(parentTile);
				InitFlag();

				if (currentPage != null)
				{
					if (currentPage.GetPageLayout() == null)
					{
						FSLogger.Error("currentPage.GetPageLayout() is null");
					}
					else
					{
						currentPage.GetPageLayout().Opacity = 0f;
					}
					currentPage.Start();
					currentPage.OnShow(true);
					// Raises loading completion while unLoadedCurrentPage is set, which lets
					// PageLoadingCompleted reveal the page and set needToDestroy.
					CurrentState.PageLoadingCompletedInvoke();
				}
				swapPage?.Stop();
				pageLoadingTimer.Start();
			}
			else
			{
				// Direct path: the new page is shown at once and the old page is hidden, stopped
				// and destroyed immediately.
				swapPage?.OnHide(true);

				if (currentPage != null)
				{
					currentPage.Start();
					currentPage.OnShow(true);
					CurrentState.PageLoadingCompletedInvoke();
					ShowCurrentPage();
					if (!withoutfocus)
					{
						ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_VIEW, true);
					}
				}
				swapPage?.Stop();
				DestroySwapPage();
			}
		}

		/// <summary>
		/// Switch.
		/// </summary>
		/// <param name="selected">Selected.</param>
		internal void Switch(Tile selected)
		{
			if (selected == null)
			{
				FSLogger.Exception((new Exception("Can't switch accelerator to null parent")));
				return;
			}
			FSLogger.Debug("Select Tile = " + selected.ID);
			parentVM.SetCurrentTile(selected);
		}

		/// <summary>
		/// Switchs the focus.
		/// </summary>
		/// <param name="focused">Focused.</param>
		internal void SwitchFocus(Tile focused)
		{
			if (focused == null)
			{
				FSLogger.Exception((new Exception("Can't switch accelerator to null parent")));
				return;
			}
			FSLogger.Debug("Focused Tile = " + focused.ID);
			parentVM.SetFocusedTile(focused);
		}

		/// <summary>
		/// Arms the load window: it enables the completion handler and restarts the timeout count
		/// from zero.
		/// </summary>
		private void InitFlag()
		{
			unLoadedCurrentPage = true;
			tickCount = 0;
		}

		/// <summary>
		/// Without a focusLayer, the page picks its own default focus. If there is no page or the
		/// focus attempt fails, focus falls back to the tile bar.
		/// </summary>
		internal override bool AutoFocus(Tile focusLayer = null, bool withAni = true)
		{
			if (currentPage?.SetFocus(focusLayer == null, focusLayer, withAni) != true)
			{
				ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MOVE_TO_TILE);
				return false;
			}
			return true;
		}

		/// <summary>
		/// These methods report false when no page is loaded.
		/// </summary>
		internal override bool RequestMove(Tile tile, bool timeout = false)
		{
			return currentPage?.RequestMove(tile, timeout) == true;
		}
		internal override bool RequestMenu(Tile tile)
		{
			return currentPage?.RequestMenu(tile) == true;
		}
		internal override bool CancelMoveMode()
		{
			return currentPage?.CancelMoveMode() == true;
		}

		internal override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
		{
			currentPage?.OnFocusTransition(oldFocus, newFocus, animate);
		}

		internal override void OnShow(bool withAni = true, bool init = false)
		{
			FSLogger.Debug($"withAni:{withAni}, init:{init}");
			currentPage?.OnShow(withAni);
		}

		internal override void LowMemory(bool lowMemory)
		{
			FSLogger.Info($"LowMemory !!! = {lowMemory}");
			currentPage?.LowMemory(lowMemory);
		}

		internal override void OnHide()
		{
			currentPage?.OnHide();
		}

		internal override void OnHighContrastChanged()
		{
			currentPage?.OnHighContrastChanged();
		}


		internal override void OnEnlargeChanged()
		{
			currentPage?.OnEnlargeChanged();
		}

		internal override void OnAngleChanged()
		{
			currentPage?.OnAngleChanged(GUIDef.DEFAULT_CONTENT_VIEW_UNITSIZE);
		}

		internal override void OnMoveModeChanged(bool start)
		{
			currentPage?.OnMoveModeChanged(start);
		}

		internal override void OnDimStateChanged(bool isDim)
		{
			currentPage?.OnDimStateChanged(isDim);
		}

		/// <summary>
		/// Detaches the handlers, destroys both pages, and disposes the timer through EraseUtil,
		/// which also clears the field.
		/// </summary>
		internal override void OnDestroy()
		{
			if (pageLayout != null)
			{
				pageLayout.KeyEvent -= OnKeyEvent;
			}
			CurrentState.pageLoadingCompleted -= PageLoadingCompleted;
			currentPage?.DestroyView();
			swapPage?.DestroyView();
			if (pageLoadingTimer != null)
			{
				pageLoadingTimer.Tick -= OnLoadCurrentPage;
				EraseUtil.DisposeAndEraseTimer(ref pageLoadingTimer);
			}
			loadingView?.DestroyItems();
		}

		/// <summary>
		/// Hides the loading view shown by the animated LoadPage path; it is safe to call before
		/// the view exists.
		/// </summary>
		internal void HideLoading()
		{
			FSLogger.Info();
			loadingView?.Hide();
		}
	}
}
